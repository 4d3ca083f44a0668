using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;

//--------------------------------------------------
//gamemainシーンの管理クラス
//ゲーム全体で共有する情報を持ち、町のメニューとダンジョンの画面を切り替える
//--------------------------------------------------
public class GameMain : MonoBehaviour
{
	//メニューの種類（m_MenuArrayの添字）
	public enum MenuMode { MNDUNGEONMODE = 0, MNCHARACTERMODE, MNITEMMODE, MNCOLLECTIONMODE, MNOTHERMODE }
	public enum MENU_LIST { MENU_DUNGEON = 0, MENU_CHARACTER, MENU_ITEM, MENU_COLLECTION, MENU_OTHER }

	//ItemSelectDispの種類
	//0:分解 1:調合 2:料理 3:魔導書(複製) 4:錬金(特性付与) 5:持ち物満杯時の入れ替え 6:世界の広場(仲間選択)
	public enum MS_KIND { TYPE_MESSAGE0 = 0, TYPE_MESSAGE1, TYPE_MESSAGE2, TYPE_MESSAGE3, TYPE_MESSAGE4, TYPE_MESSAGE5, TYPE_MESSAGE6 }

	public const int C_LEVEL_MAX = 99;			//プレイヤーの最大レベル
	public const int C_BNK_ITEM_DEFAULT = 100;	//倉庫の初期容量
	public const int C_BNK_ITEM_ADD = 50;		//倉庫拡張1回あたりの増加数
	public const int C_LOG_DISP_NUM = 5;		//ログパネルに表示する行数

	//メニュー名（オブジェクト名の頭）
	static readonly string[] C_MENU_NAME = { "Dungeon", "Character", "Item", "Collection", "Other" };
	//ItemSelectDispのメッセージ名（プレハブ名＝ExtraButtonが消すときの名前）
	static readonly string[] C_SELECT_NAME = { "BreakMessage", "CreateDrugMessage", "CreateFoodMessage", "CreateBookMessage", "AddTypeMessage", "ChangeItemMessage", "SelectPetMessage" };

	//共有データ
	public static System.Random rnd = new System.Random();
	public static PlayerData m_PlayerData;
	public static OptionData m_OptionData;
	public static AdventureData m_AdvInf;
	public static AppCCloud appCCloud;

	//マスタ（LodingDispが読み込む）
	public static ArrayList m_SkillMaster;
	public static ArrayList m_JobMaster;
	public static ArrayList m_ItemMaster;
	public static ArrayList m_MessageMaster;
	public static ArrayList m_ShopMaster;
	public static ArrayList m_EnemyMaster;
	public static ArrayList m_TrapMaster;
	public static ArrayList m_LegendMaster;
	public static ArrayList m_DrugMaster;
	public static ArrayList m_FoodMaster;
	public static ArrayList m_EquipeTypeMaster;
	public static ArrayList m_CardMaster;
	public static ArrayList m_DungeonMaster;
	public static ArrayList[] m_MenuButtonDataArray;	//メニュー毎のボタンデータ(MenuButtonData)
	public static ArrayList m_MapChipArray;
	public static ArrayList m_UnreadyString;			//未識別名
	public static string[] m_ItemSubDivText;			//アイテム小区分名
	public static string[] m_ItemDivText;				//アイテム区分名

	public static ArrayList m_arrDispMessage = new ArrayList();	//表示待ちのメッセージ(MessageData)
	public static ArrayList m_MessageLogArray = new ArrayList();	//ダンジョンのログ

	public static long[] m_ExpTable;		//[レベル] 次のレベルに必要な累計経験値
	public static long[][] m_JobExpTable;	//[職業番号][職業レベル] 次の職業レベルに必要な累計経験値

	//画面の状態
	public static int m_gameMode;			//0:町 1:ダンジョン 2:ダンジョン内でメニューを開いている
	public static int m_dispMode;			//表示中のメニュー
	public static int m_dispSubMode;		//表示中のページ
	public static int m_changeDispMode = -1;	//切り替え先のメニュー(-1:なし)
	public static int m_changeDispSub = -1;		//切り替え先のページ(-1:なし)
	public static int m_BeforeMode;			//切り替え前のメニュー
	public static int m_BeforePage;			//切り替え前のページ
	public static int C_BNK_ITEM_NUM;		//倉庫の容量

	//シーンのオブジェクト
	public static GameObject[] m_MenuArray;		//メニュー
	public static ArrayList[] m_MenuSubArray;	//メニュー毎のページ
	public static ArrayList[] m_MenuButtonArray;	//メニュー毎のボタン
	public static GameObject[] m_UnderButton;	//メニュー切り替えボタン
	public static GameObject m_objMenuBase;
	public static GameObject m_UnderPanel;
	public static GameObject m_ScrollBar;
	public static GameObject m_InformationObject;
	public static GameObject m_MessageObject;	//メッセージ表示中の背景
	public static GameObject m_ItemSelectMessage;
	public static GameObject m_ReturnButton;
	public static GameObject m_MenuBack;
	public static GameObject m_GameDispObject;	//フロアの画面(町ではnull)
	public static GameObject m_GameCanvas;
	public static GameObject m_ControlCanvas;
	public static GameObject m_MapCanvas;
	public static GameObject m_ControlPanel;
	public static GameObject m_MapPanel;
	public static GameObject m_MessageLogPanel;
	public static GameObject m_DSkillPanel;
	public static GameObject m_FootCommand;
	public static GameObject m_FriendPanel;
	public static GameObject m_CardPanel;
	public static GameObject m_ResultPanel;
	public static GameObject m_KakinObject;
	public static AudioSource m_BgmSource;
	public static AudioSource m_SeSource;

	bool m_bMenuStartWait;	//メニューのStartを待つ
	bool m_bInDungeon;		//ダンジョンに入っている

	void Start ()
	{
		//2回目以降の起動ではセーブデータを読み込む
		if (m_PlayerData == null) {
			m_PlayerData = SaveClass.DataLoad();
		}
		//中断データがあればその冒険の続き（プレイヤーはその階の開始時のまま）
		object[] arrTemp = SaveClass.TempLoad();
		// Suspend data replaces the player data just loaded, so the player resumes as stored with
		// the adventure.
		if (arrTemp != null) {
			m_AdvInf = (AdventureData)arrTemp[0];
			m_PlayerData = (PlayerData)arrTemp[1];
		}
		if (m_OptionData == null) {
			m_OptionData = (OptionData)SaveClass.OptionLoad();
		}
		// Needs the masters loaded, and runs after the suspend data so the resumed player is the
		// one filled in.
		PlayerDataInit();
		// Status is reinitialised only on a fresh start; a resumed player keeps the stored status.
		if (arrTemp == null) {
			m_PlayerData.m_PlayerUnit.PlayerStatusInit();
		}
		// Image index padded to three digits, e.g. 7 loads "image/Player/Player_007".
		m_PlayerData.m_PlayerUnit.m_sprImage = Resources.LoadAll<Sprite>("image/Player/Player_" + m_PlayerData.m_PlayerUnit.m_nImageIndex.ToString("000"));
		ExpTableInit();
		BankNumCheck();

		//シーンのオブジェクト
		m_objMenuBase = GameObject.Find("MenuBase");
		m_ScrollBar = m_objMenuBase.transform.Find("MenuScrollbar").gameObject;
		m_InformationObject = m_objMenuBase.transform.Find("InformationPanel").gameObject;
		m_UnderPanel = GameObject.Find("UnderPanel");
		m_MessageObject = GameObject.Find("MessageCanvas").transform.Find("MessagePanel").gameObject;
		m_GameCanvas = GameObject.Find("GameCanvas");
		m_MenuBack = m_GameCanvas.transform.Find("MenuBack").gameObject;
		m_MapCanvas = GameObject.Find("MapCanvas");
		m_ControlCanvas = GameObject.Find("ControlCanvas");
		//地図パネル（町でもUI設定が使う、フロアではGameDispがその階の地図に差し替える）
		m_MapPanel = m_MapCanvas.transform.Find("MapMaskPanel/MiniMapPanel").gameObject;
		Transform trControl = m_ControlCanvas.transform.Find("ControlMaskPanel");
		m_ControlPanel = trControl.Find("ControlPanel").gameObject;
		m_MessageLogPanel = trControl.Find("MessageLogPanel").gameObject;
		m_DSkillPanel = trControl.Find("DSkillPanel").gameObject;
		m_FootCommand = trControl.Find("FootCommand").gameObject;
		m_FriendPanel = trControl.Find("FriendPanel").gameObject;
		m_CardPanel = trControl.Find("CardPanel").gameObject;
		m_ResultPanel = GameObject.Find("ResultCanvas");
		m_BgmSource = GameObject.Find("Audio Source").GetComponent<AudioSource>();
		m_SeSource = GameObject.Find("SE Source").GetComponent<AudioSource>();

		//メニューとページ（ページ0がボタン一覧、ページ数は各メニューのページ定数から）
		int[] nPageNum = { 1, MenuCharacter.C_SUB_PAGE_DEK + 1, MenuItemDisp.C_SUB_PAGE_UPD + 1, MenuCollection.C_SUB_PAGE_LGD + 1, MenuOther.C_SUB_NUM + 1 };
		// Page count is each menu's last page constant plus one; page 0 holds the buttons.
		m_MenuArray = new GameObject[C_MENU_NAME.Length];
		m_MenuSubArray = new ArrayList[C_MENU_NAME.Length];
		m_MenuButtonArray = new ArrayList[C_MENU_NAME.Length];
		m_UnderButton = new GameObject[C_MENU_NAME.Length];
		TextEdit clsText = new TextEdit();
		for (int i = 0; i < C_MENU_NAME.Length; i++) {
			m_MenuArray[i] = m_objMenuBase.transform.Find(C_MENU_NAME[i] + "Canvas").gameObject;
			m_MenuSubArray[i] = new ArrayList();
			for (int k = 0; k < nPageNum[i]; k++) {
				// Panels are found by name, e.g. "CharacterPanel_002"; a missing panel leaves Find
				// null and .gameObject then throws.
				m_MenuSubArray[i].Add(m_MenuArray[i].transform.Find(C_MENU_NAME[i] + "Panel_" + k.ToString("000")).gameObject);
			}

			//ページを持つメニューはボタンデータからボタンを作る（ダンジョンはMenuDungeonが作る）
			m_MenuButtonArray[i] = new ArrayList();
			// The page test sits in the loop condition, so single-page menus such as Dungeon never
			// read their entry in m_MenuButtonDataArray.
			for (int j = 0; nPageNum[i] > 1 && j < m_MenuButtonDataArray[i].Count; j++) {
				MenuButtonData clsData = (MenuButtonData)m_MenuButtonDataArray[i][j];
				// Entries with an empty name are skipped, so positions in m_MenuButtonArray need
				// not match positions in the button data; TownMenuReset uses the built positions 1
				// and 2.
				if (clsData.m_strName == string.Empty) continue;
				GameObject objButton = (GameObject)Instantiate(Resources.Load("Prefab/MenuButton"));
				objButton.name = C_MENU_NAME[i] + "MenuButton_" + clsData.m_nButtonId.ToString("000");
				objButton.transform.SetParent(((GameObject)m_MenuSubArray[i][0]).transform, false);
				PublicMenuButton clsButton = objButton.GetComponent<PublicMenuButton>();
				clsButton.nTargetMode = i;
				clsButton.nButtonId = clsData.m_nButtonId;
				clsButton.m_ButtonString = clsData.m_strName;
				clsText.SetGuiText(objButton, "ButtonName_before", clsData.m_strName);
				clsText.SetGuiText(objButton, "ButtonName_back", clsData.m_strName);
				m_MenuButtonArray[i].Add(objButton);
			}

			m_UnderButton[i] = m_UnderPanel.transform.Find("UnderButton_" + i).gameObject;
		}
		// No buttons are built above for the dungeon menu; this flag is set on MenuDungeon for
		// them.
		m_MenuArray[(int)MENU_LIST.MENU_DUNGEON].GetComponent<MenuDungeon>().m_CreateButtonFlg = true;
		//ダンジョン内ではメニューボタン0が戻るボタンになる
		m_ReturnButton = m_UnderButton[0].transform.Find("ReturnButton").gameObject;

		//町の状態で開始（メニューは全部表示したままStartを済ませ、次のフレームでダンジョンメニューにする）
		m_gameMode = 0;
		m_GameDispObject = null;
		m_ItemSelectMessage = null;
		m_dispMode = 0;
		m_dispSubMode = 0;
		m_changeDispMode = (int)MENU_LIST.MENU_DUNGEON;
		m_changeDispSub = -1;
		// One Update is skipped so every menu runs its Start while still active; the dungeon menu
		// request set above is applied on the next frame and hides the others.
		m_bMenuStartWait = true;
		m_objMenuBase.SetActive(true);
		m_UnderPanel.SetActive(true);
		m_InformationObject.SetActive(false);
		m_MessageObject.SetActive(false);
		m_GameCanvas.SetActive(false);
		m_ControlCanvas.SetActive(false);
		m_MapCanvas.SetActive(false);
		m_MenuBack.SetActive(false);
		SetReturnButton(false);

		m_OptionData.SetSoundVolume();
		ChangeBgm("town22");

		//中断した冒険：その階を保存した種から作り直し、UpdateのDungeonStartで画面を出す（TrapData.MoveFloorと同じ手順）
		if (arrTemp != null) {
			// Order matters here: dungeon data first, then the reseed, then the floor; any random
			// draw moved between the reseed and CreateFloor would change the rebuilt floor.
			m_AdvInf.m_NowDungeonData = ((DungeonData)m_DungeonMaster[m_AdvInf.m_nDungeonId]).Create();
			// The saved ticks reseed the shared generator just before CreateFloor so the floor is
			// rebuilt as it was saved; the int cast keeps only the low 32 bits of the ticks.
			rnd = new System.Random((int)m_AdvInf.m_Ticks);
			m_AdvInf.CreateFloor();
			// Mode 1 with no floor panel yet makes the next Update call DungeonStart.
			m_gameMode = 1;
		}
	}

	void Update ()
	{
		m_OptionData.SetSoundVolume();

		if (m_bMenuStartWait) {
			m_bMenuStartWait = false;
			return;
		}

		//メニュー・ページの切り替え
		if (m_changeDispMode != -1 || m_changeDispSub != -1) {
			// A page-only request stays on the current menu; a menu-only request opens page 0.
			int nMode = (m_changeDispMode != -1) ? m_changeDispMode : m_dispMode;
			int nSub = (m_changeDispSub != -1) ? m_changeDispSub : 0;
			// Requests are cleared before DispChange, so one raised while the new menu is being
			// activated is kept for the next frame rather than lost.
			m_changeDispMode = -1;
			m_changeDispSub = -1;
			DispChange(nMode, nSub);
		}

		//ダンジョンに入る（DungeonMessageがm_AdvInfを作って1にする）
		if (m_gameMode == 1 && m_GameDispObject == null) {
			DungeonStart();
		}

		//町に戻った（TrapData.ReturnBase）：ダンジョン内メニューで隠したボタンを戻す
		if (m_gameMode == 0 && m_bInDungeon) {
			m_bInDungeon = false;
			TownMenuReset();
		}

		//表示待ちのメッセージを1つずつ表示
		if (m_arrDispMessage.Count > 0 && !m_MessageObject.activeSelf) {
			// Only one queued message shows at a time; the next is taken once the message
			// background has been closed.
			MessageData clsMessage = (MessageData)m_arrDispMessage[0];
			m_arrDispMessage.RemoveAt(0);
			clsMessage.DispMessage();
		}
	}

	//アプリを離れる時（Androidでホームに戻る・終了）：町ではプレイヤー情報を保存（ダンジョン内は冒険の中断データがある）
	void OnApplicationPause(bool bPause)
	{
		if (bPause && m_gameMode == 0) {
			SaveClass.DataSave();
		}
	}

	//指定のメニュー・ページを表示し、他を隠す
	void DispChange(int nMode, int nSub)
	{
		m_BeforeMode = m_dispMode;
		m_BeforePage = m_dispSubMode;

		//ページの最初のフレームでは情報欄が非表示（各メニューが自分の情報を出す）
		foreach (Transform child in m_InformationObject.transform) {
			child.gameObject.SetActive(false);
		}
		m_InformationObject.SetActive(false);

		for (int i = 0; i < m_MenuArray.Length; i++) {
			m_MenuArray[i].SetActive(i == nMode);
		}
		for (int k = 0; k < m_MenuSubArray[nMode].Count; k++) {
			((GameObject)m_MenuSubArray[nMode][k]).SetActive(k == nSub);
		}
		m_dispMode = nMode;
		m_dispSubMode = nSub;
	}

	//1階の画面を出す（1階はAdventureDataのコンストラクタが作る、次の階はTrapData.MoveFloor）
	void DungeonStart()
	{
		// Each dungeon start empties the log and redraws the panel so no earlier lines remain.
		m_MessageLogArray.Clear();
		DispMessageLog();

		GameObject objGameDisp = (GameObject)Instantiate(Resources.Load("Prefab/GameDispPanel"));
		// Floor padded to four digits, e.g. floor 12 gives "GameDispPanel_0012".
		objGameDisp.name = "GameDispPanel_" + m_AdvInf.m_nNowFloor.ToString("0000");
		objGameDisp.transform.SetParent(m_GameCanvas.transform.Find("GameMaskPanel"), false);
		m_GameDispObject = objGameDisp;

		//町の画面を閉じてダンジョンの画面を出す（ReturnBase・ReturnButtonの逆）
		m_objMenuBase.SetActive(false);
		m_UnderPanel.SetActive(false);
		for (int i = 0; i < m_UnderButton.Length; i++) {
			m_UnderButton[i].SetActive(false);
		}
		m_ScrollBar.SetActive(false);
		m_GameCanvas.SetActive(true);
		m_ControlCanvas.SetActive(true);
		m_MapCanvas.SetActive(true);
		m_MenuBack.SetActive(true);
		SetReturnButton(true);

		// Lets Update run TownMenuReset once when m_gameMode goes back to 0.
		m_bInDungeon = true;
	}

	//ExtraButton.OpenMenuで隠したボタンを町用に戻す
	void TownMenuReset()
	{
		// Indexes 1 and 2 are positions in the built button list, not button ids.
		ArrayList arrButton = m_MenuButtonArray[(int)MenuMode.MNCHARACTERMODE];
		((GameObject)arrButton[1]).SetActive(true);
		((GameObject)arrButton[2]).SetActive(true);
		MenuCharacter clsChara = m_MenuArray[(int)MenuMode.MNCHARACTERMODE].GetComponent<MenuCharacter>();
		clsChara.m_ButtonJob.SetActive(true);
		clsChara.m_ButtonSkill.SetActive(true);

		arrButton = m_MenuButtonArray[(int)MenuMode.MNITEMMODE];
		((GameObject)arrButton[1]).SetActive(true);
		((GameObject)arrButton[2]).SetActive(true);
		MenuItemDisp clsItem = m_MenuArray[(int)MenuMode.MNITEMMODE].GetComponent<MenuItemDisp>();
		for (int i = MenuItemDisp.C_BAG_INF_BTN_UPG; i <= MenuItemDisp.C_BAG_INF_BTN_SEL; i++) {
			clsItem.m_BagInfButton[i].SetActive(true);
		}
		clsItem.m_BagTrashButton.SetActive(false);
		clsItem.m_BagThrowButton.SetActive(false);
	}

	//読み込んだプレイヤー情報の足りない所をマスタから作る（初回はLodingDispがユニットだけ作る）
	static void PlayerDataInit()
	{
		PlayerData pd = m_PlayerData;
		if (pd.m_JobInfo == null) {
			pd.m_JobInfo = new ArrayList();
			for (int i = 0; i < m_JobMaster.Count; i++) {
				pd.m_JobInfo.Add(Job.JobCreate(i));
			}
			//今の職業は就職済み、その次の職業は表示のみ（ResultDisp.JobLevelUpと同じ条件）
			Job clsJob = (Job)pd.m_JobInfo[pd.m_PlayerUnit.m_clsJob.m_nJobId];
			// The current job is marked selectable, then the unit's job is replaced with this
			// entry from m_JobInfo.
			clsJob.m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
			pd.m_PlayerUnit.m_clsJob = clsJob;
			foreach (Job clsCheck in pd.m_JobInfo) {
				int nBefJob = (int)clsCheck.m_arrBefJob[0];
				// Single pass: only jobs whose first prerequisite is already OKSELECT become
				// DISPONLY; a -1 prerequisite means none, and such jobs keep their created state.
				if (clsCheck.m_nSelectFlg == Job.C_JOB_STATUS_NOSELECT && nBefJob != -1
				    && ((Job)pd.m_JobInfo[nBefJob]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT) {
					clsCheck.m_nSelectFlg = Job.C_JOB_STATUS_DISPONLY;
				}
			}
		}
		if (pd.m_SkillUse == null) {
			pd.m_SkillUse = new ArrayList();
			for (int i = 0; i < m_SkillMaster.Count; i++) {
				pd.m_SkillUse.Add(false);
			}
		}
		if (pd.m_ItemRecord == null) pd.m_ItemRecord = new ArrayList();
		if (pd.m_MonsterRecord == null) pd.m_MonsterRecord = new ArrayList();
		if (pd.m_LegendRecord == null) pd.m_LegendRecord = new ArrayList();
		// Each field is filled only when null, so a save lacking it gets a default sized from the
		// current masters; an existing array is never resized.
		if (pd.m_DrugCollection == null) pd.m_DrugCollection = new bool[m_DrugMaster.Count];
		if (pd.m_CookingCollection == null) {
			// Two flags per recipe: [food index][0 or 1].
			pd.m_CookingCollection = new bool[m_FoodMaster.Count][];
			for (int i = 0; i < m_FoodMaster.Count; i++) {
				pd.m_CookingCollection[i] = new bool[2];
			}
		}
	}

	//経験値テーブル
	static void ExpTableInit()
	{
		//[L]はレベルLからL+1に必要な累計値、C_LEVEL_MAXで止まる
		m_ExpTable = new long[C_LEVEL_MAX + 1];
		// Cumulative totals: [i] = [i-1] + 10*i*i, so [1]=10, [2]=50, [3]=140, and [0] stays 0.
		for (int i = 1; i < C_LEVEL_MAX; i++) {
			m_ExpTable[i] = m_ExpTable[i - 1] + 10L * i * i;
		}
		// The cap needs long.MaxValue, so the requirement at level 99 is never met.
		m_ExpTable[C_LEVEL_MAX] = long.MaxValue;

		//職業番号毎、[L]は職業レベルLからL+1に必要な累計値、最大レベル+1で止まる
		int nJobNoMax = 0;
		foreach (Job clsJob in m_JobMaster) {
			nJobNoMax = Mathf.Max(nJobNoMax, clsJob.m_nJobNo);
		}
		// Indexed by job number, not job id; jobs sharing a number share one table sized by their
		// highest max level, and a number with no job gets a one-entry table.
		m_JobExpTable = new long[nJobNoMax + 1][];
		for (int no = 0; no <= nJobNoMax; no++) {
			int nMaxLevel = 0;
			foreach (Job clsJob in m_JobMaster) {
				if (clsJob.m_nJobNo == no) nMaxLevel = Mathf.Max(nMaxLevel, clsJob.m_nMaxLevel);
			}
			m_JobExpTable[no] = new long[nMaxLevel + 1];
			for (int i = 1; i <= nMaxLevel; i++) {
				// The factor grows with the job number: number 0 gives 100, 500, 1400; number 1
				// gives 200, 1000.
				m_JobExpTable[no][i] = m_JobExpTable[no][i - 1] + 100L * (no + 1) * i * i;
			}
		}
	}

	//倉庫の容量を拡張数から決める
	public static void BankNumCheck()
	{
		// Two expansions give 100 + 2*50 = 200; call again whenever m_BankNumUp changes.
		C_BNK_ITEM_NUM = C_BNK_ITEM_DEFAULT + m_PlayerData.m_BankNumUp * C_BNK_ITEM_ADD;
	}

	//効果音
	public static void PlaySe(string strName)
	{
		m_SeSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + strName));
	}

	//BGMの変更
	public static void ChangeBgm(string strName)
	{
		m_BgmSource.clip = Resources.Load<AudioClip>("Sound/" + strName);
		m_BgmSource.loop = true;
		m_BgmSource.Play();
	}

	//スクロールバーの表示
	public static void ScrollDisp(bool bDisp)
	{
		if (m_ScrollBar.activeSelf != bDisp) {
			m_ScrollBar.SetActive(bDisp);
		}
	}

	//ダンジョン内メニューの戻るボタンの表示
	public static void SetReturnButton(bool bDisp)
	{
		m_ReturnButton.SetActive(bDisp);
	}

	//ログに追加
	public static void SetMessageLog(string strMessage)
	{
		m_MessageLogArray.Add(strMessage);
		DispMessageLog();
	}

	//ログパネルに最新の数行を表示
	static void DispMessageLog()
	{
		StringBuilder sb = new StringBuilder();
		// Shows the last C_LOG_DISP_NUM lines, oldest first; with 8 entries it shows indexes 3 to
		// 7.
		for (int i = Mathf.Max(0, m_MessageLogArray.Count - C_LOG_DISP_NUM); i < m_MessageLogArray.Count; i++) {
			if (sb.Length > 0) sb.Append("\n");
			sb.Append((string)m_MessageLogArray[i]);
		}
		m_MessageLogPanel.transform.Find("MessageLog/MessageLogText").GetComponent<Text>().text = sb.ToString();
	}

	//アイテムの区分名
	public static string GetItemDivName(ItemData clsItem)
	{
		if (clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_ITEM) {
			// A sub division outside the name table falls back to the plain item name.
			if (clsItem.m_nItemDivSub >= 0 && clsItem.m_nItemDivSub < m_ItemSubDivText.Length) {
				return m_ItemDivText[ItemData.C_DIV_IDX_ITM] + "(" + m_ItemSubDivText[clsItem.m_nItemDivSub] + ")";
			}
			return m_ItemDivText[ItemData.C_DIV_IDX_ITM];
		}
		if (clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE) {
			// Weapons use a pair per weapon kind, one-handed then two-handed: lance (2) two-handed
			// (1) gives 1 + 2*2 + 1 = 6, C_DIV_IDX_LNC_TWO.
			if (clsItem.m_nItemDivEquipe == ItemData.C_EQP_DIV_HAND) {
				//武器は種類毎に片手・両手
				return m_ItemDivText[ItemData.C_DIV_IDX_SWD_ONE + clsItem.m_nItemDivWepon * 2 + clsItem.m_nItemDivHand];
			}
			// Other equipment is offset from HED: body (2) gives 19 + 2 - 1 = 20, C_DIV_IDX_BODY.
			return m_ItemDivText[ItemData.C_DIV_IDX_HED + clsItem.m_nItemDivEquipe - ItemData.C_EQP_DIV_HED];
		}
		return m_ItemDivText[ItemData.C_DIV_IDX_SELL];
	}

	//メッセージ画面をMessageCanvasに開く
	public static GameObject OpenMessage(string strName)
	{
		GameObject objMessage = (GameObject)Instantiate(Resources.Load("Prefab/" + strName));
		// Named after the prefab so the code that closes it can find it by that name.
		objMessage.name = strName;
		m_MessageObject.SetActive(true);
		objMessage.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
		// Key input stays stopped while a message is open.
		GameButton.m_KeyStopFlg = true;
		return objMessage;
	}

	//お知らせの表示（閉じるのはExtraButton.DispAlertMessage）
	public static void AlertDisp(int nKind, string strTitle, string strMessage)
	{
		GameObject objMessage = OpenMessage("AlertMessage");
		TextEdit clsText = new TextEdit();
		clsText.SetGuiText(objMessage, "AlertName", strTitle);
		clsText.SetGuiText(objMessage, "AlertText", strMessage);
	}

	//装備品の詳細
	public static void EquipeDetailDisp(ItemData clsItem)
	{
		OpenMessage("EquipeDetailMessage").GetComponent<EquipeDetail>().m_TargetItem = clsItem;
	}

	//仲間の詳細（bItemFlg：持ち物・足元の玉から開いた時は「連れて行く」不可）
	public static void PetMonsterDisp(FriendData clsFriend, bool bItemFlg)
	{
		GameObject objMessage = OpenMessage("PetDetailMessage");
		objMessage.GetComponent<PetDetail>().m_TargetFriend = clsFriend;
		if (bItemFlg) {
			objMessage.transform.Find("ExecuteButton").GetComponent<Button>().interactable = false;
		}
	}

	//持ち物を選ぶメッセージ（種類はMS_KIND）
	public static void ItemSelectDisp(int nKind, SkillData clsSkill = null, ItemData clsItem = null)
	{
		// nKind must be 0 to 6 (MS_KIND); it picks the prefab from C_SELECT_NAME.
		GameObject objMessage = OpenMessage(C_SELECT_NAME[nKind]);
		//スキルから開いた時のスキル（各メッセージのプレハブが持つItemSelectBase）、錬金は使ったアイテム
		objMessage.GetComponent<ItemSelectBase>().m_SkillData = clsSkill;
		// Only the kind 4 prefab takes the item; for other kinds clsItem is ignored.
		if ((MS_KIND)nKind == MS_KIND.TYPE_MESSAGE4) {
			objMessage.GetComponent<AddType>().m_TargetItem = clsItem;
		}
		m_ItemSelectMessage = objMessage;
	}
}
