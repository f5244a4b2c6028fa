/*
 * Blanks the label once the public countdown reaches zero, and every frame after that.
 */
using UnityEngine;

public class SkillCommentTimer : MonoBehaviour {
	public UILabel SkillCommentLabel;
	public float timer = 3.0f;
	
	void Update () {
		timer -= Time.deltaTime;
		if( timer <= 0.0f && SkillCommentLabel)
		{
			SkillCommentLabel.text = string.Empty;
		}
	}
}
