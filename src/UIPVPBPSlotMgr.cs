/// <summary>
/// Draws one BP point in one of three states: filled and pulsing (index ≤ current BP), charging
/// with a countdown (index = BP + 1), or empty. Init chooses the state, and the owning list then
/// calls UpdateIconAlpha and UpdateLeftRechargeTime as often as it updates.
/// </summary>
public class UIPVPBPSlotMgr : UnityEngine.MonoBehaviour {
	public int iBPSlotIndex;
	
	public bool bGlitterON;
	public bool bShowLeftTime;
	
	public UISprite              spriteIcon0;
	public UISprite              spriteIcon1;
	public UISprite              spriteIcon2;
	
	public UILabel               labelLeftRechargeTime;
	
	public void Init(int iBPSlotIndex)
	{
		// label 초기화..
		labelLeftRechargeTime.text = string.Empty;		
		
		// Filled slots show icons 1 and 2 and turn on the pulse; icon 0 is the empty look.
		if(iBPSlotIndex <= P3GameMgr.Instance.iBP)
		{
			// 활성화..
			bGlitterON = true;
			
			spriteIcon0.enabled = false;
			spriteIcon1.enabled = true;
			spriteIcon2.enabled = true;			
		}
		else
		{
			// 비활성화..
			bGlitterON = false;
			
			// Only the next point to recharge shows the time left; other empty slots keep a blank
			// label.
			if(iBPSlotIndex == P3GameMgr.Instance.iBP+1)
			{
				// 마지막에 충전중인 BP일 경우만..
				bShowLeftTime = true;
				labelLeftRechargeTime.enabled = true;
				UpdateLeftRechargeTime();
			}
			else
			{
				bShowLeftTime = false;
			}
			
			spriteIcon0.enabled = true;
			spriteIcon1.enabled = false;
			spriteIcon2.enabled = false;
		}
	}
	
	public void UpdateLeftRechargeTime()
	{
		// Called repeatedly by the list; slots that are not showing a countdown ignore it.
		if(bShowLeftTime == true)
		{
			// 초 단위 update..
			labelLeftRechargeTime.text = Util.GetLeftTimeStringFromDateTime(P3GameMgr.Instance.dtNextBPUpTime, false);
		}
	}
	
	public void UpdateIconAlpha(float fAlpha)
	{
		if(bGlitterON)
		{
			// Only icon 2 pulses, and only on filled slots.
			spriteIcon2.alpha = fAlpha;
		}
	}
}
