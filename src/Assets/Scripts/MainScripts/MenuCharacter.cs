/*
 * Drives the character menu's sub-pages: status, job change, job detail, skill change, image
 * choice and deck building. Start instantiates each page's prefab under the page objects taken
 * from GameMain, creates the shared information panels and 101 hidden image buttons, then hides
 * the pages. Update reads GameMain.m_dispSubMode every frame and refreshes only the page being
 * shown. The job, skill, image and deck pages build their button lists once, guarded by the
 * m_Create flags, and later edits rebuild them through SkillInitialize and DeckInitialize. Player
 * data in GameMain.m_PlayerData is read and changed in place, and SkillSet and SkilEquipe save
 * through SaveClass.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using System;

/// <summary>
/// The bool m_Create flags record whether a page's button list has already been built. The m_Inf
/// index fields hold the selected job, skill or card position, with -1 meaning no selection.
/// </summary>
public class MenuCharacter : MonoBehaviour {

	/// <summary>
	/// Sub-page indices: they index m_objPage and m_bScrollDisp, and Update compares them with
	/// GameMain.m_dispSubMode to pick the page to refresh.
	/// </summary>
	public const int C_SUB_PAGE_BAS = 0;
	public const int C_SUB_PAGE_STS = 1;
	public const int C_SUB_PAGE_JOB = 2;
	public const int C_SUB_PAGE_SKL = 3;
	public const int C_SUB_PAGE_IMG = 4;
	public const int C_SUB_PAGE_JOB_DTL = 5;
	public const int C_SUB_PAGE_DEK = 6;

	public const int C_SUB_PAGE_PET = 4;
	public GameObject[] m_objPage;
	public int m_nSubNo;
	public Sprite m_CharaImage;			//アップグラフィック
	public bool m_CreateJobButton;
	public bool m_CreateSkillButton;
	public bool m_CreateEqSkill;
	public bool m_CreateWtSkill;
	public bool m_CreateImageButton;
	public bool m_CreateCardButton;
	public int m_InfJobIndex;
	public int m_InfSkillIndex;
	public int m_InfCardIndex;
	public int m_ImageIndex;
	public GameObject m_InfJob;
	public GameObject m_InfSkill;
	public GameObject m_ButtonJob;
	public GameObject m_ButtonSkill;
	public GameObject m_InfCard;
	/// <summary>
	/// Static, so every MenuCharacter shares one list. Start replaces it with 101 image buttons
	/// whose list position equals their button id.
	/// </summary>
	public static ArrayList m_ImgeButtonArray;	//プレハブを格納する配列
	public ArrayList m_JobButtonArray;
	public ArrayList m_EQSKLButtonArray;
	public ArrayList m_WTSKLButtonArray;
	public ArrayList m_DeckButtonArray;
	public ArrayList m_CardButtonArray;
	/// <summary>
	/// Skill kind filter for the wait list. SkillInitialize shows a wait button only when its kind
	/// equals this value, or when this is the all-kind value.
	/// </summary>
	public int m_DispSkillKind;
	public Color m_ColorOff;
	public Color m_ColorOn;
	public GameObject m_EquipeSkillPanel;
	public GameObject m_WaitSkillPanel;
	public GameObject m_DeckCardPanel;
	public GameObject m_WaitCardPanel;
	/// <summary>
	/// One entry per sub-page index, read in Update through GameMain.m_dispSubMode to show or hide
	/// the scroll bar. Start fills seven entries, so the mode must stay within 0 to 6.
	/// </summary>
	public bool[] m_bScrollDisp;
	/// <summary>
	/// Text object names for the seven equipment slots, in the same order as the unit's m_arrEquipe
	/// array that UpdateStatus walks.
	/// </summary>
	public string[] m_strEquipeName = new string[]{"CRRightValue", "CRLeftValue", "CRHedValue", "CRBodyValue", "CRFootValue", "CRAcs1Value", "CRAcs2Value"};
	private bool m_DestroyFlg;
	// Use this for initialization
	void Start () {
		m_DestroyFlg = false;
		//色のインスタンス化
		m_ColorOff = new Color (0.7f, 0.7f, 0.7f);
		m_ColorOn = new Color (1.0f, 1.0f, 1.0f);
		//ｽｸﾛｰﾙﾊﾞｰ表示管理配列初期化
		m_bScrollDisp = new bool[7]{true, true, false, false, false, true, false};
		//サブメニューページからプレハブの子供を取得
		m_objPage = (GameObject[])GameMain.m_MenuSubArray [(int)GameMain.MENU_LIST.MENU_CHARACTER].ToArray (typeof(GameObject));
		GameObject objTemp;

		//プレハブのステータス画面をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/CharacterStatus"));
		//親に子供としてくっつける
		objTemp.transform.SetParent(m_objPage[C_SUB_PAGE_STS].transform, false);

		//設定ボタンを格納する
		m_ButtonJob = GameObject.Find ("CRJobPanel/Button");
		m_ButtonSkill = GameObject.Find ("CRStSkillPanel/CRSkillLabel/Button");
		//職業ボタン生成フラグを無効に設定
		m_CreateJobButton = false;

		//プレハブの職業調整画面をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/JobInformation"));
		//親に子供としてくっつける
		objTemp.transform.SetParent(GameMain.m_InformationObject.transform, false);
		// The job information panel lives under the shared GameMain.m_InformationObject and starts
		// hidden; Update activates it when the job page is entered.
		objTemp.SetActive (false);
		m_InfJob = objTemp;

		//プレハブの職業調整画面をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/CharacterJobChange"));
		//親に子供としてくっつける
		objTemp.name = "CharacterJob";
		objTemp.transform.SetParent(m_objPage[C_SUB_PAGE_JOB].transform, false);

		//スキル表示初期設定
		SkillDispInit ();
		//スキルインフォメーションプレハブ追加処理
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/SkillInformation"));
		//親に子供としてくっつける
		objTemp.transform.SetParent(GameMain.m_InformationObject.transform, false);
		objTemp.SetActive (false);
		m_InfSkill = objTemp;

		//プレハブのスキル付替画面をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/CharacterSkillChange"));
		//親に子供としてくっつける
		objTemp.name = "CharacterSkillChange";
		objTemp.transform.SetParent(m_objPage[C_SUB_PAGE_SKL].transform, false);
		// These panels are looked up right after the skill prefab is parented, while its page is
		// still active. CreateSkillButton falls back to them when its parent argument is null.
		m_EquipeSkillPanel = GameObject.Find ("CRSCEquipePanel/Panel");
		m_WaitSkillPanel = GameObject.Find ("CRSCWaitPanel/Panel");
		//プレハブの職業詳細画面をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/JobDetail"));
		//親に子供としてくっつける
		objTemp.transform.SetParent(m_objPage[C_SUB_PAGE_JOB_DTL].transform, false);
		//プレハブの画像変更をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/CharacterImageChange"));
		//親に子供としてくっつける
		objTemp.transform.SetParent(m_objPage[C_SUB_PAGE_IMG].transform, false);
		//画像ボタン生成フラグを無効に
		m_CreateImageButton = false;
		//画像ボタンを画像の数だけ非表示で生成しておく（配置はUpdateImageChange）
		m_ImgeButtonArray = new ArrayList ();
		// The current image index decides which button is drawn at full white below; all others
		// get a half-grey, half-transparent tint.
		m_ImageIndex = GameMain.m_PlayerData.m_PlayerUnit.m_nImageIndex;
		// Buttons with ids 0 to 100 are created hidden and unparented; UpdateImageChange attaches
		// them to the list panel later.
		for (int iCount = 0; iCount < 101; iCount++) {
			objTemp = (GameObject)Instantiate(Resources.Load("Prefab/ImageButton"));
			objTemp.name = "ImageButton_" + iCount.ToString ("000");
			objTemp.GetComponent<ExtraButton> ().m_nButtonId = iCount;
			objTemp.GetComponent<Image> ().color = (iCount == m_ImageIndex) ? new Color (1f, 1f, 1f, 1f) : new Color (0.5f, 0.5f, 0.5f, 0.5f);
			objTemp.SetActive (false);
			m_ImgeButtonArray.Add (objTemp);
		}

		// Both card lists start empty and m_CreateCardButton starts false, so the first UpdateDeck
		// builds them.
		m_DeckButtonArray = new ArrayList ();
		m_CardButtonArray = new ArrayList ();
		m_CreateCardButton = false;
		//カードインフォメーションプレハブ追加処理
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/CardInformation"));
		//親に子供としてくっつける
		objTemp.transform.SetParent(GameMain.m_InformationObject.transform, false);
		objTemp.SetActive (false);
		m_InfCard = objTemp;

		//プレハブのデッキ画面をインスタンス化
		objTemp = (GameObject)Instantiate(Resources.Load("Prefab/CharacterDeck"));
		//親に子供としてくっつける
		objTemp.name = "CharacterDeck";
		objTemp.transform.SetParent (m_objPage [C_SUB_PAGE_DEK].transform, false);

		// These Find calls, like the earlier ones, need the new prefab's page to be active,
		// because GameObject.Find skips inactive objects. That is why the pages are hidden only
		// after every lookup.
		m_DeckCardPanel = GameObject.Find ("DeckPanel/Panel");
		m_WaitCardPanel = GameObject.Find ("WaitCardPanel/Panel");

		//全ページを表示しない状態でInstantiateされますのでここで非表示にしてやります
		m_objPage [C_SUB_PAGE_STS].SetActive (false);
		m_objPage [C_SUB_PAGE_JOB].SetActive (false);
		m_objPage [C_SUB_PAGE_SKL].SetActive (false);
		m_objPage [C_SUB_PAGE_JOB_DTL].SetActive (false);
		m_objPage [C_SUB_PAGE_IMG].SetActive (false);
		m_objPage [C_SUB_PAGE_DEK].SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// When m_DestroyFlg is set, one frame is skipped and the flag clears itself. Otherwise
		// each frame first pushes the scroll-bar visibility for the current mode, then refreshes
		// only the page whose constant equals GameMain.m_dispSubMode.
		if (m_DestroyFlg == true) {
			m_DestroyFlg = false;
			return;
		}
		//サブメニューモードが変更されたら処理を変更
		GameMain.ScrollDisp (m_bScrollDisp[GameMain.m_dispSubMode]);
		if(GameMain.m_dispSubMode == C_SUB_PAGE_STS){
			//ｽﾃｰﾀｽ画面の更新
			UpdateStatus();
		}
		if(GameMain.m_dispSubMode == C_SUB_PAGE_JOB){
			// Entering the job page while the shared information object is hidden switches it on,
			// together with this page's job panel. While the shared object stays active, this
			// branch is skipped.
			if (GameMain.m_InformationObject.activeSelf == false) {
				GameMain.m_InformationObject.SetActive (true);
				m_InfJob.SetActive (true);
			}
			//職業調整画面の更新
			UpdateJob();
		}
		if(GameMain.m_dispSubMode == C_SUB_PAGE_SKL){
			if (GameMain.m_InformationObject.activeSelf == false) {
				GameMain.m_InformationObject.SetActive (true);
				m_InfSkill.SetActive (true);
			}
			//スキル付替画面の更新
			UpdateSkill();
		}
		if(GameMain.m_dispSubMode == C_SUB_PAGE_JOB_DTL){
			//職業詳細画面の更新
			UpdateJobDetail();
		}
		if(GameMain.m_dispSubMode == C_SUB_PAGE_IMG){
			//画像変更画面の更新
			UpdateImageChange();
		}
		if(GameMain.m_dispSubMode == C_SUB_PAGE_DEK){
			// On entering the deck page, the card lists are also marked for rebuilding, so
			// UpdateDeck redraws both from the current deck and job state.
			if (GameMain.m_InformationObject.activeSelf == false) {
				GameMain.m_InformationObject.SetActive (true);
				m_InfCard.SetActive (true);
				m_CreateCardButton = false;
			}
			//付替画面の更新
			UpdateDeck();
		}
	}

	/// <summary>
	/// Rewrites every field of the status page each frame from the player unit's real status,
	/// equipment array and equipped skill list. Text goes through TextEdit and icons are reached by
	/// GameObject.Find.
	/// </summary>
	public void UpdateStatus()
	{
		TextEdit tEdit = new TextEdit ();
		Image getImage;

		UnitData unit = GameMain.m_PlayerData.m_PlayerUnit;
		Status sDat = unit.m_clsRealStatus;
		ItemData[] eItem = unit.m_arrEquipe;
		ArrayList arrSkill = unit.m_arrSkillNo;

		getImage  = GameObject.Find ("CRImage").GetComponent<Image> ();
		getImage.sprite = unit.m_sprImage [1]; 

		/***** スタータス画面上部の設定 *****/
		tEdit.SetGuiText ( "CRNameText", unit.m_strName );
		tEdit.SetGuiText ( "CRJobText", unit.m_clsJob.m_strName );

		/***** スタータス画面左下の設定 *****/
		tEdit.SetGuiText ( "CRAllExpValue", sDat.m_lAllExp.ToString() );
		tEdit.SetGuiText ( "CRNowExpValue", sDat.m_lExp.ToString () );

		string nextExp;
		// Next-level experience is the table entry for the current level minus current experience.
		// For example, level 3 with m_ExpTable[3] = 500 and 420 exp shows 80. At C_LEVEL_MAX a
		// dash is shown instead.
		if( sDat.m_nLevel != GameMain.C_LEVEL_MAX ){
			nextExp = (GameMain.m_ExpTable [sDat.m_nLevel] - sDat.m_lExp).ToString ();
		} else {
			nextExp = "-";
		}
		tEdit.SetGuiText ( "CRNextExpValue", nextExp );
		tEdit.SetGuiText ( "CRStrValue", sDat.m_nStr.ToString() );
		tEdit.SetGuiText ( "CRVitValue", sDat.m_nVit.ToString() );
		tEdit.SetGuiText ( "CRDexValue", sDat.m_nDex.ToString() );
		tEdit.SetGuiText ( "CRAgiValue", sDat.m_nAgi.ToString() );
		tEdit.SetGuiText ( "CRIntValue", sDat.m_nInt.ToString() );
		tEdit.SetGuiText ( "CRMndValue", sDat.m_nMnd.ToString() );
		tEdit.SetGuiText ( "CRLucValue", sDat.m_nLuc.ToString() );

		/***** スタータス画面右下の設定 *****/
		// 装備名、スキル名の表示処理
		for( int iCount = 0 ; iCount < 7 ; iCount++ ){
			//装備の表示
			if (eItem [iCount] != null) {
				// A filled slot shows the item name and its icon at full alpha. An empty slot
				// shows placeholder text and sets the icon's alpha to 0, so any old sprite stays
				// assigned but invisible.
				tEdit.SetGuiText (m_strEquipeName [iCount], eItem [iCount].GetName ());
				getImage  = GameObject.Find ("StatusEquipeImage_" + iCount).GetComponent<Image> ();
				getImage.sprite = ItemData.m_arrIcon [eItem [iCount].m_nImageIndex];
				getImage.color = new Color(1,1,1,1);
			} else {
				tEdit.SetGuiText (m_strEquipeName [iCount], "なし");
				getImage  = GameObject.Find ("StatusEquipeImage_" + iCount).GetComponent<Image> ();
				getImage.color = new Color(1,1,1,0);
			}
		}
		//スキルの表示
		SkillData sTemp;
		for (int iCount = 0; iCount < 8; iCount++) {
			// Eight skill slots are always drawn. A slot counts as filled only if the equipped
			// list is long enough and its entry is non-null, so a list of three fills slots 0 to 2
			// and clears slots 3 to 7.
			if (arrSkill.Count > iCount && arrSkill [iCount] != null) {
				sTemp = GameMain.m_PlayerData.GetPlayerEquipeSkill (iCount);	//装備しているスキルデータを取得
				tEdit.SetGuiText (("CRSkillValue_" + iCount), sTemp.m_strName);
				getImage  = GameObject.Find ("StatusSkillImage_" + iCount).GetComponent<Image> ();
				getImage.sprite = sTemp.GetImage ();
				getImage.color = new Color(1,1,1,1);
			}
			else{
				tEdit.SetGuiText (("CRSkillValue_" + iCount), "なし");
				getImage  = GameObject.Find ("StatusSkillImage_" + iCount).GetComponent<Image> ();
				getImage.color = new Color(1,1,1,0);
			}
		}
	}

	/// <summary>
	/// Works in two phases. The first call while m_CreateJobButton is false builds the job button
	/// grid. Later calls redraw the information panel for m_InfJobIndex and recolour the buttons.
	/// </summary>
	public void UpdateJob()
	{
		GameObject objTemp;
		GameObject objJobPanel;
		RectTransform rcT = null;
		TextEdit tEdit = new TextEdit ();
		Job jInfo = null;
		Job jMstr = null;
		Job jBefore;
		int nSelectFlg;
		string strBefName;
		StringBuilder sb = new StringBuilder ();

		/***** スクロールバーはここでは出ない *****/
		if (GameMain.m_ScrollBar.activeSelf == true) {
			GameMain.m_ScrollBar.SetActive (false);
		}

		/***** 職業選択時、職業情報パネル生成 *****/
		if (m_CreateJobButton == false) {
			//職業ボタンの表示
			m_JobButtonArray = new ArrayList ();
			if (GameMain.m_PlayerData.m_JobInfo != null) {
				objJobPanel = GameObject.Find ("CRJobPanel/Panel");
				//職業情報の数だけボタンを生成する
				for (int iCount = 0; iCount < GameMain.m_PlayerData.m_JobInfo.Count; iCount++) {
					jInfo = (Job)GameMain.m_PlayerData.m_JobInfo [iCount];
					// Jobs whose first skill slot is null get no button, but iCount still
					// advances, so their grid cell stays empty.
					if (jInfo.m_clsSkill [0] == null) {
						// 初期のスキルがnullだった場合は表示をスキップ
						continue;
					}
					objTemp = 	(GameObject)Instantiate (Resources.Load ("Prefab/JobButton"));
					string objName = "JobButton_" + iCount.ToString ("000");
					objTemp.name = objName;
					objTemp.transform.SetParent (objJobPanel.transform, false);
					objTemp.GetComponent<JobButton> ().m_nButtonId = iCount;
					rcT = objTemp.GetComponent<RectTransform> ();
					// Buttons sit in a three-column grid keyed by job index: column iCount % 3
					// shifts right by 115 and row iCount / 3 moves down by 55. For example, job 4
					// lands in column 1, row 1.
					rcT.localPosition = new Vector3 (rcT.localPosition.x + ((iCount % 3) * 115), 0 - ((iCount / 3) * 55), 0);
					//取得状態に合わせて表示非表示設定
					nSelectFlg = jInfo.m_nSelectFlg;
					// A job not yet obtained still gets a button, hidden but occupying its grid
					// cell. A display-only job shows masked text, and any other flag shows the
					// name.
					if(nSelectFlg == Job.C_JOB_STATUS_NOSELECT){
						tEdit.SetGuiText (objName + "/Text", "？？？");			//未取得
						objTemp.SetActive (false);
					}
					else if(nSelectFlg == Job.C_JOB_STATUS_DISPONLY){
						tEdit.SetGuiText (objName + "/Text", "？？？");			//条件派生
					}
					else{
						tEdit.SetGuiText (objName + "/Text", jInfo.m_strName);	//全フラグ達成
					}
					m_JobButtonArray.Add (objTemp);
				}
				//ボタン配列の数に合わせてスクロールビューのサイズを変更
				rcT = objJobPanel.GetComponent<RectTransform> ();
				// Panel height comes from the number of buttons added, not the highest job index:
				// 7 buttons give (7 / 3 + 1) * 55 = 165.
				rcT.sizeDelta = new Vector2 (rcT.sizeDelta.x, ((m_JobButtonArray.Count / 3) + 1) * 55);
				//職業更新フラグを有効に設定
				m_CreateJobButton = true;
				m_InfJobIndex = GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobId;	//現在の職業idをセット
				m_InfJobIndex = -1;
			} else {
				//職業が無ければ早期リターン
				return;
			}
		} else {
			//職業情報更新
			if (m_InfJobIndex != -1) {
				// m_InfJobIndex indexes both the player's job list and the job master, so the two
				// lists must share one order. A value of -1 leaves jInfo null and blanks the
				// panel.
				jInfo = (Job)(GameMain.m_PlayerData.m_JobInfo [m_InfJobIndex]);
				jMstr = (Job)(GameMain.m_JobMaster [m_InfJobIndex]);
			}

			/***** 左上部 の更新処理 *****/
			//現在の職業の更新
			tEdit.SetGuiText ("CRJobNowJob", GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_strName);

			/***** 左下部 の更新処理 *****/
			//職業情報がNullかどうか
			if (jInfo != null) {
				//ステータスの取得フラグで分岐
				if (jInfo.m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT) {
					//職業レベルの表示
					tEdit.SetGuiText ("JobLevel", jInfo.m_nJobLevel + " / " + (jMstr.m_nMaxLevel + 1));
					//職業名の表示
					tEdit.SetGuiText ("InfJobName", jMstr.m_strName);
					//職業説明の表示
					tEdit.SetGuiText ("InfJobComment", jMstr.m_strComment);
					//基礎ステータスの表示
					tEdit.SetGuiText ("InfJobHpValue", jMstr.m_clsIniStatus.m_nMaxHp.ToString ());
					// The base stats shown come from the master's initial status, not from the
					// player's job entry.
					tEdit.SetGuiText ("InfJobStrValue", jMstr.m_clsIniStatus.m_nStr.ToString ());
					tEdit.SetGuiText ("InfJobVitValue", jMstr.m_clsIniStatus.m_nVit.ToString ());
					tEdit.SetGuiText ("InfJobDexValue", jMstr.m_clsIniStatus.m_nDex.ToString ());
					tEdit.SetGuiText ("InfJobAgiValue", jMstr.m_clsIniStatus.m_nAgi.ToString ());
					tEdit.SetGuiText ("InfJobIntValue", jMstr.m_clsIniStatus.m_nInt.ToString ());
					tEdit.SetGuiText ("InfJobMndValue", jMstr.m_clsIniStatus.m_nMnd.ToString ());
					tEdit.SetGuiText ("InfJobLucValue", jMstr.m_clsIniStatus.m_nLuc.ToString ());
				} else if (jInfo.m_nSelectFlg == Job.C_JOB_STATUS_DISPONLY) {
					//段階情報の表示
					tEdit.SetGuiText ("JobLevel", "？ / ？");
					//職業名の表示
					tEdit.SetGuiText ("InfJobName", "？？？");
					// Display-only jobs list their prerequisite jobs instead of stats. Each
					// prerequisite id indexes m_JobInfo, and only prerequisites that are already
					// selectable reveal their name.
					jBefore = null;
					//取得条件の生成
					for (int iCount = 0; iCount < jInfo.m_arrBefJob.Count; iCount++) {
						jBefore = (Job)(GameMain.m_PlayerData.m_JobInfo [(int)jInfo.m_arrBefJob [iCount]]);
						if (jBefore.m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT) {
							//既に取得済みの場合は職業名を表記
							strBefName = jBefore.m_strName;
						} else {
							//未取得の場合は？？？で表記
							strBefName = "？？？";
						}
						// Each entry is prefixed with a one-character joiner, and the comment text
						// drops the first character of the builder, so prerequisites A and B
						// become A, joiner, B. This relies on at least one prerequisite: an empty
						// list leaves an empty string, on which Substring(1) throws.
						sb.Append ("と" + strBefName);
					}
					//職業説明の表示
					tEdit.SetGuiText ("InfJobComment", sb.ToString ().Substring (1) + "の職業レベルを最大値にすることで選択可能");
					//基礎ステータス表示は隠しておく
					tEdit.SetGuiText ("InfJobHpValue", "？");
					tEdit.SetGuiText ("InfJobStrValue", "？");
					tEdit.SetGuiText ("InfJobVitValue", "？");
					tEdit.SetGuiText ("InfJobDexValue", "？");
					tEdit.SetGuiText ("InfJobAgiValue", "？");
					tEdit.SetGuiText ("InfJobIntValue", "？");
					tEdit.SetGuiText ("InfJobMndValue", "？");
					tEdit.SetGuiText ("InfJobLucValue", "？");
				}
			} else {
				//情報すら無い場合は渡された状態を全て空欄にしておく
				tEdit.SetGuiText ("JobLevel", string.Empty);
				// Only a null jInfo clears these fields. A job whose flag is neither selectable
				// nor display-only changes nothing here, so the earlier text stays on screen.
				tEdit.SetGuiText ("InfJobName", string.Empty);
				tEdit.SetGuiText ("InfJobComment", string.Empty);
				tEdit.SetGuiText ("InfJobHpValue", string.Empty);
				tEdit.SetGuiText ("InfJobStrValue", string.Empty);
				tEdit.SetGuiText ("InfJobVitValue", string.Empty);
				tEdit.SetGuiText ("InfJobDexValue", string.Empty);
				tEdit.SetGuiText ("InfJobAgiValue", string.Empty);
				tEdit.SetGuiText ("InfJobIntValue", string.Empty);
				tEdit.SetGuiText ("InfJobMndValue", string.Empty);
				tEdit.SetGuiText ("InfJobLucValue", string.Empty);
			}
			//Grayに全ボタンを更新
			for (int iCount = 0; iCount < m_JobButtonArray.Count; iCount++) {
				((GameObject)m_JobButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;

			}
			//選択中のボタンの色を更新
			if (m_InfJobIndex != -1) {
				// All buttons are greyed first, then the one whose m_nButtonId equals the selected
				// job index turns white. Button ids are job indices, so a skipped job simply has
				// no button to match.
				foreach (GameObject objButton in m_JobButtonArray) {
					if (objButton.GetComponent<JobButton> ().m_nButtonId == m_InfJobIndex) {
						objButton.GetComponent<Image> ().color = m_ColorOn;
					}
				}
			}
		}
		return;
	}

	/// <summary>
	/// Like UpdateJob, the first call builds the equipped and wait button lists. Later calls show
	/// the equipped count and describe the skill at m_InfSkillIndex.
	/// </summary>
	public void UpdateSkill()
	{
		TextEdit tEdit = new TextEdit ();
		SkillData sData = null;

		/***** スキル付替 画面右上部 の更新処理 *****/
		if (m_CreateSkillButton == false) {
			// A null equipped list stops the build and leaves m_CreateSkillButton false, so the
			// build is tried again next frame.
			if (GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo != null) {
				// m_CreateEqSkill is set by SkillDispInit; equipped buttons are built here only
				// while it is true.
				if (m_CreateEqSkill == true) {
					m_EQSKLButtonArray = new ArrayList ();
					CreateEquipeButton ();
				}
				//装備可能スキル一覧
				CreateWaitButton ();
				//スキル更新フラグを有効に設定
				m_CreateSkillButton = true;
				//情報の初期化
				if (GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count > 0) {
					m_InfSkillIndex = (int)GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo [0];
				}
				// m_DispSkillKind is moved off the all-kind value that SkillDispInit stored.
				// Provided -2 matches no kind constant, SkilKindChange then passes its same-kind
				// check and runs SkillInitialize, which also resets m_InfSkillIndex to -1.
				m_DispSkillKind = -2;
				SkilKindChange (SkillData.C_SKILL_KIND_ALL);
			} else {
				return;
			}
		} else {
			tEdit.SetGuiText ("CRSCSkillNumValue", GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count.ToString ());
			if (m_InfSkillIndex != -1) {
				// m_InfSkillIndex is a position in GameMain.m_SkillMaster. Throughout this class
				// that position equals the skill id.
				sData = ((SkillData)GameMain.m_SkillMaster [m_InfSkillIndex]).Clone ();
			}

			/***** スキル付替 画面左下部 の更新処理 *****/
			if (sData != null) {
				tEdit.SetGuiText ("InfSkillName", sData.m_strName);
				// Passive skills show no stamina cost; every other kind shows it.
				if (sData.m_nSkillDiv == SkillData.C_SKILL_KIND_PSV) {
					tEdit.SetGuiText ("InfSkillDiv", "パッシブ");
					tEdit.SetGuiText ("InfStaminaValue", string.Empty);
				} else {
					tEdit.SetGuiText ("InfSkillDiv", "アクティブ");
					tEdit.SetGuiText ("InfStaminaValue", "消費ｽﾀﾐﾅ  " + sData.m_nStamina.ToString ());
				}	
				tEdit.SetGuiText ("InfSkillComment", sData.m_strComment);
				Image getImage = GameObject.Find ("InfSkillImage").GetComponent<Image> ();
				getImage.sprite = sData.GetImage ();
				getImage.color = new Color (1, 1, 1, 1);
			} else {
				tEdit.SetGuiText ("InfSkillName", string.Empty);
				tEdit.SetGuiText ("InfSkillDiv", string.Empty);
				tEdit.SetGuiText ("InfStaminaValue", string.Empty);
				tEdit.SetGuiText ("InfSkillComment", string.Empty);
				Image getImage = GameObject.Find ("InfSkillImage").GetComponent<Image> ();
				getImage.color = new Color (1, 1, 1, 0);
			}
		}
	}

	//スキルボタン生成　スキルデータ分のボタンを生成する
	public void CreateSkillButton( SkillData[] clsSkillArray, string strParent, string strHedString, ArrayList arrList )
	{
		//スキルパネル情報取得
		GameObject objParent = GameObject.Find (strParent);
		// nWork becomes each button's m_nSubInf: 0 for the equipped list and 1 for anything else.
		// SkillButtonColor reads the same value as nDiv.
		int nWork;
		if (strHedString ==	 "Equipe") {
			nWork = 0;
		} else {
			nWork = 1;
		}
		for (int iCount = 0; iCount < clsSkillArray.Length; iCount++) {
			CreateSkillButton (clsSkillArray [iCount], objParent, strHedString, arrList, nWork);	//ボタンを生成する関数
		}
	}
		
	//スキルボタン作成の処理　装備ｽｷﾙ、付替ｽｷﾙ
	public void CreateSkillButton( SkillData clsSkill, GameObject objParent, string strHedString, ArrayList arrList, int nDispDiv )
	{
		TextEdit tEdit = new TextEdit ();
		//プレハブのスキルボタンをインスタンス化
		GameObject objTemp = 	(GameObject)Instantiate (Resources.Load ("Prefab/SkillChangeButton"));
		//名前はボタンの配置順を踏まえて設定する
		string objName = strHedString + "SkillButton_" + arrList.Count.ToString("000");
		objTemp.name = objName;
		// m_nButtonId carries the skill id, not the list position; SkilRelease and SkilEquipe read
		// it back from ticked buttons.
		objTemp.GetComponent<SkillButton> ().m_nButtonId = clsSkill.m_nSkillIdSkill;	//スキルIDをセットしておく
		objTemp.GetComponent<SkillButton> ().m_nSubInf = nDispDiv;					//自身の属性をセット

		tEdit.SetGuiText ( objName + "/CRSCSkillName", clsSkill.m_strName );	//名称をセット
		objTemp.GetComponent<Image>().color = m_ColorOff;					//ボタンをGray色に

		// The icon is found by path under the new button's name while the button is still an
		// unparented root object.
		Image getImage  = GameObject.Find (objName + "/Image").GetComponent<Image> ();
		getImage.sprite = clsSkill.GetImage ();
		getImage.color = new Color(1,1,1,1);
		//親オブジェクトが指定されていない場合は種別のパネルにセットする
		if (objParent != null) {
			// An explicit parent wins. With null, the Equipe prefix selects the equipped panel
			// found in Start, and any other prefix selects the wait panel.
			objTemp.transform.SetParent (objParent.transform, false);
		} else {
			if (strHedString == "Equipe") {
				objTemp.transform.SetParent (m_EquipeSkillPanel.transform, false);
			} else {
				objTemp.transform.SetParent (m_WaitSkillPanel.transform, false);
			}
		}
		//ボタン配列に自身を格納
		arrList.Add (objTemp);
	}

	//スキル解除の処理
	public void SkilRelease()
	{
		// Collects the skill ids of ticked, active equipped buttons and removes them from the
		// player's list. It then rebuilds both lists, refills HP and stamina, and moves bag items
		// over the limit to the bank.
		GameObject objTemp;
		Toggle objT2;
		ArrayList arrTemp = new ArrayList ();
		ArrayList arrPlayerSkill;

		//選択されたスキルを配列にまとめる
		for (int iCount = 0; iCount < m_EQSKLButtonArray.Count; iCount++) {
			objTemp = (GameObject)m_EQSKLButtonArray [iCount];
			if (objTemp.activeSelf == false) {
				continue;
			}
			objT2 = GameObject.Find (objTemp.name + "/EquipeCheck").GetComponent<Toggle> ();
			if (objT2.isOn == true) {
				arrTemp.Add (objTemp.GetComponent<SkillButton> ().m_nButtonId);
			}
		}

		// With nothing ticked there is no change and no rebuild.
		if (arrTemp.Count == 0) {
			return;
		}
		//プレイヤーデータから装備済スキルデータを参照
		arrPlayerSkill = GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo;
		//プレイヤーデータの該当スキルを削除する
		for (int iCount = 0; iCount < arrTemp.Count; iCount++) {
			// Every matching entry is removed. Stepping iCount2 back after RemoveAt rechecks the
			// element that shifted into that slot, so duplicates such as [5, 5] are both removed.
			for (int iCount2 = 0; iCount2 < arrPlayerSkill.Count; iCount2++) {
				if ((int)arrPlayerSkill [iCount2] == (int)arrTemp [iCount]) {
					arrPlayerSkill.RemoveAt (iCount2);
					iCount2--;
				}
			}
		}
		//スキル情報の更新処理
		SkillInitialize ();

		//ステータスのアップデート
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxHp;
		// As with HP just before, stamina is refilled to a maximum that SetRealStatus, run inside
		// SkillInitialize, has already recomputed for the new skill set.
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxStamina;

		//ボタン規定数を超えていたら倉庫へ移す
		SkillReleaseAndItemMove ();

		//終了
		return;
	}
	//スキル全解除の処理
	public void SkilAllRelease()
	{
		// Only ticks the checkbox on every active equipped button; nothing is removed until
		// SkilRelease reads those ticks.
		GameObject objTemp;
		Toggle objT2;
		ArrayList arrTemp = new ArrayList ();
		//選択されたスキルを配列にまとめる
		for (int iCount = 0; iCount < m_EQSKLButtonArray.Count; iCount++) {
			objTemp = (GameObject)m_EQSKLButtonArray [iCount];
			if (objTemp.activeSelf == false) {
				continue;
			}
			objT2 = GameObject.Find (objTemp.name + "/EquipeCheck").GetComponent<Toggle> ();
			objT2.isOn = true;
		}

	}

	//スキル装備の処理
	public void SkilEquipe()
	{
		// Moves ticked wait-list skills into the equipped list, with at most eight equipped in
		// total. It then rebuilds the lists, refills HP and stamina, and saves.
		GameObject objTemp;
		Toggle objT2;
		ArrayList arrTemp = new ArrayList ();
		ArrayList arrPlayerSkill;

		//選択されたスキルを配列にまとめる
		for (int iCount = 0; iCount < m_WTSKLButtonArray.Count; iCount++) {
			objTemp = (GameObject)m_WTSKLButtonArray [iCount];
			if (objTemp.activeSelf == false) {
				continue;
			}
			objT2 = GameObject.Find (objTemp.name + "/EquipeCheck").GetComponent<Toggle> ();
			if (objT2.isOn == true) {
				// The cap counts skills already equipped plus those collected so far. With 6
				// equipped and three ticked, the first two are collected; the third sees 6 + 2 =
				// 8, shows message 0 and stops, and the two collected are still equipped.
				if (GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count + arrTemp.Count >= 8) {

					MessageData.DispMessage ( 0 );	//メッセージを表示し、以下の処理はブレークする
					break;
				}
				arrTemp.Add (objTemp.GetComponent<SkillButton> ().m_nButtonId);
			}
		}
		// If the cap is reached before any skill is collected, nothing is added or saved.
		if (arrTemp.Count == 0) {
			return;
		}
		//プレイヤーデータに該当スキルを追加する
		arrPlayerSkill = GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo;
		for (int iCount = 0; iCount < arrTemp.Count; iCount++) {
			arrPlayerSkill.Add (arrTemp [iCount]);
		}

		//スキル情報の更新処理
		SkillInitialize ();

		//ステータスのアップデート
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxHp;
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxStamina;

		//現状保存の処理
		SaveClass.DataSave ();
	}

	//スキルボタンの更新処理
	public void SkillInitialize()
	{
		// Rebuilds the equipped buttons from scratch and recomputes which wait buttons are visible
		// under the current kind filter. It then refreshes the unit's real status and clears the
		// skill selection.
		SkillData sMstrData;
		GameObject objGO;

		//プレイヤーデータから装備済スキルを参照
		ArrayList arrEqSkNo = GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo;
		//スキルマスターを参照
		ArrayList arrSkMaster = GameMain.m_SkillMaster;

		//装備済スキルボタンを破棄
		for (int iCount = 0; iCount < m_EQSKLButtonArray.Count; iCount++) {
			((GameObject)m_EQSKLButtonArray [iCount]).name = "dest";
			// Destroy takes effect only at the end of the frame, so each old button is renamed
			// first. Otherwise GameObject.Find, looking up names that the new buttons reuse just
			// after, could return the dying object.
			GameObject.Destroy ((GameObject)m_EQSKLButtonArray [iCount]);
		}
		m_EQSKLButtonArray = new ArrayList ();	//装備済スキルボタンの初初期化

		//装備済スキルボタンの生成
		CreateEquipeButton ();
		//全装備可能スキルボタンの表示を設定する
		for (int iCount = 0; iCount < m_WTSKLButtonArray.Count; iCount++) {
			// Wait button i matches master entry i and m_SkillUse[i]. A skill flagged usable that
			// matches the filter is shown with its tick cleared; anything else is hidden.
			if ((bool)GameMain.m_PlayerData.m_SkillUse [iCount] == true) {
				//種別が選択中の選択種別と同じ
				if ((((SkillData)arrSkMaster [iCount]).m_nSkillDiv == m_DispSkillKind) || (m_DispSkillKind == SkillData.C_SKILL_KIND_ALL)) {
					((GameObject)m_WTSKLButtonArray [iCount]).SetActive (true);
					// The toggle is looked up by name after its button has been activated, since
					// Find ignores inactive objects; a failed lookup is skipped.
					objGO = GameObject.Find (("WaitSkillButton_" + iCount.ToString("000") + "/EquipeCheck"));
					if (objGO != null) {
						objGO.GetComponent<Toggle> ().isOn = false;
					}

				} else {	//それ以外は非表示にする
					((GameObject)m_WTSKLButtonArray [iCount]).SetActive (false);
				}
			} else {
				((GameObject)m_WTSKLButtonArray [iCount]).SetActive (false);
			}
		}
		if (m_WTSKLButtonArray == null) {
			m_WTSKLButtonArray = new ArrayList ();
		}

		//職業から装備出来る全スキルだけ再度可視化する
		for (int iCount = 0; iCount < GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobLevel; iCount++) {
			// The current job's skills up to its level are shown again even when not flagged
			// usable, so a job at level 3 re-shows slots 0 to 2. The pass after this one hides
			// every equipped skill, overriding both earlier passes.
			if (m_WTSKLButtonArray.Count == 0) {
				break;
			}
			// The job's skill id indexes the master directly, and the resulting id indexes the
			// wait list, again relying on id equal to master position.
			sMstrData = (SkillData)(GameMain.m_SkillMaster [GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_clsSkill [iCount].m_nSkillIdSkill]);
			//種別が選択中の選択種別と同じ or 選択中種別が「＊」の場合
			if ((sMstrData.m_nSkillDiv == m_DispSkillKind) || (m_DispSkillKind == SkillData.C_SKILL_KIND_ALL)) {
				((GameObject)m_WTSKLButtonArray [sMstrData.m_nSkillIdSkill]).SetActive (true);
				objGO = GameObject.Find (("WaitSkillButton_" + sMstrData.m_nSkillIdSkill.ToString("000") + "/EquipeCheck"));
				if (objGO != null) {
					GameObject.Find (("WaitSkillButton_" + sMstrData.m_nSkillIdSkill.ToString("000") + "/EquipeCheck")).GetComponent<Toggle> ().isOn = false;
				}
			}
		}
		//装備済みスキルは非表示にする
		for (int iCount = 0; iCount < arrEqSkNo.Count; iCount++) {
			((GameObject)m_WTSKLButtonArray [(int)arrEqSkNo [iCount]]).SetActive (false);
		}
		//スキルによって変化ステータスの再取得
		GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus ();

		// Any selection made before the rebuild is dropped, so a highlighted skill has to be
		// selected again afterwards.
		m_InfSkillIndex = -1;
	}

	//スキル表示変更の処理
	public void SkilKindChange( int nDispKind)
	{
		// Switches the wait-list filter: the chosen filter button turns yellow, the other two turn
		// white, and the lists are rebuilt through SkillInitialize.
		Button btnAll = GameObject.Find ("CRSCAllButton").GetComponent<Button> ();
		Button btnActive = GameObject.Find ("CRSCActiveButton").GetComponent<Button> ();
		Button btnPassive = GameObject.Find ("CRSCPassiveButton").GetComponent<Button> ();

		//表示状態を切り替えていなかった場合は早期リターン
		if (m_DispSkillKind == nDispKind) {
			// Choosing the filter already in use does nothing, not even a rebuild.
			return;
		}

		//全てを表示する場合
		if (nDispKind == SkillData.C_SKILL_KIND_ALL) {
			btnAll.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 0x00 / 255f);
			btnActive.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f);
			btnPassive.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f);
		}
		//アクティブのみを表示する場合
		else if (nDispKind == SkillData.C_SKILL_KIND_ACV) {
			btnAll.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f);
			btnActive.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 0x00 / 255f);
			btnPassive.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f);
		} else {
			// Any kind other than all or active is highlighted as passive.
			btnAll.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f);
			btnActive.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f);
			btnPassive.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 0x00 / 255f);
		}
		m_DispSkillKind = nDispKind;
		//スキルボタンの情報初期化を行う
		SkillInitialize();
	}

	//ボタンの色を試着状態のものに変更する
	public void SkillButtonColor (int nIndex, int nDiv)
	{
		//前回のボタンの色を普通のに変更する

		//装備欄
		if (m_InfSkillIndex != -1) {
			// With a previous selection, only that skill's buttons go back to grey: the equipped
			// button whose position holds the same id, and the wait button at that id. Equipped
			// positions line up with m_arrSkillNo because CreateEquipeButton sorts that list
			// before building. For nDiv 0, nIndex is an equipped-list position; otherwise it is a
			// skill id.
			for (int iCount = 0; iCount < GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count; iCount++) {
				if(m_InfSkillIndex == (int)GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo[iCount])
				{
					((GameObject)m_EQSKLButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;

				}
			}
			((GameObject)m_WTSKLButtonArray [m_InfSkillIndex]).GetComponent<Image> ().color = m_ColorOff;
		} else {
			//表示してるもの全てをグレーにする
			for (int iCount = 0; iCount < m_EQSKLButtonArray.Count; iCount++) {
				((GameObject)m_EQSKLButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;
			}
			//選択候補欄
			for (int iCount = 0; iCount < m_WTSKLButtonArray.Count; iCount++) {
				((GameObject)m_WTSKLButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;
			}
		}

		//選択されたボタンの色を変更する
		//装備欄
		if (nDiv == 0) {
			((GameObject)m_EQSKLButtonArray [nIndex]).GetComponent<Image> ().color = m_ColorOn;
		} else {
			((GameObject)m_WTSKLButtonArray [nIndex]).GetComponent<Image> ().color = m_ColorOn;
		}
	}

	//スキル付け替えによるアイテムの倉庫送りを管理する
	public void SkillReleaseAndItemMove ()
	{
		// Trims the bag down to m_BagItemMax, taking items from its end. Each surplus item goes to
		// the bank if the bank plus the remaining surplus still fits C_BNK_ITEM_NUM; otherwise it
		// is discarded. One message then reports both counts.
		int nCount;		//移動対象数
		int nRest;		//残りの移動対象数
		int nMoveNum;		//鞄から倉庫へ移した数
		int nDiscardNum;	//鞄から捨てた数

		nMoveNum = 0;
		nDiscardNum = 0;
		if (GameMain.m_PlayerData.m_BagItemMax < GameMain.m_PlayerData.m_BagItemArray.Count) {
			//移動対象分のループを行う
			nCount = (GameMain.m_PlayerData.m_BagItemArray.Count - GameMain.m_PlayerData.m_BagItemMax);
			// For example, with max 20, a bag of 23, a bank of 48 and a limit of 50, there are
			// three surplus items. The first sees 48 + 3 = 51, over the limit, and is discarded;
			// the next two each see 50 and are moved, so the bank ends at 50.
			nRest = nCount;
			for (int iCount = 0; iCount < nCount; iCount++) {

				//該当のアイテムが倉庫送りになるか
				if (GameMain.C_BNK_ITEM_NUM >= GameMain.m_PlayerData.m_BankItemArray.Count + nRest) {
					//倉庫へ移す
					MenuItemDisp mITD = GameMain.m_MenuArray [(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp> ();
					// The last bag item is added to the bank and then removed from the bag.
					GameMain.m_PlayerData.m_BankItemArray.Add(GameMain.m_PlayerData.m_BagItemArray [GameMain.m_PlayerData.m_BagItemArray.Count - 1]);
					GameMain.m_PlayerData.m_BagItemArray.RemoveAt (GameMain.m_PlayerData.m_BagItemArray.Count - 1);

					nRest--;
					nMoveNum++;
				}
				else{	//倉庫送りにならないなら消す
					GameMain.m_PlayerData.m_BagItemArray.RemoveAt (GameMain.m_PlayerData.m_BagItemArray.Count - 1);

					nRest--;
					nDiscardNum++;
				}
			}
		}

		//メッセージの表示を行う
		StringBuilder sB = new StringBuilder ();
		// When nothing was moved or discarded, the builder stays empty and no message appears.
		if (nMoveNum != 0) {
			sB.AppendLine ("持ち物が所持数限界を超えたため、" + nMoveNum + "個のアイテムを倉庫に移動しました" + Environment.NewLine);
		}
		if (nDiscardNum != 0) {
			sB.AppendLine ("倉庫の上限を超えたため、" + nDiscardNum + "個のアイテムを廃棄しました");
		}
		if (sB.ToString () != string.Empty) {
			MessageData mD = new MessageData (0, "アイテム所持数上限", sB.ToString());
			mD.DispMessage();
		}

	}

	/// <summary>
	/// Sorting m_arrSkillNo in place changes the stored order of the player's equipped skills and
	/// keeps the equipped buttons in ascending id order.
	/// </summary>
	public void CreateEquipeButton()
	{
		//装備済みスキルボタンの生成
		System.Collections.ArrayList arrTemp = new ArrayList ();

		GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Sort ();

		for (int iCount = 0; iCount < GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count; iCount++) {
			arrTemp.Add (SkillData.GetSkillFromMaster ((int)GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo [iCount]));
		}
		CreateSkillButton ((SkillData[]) arrTemp.ToArray (typeof(SkillData)), "CRSCEquipePanel/Panel", "Equipe", m_EQSKLButtonArray);
	}

	/// <summary>
	/// Builds one wait button per master entry, in master order. Older wait buttons are not
	/// destroyed here; SkillDispInit does that before a fresh build.
	/// </summary>
	public void CreateWaitButton()
	{
		ArrayList arrTemp = new ArrayList ();
		SkillButton.m_KeyStopFlg = true;
		//全装備可能スキルボタンの生成
		m_WTSKLButtonArray = new ArrayList ();
		CreateSkillButton ((SkillData[])GameMain.m_SkillMaster.ToArray (typeof(SkillData)), "CRSCWaitPanel/Panel", "Wait", m_WTSKLButtonArray);
	}

	//表示配列を初期化する
	public void SkillDispInit()
	{
		//nullチェック
		if (m_EQSKLButtonArray != null) {
			// Destroys both skill button lists if they exist and resets the filter and flags, so
			// the next UpdateSkill rebuilds everything. Start calls this before the skill page
			// exists.
			for (int iCount = 0; iCount < m_EQSKLButtonArray.Count; iCount++) {
				GameObject.Destroy((GameObject)m_EQSKLButtonArray [iCount]);
			}
		}
		if (m_WTSKLButtonArray != null) {
			for (int iCount = 0; iCount < m_WTSKLButtonArray.Count; iCount++) {
				GameObject.Destroy((GameObject)m_WTSKLButtonArray [iCount]);
			}
		}
		m_EQSKLButtonArray = new ArrayList ();
		m_WTSKLButtonArray = new ArrayList ();
		m_DispSkillKind = SkillData.C_SKILL_KIND_ALL;
		m_CreateSkillButton = false;
		m_CreateEqSkill = true;
		m_CreateWtSkill = true;

	}

	//職業調整画面右部 の更新処理
	public void UpdateJobDetail()
	{
		// Fills the job detail page for m_InfJobIndex, which must be a valid index into both the
		// player's job list and the job master; with -1 the list access throws. Level reads as
		// current over m_nMaxLevel + 1, so 2 of max 4 shows 2 / 5. At level m_nMaxLevel + 1, next
		// experience shows a dash instead of m_JobExpTable[job][level] minus experience.
		Job jInfo;
		Job jMstr;
		TextEdit tEdit = new TextEdit ();

		//職業データの格納
		jInfo = (Job)(GameMain.m_PlayerData.m_JobInfo [m_InfJobIndex]);
		jMstr = (Job)(GameMain.m_JobMaster [m_InfJobIndex]);

		//名称の表示
		tEdit.SetGuiText ("CRJobName", jInfo.m_strName);
		//レベルの表示
		tEdit.SetGuiText ("DtlJobLevel", jInfo.m_nJobLevel + " / " + (jInfo.m_nMaxLevel + 1));
		//説明の表示
		tEdit.SetGuiText ("CRJobComment", jMstr.m_strComment);
		//ステータスの表示
		tEdit.SetGuiText ( "CRJobHpValue", jInfo.m_clsIniStatus.m_nMaxHp.ToString() );
		// Stats here come from the player's job entry, while the comment text comes from the
		// master.
		tEdit.SetGuiText ( "CRStrValue", jInfo.m_clsIniStatus.m_nStr.ToString() );
		tEdit.SetGuiText ( "CRVitValue", jInfo.m_clsIniStatus.m_nVit.ToString() );
		tEdit.SetGuiText ( "CRDexValue", jInfo.m_clsIniStatus.m_nDex.ToString() );
		tEdit.SetGuiText ( "CRAgiValue", jInfo.m_clsIniStatus.m_nAgi.ToString() );
		tEdit.SetGuiText ( "CRIntValue", jInfo.m_clsIniStatus.m_nInt.ToString() );
		tEdit.SetGuiText ( "CRLucValue", jInfo.m_clsIniStatus.m_nLuc.ToString() );
		tEdit.SetGuiText ( "CRMndValue", jInfo.m_clsIniStatus.m_nMnd.ToString() );

		/*** 経験値の場合の条件分岐 ***/
		//先に全経験値を表示させておく
		tEdit.SetGuiText ( "CRJobAllExpValue", jInfo.m_lExp.ToString() );
		//最大レベルで条件分岐
		if (jInfo.m_nMaxLevel + 1 != jInfo.m_nJobLevel) {
			//次の経験値を表示
			tEdit.SetGuiText ( "CRJobNextExpValue", (GameMain.m_JobExpTable[jInfo.m_nJobNo][jInfo.m_nJobLevel] - jInfo.m_lExp).ToString() );
		} else {
			//最大レベルの場合は表示しない
			tEdit.SetGuiText ( "CRJobNextExpValue", "－" );
		}

		//スキルの表示
		SkillData[] tempSkill = ((Job)GameMain.m_PlayerData.m_JobInfo [m_InfJobIndex]).m_clsSkill;
		// Skill slot i is unlocked when level - 1 >= i, so level 3 unlocks slots 0 to 2, labelled
		// LV1 to LV3. Locked slots show grey masked text, a hidden icon and -1 as the comment
		// target; null slots are cleared.
		for (int iCount = 0; iCount < tempSkill.Length; iCount++) {
			if (tempSkill [iCount] != null) {
				//取得条件でスキル情報の表示を制御する
				if (jInfo.m_nJobLevel - 1 >= iCount) {
					tEdit.SetGuiText ("CRJobSkillValue_" + iCount, "LV" + (iCount + 1) + "   " + tempSkill [iCount].m_strName);
					tEdit.SetGuiColor ("CRJobSkillValue_" + iCount, 0f, 0f, 0f, 1f);
					GameObject.Find ("CRJobSkill_" + iCount).GetComponent<SkillCommentDisp> ().m_SkillNo = tempSkill [iCount].m_nSkillIdSkill;
					//画像の表示
					Image getImage  = GameObject.Find ("CRJobSkillImage_" + iCount.ToString ()).GetComponent<Image>();
					getImage.sprite = tempSkill [iCount].GetImage ();
					getImage.color = new Color(1,1,1,1);
				} else {	//条件が足らない場合
					tEdit.SetGuiText ("CRJobSkillValue_" + iCount, "LV" + (iCount + 1) + "   ？？？");
					tEdit.SetGuiColor ("CRJobSkillValue_" + iCount, 0.5f, 0.5f, 0.5f, 1f);
					GameObject.Find ("CRJobSkill_" + iCount).GetComponent<SkillCommentDisp> ().m_SkillNo = -1;

					//画像の表示
					Image getImage  = GameObject.Find ("CRJobSkillImage_" + iCount.ToString ()).GetComponent<Image>();
					getImage.color = new Color(1,1,1,0);
				}
			} else {
				tEdit.SetGuiText ("CRJobSkillValue_" + iCount, string.Empty);
				//画像の表示
				Image getImage  = GameObject.Find ("CRJobSkillImage_" + iCount.ToString ()).GetComponent<Image>();
				getImage.color = new Color(1,1,1,0);
			}
		}

	}
	//スキルを追加してよいか
	public void SkillSet (int nSkill)
	{
		// Equips skill slot nSkill of the selected job after four checks, in order. Fewer than
		// eight skills must be equipped; a job other than the current one must be at max level;
		// the job level must reach the slot's requirement; and the skill must not already be
		// equipped. Each failure shows a message and returns without change.
		Job jInfo;
		int nTempSkill;
		MessageData mD;

		//職業を格納する
		jInfo = (Job)(GameMain.m_PlayerData.m_JobInfo [m_InfJobIndex]);
		//スキルIDを格納
		nTempSkill = jInfo.m_clsSkill [nSkill].m_nSkillIdSkill;

		//装備可能数を超えた場合
		if (GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count >= 8) {
			mD = new MessageData ( 0, "装備上限", "装備中のスキル数が上限に達しているため装備できません");
			mD.DispMessage();
			return;
		}

		//装備しようとしている職業が現在の職業では無い
		if (GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobId != m_InfJobIndex) {
			//最大レベルになっていない
			if (jInfo.m_nJobLevel - 1 != jInfo.m_nMaxLevel) {
				mD = new MessageData( 0, "装備不可", "現在の職業でこのスキルを装備するためには" + jInfo.m_strName + "の職業レベルを最大にしてください");
				mD.DispMessage();
				return;
			}
		}

		//スキル取得条件数を現在の職業のレベルが超えていないか
		if (jInfo.m_nJobLevel - 1 < (jInfo.m_clsSkill [nSkill].m_nSkillIdJob % 10)) {
			// The requirement is the last decimal digit of the slot's m_nSkillIdJob. With 23 the
			// digit is 3, so level - 1 must be at least 3, meaning job level 4.
			mD = new MessageData ( 0, "装備不可", "職業レベルが足りないため装備できません");
			mD.DispMessage();
			return;
		}

		//既に装備している場合
		for (int iCount = 0; iCount < GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Count; iCount++) {
			if (nTempSkill == (int)GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo [iCount]) {
				mD = new MessageData ( 0, "装備中", "該当のスキルは既に装備されています");
				mD.DispMessage();
				return;
			}
		}
		//プレイヤーデータにスキルデータを取り込む
		GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo.Add (nTempSkill);
		//画面にも反映させておく
		if(m_CreateSkillButton == true){
			// Buttons are rebuilt only if the skill page has already been built; otherwise its
			// first build reads the updated list.
			SkillInitialize ();
		}

		//ステータスのアップデート
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxHp;
		// HP and stamina are refilled to their current maxima before saving.
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowStamina = GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nMaxStamina;

		//セーブ処理
		SaveClass.DataSave ();
		//スキルを表示する
		mD = new MessageData( 0, "スキル装備", SkillData.GetSkillFromMaster(nTempSkill).m_strName + "を装備しました");
		mD.DispMessage();
		return;
	}

	//アイコン画像差分変更ページの情報を更新する
	public void UpdateImageChange()
	{
		// On the first call after Start, the prebuilt image buttons are attached to the list
		// panel. GameObject.Find locates that panel only while the image page is active.
		if (m_CreateImageButton == false) {
			//ボタンの数はハードコード気味なので要調整
			for (int iCount = 0; iCount < 101; iCount++) {
				((GameObject)m_ImgeButtonArray [iCount]).transform.SetParent (GameObject.Find ("ImageListPanel/Panel").transform, false);
				//配置した後でアクティブにしてやらんと、Awakeの処理が余計に走る
				((GameObject)m_ImgeButtonArray [iCount]).SetActive (true);
			}
			m_CreateImageButton = true;
		}
	}

	/// <summary>
	/// Builds the deck and card lists on first entry. After that, each frame shows the deck count,
	/// the limit, the special card's name and the selected card's details.
	/// </summary>
	public void UpdateDeck()
	{
		TextEdit tEdit = new TextEdit ();

		// The build waits for a non-null deck list. An empty deck skips the deck buttons and an
		// empty master skips the card list, but the flag is set either way.
		if (m_CreateCardButton == false && GameMain.m_PlayerData.m_BaseDeckArray != null) {
			//デッキポケット初期化処理
			if (GameMain.m_PlayerData.m_BaseDeckArray.Count > 0) {
				DeckInitialize ();
			}
			if (GameMain.m_CardMaster.Count > 0) {
				WaitCardInitialize();
			}
			//カード更新フラグを有効に設定
			m_CreateCardButton = true;
		}

		/***** カード付替 画面右上部 の更新処理 *****/
		tEdit.SetGuiText ("DeckNowValue", GameMain.m_PlayerData.m_BaseDeckArray.Count.ToString());
		tEdit.SetGuiText ("DeckNowMax", GameMain.m_PlayerData.m_DeckMax.ToString());
		tEdit.SetGuiText ("SpecialCard", "切り札：" + CardData.GetFromMaster(GameMain.m_PlayerData.m_SpecialCard).m_strName );
		/***** カード一覧画面 左下部 の更新処理 *****/
		CardData cData = null;
		// m_InfCardIndex is a position in the card master. A value of -1 clears the panel and
		// hides the icon through alpha.
		if (m_InfCardIndex != -1) {
			cData = (CardData)GameMain.m_CardMaster [m_InfCardIndex];
		}
		if (cData != null) {
			tEdit.SetGuiText ("InfCardName", cData.m_strName);
			tEdit.SetGuiText ("InfCardDiv", cData.GetTypeName());
			tEdit.SetGuiText ("InfCardComment", cData.m_strComment);
			tEdit.SetGuiText ("InfJobName", Job.GetJobMasterData (cData.m_nCardIdJob).m_strName );

			Image getImage = GameObject.Find ("InfCardImage").GetComponent<Image> ();
			getImage.sprite = cData.GetSprite();
			getImage.color = new Color(1,1,1,1);
		} else {
			tEdit.SetGuiText ("InfCardName", string.Empty);
			tEdit.SetGuiText ("InfCardDiv", string.Empty);
			tEdit.SetGuiText ("InfCardComment", string.Empty);
			Image getImage = GameObject.Find ("InfCardImage").GetComponent<Image> ();
			getImage.color = new Color(1,1,1,0);
			tEdit.SetGuiText ("InfJobName", string.Empty);
		}
	}

	/// <summary>
	/// Cuts the deck down to m_DeckMax. The loop step decrements and then increments i, so i stays
	/// at m_DeckMax and each pass removes the entry there until the count equals the limit. With
	/// limit 20 and 23 cards, three entries at position 20 are removed and a message reports the
	/// change.
	/// </summary>
	public void SkillReleaseAndCardRelease()
	{
		MessageData mD;
		if (GameMain.m_PlayerData.m_DeckMax < GameMain.m_PlayerData.m_BaseDeckArray.Count) {
			for (int i = GameMain.m_PlayerData.m_DeckMax; i < GameMain.m_PlayerData.m_BaseDeckArray.Count; i--, i++) {
				GameMain.m_PlayerData.m_BaseDeckArray.RemoveAt (i);
			}
			mD = new MessageData ( 0, "デッキ上限変更","デッキの上限が変更されたためデッキ構成が変更されています");
			mD.DispMessage();
		}
	}

	//カードボタン生成 ポケット分から生成する場合
	public void CreateCardButton( int nCardId, GameObject objParent, string strHedString, ArrayList arrList, int nDispDiv, int cardNum )
	{
		// Builds one card button under the given parent. nDispDiv is 0 for the deck list and 1 for
		// the wait list, as CardButtonColor's nDiv expects, and cardNum -1 leaves the count text
		// empty.
		TextEdit tEdit = new TextEdit ();
		//カードデータの取得
		CardData tPokitData = CardData.GetFromMaster(nCardId);
		GameObject objTemp;
		//プレハブのカードボタンをインスタンス化
		objTemp = 	(GameObject)Instantiate (Resources.Load ("Prefab/CardButton"));
		//名前は配置順を踏まえて設定する
		string objName = strHedString + "CardButton_" + arrList.Count.ToString("000");
		objTemp.name = objName;
		objTemp.GetComponent<CardButton> ().m_nButtonId = tPokitData.m_nCardIdCard;	//カードの主キーをカードIDとしておく
		objTemp.GetComponent<CardButton> ().m_nSubInf = nDispDiv;				//自身の属性をセット

		tEdit.SetGuiText ( objName + "/CardName", tPokitData.m_strName );	//カード名称をセット

		string objNum = string.Empty;
		// The count goes to both the text and its back copy, so the two always match; wait buttons
		// pass -1 and get empty text.
		if (cardNum != -1) {
			objNum = "× " + cardNum.ToString () + "枚";
		}
		tEdit.SetGuiText ( objName + "/CardNum", objNum);	//カード枚数をセット
		tEdit.SetGuiText ( objName + "/CardNum_Back", objNum);	//カード枚数をセット
		objTemp.GetComponent<Image>().color = m_ColorOff;						//ボタンをGray色に

		Image getImage  = GameObject.Find (objName + "/Image").GetComponent<Image> ();
		getImage.sprite = tPokitData.GetSprite();
		getImage.color = new Color(1,1,1,1);

		if (objParent != null) {
			objTemp.transform.SetParent (objParent.transform, false);
		} else {
			if (strHedString == "Deck") {
				objTemp.transform.SetParent (m_DeckCardPanel.transform, false);
			} else {
				objTemp.transform.SetParent (m_WaitCardPanel.transform, false);
			}
		}

		//ボタン配列に自身を格納
		arrList.Add (objTemp);
	}

	/// <summary>
	/// Removes only the first deck entry equal to the selected card, so one of two copies stays,
	/// then rebuilds the deck buttons.
	/// </summary>
	public void ReleaseCard()
	{
		//デッキにあるカード情報を解除
		for (int i = 0; i < GameMain.m_PlayerData.m_BaseDeckArray.Count; i++) {
			if ((int)GameMain.m_PlayerData.m_BaseDeckArray [i] == m_InfCardIndex) {
				GameMain.m_PlayerData.m_BaseDeckArray.RemoveAt (i);
				break;
			}
		}
		//カードポケット初期化処理
		DeckInitialize ();
	}
	/// <summary>
	/// Replaces the deck with a new empty list rather than clearing the old one, then rebuilds.
	/// </summary>
	public void AllReleaseCard()
	{
		//カードポケット初期化
		GameMain.m_PlayerData.m_BaseDeckArray = new ArrayList ();
		//カードポケット初期化処理
		DeckInitialize ();
	}
	/// <summary>
	/// Adds the selected card if the deck is under m_DeckMax and holds fewer than two copies of it.
	/// </summary>
	public void AddCard()
	{
		MessageData mD;
		if (GameMain.m_PlayerData.m_DeckMax <= GameMain.m_PlayerData.m_BaseDeckArray.Count ) {
			mD = new MessageData ( 0, "デッキ上限超過", "デッキの上限を超えるためカードの追加を行えません");
			mD.DispMessage();
			return;
		}

		int nCount = 0;
		for (int iCount = 0; iCount < GameMain.m_PlayerData.m_BaseDeckArray.Count; iCount++) {
			if (m_InfCardIndex == (int)GameMain.m_PlayerData.m_BaseDeckArray [iCount]) {
				nCount++;
			}
			// The copy check runs inside the loop and fires as soon as the second copy is counted,
			// so a deck holding [4, 4] rejects card 4.
			if (nCount >= 2) {
				mD = new MessageData ( 1, "カード上限超過", "デッキ内に同じカードは２枚までしか入れれません");
				mD.DispMessage();
				return;
			}
		}
		//ポケットへと追加
		GameMain.m_PlayerData.m_BaseDeckArray.Add (m_InfCardIndex);
		//カードポケット初期化処理
		DeckInitialize ();
	}
		//カードポケットボタンの更新処理
	public void DeckInitialize()
	{
		// Old deck buttons are renamed before the end-of-frame Destroy, so Find on the reused
		// names reaches only the new buttons.
		for (int iCount = 0; iCount < m_DeckButtonArray.Count; iCount++) {
			((GameObject)m_DeckButtonArray [iCount]).name = "dst";
			GameObject.Destroy ((GameObject)m_DeckButtonArray [iCount]);
		}
		m_DeckButtonArray = new ArrayList ();	//カードポケットボタンの初初期化

		int nCount = 0;
		// Sorting groups equal ids, and the loop then emits one button per run with the run's
		// length as the count. For example, [3, 3, 7] gives card 3 with count 2 and card 7 with
		// count 1. The inner comparison relies on each master card's m_nCardIdCard equalling its
		// own id, and m_CardMaster is indexed by id too.
		GameMain.m_PlayerData.m_BaseDeckArray.Sort ();
		while (nCount < GameMain.m_PlayerData.m_BaseDeckArray.Count) {
			int nCardId;
			int nWork=0;
			CardData card;

			nCardId = (int)GameMain.m_PlayerData.m_BaseDeckArray [nCount];
			while (nCardId == CardData.GetFromMaster ((int)GameMain.m_PlayerData.m_BaseDeckArray [nCount]).m_nCardIdCard) {
				nWork++;
				nCount++;
				if (nCount >= GameMain.m_PlayerData.m_BaseDeckArray.Count) {
					break;
				}
			}
			card = (CardData)GameMain.m_CardMaster [nCardId];
			CreateCardButton (card.m_nCardIdCard, m_DeckCardPanel, "Deck", m_DeckButtonArray, 0, nWork );
		}
	}
	//全カードボタンの更新処理
	public void WaitCardInitialize()
	{
		// Creates one wait button per master card whose owning job, found by indexing m_JobInfo
		// with m_nCardIdJob, is selectable. These buttons show no counts.
		for (int iCount = 0; iCount < m_CardButtonArray.Count; iCount++) {
			((GameObject)m_CardButtonArray [iCount]).name = "dst";
			GameObject.Destroy ((GameObject)m_CardButtonArray [iCount]);
		}
		m_CardButtonArray = new ArrayList ();	//カードポケットボタンの初初期化

		for (int nCount = 0; nCount < GameMain.m_CardMaster.Count; nCount++) {
			CardData card;
			card = (CardData)GameMain.m_CardMaster [nCount];
			if (((Job)GameMain.m_PlayerData.m_JobInfo [card.m_nCardIdJob]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT) {
				CreateCardButton (card.m_nCardIdCard, m_WaitCardPanel, "Wait", m_CardButtonArray, 1, -1 );
			}
		}
	}

	//ボタンの色を試着状態のものに変更する
	public void CardButtonColor (int nIndex, int nDiv)
	{
		//ボタンの色を普通のに変更する
		if (m_InfCardIndex != -1) {
			// With a previous selection, all deck buttons and the first wait button carrying that
			// id go grey; with none, every button in both lists does. Then the first button with
			// id nIndex, in the list chosen by nDiv, turns white. Deck buttons are one per
			// distinct id, so at most one of them matches.
			for (int iCount = 0; iCount < m_DeckButtonArray.Count; iCount++) {
					
				((GameObject)m_DeckButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;
			}
			for (int iCount = 0; iCount < m_CardButtonArray.Count; iCount++) {
				if (((GameObject)m_CardButtonArray [iCount]).GetComponent<CardButton> ().m_nButtonId == m_InfCardIndex) {
					((GameObject)m_CardButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;
					break;
				}
			}
		} else {
			//表示してるもの全てをグレーにする
			for (int iCount = 0; iCount < m_DeckButtonArray.Count; iCount++) {
				((GameObject)m_DeckButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;
			}
			//選択候補欄
			for (int iCount = 0; iCount < m_CardButtonArray.Count; iCount++) {
				((GameObject)m_CardButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOff;
			}
		}


		//選択されたボタンの色を変更する
		//装備欄
		if (nDiv == 0) {
			for (int iCount = 0; iCount < m_DeckButtonArray.Count; iCount++) {
				if (((GameObject)m_DeckButtonArray [iCount]).GetComponent<CardButton> ().m_nButtonId == nIndex) {
					((GameObject)m_DeckButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOn;
					break;
				}
			}
		} else {
			for (int iCount = 0; iCount < m_CardButtonArray.Count; iCount++) {
				if (((GameObject)m_CardButtonArray [iCount]).GetComponent<CardButton> ().m_nButtonId == nIndex) {
					((GameObject)m_CardButtonArray [iCount]).GetComponent<Image> ().color = m_ColorOn;
					break;
				}
			}
		}
	}

}
