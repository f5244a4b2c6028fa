// Stand-in of Android Native's GP_Event: a Play Games event and the count the player has reached.
using UnityEngine;

public class GP_Event {
	public string Id;
	public string Description;
	public string IconImageUrl;
	public long Value;
	public Texture2D icon;

	public GP_Event(string id) {
		Id = id;
		Description = string.Empty;
		IconImageUrl = string.Empty;
	}

	public string FormattedValue {
		get { return Value.ToString(); }
	}
}
