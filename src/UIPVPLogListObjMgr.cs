/// <summary>
/// Shows one match log entry, either a PvP log or a devil castle log: the result with its score
/// change, the opponent's name and the match time. Each Init overload first runs Reset, so the row
/// holds only one of the two logs. The versus-view button is enabled only for PvP logs with an
/// opponent serial above 0.
/// </summary>
public class UIPVPLogListObjMgr : UnityEngine.MonoBehaviour {
	public UISprite spriteBG;
	public  UILabel  labelResult;
	public  UILabel  labelOpponentName;
	public  UILabel  labelTime;
	public UIButton buttonVSView;
	
	/// <summary>
	/// Hidden in the inspector; set by Init and cleared by Reset.
	/// </summary>
	[UnityEngine.HideInInspector]
	public dralelor.PvPVSLogSimple pvpLog;
	[UnityEngine.HideInInspector]
	public dralelor.DevilCastleVSLogSimple castleLog;
	
	private void Awake()
	{
		Reset();
	}
	
	private void Reset()
	{
		// Both logs are cleared, so after either Init only the log just passed in is kept.
		pvpLog = null;
		castleLog = null;

		labelResult.text = "-";
		labelOpponentName.text = string.Empty;
		labelTime.text = string.Empty;
	}
	
	/// <summary>
	/// A null log returns before Reset, so the row keeps whatever it showed before; casting to
	/// object makes the null check a plain reference comparison.
	/// </summary>
	public void Init(dralelor.PvPVSLogSimple pvpLog)
	{
		if((object)pvpLog == null)
			return ;
		
		Reset();
		
		this.pvpLog = pvpLog;

		if(pvpLog.is_win)
		{
			// A win adds a plus sign before the score change, so 12 is shown as (+12).
			labelResult.text = string.Format("{0}(+{1})"
				, Util.NSL("승", string.Empty)
				, pvpLog.gain_rs);
		}
		else
		{
			// A loss adds no sign, so any minus sign comes from the value itself; -12 is shown as
			// (-12).
			labelResult.text = string.Format("{0}({1})"
				, Util.NSL("패", string.Empty)
				, pvpLog.gain_rs);
		}
		
		labelOpponentName.text = pvpLog.vs_nick;
		
		// vs_datetime is read as a DateTime tick count.
		labelTime.text = new System.DateTime(pvpLog.vs_datetime).ToString("yyyy-MM-dd HH:mm:ss");
		
		// The versus-view button is enabled only when the log has an opponent serial above 0.
		if(pvpLog.vs_user_sn > 0L)
		{
			buttonVSView.isEnabled = true;
		}
		else
		{
			buttonVSView.isEnabled = false;
		}
	}
	
	public void Init(dralelor.DevilCastleVSLogSimple devilCastleLog)
	{
		if((object)devilCastleLog == null)
			return ;
		
		Reset();
		
		this.castleLog = devilCastleLog;
		
		if(castleLog.is_win)
		{
			labelResult.text = string.Format("{0}(+{1})"
				, Util.NSL("승", string.Empty)
				, castleLog.gain_score);
		}
		else
		{
			labelResult.text = string.Format("{0}({1})"
				, Util.NSL("패", string.Empty)
				, castleLog.gain_score);
		}
		
		labelOpponentName.text = castleLog.vs_nick;
		
		labelTime.text = new System.DateTime(castleLog.vs_datetime).ToString("yyyy-MM-dd HH:mm:ss");

		// Devil castle logs always leave the versus-view button disabled.
		buttonVSView.isEnabled = false;
	}
}
