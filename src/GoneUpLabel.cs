/*
 * Floating label: SetText resets the label to its start position and, after delayTime seconds,
 * shows the text. The text then moves 100 units up over time seconds while fading from alpha 1 to
 * 0, and the stored values are cleared at the end.
 */
using UnityEngine;

public class GoneUpLabel : MonoBehaviour
{
	private float Time = 0.0f;
	private float DelayTime = 0.0f;
	private string Text = string.Empty;
	
	void Start()
	{
		gameObject.GetComponent<UILabel>().text = string.Empty;
	}
	
	void Update()
	{ 
		
	}
	
	public void SetText(string text, float delayTime, float time)
	{ 
		Text = text;
		Time = time;
		DelayTime = delayTime;
		
		gameObject.transform.localPosition = new Vector3(0f, 0f, -3f);
		
		// Invoke by name calls the parameterless private overload after DelayTime seconds.
		Invoke("SetText", DelayTime);			

		
	}
	
	private void SetText()
	{
		gameObject.GetComponent<UILabel>().text = Text; 
		
		iTween.MoveTo(gameObject, iTween.Hash(
		            "y", gameObject.transform.localPosition.y + 100,
					"easeType", "easeOutQuad",
		            "islocal", true,
		            "time", Time,
		            "oncomplete", "Disappear",
					"oncompletetarget", gameObject)); 
		
		TweenAlpha ta = TweenAlpha.Begin(gameObject, Time - 0.1f, 0);
        ta.from = 1;
        ta.ignoreTimeScale = false;
	}
	
	private void Disappear()
	{
		Text = string.Empty;
		Time = 0.0f;
		DelayTime = 0.0f;
	}
}
