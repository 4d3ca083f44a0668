/*
 * Shows the end-of-dungeon result screen and commits its outcome. Start awards job experience and
 * runs JobLevelUp, which resets GameMain.m_arrDispMessage and queues level and unlock messages.
 * Start then fills the text fields, decides the rank and updates the dungeon's ClearData record.
 * Update keeps the first menu hidden. ResultEnd resets the player and friends, restores the menus,
 * records collections and progress (appending to the same message queue), clears the dungeon
 * menu's buttons and saves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultDisp : MonoBehaviour {
	Text m_DungeonName;
	Text m_FloorValue;
	Text m_TurnValue;
	Text m_ExpValue;
	Text m_StrValue;
	Text m_VitValue;
	Text m_DexValue;
	Text m_AgiValue;
	Text m_IntValue;
	Text m_LucValue;
	Text m_MndValue;
	Text m_InItemValue;
	Text m_OutItemValue;
	Text m_GoldValue;
	Text m_SumValue;
	Text m_AfterLank;
	Text m_BeforeLank;
	Text m_LankComment;
	int m_Lank;

	// Use this for initialization
	void Start () {
		GameMain.ChangeBgm("jingle05");
		m_DungeonName = GameObject.Find("ResultDungeonName").GetComponent<Text>();
		m_FloorValue = GameObject.Find("RstFloorValue").GetComponent<Text>();
		m_TurnValue = GameObject.Find("RstTurnValue").GetComponent<Text>();
		m_ExpValue = GameObject.Find("RstExpValue").GetComponent<Text>();
		m_StrValue = GameObject.Find("RstStrValue").GetComponent<Text>();
		m_VitValue = GameObject.Find("RstVitValue").GetComponent<Text>();
		m_DexValue = GameObject.Find("RstDexValue").GetComponent<Text>();
		m_AgiValue = GameObject.Find("RstAgiValue").GetComponent<Text>();
		m_IntValue = GameObject.Find("RstIntValue").GetComponent<Text>();
		m_LucValue = GameObject.Find("RstLucValue").GetComponent<Text>();
		m_MndValue = GameObject.Find("RstMndValue").GetComponent<Text>();
		m_InItemValue = GameObject.Find("InItemGold").GetComponent<Text>();
		m_OutItemValue = GameObject.Find("OutItemGold").GetComponent<Text>();
		m_GoldValue = GameObject.Find("GetGold").GetComponent<Text>();
		m_SumValue = GameObject.Find("SumGold").GetComponent<Text>();
		m_AfterLank = GameObject.Find("afterLank").GetComponent<Text>();
		m_BeforeLank = GameObject.Find("beforeLank").GetComponent<Text>();
		m_LankComment = GameObject.Find("lankComment").GetComponent<Text>();

		//ダンジョン攻略後の経験値取得
		int wGetJobExp = Mathf.CeilToInt(GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_lExp * 
		                                 (1f + GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nGetJobExpRate / 100f));
		// Job experience is the run's experience raised by m_nGetJobExpRate percent and rounded
		// up: 33 exp at rate 10 gives 36.3, so 37.
		GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_lExp += wGetJobExp;
		JobLevelUp();

		// Every bag item is re-checked before AdventureData.CalcBagGold is read below.
		for (int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; i++) {
			ItemData.ItemCheck((ItemData)GameMain.m_PlayerData.m_BagItemArray[i]);
		}

		m_DungeonName.text = GameMain.m_AdvInf.m_NowDungeonData.m_strDungeonName;

		// The shown floor is one below m_nNowFloor, the same value the rank test uses.
		int wNowFlr = GameMain.m_AdvInf.m_nNowFloor - 1;
		int wMaxFlr = int.Parse(GameMain.m_AdvInf.m_NowDungeonData.m_strFloor);

		// Dungeon 19 adds 50 per loop to both floors: floor 10 of 50 on loop 2 shows 110/150.
		if(GameMain.m_AdvInf.m_nDungeonId == 19){
			wNowFlr += GameMain.m_AdvInf.m_DungeonLoopCnt * 50;
			wMaxFlr += GameMain.m_AdvInf.m_DungeonLoopCnt * 50;
		}
		m_FloorValue.text = wNowFlr.ToString() + "/" + wMaxFlr.ToString();
		m_TurnValue.text = GameMain.m_AdvInf.m_lNowTurn.ToString();
		m_ExpValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_lExp.ToString();
		m_StrValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nStr.ToString();
		m_VitValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nVit.ToString();
		m_DexValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nDex.ToString();
		m_AgiValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nAgi.ToString();
		m_IntValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nInt.ToString();
		m_LucValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nLuc.ToString();
		m_MndValue.text = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMnd.ToString();
		m_InItemValue.text = GameMain.m_AdvInf.m_lInItemGold.ToString();
		long wOut = AdventureData.CalcBagGold();
		m_OutItemValue.text = wOut.ToString();
		m_GoldValue.text = GameMain.m_AdvInf.m_GetGold.ToString();
		// Net result is carried-out value plus gold found minus value brought in: 300 + 100 - 500
		// = -100.
		long wSum = wOut + GameMain.m_AdvInf.m_GetGold - GameMain.m_AdvInf.m_lInItemGold;
		m_SumValue.text = wSum.ToString();

		// Compared as text with m_strFloor; any floor short of it ranks as failed.
		if((GameMain.m_AdvInf.m_nNowFloor - 1).ToString() != GameMain.m_AdvInf.m_NowDungeonData.m_strFloor){
			m_Lank = ClearData.C_LANK_FAILED;
		}else{
			// Reaching the S score with carried-out value alone gives S even if the net sum is
			// negative; otherwise the sign of the sum chooses loss or profit.
			if(GameMain.m_AdvInf.m_NowDungeonData.m_nSLankScore <= wOut){
				m_Lank = ClearData.C_LANK_S;
			}else if(wSum < 0){
				m_Lank = ClearData.C_LANK_LOSS;
			}else{
				m_Lank = ClearData.C_LANK_PROFIT;
			}
		}
		
		m_AfterLank.text = ClearData.GetClearString_Big(m_Lank);
		m_BeforeLank.text = ClearData.GetClearString_Big(m_Lank);
		m_LankComment.text = ClearData.GetClearComment(m_Lank);
		m_BeforeLank.color = ClearData.GetClearColor(m_Lank);
		ClearData wClear;
		wClear = ClearData.GetFromMaster(GameMain.m_AdvInf.m_nDungeonId);
		// Only a strictly higher net sum replaces the record, and level and turn are stored with
		// it. The rank is kept separately as the larger constant.
		if(wClear.nClearGold < wSum){
			wClear.nClearGold = wSum;
			wClear.nClearLevel = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nLevel;
			wClear.nClearTurn = GameMain.m_AdvInf.m_lNowTurn;
		}
		if(wClear.nClearLank < m_Lank){
			wClear.nClearLank = m_Lank;
		}
		GameMain.m_MenuArray[0].SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameMain.m_MenuArray[0].activeSelf){
			GameMain.m_MenuArray[0].SetActive(false);
		}
	}

	public void ResultEnd(){
		GameMain.m_PlayerData.m_PlayerUnit.PlayerStatusInit();
		for(int i = 0; i < GameMain.m_PlayerData.m_FriendArray.Count; i++){
			((FriendData)GameMain.m_PlayerData.m_FriendArray[i]).m_FriendUnit.m_clsRealStatus.m_arrBuffer = new ArrayList();
		}
		Destroy(gameObject);
		GameMain.m_MenuArray[0].SetActive(true);
		GameMain.m_UnderPanel.SetActive(true);
		UnderButton wButton = GameMain.m_UnderButton[0].GetComponent<UnderButton>();
		wButton.ButtonSelect(true);
		GameMain.m_MessageLogArray.Clear();
		for (int i = 0; i < GameMain.m_MenuArray.Length; i++) {
			GameMain.m_UnderButton[i].SetActive(true);
		}

		int wMaxFloor;
		// A non-numeric m_strFloor skips every collection and progress update.
		if(int.TryParse(GameMain.m_AdvInf.m_NowDungeonData.m_strFloor, out wMaxFloor)){
			if(GameMain.m_AdvInf.m_nNowFloor > wMaxFloor){
				LegendData.SetCollection(LegendData.C_TYPE_DUNGEON, GameMain.m_AdvInf.m_nDungeonId);
				if(GameMain.m_AdvInf.m_nDungeonId == 17){
					LegendData.SetCollection(LegendData.C_TYPE_UNMMEI, GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobNo);
				}
				if(GameMain.m_AdvInf.m_nDungeonId == 19 && GameMain.m_AdvInf.m_DungeonLoopCnt > 0){
					LegendData.SetCollection(LegendData.C_TYPE_EXTRA, 0);
				}
				
				// Progress advances only when this dungeon sits at the player's current progress,
				// so replaying an earlier dungeon does not advance it. Dungeons at the new
				// progress value are then listed.
				if(GameMain.m_AdvInf.m_NowDungeonData.m_Progress == GameMain.m_PlayerData.m_Progress){
					GameMain.m_PlayerData.m_Progress++;
					System.Text.StringBuilder wStr = new System.Text.StringBuilder();
					wStr.AppendLine("以下の新しいダンジョンが攻略可能になりました。" + System.Environment.NewLine);
					for(int i = 0; i < GameMain.m_DungeonMaster.Count; i++){
						if(((DungeonData)GameMain.m_DungeonMaster[i]).m_Progress == GameMain.m_PlayerData.m_Progress){
							wStr.AppendLine("  ・" + ((DungeonData)GameMain.m_DungeonMaster[i]).m_strDungeonName);
						}
					}
					// The header line has no bullet, so the message is queued only when at least
					// one dungeon was listed.
					if(wStr.ToString().Contains("・")){
						GameMain.m_arrDispMessage.Add(new MessageData(4, "新ダンジョン開放", wStr.ToString()));
					}
				}
			}
		}

		MenuDungeon wMenuDungeon = GameMain.m_MenuArray[0].GetComponent<MenuDungeon>();
		wMenuDungeon.m_CreateButtonFlg = true;
		for (int i = 0; i < wMenuDungeon.arrButon.Count; i++) {
			Destroy((GameObject)wMenuDungeon.arrButon[i]);
		}
		wMenuDungeon.arrButon = null;

		MenuItemDisp wMenuItemDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		SaveClass.DataSave();
		SaveClass.TempDelete();
		SaveClass.ClearSave();
		GameMain.ChangeBgm("town22");
	}

	/// <summary>
	/// Each m_JobExpTable entry from the current level onward is a threshold, and each one met adds
	/// a level. Level 1 with table {0,100,250,400} and 260 exp passes 100 and 250 but fails 400, so
	/// the level becomes 3.
	/// </summary>
	public void JobLevelUp(){
		Job wJobData = GameMain.m_PlayerData.m_PlayerUnit.m_clsJob;
		int nBeforeLevel = wJobData.m_nJobLevel;
		for(int i = wJobData.m_nJobLevel; i < GameMain.m_JobExpTable[wJobData.m_nJobNo].Length; i++){
			if(wJobData.m_lExp >= GameMain.m_JobExpTable[wJobData.m_nJobNo][i]){
				wJobData.m_nJobLevel++;
			}else{
				break;
			}
		}
		
		// Replaces the queue on every call, dropping anything queued earlier.
		GameMain.m_arrDispMessage = new ArrayList();
		if(nBeforeLevel != wJobData.m_nJobLevel){
			//レベルアップメッセージ
			System.Text.StringBuilder wStr = new System.Text.StringBuilder();
			wStr.AppendLine("職業レベルが上がりました");
			wStr.AppendLine("レベル： " + nBeforeLevel + " → " + wJobData.m_nJobLevel);
			wStr.AppendLine(string.Empty);
			wStr.AppendLine("以下のスキルが使用可能になりました" + System.Environment.NewLine);
			// Lists skills indexed from the old level up to the new level minus one; a null entry
			// ends the list early.
			for(int j = nBeforeLevel; j < wJobData.m_nJobLevel; j++){
				if(wJobData.m_clsSkill[j] == null){
					break;
				}
				wStr.AppendLine("  ・" + wJobData.m_clsSkill[j].m_strName);
			}
			GameMain.m_arrDispMessage.Add(new MessageData(0, "職業レベルアップ", wStr.ToString()));

			MenuCharacter wMenuCharacter = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
				
			// Skill buttons are rebuilt only if they have already been created.
			if(wMenuCharacter.m_CreateSkillButton){
				wMenuCharacter.SkillDispInit();
			}

			//最大レベルになったときのメッセージ
			if(wJobData.m_nJobLevel == wJobData.m_nMaxLevel + 1){
                // Max level means m_nJobLevel equals m_nMaxLevel + 1; the prerequisite test below
                // uses the same rule.
                LegendData.SetCollection(LegendData.C_TYPE_JOB, wJobData.m_nJobId);
				wStr = new System.Text.StringBuilder();
				wStr.AppendLine("職業レベルが最大になったため、以下のスキルが全ての職業で使用可能になりました。" + System.Environment.NewLine);
				for(int j = 0; j < wJobData.m_clsSkill.Length; j++){
					if(wJobData.m_clsSkill[j] == null){
						break;
					}
					// m_SkillUse is indexed by each skill's m_nSkillIdSkill.
					GameMain.m_PlayerData.m_SkillUse[wJobData.m_clsSkill[j].m_nSkillIdSkill] = true;
					wStr.AppendLine("  ・" + wJobData.m_clsSkill[j].m_strName);
				}
				GameMain.m_arrDispMessage.Add(new MessageData(1, "職業レベル最大", wStr.ToString()));
				wStr = new System.Text.StringBuilder();
				Job wCheckData, wBefJob;
				bool bSelectFlg = false;
				
				// Jobs already at flag 2 are skipped. Any other job becomes 2 only if every
				// prerequisite is at max level. A -1 prerequisite blocks it, and an empty
				// prerequisite list unlocks it at once. A job at 0 whose first prerequisite has
				// flag 2 moves to 1 even if the rest are unmet.
				for(int i = 0; i < GameMain.m_PlayerData.m_JobInfo.Count; i++){
					wCheckData = (Job)GameMain.m_PlayerData.m_JobInfo[i];
					if(wCheckData.m_nSelectFlg == 2){
						continue;
					}
					
					bSelectFlg = true;
					for(int j = 0; j < wCheckData.m_arrBefJob.Count; j++){
						if((int)wCheckData.m_arrBefJob[j] == -1){
							bSelectFlg = false;
							break;
						}
						wBefJob = (Job)GameMain.m_PlayerData.m_JobInfo[(int)wCheckData.m_arrBefJob[j]];
						if(j == 0 && wBefJob.m_nSelectFlg == 2 && wCheckData.m_nSelectFlg == 0){
							wCheckData.m_nSelectFlg = 1;
						}
						if(wBefJob.m_nJobLevel != wBefJob.m_nMaxLevel + 1){
							bSelectFlg = false;
							break;
						}
					}
					if(bSelectFlg){
						wCheckData.m_nSelectFlg = 2;
						wStr.AppendLine("  ・" + wCheckData.m_strName);;
					}
				}

				// Job buttons are destroyed and m_CreateJobButton is cleared only when some job
				// was unlocked.
				if(wStr.ToString() != string.Empty){
					string wCommStr = "使用条件を満たしたため、以下の職業が使用可能になりました。" + System.Environment.NewLine;
					GameMain.m_arrDispMessage.Add(new MessageData(2, "職業開放", wCommStr + System.Environment.NewLine + wStr.ToString()));

					wMenuCharacter.m_CreateJobButton = false;
					if(wMenuCharacter.m_JobButtonArray != null){
						for(int i = 0; i < wMenuCharacter.m_JobButtonArray.Count; i++){
							Destroy((GameObject)wMenuCharacter.m_JobButtonArray[i]);
						}
						
					}
				}
			}
		}
	}	
}
