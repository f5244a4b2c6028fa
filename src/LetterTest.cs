using UnityEngine;

/// <summary>
/// Logs, for each character, whether char.IsLetterOrDigit is true. Symbols and spaces log False.
/// </summary>
public class LetterTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string han = "한글";
		string eng = "abcd";
		string num = "12345";
		string test = "※ 1한글3!@";
		
		for(int i=0; i<test.Length; i++)
		{
			bool result = char.IsLetterOrDigit(test, i);
			Debug.Log(result);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
