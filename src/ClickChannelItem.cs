using UnityEngine;

public class ClickChannelItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClicked_MenuButton_Chat(string channel_name)
	{
		// The channel name comes straight from the clicked item.
		PhotonChat.Instance.ClickChangeChannel(channel_name);
	}
}
