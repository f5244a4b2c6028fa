/*
 * Fades this object's sprite to the editor skill background colour and back out to transparent
 * black using two overlapping iTween value tweens that write into the sprite colour.
 */
using UnityEngine;

public class SkillFadeForEditor : MonoBehaviour {
	public SpriteRenderer spritebg;
		
	public void skillfade(){
				
		// Stops any tweens still running on this object, so a repeated call starts the sequence
		// over.
		iTween.Stop(this.gameObject);
				
		spritebg = this.GetComponent<SpriteRenderer>();
		
		iTween.ValueTo(spritebg.gameObject, iTween.Hash("from", spritebg.color, "to", AnimTriggerMgr.Instance.SkillBgColorForEditor, 
					"time", 1.0f, "onupdate", "onScreenFadeColorUpdateForEditor", "onupdatetarget", this.gameObject));

		// With the 3s delay, the colour fades in during 0–1s, holds during 1–3s and fades out
		// during 3–4s.
		iTween.ValueTo(spritebg.gameObject, iTween.Hash("from", AnimTriggerMgr.Instance.SkillBgColorForEditor, "to", new Color(0.0f, 0.0f, 0.0f, 0.0f), 
					"time", 1.0f, "delay", 3.0f, "onupdate", "onScreenFadeColorUpdateForEditor", "onupdatetarget", this.gameObject));
				
	}
		
	void onScreenFadeColorUpdateForEditor(Color color){
		spritebg.color = color;
	}
}
