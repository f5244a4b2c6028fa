/*
 * Defines serializable table rows for PVP leagues, quests, quest dialogue, shop products and shop
 * groups, each extending P3TIBase with public fields. Each row's private constructor fills its
 * fields from a SerializationInfo by string key, and GetObjectData writes those keys back, so a
 * field added on one side must be added on the other with the same name and type. PVP league,
 * quest and shop rows also carry NSL methods that move their display text through a P3TILSBase
 * object. SetToLS writes the strings in a fixed order, and GetFromLS reads them back by position
 * after checking that the row index matches. Quest rows also rebuild non-serialized lookup fields
 * in Load_Late from the values that were loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marked Serializable so a formatter will accept the type. Which keys are stored is decided by the
/// private constructor and GetObjectData, not by the field list.
/// </summary>
[System.Serializable]
public class P3TIPVPLeague : P3TIBase
{
    public string name;  // 리그 명
    public int min_rs;  // 최소 승점
    public int lf;  //리그 레벨
    public int reward_index;  // 보상 인덱스
    public int grade;  // 등급
    public int sub_grade;  // 하위등급
    /// <summary>
    /// These are per-language copies of name, each stored and loaded under its own key. The NSL
    /// methods below never touch them; those methods only move name.
    /// </summary>
    public string name_en;
    public string name_zh;
    public string name_ja;
    public string name_ar;
    public string name_fr;
    public string name_de;
    public string name_it;
    public string name_pt;
    public string name_es;

    public P3TIPVPLeague() { }

    /// <summary>
    /// GetValue throws SerializationException when a key is absent. The MemberCount guard means an
    /// entry with no members gives a row whose fields all keep their defaults (0 for ints, null for
    /// strings) instead of failing.
    /// </summary>
    private P3TIPVPLeague(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        if (info.MemberCount != 0)
        {
            // These reads look keys up by name, so their order does not matter. Each cast must
            // match the type that GetObjectData stored under that key.
            index = (int)info.GetValue("index", typeof(int));
            version = (int)info.GetValue("version", typeof(int));
            name = (string)info.GetValue("name", typeof(string));
            min_rs = (int)info.GetValue("min_rs", typeof(int));
            lf = (int)info.GetValue("lf", typeof(int));
            reward_index = (int)info.GetValue("reward_index", typeof(int));
            grade = (int)info.GetValue("grade", typeof(int));
            sub_grade = (int)info.GetValue("sub_grade", typeof(int));
            name_en = (string)info.GetValue("name_en", typeof(string));
            name_zh = (string)info.GetValue("name_zh", typeof(string));
            name_ja = (string)info.GetValue("name_ja", typeof(string));
            name_ar = (string)info.GetValue("name_ar", typeof(string));
            name_fr = (string)info.GetValue("name_fr", typeof(string));
            name_de = (string)info.GetValue("name_de", typeof(string));
            name_it = (string)info.GetValue("name_it", typeof(string));
            name_pt = (string)info.GetValue("name_pt", typeof(string));
            name_es = (string)info.GetValue("name_es", typeof(string));
        }
    }

    /// <summary>
    /// Writes the same seventeen keys the constructor reads: index, version, six league values and
    /// nine language names. A key renamed here but not there makes the constructor's GetValue
    /// throw.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("index", index);
        info.AddValue("version", version);
        info.AddValue("name", name);
        info.AddValue("min_rs", min_rs);
        info.AddValue("lf", lf);
        info.AddValue("reward_index", reward_index);
        info.AddValue("grade", grade);
        info.AddValue("sub_grade", sub_grade);
        info.AddValue("name_en", name_en);
        info.AddValue("name_zh", name_zh);
        info.AddValue("name_ja", name_ja);
        info.AddValue("name_ar", name_ar);
        info.AddValue("name_fr", name_fr);
        info.AddValue("name_de", name_de);
        info.AddValue("name_it", name_it);
        info.AddValue("name_pt", name_pt);
        info.AddValue("name_es", name_es);
    }

    #region --- NSL SYSTEM ---
    /// <summary>
    /// Returns whatever name holds at the time of the call, which may be a string GetFromLS wrote
    /// in place of the loaded value.
    /// </summary>
    public String NSL_name() { return name; }
    
    /// <summary>
    /// The field is named by a string literal, so renaming the name field does not update this
    /// call.
    /// </summary>
    public override void ClearLS()
    {
        Util.ClearLS(this, "name");
    }

    /// <summary>
    /// Copies this row's index into obj and empties listString before adding text. This way the
    /// list holds only this row's strings, with name at slot 0 as GetFromLS expects. The lanagage
    /// value is passed straight through to AddString.
    /// </summary>
    public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
    {
        obj.index = index;
        obj.listString.Clear();

        obj.AddString(lanagage, this, "name");
    }

    public override void GetFromLS(P3TILSBase obj)
    {
        // Rejects strings meant for another row. For example, obj.index 12 against index 7 logs an
        // error and returns, and name keeps its previous text.
        if (obj.index != index)
        {
            Debug.LogError(String.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
            return;
        }

        // Positional read: slot 0 is the only string SetToLS adds for this table.
        name = obj.listString[0];
    }
    #endregion
}

/// <summary>
/// A quest row: requirements, a target monster, rewards, linked quest ids and group placement, plus
/// per-language names.
/// </summary>
[System.Serializable]
public class P3TIQuest : P3TIBase
{
    public int id;
    public string name;
    public string desc;
    public int type;
    public int requere_lv;
    public int monster_id;
    public int monster_lv;
    public int monster_state1;
    public int monster_state2;
    public int monster_count;
    public int reward_user_exp;
    public int reward_gold;
    public int reward_hero_id;
    public int reward_hero_count;
    public int win_id;
    public int lose_id;
    public int link_id;
    public int reward_quest;
    public int reset_time;
    public int req_monster;
    public int req_monster_count;
    public int req_item_01;
    public int req_item_01_count;
    public int req_item_02;
    public int req_item_02_count;
    public int req_item_03;
    public int req_item_03_count;
    public int req_item_04;
    public int req_item_04_count;
    public int req_item_05;
    public int req_item_05_count;
    public int req_item_06;
    public int req_item_06_count;
    public int req_func;
    public int req_func_value1;
    public int req_func_value2;
    public int req_func_value3;
    public int req_pt_number;
    public int zone_index;
    public int reward_item_index;
    public int reward_item_count;
    public int reward_jewel;
    public int reward_dp;
    public int group_index;
    public int group_seq;
    public int hide;
    public string name_en;
    public string name_zh;
    public string name_ja;
    public string name_ar;
    public string name_fr;
    public string name_de;
    public string name_it;
    public string name_pt;
    public string name_es;


    /// <summary>
    /// This is a typed copy of type that Load_Late sets. Being NonSerialized, it is neither written
    /// nor read with the row, so it holds its default until Load_Late runs.
    /// </summary>
    [System.NonSerialized]
    public eQuestType questType;

    /// <summary>
    /// Holds seven slots so that item n (req_item_0n) lands at slot n for n = 1 to 6. Load_Late
    /// never assigns slot 0, so it stays 0 from array creation.
    /// </summary>
    [System.NonSerialized]
    public int[] aReqItemTypes = new int[7];
    /// <summary>
    /// Parallel to aReqItemTypes with the same slot numbering; slot n holds the count for the item
    /// type at slot n.
    /// </summary>
    [System.NonSerialized]
    public int[] aReqItemCounts = new int[7];

    public P3TIQuest() { }

    /// <summary>
    /// Unlike the league row, there is no MemberCount guard here. Any key missing from info makes
    /// GetValue throw, and the row does not deserialize.
    /// </summary>
    private P3TIQuest(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        index = (int)info.GetValue("index", typeof(int));
        version = (int)info.GetValue("version", typeof(int));

        id = (int)info.GetValue("id", typeof(int));
        name = (string)info.GetValue("name", typeof(string));
        type = (int)info.GetValue("type", typeof(int));
        requere_lv = (int)info.GetValue("requere_lv", typeof(int));
        monster_id = (int)info.GetValue("monster_id", typeof(int));
        monster_lv = (int)info.GetValue("monster_lv", typeof(int));
        monster_state1 = (int)info.GetValue("monster_state1", typeof(int));
        monster_state2 = (int)info.GetValue("monster_state2", typeof(int));
        monster_count = (int)info.GetValue("monster_count", typeof(int));
        reward_user_exp = (int)info.GetValue("reward_user_exp", typeof(int));
        reward_gold = (int)info.GetValue("reward_gold", typeof(int));
        reward_hero_id = (int)info.GetValue("reward_hero_id", typeof(int));
        reward_hero_count = (int)info.GetValue("reward_hero_count", typeof(int));
        win_id = (int)info.GetValue("win_id", typeof(int));
        lose_id = (int)info.GetValue("lose_id", typeof(int));
        link_id = (int)info.GetValue("link_id", typeof(int));
        reward_quest = (int)info.GetValue("reward_quest", typeof(int));
        reset_time = (int)info.GetValue("reset_time", typeof(int));
        req_monster = (int)info.GetValue("req_monster", typeof(int));
        req_monster_count = (int)info.GetValue("req_monster_count", typeof(int));
        req_item_01 = (int)info.GetValue("req_item_01", typeof(int));
        req_item_01_count = (int)info.GetValue("req_item_01_count", typeof(int));
        req_item_02 = (int)info.GetValue("req_item_02", typeof(int));
        req_item_02_count = (int)info.GetValue("req_item_02_count", typeof(int));
        req_item_03 = (int)info.GetValue("req_item_03", typeof(int));
        req_item_03_count = (int)info.GetValue("req_item_03_count", typeof(int));
        req_item_04 = (int)info.GetValue("req_item_04", typeof(int));
        req_item_04_count = (int)info.GetValue("req_item_04_count", typeof(int));
        req_item_05 = (int)info.GetValue("req_item_05", typeof(int));
        req_item_05_count = (int)info.GetValue("req_item_05_count", typeof(int));
        req_item_06 = (int)info.GetValue("req_item_06", typeof(int));
        req_item_06_count = (int)info.GetValue("req_item_06_count", typeof(int));
        req_func = (int)info.GetValue("req_func", typeof(int));
        req_func_value1 = (int)info.GetValue("req_func_value1", typeof(int));
        req_func_value2 = (int)info.GetValue("req_func_value2", typeof(int));
        req_func_value3 = (int)info.GetValue("req_func_value3", typeof(int));
        req_pt_number = (int)info.GetValue("req_pt_number", typeof(int));
        zone_index = (int)info.GetValue("zone_index", typeof(int));
        reward_item_index = (int)info.GetValue("reward_item_index", typeof(int));
        reward_item_count = (int)info.GetValue("reward_item_count", typeof(int));
        reward_jewel = (int)info.GetValue("reward_jewel", typeof(int));
        reward_dp = (int)info.GetValue("reward_dp", typeof(int));
        group_index = (int)info.GetValue("group_index", typeof(int));
        group_seq = (int)info.GetValue("group_seq", typeof(int));
        hide = (int)info.GetValue("hide", typeof(int));

        // The language names are read as strings and can come back null if null was stored.
        name_en = (string)info.GetValue("name_en", typeof(string));
        name_zh = (string)info.GetValue("name_zh", typeof(string));
        name_ja = (string)info.GetValue("name_ja", typeof(string));
        name_ar = (string)info.GetValue("name_ar", typeof(string));
        name_fr = (string)info.GetValue("name_fr", typeof(string));
        name_de = (string)info.GetValue("name_de", typeof(string));
        name_it = (string)info.GetValue("name_it", typeof(string));
        name_pt = (string)info.GetValue("name_pt", typeof(string));
        name_es = (string)info.GetValue("name_es", typeof(string));
    }

    /// <summary>
    /// Writes the same keys the constructor reads, in the same groups: base keys, quest data, then
    /// language names. Each value's type must stay in step with the cast on the read side.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("index", index);
        info.AddValue("version", version);

        info.AddValue("id", id);
        info.AddValue("name", name);
        info.AddValue("type", type);
        info.AddValue("requere_lv", requere_lv);
        info.AddValue("monster_id", monster_id);
        info.AddValue("monster_lv", monster_lv);
        info.AddValue("monster_state1", monster_state1);
        info.AddValue("monster_state2", monster_state2);
        info.AddValue("monster_count", monster_count);
        info.AddValue("reward_user_exp", reward_user_exp);
        info.AddValue("reward_gold", reward_gold);
        info.AddValue("reward_hero_id", reward_hero_id);
        info.AddValue("reward_hero_count", reward_hero_count);
        info.AddValue("win_id", win_id);
        info.AddValue("lose_id", lose_id);
        info.AddValue("link_id", link_id);
        info.AddValue("reward_quest", reward_quest);
        info.AddValue("reset_time", reset_time);
        info.AddValue("req_monster", req_monster);
        info.AddValue("req_monster_count", req_monster_count);
        info.AddValue("req_item_01", req_item_01);
        info.AddValue("req_item_01_count", req_item_01_count);
        info.AddValue("req_item_02", req_item_02);
        info.AddValue("req_item_02_count", req_item_02_count);
        info.AddValue("req_item_03", req_item_03);
        info.AddValue("req_item_03_count", req_item_03_count);
        info.AddValue("req_item_04", req_item_04);
        info.AddValue("req_item_04_count", req_item_04_count);
        info.AddValue("req_item_05", req_item_05);
        info.AddValue("req_item_05_count", req_item_05_count);
        info.AddValue("req_item_06", req_item_06);
        info.AddValue("req_item_06_count", req_item_06_count);
        info.AddValue("req_func", req_func);
        info.AddValue("req_func_value1", req_func_value1);
        info.AddValue("req_func_value2", req_func_value2);
        info.AddValue("req_func_value3", req_func_value3);
        info.AddValue("req_pt_number", req_pt_number);
        info.AddValue("zone_index", zone_index);
        info.AddValue("reward_item_index", reward_item_index);
        info.AddValue("reward_item_count", reward_item_count);
        info.AddValue("reward_jewel", reward_jewel);
        info.AddValue("reward_dp", reward_dp);
        info.AddValue("group_index", group_index);
        info.AddValue("group_seq", group_seq);
        info.AddValue("hide", hide);

        info.AddValue("name_en", name_en);
        info.AddValue("name_zh", name_zh);
        info.AddValue("name_ja", name_ja);
        info.AddValue("name_ar", name_ar);
        info.AddValue("name_fr", name_fr);
        info.AddValue("name_de", name_de);
        info.AddValue("name_it", name_it);
        info.AddValue("name_pt", name_pt);
        info.AddValue("name_es", name_es);

    }

    /// <summary>
    /// Calls base.Load_Late first, then derives the non-serialized fields from the loaded ints. The
    /// cast to eQuestType does no range check, so a type value with no matching enum member still
    /// yields a questType.
    /// </summary>
    public override void Load_Late()
    {
        base.Load_Late();

        questType = (eQuestType)type;

        // Slot numbers follow the field suffix. For example, req_item_03 = 5001 and
        // req_item_03_count = 2 give aReqItemTypes[3] = 5001 and aReqItemCounts[3] = 2.
        aReqItemTypes[1] = req_item_01;
        aReqItemTypes[2] = req_item_02;
        aReqItemTypes[3] = req_item_03;
        aReqItemTypes[4] = req_item_04;
        aReqItemTypes[5] = req_item_05;
        aReqItemTypes[6] = req_item_06;

        // The counts are copied after the types but are independent of them. A count whose item
        // type is 0 is still stored at its slot.
        aReqItemCounts[1] = req_item_01_count;
        aReqItemCounts[2] = req_item_02_count;
        aReqItemCounts[3] = req_item_03_count;
        aReqItemCounts[4] = req_item_04_count;
        aReqItemCounts[5] = req_item_05_count;
        aReqItemCounts[6] = req_item_06_count;
    }

    #region --- NSL SYSTEM ---
    public String NSL_name() { return name; }
    
    /// <summary>
    /// As in the league row, name is passed to Util.ClearLS as a string literal and must follow any
    /// field rename.
    /// </summary>
    public override void ClearLS()
    {
        Util.ClearLS(this, "name");
    }

    /// <summary>
    /// Emits exactly one string, name, at slot 0. Adding another localized field here must be
    /// matched by a read at the next slot in GetFromLS.
    /// </summary>
    public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
    {
        obj.index = index;
        obj.listString.Clear();

        obj.AddString(lanagage, this, "name");
    }

    public override void GetFromLS(P3TILSBase obj)
    {
        // If the indices differ, the method logs and returns without changing name, so a
        // mismatched list has no effect on this row.
        if (obj.index != index)
        {
            Debug.LogError(String.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
            return;
        }

        name = obj.listString[0];
    }
    #endregion

    /// <summary>
    /// Returns true when at least one of the six reward fields is positive. For example,
    /// reward_gold 0 and reward_jewel 30 give true. When all six are zero or negative the result is
    /// false; reward_hero_count and reward_item_count play no part in the result.
    /// </summary>
    public bool IsHaveReward()
    {
        if (reward_gold > 0 || reward_user_exp > 0 || reward_hero_id > 0 || reward_jewel > 0 || reward_item_index > 0 || reward_dp > 0)
            return true;

        return false;
    }
}

/// <summary>
/// A dialogue line row: background, talk box position, speaking hero and animation index, and the
/// text.
/// </summary>
public class P3TIQuestDialogue : P3TIBase
{
    public int id;
    public int bg_id;
    public int talkbox_position;
    public int hero_id;
    public int hero_ani_index;
    public string talk;

    public P3TIQuestDialogue() { }

    private P3TIQuestDialogue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // -- P3TableInfo --
        index = (int)info.GetValue("index", typeof(int));
        version = (int)info.GetValue("version", typeof(int));

        // -- P3TIQuestDialogue --
        id = (int)info.GetValue("id", typeof(int));
        bg_id = (int)info.GetValue("bg_id", typeof(int));
        talkbox_position = (int)info.GetValue("talkbox_position", typeof(int));
        hero_id = (int)info.GetValue("hero_id", typeof(int));
        hero_ani_index = (int)info.GetValue("hero_ani_index", typeof(int));
        // talk is read as a plain string. This class has no NSL methods, so its text does not pass
        // through P3TILSBase.
        talk = (string)info.GetValue("talk", typeof(string));
    }

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {

    }
}


/// <summary>
/// A shop product row: tab, product, price and store-id data, plus per-language tab names, product
/// names and descriptions.
/// </summary>
[System.Serializable]
public class P3TIShop : P3TIBase
{
    public int tap_index;
    public string tap_name;
    public int product_type;
    public int product_icon;
    public string product_name;
    public int product_amount;
    public int product_amount_bonus;
    public string product_description;
    public int coin_type;
    /// <summary>
    /// coin_amount and the four currency price fields are floats. They are stored with
    /// AddValue(float) and read back with typeof(float), so both sides must keep that type.
    /// </summary>
    public float coin_amount;
    public int ribbon_type;
    public string sku;
    public float KRW;
    public float USD;
    public float JPY;
    public float CHN;
    public int item_index;
    public int previous_slot;
    public int sort;
    public int rate1;
    public int time_duration;
    public int number;
    public int day_duration;
    public int group;

    public string tap_name_en;
    public string product_name_en;
    public string product_description_en;
    public string tap_name_zh;
    public string product_name_zh;
    public string product_description_zh;
    public string tap_name_ja;
    public string product_name_ja;
    public string product_description_ja;
    public string tap_name_ar;
    public string product_name_ar;
    public string product_description_ar;
    public string tap_name_fr;
    public string tap_name_de;
    public string tap_name_it;
    public string tap_name_pt;
    public string tap_name_es;
    public string product_name_fr;
    public string product_name_de;
    public string product_name_it;
    public string product_name_pt;
    public string product_name_es;
    public string product_description_fr;
    public string product_description_de;
    public string product_description_it;
    public string product_description_pt;
    public string product_description_es;

    /// <summary>
    /// Serialized like the other ints. Its meaning is not used anywhere in this class.
    /// </summary>
    public int hide;


    /// <summary>
    /// These store-specific product ids are serialized with the row. GetSKUForStore below reads
    /// sku.
    /// </summary>
    public string sku_tstore;
    public string sku_nstore;
    public string sku_ios;
    public string sku_kakao;
    public string sku_ios_kakao;


    public P3TIShop() { }

    /// <summary>
    /// Reads every key that GetObjectData writes. A missing key throws from GetValue, because this
    /// constructor has no MemberCount guard.
    /// </summary>
    private P3TIShop(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        index = (int)info.GetValue("index", typeof(int));
        version = (int)info.GetValue("version", typeof(int));

        tap_index = (int)info.GetValue("tap_index", typeof(int));
        tap_name = (string)info.GetValue("tap_name", typeof(string));
        product_type = (int)info.GetValue("product_type", typeof(int));
        product_icon = (int)info.GetValue("product_icon", typeof(int));
        product_name = (string)info.GetValue("product_name", typeof(string));
        product_amount = (int)info.GetValue("product_amount", typeof(int));
        product_amount_bonus = (int)info.GetValue("product_amount_bonus", typeof(int));
        product_description = (string)info.GetValue("product_description", typeof(string));
        coin_type = (int)info.GetValue("coin_type", typeof(int));
        coin_amount = (float)info.GetValue("coin_amount", typeof(float));
        ribbon_type = (int)info.GetValue("ribbon_type", typeof(int));
        sku = (string)info.GetValue("sku", typeof(string));
        KRW = (float)info.GetValue("KRW", typeof(float));
        USD = (float)info.GetValue("USD", typeof(float));
        JPY = (float)info.GetValue("JPY", typeof(float));
        CHN = (float)info.GetValue("CHN", typeof(float));
        item_index = (int)info.GetValue("item_index", typeof(int));
        previous_slot = (int)info.GetValue("previous_slot", typeof(int));
        sort = (int)info.GetValue("sort", typeof(int));
        rate1 = (int)info.GetValue("rate1", typeof(int));
        time_duration = (int)info.GetValue("time_duration", typeof(int));
        number = (int)info.GetValue("number", typeof(int));
        day_duration = (int)info.GetValue("day_duration", typeof(int));
        group = (int)info.GetValue("group", typeof(int));

        tap_name_en = (string)info.GetValue("tap_name_en", typeof(string));
        product_name_en = (string)info.GetValue("product_name_en", typeof(string));
        product_description_en = (string)info.GetValue("product_description_en", typeof(string));
        tap_name_zh = (string)info.GetValue("tap_name_zh", typeof(string));
        product_name_zh = (string)info.GetValue("product_name_zh", typeof(string));
        product_description_zh = (string)info.GetValue("product_description_zh", typeof(string));
        tap_name_ja = (string)info.GetValue("tap_name_ja", typeof(string));
        product_name_ja = (string)info.GetValue("product_name_ja", typeof(string));
        product_description_ja = (string)info.GetValue("product_description_ja", typeof(string));
        tap_name_ar = (string)info.GetValue("tap_name_ar", typeof(string));
        product_name_ar = (string)info.GetValue("product_name_ar", typeof(string));
        product_description_ar = (string)info.GetValue("product_description_ar", typeof(string));
        tap_name_fr = (string)info.GetValue("tap_name_fr", typeof(string));
        tap_name_de = (string)info.GetValue("tap_name_de", typeof(string));
        tap_name_it = (string)info.GetValue("tap_name_it", typeof(string));
        tap_name_pt = (string)info.GetValue("tap_name_pt", typeof(string));
        tap_name_es = (string)info.GetValue("tap_name_es", typeof(string));
        product_name_fr = (string)info.GetValue("product_name_fr", typeof(string));
        product_name_de = (string)info.GetValue("product_name_de", typeof(string));
        product_name_it = (string)info.GetValue("product_name_it", typeof(string));
        product_name_pt = (string)info.GetValue("product_name_pt", typeof(string));
        product_name_es = (string)info.GetValue("product_name_es", typeof(string));
        product_description_fr = (string)info.GetValue("product_description_fr", typeof(string));
        product_description_de = (string)info.GetValue("product_description_de", typeof(string));
        product_description_it = (string)info.GetValue("product_description_it", typeof(string));
        product_description_pt = (string)info.GetValue("product_description_pt", typeof(string));
        product_description_es = (string)info.GetValue("product_description_es", typeof(string));

        hide = (int)info.GetValue("hide", typeof(int));

        sku_tstore = (string)info.GetValue("sku_tstore", typeof(string));
        sku_nstore = (string)info.GetValue("sku_nstore", typeof(string));
        sku_ios = (string)info.GetValue("sku_ios", typeof(string));
        sku_kakao = (string)info.GetValue("sku_kakao", typeof(string));
        sku_ios_kakao = (string)info.GetValue("sku_ios_kakao", typeof(string));
    }

    /// <summary>
    /// Writes base keys, product data, language text, hide and the store ids. Any new field needs
    /// the same key added to the constructor, or it is lost on the next load.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("index", index);
        info.AddValue("version", version);

        info.AddValue("tap_index", tap_index);
        info.AddValue("tap_name", tap_name);
        info.AddValue("product_type", product_type);
        info.AddValue("product_icon", product_icon);
        info.AddValue("product_name", product_name);
        info.AddValue("product_amount", product_amount);
        info.AddValue("product_amount_bonus", product_amount_bonus);
        info.AddValue("product_description", product_description);
        info.AddValue("coin_type", coin_type);
        info.AddValue("coin_amount", coin_amount);
        info.AddValue("ribbon_type", ribbon_type);
        info.AddValue("sku", sku);
        info.AddValue("KRW", KRW);
        info.AddValue("USD", USD);
        info.AddValue("JPY", JPY);
        info.AddValue("CHN", CHN);
        info.AddValue("item_index", item_index);
        info.AddValue("previous_slot", previous_slot);
        info.AddValue("sort", sort);
        info.AddValue("rate1", rate1);
        info.AddValue("time_duration", time_duration);
        info.AddValue("number", number);
        info.AddValue("day_duration", day_duration);
        info.AddValue("group", group);

        info.AddValue("tap_name_en", tap_name_en);
        info.AddValue("product_name_en", product_name_en);
        info.AddValue("product_description_en", product_description_en);
        info.AddValue("tap_name_zh", tap_name_zh);
        info.AddValue("product_name_zh", product_name_zh);
        info.AddValue("product_description_zh", product_description_zh);
        info.AddValue("tap_name_ja", tap_name_ja);
        info.AddValue("product_name_ja", product_name_ja);
        info.AddValue("product_description_ja", product_description_ja);
        info.AddValue("tap_name_ar", tap_name_ar);
        info.AddValue("product_name_ar", product_name_ar);
        info.AddValue("product_description_ar", product_description_ar);
        info.AddValue("tap_name_fr", tap_name_fr);
        info.AddValue("tap_name_de", tap_name_de);
        info.AddValue("tap_name_it", tap_name_it);
        info.AddValue("tap_name_pt", tap_name_pt);
        info.AddValue("tap_name_es", tap_name_es);
        info.AddValue("product_name_fr", product_name_fr);
        info.AddValue("product_name_de", product_name_de);
        info.AddValue("product_name_it", product_name_it);
        info.AddValue("product_name_pt", product_name_pt);
        info.AddValue("product_name_es", product_name_es);
        info.AddValue("product_description_fr", product_description_fr);
        info.AddValue("product_description_de", product_description_de);
        info.AddValue("product_description_it", product_description_it);
        info.AddValue("product_description_pt", product_description_pt);
        info.AddValue("product_description_es", product_description_es);

        info.AddValue("hide", hide);

        info.AddValue("sku_tstore", sku_tstore);
        info.AddValue("sku_nstore", sku_nstore);
        info.AddValue("sku_ios", sku_ios);
        info.AddValue("sku_kakao", sku_kakao);
        info.AddValue("sku_ios_kakao", sku_ios_kakao);
    }

    #region --- NSL SYSTEM ---
    /// <summary>
    /// These accessors return the current field values, which GetFromLS may have replaced.
    /// </summary>
    public String NSL_tap_name() { return tap_name; }
    public String NSL_product_name() { return product_name; }
    public String NSL_product_description() { return product_description; }
    
    /// <summary>
    /// Clears the three localized fields by name. The literals must match the field names and the
    /// strings SetToLS adds.
    /// </summary>
    public override void ClearLS()
    {
        Util.ClearLS(this, "tap_name");
        Util.ClearLS(this, "product_name");
        Util.ClearLS(this, "product_description");
    }

    /// <summary>
    /// The order of the adds fixes the slot layout that GetFromLS reads: tap_name at 0,
    /// product_name at 1, product_description at 2. Inserting a new string anywhere but the end
    /// shifts the later slots.
    /// </summary>
    public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
    {
        obj.index = index;
        obj.listString.Clear();

        obj.AddString(lanagage, this, "tap_name");
        obj.AddString(lanagage, this, "product_name");
        obj.AddString(lanagage, this, "product_description");
    }

    public override void GetFromLS(P3TILSBase obj)
    {
        // A mismatched index logs an error and returns before any slot is read, leaving all three
        // fields unchanged.
        if (obj.index != index)
        {
            Debug.LogError(String.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
            return;
        }

        // The listString slots are read in the same order SetToLS added them.
        tap_name = obj.listString[0];
        product_name = obj.listString[1];
        product_description = obj.listString[2];
    }
    #endregion


    // static
    public static int Compare(P3TIShop a, P3TIShop b)
    {
        // Orders rows by sort, ascending, and fits the Comparison<P3TIShop> shape for List.Sort.
        // For example, sort 3 against sort 5 gives a negative result, so a comes first. Equal sort
        // values give 0, and List.Sort does not keep the earlier order of such rows.
        return Comparer.Default.Compare(a.sort, b.sort);
    }

    /// <summary>
    /// Uses Application.platform to choose the product id for the store. On Android the result is
    /// sku.
    /// </summary>
    public string GetSKUForStore()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return sku;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }

        // Any path that does not return inside the branches ends here and returns sku.
        return sku;        
    }
}

/// <summary>
/// A shop group row: one product entry (type, item and amount) placed in a group by group_index and
/// group_seq.
/// </summary>
[System.Serializable]
public class P3TIShopGroup : P3TIBase
{
    public int group_index;
    public int group_seq;
    public int product_type;
    public int item_index;
    public int product_amount;

    public P3TIShopGroup() { }

    /// <summary>
    /// Reads the base keys, then the five group values, all as int. Any missing key makes GetValue
    /// throw.
    /// </summary>
    private P3TIShopGroup(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        index = (int)info.GetValue("index", typeof(int));
        version = (int)info.GetValue("version", typeof(int));

        group_index = (int)info.GetValue("group_index", typeof(int));
        group_seq = (int)info.GetValue("group_seq", typeof(int));
        product_type = (int)info.GetValue("product_type", typeof(int));
        item_index = (int)info.GetValue("item_index", typeof(int));
        product_amount = (int)info.GetValue("product_amount", typeof(int));
    }

    /// <summary>
    /// Writes the same seven keys the constructor reads, so the two lists must change together.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("index", index);
        info.AddValue("version", version);

        info.AddValue("group_index", group_index);
        info.AddValue("group_seq", group_seq);
        info.AddValue("product_type", product_type);
        info.AddValue("item_index", item_index);
        info.AddValue("product_amount", product_amount);
    }

    /// <summary>
    /// The override has an empty body. Loading this row derives nothing and does not run
    /// base.Load_Late.
    /// </summary>
    public override void Load_Late()
    {
        
    }
}
