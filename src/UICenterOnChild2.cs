using UnityEngine;

/// <summary>
/// UICenterOnChild that also tells a receiver which child it centred on: functionName (by default
/// OnPartyChange) is sent to eventReceiver with the centred object.
/// </summary>
public class UICenterOnChild2 : UICenterOnChild
{
	public GameObject eventReceiver;
	public string functionName = "OnPartyChange";

	void Awake()
	{
		onCenter = OnCenterChild;
	}

	void OnCenterChild(GameObject centeredObject)
	{
		if (eventReceiver != null && centeredObject != null)
		{
			eventReceiver.SendMessage(functionName, centeredObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
