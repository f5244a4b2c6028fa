/// <summary>
/// Builds a row of BP icons, one per point up to P3GameMgr.Instance.iMaxBP, by cloning a hidden
/// template slot, and keeps them pulsing. Init creates an array of iMaxBP + 1 entries with index 0
/// unused, places slot i at x = 64 × (i − 1), and shifts the whole row by −32 × (iMaxBP − 1) to
/// center it. With 5 slots the icons sit at 0 to 256 and the row moves by −128. FixedUpdate then
/// feeds a shared alpha to every slot and updates the countdown on the slot that is charging.
/// </summary>
public class UIPVPBPListMgr : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject goBPIconSlot000;
	
	/// <summary>
	/// Half and full length, in seconds, of the pulse cycle used in FixedUpdate.
	/// </summary>
	private float fHarfValue = 1.275f;
	private float fFullValue = 2.55f;
	
	public UIPVPBPSlotMgr[] aScriptBPIconSlotMgrs = null;
	
	private void Awake()
	{
		// The template stays hidden; only its clones are shown.
		goBPIconSlot000.SetActive(false);
		
		// Cleared so that FixedUpdate does nothing until Init builds the slots in Start.
		aScriptBPIconSlotMgrs = null;
	}
	
	private void Start()
	{
		Init();
	}	
	
	private void FixedUpdate()
	{
		if(aScriptBPIconSlotMgrs == null)
		{
			return ;
		}
		
		// Makes a triangle wave: alpha rises from 0 to 1 over 1.275 s and falls back over the next
		// 1.275 s. At t = 1.9125 s, for example, (2.55 − 1.9125) / 1.275 = 0.5.
		float fAlphaValue = UnityEngine.Time.realtimeSinceStartup % fFullValue;
		if(fAlphaValue < fHarfValue)
		{
			fAlphaValue = fAlphaValue / fHarfValue;
		}
		else
		{
			fAlphaValue = (fFullValue - fAlphaValue) / fHarfValue;
		}
		
		for(int i=1 ; i<=P3GameMgr.Instance.iMaxBP ; i++)
		{
			aScriptBPIconSlotMgrs[i].UpdateIconAlpha(fAlphaValue);
		}
		
		
		// 남은 충전 시간
		if(P3GameMgr.Instance.iBP < P3GameMgr.Instance.iMaxBP)
		{
			if(aScriptBPIconSlotMgrs != null)
			{
				// Slot iBP + 1 is the one being recharged; the check iBP < iMaxBP keeps that index
				// inside the array.
				aScriptBPIconSlotMgrs[P3GameMgr.Instance.iBP + 1].UpdateLeftRechargeTime();
			}
		}		
	}
	
	public void Init()
	{
		if(aScriptBPIconSlotMgrs == null)
		{
			// The array size is fixed by iMaxBP at the first Init; later calls reuse the same
			// array.
			aScriptBPIconSlotMgrs = new UIPVPBPSlotMgr[P3GameMgr.Instance.iMaxBP+1];
		}
		
		for(int i=1 ; i<=P3GameMgr.Instance.iMaxBP ; i++)
		{
			if(aScriptBPIconSlotMgrs[i] == null)
			{
				// Clones of the template are placed under the template's own parent, 64 units
				// apart.
				UnityEngine.GameObject prefabObj = Util.AddPrefabsObject(goBPIconSlot000, goBPIconSlot000.transform.parent);
				
				// position 설정..
				prefabObj.transform.localPosition = new UnityEngine.Vector3(64 * (i - 1), 
					goBPIconSlot000.transform.localPosition.y, 
					goBPIconSlot000.transform.localPosition.z);
				
				// show..
				prefabObj.SetActive(true);
				
				aScriptBPIconSlotMgrs[i] = prefabObj.GetComponent<UIPVPBPSlotMgr>();
			}
			
			// Slots are created only once, but each Init call redraws all of them from the current
			// BP.
			aScriptBPIconSlotMgrs[i].Init(i);
		}
		
		// 중앙 정렬..
		this.transform.localPosition = new UnityEngine.Vector3(-32 * ((aScriptBPIconSlotMgrs.Length-1) - (1)),
			this.transform.localPosition.y, 
			this.transform.localPosition.z);
	}
}
