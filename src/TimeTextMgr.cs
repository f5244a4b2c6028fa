/*
 * Scrolling system-message log plus talk bubbles for battle events. Awake pools 20 TimeTextUnit
 * objects from a prefab. AddSystemMessage formats the text for a message type and moves every
 * visible line up. It then writes the new text into the next pool slot in a type-specific colour.
 * It also hands the text to the puzzle's talk-message display. The pool is reused round-robin, so
 * the 21st message reuses the first message's slot.
 */
using UnityEngine;

public class TimeTextMgr : MonoBehaviour
{
    public enum eMessageType
    {
        NONE = -1,
        eNormalText = 0,
        eHPText,
        eGetItemText,
        eGetMaterial,
        eGetElementText,
        eSpecialText,
        eKillMonster,
        eAutoText1,
        eAutoText2,
        eCannotMove,
        eAddMoveCount,
        eAddGold,
        eAttUp,
        eAttDown,
        eChickenOnYourHead,
        eLostTheWay,
        eBlackSheepWall,
        eRandomTeleport,
        eMessageTypeMax,
    }

    const int text_max = 20;
    const float message_life_time = 5f;

    string[] color_texts = new string[(int)eMessageType.eMessageTypeMax];

    public GameObject time_text_prefab;
    TimeTextUnit[] time_texts = new TimeTextUnit[text_max];

    int _focus = 0;
    /// <summary>
    /// Reading focus advances it before returning, so each read claims a new slot. Starting from 0,
    /// the first message lands in slot 1, and slot 0 is used only after slot 19 wraps. Read it once
    /// per message.
    /// </summary>
    int focus
    {
        get
        {
            _focus++;
            if (_focus >= text_max)
            {
                _focus = 0;
            }
            return _focus;
        }
        set
        {
            _focus = value;
        }
    }

    void Awake()
    {
        // Without a prefab, the pool stays all null and AddMessage does nothing.
        if (time_text_prefab == null)
            return;
        for (int i = 0; i < text_max; i++)
        {
            GameObject go = Util.AddPrefabsObject(time_text_prefab, transform);
            if (go != null)
            {
                go.name = go.name + i;
                go.layer = 21;
                time_texts[i] = go.GetComponent<TimeTextUnit>();
            }
        }
    }
    bool is_auto_test_log = false;

    void Start()
    {
        InitColor();
    }
    /// <summary>
    /// eAttUp, eAttDown and eChickenOnYourHead get no entry here, so their colour string stays
    /// null.
    /// </summary>
    void InitColor()
    {
        color_texts[(int)eMessageType.eNormalText] = "FFFFFF"; //white
        color_texts[(int)eMessageType.eHPText] = "CCCCCC"; //grey
        color_texts[(int)eMessageType.eGetItemText] = "7777CC"; //blue
        color_texts[(int)eMessageType.eGetMaterial] = "CC77CC"; //purple
        color_texts[(int)eMessageType.eGetElementText] = "FFFF00"; //yellow
        color_texts[(int)eMessageType.eSpecialText] = "FF0000"; //red
        color_texts[(int)eMessageType.eKillMonster] = "FF0000"; //red
        color_texts[(int)eMessageType.eAutoText1] = "FFFFFF"; //white
        color_texts[(int)eMessageType.eAutoText2] = "AAAAAA"; //grey
        color_texts[(int)eMessageType.eCannotMove] = "FF0000"; //red
        color_texts[(int)eMessageType.eAddMoveCount] = "FFFFFF"; //white
        color_texts[(int)eMessageType.eAddGold] = "FFFFFF"; //white
        color_texts[(int)eMessageType.eLostTheWay] = "FFFFFF"; //white
        color_texts[(int)eMessageType.eBlackSheepWall] = "FFFFFF"; //white
        color_texts[(int)eMessageType.eRandomTeleport] = "FFFFFF"; //white
    }

    void LineUpTexts()
    {
        for (int i = 0; i < text_max; i++)
        {
            if (time_texts[i] != null)
            {
                time_texts[i].UpTextLine();
            }
        }
    }

    public void AddSystemMessage(eMessageType type, string sub_str, int num)
    {
        // Auto texts and all other texts are mutually exclusive. In auto-test mode only eAutoText1
        // and eAutoText2 pass; otherwise those two are dropped.
        if(is_auto_test_log)
        {
            if(type != eMessageType.eAutoText1 && type != eMessageType.eAutoText2)
            {
                return;
            }
        }
        else
        {
            if (type == eMessageType.eAutoText1 || type == eMessageType.eAutoText2)
            {
                return;
            }
        }


        string full_str = Util.GetSystemMessageString(type);
        // sub_str fills the {0} slot of the type's template.
        string result_str = string.Format(full_str, sub_str);
		// The on-screen log depends on the IsSystemMessage setting, but the talk bubble below is
		// attempted either way.
		if((bool)P3GlobalDatas.IsSystemMessage || is_auto_test_log)
        {
        	AddMessage(result_str, type);
        }
        AddTalkMessage(result_str, type, num);
    }

    public void AddMessage(string str, eMessageType type)
    {
        int _focus = focus;
        if (time_texts[_focus] != null)
        {
            // Existing lines move up before the new text is set.
            LineUpTexts();

            string color_string = GetColorForType((int)type);
            time_texts[_focus].SetTimeText(color_string, str, message_life_time);
        }
    }

    public void AddTalkMessage(string str, eMessageType type, int num)
    {
        // The position is fetched before IsTalk, so talk_message must exist even for types that
        // show no bubble.
        Vector3 pos = P3GlobalBattleDatas._puzzlelogic.talk_message.PuzzleDefault();

        bool is_talk = IsTalk(type);

        if (is_talk == false)
            return;

        BattleSpeechMgr.skill_info skill_static_info;
        skill_static_info = new BattleSpeechMgr.skill_info();
        skill_static_info.speakType = BattleSpeechMgr._speakType.none;
        P3GlobalBattleDatas._puzzlelogic.talk_message.SetMessage(str, pos, Util.GetSize(type), message_life_time, Util.GetIcon(type, num), type, skill_static_info, true);
    }

    /// <summary>
    /// Only eKillMonster is kept out of the talk bubbles.
    /// </summary>
    bool IsTalk(eMessageType type)
    {
		bool _bResult = true;
        switch(type)
        {
            case eMessageType.eKillMonster:
                _bResult = false;
                break;
        }
		
		return _bResult;
    }

    /// <summary>
    /// Only eHPText returns true.
    /// </summary>
    bool IsPush(eMessageType type)
    {
		bool _bResult = false;
        switch(type)
        {
            case eMessageType.eHPText:
                _bResult = true;
                break;
        }
		
		return _bResult;
    }

    string GetColorForType(int type)
    {
        if (type < 0 && type >= (int)eMessageType.eMessageTypeMax)
        {
            return "FFFFFF";
        }

        return color_texts[type];
    }
};
