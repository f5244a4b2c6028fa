using UnityEngine;
public class LoginSceneMgr : MonoBehaviour
{
}
