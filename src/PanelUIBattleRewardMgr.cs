/*
 * Builds a horizontally scrolling list of battle reward cells by cloning a hidden template under a
 * grid, with prev and next buttons that shift the scroll view by one cell width. Gold rewards are
 * merged: the first gold reward creates one cell, and later gold rewards add to its count until
 * Clear destroys all cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelUIBattleRewardMgr : MonoBehaviour
{
	public UIScrollView scriptUIDraggablePanel;

	public GameObject goGrid;

	public GameObject goRewardListObj000;

	public UIButton scriptUIButtonPrev;

	public UIButton scriptUIButtonNext;

	private GameObject goRewardObj_Gold;

	private float _fDraggablePanelMoveOnPrev;

	private float _fDraggablePanelMoveOnNext;

	private List<GameObject> listRewardItems = new List<GameObject>();

	private void Awake()
	{
		// Prev shifts the content by +cellWidth and Next by -cellWidth, so a 120-wide cell gives
		// 120 and -120.
		_fDraggablePanelMoveOnPrev = goGrid.GetComponent<UIGrid>().cellWidth;
		_fDraggablePanelMoveOnNext = goGrid.GetComponent<UIGrid>().cellWidth * -1f;
		// The template stays inactive; AddRewardItem switches on each clone it makes.
		goRewardListObj000.SetActive(false);
	}

	private void OnClicked_Test()
	{
		AddRewardItem((eBattleRewardType)Util.GetRandom(1, 103), 1, 1);
	}

	private void OnClicked_Prev()
	{
		// Paging only acts once the list holds at least six cells.
		if (listRewardItems.Count < 6)
		{
			return;
		}
		if (scriptUIDraggablePanel != null)
		{
			scriptUIDraggablePanel.MoveRelative(new Vector3(_fDraggablePanelMoveOnPrev, 0f, 0f));
			scriptUIDraggablePanel.RestrictWithinBounds(true);
		}
	}

	private void OnClicked_Next()
	{
		if (listRewardItems.Count < 6)
		{
			return;
		}
		if (scriptUIDraggablePanel != null)
		{
			scriptUIDraggablePanel.MoveRelative(new Vector3(_fDraggablePanelMoveOnNext, 0f, 0f));
			scriptUIDraggablePanel.RestrictWithinBounds(true);
		}
	}

	public void Init()
	{
	}

	public void Clear()
	{
		UIBattleRewardListObjMgr[] componentsInChildren = goGrid.GetComponentsInChildren<UIBattleRewardListObjMgr>();
		for (int num = 0; num < componentsInChildren.Length; num++)
		{
			Object.Destroy(componentsInChildren[num].gameObject);
		}
		// goRewardObj_Gold is reset here, so a later Gold reward creates a new gold cell.
		goRewardObj_Gold = null;
		listRewardItems.Clear();
	}

	public GameObject AddRewardItem(eBattleRewardType battleRewardType, int iSubType, int iCount)
	{
		// Any further Gold reward adds to the existing gold cell and returns null instead of a
		// box.
		if (goRewardObj_Gold != null && battleRewardType == eBattleRewardType.Gold)
		{
			goRewardObj_Gold.GetComponent<UIBattleRewardListObjMgr>().AddGold(iCount);
			return null;
		}
		GameObject gameObject = Util.AddPrefabsObject(goRewardListObj000, goGrid.transform);
		gameObject.SetActive(true);
		gameObject.GetComponent<UIBattleRewardListObjMgr>().Init(battleRewardType, iSubType, iCount, false, false, false);
		listRewardItems.Add(gameObject);
		// The name is the running count padded to three digits, so the fourth cell becomes
		// RewardListObj004.
		gameObject.name = $"RewardListObj{listRewardItems.Count:D03}";
		if (goRewardObj_Gold == null && battleRewardType == eBattleRewardType.Gold)
		{
			// The first gold cell is remembered for later merges and for ResetGold, and it is
			// renamed RewardListObj000.
			goRewardObj_Gold = gameObject;
			gameObject.name = "RewardListObj000";
			goRewardObj_Gold.GetComponent<UIBattleRewardListObjMgr>().UpdateContents();
		}
		// The grid is laid out again after each new cell.
		goGrid.GetComponent<UIGrid>().Reposition();
		return gameObject.GetComponent<UIBattleRewardListObjMgr>().goBox;
	}

	public void ResetGold(int iGoldCount)
	{
		if (goRewardObj_Gold != null)
		{
			goRewardObj_Gold.GetComponent<UIBattleRewardListObjMgr>().SetGold(iGoldCount);
		}
	}
}
