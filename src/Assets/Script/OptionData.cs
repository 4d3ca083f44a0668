/*
 * Holds the player's option settings (per-panel UI layout, fast-forward, enemy level, volumes,
 * drag lock) and applies them to the game screen's panels and audio sources held in GameMain. Init
 * builds one UIOption record per panel, and UIInitialize collects the seven records into
 * m_UIOptionArray, whose slots are the C_OPT constants and hold the same objects as the named
 * m_UI_ fields. SetUIDisp, SetUIPos and SetScale read those records to set visibility, position,
 * scale and alpha, and SetSoundVolume copies the two volumes. These methods expect GameMain's
 * panels and sources to exist already. The static helpers change only the alpha of a colour and
 * keep its RGB.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// オプション情報クラス.
/// </summary>
[System.Serializable]
public class OptionData {

	/// <summary>
	/// UIオプションクラス.
	/// </summary>
	[System.Serializable]
	public class UIOption
	{
		/// <summary>
		/// Keeps the position as two separate floats; GetPos rebuilds the Vector2 from them.
		/// </summary>
		public void SetPos(Vector2 vec){
			m_PosX = vec.x;
			m_PosY = vec.y;
		}

		public Vector2 GetPos(){
			return new Vector2(m_PosX, m_PosY);
		}

		/// <summary>
		/// This form gives a visible entry with zero scale and zero alpha; Init sets the real
		/// per-panel defaults through the other constructor.
		/// </summary>
		public UIOption(){
			m_Index = 0;
			m_PosX = 0.0f;
			m_PosY = 0.0f;
			m_Name = string.Empty;
			m_DispFlag = true;
			m_Width = 0.0f;
			m_Height = 0.0f;
			m_BackAlpha = 0.0f;
			m_FrontAlpha = 0.0f;
		}

		public UIOption(int index,float posX,float posY,string name,bool disp,float width,float height,float backAlpha,float frontAlpha){
			m_Index = index;
			m_PosX = posX;
			m_PosY = posY;
			m_Name = name;
			m_DispFlag = disp;
			m_Width = width;
			m_Height = height;
			m_BackAlpha = backAlpha;
			m_FrontAlpha = frontAlpha;
		}
		
		/// <summary>
		/// The fields are public so the serializable class can store them; m_Width and m_Height are
		/// applied as scale factors by ObjectScaleChange, and the two alphas are Unity colour
		/// components from 0 to 1.
		/// </summary>
		public int m_Index;			// インデックス
		public float m_PosX;			// X座標
		public float m_PosY;			// Y座標
		public string m_Name;		// UIの名前
		public bool m_DispFlag;		// UI表示フラグ
		public float m_Width;		// 横幅
		public float m_Height;		// 縦幅
		public float m_BackAlpha;	// 背景透明度
		public float m_FrontAlpha;	// 前景透明度
	}

	// 足元情報番号
	public const int C_ITEM_GET = 0;		// アイテム入手
	public const int C_ITEM_FOOT = 1;		// アイテム足元
	public const int C_ITEM_NON = 2;		// ゲームアイテム無

	// UIInfo所属番号
	public const int C_OPT_CONTROL = 0;		// コントロールパネル
	/// <summary>
	/// The C_OPT values are also the slot numbers of m_UIOptionArray and the switch keys in Init
	/// and SetUIDisp, so renumbering them changes which panel each slot drives.
	/// </summary>
	public const int C_OPT_MESSAGE = 1;		// メッセージログ
	public const int C_OPT_SKILL = 2;		// スキルパネル
	public const int C_OPT_MAP = 3;			// マップパネル
	public const int C_OPT_FOOT = 4;		// 足元コマンド
	public const int C_OPT_FRIEND = 5;		// 味方パネル
	public const int C_OPT_CARD = 6;		// カードパネル

	/// <summary>
	/// UIInitialize fills this with references to the same objects as the m_UI_ fields, so editing
	/// an array slot edits the matching named field and the other way round.
	/// </summary>
	public UIOption[] m_UIOptionArray;	// UIオプション情報配列

	public UIOption m_UI_Control;		// コントロールパネル
	public UIOption m_UI_Message;		// メッセージログ
	public UIOption m_UI_Skill;			// スキルパネル
	public UIOption m_UI_Map;			// マップパネル
	public UIOption m_UI_Foot;			// 足元コマンド
	public UIOption m_UI_Friend;		// 味方パネル
	public UIOption m_UI_Card;			// カードパネル

	public int m_HighSpeedFrame;	// 加速時の早送り時のフレーム数
	public int m_HighSpeedDefault;	// 加速のデフォルト倍率
	public bool m_UIFix;			// UIの位置の固定

	public int m_EnemyLevel;	// 低いかそうでないか

	public float m_BGM_Volume;	// BGMのボリューム
	public float m_SE_Volume;	// SEのボリューム

	public int m_ItemOnMotion;	// 足元に何か持っているときモーションを挟むか

	public int m_VersionCode;	// バージョンコード

	/// <summary>
	/// The constructor does not set this, so it starts false; SetScale copies it into each panel's
	/// MouseDrag and Collider2D enabled state, so false means the panels cannot be dragged.
	/// </summary>
	public bool m_UIStop;		// UIのドラッグ移動の可否
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public OptionData () {
		// 初期化処理
		UIInitialize ();
		// By this point UIInitialize has already created all seven panel records; the rest of the
		// constructor only sets scalar defaults.
		m_UIFix = false;
		m_HighSpeedFrame = 4;	// 早送り時のフレーム数
		m_EnemyLevel = 0;						// 高い(0)、低い(1)
		m_BGM_Volume = 0.5f;	// デフォルトで音量は半分
		m_SE_Volume = 0.5f;

		m_ItemOnMotion = 0;	// 2:何も持ってない時モーションあり	else モーションなし

		m_HighSpeedDefault = 1;	// 早送りのデフォルト倍率

		m_VersionCode = 0;	// 説明画面世代管理
	}

	/// <summary>
	/// UIの情報を初期化.
	/// </summary>
	public void UIInitialize(){
		// Init(i) assigns the matching m_UI_ field for each C_OPT value from 0 to 6, and the array
		// is then rebuilt from those fields, so calling this again resets every panel to its
		// defaults and replaces the array.
		for (int i = 0; i < 7; ++i) {
			Init (i);
		}
		m_UIOptionArray = new UIOption[7];
		m_UIOptionArray [0] = m_UI_Control;
		m_UIOptionArray [1] = m_UI_Message;
		m_UIOptionArray [2] = m_UI_Skill;
		m_UIOptionArray [3] = m_UI_Map;
		m_UIOptionArray [4] = m_UI_Foot;
		m_UIOptionArray [5] = m_UI_Friend;
		m_UIOptionArray [6] = m_UI_Card;
	}

	/// <summary>
	/// ゲーム画面のUIを、オプションの情報から表示をさせる.
	/// </summary>
	public void SetUIDisp(){
		// Reads the shared GameMain.m_OptionData instead of this instance, and starts at 1, so the
		// control panel in slot 0 is never shown or hidden here.
		for (int i = 1; i < GameMain.m_OptionData.m_UIOptionArray.Length; ++i) {
			OptionData.UIOption option = GameMain.m_OptionData.m_UIOptionArray [i];
			switch (i) {
			case OptionData.C_OPT_MESSAGE:
				GameMain.m_MessageLogPanel.SetActive (option.m_DispFlag);
				break;
			case OptionData.C_OPT_SKILL:
				GameMain.m_DSkillPanel.SetActive (option.m_DispFlag);
				break;
			case OptionData.C_OPT_MAP:
				GameMain.m_MapPanel.SetActive (option.m_DispFlag);
				break;
			case OptionData.C_OPT_FRIEND:
				GameMain.m_FriendPanel.SetActive (option.m_DispFlag);
				break;
			case OptionData.C_OPT_FOOT:
				GameMain.m_FootCommand.SetActive (option.m_DispFlag);
				break;
			case OptionData.C_OPT_CARD:
                // カードモードが可能な場合のみ（節を越えた時はfalseに、デフォルトのままだとtrue）
				if (((Job)GameMain.m_PlayerData.m_JobInfo [Job.C_BTN_JOB_DUEL]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT) {
					GameMain.m_CardPanel.SetActive (option.m_DispFlag);
					GameMain.m_ControlPanel.transform.Find ("CardDispButton").gameObject.SetActive(true);
				} else {
					GameMain.m_CardPanel.SetActive (false);
					GameMain.m_ControlPanel.transform.Find ("CardDispButton").gameObject.SetActive (false);
				}
				break;
			}
		}
	}

	/// <summary>
	/// ゲーム画面のUIを、オプションの情報から位置を割り出して移動させる.
	/// </summary>
	public void SetUIPos(){
		// The control panel is placed 340 higher than its stored position, so the default (120,
		// -415) lands at (120, -75); the other panels use their stored position as it is, and the
		// map panel is not moved here.
		GameMain.m_ControlPanel.GetComponent<RectTransform> ().localPosition = new Vector2(m_UI_Control.m_PosX,m_UI_Control.m_PosY+340.0f);
		GameMain.m_MessageLogPanel.GetComponent<RectTransform> ().localPosition = m_UI_Message.GetPos ();
		GameMain.m_DSkillPanel.GetComponent<RectTransform> ().localPosition = m_UI_Skill.GetPos ();
		GameMain.m_FootCommand.GetComponent<RectTransform> ().localPosition = m_UI_Foot.GetPos ();
		GameMain.m_FriendPanel.GetComponent<RectTransform> ().localPosition = m_UI_Friend.GetPos ();
		GameMain.m_CardPanel.GetComponent<RectTransform> ().localPosition = m_UI_Card.GetPos ();
	}

	/// <summary>
	/// ゲーム画面のUIを、オプションの情報から拡大率、透過率を割り出して大きさを設定させる.
	/// </summary>
	public void SetScale(){
		{
			// Each block handles one panel: where the panel has a child named Panel, dragging is
			// toggled from m_UIStop; the panel is scaled from its record; then m_BackAlpha goes to
			// backgrounds and m_FrontAlpha to icons or text.
			GameObject panel = GameMain.m_ControlPanel;
			// マウスドラッグのスクリプト設定
			panel.transform.Find("Panel").GetComponent<MouseDrag>().enabled = m_UIStop;
			panel.transform.Find("Panel").GetComponent<Collider2D>().enabled = m_UIStop;
			ObjectScaleChange (panel, m_UI_Control);
			ImageButton (panel, "ButtonPanel/LUButton");
			ImageButton (panel, "ButtonPanel/CUButton");
			ImageButton (panel, "ButtonPanel/RUButton");
			ImageButton (panel, "ButtonPanel/LCButton");
			ImageButton (panel, "ButtonPanel/RCButton");
			ImageButton (panel, "ButtonPanel/LDButton");
			ImageButton (panel, "ButtonPanel/CDButton");
			ImageButton (panel, "ButtonPanel/RDButton");
			ImageButton (panel, "ButtonPanel/AttackButton");
		}
		{
			GameObject panel = GameMain.m_MessageLogPanel;
			// マウスドラッグのスクリプト設定
			panel.transform.Find("Panel").GetComponent<MouseDrag>().enabled = m_UIStop;
			panel.transform.Find("Panel").GetComponent<Collider2D>().enabled = m_UIStop;
			ObjectScaleChange (panel, m_UI_Message);
			ImageColorChange (panel.GetComponent<Image> (), m_UI_Message.m_BackAlpha);
			TextColorChange(panel.transform.Find("MessageLog/MessageLogText").GetComponent<Text>(), m_UI_Message.m_FrontAlpha);
		}
		{
			ObjectScaleChange (GameMain.m_DSkillPanel, m_UI_Skill);
			// Covers the eight buttons DungeonSkillButton_0 to DungeonSkillButton_7. Each
			// background takes the back alpha, but the inner Image takes the front alpha only when
			// m_KeyNo is not -1, so buttons with -1 keep their icon alpha.
			for (int i = 0; i < 8; ++i) {
				GameObject button = GameMain.m_DSkillPanel.transform.Find ("DSkillButtonPanel/DungeonSkillButton_" + i).gameObject;
				ImageColorChange (button.GetComponent<Image> (), m_UI_Skill.m_BackAlpha);
				if (button.GetComponent<GameButton> ().m_KeyNo != -1) {
					ImageColorChange (button.transform.FindChild("Image").GetComponent<Image> (), m_UI_Skill.m_FrontAlpha);
				}
			}
		}
		{
			GameObject panel = GameMain.m_DSkillPanel;
			// マウスドラッグのスクリプト設定
			panel.transform.Find("Panel").GetComponent<MouseDrag>().enabled = m_UIStop;
			panel.transform.Find("Panel").GetComponent<Collider2D>().enabled = m_UIStop;
		}
		{
			GameObject panel = GameMain.m_MapPanel;
			ObjectScaleChange (panel, m_UI_Map);
			ImageColorChange (panel.GetComponent<Image> (), m_UI_Map.m_BackAlpha);
			foreach (Transform child in panel.transform) {
				Color col = child.GetComponent<Image> ().color;
				// Children whose colour is pure black keep their alpha, and every other child
				// takes the front alpha; with the defaults, the map background gets 0.01 and
				// coloured children get 0.4.
				if ( col.r == 0.0f &&  col.g == 0.0f && col.b == 0.0f) {

				} else {
					ImageColorChange (child.GetComponent<Image> (), m_UI_Map.m_FrontAlpha);
				}
			}
		}
		{
			GameObject panel = GameMain.m_FootCommand;
			// マウスドラッグのスクリプト設定
			panel.transform.Find("Panel").GetComponent<MouseDrag>().enabled = m_UIStop;
			panel.transform.Find("Panel").GetComponent<Collider2D>().enabled = m_UIStop;
			ObjectScaleChange (panel, m_UI_Foot);

			// The foot command buttons get the back alpha through their ColorBlock, and their Text
			// labels get the front alpha.
			ButtonAlphaBlockChange (panel.transform.Find ("GetButton").GetComponent<Button> (), m_UI_Foot.m_BackAlpha);
			ButtonAlphaBlockChange (panel.transform.Find ("UseButton").GetComponent<Button> (), m_UI_Foot.m_BackAlpha);
			ButtonAlphaBlockChange (panel.transform.Find ("ThrowButton").GetComponent<Button> (), m_UI_Foot.m_BackAlpha);
			ButtonAlphaBlockChange (panel.transform.Find ("DetailButton").GetComponent<Button> (), m_UI_Foot.m_BackAlpha);

			TextColorChange (panel.transform.Find ("GetButton/Text").GetComponent<Text> (), m_UI_Foot.m_FrontAlpha);
			TextColorChange (panel.transform.Find ("UseButton/Text").GetComponent<Text> (), m_UI_Foot.m_FrontAlpha);
			TextColorChange (panel.transform.Find ("ThrowButton/Text").GetComponent<Text> (), m_UI_Foot.m_FrontAlpha);
			TextColorChange (panel.transform.Find ("DetailButton/Text").GetComponent<Text> (), m_UI_Foot.m_FrontAlpha);
		}
		{
			GameObject panel = GameMain.m_FriendPanel;
			// マウスドラッグのスクリプト設定
			panel.transform.Find("Panel").GetComponent<MouseDrag>().enabled = m_UIStop;
			panel.transform.Find("Panel").GetComponent<Collider2D>().enabled = m_UIStop;
			ObjectScaleChange (panel, m_UI_Friend);
			// Scale applies to the whole friend panel, but the alphas go only to the buttons
			// inside CellPanel.
			panel = panel.transform.Find ("CellPanel").gameObject;
			TextButtonSetting (panel, m_UI_Friend);
		}
		{
			GameObject panel = GameMain.m_CardPanel;
			// マウスドラッグのスクリプト設定
			panel.transform.Find("Panel").GetComponent<MouseDrag>().enabled = m_UIStop;
			panel.transform.Find("Panel").GetComponent<Collider2D>().enabled = m_UIStop;
			ObjectScaleChange (panel, m_UI_Card);
			panel = panel.transform.Find ("HandCardPanel").gameObject;
			ImageColorChange (panel.GetComponent<Image> (), m_UI_Card.m_BackAlpha);
			// Each direct child of HandCardPanel is looked up for a child named Image; with the
			// defaults, the hand background gets 0.4 and each card image gets 0.7.
			foreach (Transform child in panel.transform) {
				ImageColorChange (child.Find ("Image").GetComponent<Image> (), m_UI_Card.m_FrontAlpha);
			}
		}
	}

    /// <summary>
    /// サウンドボリュームを値で設定する.
    /// </summary>
    public void SetSoundVolume(){
		// Each volume is written only when it differs from the source's current value; BGM and SE
		// are set independently.
		if (GameMain.m_BgmSource.volume != m_BGM_Volume) {
			GameMain.m_BgmSource.volume = m_BGM_Volume;
		}
		if (GameMain.m_SeSource.volume != m_SE_Volume) {
			GameMain.m_SeSource.volume = m_SE_Volume;
		}
	}

	/// <summary>
	/// Always uses the control panel's alphas, whatever object is passed in: the button's
	/// ColorBlock takes m_BackAlpha and its child Image takes m_FrontAlpha.
	/// </summary>
	private void ImageButton(GameObject go,string strName){
		ButtonAlphaBlockChange (go.transform.Find (strName).GetComponent<Button> (), m_UI_Control.m_BackAlpha);
		ImageColorChange (go.transform.FindChild (strName+"/Image").GetComponent<Image> (), m_UI_Control.m_FrontAlpha);
	}

	/// <summary>
	/// Only direct children that carry a Button are changed, taking the back alpha, and each direct
	/// child of such a button is set as a Text with the front alpha; children without a Button are
	/// skipped.
	/// </summary>
	public static void TextButtonSetting(GameObject go,UIOption uio){
		foreach (Transform child in go.transform) {
			Button btnChild = child.GetComponent<Button> ();
			if (btnChild == null) {
			} else {
				ButtonAlphaBlockChange (btnChild, uio.m_BackAlpha);
				foreach (Transform trText in child.transform) {
					TextColorChange(trText.GetComponent<Text>(), uio.m_FrontAlpha);
				}
			}
		}
	}

	/// <summary>
	/// UIオブジェクトが持つ負荷拡大縮小率から大きさを変更.
	/// </summary>
	/// <param name="go">UIオブジェクト.</param>
	/// <param name="uo">UIオプションクラス.</param>
	private void ObjectScaleChange(GameObject go,UIOption uo){
		// Width and height are scale factors, not pixel sizes, so the control panel's default of
		// 1.2 draws it 20 percent larger.
		go.transform.localScale = new Vector3 (uo.m_Width, uo.m_Height);
	}

	/// <summary>
	/// ボタンの押した後からの透過処理.
	/// </summary>
	/// <param name="btn">Button.</param>
	/// <param name="alpha">変更する透過値.</param>
	public static void ButtonAlphaBlockChange(Button btn,float alpha){
		// ColorBlock is a struct, so the edited copy has to be assigned back to colors to take
		// effect; highlighted is copied from normal so hovering shows the same alpha.
		ColorBlock cbColors = btn.colors;
		cbColors.normalColor = new Color(cbColors.normalColor.r, cbColors.normalColor.g, cbColors.normalColor.b, alpha);
		cbColors.highlightedColor = cbColors.normalColor;
		btn.GetComponent<Button>().colors = cbColors;
	}

	/// <summary>
	/// 画像の透過率を変更.
	/// </summary>
	/// <param name="img">Image.</param>
	/// <param name="alpha">変更する透過値.</param>
	public static void ImageColorChange(Image img,float alpha){
		// Color is a struct, so a new colour with the old RGB and the given alpha is assigned
		// back; TextColorChange does the same for Text.
		Color col;
		col = img.color;
		img.color=new Color(col.r,col.g,col.b,alpha);
	}

	/// <summary>
	/// テキストの透過率を変更.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="alpha">変更する透過値.</param>
	public static void TextColorChange(Text text,float alpha){
		Color col;
		col = text.color;
		text.color=new Color(col.r,col.g,col.b,alpha);
	}

	/// <summary>
	/// UIInfo配列の初期化処理.
	/// </summary>
	/// <returns>UIオプション情報.</returns>
	/// <param name="index">Index.</param>
	public UIOption Init(int index){
		// Returns null for any index outside 0 to 6 and leaves every field unchanged.
		UIOption uio = null;

		switch (index) {
		case C_OPT_CONTROL:
			// The arguments are index, X, Y, name, visible, scale X, scale Y, back alpha and front
			// alpha; only the control, message and map panels start visible.
			m_UI_Control = new UIOption (C_OPT_CONTROL, 120.0f, -415.0f, "コントロールパネル", true,1.2f,1.2f, 0.35f,1.0f);
			uio = m_UI_Control;
			break;
		case C_OPT_MESSAGE:
			m_UI_Message = new UIOption (C_OPT_MESSAGE, -95.0f, -212.0f, "メッセージログ", true,1.0f,1.0f,0.4f,1.0f);
			uio = m_UI_Message;
			break;
		case C_OPT_SKILL:
			m_UI_Skill = new UIOption (C_OPT_SKILL, 141.0f, 120.0f, "スキルパネル", false,1.0f,1.0f,0.35f,1.0f);
			uio = m_UI_Skill;
			break;
		case C_OPT_MAP:
			m_UI_Map = new UIOption (C_OPT_MAP, 0.0f, 0.0f, "地図パネル", true,1.0f,1.0f,0.01f,0.4f);
			uio = m_UI_Map;
			break;
		case C_OPT_FOOT:
			m_UI_Foot = new UIOption (C_OPT_FOOT, -150.0f, 5.0f, "足元コマンド", false,1.0f,1.0f,0.7f,1.0f);
			uio = m_UI_Foot;
			break;
		case C_OPT_FRIEND:
			m_UI_Friend = new UIOption (C_OPT_FRIEND, -130.0f, 170.0f, "味方パネル", false,1.0f,1.0f,0.4f,1.0f);
			uio = m_UI_Friend;
			break;
		case C_OPT_CARD:
			m_UI_Card = new UIOption (C_OPT_CARD, -140.0f, 0.0f, "カードパネル", false,1.0f,1.0f,0.4f,0.7f);
			uio = m_UI_Card;
			break;
		}
		return uio;
	}
}
