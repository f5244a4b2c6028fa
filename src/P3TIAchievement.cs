/*
 * Holds one achievement table row and moves it into and out of two other forms. The row carries a
 * condition function with three condition values, grouping and order, a hide flag, several rewards
 * and a name per language. The private constructor and GetObjectData form an ISerializable pair
 * that writes and reads the same keys, including index and version from P3TIBase. ClearLS, SetToLS
 * and GetFromLS exchange only the name field with a P3TILSBase container, matched by index.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

using Newtonsoft.Json;


/// <summary>
/// Because the class implements ISerializable, the formatter calls GetObjectData to write and the
/// private constructor to read, so a new field is lost on a round trip unless both handle it.
/// </summary>
[System.Serializable]
public class P3TIAchievement : P3TIBase, ISerializable
{
        public int id = 0; // 업적의 고유 아이디
        public string name = null; // 업적 이름
        public int req_func = 0; // 업적 달성 조건 
        public int req_func_value1 = 0; // 업적 달성 조건 (조건1)
        public int req_func_value2 = 0; // 업적 달성 조건 (조건2)
        public int req_func_value3 = 0; // 업적 달성 조건 (조건3)
        public int group_index = 0; // 업적 종류 
        public int reward_gold = 0; // 업적 달성 보상 (골드)
        public int reward_jewel = 0; // 업적 달성 보상 (쥬얼)
        public int reward_hero = 0; // 업적 달성 보상 (영웅)
        public int reward_dp = 0; // 업적 달성 보상 (영혼석)
        public int hide = 0; // 숨겨진 업적 유무 
        public int reward_item = 0; // 업적 달성 보상 (아이템 인덱스)
        public int reward_item_count = 0; // 업적 달성 보상 (아이템 개수)
        public int reward_account_exp = 0; // 업적 달성 보상 (계정 겸험치)
        public int group_seq = 0; // 업적의 그룹핑된 상태에서의 순서
        public string name_en = null; // 업적 이름 (영어)
        public string name_zh = null; // 업적 이름 (중국어)
        public string name_ja = null; // 업적 이름 (일본어)
        public string name_ar = null; // 업적 이름 (아랍어) 
        public string name_fr = null; // 업적 이름 (프랑스어)
        public string name_de = null; // 업적 이름 (독일어)
        public string name_it = null; // 업적 이름 (이태리어)
        public string name_pt = null; // 업적 이름 (브라질어)
        public string name_es = null; // 업적 이름 (스페인어)
        /// <summary>
        /// Leaves every field at its declared default: zero for numbers and null for names.
        /// </summary>
        public P3TIAchievement() { }
        /// <summary>
        /// Reads each key back under the exact name GetObjectData used. SerializationInfo.GetValue
        /// throws SerializationException when a key is absent, so data lacking any of these keys
        /// cannot be read.
        /// </summary>
        P3TIAchievement(SerializationInfo info, StreamingContext context)
        {
            // index and version belong to P3TIBase but are restored here, since this constructor
            // also takes over the field copy for base members.
            this.index = (int)info.GetValue("index", typeof(int));
            this.version = (int)info.GetValue("version", typeof(int));
            this.id = (int)info.GetValue("id", typeof(int));
            this.name = (string)info.GetValue("name", typeof(string));
            this.req_func = (int)info.GetValue("req_func", typeof(int));
            this.req_func_value1 = (int)info.GetValue("req_func_value1", typeof(int));
            this.req_func_value2 = (int)info.GetValue("req_func_value2", typeof(int));
            this.req_func_value3 = (int)info.GetValue("req_func_value3", typeof(int));
            this.group_index = (int)info.GetValue("group_index", typeof(int));
            this.reward_gold = (int)info.GetValue("reward_gold", typeof(int));
            this.reward_jewel = (int)info.GetValue("reward_jewel", typeof(int));
            this.reward_hero = (int)info.GetValue("reward_hero", typeof(int));
            this.reward_dp = (int)info.GetValue("reward_dp", typeof(int));
            this.hide = (int)info.GetValue("hide", typeof(int));
            this.reward_item = (int)info.GetValue("reward_item", typeof(int));
            this.reward_item_count = (int)info.GetValue("reward_item_count", typeof(int));
            this.reward_account_exp = (int)info.GetValue("reward_account_exp", typeof(int));
            this.group_seq = (int)info.GetValue("group_seq", typeof(int));
            this.name_en = (string)info.GetValue("name_en", typeof(string));
            this.name_zh = (string)info.GetValue("name_zh", typeof(string));
            this.name_ja = (string)info.GetValue("name_ja", typeof(string));
            this.name_ar = (string)info.GetValue("name_ar", typeof(string));
            this.name_fr = (string)info.GetValue("name_fr", typeof(string));
            this.name_de = (string)info.GetValue("name_de", typeof(string));
            this.name_it = (string)info.GetValue("name_it", typeof(string));
            this.name_pt = (string)info.GetValue("name_pt", typeof(string));
            this.name_es = (string)info.GetValue("name_es", typeof(string));
        }

        /// <summary>
        /// Writes the base members first, then each field under its own name; this key set and the
        /// constructor's must stay identical.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("index", this.index);
            info.AddValue("version", this.version);
            info.AddValue("id", this.id);
            info.AddValue("name", this.name);
            info.AddValue("req_func", this.req_func);
            info.AddValue("req_func_value1", this.req_func_value1);
            info.AddValue("req_func_value2", this.req_func_value2);
            info.AddValue("req_func_value3", this.req_func_value3);
            info.AddValue("group_index", this.group_index);
            info.AddValue("reward_gold", this.reward_gold);
            info.AddValue("reward_jewel", this.reward_jewel);
            info.AddValue("reward_hero", this.reward_hero);
            info.AddValue("reward_dp", this.reward_dp);
            info.AddValue("hide", this.hide);
            info.AddValue("reward_item", this.reward_item);
            info.AddValue("reward_item_count", this.reward_item_count);
            info.AddValue("reward_account_exp", this.reward_account_exp);
            info.AddValue("group_seq", this.group_seq);
            info.AddValue("name_en", this.name_en);
            info.AddValue("name_zh", this.name_zh);
            info.AddValue("name_ja", this.name_ja);
            info.AddValue("name_ar", this.name_ar);
            info.AddValue("name_fr", this.name_fr);
            info.AddValue("name_de", this.name_de);
            info.AddValue("name_it", this.name_it);
            info.AddValue("name_pt", this.name_pt);
            info.AddValue("name_es", this.name_es);
        }
        /// <summary>
        /// Returns the name field as it currently stands; the per-language fields such as name_en
        /// are not consulted.
        /// </summary>
        public string NSL_name()
        {
            return name;
        }

        public override void ClearLS()
        {
            // Only the field called "name" is passed, so name_en through name_es are not named
            // here.
            Util.ClearLS(this, "name");
        }

        /// <summary>
        /// Rebuilds obj for this row. Setting its index lets GetFromLS match it later, and clearing
        /// listString before adding the one name string makes that string slot 0.
        /// </summary>
        public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
        {
            obj.index = index;
            obj.listString.Clear();
            obj.AddString(lanagage, this, "name");
        }

        public override void GetFromLS(P3TILSBase obj)
        {
            // A container from another row is rejected with an error log, and name stays
            // unchanged.
            if (obj.index != index)
            {
                Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
                return;
            }
            // Slot 0 holds the name because SetToLS adds exactly one string after clearing the
            // list.
            name = obj.listString[0];
        }
}
