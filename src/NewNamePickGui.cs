/*
 * Holds settings for a nickname entry screen: a preference key, window size, input text, help text
 * and a chat component reference. Awake and StartChat have empty bodies.
 */
using UnityEngine;

public class NewNamePickGui : MonoBehaviour
{
    private const string UserNamePlayerPref = "NamePickUserName";
    public Vector2 GuiSize = new Vector2(200, 300);
    public string InputLine = string.Empty;
    private string helpText = "Welcome to the Photon Chat demo.\nEnter a nickname to start. This demo does not require users to authenticate.";

    private Rect guiCenteredRect;
    private PhotonChat chatComponent;


    public void Awake()
    {
    }

    private void StartChat()
    {
    }
}
