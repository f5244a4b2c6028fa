/*
 * Shows an achievement notice with a fixed title and the achievement's name from its table entry.
 */
using UnityEngine;

public class SystemNotiAchievementMgr : MonoBehaviour
{
	public UISprite spriteIcon;
	public UILabel labelTitle;
	public UILabel labelAchievementName;
	
	public void Init (P3Achievement achievement)
	{
		labelTitle.text = Util.NSL("업적 달성!");
		labelAchievementName.text = achievement.tiAchievement.NSL_name();
	}
}
