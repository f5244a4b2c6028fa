/*
 * Shows clear progress per category as now/total counters. Awake finds each category's child
 * object by name and caches its Count label and starting colour. The Set and Add calls change only
 * the arrays, and labels change only when UpdateAllDatas pushes every category through
 * SetClearTypeCount.
 */
using UnityEngine;

public class PuzzleClearMgr : MonoBehaviour {

	public enum ClearType
	{
		eTile = 0,
		eBox,
		eMaterial,
		eMonster,
		eGold,
		eClearTypeMax
	}

	/// <summary>
	/// These public arrays are filled in Awake, which overwrites any inspector assignments.
	/// </summary>
	public GameObject[] clear_type_obj = new GameObject[(int)ClearType.eClearTypeMax];

	public UILabel[] label_count = new UILabel[(int)ClearType.eClearTypeMax];

	private int[] total_count = new int[(int)ClearType.eClearTypeMax];
	private int[] now_count = new int[(int)ClearType.eClearTypeMax];
	private Color[] default_color = new Color[(int)ClearType.eClearTypeMax];

	// Use this for initialization
	void Awake () {
		// FindChild returns null for a missing child, so each named child must exist or reading
		// .gameObject throws.
		clear_type_obj[(int)ClearType.eTile] 	= this.transform.FindChild("MapTile").gameObject;
		clear_type_obj[(int)ClearType.eBox] 	= this.transform.FindChild("Box").gameObject;
		clear_type_obj[(int)ClearType.eMaterial] = this.transform.FindChild("Material").gameObject;
		clear_type_obj[(int)ClearType.eMonster] = this.transform.FindChild("Monster").gameObject;
		clear_type_obj[(int)ClearType.eGold] 	= this.transform.FindChild("Gold").gameObject;

		for(int type = 0 ; type < (int)ClearType.eClearTypeMax ; ++type)
		{
			label_count[type] = clear_type_obj[type].transform.FindChild("Count").GetComponent<UILabel>();
			// The colour at wake time is what a label reverts to when its count differs from its
			// total.
			default_color[type] = label_count[type].color;
		}
	}
	
	private void SetClearTypeCount(ClearType clear_type, int count, int max_count)
	{
		if(null != label_count[((int)clear_type)])
		{
			// D02 pads to at least two digits: 3 of 10 shows 03/10, and 120 of 150 shows 120/150.
			string text = string.Format("{0:D02}/{1:D02}", count, max_count);
			// Skipping unchanged text also skips the colour update, so the colour changes only
			// when the text does.
			if(label_count[((int)clear_type)].text != text)
			{
				label_count[((int)clear_type)].text = text;

				// Green is set when the goal is reached and the original color is restored
				// otherwise; when both values are 0, the first update that writes new text turns it green.
				if(count == max_count)
				{
					label_count[((int)clear_type)].color = Color.green;
				}
				else
				{
					label_count[((int)clear_type)].color = default_color[((int)clear_type)];
				}
			}
		}
	}
	public void Reset()
	{
		// Zeros both counters but leaves the labels as they are until UpdateAllDatas runs.
		for(int type = 0 ; type < (int)ClearType.eClearTypeMax ; ++type)
		{
			this.total_count[type] = 0;

			this.now_count[type] = 0;
		}
	}
	public void SetNowData(ClearType type, int count)
	{
		now_count[(int)type] = count;
	}

	public void AddNowData(ClearType type, int num)
	{
		now_count[(int)type] += num;
	}

	public void SetTotalData(ClearType type, int count)
	{
		total_count[(int)type] = count;
	}

	public void AddTotalData(ClearType type, int num)
	{
		total_count[(int)type] += num;
	}

	public void UpdateAllDatas()
	{
		for(int type = 0 ; type < (int)ClearType.eClearTypeMax ; ++type)
		{
			SetClearTypeCount((ClearType)type, this.now_count[type], this.total_count[type]);
		}
	}
}
