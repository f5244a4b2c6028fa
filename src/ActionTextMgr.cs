/*
 * Keeps a ring of thirty pooled ActionText objects, built from goPrefab in Awake, and hands them
 * out in turn for combat popups. CreateActionText works out a spot above a battler and passes it
 * to CreateText. CreateText takes the next pooled object, moves it there, and maps the caller's
 * text type and critical flag to an ActionText type.
 */
using UnityEngine;

public class ActionTextMgr : MonoBehaviour {

    #region static
    private static ActionTextMgr instance = null;
    /// <summary>
    /// Lazily found in the scene; if none exists, a new GameObject with this component is made, and
    /// OnDestroy clears the field so the next access looks again.
    /// </summary>
    public static ActionTextMgr Instance {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(ActionTextMgr)) as ActionTextMgr;
                if (instance == null)
                {
                    GameObject go = new GameObject("ActionTextMgr");
                    instance = go.AddComponent<ActionTextMgr>();
                }
            }
            return instance;
        }
    }
    #endregion    

    const int MAX_ACTION_TEXT = 30;
    
    public GameObject goPrefab;

    ActionText[] TextObjs = new ActionText[MAX_ACTION_TEXT];
    int iCurrent = 0;
    int iMaxCount = 0;



    void Awake() {
        iCurrent = 0;
        // Last valid index of TextObjs, that is MAX_ACTION_TEXT minus one.
        iMaxCount = 29;

        PreCreateObject();
    }
    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy() {
        if (goPrefab != null) {
            goPrefab = null;
        }
        for (int i = 0; i < TextObjs.Length; i++) {
            Destroy(TextObjs[i]);
            TextObjs[i] = null;
        }
        instance = null;
    }

    public void Clear() {
    }
    void PreCreateObject() {
        GameObject goText = null;
        for (int i = 0; i < MAX_ACTION_TEXT; i++)
        {
            goText = Util.AddPrefabsObject(goPrefab, this.transform, new Vector3(0, 0, 0), new Vector3(1f, 1f, 1f));
            TextObjs[i] = goText.GetComponent<ActionText>();
        }
    }

    /// <summary>
    /// Returns the current slot and advances the index, wrapping to 0 after 29. For example, with
    /// iCurrent 29 it returns TextObjs[29] and sets iCurrent to 0, so the 31st request reuses the
    /// first object whether or not its text is still showing.
    /// </summary>
    ActionText GetNextActionObj() {
        ActionText actObj = TextObjs[iCurrent];
        if (iCurrent < iMaxCount)
            iCurrent++;
        else
            iCurrent = 0;

        return actObj;
    }

    public void CreateText(eActionTextType TextType, eActionType actionType, bool IsCri,bool IsPlayer,string msg, Vector3 pos, bool isSkill, int skillComboCount) {
        ActionText TextObj = GetNextActionObj();
        TextObj.transform.localPosition = pos;

        switch (TextType) { 
            case eActionTextType.Damage :
                // IsCri only matters for damage; it chooses the critical damage effect instead of
                // the normal one.
                if (IsCri) {
                    TextObj.SetMsg(msg,ActionText.eActionTextType.eATTCriticalDamage);
                }else{
                    TextObj.SetMsg(msg, ActionText.eActionTextType.eATTDamage);
                }
                break;
            case eActionTextType.Heal :
                TextObj.SetMsg(msg, ActionText.eActionTextType.eATTHeal);
                break;
            case eActionTextType.Miss :
                TextObj.SetMsg(msg, ActionText.eActionTextType.eATTMiss);
                break;
            case eActionTextType.Status :
                TextObj.SetMsg(msg, ActionText.eActionTextType.eATTStatus);
                break;
        
        }
    }

    public void CreateActionText(eActionTextType TextType, eActionType actionType, bool IsCri, string msg, NewBattleBase BattleBase, bool isSkill, int skillComboCount) {
        float fYpos = 0.0f;
        float fXpos = 0.0f;
        bool IsPlayer = BattleBase.IsPlayer();

        BoxCollider boxCollider = BattleBase.BoxCollider;

        if (boxCollider != null)
        {
            // Raises the text by the collider height less 150; for example, a collider 400 high
            // puts the text 250 above the battler. The x offset stays 0 and z is forced to 0.
            fYpos = boxCollider.size.y - 150f;
        }

        Vector3 pos = BattleBase.transform.localPosition;
        pos = new Vector3(pos.x + fXpos, pos.y + fYpos, 0);

        CreateText(TextType, actionType, IsCri, IsPlayer, msg, pos, isSkill, skillComboCount);


    }

}
