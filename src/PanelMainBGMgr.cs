/*
 * Moves background layers horizontally as the party list scrolls: layer 1 follows the list
 * directly, and every other layer moves by that offset times its own rate.
 */
using UnityEngine;

public class PanelMainBGMgr : MonoBehaviour {

	public Transform	tranPartyList;
	public UIGrid		gridPartyList;
	/// <summary>
	/// Last seen list position; the layers are only recalculated when the list's position differs
	/// from this.
	/// </summary>
	Vector3 _vecLastPartyListLocalPosition = Vector3.zero;
	float _fMaxMoveX = 0f;

	public Transform[]	aTransLayers = new Transform[7];
	public float[]		aLayerMoveRate = new float[7];

	void Awake()
	{
		_vecLastPartyListLocalPosition = Vector3.zero;
	}

	void LateUpdate()
	{
		if(_vecLastPartyListLocalPosition != tranPartyList.localPosition)
		{
			_vecLastPartyListLocalPosition = tranPartyList.localPosition;
			UpdateBGLayers();
		}
	}

	void UpdateBGLayers()
	{
		if(P3GlobalDatas.isFriendMode)
		{
			// Friend mode allows five cell widths of scroll travel, other modes four.
			_fMaxMoveX = gridPartyList.cellWidth * 5f;
		}
		else
		{
			_fMaxMoveX = gridPartyList.cellWidth * 4f;
		}

		// 數值: 115是Layer1的最大移動量(60~175)
		float fMove1 = 60f + _vecLastPartyListLocalPosition.x / _fMaxMoveX * 115f;
		// 先設最靠近的一層
		aTransLayers[1].localPosition = new Vector3(fMove1, 0f, 0f);

		for(int i = 0; i < aTransLayers.Length; i++)
		{
			if(i == 1)
				continue;
			// For example, a list at the full travel gives fMove1 = 175, so a layer with rate 0.5
			// sits at x = 87.5.
			aTransLayers[i].localPosition = new Vector3(fMove1 * aLayerMoveRate[i], 0f, 0f);
		}
	}
}
