/*
 * Receives Photon operation responses and, for operation code 1, decodes a protobuf payload whose
 * message type is picked by a protocol number sent alongside it. OnHandleResponse reads two
 * entries from the response's parameter dictionary: the Content bytes and the Protocol number. It
 * casts the number to RES_GAME_PROTOCOL and switches on it to deserialize the matching Res*
 * message with ProtoBuf.Serializer. Almost every branch only writes decoded fields to the Unity
 * console; the login branch also sets the scene's Login component status, and the hero-list branch
 * passes the server clock to Util.SetDateTimeGabByServer. Unknown protocol numbers are logged as
 * errors, and other operation codes are ignored.
 */
namespace Assets.Handlers
{
	using System;
	using System.IO;

	using ExitGames.Client.Photon;

	using SmoothMoves;
	using Debug = UnityEngine.Debug;
	

	using dralelor;

	/// <summary>
	/// Declares no fields of its own, so each response is decoded on its own and nothing carries
	/// over from one OnHandleResponse call to the next.
	/// </summary>
	public class ServerResponseHandler : PhotonOperationHandler
	{
		/// <summary>
		/// Does no setup of its own; the ViewController goes straight to the PhotonOperationHandler
		/// base constructor.
		/// </summary>
		public ServerResponseHandler(ViewController viewController) : base(viewController)
		{
		}

		/// <summary>
		/// Reports 0 as this handler's code. OnHandleResponse filters on a different value,
		/// response.OperationCode 1, so changing one of these numbers does not change the other.
		/// </summary>
		public override byte Code
		{
			get { return 0; }
		}

		/// <summary>
		/// Works in a fixed order: check the operation code, wrap the Content bytes in a stream,
		/// read the Protocol number, then deserialize exactly one message from that stream. Nothing
		/// here catches exceptions, so a bad cast, a missing parameter, a failed deserialize or a
		/// null sub-message escapes to the caller.
		/// </summary>
		public override void OnHandleResponse(OperationResponse response)
		{

			// Only operation code 1 is decoded; a response with any other code returns without
			// logging anything.
			if (response.OperationCode == 1)
			{
				// Parameters is keyed by byte, hence the (byte) cast on the enum member. A missing
				// Content entry makes the dictionary lookup throw, and a value that is not a
				// byte[] makes the cast throw InvalidCastException. The stream starts at position
				// 0 and is read by exactly one Deserialize call below.
				MemoryStream memoryStream = new MemoryStream((byte[])response.Parameters[(byte)ItemParameterCode.Content]);

				// The boxed Protocol value is unboxed as int before the enum cast. C# unboxing
				// must match the boxed type exactly, so a value sent as byte, short or long throws
				// InvalidCastException here instead of converting. An int that names no enum
				// member still casts and falls through to default.
				switch ((RES_GAME_PROTOCOL)(int)response.Parameters[(byte)ItemParameterCode.Protocol])
				{
					case RES_GAME_PROTOCOL.RES_LOGIN:
						// Deserialize reads the rest of the stream as a ResLogin; fields missing
						// from the bytes keep their default values.
						ResLogin resLogin = ProtoBuf.Serializer.Deserialize<ResLogin>(memoryStream);
						// Every branch logs the result code before its success check, so failed
						// replies still show in the console.
						Debug.Log("RES_LOGIN result[" + resLogin.result + "]");
						if (resLogin.result == ResLogin.ResultCode.SUCCESS)
						{
							// Lists each table type with its version for diagnostics only; the
							// versions are not stored or compared here.
							for (int index = 0; index < resLogin.table_version.Count; index++)
							{
								Debug.Log("Table Type[" + resLogin.table_version[index].type + "] Version[" + resLogin.table_version[index].version +"]");
							}
							
							// Besides logging, this branch changes client state on success: it
							// finds the scene object named "Login" and sets its Login component's
							// status. GameObject.Find returns null when no active object has that
							// name, and GetComponent would then throw NullReferenceException. On a
							// non-SUCCESS result the status is left as it was.
							var login = UnityEngine.GameObject.Find("Login").GetComponent<Login>();
							login.status = Login.Status.Login;
						}
						break;
					case RES_GAME_PROTOCOL.RES_USER_INFO:
						// On a failed reply only the result line is written; the user fields are
						// read only on SUCCESS.
						ResUserInfo resUserInfo = ProtoBuf.Serializer.Deserialize<ResUserInfo>(memoryStream);
						Debug.Log("RES_USER_INFO result[" + resUserInfo.result + "]");
						if (resUserInfo.result == ResUserInfo.ResultCode.SUCCESS)
						{
							// user is read without a null check, so a SUCCESS ResUserInfo is
							// expected to carry it.
							Debug.Log("Id[" + resUserInfo.user.id + "] Gold[" + resUserInfo.user.gold + "]");
							Debug.Log("MaxParty[" + resUserInfo.user.max_party + "]");
							Debug.Log("UserLevel[" + resUserInfo.user.user_level + "]");
							Debug.Log("Exp[" + resUserInfo.user.exp + "]");
						}
						break;
					case RES_GAME_PROTOCOL.RES_CREATE_USER:
						ResCreateUser resCreateUser = ProtoBuf.Serializer.Deserialize<ResCreateUser>(memoryStream);
						Debug.Log("RES_CREATE_USER result =[" + resCreateUser.result + "]");
						// This branch also checks that user is present, so a SUCCESS reply without
						// a user logs only the result.
						if (resCreateUser.result == ResCreateUser.ResultCode.SUCCESS && resCreateUser.user != null)
						{
							Debug.Log("UserGold[" + resCreateUser.user.gold + "]");
							Debug.Log("MaxParty[" + resCreateUser.user.max_party + "]");
						
						}
						break;

					case RES_GAME_PROTOCOL.RES_BASE_TABLE:
						ResBaseTable resBaseTable = ProtoBuf.Serializer.Deserialize<ResBaseTable>(memoryStream);
						Debug.Log("RES_BASE_TABLE result =[" + resBaseTable.result + "]");
						if (resBaseTable.result == ResBaseTable.ResultCode.SUCCESS)
						{
							Debug.Log("BaseTableType = " + resBaseTable.type);
							// Logs only the length of the table bytes, for example Byte[2048] for
							// a 2048-byte table; the contents are not parsed or kept here.
							Debug.Log("Byte[" + resBaseTable.data.Length + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_ELEMENT_SUMMON:
						ResElementSummon resElementSummon = ProtoBuf.Serializer.Deserialize<ResElementSummon>(memoryStream);
						Debug.Log("RES_ELEMENT_SUMMON result =[" + resElementSummon.result + "]");
						if (resElementSummon.result == ResElementSummon.ResultCode.SUCCESS)
						{
							// Logs the summoned element and its count on one line.
							Debug.Log("Element[" + resElementSummon.element + "]" + "Count[" + resElementSummon.element_count + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_INVENTORY_LIST:
						ResInventoryList resInventoryList = ProtoBuf.Serializer.Deserialize<ResInventoryList>(memoryStream);
						Debug.Log("RES_INVENTORY_LIST result =[" + resInventoryList.result + "]");
						if (resInventoryList.result == ResInventoryList.ResultCode.SUCCESS)
						{
							// Each inventory entry is logged on one line with its serial number,
							// item code and stack count; an empty list adds nothing after the
							// result line.
							for (int index = 0; index < resInventoryList.item.Count; index++)
							{
								Debug.Log("Item SN[" + resInventoryList.item[index].sn + "] Code[" + resInventoryList.item[index].code + "] Count[" + resInventoryList.item[index].count + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_INVENTORY_ITEM_USE:
						ResInventoryItemUse resInventoryItemUse = ProtoBuf.Serializer.Deserialize<ResInventoryItemUse>(memoryStream);
						Debug.Log("RES_INVENTORY_ITEM_USE result =[" + resInventoryItemUse.result + "]");
						if (resInventoryItemUse.result == ResInventoryItemUse.ResultCode.SUCCESS)
						{
							Debug.Log("GainCash[" + resInventoryItemUse.current_hero_slot + "]");
							// hero is checked for null before its exp is read, so a reply without
							// a hero still logs the used items and cash.
							if (resInventoryItemUse.hero != null)
							{
								Debug.Log("Hero Exp[" + resInventoryItemUse.hero.exp + "]");
							}
							// Each used item logs its code and its count on two separate lines.
							for (int index = 0; index < resInventoryItemUse.use_item.Count; index++)
							{
								Debug.Log("UseItem[" + resInventoryItemUse.use_item[index].code + "]");
								Debug.Log("UseItem Count[" + resInventoryItemUse.use_item[index].count + "]");
							}
							Debug.Log("GainCash[" + resInventoryItemUse.gain_cash + "]");
							Debug.Log("CurrentCash[" + resInventoryItemUse.current_cash + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_LIST:
						ResHeroList resHeroList = ProtoBuf.Serializer.Deserialize<ResHeroList>(memoryStream);
						Debug.Log("RES_HERO_LIST result =[" + resHeroList.result + "]");
						// server_time is taken as DateTime ticks (100-nanosecond units since 1
						// January 0001); for example, 0 prints DateTime.MinValue. A value outside
						// the DateTime range makes the constructor throw
						// ArgumentOutOfRangeException before any hero is logged.
						Debug.Log("RES_HERO_LIST Server Time Sync : " + new System.DateTime(resHeroList.server_time).ToString());
						// The server clock goes to Util.SetDateTimeGabByServer before the result
						// is checked, so a failed hero-list reply still updates it. The DateTime
						// is built again from the same ticks rather than reusing the one logged
						// above.
						Util.SetDateTimeGabByServer(new System.DateTime(resHeroList.server_time));
						if (resHeroList.result == ResHeroList.ResultCode.SUCCESS)
						{
							for (int index = 0; index < resHeroList.hero.Count; index++)
							{
								// printIndex turns the zero-based loop index into a 1-based label,
								// so the first hero logs as No[1].
								int printIndex = index + 1;
								Debug.Log("No[" + printIndex + "]");
								Debug.Log("HeroSN[" + resHeroList.hero[index].sn + "]");
								Debug.Log("JobIndex[" + resHeroList.hero[index].job_index + "]");
								Debug.Log("ElementLevel[" + resHeroList.hero[index].element_level + "]");
								Debug.Log("IsKira[" + resHeroList.hero[index].is_kira + "]");
								Debug.Log("Skill1[" + resHeroList.hero[index].skill1 + "]");
								Debug.Log("HP[" + resHeroList.hero[index].skill1 + "]");
								Debug.Log("Attack[" + resHeroList.hero[index].stat.hp + "]");
								Debug.Log("Defence[" + resHeroList.hero[index].stat.defence + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_SHOP_LIST:
						ResShopList resShopList = ProtoBuf.Serializer.Deserialize<ResShopList>(memoryStream);
						Debug.Log("RES_SHOP_LIST result =[" + resShopList.result + "]");
						if (resShopList.result == ResShopList.ResultCode.SUCCESS)
						{
							// item_code holds plain codes rather than item messages, so each entry
							// is logged directly.
							for (int index = 0; index < resShopList.item_code.Count; index++)
							{
								Debug.Log("ItemCode[" + resShopList.item_code[index] + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_SHOP_BUY:
						ResShopBuy resShopBuy = ProtoBuf.Serializer.Deserialize<ResShopBuy>(memoryStream);
						Debug.Log("RES_SHOP_BUY result =[" + resShopBuy.result + "]");
						// A purchase reply carries the resulting gold and cash balances and the
						// cash spent; none of them is applied to local state here.
						if (resShopBuy.result == ResShopBuy.ResultCode.SUCCESS)
						{
							Debug.Log("CurrentGold[" + resShopBuy.current_gold + "]");
							Debug.Log("SpendCash[" + resShopBuy.spend_cash + "]");
							Debug.Log("CurrentCash[" + resShopBuy.current_cash + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_SHOP_SELL:
						ResShopSell resShopSell = ProtoBuf.Serializer.Deserialize<ResShopSell>(memoryStream);
						Debug.Log("RES_SHOP_SELL result =[" + resShopSell.result + "]");
						if (resShopSell.result == ResShopSell.ResultCode.SUCCESS)
						{
							Debug.Log("GainGold[" + resShopSell.gain_gold + "]");
							Debug.Log("CurrentGold[" + resShopSell.current_gold + "]");
							// After the gold gained and the new gold total, each sold item logs
							// five lines, ending with its enchant experience and enchant level.
							for (int index = 0; index < resShopSell.item.Count; index++)
							{
								Debug.Log("SellItemSN[" + resShopSell.item[index].sn + "]");
								Debug.Log("SellItemCode[" + resShopSell.item[index].code + "]");
								Debug.Log("SellItemCount[" + resShopSell.item[index].count + "]");
								Debug.Log("SellItemEnchantExp[" + resShopSell.item[index].enchant_exp + "]");
								Debug.Log("SellItemEnchantLevel[" + resShopSell.item[index].enchant_level + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_ITEM_LIST:
						ResHeroItemList resHeroItemList = ProtoBuf.Serializer.Deserialize<ResHeroItemList>(memoryStream);
						Debug.Log("RES_HERO_ITEM_LIST result =[" + resHeroItemList.result + "]");
						if (resHeroItemList.result == ResHeroItemList.ResultCode.SUCCESS)
						{
							for (int index = 0; index < resHeroItemList.hero_item.Count; index++)
							{
								// Hero items are logged only as code and count pairs.
								Debug.Log("HeroItemCode[" + resHeroItemList.hero_item[index].hero_item_code + "] Count[" + resHeroItemList.hero_item[index].count + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_ITEM_USE:
						ResHeroItemUse resHeroItemUse = ProtoBuf.Serializer.Deserialize<ResHeroItemUse>(memoryStream);
						Debug.Log("RES_HERO_ITEM_USE result =[" + resHeroItemUse.result + "]");
						// hero and hero.stat are read without null checks, so a SUCCESS
						// ResHeroItemUse is expected to include both.
						if (resHeroItemUse.result == ResHeroItemUse.ResultCode.SUCCESS)
						{
							Debug.Log("SN[" + resHeroItemUse.hero.sn + "]");
							Debug.Log("JobIndex[" + resHeroItemUse.hero.job_index + "]");
							Debug.Log("ElementLevel[" + resHeroItemUse.hero.element_level + "]");
							Debug.Log("IsKira[" + resHeroItemUse.hero.is_kira + "]");
							Debug.Log("Skill1[" + resHeroItemUse.hero.skill1 + "]");
							Debug.Log("HP[" + resHeroItemUse.hero.skill1 + "]");
							Debug.Log("Attack[" + resHeroItemUse.hero.stat.hp + "]");
							Debug.Log("Defence[" + resHeroItemUse.hero.stat.defence + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_CRAFT:
						ResCraft resCraft = ProtoBuf.Serializer.Deserialize<ResCraft>(memoryStream);
						Debug.Log("RES_CRAFT result =[" + resCraft.result + "]");
						if (resCraft.result == ResCraft.ResultCode.SUCCESS)
						{
							// item is read directly, so a SUCCESS craft reply must include it. The
							// reply also carries two material index and count pairs and the spent
							// and remaining amounts for gold and cash.
							Debug.Log("Item[" + resCraft.item.code + "]");
							Debug.Log("Material1Index[" + resCraft.material1_index + "]");
							Debug.Log("Material1Count[" + resCraft.material1_count + "]");
							Debug.Log("Material2Index[" + resCraft.material2_index + "]");
							Debug.Log("Material2Count[" + resCraft.material2_count + "]");
							Debug.Log("SpendGold[" + resCraft.spend_gold + "]");
							Debug.Log("CurrentGold[" + resCraft.current_gold + "]");
							Debug.Log("SpendCash[" + resCraft.spend_cash + "]");
							Debug.Log("CurrentCash[" + resCraft.current_cash + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_ENCHANT:
						ResEnchant resEnchant = ProtoBuf.Serializer.Deserialize<ResEnchant>(memoryStream);
						Debug.Log("RES_ENCHANT result =[" + resEnchant.result + "]");
						if (resEnchant.result == ResEnchant.ResultCode.SUCCESS)
						{
							// Same fields as the craft branch above, logged in the same order,
							// with item again read without a null check.
							Debug.Log("Item[" + resEnchant.item.code + "]");
							Debug.Log("Material1Index[" + resEnchant.material1_index + "]");
							Debug.Log("Material1Count[" + resEnchant.material1_count + "]");
							Debug.Log("Material2Index[" + resEnchant.material2_index + "]");
							Debug.Log("Material2Count[" + resEnchant.material2_count + "]");
							Debug.Log("SpendGold[" + resEnchant.spend_gold + "]");
							Debug.Log("CurrentGold[" + resEnchant.current_gold + "]");
							Debug.Log("SpendCash[" + resEnchant.spend_cash + "]");
							Debug.Log("CurrentCash[" + resEnchant.current_cash + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_ELEMENT_ENCHANT:
						ResHeroElementEnchant resHeroElementEnchant = ProtoBuf.Serializer.Deserialize<ResHeroElementEnchant>(memoryStream);
						Debug.Log("RES_HERO_ELEMENT_ENCHANT result =[" + resHeroElementEnchant.result + "]");
						if (resHeroElementEnchant.result == ResHeroElementEnchant.ResultCode.SUCCESS)
						{
							// Logs the hero's new element level and element points, and the serial
							// of the hero used as material.
							Debug.Log("HeroSN[" + resHeroElementEnchant.hero_sn + "]");
							Debug.Log("HeroElementLevel[" + resHeroElementEnchant.hero_element_level + "]");
							Debug.Log("HeroElementPoint[" + resHeroElementEnchant.element_point + "]");
							Debug.Log("MaterialHeroSN[" + resHeroElementEnchant.material_hero_sn + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_ENCHANT:
						ResHeroEnchant resHeroEnchant = ProtoBuf.Serializer.Deserialize<ResHeroEnchant>(memoryStream);
						Debug.Log("RES_HERO_ENCHANT result =[" + resHeroEnchant.result + "]");
						if (resHeroEnchant.result == ResHeroEnchant.ResultCode.SUCCESS)
						{
							Debug.Log("HeroSN[" + resHeroEnchant.hero_sn + "]");
							// Logs only the hero serial and its new grade.
							Debug.Log("Grade[" + resHeroEnchant.grade + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_SKILL_SUPPORT:
						ResSkillSupport resSkillSupport = ProtoBuf.Serializer.Deserialize<ResSkillSupport>(memoryStream);
						Debug.Log("RES_SKILL_SUPPORT result =[" + resSkillSupport.result + "]");
						if (resSkillSupport.result == ResSkillSupport.ResultCode.SUCCESS)
						{
							// Logs the supporter hero's serial, the receiving hero's serial and
							// the skill code.
							Debug.Log("SupporterSN[" + resSkillSupport.supporter_sn + "]");
							Debug.Log("HeroSN[" + resSkillSupport.hero_sn + "]");
							Debug.Log("SkillCode[" + resSkillSupport.skill_code + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_SET_PARTY:
						ResSetParty resSetParty = ProtoBuf.Serializer.Deserialize<ResSetParty>(memoryStream);
						Debug.Log("RES_SET_PARTY result =[" + resSetParty.result + "]");
						// Party members are listed whatever the result, with 1-based labels: with
						// two members the lines read Member[1] and Member[2].
						for (int index = 0; index < resSetParty.info.Count; index++)
						{
							int printIndex = index + 1;
							Debug.Log("Member[" + printIndex + "]=[" + resSetParty.info[index].sn + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_FLOOR_IN:
						ResDungeonFloorIn resDungeonFloorIn = ProtoBuf.Serializer.Deserialize<ResDungeonFloorIn>(memoryStream);
						Debug.Log("RES_DUNGEON_FLOOR_IN result =[" + resDungeonFloorIn.result + "]");
						// Blocks are logged for every reply, success or not, each with its
						// zero-based index, bit flag and element value.
						for (int index = 0; index < resDungeonFloorIn.block.Count; index++)
						{
							Debug.Log("block[" + index + "] Bit[" + resDungeonFloorIn.block[index].bit_flag + "] Color[" + resDungeonFloorIn.block[index].element + "]");
						}
						break;
					//New Dungeon Enter 
					case RES_GAME_PROTOCOL.RES_DUNGEON_FLOOR_IN_NEW:
						// This branch and the dungeon branches after it, up to floor-up,
						// deserialize the reply only to log its result code.
						ResDungeonFloorInNew resDungeonFloorInNew = ProtoBuf.Serializer.Deserialize<ResDungeonFloorInNew>(memoryStream);
						Debug.Log("RES_DUNGEON_FLOOR_IN_NEW result =[" + resDungeonFloorInNew.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_BATTLE_START:
						ResDungeonBattleStart resDungeonBattleStart = ProtoBuf.Serializer.Deserialize<ResDungeonBattleStart>(memoryStream);
						Debug.Log("RES_DUNGEON_BATTLE_START result =[" + resDungeonBattleStart.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_GET_ITEM:
						ResDungeonGetItem resDungeonGetItem = ProtoBuf.Serializer.Deserialize<ResDungeonGetItem>(memoryStream);
						Debug.Log("RES_DUNGEON_GET_ITEM result =[" + resDungeonGetItem.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_BLOCK_OPEN:
						ResDungeonBlockOpen resDungeonBlockOpen = ProtoBuf.Serializer.Deserialize<ResDungeonBlockOpen>(memoryStream);
						Debug.Log("RES_DUNGEON_BLOCK_OPEN result =[" + resDungeonBlockOpen.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_BATTLE_END:
						ResDungeonBattleEnd resDungeonBattleEnd = ProtoBuf.Serializer.Deserialize<ResDungeonBattleEnd>(memoryStream);
						Debug.Log("RES_DUNGEON_BATTLE_END result =[" + resDungeonBattleEnd.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_FLOOR_UP:
						ResDungeonFloorUp resDungeonFloorUp = ProtoBuf.Serializer.Deserialize<ResDungeonFloorUp>(memoryStream);
						Debug.Log("RES_DUNGEON_FLOOR_UP result =[" + resDungeonFloorUp.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_BP_UP:
						ResBpUp resBpUp = ProtoBuf.Serializer.Deserialize<ResBpUp>(memoryStream);
						Debug.Log("RES_BP_UP result =[" + resBpUp.result + "]");
						if (resBpUp.result == ResBpUp.ResultCode.SUCCESS)
						{
							// Logs the BP added and the resulting total as the server sent them;
							// the client does not add them up itself.
							Debug.Log("AddBP[" + resBpUp.add_bp + "]");
							Debug.Log("CurrentBP[" + resBpUp.current_bp + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_LEVEL_UP:
						ResHeroLevelUp resHeroLevelUp = ProtoBuf.Serializer.Deserialize<ResHeroLevelUp>(memoryStream);
						Debug.Log("RES_HERO_LEVEL_UP result =[" + resHeroLevelUp.result + "]");
						if (resHeroLevelUp.result == ResHeroLevelUp.ResultCode.SUCCESS)
						{
							// current_stat is read without a null check, so a SUCCESS level-up
							// reply is expected to include the hero's stats.
							Debug.Log("HeroSN[" + resHeroLevelUp.hero_sn + "]");
							Debug.Log("HeroLevel[" + resHeroLevelUp.level + "]");
							Debug.Log("HeroExp[" + resHeroLevelUp.currentExp + "]");
							Debug.Log("HeroHp[" + resHeroLevelUp.current_stat.hp + "]");
							Debug.Log("HeroAttack[" + resHeroLevelUp.current_stat.attack + "]");
							Debug.Log("HeroDefence[" + resHeroLevelUp.current_stat.defence + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_ITEM_EQUIP:
						ResItemEquip resItemEquip = ProtoBuf.Serializer.Deserialize<ResItemEquip>(memoryStream);
						Debug.Log("RES_ITEM_EQUIP result =[" + resItemEquip.result + "]");
						if (resItemEquip.result == ResItemEquip.ResultCode.SUCCESS)
						{
							// Logs the slot and the serial of the item now equipped in it.
							Debug.Log("Slot[" + resItemEquip.slot + "]");
							Debug.Log("EquipItemSN[" + resItemEquip.equip_item_sn + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_ITEM_UNEQUIP:
						ResItemUnEquip resItemUnEquip = ProtoBuf.Serializer.Deserialize<ResItemUnEquip>(memoryStream);
						Debug.Log("RES_ITEM_UNEQUIP result =[" + resItemUnEquip.result + "]");
						if (resItemUnEquip.result == ResItemUnEquip.ResultCode.SUCCESS)
						{
							Debug.Log("Slot[" + resItemUnEquip.slot + "]");
							Debug.Log("EquipItemSN[" + resItemUnEquip.equip_item_sn + "]");
							Debug.Log("UnEquipItemSN[" + resItemUnEquip.unequip_item_sn + "]");
							// new_item is read only when is_new_item is true; otherwise it is
							// never touched.
							if (resItemUnEquip.is_new_item)
							{
								Debug.Log("NewItemCode[" + resItemUnEquip.new_item.code + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_FLOOR_LIST:
						ResDungeonFloorList resDungeonFloorList = ProtoBuf.Serializer.Deserialize<ResDungeonFloorList>(memoryStream);
						Debug.Log("RES_DUNGEON_FLOOR_LIST result =[" + resDungeonFloorList.result + "]");
						// Floors are logged for any result. The index is written with no
						// separator, so the first line reads 0FloorCode[...].
						for (int i = 0; i < resDungeonFloorList.floor.Count; i++)
						{
							Debug.Log(i + "FloorCode[" + resDungeonFloorList.floor[i].floor_code + "]");	
						}
						break;

					case RES_GAME_PROTOCOL.RES_PLUG_LOGIN:
						// This branch and those up to mission complete log only the result code of
						// their reply.
						ResPlugLogin resPlugLogin = ProtoBuf.Serializer.Deserialize<ResPlugLogin>(memoryStream);
						Debug.Log("RES_PLUG_LOGIN result =[" + resPlugLogin.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_FLOOR_RESULT:
						ResDungeonFloorResult resDungeonFloorResult = ProtoBuf.Serializer.Deserialize<ResDungeonFloorResult>(memoryStream);
						Debug.Log("RES_DUNGEON_FLOOR_RESULT result =[" + resDungeonFloorResult.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_CHEAT:
						ResCheat resCheat = ProtoBuf.Serializer.Deserialize<ResCheat>(memoryStream);
						Debug.Log("RES_CHEAT result =[" + resCheat.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_REVIVAL:
						ResRevival resRevival = ProtoBuf.Serializer.Deserialize<ResRevival>(memoryStream);
						Debug.Log("RES_REVIVAL result =[" + resRevival.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_MISSION_COMPLETE:
						ResMissionComplete resMissionComplete = ProtoBuf.Serializer.Deserialize<ResMissionComplete>(memoryStream);
						Debug.Log("RES_MISSION_COMPLETE result =[" + resMissionComplete.result + "]");
						break;

					case RES_GAME_PROTOCOL.INFORM_INVALID_USER:
						InformInvalidUser informInvalidUser = ProtoBuf.Serializer.Deserialize<InformInvalidUser>(memoryStream);
						Debug.Log("INFORM_INVALID_USER");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_USE_ITEM:
						// This branch and the following dungeon status, floor-out and restore-map
						// branches log only the result code.
						ResDungeonUseItem resDungeonUseItem = ProtoBuf.Serializer.Deserialize<ResDungeonUseItem>(memoryStream);
						Debug.Log("RES_DUNGEON_USE_ITEM result =[" + resDungeonUseItem.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_MEMBER_STATUS:
						ResDungeonMemberStatus resDungeonMemberStatus = ProtoBuf.Serializer.Deserialize<ResDungeonMemberStatus>(memoryStream);
						Debug.Log("RES_DUNGEON_MEMBER_STATUS result =[" + resDungeonMemberStatus.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_MONSTER_STATUS:
						ResDungeonMonsterStatus resDungeonMonsterStatus = ProtoBuf.Serializer.Deserialize<ResDungeonMonsterStatus>(memoryStream);
						Debug.Log("RES_DUNGEON_MONSTER_STATUS result =[" + resDungeonMonsterStatus.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_FLOOR_OUT:
						ResDungeonFloorOut resDungeonFloorOut = ProtoBuf.Serializer.Deserialize<ResDungeonFloorOut>(memoryStream);
						Debug.Log("RES_DUNGEON_FLOOR_OUT result =[" + resDungeonFloorOut.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DUNGEON_RESTORE_MAP:
						ResDungeonRestoreMap resDungeonRestoreMap = ProtoBuf.Serializer.Deserialize<ResDungeonRestoreMap>(memoryStream);
						Debug.Log("RES_DUNGEON_RESTORE_MAP result =[" + resDungeonRestoreMap.result + "]");
						break;
						
					case RES_GAME_PROTOCOL.RES_PARTY_INFO:
						ResPartyInfo resPartyInfo = ProtoBuf.Serializer.Deserialize<ResPartyInfo>(memoryStream);
						Debug.Log("RES_PARTY_INFO result =[" + resPartyInfo.result + "]");
						// Party number and members are logged whatever the result. Each member
						// value is joined to the string as it is, while the set-party branch reads
						// a sn field from each entry.
						Debug.Log("PartyNo[" + resPartyInfo.party_no + "]");
						for(int i = 0; i < resPartyInfo.member.Count; i++)
						{
							Debug.Log("Member[" + resPartyInfo.member[i] + "]");
						}
						break;
						
					case RES_GAME_PROTOCOL.RES_SELECT_PARTY:
						// Selecting a party and trying a hero level-up each log only their result
						// code.
						ResSelectParty resSelectParty = ProtoBuf.Serializer.Deserialize<ResSelectParty>(memoryStream);
						Debug.Log("RES_SELECT_PARTY result =[" + resSelectParty.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_TRY_HERO_LEVEL_UP:
						ResTryHeroLevelUp resTryHeroLevelUp = ProtoBuf.Serializer.Deserialize<ResTryHeroLevelUp>(memoryStream);
						Debug.Log("RES_TRY_HERO_LEVEL_UP result =[" + resTryHeroLevelUp.result + "]");
						break;

					case RES_GAME_PROTOCOL.RES_DP_UP:
						ResDpUp resDpUp = ProtoBuf.Serializer.Deserialize<ResDpUp>(memoryStream);
						Debug.Log("RES_DP_UP result =[" + resDpUp.result + "]");
						if (resDpUp.result == ResDpUp.ResultCode.SUCCESS)
						{
							// All three DP values go on one line; dp_up_time is printed as the raw
							// number received, not turned into a date.
							Debug.Log("AddDp[" + resDpUp.add_dp + "], CurrentDp[" + resDpUp.current_dp + "], DpTime[" + resDpUp.dp_up_time + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_HERO_EVOLUTION:
						ResHeroEvolution resHeroEvolution = ProtoBuf.Serializer.Deserialize<ResHeroEvolution>(memoryStream);
						Debug.Log("RES_HERO_EVOLUTION result =[" + resHeroEvolution.result + "]");
						if (resHeroEvolution.result == ResHeroEvolution.ResultCode.SUCCESS)
						{
							Debug.Log("NewHero");
							// new_hero is read directly, so a SUCCESS evolution reply must carry
							// it. The evolved hero and the material hero are named by serial
							// number.
							Debug.Log("JobIndex[" + resHeroEvolution.new_hero.job_index + "] JobLevel[" + resHeroEvolution.new_hero.job_level + "] Exp[" + resHeroEvolution.new_hero.exp + "]");
							Debug.Log("ElementLevel[" + resHeroEvolution.new_hero.element_level + "] ElementPoint[" + resHeroEvolution.new_hero.element_point + "]");
							Debug.Log("IsKira[" + resHeroEvolution.new_hero.is_kira + "]");
							Debug.Log("MaterialHeroSN[" + resHeroEvolution.material_hero_sn + "]");
							Debug.Log("HeroSN[" + resHeroEvolution.hero_sn + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_FRIEND_LIST:
						ResFriendList resFriendList = ProtoBuf.Serializer.Deserialize<ResFriendList>(memoryStream);
						Debug.Log("RES_FRIEND_LIST result =[" + resFriendList.result + "]");
						if (resFriendList.result == ResFriendList.ResultCode.SUCCESS)
						{
							// Each friend is logged by serial and nickname; an empty list adds
							// nothing after the result.
							for (int inedx = 0; inedx < resFriendList.friends.Count; inedx++)
							{
								Debug.Log("FriendSN[" + resFriendList.friends[inedx].friend_sn + "] Nick[" + resFriendList.friends[inedx].nick + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_FRIEND_SEND_DP:
						ResFriendSendDP resFriendSendDP = ProtoBuf.Serializer.Deserialize<ResFriendSendDP>(memoryStream);
						Debug.Log("RES_FRIEND_SEND_DP result =[" + resFriendSendDP.result + "]");
						if (resFriendSendDP.result == ResFriendSendDP.ResultCode.SUCCESS)
						{
							// The latest send time is printed as a raw number, like the DP time
							// above.
							Debug.Log("FriendSN[" + resFriendSendDP.friend_sn + "] Time[" + resFriendSendDP.lastest_dp_send_time + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_FRIEND_VISIT:
						ResFriendVisit resFriendVisit = ProtoBuf.Serializer.Deserialize<ResFriendVisit>(memoryStream);
						Debug.Log("RES_FRIEND_VISIT result =[" + resFriendVisit.result + "]");
						if (resFriendVisit.result == ResFriendVisit.ResultCode.SUCCESS)
						{
							Debug.Log("FriendSN[" + resFriendVisit.friend_sn + "] MaxParty[" + resFriendVisit.max_party + "]");
							// Logs the friend's party limit, then one line per hero with serial
							// and job index.
							for (int index = 0; index < resFriendVisit.heros.Count; index++)
							{
								Debug.Log("HeroSN[" + resFriendVisit.heros[index].sn + "] JobIndex[" + resFriendVisit.heros[index].job_index + "]");
							}
						}
						break;
						
						
					case RES_GAME_PROTOCOL.RES_FRIEND_HERO_INFO:
						ResFriendHeroInfo resFriendHeroInfo = ProtoBuf.Serializer.Deserialize<ResFriendHeroInfo>(memoryStream);
						Debug.Log("RES_FRIEND_HERO_INFO result =[" + resFriendHeroInfo.result + "]");
						if (resFriendHeroInfo.result == ResFriendHeroInfo.ResultCode.SUCCESS)
						{
							Debug.Log("FriendSN[" + resFriendHeroInfo.friend_sn + "]");
							// hero is read without a null check on success.
							Debug.Log("HeroSN[" + resFriendHeroInfo.hero.sn + "] JobIndex[" + resFriendHeroInfo.hero.job_index + "]");
						}
						break;
						
						
					case RES_GAME_PROTOCOL.RES_FRIEND_PARTY_INFO:
						ResFriendPartyInfo resFriendPartyInfo = ProtoBuf.Serializer.Deserialize<ResFriendPartyInfo>(memoryStream);
						Debug.Log("RES_FRIEND_PARTY_INFO result =[" + resFriendPartyInfo.result + "]");
						if (resFriendPartyInfo.result == ResFriendPartyInfo.ResultCode.SUCCESS)
						{
							Debug.Log("PartyNo[" + resFriendPartyInfo.party_no + "]");
							for (int index = 0; index < resFriendPartyInfo.member.Count; index++)
							{
									// This label is zero-based, unlike the set-party branch, so
									// the first member logs as Member[0].
									Debug.Log("Member[" + index + "] SN[" + resFriendPartyInfo.member[index] + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_POST_LIST:
						ResPostList resPostList = ProtoBuf.Serializer.Deserialize<ResPostList>(memoryStream);
						Debug.Log("RES_POST_LIST result =[" + resPostList.result + "]");
						if (resPostList.result == ResPostList.ResultCode.SUCCESS)
						{
							// Logs the number of posts first, then each post over four lines.
							Debug.Log("Post count =[" + resPostList.post.Count + "]");
							for (int index = 0; index < resPostList.post.Count; index++)
							{
								Debug.Log("SenderNick" + resPostList.post[index].sender_nick + "] msg[" + resPostList.post[index].message + "]");
								Debug.Log("PostSN[" + resPostList.post[index].sn + "] AddType[" + resPostList.post[index].add_type + "] AddCode[" + resPostList.post[index].add_code + "] AddCount[" + resPostList.post[index].add_count + "]");
								// create_time and expire_time are read as ticks, which gives a
								// DateTime of unspecified kind.
								var sCreateDate = new System.DateTime(resPostList.post[index].create_time);
								// ToUniversalTime treats an unspecified-kind DateTime as local
								// time, so the printed value moves by the device's offset: on a
								// device at UTC+9, a time of 12:00 prints as 03:00.
								Debug.Log("CreateDate[" + sCreateDate.ToUniversalTime() + "]");
								var sExpireDate = new System.DateTime(resPostList.post[index].expire_time);
								Debug.Log("ExpireDate[" + sExpireDate.ToUniversalTime() + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_POST_TAKE:
						ResPostTake resPostTake = ProtoBuf.Serializer.Deserialize<ResPostTake>(memoryStream);
						Debug.Log("RES_POST_TAKE result =[" + resPostTake.result + "]");
						if (resPostTake.result == ResPostTake.ResultCode.SUCCESS)
						{
							Debug.Log("PostSN[" + resPostTake.post_sn + "]");
							Debug.Log("Type[" + resPostTake.type + "]");
							Debug.Log("Code[" + resPostTake.code + "]");
							Debug.Log("Count[" + resPostTake.count + "]");
							// A taken post may bring a new hero, a new item, both or neither, so
							// each is logged only when present.
							if (resPostTake.newHero != null)
							{
								Debug.Log("Hero SN[" + resPostTake.newHero.sn + "] JobIndex[" + resPostTake.newHero.job_index + "]");
							}
							if (resPostTake.newItem != null)
							{
								Debug.Log("Item SN[" + resPostTake.newItem.sn + "] Code[" + resPostTake.newItem.code + "] Count[" + resPostTake.newItem.count + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_POST_COUNT:
						ResPostCount resPostCount = ProtoBuf.Serializer.Deserialize<ResPostCount>(memoryStream);
						Debug.Log("RES_POST_COUNT result =[" + resPostCount.result + "]");
						if (resPostCount.result == ResPostCount.ResultCode.SUCCESS)
						{
							// Only the total count arrives here, not the posts themselves.
							Debug.Log("Post TotalCount[" + resPostCount.count + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_GM_TOOL:
						ResGMTool resGMTool = ProtoBuf.Serializer.Deserialize<ResGMTool>(memoryStream);
						Debug.Log("RES_GM_TOOL result = [" + resGMTool.result + "]");
						if (resGMTool.result == ResGMTool.ResultCode.SUCCESS)
						{
							// Logs the tool type, the give type, code and count, the recipient's
							// nickname and the message.
							Debug.Log("ToolType[" + resGMTool.tool_type + "]");
							Debug.Log("GiveType[" + resGMTool.give_type + "]");
							Debug.Log("GiveCode[" + resGMTool.give_code + "]");
							Debug.Log("GiveCount[" + resGMTool.give_count + "]");
							Debug.Log("ToUserNick[" + resGMTool.to_user_nick + "]");
							Debug.Log("Message[" + resGMTool.message + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_USER_LEVEL_UP:
						ResUserLevelUp resUserLevelUp = ProtoBuf.Serializer.Deserialize<ResUserLevelUp>(memoryStream);
						Debug.Log("RES_USER_LEVEL_UP result = [" + resUserLevelUp.result + "]");
						if (resUserLevelUp.result == ResUserLevelUp.ResultCode.SUCCESS)
						{
							// Level-up rewards are logged as amount added and resulting total for
							// max DP, max BP, gold and cash, along with current DP and BP.
							Debug.Log("User Level[" + resUserLevelUp.level + "] Exp[" + resUserLevelUp.exp + "]");
							Debug.Log("AddMaxDP[" + resUserLevelUp.add_max_dp + "] CurrentMaxDP[" + resUserLevelUp.current_max_dp + "] CurrentDP[" + resUserLevelUp.current_dp + "]");
							Debug.Log("AddMaxBP[" + resUserLevelUp.add_max_bp + "] CurrentMaxBP[" + resUserLevelUp.current_max_bp + "] CurrentBP[" + resUserLevelUp.current_bp + "]");
							Debug.Log("GainGold[" + resUserLevelUp.gain_gold + "] CurrentGold[" + resUserLevelUp.current_gold + "]");
							Debug.Log("GainCash[" + resUserLevelUp.gain_cash + "] CurrentCash[" + resUserLevelUp.current_cash + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_BOSS_LIST:
						ResBossList resBossList = ProtoBuf.Serializer.Deserialize<ResBossList>(memoryStream);
						Debug.Log("RES_BOSS_LIST result = [" + resBossList.result + "]");
						if (resBossList.result == ResBossList.ResultCode.SUCCESS)
						{
							// Boss entries come through the floor list; each one logs only its
							// boss code.
							for (int index = 0; index < resBossList.floor.Count; index++)
							{
								Debug.Log("BossCode[" + resBossList.floor[index].boss_code + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_SUMMON_BOSS:
						ResSummonBoss resSummonBoss = ProtoBuf.Serializer.Deserialize<ResSummonBoss>(memoryStream);
						Debug.Log("RES_SUMMON_BOSS result = [" + resSummonBoss.result + "]");
						if (resSummonBoss.result == ResSummonBoss.ResultCode.SUCCESS)
						{
							// floor is a single message here and is read without a null check on
							// success.
							Debug.Log("BossCode[" + resSummonBoss.floor.boss_code + "]");
						}
						break;

					case RES_GAME_PROTOCOL.RES_ASSIST_LIST:
						ResAssistList resAssistList = ProtoBuf.Serializer.Deserialize<ResAssistList>(memoryStream);
						Debug.Log("RES_ASSIST_LIST result = [" + resAssistList.result + "]");
						if (resAssistList.result == ResAssistList.ResultCode.SUCCESS)
						{
							for (int index = 0; index < resAssistList.assist.Count; index++)
							{
								// Each assist entry logs the helper's nickname and power.
								Debug.Log("Nick[" + resAssistList.assist[index].nick + "] Power[" + resAssistList.assist[index].power + "]");
							}
						}
						break;

					case RES_GAME_PROTOCOL.RES_ASSIST_FRIEND:
						ResAssistFriend resAssistFriend = ProtoBuf.Serializer.Deserialize<ResAssistFriend>(memoryStream);
						Debug.Log("RES_ASSIST_FRIEND result = [" + resAssistFriend.result + "]");
						if (resAssistFriend.result == ResAssistFriend.ResultCode.SUCCESS)
						{
						}
						break;

					case RES_GAME_PROTOCOL.RES_ATTENDANCE_LIST:
						ResAttendanceList resAttendanceList = ProtoBuf.Serializer.Deserialize<ResAttendanceList>(memoryStream);
						Debug.Log("RES_ATTENDANCE_LIST result =[" + resAttendanceList.result + "]");
						if (resAttendanceList.result == ResAttendanceList.ResultCode.SUCCESS)
						{
						}
						break;

					case RES_GAME_PROTOCOL.RES_LOGIN_EVENT_LIST:
						ResLoginEventList resLoginEventList = ProtoBuf.Serializer.Deserialize<ResLoginEventList>(memoryStream);
						Debug.Log("RES_LOGIN_EVENT_LIST result =[" + resLoginEventList.result + "]");
						if (resLoginEventList.result == ResLoginEventList.ResultCode.SUCCESS)
						{
						}
						break;

					case RES_GAME_PROTOCOL.RES_CHANGE_ASSIST_HERO:
						ResChangeAssistHero resChangeAssistHero = ProtoBuf.Serializer.Deserialize<ResChangeAssistHero>(memoryStream);
						// Logs only the result of changing the assist hero.
						Debug.Log("RES_CHANGE_ASSIST_HERO result =[" + resChangeAssistHero.result + "]");
						break;

					default:
						// Reads the Protocol parameter again, unboxed as int, so the raw number is
						// shown. Any int that matches none of the cases above lands here,
						// including enum members this switch does not list.
						Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)ItemParameterCode.Protocol] + "]");
						break;
				}
			}
		}
	}
}
