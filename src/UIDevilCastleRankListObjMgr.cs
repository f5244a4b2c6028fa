/*
 * Fills one row of a rank list: font sizes by place, rank and nick text with italics for the top
 * places, and a score line with a PvP league icon and name looked up from the score, or dashes
 * when no rank data is given. labelNick2 and spriteLeagueIcon are optional and are null-checked
 * before each use.
 */
using UnityEngine;
using dralelor;

public class UIDevilCastleRankListObjMgr : MonoBehaviour
{
	public UISprite spriteBG;
    public UILabel labelRank;
    public UISprite spriteLeagueIcon;
    public UILabel labelScore;
    public UILabel labelNick;
	public UILabel labelNick2;
	
	/// <summary>
	/// When set, the score label shows only the number, without the league name or "?".
	/// </summary>
	public bool bIsEventDungeon;
    public void Init(int iRank, RankDataSimple rankDataSimple)
    {
        // Places 1 to 3 get larger rank and nick fonts; any other value, including 0 or a
        // negative, gets the default sizes. The score font is 24 in every case.
        switch (iRank)
        {
            case 1:
                labelRank.fontSize = 64;
                labelScore.fontSize = 24;
                labelNick.fontSize = 40;
				SetFontSizeForLabelNick2(40);
                break;
            case 2:
                labelRank.fontSize = 50;
                labelScore.fontSize = 24;
                labelNick.fontSize = 34;
				SetFontSizeForLabelNick2(34);
                break;
            case 3:
                labelRank.fontSize = 44;
                labelScore.fontSize = 24;
                labelNick.fontSize = 32;
				SetFontSizeForLabelNick2(32);
                break;
            default:
                labelRank.fontSize = 40;
                labelScore.fontSize = 24;
                labelNick.fontSize = 28;
				SetFontSizeForLabelNick2(28);
                break;
        }

        // The [i] tags are NGUI italic markup; the test is iRank <= 3, so 0 or a negative also
        // comes out italic.
        if (iRank <= 3)
        {
            labelRank.text = string.Format("[i]{0}[/i]", iRank);
        }
        else
        {
            labelRank.text = iRank.ToString();
        }

        if (rankDataSimple == null)
        {
            if (spriteLeagueIcon != null)
                spriteLeagueIcon.enabled = false;

            labelScore.text = "-";

            labelNick.text = "-";
        }
        else
        {
            // The league row is found from the raw score; with no row the icon is hidden and "?"
            // stands in for the league name.
            P3TIPVPLeague tiPvpLeague = P3TableMgr.Instance.GetP3TIPVPLeague(rankDataSimple.score);
            if (tiPvpLeague != null)
            {
                if (spriteLeagueIcon != null)
                {
                    spriteLeagueIcon.enabled = true;
                    spriteLeagueIcon.spriteName = P3String.GetPVPLeagueIcon((ePvPLeague)tiPvpLeague.grade, true);
                }

				if(bIsEventDungeon)
					labelScore.text = string.Format("{0}", rankDataSimple.score);
				else
                labelScore.text = string.Format("{0}\n{1}", tiPvpLeague.NSL_name(), rankDataSimple.score);

            }
            else
            {
                if (spriteLeagueIcon != null)
                {
                    spriteLeagueIcon.enabled = false;
                }
				
				if(bIsEventDungeon)
					labelScore.text = string.Format("{0}", rankDataSimple.score);
				else
                	labelScore.text = string.Format("{0}\n{1}", "?", rankDataSimple.score);
            }

            if (iRank <= 3)
            {
                labelNick.text = string.Format("[i]{0}[/i]", rankDataSimple.nick);
            }
            else
            {
                labelNick.text = rankDataSimple.nick;
            }
        }

        // Copies the final nick text, including "-" and italic tags, so labelNick2 matches
        // labelNick.
        if(labelNick2!=null)
        {
            labelNick2.text = labelNick.text;
        }
    }

    private void SetFontSizeForLabelNick2(int size)
    {
        if(labelNick2 != null)
        {
            labelNick2.fontSize = size;
        }  
    }
}
