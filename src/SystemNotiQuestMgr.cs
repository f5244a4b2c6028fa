/*
 * Shows a quest notice. When bQuestOpen is true it uses the quest-opened title and the second
 * background, otherwise the completed title and the first background. Both cases show the quest
 * type icon and name.
 */
using UnityEngine;

public class SystemNotiQuestMgr : MonoBehaviour
{
	public GameObject goBG1;
	public GameObject goBG2;
	public UISprite spriteQuestTypeIcon;
	public UILabel labelTitle;
	public UILabel labelQuestName;
	
	public void Init (P3Quest quest, bool bQuestOpen)
	{
		if (bQuestOpen)
		{
			labelTitle.text = Util.NSL("퀘스트 발생!");
			goBG1.SetActive(false);
			goBG2.SetActive(true);
		}
		else
		{
			labelTitle.text = Util.NSL("퀘스트 완료!");
			goBG1.SetActive(true);
			goBG2.SetActive(false);
		}
		spriteQuestTypeIcon.spriteName = P3String.GetQuestTypeIconFileName(quest.tiQuest.questType);
		labelQuestName.text = quest.tiQuest.NSL_name();
	}
}
