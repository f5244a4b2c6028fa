/*
 * Offers the heroes that can be used up to open an equip slot. Init collects every other character
 * that is in no party, sorts them with P3Character.Compare and starts at the first. Each change of
 * choice writes the pick to the shared global P3GlobalDatas.currEquipSlotOpenMaterialCharacter. OK
 * sends the caller's OK message only when there is enough gold and a pick exists. Cancel clears
 * the global, then sends the cancel message.
 */
using UnityEngine;

/// <summary>
/// The equip slot open dialog: opening costs GOLD_FOR_EQUIP_SLOT_OPEN gold and one hero who is in
/// no party, offered here one by one. The chosen one is kept in
/// P3GlobalDatas.currEquipSlotOpenMaterialCharacter for the caller's OK handler.
/// </summary>
public class UIEquipSlotOpenMgr : MonoBehaviour
{
	public UILabel labelMessage;
	public UILabel labelMaterialHero;

	private P3Character _character;
	private GameObject _targetObject;
	private string _targetFuncOk;
	private string _targetFuncCancel;
	private System.Collections.Generic.List<P3Character> _listMaterials = new System.Collections.Generic.List<P3Character>();
	private int _iMaterialIndex;

	public void Init(P3Character character, eEquipSlotType equipSlotType, GameObject targetObject, string targetFuncOk, string targetFuncCancel)
	{
		_character = character;
		_targetObject = targetObject;
		_targetFuncOk = targetFuncOk;
		_targetFuncCancel = targetFuncCancel;

		_listMaterials.Clear();
		foreach (P3Character tempCharacter in P3GameMgr.Instance.dicCharacters.Values)
		{
			if (tempCharacter != null && tempCharacter != _character && tempCharacter.IsPartyMember() == false)
			{
				_listMaterials.Add(tempCharacter);
			}
		}
		_listMaterials.Sort(P3Character.Compare);
		_iMaterialIndex = 0;

		labelMessage.text = string.Format(Util.NSL("{0} 골드와 영웅 1명을 사용하여 장비 슬롯을 엽니다."), (int)P3Constant.GOLD_FOR_EQUIP_SLOT_OPEN);
		UpdateMaterial();
	}

	private void UpdateMaterial()
	{
		// With no candidates, the global becomes null and the label shows the no-material message,
		// which also blocks OK.
		P3GlobalDatas.currEquipSlotOpenMaterialCharacter = (_listMaterials.Count > 0) ? _listMaterials[_iMaterialIndex] : null;
		labelMaterialHero.text = (P3GlobalDatas.currEquipSlotOpenMaterialCharacter != null) ? P3GlobalDatas.currEquipSlotOpenMaterialCharacter.tiCharacter.NSL_name() : Util.NSL("재료 영웅이 없습니다.");
	}

	private void OnClicked_NextMaterial()
	{
		if (_listMaterials.Count > 0)
		{
			// The choice wraps around: with 3 heroes, index 2 goes back to 0.
			_iMaterialIndex = (_iMaterialIndex + 1) % _listMaterials.Count;
			UpdateMaterial();
		}
	}

	private void OnClicked_Ok()
	{
		// Too little gold or no pick returns silently, and no message is sent to the caller.
		if ((int)P3GameMgr.Instance.iGold < (int)P3Constant.GOLD_FOR_EQUIP_SLOT_OPEN || P3GlobalDatas.currEquipSlotOpenMaterialCharacter == null)
		{
			return;
		}
		_targetObject.SendMessage(_targetFuncOk, SendMessageOptions.DontRequireReceiver);
	}

	private void OnClicked_Cancel()
	{
		// Cleared first so that the cancel handler, or any later reader, does not see a stale
		// pick.
		P3GlobalDatas.currEquipSlotOpenMaterialCharacter = null;
		_targetObject.SendMessage(_targetFuncCancel, SendMessageOptions.DontRequireReceiver);
	}
}
