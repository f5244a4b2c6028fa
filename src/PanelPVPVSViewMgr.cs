/*
 * Shows another player's PvP profile. Init takes a P3Friend, uses party 0 of that friend's party
 * list, picks the league row from the friend's score, and then fills the title, the league icon
 * and name, the summed party stats and up to four member rows. Awake must run first, because it
 * reads the formation percentages that the stat sums depend on.
 */
using UnityEngine;

public class PanelPVPVSViewMgr : MonoBehaviour
{
	public UILabel							labelTitle;

	public UISprite							spritePVPLeagueIcon;
	public UILabel							labelPVPLeagueName;
	public UILabel							labelPartyHP;
	public UILabel							labelPartyATT;
	public UILabel							labelPartyDEF;

	public GameObject						goPartyMemberObj001;
	public UIMainHeroListObjMgr[]			aUIMainHeroListObjMgr = new UIMainHeroListObjMgr[5];
	public UISprite[]						aSpriteMainHeroListObjBG = new UISprite[5];
	
	private P3Friend						_pvpFriend;
	private P3TIPVPLeague					_tiPVPLeague;
	private P3PartyMgr						_pvpPartyMgr;

	/// <summary>
	/// Constant rows 52 and 53 are stored as percentages and divided by 100 here, so a value of 10
	/// becomes 0.1.
	/// </summary>
	private float formation_front_damage_dec;
	private float formation_rear_damage_add;

	public void Awake()
	{
		P3TIConstant temp;
		temp = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 52);
		formation_front_damage_dec = temp.value;
		formation_front_damage_dec /= 100f;
				
		temp = (P3TIConstant)P3TableMgr.Instance.GetData(eTableType.Constant, 53);
		formation_rear_damage_add = temp.value;
		formation_rear_damage_add /= 100f;
	}

	/// <summary>
	/// A null friend only logs and returns, leaving the previous contents on screen.
	/// </summary>
	public void Init(P3Friend pvpFriend)
	{
		if(pvpFriend == null)
		{
			Debug.Log("@@@ PanelFriendRoomMgr.Init() P3GlobalDatas.currSelectedFriend != null");
			return;
		}
		_pvpFriend = pvpFriend;
		_pvpPartyMgr = _pvpFriend.partyListMgr.aPartyMgrs[ 0];
		SetPVPLeagueTableInfos();

		labelTitle.text = _pvpFriend.strUserNick;

		UpdatePVPStatus();
		UpdatePartyStatInfo();
		UpdatePartyInfo();
	}

	/// <summary>
	/// Takes the first row, in index order from 1, whose min_rs is at most the friend's score, so
	/// the result depends on the table's row order. If no row matches, _tiPVPLeague keeps its
	/// previous value.
	/// </summary>
	private void SetPVPLeagueTableInfos()
	{
		P3TIPVPLeague tiPVPLeague = null;
		int iPVPLeagueMaxCount = P3TableMgr.Instance.GetCount(eTableType.PVPLeague);
		for(int i = 1 ; i <= iPVPLeagueMaxCount ; i ++)
		{
			tiPVPLeague = (P3TIPVPLeague)P3TableMgr.Instance.GetData(eTableType.PVPLeague, i);
			
			if(_pvpFriend.iCurrPVPScore >= tiPVPLeague.min_rs)
			{
				_tiPVPLeague = tiPVPLeague;
				break;
			}
		}
	}

	private void UpdatePVPStatus()
	{
		spritePVPLeagueIcon.spriteName = P3String.GetPVPLeagueIcon(_pvpFriend.currPVPLeague);
		labelPVPLeagueName.text = _tiPVPLeague.NSL_name();
	}



	/// <summary>
	/// Counts slots 1 to 4 that hold a member serial other than zero and whose Formation flag
	/// equals value; slot 0 is never counted.
	/// </summary>
	private int GetFormationCount(bool value)
	{
		int iReturn = 0;
		for(int i = 1 ; i <= 4 ; i ++)
		{
			if(_pvpPartyMgr.aMemberSNs[i] != 0 && _pvpPartyMgr.Formation[ i] == value)
			{
				iReturn ++;
			}
		}
		return iReturn;
	}

	private void UpdatePartyStatInfo()
	{
		int hpSum = 0;
		int attSum = 0;
		int defSum = 0;
		int iFrontFormationCount = GetFormationCount( true);
		int iRearFormationCount = GetFormationCount( false);
		// Each rear member adds one step to the attack multiplier and each front member adds one
		// to the defence multiplier. For example, with a step of 0.1 and three rear members,
		// attack is multiplied by 1.3.
		float formationRearDamageAdd = 1 + (iRearFormationCount * formation_rear_damage_add);
		float formationFrontDamageDec = 1 + (iFrontFormationCount * formation_front_damage_dec);
		
		for(int i = 1 ; i <= 4 ; i ++)
		{
			if(_pvpPartyMgr.aMembers[i] != null)
			{
				P3Character character = _pvpPartyMgr.aMembers[i];
				hpSum += (int)character.arrTotalCombatStats[ 1];
				// The stat is cut to an int before scaling and the product is cut again, so 105.7
				// × 1.3 gives 105 × 1.3 = 136.5, which becomes 136.
				attSum += (int)((int)character.arrTotalCombatStats[ 2] * formationRearDamageAdd);
				defSum += (int)((int)character.arrTotalCombatStats[ 3] * formationFrontDamageDec);

			}
		}

		labelPartyHP.text = hpSum.ToString();
		labelPartyATT.text = attSum.ToString();
		labelPartyDEF.text = defSum.ToString();
	}

	private void UpdatePartyInfo()
	{
		// Only slots 1 to 4 are used; index 0 of both five-element arrays stays untouched.
		for(int i = 1 ; i <= 4 ; i ++)
		{
			P3Character character = _pvpPartyMgr.aMembers[i];

			if(aUIMainHeroListObjMgr[i] == null)
			{
				// Each row is created once by cloning goPartyMemberObj001 under the same parent,
				// at y = (i-1) × -200: slot 1 at 0, slot 4 at -600. Later calls reuse the cached
				// row.
				GameObject goPanelPartyMember = Util.AddPrefabsObject(goPartyMemberObj001, goPartyMemberObj001.transform.parent);
				
				goPanelPartyMember.transform.localPosition = new Vector3(0, (i - 1) * -200, 0f);
				goPanelPartyMember.name = string.Format("PartyMember{0}",i);
				
				aUIMainHeroListObjMgr[i] = goPanelPartyMember.GetComponentInChildren<UIMainHeroListObjMgr>();

				UISprite[] temp = goPanelPartyMember.GetComponentsInChildren<UISprite>();
				for(int j = 0 ; j < temp.Length ; j ++)
				{
					// The row background is the first child sprite named "SpriteBG".
					if(temp[j].name.Equals("SpriteBG"))
					{
						aSpriteMainHeroListObjBG[i] = temp[j];
						break;
					}
				}
			}

			UIMainHeroListObjMgr script = aUIMainHeroListObjMgr[i];
			UISprite sprite = aSpriteMainHeroListObjBG[i];

			if(character != null)
			{
				if(!script.gameObject.activeSelf)
				{
					script.gameObject.SetActive(true);
				}

				script.Init(character, UIMainHeroListObjMgr.eMode.HeroInfo, UIMainHeroListObjMgr.eButtonType._None);
				
				script.UpdateHeroEquipInfo();
				
				if(script.goSpriteDotLine.activeSelf)
				{
					script.goSpriteDotLine.SetActive(false);
				}			
				
				// Occupied slots get a white background, while empty slots are hidden with a gray
				// background.
				sprite.color = Color.white;
			}
			else
			{
				if(script.gameObject.activeSelf)
				{
					script.gameObject.SetActive(false);
				}

				sprite.color = Color.gray;
			}
		}
	}



}
