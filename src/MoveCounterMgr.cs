using UnityEngine;

public class MoveCounterMgr : MonoBehaviour
{
	public UILabel label;
	// Use this for initialization
	void Awake()
	{
		// Starts hidden until SetData is called.
		gameObject.SetActive(false);
	}
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{

	}
	
	public void SetData(int now, int total)	
	{
		gameObject.SetActive(true);
		// Shown as "now/total", for example "3/10".
		label.text = now.ToString() + "/" + total.ToString();
	}
	
	public void HideData()	
	{
		gameObject.SetActive(false);
	}
}
