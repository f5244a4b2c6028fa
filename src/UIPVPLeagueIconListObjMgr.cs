/// <summary>
/// Shows the league icon for a PvP grade at the sprite's native size, and can make the background
/// taller.
/// </summary>
public class UIPVPLeagueIconListObjMgr : UnityEngine.MonoBehaviour {
	public UISprite spriteLeagueIcon;
	public UISprite spriteBG;
	
	private int _iPVPGrade;
	public void Init(int iPVPGrade)
	{
		_iPVPGrade = iPVPGrade;
		
		spriteLeagueIcon.spriteName = P3String.GetPVPLeagueIcon((dralelor.ePvPLeague)_iPVPGrade);
		spriteLeagueIcon.MakePixelPerfect();
	}
	
	public void AddBGHeight(int iAddHeight)
	{
		// Width is fixed at 650; the height grows by the given amount on every call, so repeated
		// calls add up.
		spriteBG.SetDimensions(650, spriteBG.height + iAddHeight);
	}
}
