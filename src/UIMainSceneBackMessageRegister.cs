/*
 * Keeps one global back-button target in static fields. Enabling a component stores its GameObject
 * and backTargetFunc there, so the last one enabled wins. Disabling any instance clears both
 * fields.
 */
using UnityEngine;

public class UIMainSceneBackMessageRegister : MonoBehaviour
{
    [HideInInspector]
    public static GameObject targetObject;
    [HideInInspector]
    public static string targetFunc;


    public string backTargetFunc = string.Empty;

    #region MonoBehaviour Functions.
    void OnEnable()
    {
        Set(gameObject, backTargetFunc);
    }

    void OnDisable()
    {
        Reset();
    }

	#endregion
	
	public static void Set( GameObject go, string func )
	{
		targetObject = go;
		targetFunc = func;
	}

	public static void Reset()
	{
		targetObject = null;
		targetFunc = null;
	}
}
