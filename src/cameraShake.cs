using UnityEngine;

/// <summary>
/// The battle camera's shake component; the battle turns it on with the battle camera and off on
/// the board.
/// </summary>
public class cameraShake : MonoBehaviour
{
}
