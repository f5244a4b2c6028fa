/*
 * Builds the enemy side of a battle from server monster data and keeps the related shadow and
 * animation objects pooled. The list builders share the same steps: they clear enemy slots of
 * m_arryEnemys, fill slot i+1 or slot 1 plus slots 2..4 through CreateMonsterForServer, then copy
 * the non-null slots into m_EnemyList and m_EnemyLiveList while counting EnemyLiveCount, and
 * finally refresh formation and enemy skill priority. Creating a monster runs CreateMonsterObject
 * for the slot root and prefab, then CreateMonsterDatas or CreateMonsterDatas_ForServer to attach
 * a BattleMonster, then CreateShadowObject. CreateShadowObject dequeues from ShadowObjectsPool, so
 * PreCreateShadowObject has to fill that queue before any monster is built. The remaining methods
 * hand character and monster bone objects back to P3AniObjectMgr and read pvp party leader job
 * indices.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewBattleManager : MonoBehaviour {

	/// <summary>
	/// Monster i of the list always lands in slot i+1, so three monsters fill slots 1, 2 and 3 and
	/// slot 0 is never touched. In the giant boss scene the loop also sums boss HP, places each
	/// part, and slides giant parts in. A second pass links every giant part to the fire giant
	/// body. Only after that are the lists built and the HP UI refreshed.
	/// </summary>
	public void CreateGiantMonsterList(List<dralelor.Monster> monsterlist) {
		                                               // 몬스터 리스트를 생성하는 것  --------------------------------------
		for (int i = 0; i < 4; i++)
		{
			// Slots 1..4 are nulled first so that the collect loop at the end adds no monster left
			// over from an earlier wave.
			m_arryEnemys[i+1] = null;
		}
		// Init
		Instance.m_EnemyList.Clear();
		Instance.m_EnemyLiveList.Clear(); // 몬스터 리스트 비우기
		EnemyLiveCount = 0;

		// The giant HP totals are reset only when a giant boss is active, because the loop below
		// adds to them for every monster.
		if (_giantBossMgr.IsGiantBoss())
		{
			_giantBossMgr.TotalGiantBossHP = 0;
			_giantBossMgr.CurrentGiantBossHP = 0;
		}
		NewBattleBase _fireGiantMonster = null;
		for (int i = 0; i < monsterlist.Count; i++)
        {
			dralelor.Monster monster = monsterlist[i];

			m_arryEnemys[i + 1] = CreateMonsterForServer(i + 1, monster);

			if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
			{
				m_arryEnemys[i + 1].EnableObject(true);
			}
			
            if (i==0)
            {
				// The HP of the first monster in the list becomes start_boss_hp in every scene
				// type, not only in super boss battles.
				P3GlobalBattleDatas._superbossbase.start_boss_hp = m_arryEnemys[i + 1].hp;
            }
			if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
            {
				if (_giantBossMgr.IsGiantBoss())
                {
					// The per-part HP fields are filled only when the list holds exactly three
					// monsters. The field is picked by the monster's own iBattleSlotIndex, not by
					// the loop index: a monster whose slot index is 2 writes hp2_battle even if it
					// came first in the list.
					if (monsterlist.Count == 3)
					{
						if (m_arryEnemys[i + 1].iBattleSlotIndex == 1)
						{
							_giantBossMgr.hp1_battle = (int)m_arryEnemys[i + 1].hp;
						}
						else if (m_arryEnemys[i + 1].iBattleSlotIndex == 2)
						{
							_giantBossMgr.hp2_battle = (int)m_arryEnemys[i + 1].hp;
						}
						else if (m_arryEnemys[i + 1].iBattleSlotIndex == 3)
						{
							_giantBossMgr.hp3_battle = (int)m_arryEnemys[i + 1].hp;
						}
					}
					// The totals add up every giant part: three parts of 1000 max HP, one of them
					// at 400 HP, give a total of 3000 and a current value of 2400 if the other two
					// are full.
					_giantBossMgr.TotalGiantBossHP += m_arryEnemys[i + 1].maxhp;
					_giantBossMgr.CurrentGiantBossHP += m_arryEnemys[i + 1].hp;
                }				
			}
			if (m_arryEnemys[i + 1].IsAniObjTypeChar())
			{
				m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		
			// The cast holds because both creation paths attach a BattleMonster component and
			// return it as the NewBattleBase.
			BattleMonster battleMonster = (BattleMonster)m_arryEnemys[i + 1];
            if ( battleMonster.isGiantBoss)
            {
				m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
				// A giant part whose itable_seq equals 6 is remembered here. The pass after the
				// loop makes it the boss_body of every giant part, including those listed before
				// it.
				if (battleMonster.itable_seq == 6)
				{
					_fireGiantMonster = m_arryEnemys[i + 1];
				}
				if (battleMonster.IsFireGiant)
				{
					battleMonster.gameObject.transform.localPosition = EnemyPosForFireGiant[i + 1];
				}
				else
				{
					battleMonster.gameObject.transform.localPosition = EnemyPosForGiant[i + 1];
				}
				
				// The slot position is captured before the object jumps to x 1000. The tween is
				// queued with this target, so the part then eases back from x 1000 to its slot
				// over 0.8 seconds.
				Vector3 storePostion = battleMonster.gameObject.transform.localPosition;
				Vector3 movedPostion = new Vector3(1000.0f, battleMonster.gameObject.transform.localPosition.y, battleMonster.gameObject.transform.localPosition.z);

				
				LeanTween.moveLocal(battleMonster.gameObject, storePostion, 0.8f).setEase(LeanTweenType.easeOutQuad); //각각 오브젝트에 해당 적용.
				battleMonster.gameObject.transform.localPosition = movedPostion;

				// This runs once for each giant part in the list, not once per battle.
				TheGiantSaidFirst();
			}
            else
            {
				battleMonster.gameObject.transform.localPosition = EnemyPos[i + 1];
			}			
		}
		// The linking runs after the creation loop because the fire giant may come later in the
		// list than the parts that must point to it.
		if (_fireGiantMonster != null)
		{
			for (int i = 1; i < m_arryEnemys.Length; i++)
			{
				if (m_arryEnemys[i] != null)
				{
					BattleMonster monster = (BattleMonster)m_arryEnemys[i];
					if (monster.isGiantBoss)
					{
						m_arryEnemys[i].boss_body = _fireGiantMonster;
					}
				}
			}
		}
		// arryEnemys배틀베이스배열을 enemyList,  liveList에 담고, 몬스터 숫자 세기
        for (int i = 0; i < 4; i++)
        {
			// Only non-null slots are counted. In the giant boss scene, regular monsters are
			// summoned, while giant parts instead have their slot HP bar handled through
			// HideMonsterHPForGiant.
			if (m_arryEnemys[i + 1] != null)
			{				
				m_EnemyList.Add(m_arryEnemys[i + 1]);
				m_EnemyLiveList.Add(m_arryEnemys[i + 1]);
				EnemyLiveCount++;
				if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
				{
					BattleMonster monster = (BattleMonster)m_arryEnemys[i + 1];
					if (!monster.isGiantBoss)
					{
						// 거인 보스인 경우 대기석 보여주지 않음
						SummonBattleActor(m_arryEnemys[i + 1]);
					}
					else
					{
						// 불거인 등장시 해당 hp 꺼준다
						uiBattleHpMgr.HideMonsterHPForGiant(m_arryEnemys[i + 1].iBattleSlotIndex, false);
					}
				}
			}
		}
		UpdateHpUIForEnemy();
        Instance.UpdateFormationPoint(false);
		EnemyNewAutoSkillMgr.NewInitSkillPriority(false);
	}

	/// <summary>
	/// Fills slots 1..4 with visible giant dummies only. It leaves m_EnemyList, m_EnemyLiveList,
	/// EnemyLiveCount and the giant HP totals unchanged, so nothing created here is counted as a
	/// live enemy.
	/// </summary>
	public void CreateGiantMonsterList(ClientResSuperBossIn res)
	{
		for (int i = 0; i < 4; i++)
		{
			m_arryEnemys[i + 1] = null;
		}
		for (int i = 0; i < res.monster.Count; i++)
		{
			dralelor.Monster monster = res.monster[i];

			// Dummies always take the table-based CreateMonsterDatas path and the EnemyPosForGiant
			// positions, whatever the connection state is.
			m_arryEnemys[i + 1] = CreateMonsterForServerForGiantDummy(i + 1, monster);
			m_arryEnemys[i + 1].EnableObject(true);

			if (m_arryEnemys[i + 1].IsAniObjTypeChar())
			{
				m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}

			BattleMonster battleMonster = (BattleMonster)m_arryEnemys[i + 1];
			if (battleMonster.isGiantBoss)
			{
				m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Builds the super boss wave. It fills slots from the response, collects them into the live
	/// lists, picks a background by scene type, and loads the server critical table. The table load
	/// comes last, after the enemies and skill priority are set.
	/// </summary>
	public void CreateSuperMonsterList(ClientResSuperBossIn res)
    {
		for (int i = 0; i < 4; i++)
		{
			m_arryEnemys[i + 1] = null;
		}

		Instance.m_EnemyList.Clear();
		Instance.m_EnemyLiveList.Clear();
        EnemyLiveCount = 0;

        for (int i = 0; i < res.monster.Count; i++)
		{
			dralelor.Monster monster = res.monster[i];

			m_arryEnemys[i + 1] = CreateMonsterForServer(i + 1, monster);

			if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
			{
				m_arryEnemys[i + 1].EnableObject(true);
			}

			// The log line uses the root name, which CreateMonsterObject set to the prefab name
			// without "(Clone)".
			Debug.Log("CreateSuperMonsterList(mob:" + m_arryEnemys[i + 1].name);
			if (i == 0)
            {
				P3GlobalBattleDatas._superbossbase.start_boss_hp = m_arryEnemys[i + 1].hp;
			}

			if (m_arryEnemys[i + 1].IsAniObjTypeChar())
			{
				m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
			BattleMonster battleMonster = (BattleMonster)m_arryEnemys[i + 1];
			if (battleMonster.isGiantBoss)
			{
				m_arryEnemys[i + 1]._Bone.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}

			
		}
		// This loop starts at slot 0. This method never clears slot 0, so whatever slot 0 holds is
		// also added to both lists and counted.
		for (int i = 0; i <= 4; i++)
		{
			if (m_arryEnemys[i] != null)
			{
				m_EnemyList.Add(m_arryEnemys[i]);
				m_EnemyLiveList.Add(m_arryEnemys[i]);
                EnemyLiveCount++;
			}
		}
        // In the giant scene a giant background is created only if none exists yet. The super boss
        // scene uses the current boss element type as the background index. Any other scene falls
        // back to background 1, but only when slot 1 holds a monster.
        if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
        {
            if (BattleBackGroundsData.GetBackGround() == null)
            {
                BattleBackGroundsData.CreateGiantBackGround();
            }

        }
        else if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss)
        {
            
            if (P3GlobalDatas.currSuperBoss != null)
            {
                CreateBackGround((int)P3GlobalDatas.currSuperBoss.tiMonster.element_type);
            }
        }
		else if (m_arryEnemys[1] != null)
		{
			CreateBackGround(1);
		}
		Instance.UpdateFormationPoint(false);
        EnemyNewAutoSkillMgr.NewInitSkillPriority(false);

		// critical 확률 테이블 작성
		P3GlobalDatas.InitServerCriticalMgr();
		P3GlobalDatas.cServerRandomMgr.InitData(res.critical_table);
	}

	/// <summary>
	/// Slot 1 holds the leader, which reuses the mob object of the puzzle block named by
	/// monster_block_no. Every other monster is created fresh and hidden in slots 2..4. The server
	/// start cursors for the random rolls are set before the battle start is invoked.
	/// </summary>
	public void CreateMonsterList (ClientResEventDungeonBattleStart res) {
		// 몬스터 리스트를 생성! (서버 기반) (대부분의 전투는 이 함수를 통해 생성됨)
		if (P3GlobalDatas.bPuzzleMonsterReUse) {
			switch (P3GlobalDatas.BattleSceneType) {
			case BattleSceneDefine.cSceneType.eDungeon:
			case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
			case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
			case BattleSceneDefine.cSceneType.EventNpcBuy:
			case BattleSceneDefine.cSceneType.EventNpcPresent:
				// HidePuzzle is started by name, and only for these five scene types and only when
				// puzzle monster reuse is on.
				StartCoroutine("HidePuzzle");
				break;
			}
		}
		// Init
		Instance.m_EnemyList.Clear();
		Instance.m_EnemyLiveList.Clear();		// 몬스터 리스트 비우기
		EnemyLiveCount = 0;
		 
		// 몬스터 리더용 블럭
		BlockInterface lbi = P3GlobalBattleDatas._puzzlelogic.GetBlock(res.monster_block_no);
		// 기존 몹을 재사용하라는 명령이 있으면
		if (P3GlobalDatas.bPuzzleMonsterReUse) {
			// The block's mob goes to the memory pool here. The leader loop below still reads
			// lbi.MobBattleBase afterwards and installs it in slot 1.
			P3GlobalBattleDatas._puzzlelogic.BlockMonsterToMemoryPool(lbi.MobBattleBase);	// 해당 블럭 몹객체를 메모리풀로 보낸다.
		}
		for (int i = 0; i < res.monster.Count; i++) {
			dralelor.Monster monster = res.monster[i];
			// Only the first monster flagged as leader is used, because of the break. If no
			// monster is flagged, slot 1 keeps whatever it held before this call.
			if (monster.is_leader) {
				// 리더
				// 기존 몹셋팅하는 함수 대신(서버기반정보)
				this.SetLeaderDataMonsterForServer(monster, lbi.MobBattleBase);
				// m_arryEnemys에 1번에 리더가 들어가니, lbi가 관리하던 몹정보를 이제 m_arryEnemys의 1번에 리더가 들어갈 수 있게 옯겨준다.
				m_arryEnemys[1] = lbi.MobBattleBase;
				// 기본 Ai애니 플레이
				string ani = string.Empty;
				// Character-type objects play "battle_idle_01" and all others play "idle_01".
				if (m_arryEnemys[1].IsAniObjTypeChar()) {
					ani = "battle_idle_01";
				}
				else {
					ani = "idle_01";
				}
				m_arryEnemys[1]._Bone.Play(ani);
				m_arryEnemys[1]._Bone.transform.localPosition = new Vector3(0,0,0);// 위로 캐릭터의 중심위치 변화..?
				break;
			}
		}
		// idx starts at 2 because slot 1 belongs to the leader. These slots are cleared
		// beforehand, so no entry from an earlier wave is added to the lists.
		for (int i = 2; i <= 4; i++) {
			m_arryEnemys[i] = null;
		}
		// idx counts up from 2 for each non-leader in list order. A leader plus three others
		// therefore fills slots 2, 3 and 4.
		int idx = 2;
		// 리더가 아닌놈들부터 만들어본다!
		for (int i = 0; i < res.monster.Count; i++) {
			dralelor.Monster monster = res.monster[i];
			if (!monster.is_leader) {
				// 리더가 아니라면
				m_arryEnemys[idx] = this.CreateMonsterForServer(idx, monster);
				// Non-leaders are created disabled. Only the reused leader object is visible when
				// the list is built.
				m_arryEnemys[idx].EnableObject(false);
				idx++;
			}
		}

		// arryEnemys배틀베이스배열을 enemyList,  liveList에 담고, 몬스터 숫자 세기
		for (int i = 1; i <= 4; i++) {
			if (m_arryEnemys[i] != null) {
				m_EnemyList.Add(m_arryEnemys[i]);
				m_EnemyLiveList.Add(m_arryEnemys[i]);
				EnemyLiveCount++;
			}
		}

		EnemyNewAutoSkillMgr.NewInitSkillPriority(false);

        // Each roll type gets its own server start position, so critical, evade, double attack and
        // added skill results follow the server's sequence from that point.
        P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, res.cirtical_start_pos);
        P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, res.evade_start_pos);
        P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, res.double_start_pos);
        P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, res.added_skill_start_pos);

        Debug.Log("cirtical_start_pos by server : " + res.cirtical_start_pos);
        Debug.Log("evade_start_pos by server : " + res.evade_start_pos);
        Debug.Log("double_start_pos by server : " + res.double_start_pos);
        Debug.Log("skill_learn_pos by server : " + res.added_skill_start_pos);
        
        Instance.UpdateFormationPoint(false);
        // InvokeSetStart runs last, after the lists, skill priority, cursors and formation are all
        // set.
        Instance.InvokeSetStart(); //2016-04-05 지옥퍼즐 음성끊김이슈
	}

	/// <summary>
	/// Same steps as the event dungeon overload for the regular dungeon response: leader from the
	/// block in slot 1, fresh hidden monsters in slots 2..4, then the lists, skill priority, server
	/// cursors, formation and start.
	/// </summary>
	public void CreateMonsterList(ClientResDungeonBattleStart res)
    {
		if (P3GlobalDatas.bPuzzleMonsterReUse)
		{
			switch (P3GlobalDatas.BattleSceneType)
			{
				case BattleSceneDefine.cSceneType.eDungeon:
				case BattleSceneDefine.cSceneType.EventRandomGiantBoss:
				case BattleSceneDefine.cSceneType.EventSummonGiantBoss:
				case BattleSceneDefine.cSceneType.EventNpcBuy:
				case BattleSceneDefine.cSceneType.EventNpcPresent:
					StartCoroutine("HidePuzzle");
					break;
			}
		}

		Instance.m_EnemyList.Clear();
		Instance.m_EnemyLiveList.Clear();
		EnemyLiveCount = 0;

		// 몬스터 리더용 블럭
		BlockInterface lbi = P3GlobalBattleDatas._puzzlelogic.GetBlock(res.monster_block_no);
		if (P3GlobalDatas.bPuzzleMonsterReUse)
		{
			P3GlobalBattleDatas._puzzlelogic.BlockMonsterToMemoryPool(lbi.MobBattleBase);
		}

		for (int i = 0; i < res.monster.Count; i++)
		{
			dralelor.Monster monster = res.monster[i];
			if (monster.is_leader)
			{
				SetLeaderDataMonsterForServer(monster, lbi.MobBattleBase);
				m_arryEnemys[1] = lbi.MobBattleBase;
				string Anim = string.Empty;
				if (m_arryEnemys[1].IsAniObjTypeChar())
				{
					Anim = "battle_idle_01";
				}
				else {
					Anim = "idle_01";
				}

				m_arryEnemys[1]._Bone.Play(Anim);
				m_arryEnemys[1]._Bone.transform.localPosition = new Vector3(0, 0, 0);
			    // 위로 캐릭터의 중심위치 변화..?
				break;
			}
		}
		// Slot 1 is left out of this clearing so the leader set above survives. Slots 2..4 are
		// nulled before being refilled.
		for (int i = 2; i <= 4; i++)
		{
			m_arryEnemys[i] = null;
		}
		int idx = 2;
		// 리더가 아닌 놈들로 작업 시작
		for (int i = 0; i < res.monster.Count; i++)
		{
			dralelor.Monster monster = res.monster[i];
			if (!monster.is_leader )
			{
                m_arryEnemys[idx] = CreateMonsterForServer(idx, monster);
                m_arryEnemys[idx].EnableObject(false);
                idx++;
                
			}

		}

		// arryEnemys배틀베이스배열을 enemyList,  liveList에 담고, 몬스터 숫자 세기
		for (int i = 1; i <= 4; i++)
		{
			if (m_arryEnemys[i] != null)
			{
				m_EnemyList.Add(m_arryEnemys[i]);
				m_EnemyLiveList.Add(m_arryEnemys[i]);
				EnemyLiveCount++;
			}
		}

		EnemyNewAutoSkillMgr.NewInitSkillPriority(false);

		P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.critical, res.cirtical_start_pos);
		P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.evade, res.evade_start_pos);
		P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.double_attack, res.double_start_pos);
		P3GlobalDatas.cServerRandomMgr.SetStartCursor(ServerRandomMgr.eCursorType.added_skill, res.added_skill_start_pos);

		Debug.Log("cirtical_start_pos by server : " + res.cirtical_start_pos);
		Debug.Log("evade_start_pos by server : " + res.evade_start_pos);
		Debug.Log("double_start_pos by server : " + res.double_start_pos);
		Debug.Log("skill_learn_pos by server : " + res.added_skill_start_pos);

		Instance.UpdateFormationPoint(false);
		Instance.InvokeSetStart(); //2016-04-05 지옥퍼즐 음성끊김이슈
	}

	/// <summary>
	/// Builds one template shadow and then 14 clones of it, putting 15 inactive shadows into
	/// ShadowObjectsPool. The atlas bundle name is formatted from the floor element type; element
	/// 3, for example, gives "MapObject03M".
	/// </summary>
	public void PreCreateShadowObject()
	{
		GameObject goOriginShadow = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, "BattleShadow", this.gameObject.transform);
		SmoothMoves.Sprite smShadow = goOriginShadow.GetComponent<SmoothMoves.Sprite>();
		string bundleFile = string.Format("MapObject{0:D02}M", (int)P3GlobalDatas.currTowerFloorElementType);
		string smName = "shadow";
		SmoothMoves.TextureAtlas originAtlas = P3BundleMgr.Instance.m_BattleBundle.Load(bundleFile, typeof(SmoothMoves.TextureAtlas)) as SmoothMoves.TextureAtlas;
		// Instantiate makes a copy of the atlas, so SetAtlas and SetTextureName act on the copy
		// and not on the asset loaded from the bundle.
		SmoothMoves.TextureAtlas newAtlas = (SmoothMoves.TextureAtlas)GameObject.Instantiate(originAtlas);
		if (goOriginShadow == null)
		{
			Debug.Log("shadow == null");
		}
		if (newAtlas == null)
		{
			Debug.Log("NewAtlas == null");
		}
		smShadow.SetAtlas(newAtlas);
		smShadow.SetTextureName(smName);
		Util.UpdateShaderForBundle(goOriginShadow);

		goOriginShadow.transform.localPosition = new Vector3(0f, 0f, 1f);
		goOriginShadow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		goOriginShadow.transform.localScale = new Vector3(1f, 1f, 1f);
		goOriginShadow.SetActive(false);
		goOriginShadow.name = "Shadow";

		// The rings are children of the template, so every clone made below carries its own
		// ring_blue and ring_red.
		GameObject ringBlueParticle = Util.AddPrefabsObject("fx_new/ring_blue", goOriginShadow.transform);
		ringBlueParticle.name = "ring_blue";
		GameObject ringRedParticle = Util.AddPrefabsObject("fx_new/ring_red", goOriginShadow.transform);
		ringRedParticle.name = "ring_red";

		ShadowObjectsPool.Enqueue(goOriginShadow);

		for (int i = 0; i <= 13; i++)
		{
			// Instantiate copies the whole hierarchy, but the clone has to be reparented and its
			// local transform reset under the manager.
			GameObject goMonster = GameObject.Instantiate(goOriginShadow) as GameObject;
			goMonster.transform.parent = this.gameObject.transform;
			goMonster.transform.localPosition = new Vector3(0f, 0f, 1f);
			goMonster.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			goMonster.transform.localScale = new Vector3(1f, 1f, 1f);
			goMonster.SetActive(false);
			goMonster.name = "Shadow";

			ShadowObjectsPool.Enqueue(goMonster);
		}
		// The template itself stays in the queue; only the local reference is dropped.
		goOriginShadow = null;
	}

	/// <summary>
	/// Takes the oldest shadow in the queue. Callers give it back through ReturnShadowObjectsPool;
	/// otherwise the pool only shrinks.
	/// </summary>
	public GameObject GetShadowObject()
	{
		return ShadowObjectsPool.Dequeue();
	}

	/// <summary>
	/// The shadow is reparented under the manager and deactivated before it is queued, so a pooled
	/// shadow is never left hanging under a destroyed monster.
	/// </summary>
	public void ReturnShadowObjectsPool(GameObject goShadow)
	{
		goShadow.transform.parent = this.gameObject.transform;
		goShadow.SetActive(false);
		ShadowObjectsPool.Enqueue(goShadow);
	}

	/// <summary>
	/// Attaches a pooled shadow to the monster root at local z 1 with neutral rotation and scale,
	/// and activates it.
	/// </summary>
	public GameObject CreateShadowObject(GameObject root)
	{
		GameObject goShadow = GetShadowObject();
		goShadow.transform.parent = root.transform;
		goShadow.transform.localPosition = new Vector3(0f, 0f, 1f);
		goShadow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		goShadow.transform.localScale = new Vector3(1f, 1f, 1f);
		goShadow.SetActive(true);
		return goShadow;
	}

	/// <summary>
	/// Shares the shadow and boss-scale steps with CreateMonsterForServer, but always uses table
	/// data from the code and level, and moves the root to EnemyPosForGiant for its slot.
	/// </summary>
	private NewBattleBase CreateMonsterForServerForGiantDummy(int count, dralelor.Monster _monster)
	{
		GameObject goMonster = CreateMonsterObject(count, _monster.code);
		NewBattleBase newMonster = null;

		newMonster = CreateMonsterDatas(count, _monster.code, _monster.level, goMonster);
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
		{
			goMonster.transform.localScale = Vector3.one;
			newMonster._Bone.transform.localScale = newMonster.BattleScale;
		}

		newMonster.goShadow = CreateShadowObject(goMonster);

		BattleMonster battleMonster = (BattleMonster)newMonster;
		if (battleMonster)
		{
			// 적 위치 지정
			goMonster.transform.localPosition = EnemyPosForGiant[count];
		}

		return newMonster;

	}

	/// <summary>
	/// When online, stats come from the server monster record. Otherwise they come from the table,
	/// by code and level, with the slot as count.
	/// </summary>
	private NewBattleBase CreateMonsterForServer(int count, dralelor.Monster _monster)
    {
		// 몹 객체(프리팹, 랜더러등)를 생성
		GameObject goMonster = CreateMonsterObject(count, _monster.code); 
		// 몹 배틀베이스를 생성
		NewBattleBase newMonster = null;

        if (BattleNetWork.Instance.IsConnectOnline())
        {
			newMonster = CreateMonsterDatas_ForServer(_monster, goMonster);
		}
        else
        {
			newMonster = CreateMonsterDatas(count, _monster.code, _monster.level, goMonster);
		}

		// In boss scenes the root scale is reset to one, and the monster's BattleScale goes onto
		// the bone transform instead.
		if (P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eSuperBoss || P3GlobalDatas.BattleSceneType == BattleSceneDefine.cSceneType.eGiantBoss)
		{
			goMonster.transform.localScale = Vector3.one;
			newMonster._Bone.transform.localScale = newMonster.BattleScale;
		}

		newMonster.goShadow = CreateShadowObject(goMonster);

		return newMonster;
	}
    /// <summary>
    /// Creates a root named after the slot and placed at EnemyPos for that slot, then adds an
    /// Animator prefab child and a pooled monster prefab. In the floor 1 puzzle tutorial, monster
    /// code 3 is swapped for code 1. The root is finally renamed to the prefab name with "(Clone)"
    /// removed.
    /// </summary>
    public GameObject CreateMonsterObject(int slotindex, int monsterindex)
    {
        //** 몹 객체를 만드는 함수
        GameObject goMonsterRoot = new GameObject(slotindex.ToString());
        {
            goMonsterRoot.transform.parent = EnemyRoot.transform;
            goMonsterRoot.transform.localPosition = EnemyPos[slotindex];
            goMonsterRoot.transform.localScale = Vector3.one;
        }
        GameObject goMonster = Util.AddPrefabsObject("Animations/Animator", goMonsterRoot.transform);
        if (PuzzleTutorialMgr.Instance.IsPuzzleTutorial() && P3GlobalDatas.currTowerFloor == 1 && monsterindex == 3) { 
            monsterindex = 1;
        }
        GameObject goCube = CreateMonsterPrefabs(goMonster, monsterindex);

        // This fallback runs when no prefab object was returned for the monster code.
        if (goCube == null)
        {
            // The fallback prefab for code 0 is parented to the root itself rather than to the
            // Animator child.
            goCube = CreateMonsterPrefabs(goMonsterRoot, 0);
        }
        goCube.transform.localScale = Vector3.one;
        goMonsterRoot.name = goCube.name.Replace("(Clone)", string.Empty);

        // The prefab is turned 180 degrees about the y axis.
        goCube.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        goCube.SetActive(true);

        return goMonsterRoot;
    }
    /// <summary>
    /// Slot and order come from the server sn: an sn above 100 has 100 taken off, so sn 102 gives
    /// slot 2 and order arrayOrderValues[2]. A positive hero_index marks the object as
    /// character-type. The skill animation names are built so their sounds can be preloaded.
    /// </summary>
    public NewBattleBase CreateMonsterDatas_ForServer(dralelor.Monster _monster, GameObject goMob)
    {
        // 몹 베이스 객체를 만듭니다.
        BattleMonster battleMonster = goMob.AddComponent<BattleMonster>();
        NewBattleBase battleBase = battleMonster;
        // This relies on CreateMonsterObject having added the "Animations/Animator" prefab under
        // this root, which Unity names "Animator(Clone)".
        battleBase._Animator = goMob.transform.Find("Animator(Clone)").GetComponent<Animator>();

        battleBase.InitSpeech();
        battleBase.UserType = eUserType.Enemy;
        battleBase.PlayerType = ePlayerType.Monster;
        // 만들어진 객체에게, 객체 데이터를 저장합니다.
        battleMonster.InitMonsterDataForServer(_monster, goMob);

        // The cast reads _P3Base, which InitMonsterDataForServer has to set first, so these two
        // steps keep this order.
        P3Monster monster = (P3Monster)battleBase._P3Base;

        if (_monster.sn > 100) {
            battleBase.iBattleSlotIndex = _monster.sn-100;
            battleBase.iBattleOrderIndex = arrayOrderValues[battleBase.iBattleSlotIndex];
        }
        else {
            battleBase.iBattleSlotIndex = _monster.sn;
            battleBase.iBattleOrderIndex = arrayOrderValues[_monster.sn];
        }
        


        if ((int)monster.hero_index > 0)
        {
            battleBase.AniObjType = eAniObjType.Character;
        }
        else {
            battleBase.AniObjType = eAniObjType.Monster; 
        }

        // Animation Component (BoneAnimation)를 저장해 둡니다.
        battleBase._Bone = goMob.GetComponentInChildren<SmoothMoves.BoneAnimation>();

        battleMonster.InitMonster();

        // 스킬 애니메이션 사운드 미리 등록하기
        string ani = string.Empty;
        string ani2 = string.Empty;
        // A skill animation id of 5 gives "skill_05". An id of 0 or below falls back to
        // "skill_02", and the same rule applies to the second skill.
        if (monster.tiMonster.default_skill_ani > 0)
        {
            ani = string.Format("skill_{0:D02}", monster.tiMonster.default_skill_ani);
        }
        else {
            ani = string.Format("skill_02");
        }

        if (monster.tiMonster.default_skill2_ani > 0)
        {
            ani2 = string.Format("skill_{0:D02}", monster.tiMonster.default_skill2_ani);
        }
        else {
            ani2 = string.Format("skill_02");
        }
        AnimTriggerMgr.Instance.MakePreLoadSound(battleBase.name, ani, ani2);

        return battleBase;
    }
    /// <summary>
    /// Table-based counterpart of CreateMonsterDatas_ForServer. Here the monster's iSN, slot and
    /// order index all come from count, so a monster built for slot 3 gets iSN 3 and order
    /// arrayOrderValues[3].
    /// </summary>
    public NewBattleBase CreateMonsterDatas(int count, int index, int level, GameObject goMob) {
		// 몹 베이스 객체를 만듭니다.
		BattleMonster battleMonster = goMob.AddComponent<BattleMonster>();
		NewBattleBase battleBase = battleMonster;
		battleBase._Animator = goMob.transform.Find("Animator(Clone)").GetComponent<Animator>();

		battleBase.InitSpeech();
		battleBase.UserType = eUserType.Enemy;
		battleBase.PlayerType = ePlayerType.Monster;
		// 만들어진 객체에게, 객체 데이터를 저장합니다.
        battleMonster.InitMonsterData(index, level, goMob);

		P3Monster monster = (P3Monster)battleBase._P3Base;
		monster.iSN = count;
		battleBase.iBattleSlotIndex = count;
		battleBase.iBattleOrderIndex = arrayOrderValues[count];
		if ((int)monster.hero_index > 0) {
			battleBase.AniObjType = eAniObjType.Character;
		}
		else {
			battleBase.AniObjType = eAniObjType.Monster;
		}

		// Animation Component (BoneAnimation)를 저장해 둡니다.
		battleBase._Bone = goMob.GetComponentInChildren<SmoothMoves.BoneAnimation>();


		battleMonster.InitMonster();

		return battleBase;
	}


	/// <summary>
	/// Unlike the server paths, this adds the monster to m_EnemyList and m_EnemyLiveList and raises
	/// EnemyLiveCount itself. A caller should therefore not add it again.
	/// </summary>
	public NewBattleBase CreateMonster(int count, int index, int level) {
		// 몹 객체(프리팹, 랜더러등)를 생성
		GameObject goMonster = CreateMonsterObject(count, index); 
		// 몹 배틀베이스를 생성
		NewBattleBase newMonster = CreateMonsterDatas(count, index, level, goMonster);
		newMonster.goShadow = CreateShadowObject(goMonster);
		m_EnemyList.Add(newMonster);
		m_EnemyLiveList.Add(newMonster);
		EnemyLiveCount++;
		return newMonster;
	}


	/// <summary>
	/// The pooled prefab for the monster code is parented under owner. CreateMonsterObject handles
	/// a null result by retrying with code 0.
	/// </summary>
	public GameObject CreateMonsterPrefabs(GameObject owner, int iMonsterType) {
		return MemoryPool.instance.AddMonsterObject(iMonsterType, owner.transform);
	}

	/// <summary>
	/// Returns true only when clicks are allowed and neither the puzzle view nor the stage view is
	/// running.
	/// </summary>
	public bool IsNoAction()
	{
		
		//2016-04-08 지옥-정령 음성출력타이밍 이슈
		// 클릭이 가능하고, 스토리퍼즐이 끝난 상태라면
		if (IsClickAbleState() && (P3GlobalBattleDatas._puzzleview.IsRunning() == false) && (P3GlobalBattleDatas._stageview.IsRunning() == false))
		{
			return true;
		}
		return false;
	}


    /// <summary>
    /// Starts at index 1, so m_CharsList[0] is not handed back here. Before a character is handed
    /// back, an assist hero matching currAssist's iHeroSN gets its backup SN restored. The first
    /// live assist is then handed back separately.
    /// </summary>
    public void ReturnCharacterAniObjectForBattleEnd()
    {
        for(int i = 1; i < m_CharsList.Count; i++)
        {
            P3Character p3_char = (P3Character)(m_CharsList[i]._P3Base);
            if (m_CharsList[i]._Bone != null)
            {


                if (m_AssistLiveList.Count > 0 && m_AssistLiveList[0] != null && P3GlobalDatas.currAssist.iHeroSN == p3_char.iSN)
                {
                    p3_char.iSN = P3GlobalDatas.currAssist.iBackupSN;
                }
                
                m_CharsList[i].EnableMeshRenderer(true);
                m_CharsList[i].SetColor(true);
                P3AniObjectMgr.Instance.SetAniObject(p3_char, m_CharsList[i]._Bone.gameObject);
            }
        }

        if (m_AssistLiveList.Count > 0 && m_AssistLiveList[0] != null)
        {
            P3Character p3_char = (P3Character)(m_AssistLiveList[0]._P3Base);
            if (m_AssistLiveList[0]._Bone != null)
            {

                m_AssistLiveList[0].EnableMeshRenderer(true);
                m_AssistLiveList[0].SetColor(true);
                P3AniObjectMgr.Instance.SetAniObject(p3_char, m_AssistLiveList[0]._Bone.gameObject);
            }
        }
    }

    /// <summary>
    /// Characters already held by P3AniObjectMgr under their SN are skipped, so calling this twice
    /// does not register a bone object twice.
    /// </summary>
    public void ReturnCharacterAniObject()
	{
		for (int i = 0; i < m_CharsList.Count; i++)
		{
			P3Character p3_char = (P3Character)(m_CharsList[i]._P3Base);
			if (m_CharsList[i]._Bone != null && !P3AniObjectMgr.Instance.ContainBySN(p3_char))
			{
				m_CharsList[i].EnableMeshRenderer(true);
				
				m_CharsList[i].SetColor(true);
				P3AniObjectMgr.Instance.SetAniObject(p3_char, m_CharsList[i]._Bone.gameObject);
			}
		}
	}
	/// <summary>
	/// Enemy bones are hidden (mesh off, color reset) before being handed back. The branch only
	/// picks whether _P3Base is read as P3Character or P3Monster.
	/// </summary>
	public void ReturnEnemyCharacterAniObject()
	{
		for (int i = 0; i < m_EnemyList.Count; i++)
		{
			
			if (m_EnemyList[i].IsTypeCharacter())
			{
				P3Character p3_char = (P3Character)(m_EnemyList[i]._P3Base);
				if (m_EnemyList[i]._Bone != null && !P3AniObjectMgr.Instance.ContainBySN(p3_char))
				{
                    m_EnemyList[i].EnableMeshRenderer(false);
					m_EnemyList[i].SetColor(false);
					P3AniObjectMgr.Instance.SetAniObject(p3_char, m_EnemyList[i]._Bone.gameObject);
				}
			}
			else {
				P3Monster p3_char = (P3Monster)(m_EnemyList[i]._P3Base);
				if (m_EnemyList[i]._Bone != null && !P3AniObjectMgr.Instance.ContainBySN(p3_char))
				{
					m_EnemyList[i].EnableMeshRenderer(false);
					m_EnemyList[i].SetColor(false);
					P3AniObjectMgr.Instance.SetAniObject(p3_char, m_EnemyList[i]._Bone.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Same hand-back as ReturnEnemyCharacterAniObject, but each object is then removed again.
	/// Characters are removed by job index and SN, and monsters by monster type and SN.
	/// </summary>
	public void ReturnPvPEnemyCharacterAniObject()
	{
		for (int i = 0; i < m_EnemyList.Count; i++)
		{

			if (m_EnemyList[i].IsTypeCharacter())
			{
				P3Character p3_char = (P3Character)(m_EnemyList[i]._P3Base);
				if (m_EnemyList[i]._Bone != null && !P3AniObjectMgr.Instance.ContainBySN(p3_char))
				{
					m_EnemyList[i].EnableMeshRenderer(false);
					m_EnemyList[i].SetColor(false);
					P3AniObjectMgr.Instance.SetAniObject(p3_char, m_EnemyList[i]._Bone.gameObject);
					P3AniObjectMgr.Instance.RemoveAniObject(eAniObjectType.Player, p3_char.iJobIndex, p3_char.iSN, true);
				}
			}
			else {
				P3Monster p3_char = (P3Monster)(m_EnemyList[i]._P3Base);
				if (m_EnemyList[i]._Bone != null && !P3AniObjectMgr.Instance.ContainBySN(p3_char))
				{
					m_EnemyList[i].EnableMeshRenderer(false);
					m_EnemyList[i].SetColor(false);
					P3AniObjectMgr.Instance.SetAniObject(p3_char, m_EnemyList[i]._Bone.gameObject);
					P3AniObjectMgr.Instance.RemoveAniObject(eAniObjectType.Monster, (int)p3_char.monster_type, p3_char.iSN, true);
				}
			}
		}
	}

	/// <summary>
	/// Reads the first hero of the pvp party, so listMyHeros must hold at least one entry;
	/// listVSHeros below has the same need.
	/// </summary>
	public int GetPartyLeaderJobIndex()
	{
		return P3GameMgr.Instance.pvpMgr.listMyHeros[0].job_index;
	}
	public int GetEnemyPartyLeaderJobIndex()
	{
		return P3GameMgr.Instance.pvpMgr.listVSHeros[0].job_index;
	}


}
