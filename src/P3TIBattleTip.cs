using System;
using UnityEngine;

/// <summary>
/// A tip shown while a battle loads: title, two lines of text and the index of its picture.
/// </summary>
public class P3TIBattleTip : P3TIBase
{
	public int image_id;
	public string title;
	public string description1;
	public string description2;

	public string title_en;
	public string description1_en;
	public string description2_en;

	public P3TIBattleTip()
	{
	}

	public string NSL_title()
	{
		return title;
	}

	public string NSL_description1()
	{
		return description1;
	}

	public string NSL_description2()
	{
		return description2;
	}

	// 현지화 대상 메모리 클리어
	public override void ClearLS()
	{
		Util.ClearLS(this, "title");
		Util.ClearLS(this, "description1");
		Util.ClearLS(this, "description2");
	}

	// The order here is the order GetFromLS reads.
	public override void SetToLS(ref P3TILSBase obj, eP3Language lanagage)
	{
		obj.index = index;
		obj.listString.Clear();
		obj.AddString(lanagage, this, "title");
		obj.AddString(lanagage, this, "description1");
		obj.AddString(lanagage, this, "description2");
	}

	public override void GetFromLS(P3TILSBase obj)
	{
		if (obj.index != index)
		{
			Debug.LogError(string.Format("### {0} GetFromLS obj.index({1} != index{2})", GetType(), obj.index, index));
			return;
		}
		title = obj.listString[0];
		description1 = obj.listString[1];
		description2 = obj.listString[2];
	}
}
