/*
 * Handles button presses across the menus, dialogs and dungeon screen. It keeps no state of its
 * own and instead reads and writes static state on GameMain and other shared classes. Each
 * instance carries a button id, a secondary value and a long value, and most handlers use them to
 * pick a list entry, an option value or a friend. Menu handlers fetch the character, item,
 * collection or other panel from GameMain.m_MenuArray by fixed index and hand the work to it.
 * Dialog handlers share one lifecycle: instantiate a prefab under MessageCanvas, show
 * GameMain.m_MessageObject and set GameButton.m_KeyStopFlg, then on yes or no destroy the dialog,
 * hide the message object and clear the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Sprites;

/// <summary>
/// Every public handler except StatusEquipeDetailDisp takes no arguments, so the context of a press
/// comes from the three public fields below, which Unity serializes per instance. The static
/// BagItemOneSort is the one member usable without an instance.
/// </summary>
public class ExtraButton : MonoBehaviour {

	// int
	public int m_nButtonId = 0;
	/// <summary>
	/// Secondary value whose meaning depends on the handler: which list a shop or bank entry
	/// belongs to (0 is the bag), the highlight position passed to ButtonColor in selection
	/// dialogs, an option value in the settings handlers, or the UI panel chosen in UISettingOpen.
	/// m_lValue below holds the friend id used by the monster rename and release handlers.
	/// </summary>
	public int m_nSubInf   = 0;

	// long
	public long m_lValue = 0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	// ステータス→画像変更ボタン
	public void ImageChangeButton(){

		// Only records the requested sub-page in GameMain.m_changeDispSub; no panel is touched in
		// this call.
		GameMain.m_changeDispSub = MenuCharacter.C_SUB_PAGE_IMG;

	}

	// ステータス→画像変更
	public void ImageButton(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();

		// 表示中の画像の色を白く
		GameObject objBeforeImage = (GameObject)MenuCharacter.m_ImgeButtonArray[menuChara.m_ImageIndex];
		// The previous highlight must be dimmed before m_ImageIndex is overwritten below, because
		// the old index is read from it. Pressing the button that is already selected dims it and
		// then restores it to full white.
		Image imgBefore = objBeforeImage.GetComponent<Image>();
		// Half gray at half alpha marks an unselected portrait; the selected one gets opaque white
		// further down.
		imgBefore.color = new Color (0.5f, 0.5f, 0.5f, 0.5f);

		// 画像変更の反映
		menuChara.m_ImageIndex 								        = m_nButtonId;
        // The index is written both to the menu and to the player unit, which keeps the menu's
        // highlight and the player's appearance in step.
        GameMain.m_PlayerData.m_PlayerUnit.m_nImageIndex = m_nButtonId;

        // 画像の設定
        string strImageDir = "image/Player/Player_" + GameMain.m_PlayerData.m_PlayerUnit.m_nImageIndex.ToString("000");
        // The path pads the index to three digits, so index 7 loads every sprite under
        // image/Player/Player_007. LoadAll returns an array, which replaces the player's sprite
        // set.
        GameMain.m_PlayerData.m_PlayerUnit.m_sprImage      = Resources.LoadAll<Sprite>(strImageDir);

        // 選択されたボタンの色を濃く
		GameObject objSelectImage = (GameObject)MenuCharacter.m_ImgeButtonArray[m_nButtonId];
		Image imgSelect = objSelectImage.GetComponent<Image>();
		imgSelect.color = new Color (1f, 1f, 1f, 1f);

	}

	// ステータス→名前変更ボタン
	public void NameChangeButtonSelect(){

		// 名前変更メッセージ
		GameObject objNCM = (GameObject)Instantiate((GameObject)Resources.Load("Prefab/NameChangeMessage"));
		// The dialog is renamed so the yes and no handlers can find and destroy it with
		// GameObject.Find by this exact name.
		string strName = "NameChangeMessage";
		objNCM.name = strName;
		// GameObject.Find skips inactive objects, so the message object is activated before
		// MessageCanvas is looked up.
		GameMain.m_MessageObject.SetActive(true);
		GameObject objNcmPanel = GameObject.Find ("MessageCanvas");
		// Passing false keeps the prefab's local position, rotation and scale relative to the
		// canvas instead of preserving its world placement.
		objNCM.transform.SetParent(objNcmPanel.transform, false);

	}

	// ステータス→名前変更ボタン　YES
	public void NameChangeButton_YES(){

		// The typed text is stored unchanged as the player's name; an empty field yields an empty
		// name.
		GameMain.m_PlayerData.m_PlayerUnit.m_strName = GameObject.Find ("NCMInput").GetComponent<InputField>().text;

		// 名前変更画面を削除
		Destroy(GameObject.Find("NameChangeMessage"));

		// マップ画面だったら
		if( GameMain.m_MessageObject != null ){
			// The message object is hidden and keys are released only when the message object
			// exists. The name is saved either way.
			GameMain.m_MessageObject.SetActive(false);
			GameButton.m_KeyStopFlg = false;
		}

		// Saving comes after the name is written and before LodingDisp.m_NameSetFlg is raised, so
		// the saved data already holds the new name.
		SaveClass.DataSave ();
		
		//現在のステータス画面を終了
		LodingDisp.m_NameSetFlg = true;
		
	}

	// ステータス→名前変更ボタン　No
	public void NameChangeButton_No(){
		// 名前変更画面を削除
		Destroy(GameObject.Find("NameChangeMessage"));
		// Cancelling leaves the player's name unchanged; it only closes the dialog and restores
		// key input.
		GameMain.m_MessageObject.SetActive(false);
		GameButton.m_KeyStopFlg = false;
	}

    // ステータス->モンスターの名前変更
    public void MonsNameChangeButton_YES() {

        // モンスター名変更
        FriendData fd  = GameMain.m_PlayerData.GetFriendData( m_lValue );
        // GetFriendData looks up the friend by this button's m_lValue. The typed name overwrites
        // that friend unit's name and is saved at once.
        fd.m_FriendUnit.m_strName = GameObject.Find ("NCMInput").GetComponent<InputField>().text;

        // 名前変更い画面を削除
        Destroy(GameObject.Find("NameChangeMessage"));

        // This path destroys the dialog and saves, but it leaves m_MessageObject and the key-stop
        // flag untouched.
        SaveClass.DataSave ();


    }

    /// <summary>
    /// Cancels the monster rename: only the dialog is destroyed and no data changes.
    /// </summary>
    public void MonsNameChangeButton_No() {

        // 名前変更い画面を削除
        Destroy(GameObject.Find("NameChangeMessage"));

    }

    // 装備リストをクリックして詳細を見る
    public void StatusEquipeDetailDisp( int nIndex) {
        // An empty equipment slot holds null, and pressing its entry then does nothing.
        if( GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[nIndex] != null ) {
            GameMain.EquipeDetailDisp(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[nIndex]);
        }
    }

	// ステータスを詳しく表示するメッセージ
	public void DispStatusDetail(){

        // メッセージを表示
		GameObject objStaDetail = (GameObject)Instantiate((GameObject)Resources.Load("Prefab/StatusDetailMessage"));
		// Named so it can be found later by name. It uses the same open sequence as the rename
		// dialog.
		string strName = "StatusDetailMessage";
		objStaDetail.name = strName;
		GameMain.m_MessageObject.SetActive(true);
		GameObject objStaDetailPanel = GameObject.Find ("MessageCanvas");
		objStaDetail.transform.SetParent(objStaDetailPanel.transform, false);

	}

	// ステータス→職業変更ボタン
	public void JobChangeButton(){

		// Only records the job sub-page request, like ImageChangeButton.
		GameMain.m_changeDispSub = MenuCharacter.C_SUB_PAGE_JOB;

	}

	// ステータス→職業変更ボタン→詳細表示
	public void JobChangeButton_YES(){

		// 現在の職業名
		string strBeforeJobName = GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_strName;
		
		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();

		// 職業未選択の場合
		if( menuChara.m_InfJobIndex == -1 ){
			// -1 means no job is highlighted in the list, so there is nothing to change to.
			return;
		}
		
		// 職業未取得の場合
		if( ( (Job)GameMain.m_PlayerData.m_JobInfo[menuChara.m_InfJobIndex] ).m_nSelectFlg != Job.C_JOB_STATUS_OKSELECT ){
			// Only jobs whose m_nSelectFlg equals Job.C_JOB_STATUS_OKSELECT can be taken.
			return;
		}
		
		// 既に就職している場合
		if( GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_nJobId == ( (Job)GameMain.m_JobMaster[menuChara.m_InfJobIndex] ).m_nJobId ){
			// The current job is compared by id against the master entry at the same index.
			// Choosing the current job again therefore neither resets status nor shows a message.
			return;
		}
		
		// 職業の変更
		GameMain.m_PlayerData.m_PlayerUnit.m_clsJob = (Job)GameMain.m_PlayerData.m_JobInfo[menuChara.m_InfJobIndex];

		// 基礎ステータスの再設定
		GameMain.m_PlayerData.m_PlayerUnit.PlayerStatusInit();

		// メッセージ
		MessageData clsM = new MessageData( 0, "職業変更", "職業を" + strBeforeJobName + "から" + GameMain.m_PlayerData.m_PlayerUnit.m_clsJob.m_strName + "に変更しました。" );
		// The message combines the name read before the swap with the new job's name, so the old
		// name has to be captured before m_clsJob is replaced.
		clsM.DispMessage();

		// セットしている情報が外れた場合
		System.Collections.ArrayList arrSetInfo = GameMain.m_PlayerData.m_PlayerUnit.m_arrSkillNo;
		// Skill slots whose skill has m_SkillUse set to false under the new job are removed.
		// RemoveAt shifts later slots down, so i steps back to recheck the shifted slot. With
		// slots [3,5,7] and skill 5 unusable, 5 is removed at i=1, i drops to 0, and the loop then
		// checks 7 at index 1.
		for(int i = 0; i < arrSetInfo.Count; i++) {
			// Null slots are skipped, not removed, so they keep their positions.
			if( arrSetInfo[i] != null && (bool)GameMain.m_PlayerData.m_SkillUse[(int)arrSetInfo[i]] == false ) {
				arrSetInfo.RemoveAt(i);
				--i;
			}
		}

		// Skill buttons are rebuilt only when the menu reports they have already been created.
		if( menuChara.m_CreateSkillButton ){
			menuChara.SkillDispInit();
		}

		// データのセーブ
		SaveClass.DataSave();

	}

	// Status->職業一覧
	public void JobChangeButton_Detail(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		
		// 職業未選択の場合
		if( menuChara.m_InfJobIndex == -1 ){
			// These are the same two checks as in JobChangeButton_YES: a job must be highlighted
			// and selectable before its detail page is requested.
			return;
		}
		
		// 職業未取得の場合
		if( ( (Job)GameMain.m_PlayerData.m_JobInfo[menuChara.m_InfJobIndex] ).m_nSelectFlg != Job.C_JOB_STATUS_OKSELECT ){
			return;
		}

		// 詳細画面の表示
		GameMain.m_changeDispSub = MenuCharacter.C_SUB_PAGE_JOB_DTL;

	}

	// Status->職業の一覧->戻る
	public void JobChangeButton_Return(){
		// Restores the mode and sub-page stored in GameMain.m_BeforeMode and m_BeforePage rather
		// than going to a fixed page.
		GameMain.m_dispMode			= GameMain.m_BeforeMode;
		GameMain.m_changeDispSub	= GameMain.m_BeforePage;
	}

	// ステータス→スキル解除ボタン
	public void SkillRelease(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		// The skill and card handlers below fetch the character menu, entry 1 of
		// GameMain.m_MenuArray, and hand the work to it.
		menuChara.SkilRelease ();

	}

	// ステータス→スキル全解除ボタン
	public void SkillAllRelease(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.SkilAllRelease ();

	}

	// ステータス→スキル装備ボタン
	public void SkillEquipe(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.SkilEquipe ();

	}

	// ステータス→スキル別情報全表示ボタン
	public void DispSkill_All(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		// -1 shows all skill kinds; the active and passive buttons below pass 1 and 0.
		menuChara.SkilKindChange (-1);

	}

	// ステータス→スキル別情報能動表示ボタン
	public void DispSkill_Active(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.SkilKindChange (1);

	}

	// ステータス→スキル別情報受動表示ボタン
	public void DispSkill_Passive(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.SkilKindChange (0);

	}

	// ステータス→スキル画面へのボタン
	public void MoveSkillPage(){

		// Both mode and sub-page are set, so this button switches to the character tab's skill
		// page from any menu tab.
		GameMain.m_changeDispMode = (int)GameMain.MenuMode.MNCHARACTERMODE;
		GameMain.m_changeDispSub  = MenuCharacter.C_SUB_PAGE_SKL;

	}

	// ステータス→スキルをスロットにセットする
	public void JobSkillSet(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		// This button's id is the argument passed to SkillSet.
		menuChara.SkillSet ( m_nButtonId );

	}

	// ステータス→カード解除ボタン
	public void ReleaseCard(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.ReleaseCard ();

	}

	// ステータス→カード全解除
	public void AllReleaseCard(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.AllReleaseCard ();

	}

	// ステータス→カード装備
	public void AddCard(){

		// StatusのGameObjectの取得
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		menuChara.AddCard ();
		
	}

	// ステータス→必殺カード装備
	public void SpecialCard(){

		// カードが選択されていなければ、スキップ
		if( GameMain.m_MenuArray[1].GetComponent<MenuCharacter>().m_InfCardIndex == -1 ){
			// -1 means no card is highlighted; the special card then stays as it was.
			return;
		}

		// The special card is stored as the menu's card index, not as a card object.
		GameMain.m_PlayerData.m_SpecialCard   = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>().m_InfCardIndex;

	}

	// バッグ→アイテム選択
	public void BagItemSelect(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// ソートモードでない場合
		if( menuDisp.m_SortingFlg == false ){

			// Outside sort mode a press simply selects: the highlight moves, the index is stored
			// and the info buttons are updated for it.
			menuDisp.BagBagButtonColor( m_nButtonId );
			menuDisp.m_InfBagIndex  = m_nButtonId;
			menuDisp.InfBttonControlBag();
			
		} else {

			// ソートモードの場合
			if( menuDisp.m_InfBagIndex == -1 ){

				// 何も選択されていない場合
				menuDisp.BagBagButtonColor( m_nButtonId );
				// In sort mode with nothing held, the first press selects the item to move, just
				// as in normal mode.
				menuDisp.m_InfBagIndex  = m_nButtonId;
				menuDisp.InfBttonControlBag();

			} else {

				// 選択中のアイテムがある場合
				BagItemOneSort( menuDisp.m_InfBagIndex, m_nButtonId );
				// After the move the held index is cleared, so the next press starts a new move.
				// BagItemOneSort has already rebuilt the bag display.
				menuDisp.m_InfBagIndex = -1;

			}


		}
	}

    // バッグ→仲間使用
    public void BagItemUse(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

        // The bag handlers below pass the menu's current bag selection, which holds -1 while
        // nothing is selected.
        menuDisp.BagItemUse ( menuDisp.m_InfBagIndex );

    }


    // バッグ->アイテム装備
    public void BagItemEquipe() {

        // StatusのGameObjectの取得
        MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

        menuDisp.ItemEquipe( menuDisp.m_InfBagIndex );

    }

	// バッグ→アイテム解除ボタン
	public void BagItemRelease(){
        // Unlike the handlers around it, this one uses the button's own id as the slot to release;
        // the second argument is 2.
        GameMain.m_PlayerData.m_PlayerUnit.ItemRelease(m_nButtonId, 2);
	}

	// バッグ→アイテム装備への移動
	public void MoveEquipe(){
		// 装備変更画面に移動
		GameMain.m_changeDispMode = (int)GameMain.MenuMode.MNITEMMODE;
		// Switches to the item tab's bag page.
		GameMain.m_changeDispSub  = MenuItemDisp.C_SUB_PAGE_BAG;
	}

	// バッグ→倉庫への移動
	public void BagToBank(){		

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		menuDisp.ItemBank ( menuDisp.m_InfBagIndex );
	}

	// Bag -> Sell
	public void BagToSel(){		

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// Sell takes the data list, its display-button list and the selected index. The shop
		// version passes -1 as the index instead.
		menuDisp.ItemSell( GameMain.m_PlayerData.m_BagItemArray, menuDisp.m_BagItemArray, menuDisp.m_InfBagIndex );
	}

    // バッグ->ゴミ箱
    public void BagItemTrash() {

        // StatusのGameObjectの取得
        MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

        menuDisp.ItemTrash(menuDisp.m_InfBagIndex);

    }

    // バッグ->捨てる
    public void BagItemThrow() {

        // StatusのGameObjectの取得
        MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

        menuDisp.ItemThrow(menuDisp.m_InfBagIndex);

    }

	// バッグからアイテム詳細を開く
	public void OpenBagEquipeDetail(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp           = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		// The selected bag entry is cast to ItemData before its kind is checked.
		ItemData     idBagTmp           = (ItemData)GameMain.m_PlayerData.m_BagItemArray[menuDisp.m_InfBagIndex];
		PlayerData   pd                 = GameMain.m_PlayerData;

		// アイテムの場合
		if( idBagTmp.m_nItemDivMain == (int)Item.E_MAIN_EQUIPE ){
				
				// Equipment opens the equipment detail. Any other entry with a nonzero friend
				// index is a carried monster and opens the monster view. Any remaining entry shows
				// nothing.
				GameMain.EquipeDetailDisp( idBagTmp );

		// モンスターの場合
		} else if( idBagTmp.m_nFriendArrayIndex != 0 ){

            // SetImage is called on the friend before it is displayed.
            GameMain.m_PlayerData.GetFriendData(idBagTmp.m_nFriendArrayIndex).SetImage();
			GameMain.PetMonsterDisp ( pd.GetFriendData(idBagTmp.m_nFriendArrayIndex), true);

		}

	}

	// ショップ→アイテム選択
	public void ShopItemSelect(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// 選択したボタンにより、表示を切り替え
		menuDisp.ShopButtonColor( m_nButtonId, m_nSubInf );

		// The index and the list it belongs to are stored together. OpenShopEquipeDetail reads
		// m_InfShopDisp as 0 for the bag and any other value for the shop master.
		menuDisp.m_InfShopIndex  = m_nButtonId;
		menuDisp.m_InfShopDisp   = m_nSubInf;

	}

	// ショップ→売却
	public void ShopToSel(){		

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		menuDisp.ItemSell( GameMain.m_PlayerData.m_BagItemArray, menuDisp.m_ShopBagArray, -1 );
		// After selling, the shop's bag-list buttons get their ids reassigned as list kind 0 from
		// the current list.
		menuDisp.ButtonIdResetShop ( menuDisp.m_ShopBagArray, "Bag", 0 );
	}

	// ショップ->一括売却
	public void ShopToAllSel(){
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		menuDisp.ItemAllSell ( GameMain.m_PlayerData.m_BagItemArray, menuDisp.m_ShopBagArray );
	}

	// ショップ→購入
	public void ShopToBuy(){		

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// Buying takes the shop master, the bag and its display list, the panel path for new
		// buttons, the list name, and the bag maximum as the capacity limit.
		menuDisp.ItemBuy( GameMain.m_ShopMaster, GameMain.m_PlayerData.m_BagItemArray, menuDisp.m_ShopBagArray,
		                "ITSPBagPanel/Panel", "Bag", GameMain.m_PlayerData.m_BagItemMax );
	}

	// ショップからアイテム詳細を開く
	public void OpenShopEquipeDetail(){
		
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// A value of 0 reads the entry from the bag; any other value reads it from the shop
		// master.
		if( menuDisp.m_InfShopDisp == 0 ){
			GameMain.EquipeDetailDisp( (ItemData)GameMain.m_PlayerData.m_BagItemArray[menuDisp.m_InfShopIndex] );
		} else{
			GameMain.EquipeDetailDisp( (ItemData)GameMain.m_ShopMaster[menuDisp.m_InfShopIndex] );
		}
		
	}

	// 倉庫→アイテム選択
	public void BankItemSelect(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// 選択したボタンにより、表示を切り替え
		menuDisp.BankButtonColor( m_nButtonId, m_nSubInf );

		// As in the shop, m_InfBankDisp is 0 for the bag list and any other value for the bank
		// list.
		menuDisp.m_InfBankIndex  = m_nButtonId;
		menuDisp.m_InfBankDisp   = m_nSubInf;

		menuDisp.InfBttonControlBank();

	}

	// 倉庫→移動(詰むの?)
	public void BankItem(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// 移動させる
		PlayerData pd = GameMain.m_PlayerData;
		// Moves the selected entry from the bag to the bank. The bank limit is
		// GameMain.C_BNK_ITEM_NUM and new buttons go under ITBKBankPanel/Panel. GetBankItem calls
		// the same method with both sides swapped and the bag limit.
		menuDisp.BankMove (  pd.m_BagItemArray,		   menuDisp.m_BankBagArray,
		                     pd.m_BankItemArray,       menuDisp.m_BankBankArray,
		                     "ITBKBankPanel/Panel",    "Bank",	GameMain.C_BNK_ITEM_NUM);

		// ButtonIDの再設定
		menuDisp.ButtonIdResetBank( menuDisp.m_BankBagArray, "Bag", 0 );
		// Both lists are renumbered, the bag as kind 0 and the bank as kind 1, because a move
		// changes positions in each.
		menuDisp.ButtonIdResetBank( menuDisp.m_BankBankArray, "Bank", 1 );

	}

	// 倉庫→全てのアイテム移動
	public void BankAllItem(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		// 移動させる
		PlayerData pd = GameMain.m_PlayerData;
		menuDisp.BankAllMove (pd.m_BagItemArray,       menuDisp.m_BankBagArray,
		                      pd.m_BankItemArray,      menuDisp.m_BankBankArray,
		                      "ITBKBankPanel/Panel",   "Bank", GameMain.C_BNK_ITEM_NUM);
	}

	// 倉庫→バッグへの移動
	public void GetBankItem(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		// 移動させる
		PlayerData pd = GameMain.m_PlayerData;
		// Reverse direction of BankItem: bank is the source and the bag maximum is the limit.
		menuDisp.BankMove (  pd.m_BankItemArray,			menuDisp.m_BankBankArray,
		                     pd.m_BagItemArray,       		menuDisp.m_BankBagArray,
		                     "ITBKBagPanel/Panel",    "Bag",	GameMain.m_PlayerData.m_BagItemMax);

		// ButtonIDの再設定
		menuDisp.ButtonIdResetBank( menuDisp.m_BankBagArray, "Bag", 0 );
		menuDisp.ButtonIdResetBank( menuDisp.m_BankBankArray, "Bank", 1 );

	}

	// Bank->Sell
	public void BankToSel(){		

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// The sell source follows m_InfBankDisp: 0 sells from the bag, any other value from the
		// bank.
		if( menuDisp.m_InfBankDisp == 0 ){
			menuDisp.ItemSell( GameMain.m_PlayerData.m_BagItemArray,  menuDisp.m_BankBagArray, -1 );
		} else{
			menuDisp.ItemSell( GameMain.m_PlayerData.m_BankItemArray, menuDisp.m_BankBankArray, -1 );
		}
	}

	// 倉庫からアイテム詳細を開く
	public void OpenBankEquipeDetail(){
		
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		// The same 0-is-bag rule picks which list the detail entry is read from.
		if( menuDisp.m_InfBankDisp == 0 ){
			GameMain.EquipeDetailDisp( (ItemData)GameMain.m_PlayerData.m_BagItemArray[menuDisp.m_InfBankIndex] );
		} else{
			GameMain.EquipeDetailDisp( (ItemData)GameMain.m_PlayerData.m_BankItemArray[menuDisp.m_InfBankIndex] );
		}
		
	}

	// お金を預ける、引き出すメッセージを表示する
	public void OpenBankMessage(){

		// メッセージ
		GameObject objMes = (GameObject)Instantiate((GameObject)Resources.Load("Prefab/GoldBankMessage"));
		// This dialog stops key input when it opens, which the rename dialog opener does not do.
		string strName = "GoldBankMessage";
		objMes.name = strName;
		GameMain.m_MessageObject.SetActive(true);
		objMes.transform.SetParent(GameObject.Find ("MessageCanvas").transform, false);
		GameButton.m_KeyStopFlg = true;

	}

	// アイテム合成を実行する
	public void UpgradeExecute(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		menuDisp.UpgradeExecute();

	}

	// アイテム合成器に入れる(Bag)
	public void MoveUpgradeFromBag(){

		// 装備選択画面に移動
		GameMain.m_changeDispMode		= (int)GameMain.MenuMode.MNITEMMODE;
		// Besides switching page, the item menu gets its repaint flag and the selected bag item as
		// m_UpgradeBefore.
		GameMain.m_changeDispSub			= MenuItemDisp.C_SUB_PAGE_UPD;
		
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		// 描画の更新
		menuDisp.m_UpgradeRepaint = true;
		// アイテムデータの取得
		menuDisp.m_UpgradeBefore  = (ItemData)GameMain.m_PlayerData.m_BagItemArray[menuDisp.m_InfBagIndex];
	}

	// アイテム合成器に入れる(Bank)
	public void MoveUpgradeFromBank(){

		// 装備選択画面に移動
		GameMain.m_changeDispMode		= (int)GameMain.MenuMode.MNITEMMODE;
		GameMain.m_changeDispSub			= MenuItemDisp.C_SUB_PAGE_UPD;
		
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		// 描画の更新
		menuDisp.m_UpgradeRepaint = true;

		// アイテムデータの取得
		if( menuDisp.m_InfBankDisp == 0 ){
			// The source list again follows m_InfBankDisp: 0 for the bag, any other value for the
			// bank.
			menuDisp.m_UpgradeBefore  = (ItemData)GameMain.m_PlayerData.m_BagItemArray[menuDisp.m_InfBankIndex];
		} else{
			menuDisp.m_UpgradeBefore  = (ItemData)GameMain.m_PlayerData.m_BankItemArray[menuDisp.m_InfBankIndex];
		}
	}

    // 図鑑->アイテムボタン選択
    public void ICButtonSelect() {
        // StatusのGameObjectの取得
        MenuCollection menuDisp = GameMain.m_MenuArray[3].GetComponent<MenuCollection>();

        // The search relies on m_ItemRecord being in ascending order, since it stops at the first
        // record above the button id. With records [2,5,9], button 5 is found and selected; button
        // 4 stops at 5 and leaves the selection unchanged.
        for (int i = 0; i < GameMain.m_PlayerData.m_ItemRecord.Count; ++i) {

            if ( (int)GameMain.m_PlayerData.m_ItemRecord[i] == m_nButtonId) {
                menuDisp.m_InfItemIndex = m_nButtonId;
                break;
            } else if ( (int)GameMain.m_PlayerData.m_ItemRecord[i] > m_nButtonId) {
                break;
            }

        }

    }

    // 図鑑->モンスターボタン選択
    public void MCButtonSelect() {
        // StatusのGameObjectの取得
        MenuCollection menuDisp = GameMain.m_MenuArray[3].GetComponent<MenuCollection>();

        // This is the same ascending-order search over the monster record. An id that was never
        // recorded leaves m_InfMonsterIndex as it was.
        for (int i = 0; i < GameMain.m_PlayerData.m_MonsterRecord.Count; ++i) {

            if ((int)GameMain.m_PlayerData.m_MonsterRecord[i] == m_nButtonId) {
                menuDisp.m_InfMonsterIndex = m_nButtonId;
                break;
            } else if ((int)GameMain.m_PlayerData.m_MonsterRecord[i] > m_nButtonId) {
                break;
            }

        }

    }

    // 図鑑->薬ボタン選択
    public void DrugButtonSelect() {
        // StatusのGameObjectの取得
        MenuCollection menuDisp = GameMain.m_MenuArray[3].GetComponent<MenuCollection>();

        // Only drugs marked true in m_DrugCollection can be selected.
        if( GameMain.m_PlayerData.m_DrugCollection[m_nButtonId] ){
            menuDisp.m_InfDrugIndex = m_nButtonId;
        }

    }

    // 図鑑->料理ボタン選択
    public void CoocButtonSelect() {
        // StatusのGameObjectの取得
        MenuCollection menuDisp = GameMain.m_MenuArray[3].GetComponent<MenuCollection>();

        // A dish is selectable if either of its two collection flags is set.
        if (GameMain.m_PlayerData.m_CookingCollection[m_nButtonId][0] || GameMain.m_PlayerData.m_CookingCollection[m_nButtonId][1]) {
            menuDisp.m_InfCookIndex = m_nButtonId;
        }

    }

    // 図鑑->伝説ボタン選択
    public void LCButtonSelect() {
        // StatusのGameObjectの取得
        MenuCollection menuDisp = GameMain.m_MenuArray[3].GetComponent<MenuCollection>();
        // Legend entries are selected without any record check.
        menuDisp.m_InfLegendIndex = m_nButtonId;

    }

    // その他->意図的歩行
    public void ChangeMoveSpeed() {
        // Besides the saved option, the static UnitData.C_FRM_MOVE_HIGH is overwritten.
        // ControlCheck therefore uses the new frame count whenever high speed is switched on
        // later.
        GameMain.m_OptionData.m_HighSpeedFrame = m_nSubInf;
        UnitData.C_FRM_MOVE_HIGH = m_nSubInf;
        SaveClass.OptionSave();
        MenuOther mo = GameMain.m_MenuArray[4].GetComponent<MenuOther>();
        // All buttons in the group are enabled and then the pressed one is disabled, so the
        // disabled button marks the current choice. The two option handlers below use the same
        // pattern.
        for(int i = 0;i < mo.m_SpeedButton.Length;i++)
            mo.m_SpeedButton[i].GetComponent<Button>().interactable = true;
        gameObject.GetComponent<Button>().interactable = false;

        // The current move speed changes at once only while the menu is open, which is game mode 2
        // as set by OpenMenu. High speed must also be on, meaning m_MoveFrame is not the low
        // value.
        if (GameMain.m_gameMode == 2 && UnitData.m_MoveFrame != UnitData.C_FRM_MOVE_LOW) {
            UnitData.m_MoveFrame = m_nSubInf;
        }

    }

    // その他->拾うモーション
    public void ChangeItemOnMotion() {
        // Stores the pickup-motion choice and saves options with the same radio-button pattern.
        GameMain.m_OptionData.m_ItemOnMotion = m_nSubInf;
        SaveClass.OptionSave();
        MenuOther mo = GameMain.m_MenuArray[4].GetComponent<MenuOther>();
        for (int i = 0; i < mo.m_ItemButton.Length; i++)
            mo.m_ItemButton[i].GetComponent<Button>().interactable = true;
        gameObject.GetComponent<Button>().interactable = false;

    }

    // その他->移動速度の初期値
    public void ChangeSpeedDefault() {
        // Stores the default high-speed choice and saves options with the same radio-button
        // pattern.
        GameMain.m_OptionData.m_HighSpeedDefault = m_nSubInf;
        SaveClass.OptionSave();
        MenuOther mo = GameMain.m_MenuArray[4].GetComponent<MenuOther>();
        for (int i = 0; i < mo.m_SpeedDefault.Length; i++)
            mo.m_SpeedDefault[i].GetComponent<Button>().interactable = true;
        gameObject.GetComponent<Button>().interactable = false;

    }

    // その他->UIの設定開く
    public void UISettingOpen() {

        // Opens the UI settings dialog with the usual sequence and stops key input.
        GameObject objSetting = (GameObject)Instantiate(Resources.Load("Prefab/UISettingMessage"));
        objSetting.name = "UISettingMessage";
        GameMain.m_MessageObject.SetActive(true);
        objSetting.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
        GameButton.m_KeyStopFlg = true;

        UISettingMessage ui = objSetting.GetComponent<UISettingMessage>();

        // m_nSubInf picks whose settings the dialog edits: 0 to 6 map to control, message, skill,
        // map, foot, friend and card. Any other value leaves m_Target unset.
        switch( m_nSubInf ) {
            case 0:
                ui.m_Target = GameMain.m_OptionData.m_UI_Control;
                break;
            case 1:
                ui.m_Target = GameMain.m_OptionData.m_UI_Message;
                break;
            case 2:
                ui.m_Target = GameMain.m_OptionData.m_UI_Skill;
                break;
            case 3:
                ui.m_Target = GameMain.m_OptionData.m_UI_Map;
                break;
            case 4:
                ui.m_Target = GameMain.m_OptionData.m_UI_Foot;
                break;
            case 5:
                ui.m_Target = GameMain.m_OptionData.m_UI_Friend;
                break;
            case 6:
                ui.m_Target = GameMain.m_OptionData.m_UI_Card;
                break;


        }

    }

    // その他->UIの配置(現在配置)
    public void UIPosSet() {

        // ゲーム中のみ有効
        if (GameMain.m_GameDispObject == null) {
            // Without the game display there are no live panels to read positions from, so nothing
            // is saved.
            return;
        }

        OptionData   od = GameMain.m_OptionData;

        od.m_UI_Control.SetPos( GameMain.m_ControlPanel.GetComponent<RectTransform>().localPosition );
        // The control panel's Y is stored 340 lower than its current local position; the other
        // panels are stored as read.
        od.m_UI_Control.m_PosY = od.m_UI_Control.m_PosY - 340f;
        od.m_UI_Message.SetPos( GameMain.m_MessageLogPanel.GetComponent<RectTransform>().localPosition );
        od.m_UI_Skill.SetPos( GameMain.m_DSkillPanel.GetComponent<RectTransform>().localPosition );
        od.m_UI_Map.SetPos( GameMain.m_MapPanel.GetComponent<RectTransform>().localPosition );
        od.m_UI_Foot.SetPos( GameMain.m_FootCommand.GetComponent<RectTransform>().localPosition );
        od.m_UI_Friend.SetPos( GameMain.m_FriendPanel.GetComponent<RectTransform>().localPosition );
        od.m_UI_Card.SetPos( GameMain.m_CardPanel.GetComponent<RectTransform>().localPosition );


        // Options are saved only after all seven positions are captured.
        SaveClass.OptionSave();

        MessageData md = new MessageData( 0,"UI現在配置記憶","UIの現在配置を記憶しました、次以降ダンジョンに入ったとき同じ場所にUIが配置されます");
        md.DispMessage();

    }

    // その他->UIの配置初期化
    public void UIInitialize() {

        // Defaults are restored first, then panel visibility and positions are applied, and only
        // then are options saved, so the saved data matches what is shown.
        GameMain.m_OptionData.UIInitialize();

        GameMain.m_OptionData.SetUIDisp();
        GameMain.m_OptionData.SetUIPos();
        SaveClass.OptionSave();

        MenuOther mo = GameMain.m_MenuArray[4].GetComponent<MenuOther>();
        // The option checkboxes in the other-menu are refreshed to show the reset values.
        mo.SetOptionToCheck();

        MessageData md = new MessageData(0, "UI設定初期化", "UIの設定を初期化し、画面のUIを再配置しました");
        md.DispMessage();

    }

    // アラートメッセージを閉じる
    public void DispAlertMessage() {

        // Any DungeonMessage present is removed along with this alert; if there is none, only the
        // alert closes.
        GameObject objDungeonMes = GameObject.Find("DungeonMessage");

        if (objDungeonMes != null)
            Destroy(objDungeonMes);

        // Destroy takes effect at the end of the frame, so the lines after it still run.
        Destroy(this.gameObject);
        GameMain.m_MessageObject.SetActive(false);
        GameButton.m_KeyStopFlg = false;

    }


    // 高速移動の切り替え
    public void ControlCheck() {

        // Each state sets all four frame counts together. The on state uses the high values, and
        // its move value may have been changed by ChangeMoveSpeed.
        if (gameObject.GetComponent<Toggle>().isOn) {
            UnitData.m_MoveFrame    = UnitData.C_FRM_MOVE_HIGH;
            UnitData.m_AtackFrame   = UnitData.C_FRM_ATTACK_HIGH;
            UnitData.m_DamageFrame  = UnitData.C_FRM_DAMAGE_HIGH;
            UnitData.m_FlyingFrame  = UnitData.C_FRM_FLYING_HIGH;

        } else {

            // Off uses the low move value and the default values for attack, damage and flying.
            UnitData.m_MoveFrame    = UnitData.C_FRM_MOVE_LOW;
            UnitData.m_AtackFrame   = UnitData.C_FRM_ATTACK_DEFF;
            UnitData.m_DamageFrame  = UnitData.C_FRM_DAMAGE_DEFF;
            UnitData.m_FlyingFrame  = UnitData.C_FRM_FLYING_DEFF;
		}

	}

	// メニュー画面へ移行
	public void OpenMenu(){
		
		// メニューを開く状態に変更
		GameMain.m_gameMode = 2;
		
		// メニューパネルを開く
		GameMain.m_objMenuBase.SetActive (true);
		
		// メニュー→下地、欄を張る
		GameMain.m_UnderPanel.SetActive (true);
		
		// メニューカテゴリー選択ボタンを表示する
		for(int i=0; i < GameMain.m_MenuArray.Length; i++){
			// The loop bound comes from m_MenuArray, so m_UnderButton needs at least as many
			// entries.
			GameMain.m_UnderButton[i].SetActive (true);
		}
		
		// スクロールバーを表示する
		GameMain.m_ScrollBar.SetActive (true);
		
		// 閉じるボタンを非表示
		GameMain.m_MenuBack.SetActive (false);

        // メニューボタン編
        UnderButton underButton = GameMain.m_UnderButton[(int)GameMain.MenuMode.MNITEMMODE].GetComponent<UnderButton>();
        // The item tab is selected as the starting tab.
        underButton.ButtonSelect(true);

		// スキルスロット関係非表示
		ArrayList arrTmp = GameMain.m_MenuButtonArray[(int)GameMain.MenuMode.MNCHARACTERMODE];
		((GameObject)arrTmp[1]).SetActive(false);
		((GameObject)arrTmp[2]).SetActive(false);
		// The job and skill buttons, and entries 1 and 2 of the character tab's button list, are
		// hidden when the menu opens.
		GameMain.m_MenuArray[(int)GameMain.MenuMode.MNCHARACTERMODE].GetComponent<MenuCharacter>().m_ButtonJob.SetActive(false);
		GameMain.m_MenuArray[(int)GameMain.MenuMode.MNCHARACTERMODE].GetComponent<MenuCharacter>().m_ButtonSkill.SetActive(false);
		
		// Entries 1 and 2 of the item tab's button list are hidden as well.
		arrTmp = GameMain.m_MenuButtonArray[(int)GameMain.MenuMode.MNITEMMODE];
		((GameObject)arrTmp[1]).SetActive(false);
		((GameObject)arrTmp[2]).SetActive(false);
		
		MenuItemDisp midisp = GameMain.m_MenuArray[(int)GameMain.MenuMode.MNITEMMODE].GetComponent<MenuItemDisp>();
		// The upgrade button is hidden unless the player's real status includes the
		// It.E_OTHER_PURSUIT type. This method never shows it, so otherwise it keeps its earlier
		// state.
		if( !GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList( It.E_OTHER_PURSUIT  ) ){
			midisp.m_BagInfButton[MenuItemDisp.C_BAG_INF_BTN_UPG].SetActive(false);
		}
		// Sell and bank are always hidden here, while trash and throw are always shown.
		midisp.m_BagInfButton[MenuItemDisp.C_BAG_INF_BTN_SEL].SetActive(false);
		midisp.m_BagInfButton[MenuItemDisp.C_BAG_INF_BTN_BNK].SetActive(false);
		
		midisp.m_BagTrashButton.SetActive (true);
		midisp.m_BagThrowButton.SetActive (true);
		
		// The control and map canvases are hidden while the menu is up.
		GameMain.m_ControlCanvas.SetActive(false);
        GameMain.m_MapCanvas.SetActive (false);

	}

	// 階段のメッセージで「はい」処理
	public void StairsYes(){

		// 次の階に移動する
		TrapData.MoveFloor();

		// 自分消える
		Destroy (this.gameObject);
		
		// パネル全消しメッセージ
		GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
		GameButton.m_KeyStopFlg = false;

	}

	// 階段のメッセージで「いいえ」処理
	public void StairsNo(){
		
		// 自分消える
		Destroy (this.gameObject);
		
		// パネル全消しメッセージ
		GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
		GameButton.m_KeyStopFlg = false;
		
	}

	// ダンジョンの階層に潜り続けるかのメッセージで「はい」処理
	public void ContinueYes(){

		// ダンジョンの周回数+1
		GameMain.m_AdvInf.m_DungeonLoopCnt++;

		// 現在の階は0階に
		GameMain.m_AdvInf.m_nNowFloor = 0;

		// 次の階に移動する
		TrapData.MoveFloor();

		// 自分消える
		Destroy (this.gameObject);
		
		// パネル全消しメッセージ
		GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
		GameButton.m_KeyStopFlg = false;

	}

	// ダンジョンの階層に潜り続けるかのメッセージで「いいえ」処理
	public void ContinueNo(){
		
		// 自分消える
		Destroy (this.gameObject);
		
		// パネル全消しメッセージ
		GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
		GameButton.m_KeyStopFlg = false;
		
	}

    // コントロール戻すときの処理
    public void ControlReturn() {

        // Re-applies the UI positions stored in options.
        GameMain.m_OptionData.SetUIPos();

    }

    // プレイ中帰還魔法するときのメッセージで「はい」処理
    public void ReturnYes() {

        // 基地に帰還する
        TrapData.ReturnBase();

        // 自分消える
        Destroy(GameObject.Find("ReturnMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
        GameButton.m_KeyStopFlg = false;

        // プレイヤーの行動権を消す
        GameMain.m_AdvInf.m_nNowFloor++;

    }

    // プレイヤの帰還魔法するときのメッセージで「いいえ」処理
    public void ReturnNo() {

        // 自分消える
        Destroy(GameObject.Find("ReturnMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
        GameButton.m_KeyStopFlg = false;

    }

    // プレイヤの死亡メッセージで戻ると言わしたら
    public void DeathReturn() {

        // 道具消滅
        GameMain.m_PlayerData.m_BagItemArray.Clear();

        // お金半分、装備外す
        GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold / 2;

        // After the bag is cleared and gold halved by integer division (1001 becomes 500), every
        // equipment slot is emptied before returning to base.
        for(int i = 0;i < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length;i++) {
            GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[i] = null;
        }

        // 基地に戻る
        TrapData.ReturnBase();

        // 自分消える
        Destroy(this.gameObject);

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
        GameButton.m_KeyStopFlg = false;

    }

    // プレイヤの死亡メッセージで続けると言わしたら
    public void DeathCm() {

        // Raising this flag is all that continuing after death does here; the death dialog is then
        // closed.
        UnityAdsScript.m_StartFlg = true;

        // 自分消える
        Destroy(GameObject.Find("DeathMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
        GameButton.m_KeyStopFlg = false;

    }

	// ダンジョン→降参ボタン
	public void SurrenderButtonSelect(){

		// 降参メッセージ
		GameMain.OpenMessage("SurrenderMessage");

	}

    // 降参メッセージで「はい」処理
    public void SurrenderYes(){

		// 道具消滅
		GameMain.m_PlayerData.m_BagItemArray.Clear();

		// 装備外す
		for(int i = 0;i < GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe.Length;i++) {
			// Surrender clears bag and equipment like death does, but leaves gold untouched.
			GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[i] = null;
		}
		
		// 基地に戻る
		TrapData.ReturnBase();
		
		// 自分消える
		Destroy (GameObject.Find ("SurrenderMessage"));
		
		// パネル全消しメッセージ
		GameMain.m_MessageObject.SetActive(false);
		
		// キー入力復元
		GameButton.m_KeyStopFlg = false;

	}

	// 降参メッセージで「いいえ」処理
	public void SurrenderNo(){
		
		// 自分消える
		Destroy (GameObject.Find ("SurrenderMessage"));
		
		// パネル全消しメッセージ
		GameMain.m_MessageObject.SetActive(false);
		
		// キー入力復元
		GameButton.m_KeyStopFlg = false;
		
	}

	// 向き変更ボタン
	public void ChangeDir(){

		// 向きを右回りに、90度変える
		UnitData pu = GameMain.m_PlayerData.m_PlayerUnit;
		// Turns clockwise: up, right, down, left, then up again. A direction that matches none of
		// the four stays unchanged.
		switch( pu.m_nDirection ){
			case UnitData.C_UP:
				pu.m_nDirection = UnitData.C_RIGHT;
				break;
			case UnitData.C_RIGHT:
				pu.m_nDirection = UnitData.C_DOWN;
				break;
			case UnitData.C_DOWN:
				pu.m_nDirection = UnitData.C_LEFT;
				break;
			case UnitData.C_LEFT:
				pu.m_nDirection = UnitData.C_UP;
				break;
		}

	}

	// マップ表示非表示ボタン
	public void MapDisp(){
		// The minimap panel is read from GameDisp, so this toggle needs the game display to exist.
		GameObject objMap = GameMain.m_GameDispObject.GetComponent<GameDisp>().m_MiniMapPanel;
		if( objMap.activeSelf ){
			objMap.SetActive (false);
		} else{
			objMap.SetActive (true);
		}
	}

	// スキル表示非表示ボタン
	public void SkillDisp(){
		if( GameMain.m_DSkillPanel.activeSelf ){
			GameMain.m_DSkillPanel.SetActive (false);
		} else{
			GameMain.m_DSkillPanel.SetActive (true);
		}
	}

	// コマンド表示非表示ボタン
	public void FootDisp(){
		// FootDisp and FootCommandDisp toggle the same panel in the same way.
		if( GameMain.m_FootCommand.activeSelf ){
			GameMain.m_FootCommand.SetActive (false);
		} else{
			GameMain.m_FootCommand.SetActive (true);
		}
	}

	// 友達表示非表示ボタン
	public void FriendDisp(){
		if( GameMain.m_FriendPanel.activeSelf ){
			GameMain.m_FriendPanel.SetActive (false);
		} else{
			GameMain.m_FriendPanel.SetActive (true);
		}
	}
	
	// カード表示非表示ボタン
	public void CardDisp(){
		if( GameMain.m_CardPanel.activeSelf ){
			GameMain.m_CardPanel.SetActive (false);
		} else{
			GameMain.m_CardPanel.SetActive (true);
		}
	}

	// 矢　attack
	public void ArrowExecute(){

		// エネミーターン時、処理終了
		if( GameDisp.m_EnemyTurn == true ){
			// Nothing is fired during the enemy turn.
			return;
		}

		// 矢の所持を調べる
		int nYa   = GameMain.m_PlayerData.CheckBag( It.E_OTHER_YA );
		// CheckBag returns -1 for a missing item, and that value is replaced by ItemData.C_NON_NUM
		// before the comparison.
		if( nYa == -1 ){
			nYa = ItemData.C_NON_NUM;
		}

		// 弾丸の所持を調べる
		int nBall = GameMain.m_PlayerData.CheckBag( It.E_OTHER_BULLET );
		// If neither ammo is carried, both values become C_NON_NUM and compare equal. The final
		// branch then reports the missing ammo without ending the turn.
		if( nBall == -1 ){
			nBall = ItemData.C_NON_NUM;
		}

		// 値の小さい方で判断
		// 矢を使う
		if (nYa < nBall) {
			((SkillData)GameMain.m_SkillMaster[Skill.E_ADV_USE_YA]).ExecuteSkill (Skill.E_EFFECT_FIELD, GameMain.m_PlayerData.m_PlayerUnit, null);

			// ターンのチェンジ
			GameDisp.ChangeTurn();

		} else if (nYa > nBall) {
			// 銃弾を使う
			((SkillData)GameMain.m_SkillMaster[Skill.E_ADV_USE_DAN]).ExecuteSkill (Skill.E_EFFECT_FIELD, GameMain.m_PlayerData.m_PlayerUnit, null);

			// ターンのチェンジ
			GameDisp.ChangeTurn();

		} else{
			// アイテムがない場合
			GameMain.SetMessageLog ( "矢、弾が持ち物にありません" );
		}

	}

	// 拾う、使う表示非表示ボタン
	public void FootCommandDisp(){
		if( GameMain.m_FootCommand.activeSelf ){
			GameMain.m_FootCommand.SetActive (false);
		} else{
			GameMain.m_FootCommand.SetActive (true);
		}
	}

	// 拾う、使う→拾うボタン
	public void FootCommand_Get(){
		// Pickup is allowed only while the bag holds fewer items than its maximum; a full bag
		// opens message type 5 instead.
		if( GameMain.m_PlayerData.m_BagItemMax > GameMain.m_PlayerData.m_BagItemArray.Count ){
			GameMain.m_PlayerData.m_PlayerUnit.ItemGet();
		} else{
			GameMain.ItemSelectDisp( (int)GameMain.MS_KIND.TYPE_MESSAGE5, null, null );
		}
	}

	// 拾う、使う→使うボタン
	public void FootCommand_Use(){

		// The cell under the player is read from the current map; an empty cell does nothing.
		MapData.CellData cdTmp = GameMain.m_AdvInf.m_NowMapData.GetCellData ( GameMain.m_PlayerData.m_PlayerUnit.m_clsPos );
		if( cdTmp.m_Item != null ){

			ItemData itemTmp = (ItemData)cdTmp.m_Item.m_Value;
			// Usable items are used with argument -1, the collection is updated, and the turn
			// passes.
			if( itemTmp.m_nItemDivMain == (int)Item.E_MAIN_USE ){

				// 使用
				itemTmp.UseItem( -1 );

				// アイテムの情報を更新
				ItemData.ItemCollectionUpdate( itemTmp );

				GameDisp.ChangeTurn();

			} else if( itemTmp.m_nItemDivMain == (int)Item.E_MAIN_EQUIPE ){

				// 装備
				int nRet = GameMain.m_PlayerData.m_PlayerUnit.ItemEquipe( itemTmp, (int)Unit.EQUIPE_INFO.BAG );

				// 中止の場合
				if( nRet == -1 ){
					// -1 from ItemEquipe means the equip was cancelled, and the floor item stays
					// where it is.
					return;
				}

				// Status is recomputed after the equipment change.
				GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();

				// The item is marked checked once equipped.
				if( itemTmp.m_bCheckFlg == false ){
					itemTmp.m_bCheckFlg = true;
				}

				GameMain.SetMessageLog ( itemTmp.GetName() + "を装備しました" );

				// アイテムウィンドウ
				MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

				// アイテムの情報を更新
				ItemData.ItemCollectionUpdate( itemTmp );

				// 足元のアイテム情報消去
				for(int i = 0;i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count;i++){
					// The floor item is found in the map's item list by position, then removed
					// from the list, the cell and the scene. Only the first match is removed.
					if( cdTmp.m_Item.m_Pos.Compare( ((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i]).m_Pos ) ){
						GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt (i);
						cdTmp.m_Item = null;
                        Destroy( cdTmp.m_ItemObject );
						cdTmp.m_ItemObject = null;
						break;
					}
				}

			} else{
				// Other item kinds only get a log line.
				GameMain.SetMessageLog( "使用/装備できるアイテムではありません" );
			}
		}

	}

	// 拾う、使う→投げるボタン
	public void FootCommand_Throw(){
		MapData.CellData cdTmp = GameMain.m_AdvInf.m_NowMapData.GetCellData ( GameMain.m_PlayerData.m_PlayerUnit.m_clsPos );
		if( cdTmp.m_Item != null ){
			// The throw acts on the floor item first. The item is then removed from the floor by
			// the same position search as in FootCommand_Use, and the turn passes.
			GameMain.m_PlayerData.m_PlayerUnit.ItemThrow ( (ItemData)cdTmp.m_Item.m_Value );
			for(int i = 0;i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count;i++){
				if( cdTmp.m_Item.m_Pos.Compare( ((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i]).m_Pos ) ){
					GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt (i);
					cdTmp.m_Item = null;
                    Destroy( cdTmp.m_ItemObject );
					cdTmp.m_ItemObject = null;
					break;
				}
			}
			
			GameDisp.ChangeTurn();

		}
	}

	// 拾う、使う→情報ボタン
	public void FootCommand_Detail(){
		
		MapData.CellData cdTmp = GameMain.m_AdvInf.m_NowMapData.GetCellData ( GameMain.m_PlayerData.m_PlayerUnit.m_clsPos );
		if( cdTmp.m_Item != null ){
			ItemData itemTmp = (ItemData)cdTmp.m_Item.m_Value;
			// Here a monster is a usable item with a nonzero friend index.
			if( itemTmp.m_nItemDivMain == It.E_MAIN_EQUIPE ){
				GameMain.EquipeDetailDisp ( (ItemData)cdTmp.m_Item.m_Value );
			} else if ( itemTmp.m_nItemDivMain == It.E_MAIN_USE && itemTmp.m_nFriendArrayIndex != 0 ){
				GameMain.m_PlayerData.GetFriendData(itemTmp.m_nFriendArrayIndex).SetImage();
				GameMain.PetMonsterDisp ( GameMain.m_PlayerData.GetFriendData(itemTmp.m_nFriendArrayIndex), true);
			}
		}
		
	}

	// チュートリアルで「次へ」ボタン
	public void tutoNext(){

		// -1 marks the last tutorial page. Keys are restored, and the message object is hidden
		// unless an item selection dialog is still open.
		if( m_nButtonId == -1 ){

			// 次がない場合
			GameButton.m_KeyStopFlg = false;
			if( GameMain.m_ItemSelectMessage == null ){
				GameMain.m_MessageObject.SetActive (false);
			}

		} else{

			// 次の表示
			DispTutorial();

		}

		// 表示を消す
		Destroy (this.gameObject);

	}

	// チュートリアル表示
	public void DispTutorial(){

		// The prefab number is one past this button's id, while the new object is named with the
		// id itself; with id 2, Tutorial/tuto3 is loaded and named tuto2.
		GameObject objTuto = (GameObject)Instantiate((GameObject)Resources.Load("Tutorial/tuto" + ( m_nButtonId + 1 ) ));
		string strName = "tuto" + m_nButtonId;
		objTuto.name = strName;
		GameMain.m_MessageObject.SetActive(true);
		objTuto.transform.SetParent(GameObject.Find ("MessageCanvas").transform, false);
		
		// キー入力停止
		GameButton.m_KeyStopFlg = true;

	}

	// バッグ→アイテムで「ソート」を押したとき
	public void BagItemSort(){

		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();

		// The bag is sorted in place with ItemData.ItemIdComp. Both bag and bank displays are
		// rebuilt, because the bank screen also lists bag items.
		GameMain.m_PlayerData.m_BagItemArray.Sort(new ItemData.ItemIdComp());

		menuDisp.BagItemInitialize();
		menuDisp.BankItemInitialize();

	}

	// 倉庫->倉庫アイテムで「ソート」を押したとき
	public void BankItemSort(){
		
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		// Only the bank display is rebuilt after a bank sort.
		GameMain.m_PlayerData.m_BankItemArray.Sort(new ItemData.ItemIdComp());
		
		menuDisp.BankItemInitialize();
		
	}
 
	// バッグ アイテムソートの移動
	public static void BagItemOneSort(int from, int to){

		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		ArrayList arrAfter = new ArrayList();
		// The held item is read from the old list before the new one is built.
		ItemData idTmp = (ItemData)GameMain.m_PlayerData.m_BagItemArray[from];
		
		// アイテムを配置する
		for( int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; i++ ){
			// Builds a new list by inserting the held item just before the entry at index to and
			// skipping it at index from. Bag [A,B,C,D] with from 0, to 2 becomes [B,A,C,D]; from
			// 3, to 1 becomes [A,D,B,C]; from equal to to leaves the order unchanged.
			if( i == to ){
				arrAfter.Add( idTmp );
			}
			if( i != from ){
				arrAfter.Add( GameMain.m_PlayerData.m_BagItemArray[i] );
			}
		}
		
		// The field is replaced by the new list rather than reordered, so any other reference to
		// the old ArrayList keeps the old order.
		GameMain.m_PlayerData.m_BagItemArray		  = arrAfter;
		menuDisp.BagItemInitialize();

	}

	// バッグ->バッグアイテムで「ソートモード」を押したとき
	public void BagBagSortMode(){
		
		// StatusのGameObjectの取得
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		
		// Entering sort mode shows the sort info and filter and clears the selection to -1, so the
		// first press picks the item to move. Leaving sort mode only hides them.
		if( menuDisp.m_SortingFlg == false ){

			// ソートモード
			menuDisp.m_InfSort.SetActive(true);
			menuDisp.m_SortingFilter.SetActive(true);
			menuDisp.m_SortingFlg = true;

			menuDisp.BagBagButtonColor ( -1 );
			menuDisp.m_InfBagIndex  = -1;

		} else{

			// 通常モード
			menuDisp.m_InfSort.SetActive(false);
			menuDisp.m_SortingFilter.SetActive(false);
			menuDisp.m_SortingFlg = false;

		}

	}

    // どうぐ->おてがみページの「ぶっこわす」
    public void OptionDlete() {

        // Option data is deleted and the loading scene is reloaded by name.
        SaveClass.OptionDelete();
        Application.LoadLevel("loading");

    }

    // 調合メッセージの「はい」
    public void CreateDrug_YES() {

        // ダメなときスキップ
        CreatDrug cd = GameMain.m_ItemSelectMessage.GetComponent<CreatDrug>();
        // -1 means no entry is chosen, so yes does nothing and the dialog stays open. The same
        // check guards the food, book, break, add-type, change and pet dialogs below.
        if (cd.m_SelectIndex == -1) {
            return;
        }

        // The dialog component is reached through GameMain.m_ItemSelectMessage, which has to hold
        // the open dialog for this and the select handlers to work.
        cd.ExecuteCreateDrug();

        // 自分消える
        Destroy(GameObject.Find("CreateDrugMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        // The message object is hidden only while the game display exists, whereas the no handler
        // hides it unconditionally; keys are released in both.
        GameButton.m_KeyStopFlg = false;

    }

    // 調合メッセージの「いいえ」
    public void CreateDrug_NO() {

        // 自分消える
        Destroy(GameObject.Find("CreateDrugMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 調合メッセージのアイテムセレクト
    public void CreateDrug_Select() {

        CreatDrug cd = GameMain.m_ItemSelectMessage.GetComponent<CreatDrug>();
        // m_nSubInf is the highlight position given to ButtonColor, and m_nButtonId is the index
        // stored as the selection. The other dialogs' select handlers split the two fields the
        // same way.
        cd.ButtonColor(m_nSubInf);
        cd.m_SelectIndex = m_nButtonId;

    }

    // 食材メッセージの「はい」
    public void CreateFood_YES() {

        // ダメなときスキップ
        CreateFood cf = GameMain.m_ItemSelectMessage.GetComponent<CreateFood>();
        if (cf.m_SelectIndex == -1) {
            return;
        }

        cf.ExecuteCreateFood();

        // 自分消える
        Destroy(GameObject.Find("CreateFoodMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 食材メッセージの「いいえ」
    public void CreateFood_NO() {

        // 自分消える
        Destroy(GameObject.Find("CreateFoodMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 食材メッセージのアイテムセレクト
    public void CreateFood_Select() {

        CreateFood cf = GameMain.m_ItemSelectMessage.GetComponent<CreateFood>();
        cf.ButtonColor(m_nSubInf);
        cf.m_SelectIndex = m_nButtonId;

    }

    // 魔導書メッセージの「はい」
    public void CreateBook_YES() {

        // ダメなときスキップ
        CreateBook cb = GameMain.m_ItemSelectMessage.GetComponent<CreateBook>();
        if (cb.m_SelectIndex == -1) {
            return;
        }

        cb.ExecuteCreateBook();

        // 自分消える
        Destroy(GameObject.Find("CreateBookMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 魔導書メッセージの「いいえ」
    public void CreateBook_NO() {

        // 自分消える
        Destroy(GameObject.Find("CreateBookMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 魔導書メッセージのアイテムセレクト
    public void CreateBook_Select() {

        CreateBook cb = GameMain.m_ItemSelectMessage.GetComponent<CreateBook>();
        cb.ButtonColor(m_nSubInf);
        cb.m_SelectIndex = m_nButtonId;

    }

    // 分解メッセージの「はい」
    public void Break_YES() {

        // ダメなときスキップ
        BreakItem bi = GameMain.m_ItemSelectMessage.GetComponent<BreakItem>();
        if (bi.m_SelectIndex == -1) {
            return;
        }

        bi.ExecuteBreak();

        // 自分消える
        Destroy(GameObject.Find("BreakMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 分解メッセージの「いいえ」
    public void Break_NO() {

        // 自分消える
        Destroy(GameObject.Find("BreakMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 分解メッセージのアイテムセレクト
    public void Break_Select() {

        BreakItem bi = GameMain.m_ItemSelectMessage.GetComponent<BreakItem>();
        bi.ButtonColor(m_nSubInf);
        bi.m_SelectIndex = m_nButtonId;

    }

    // 分解メッセージの詳細
    public void Break_Detail() {

        BreakItem bi = GameMain.m_ItemSelectMessage.GetComponent<BreakItem>();
        // Details open only once an entry is selected. The index is read from the bag, so this
        // dialog's indices are bag positions.
        if( bi.m_SelectIndex > -1 ) {
            GameMain.EquipeDetailDisp((ItemData)GameMain.m_PlayerData.m_BagItemArray[bi.m_SelectIndex]);
        }

    }

    // 錬金メッセージの「はい」
    public void AddType_YES() {

        // ダメなときスキップ
        AddType at = GameMain.m_ItemSelectMessage.GetComponent<AddType>();
        if (at.m_SelectIndex == -1) {
            return;
        }

        at.ExecuteAddItem();

        // 自分消える
        Destroy(GameObject.Find("AddTypeMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 錬金メッセージの「いいえ」
    public void AddType_NO() {

        // 自分消える
        Destroy(GameObject.Find("AddTypeMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 錬金メッセージのアイテムセレクト
    public void AddType_Select() {

        AddType at = GameMain.m_ItemSelectMessage.GetComponent<AddType>();
        at.ButtonColor(m_nSubInf);
        at.m_SelectIndex = m_nButtonId;

    }

    // 錬金メッセージの詳細
    public void AddType_Detail() {

        AddType at = GameMain.m_ItemSelectMessage.GetComponent<AddType>();
        if (at.m_SelectIndex > -1) {
            // Same bag-index detail view as Break_Detail.
            GameMain.EquipeDetailDisp((ItemData)GameMain.m_PlayerData.m_BagItemArray[at.m_SelectIndex]);
        }

    }

    // 変換メッセージの「はい」
    public void ChangeItem_YES() {

        // ダメなときスキップ
        ChangeItem citem = GameMain.m_ItemSelectMessage.GetComponent<ChangeItem>();
        if (citem.m_SelectIndex == -1) {
            return;
        }

        citem.ExecuteChangeItem();

        // 自分消える
        Destroy(GameObject.Find("ChangeItemMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 変換メッセージの「いいえ」
    public void ChangeItem_NO() {

        // 自分消える
        Destroy(GameObject.Find("ChangeItemMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 変換メッセージのアイテムセレクト
    public void ChangeItem_Select() {

        ChangeItem citem = GameMain.m_ItemSelectMessage.GetComponent<ChangeItem>();
        citem.ButtonColor(m_nSubInf);
        citem.m_SelectIndex = m_nButtonId;

    }

    // 仲間選択メッセージの「はい」
    public void MonsterSelect_YES() {

        // ダメなときスキップ
        SelectPetMessage spm = GameMain.m_ItemSelectMessage.GetComponent<SelectPetMessage>();
        if (spm.m_SelectIndex == -1) {
            return;
        }

        spm.ExecuteSelectPet();

        // 自分消える
        Destroy(GameObject.Find("SelectPetMessage"));

        // パネル全消しメッセージ
        if (GameMain.m_GameDispObject != null)
            GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 仲間選択メッセージの「いいえ」
    public void MonsterSelect_NO() {

        // 自分消える
        Destroy(GameObject.Find("SelectPetMessage"));

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        GameButton.m_KeyStopFlg = false;

    }

    // 仲間選択メッセージのアイテムセレクト
    public void MonsterSelect_Select() {

        SelectPetMessage spm = GameMain.m_ItemSelectMessage.GetComponent<SelectPetMessage>();
        spm.ButtonColor(m_nSubInf);
        spm.m_SelectIndex = m_nButtonId;

    }

    // とも詳細の名前変更ボタン
    public void PetNameChangeOpen() {
    }

    // 逃がすメッセージの「はい」
    public void PetReleaseYes() {

        // 排除
        GameMain.m_PlayerData.DeleteFriend( m_lValue );

        // 自分消える
        Destroy(GameObject.Find("PetReleaseMessage"));
        // Keys are released, but the message object is left as it is here.
        GameButton.m_KeyStopFlg = false;

        // フレンド使用メッセージ
        MessageData md = new MessageData(0, "逃がす", "モンスターを逃がしました");
        md.DispMessage();

        // とも詳細が開かれているか
        Destroy(GameObject.Find("PetDetailMessage"));

        // In the dungeon, if the released friend is the item lying under the player, that item is
        // removed from the floor as well.
        if( GameMain.m_GameDispObject != null ) {

            ItemData id        = null;
            MapData.CellData cd = GameMain.m_AdvInf.m_NowMapData.GetCellData( GameMain.m_PlayerData.m_PlayerUnit.m_clsPos );

            if( cd.m_Item != null ) {
                id = (ItemData)cd.m_Item.m_Value;
                // The int friend index is compared with the long id in m_lValue.
                if( id.m_nFriendArrayIndex == m_lValue ){

                    for( int i = 0; i < GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Count; i++ ) {
                        if( cd.m_Item.m_Pos.Compare( ( (DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_ItemArray[i] ).m_Pos ) ) {

                            // DungeonInfのItemArrayから削除
                            GameMain.m_AdvInf.m_NowMapData.m_ItemArray.RemoveAt( i );

                            // Cell上からItemを削除
                            cd.m_Item = null;

                            // GameObjectを消す
                            Destroy( cd.m_ItemObject );

                            // GameObjectを消す
                            cd.m_ItemObject = null;

                            break;

                        }
                    }
                    
                }
            }
        }

    }

    // 逃がすメッセージの「いいえ」
    public void PetReleaseNo() {

        // 自分消える
        Destroy(GameObject.Find("PetReleaseMessage"));
        GameButton.m_KeyStopFlg = false;

    }

    // ショップのカテゴリから課金画面を開く
    public void OpenStore() {

        // The store is instantiated once under the Kakin object and kept in
        // GameMain.m_KakinObject; later opens only reactivate it.
        if( GameMain.m_KakinObject == null ) {

            GameObject obj = (GameObject)Instantiate( Resources.Load("Prefab/Iap") );
            string name = "UnityIap";
            obj.name = name;
            obj.transform.SetParent(GameObject.Find ("Kakin").transform, false);
            GameMain.m_KakinObject = obj;

        } else {
            GameMain.m_KakinObject.SetActive(true);
        }

    }

    // 課金画面を閉じるときの処理
    public void CloseKakin() {

        GameMain.BankNumCheck();

        // The status refresh, gold grant and save happen only outside the game display.
        if( GameMain.m_GameDispObject == null ) {
            GameMain.m_PlayerData.m_PlayerUnit.PlayerStatusInit();

            int nBokinUp =  GameMain.m_PlayerData.m_BokinUp;
            if( nBokinUp > GameMain.m_PlayerData.m_BokinCnt  ){
                // Each step by which m_BokinUp exceeds m_BokinCnt adds 100000 gold. With BokinUp 3
                // and BokinCnt 1, the player gains 200000 and BokinCnt becomes 3, so closing again
                // grants nothing.
                GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold + ( nBokinUp - GameMain.m_PlayerData.m_BokinCnt ) * 100000;
                GameMain.m_PlayerData.m_BokinCnt = nBokinUp;
            }

            // The save follows the grant, so the new gold and counter are stored together.
            SaveClass.DataSave();
        }



        // 自分を消す
        Destroy( this.gameObject );

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
        GameButton.m_KeyStopFlg = false;

    }

    // メッセージを消す
    public void MessageDestroy() {

        // 自分を消す
        Destroy( this.gameObject );

        // パネル全消しメッセージ
        GameMain.m_MessageObject.SetActive(false);

        // キー入力復元
        GameButton.m_KeyStopFlg = false;

    }

}
