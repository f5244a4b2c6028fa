using UnityEngine;

/// <summary>
/// Holds the label for a blocking message; text is set directly with no visibility change.
/// </summary>
public class BlockMessageMgr : MonoBehaviour
{
	public UILabel label;
	
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
	
	public void SetblockMessage(string str)
	{
		label.text = str;
	}
}
