using UnityEngine;

/// <summary>
/// 글자가 나타나는 효과
/// </summary>
[RequireComponent(typeof(UILabel))]
public class MyTypewriterEffect : MonoBehaviour
{
	public UILabel	textLabel;
	/// <summary>
	/// How many characters will be added to the text per second.
	/// </summary>
	public float	charsPerSecond = 10f;
	public bool		typeSoundOn = true;
	UILabel			mLabel;
	string			mText;
	int				mOffset = 0;
	float			mNextChar = 0f;
	
	private char colorTagOpen = '[';
	private char colorTagClose = ']';
	
	GameObject		_targetObject = null;
	string			_targetFunc = string.Empty;
	
	public bool isTextEnd = true;
	/// <summary>
	/// Start the sequence.
	/// </summary>
	public void SetText (string text, float time = 10)
	{
		mLabel = textLabel;
		
		mLabel.text = text;
		// processedText is read after assigning the full text, so mText holds the label's
		// processed form. The label is then emptied so typing starts from blank.
		mText = mLabel.processedText;
		
		textLabel.text = string.Empty;
		isTextEnd = false;
		mOffset = 0;
	}
	
	public void SetText (string text, GameObject targetObject, string targetFuncOk,float time = 10)
	{
		_targetObject = targetObject;
		_targetFunc = targetFuncOk;
		
		SetText(text, time);
	}
	
	public void SetTime(string text, float time)
	{
		if(text.Length > 0)
		{
			// The 10% cut makes typing finish before the given time. For example, 20 characters
			// over 2 s gives 1.8 s, which is about 11.1 characters per second.
			time *= 0.9f;//How전달시에 문자 나오는 시간 조절을 위한 계산식;
			charsPerSecond = text.Length / time;
		}
		else
		{
			charsPerSecond = 10;
		}
	}
	
	void Update ()
	{
		// After typing ends, the full text is written every frame, which overrides any outside
		// edit to the label.
		if(isTextEnd)
		{
			if(mLabel != null) 
			{	
				mLabel.text = mText; 
			}
			return;
		}
		
		if(mLabel == null )
		{
			mLabel = textLabel;
			mText = mLabel.processedText;
		}
		
		if (mOffset < mText.Length)
		{
			// realtimeSinceStartup is unaffected by Time.timeScale, so typing continues while the
			// game is paused.
			if (mNextChar <= Time.realtimeSinceStartup)
			{
				// The floor keeps the delay finite when the rate is zero or negative.
				charsPerSecond = Mathf.Max(0.00001f, charsPerSecond);
				float delay = 1f / charsPerSecond;
				char c = mText[mOffset];

				// Automatically skip color tags
				if (c == colorTagOpen)
				{
					// Skips "[-]" or "[rrggbb]" so that a tag never shows half-typed. These fixed
					// lookaheads assume the text continues past the tag, so a '[' near the end can
					// index past the string.
					if (mText[mOffset + 1] == '-' && mText[mOffset + 2] == colorTagClose)
					{
						mOffset += 2;
					}
					else
					{
						bool hasColorTags = true;

						if (mText[mOffset + 7] == colorTagClose)
						{
							for (int i = 1; i < 7; ++i)
							{
								char ch = mText[mOffset + i];
								ch = System.Char.ToLower(ch);
								if ((ch < '0' || ch > '9') && (ch < 'a' || ch > 'f'))
								{
									hasColorTags = false;
									break;
								}
							}
						}

						if (hasColorTags)
							mOffset += 7;
					}
				}
				else if (c == '.' || c == '!' || c == '?')
				{
					// Sentence-ending punctuation doubles the pause that follows it.
					delay *= 2f;
				}

				mNextChar = Time.realtimeSinceStartup + delay;
                mLabel.text = mText.Substring(0, ++mOffset);
				
				if( typeSoundOn )
				{
					P3SoundPlayer.Instance.PlaySound(eP3SoundType.Talk01, null);
				}
			}
		}
		else 
		{
			SetTextEnd();
		}
	}
	
	public void SetTextEnd()
	{
		// The callback is sent once and then cleared, and the sound is turned back on for the next
		// text.
		isTextEnd = true;
		
		if(_targetObject != null)
		{
			_targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
		}
		
		_targetObject = null;
		typeSoundOn = true;
	}
}
