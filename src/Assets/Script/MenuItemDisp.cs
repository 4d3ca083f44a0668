/*
 * Runs the item menu's sub-pages (bag, bank, shop and upgrade) by keeping on-screen button lists
 * in step with the player's item lists in GameMain.m_PlayerData. Start instantiates each page's
 * prefabs, finds their buttons by name and then hides the pages. Each frame, Update reads
 * GameMain.m_dispSubMode. On the first frame a page is shown while the shared information object
 * is inactive, Update activates that object and clears the page's buttons; on later frames it
 * calls the page's update method, which rebuilds buttons when a repaint flag is set and fills the
 * detail panel from the selected index. Item actions change the data lists, then destroy the
 * buttons through the *Initialize methods and usually save; the destroy flag makes the next Update
 * do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MenuItemDisp : MonoBehaviour
{
	public GameObject[] m_objPage;
	/// <summary>
	/// Indexes into m_objPage, compared against GameMain.m_dispSubMode in Update.
	/// </summary>
	public const int C_SUB_PAGE_BAS = 0;
	public const int C_SUB_PAGE_BAG = 1;
	public const int C_SUB_PAGE_BNK = 2;
	public const int C_SUB_PAGE_SHP = 3;
	public const int C_SUB_PAGE_UPD = 4;
	public const int C_SUB_PAGE_RLS = 3;
	public const int C_SUB_PAGE_DRG = 4;
	public const int C_SUB_PAGE_COK = 5;
	/// <summary>
	/// Indexes into m_BagInfButton; Start fills all five slots from named scene objects.
	/// </summary>
	public const int C_BAG_INF_BTN_USE = 0;
	public const int C_BAG_INF_BTN_EQP = 1;
	public const int C_BAG_INF_BTN_UPG = 2;
	public const int C_BAG_INF_BTN_BNK = 3;
	public const int C_BAG_INF_BTN_SEL = 4;
	/// <summary>
	/// Indexes into m_BankButton, which UpdateBank fills on its first call.
	/// </summary>
	public const int C_BNK_BTN_BNK = 0;
	public const int C_BNK_BTN_ALL = 1;
	public const int C_BNK_BTN_GET = 2;
	public const int C_BNK_BTN_UPG = 3;
	public const int C_BNK_BTN_SEL = 4;
	public int m_nSubNo;

	public bool m_CreateJobButton;//ジョブを作った
	public bool m_CreateSkillButton;//スキルを作った
	
	/// <summary>
	/// Each info panel is a prefab instance parented under GameMain.m_InformationObject; Update
	/// activates the one that matches the page being entered.
	/// </summary>
	public GameObject m_InfBag;//アイテム中の次情報
	public GameObject m_InfBank;//倉庫中での次情報
	public GameObject m_InfShop;//商店中での次情報
	public InputField m_UpgradeInput;

	public GameObject m_BagTrashButton;//アイテムを捨てるボタン
	public GameObject m_BagThrowButton;//アイテムを投げるボタン
	/// <summary>
	/// The three detail buttons are all found under the name DetailButton. Each is looked up while
	/// only its own info panel is active, so each refers to a different object.
	/// </summary>
	public GameObject m_BagEquipeDetaile;//アイテムの装着詳細ボタン
	public GameObject m_BankEquipeDetaile;//アイテムの装着詳細ボタン
	public GameObject m_ShopEquipeDetaile;//アイテムの装着詳細ボタン

	/// <summary>
	/// GUI object names for the seven equipment slot labels, used in arrEquipe index order 0 to 6
	/// by UpdateItem.
	/// </summary>
	public string[] m_strEquipeName = new string[]{
		"ITRightValue",
		"ITLeftValue",
		"ITHedValue",
		"ITBodyValue",
		"ITFootValue",
		"ITAcs1Value",
		"ITAcs2Value" };

	public GameObject[] m_BagInfButton;//ボタンの操作
	public GameObject[] m_BankButton;//ボタンの操作

	/// <summary>
	/// Button GameObjects kept in creation order. Each button's ExtraButton.m_nButtonId holds the
	/// index of its item in the matching data list.
	/// </summary>
	public ArrayList m_BagItemArray;//アイテムボタン
	public ArrayList m_BankBagArray;//アイテムボタン	
	public ArrayList m_BankBankArray;//アイテムボタン	
	public ArrayList m_ShopBagArray;//アイテムボタン	
	public ArrayList m_ShopShopArray;//アイテムボタン	
	/// <summary>
	/// -1 means nothing is selected; otherwise this is an index into the bag data list. Every
	/// *Initialize method resets its page's index to -1.
	/// </summary>
	public int m_InfBagIndex;//現在参照しているアイテム
	public int m_InfBankIndex;//現在参照しているアイテム
	public int m_InfShopIndex;//現在参照しているアイテム
	/// <summary>
	/// 0 means the selected index refers to the bag side of the page; any other value means the
	/// bank side (or the shop side for m_InfShopDisp).
	/// </summary>
	public int m_InfBankDisp;
	public int m_InfShopDisp;
	/// <summary>
	/// m_UpgradeBefore is the item actually changed by UpgradeExecute. m_UpgradeAefter is a
	/// per-frame clone used only for the preview, and m_UpgradePrice is the cost that preview
	/// returned.
	/// </summary>
	public ItemData m_UpgradeBefore;
	public ItemData m_UpgradeAefter;
	public long m_UpgradePrice;
	
	public GameObject m_SortingFilter;
	public GameObject m_InfSort;//アイテム説明文
	/// <summary>
	/// Set whenever buttons are destroyed or moved. Update clears it and returns at once, so page
	/// code does not read buttons in the same frame they were removed.
	/// </summary>
	public bool m_DestroyFlg;
	/// <summary>
	/// When true, the page's next update call recreates all its list buttons and then clears the
	/// flag.
	/// </summary>
	public bool m_BagRepaint;
	public bool m_BankRepaint;
	public bool m_ShopRepaint;
	public bool m_UpgradeRepaint;

	/// <summary>
	/// State for the blinking arrows on the upgrade page: a frame counter, the arrow currently
	/// being coloured and the colour applied.
	/// </summary>
	public int m_ArrowIndex;
	public int m_ArrowCnt;
	public Color m_ArrowCollor;
	/// <summary>
	/// One flag per sub-mode, passed to GameMain.ScrollDisp. Only mode 0 is true, and the array has
	/// five entries, so m_dispSubMode must stay between 0 and 4.
	/// </summary>
	private bool[] m_bScrollDisp;
	/// <summary>
	/// Background tints for list buttons: grey for unselected, white for the selected one.
	/// </summary>
	public Color m_ColorOff;
	public Color m_ColorOn;
	/// <summary>
	/// When set, UpdateItem opens the sort filter and clears the selection. Re-entering the bag
	/// page cancels it.
	/// </summary>
	public bool m_SortingFlg;

	// Use this for initialization
	void Start ()
	{
		m_ColorOff = new Color( 0.75f, 0.75f, 0.75f );
		m_ColorOn  = new Color( 1f, 1f, 1f );
		m_DestroyFlg = false;
		m_bScrollDisp = new bool[5];
		m_bScrollDisp[0] = true;
		m_bScrollDisp[1] = false;
		m_bScrollDisp[2] = false;
		m_bScrollDisp[3] = false;
		m_bScrollDisp[4] = false;
		
		// The pages come from GameMain.m_MenuSubArray[2]. Indices up to C_SUB_PAGE_UPD (4) are
		// used, so the list needs at least five pages.
		m_objPage = (GameObject[])GameMain.m_MenuSubArray[2].ToArray( typeof( GameObject ) );
		
		//===▽ BAGページの初期化 =================================
		//アイテム一覧の縦配置
		m_BagItemArray = new ArrayList();
		
		
		// The bag buttons are not built here. The repaint flag defers that to the first UpdateItem
		// call.
		m_BagRepaint = true;
		m_InfBagIndex = -1;
		m_SortingFlg = false;

		//===▽ 持ち物Info初期化
		GameObject objItBag = Instantiate(Resources.Load("Prefab/ItemBagInformation")) as GameObject;
		// The false argument keeps the prefab's local layout rather than its world position when
		// it is reparented.
		objItBag.transform.SetParent(GameMain.m_InformationObject.transform,false);
		objItBag.name = "ItemBagInformation";

		//===▽ BAGなの下にあるボタン
		GameMain.m_InformationObject.SetActive(true);
		// The information object is switched on first because GameObject.Find only returns active
		// objects, and these buttons live inside the bag info prefab just parented under it.
		m_BagInfButton = new GameObject[5];
		m_BagInfButton[C_BAG_INF_BTN_USE] = GameObject.Find("UseButton");
		m_BagInfButton[C_BAG_INF_BTN_EQP] = GameObject.Find("EquipeButton");
		m_BagInfButton[C_BAG_INF_BTN_UPG] = GameObject.Find("UpgradeButton");
		m_BagInfButton[C_BAG_INF_BTN_BNK] = GameObject.Find("BankButton");
		m_BagInfButton[C_BAG_INF_BTN_SEL] = GameObject.Find("SelButton");
		m_BagTrashButton = GameObject.Find("TrashButton");
		m_BagThrowButton = GameObject.Find("ThrowButton");
		
		m_BagEquipeDetaile = GameObject.Find("DetailButton");
		
		
		// Trash and throw start greyed and hidden. InfBttonControlBag only re-enables their Button
		// components outside game mode 0.
		ButtonActiveChange( m_BagThrowButton, false);
		ButtonActiveChange( m_BagTrashButton, false);
		m_BagTrashButton.SetActive( false );
		m_BagThrowButton.SetActive( false );
		// Hidden again after lookup. Its inactive state is what Update uses to tell that a page is
		// being entered for the first time.
		GameMain.m_InformationObject.SetActive(false);
		// The bag panel is deactivated before the bank panel is added, so the next DetailButton
		// lookup can only match the bank panel's button.
		objItBag.SetActive( false );
		m_InfBag = objItBag;
		
		//===▽ アイテム一覧Info初期化
		GameObject objItem = Instantiate(Resources.Load("Prefab/ItemBag")) as GameObject;
		objItem.transform.SetParent(m_objPage[C_SUB_PAGE_BAG].transform,false);

		// Found while the freshly parented ItemBag list is present, then hidden until sorting is
		// requested.
		m_SortingFilter = GameObject.Find("SortFilterPanel");
		m_SortingFilter.SetActive( false );
			
		//===▽ アイテム一覧Info初期化
		GameObject objSort = Instantiate(Resources.Load("Prefab/SortingInformation")) as GameObject;
		objSort.transform.SetParent(GameMain.m_InformationObject.transform,false);
		objSort.name = "SortingInformation";
		objSort.SetActive( false );
		m_InfSort = objSort;


		//===▽ BANKページの初期化 =================================
		//アイテム一覧の縦配置
		m_BankBagArray = new ArrayList();
		m_BankBankArray  = new ArrayList();
		
		m_BankRepaint = true;
		m_InfBankIndex = -1;
		m_InfBankDisp = 0;

		//===▽ 持ち物Info初期化
		GameObject objItBank = Instantiate(Resources.Load("Prefab/ItemBankInformation")) as GameObject;
		objItBank.transform.SetParent(GameMain.m_InformationObject.transform,false);
		GameMain.m_InformationObject.SetActive(true);
		// The bag info panel is already inactive, so Find returns the bank panel's DetailButton
		// rather than the bag's.
		m_BankEquipeDetaile = GameObject.Find("DetailButton");
		GameMain.m_InformationObject.SetActive(false);
		objItBank.SetActive( false );
		m_InfBank = objItBank;

		//===▽ アイテム一覧Info初期化
		GameObject objLnBank = Instantiate(Resources.Load("Prefab/ItemBank")) as GameObject;
		objLnBank.name = "ItemBank";
		objLnBank.transform.SetParent(m_objPage[C_SUB_PAGE_BNK].transform,false);

		//===▽ SHOPページの初期化 =================================
		//アイテム一覧の縦配置
		m_ShopBagArray = new ArrayList();
		m_ShopShopArray  = new ArrayList();
		
		m_ShopRepaint = true;
		m_InfShopIndex = -1;
		m_InfShopDisp = 0;

		//===▽ 持ち物Info初期化
		GameObject objItShop = Instantiate(Resources.Load("Prefab/ItemShopInformation")) as GameObject;
		objItShop.transform.SetParent(GameMain.m_InformationObject.transform,false);
		GameMain.m_InformationObject.SetActive(true);
		// Both earlier info panels are inactive now, so this DetailButton is the shop panel's own.
		m_ShopEquipeDetaile = GameObject.Find("DetailButton");
		GameMain.m_InformationObject.SetActive(false);
		objItShop.SetActive( false );
		m_InfShop = objItShop;

		//===▽ アイテム一覧Info初期化
		GameObject objLnShop = Instantiate(Resources.Load("Prefab/ItemShop")) as GameObject;
		objLnShop.name = "ItemShop";
		objLnShop.transform.SetParent(m_objPage[C_SUB_PAGE_SHP].transform,false);

		//===▽ Upgradeページの初期化 =================================
		GameObject objLnUpgrade = Instantiate(Resources.Load("Prefab/ItemUpgrade")) as GameObject;
		objLnUpgrade.name = "ItemUpgrade";
		objLnUpgrade.transform.SetParent(m_objPage[C_SUB_PAGE_UPD].transform,false);
		// The pages are still active at this point, which lets Find reach the input field inside
		// the upgrade prefab. They are switched off only at the end of Start.
		m_UpgradeInput = GameObject.Find("UpgradeInput").GetComponent<InputField>();
		m_UpgradeRepaint = true;

		// Page 0 (C_SUB_PAGE_BAS) is left active; only the four item pages are hidden.
		m_objPage[C_SUB_PAGE_BAG].SetActive( false );
		m_objPage[C_SUB_PAGE_BNK].SetActive( false );
		m_objPage[C_SUB_PAGE_SHP].SetActive( false );
		m_objPage[C_SUB_PAGE_UPD].SetActive( false );
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Consumes the one-frame pause requested after buttons were destroyed or moved.
		if( m_DestroyFlg == true )
		{
			m_DestroyFlg = false;
			return;
		}
		
		GameMain.ScrollDisp( m_bScrollDisp[GameMain.m_dispSubMode] );
		
		//メニューのどのページを表示しているか
		if( m_objPage[GameMain.m_dispSubMode].activeSelf == true )
		{
			if( GameMain.m_dispSubMode == C_SUB_PAGE_BAG )
			{
				// Entry frame for the bag page. After BagItemInitialize sets the destroy flag, the
				// next frame is skipped and UpdateItem rebuilds the list on the frame after that:
				// frame 1 resets, frame 2 is skipped, frame 3 builds the buttons.
				if ( GameMain.m_InformationObject.activeSelf == false )
				{
					GameMain.m_InformationObject.SetActive(true);
					m_InfBag.SetActive(true);
					// A sort left open from a previous visit is closed on re-entry.
					if( m_SortingFlg == true )
					{
						m_SortingFlg = false;
						m_SortingFilter.SetActive( false );
						m_InfSort.SetActive( false );
					}
					BagItemInitialize();
				}
				else
				{
					UpdateItem();
				}
			}
			if( GameMain.m_dispSubMode == C_SUB_PAGE_BNK )
			{
				// Same entry sequence as the bag page: activate the panel, clear the lists, then
				// wait for the repaint.
				if ( GameMain.m_InformationObject.activeSelf == false )
				{
					GameMain.m_InformationObject.SetActive(true);
					m_InfBank.SetActive(true);
					BankItemInitialize();
				}
				else
				{
					UpdateBank();
				}
			}
			if( GameMain.m_dispSubMode == C_SUB_PAGE_SHP )
			{
				if ( GameMain.m_InformationObject.activeSelf == false )
				{
					GameMain.m_InformationObject.SetActive(true);
					m_InfShop.SetActive(true);
					ShopItemInitialize();
				}
				else
				{
					UpdateShop();
				}
			}
			// The upgrade page does not use the information object, so it has no entry step and
			// updates every frame.
			if( GameMain.m_dispSubMode == C_SUB_PAGE_UPD )
			{
				UpdateUpgrade();
			}
		}
	}
	
	//=== INVENTORY-BAG ================================================
    public void UpdateItem()
	{
		// TextEdit sets text and colour on GUI objects looked up by name or path.
		TextEdit TE = new TextEdit();
		
		//現在表示中のページに合わせて左下の値の表示を変更
		UnitData clsUnit = GameMain.m_PlayerData.m_PlayerUnit;
		ItemData[] arrEquipe = clsUnit.m_arrEquipe;
		
		// A snapshot of the bag data. Its positions match m_InfBagIndex and the button ids created
		// from it.
		ItemData[] itBag = (ItemData[])GameMain.m_PlayerData.m_BagItemArray.ToArray( typeof( ItemData ) );
		if( m_BagRepaint == true )
		{
			if( itBag != null)
			{
				// Builds one button per item up to the first null entry. With no kind filter, the
				// button list position equals the data index.
				CreateItemButton( itBag, "ITBagItemPanel/Panel", "Item", m_BagItemArray );
			}
            // Called while m_InfBagIndex is -1 (BagItemInitialize reset it), so every new button
            // is drawn in the unselected tint.
            BagBagButtonColor( -1 );
            m_BagRepaint = false;
        }

        if ( itBag != null)
		{
			// The count shown is the number of buttons created, not the raw size of the data list.
			TE.SetGuiText("ITBagItemNumValue", m_BagItemArray.Count.ToString());
		}
		else
		{
			TE.SetGuiText("ITBagItemNumValue", "0");
		}
		TE.SetGuiText("ITBagItemNumMax", "/" + GameMain.m_PlayerData.m_BagItemMax.ToString());
		
		//装備品
		for(int i=0; i<7; i++)
		{
			// Empty equipment slots show a placeholder text instead of an item name.
			if( arrEquipe[i] != null)
			{
				TE.SetGuiText(m_strEquipeName[i], arrEquipe[i].GetName());
			}
			else
			{
				TE.SetGuiText(m_strEquipeName[i], "なし");
			}
		}
		
		//-----------------------------------------------------------------
		//ソートの処理
		if( m_SortingFlg == true && m_SortingFilter.activeSelf == false )
		{
				// Opening the sort filter clears the selection, so the detail panel below falls to
				// its blank branch on this same frame.
				m_InfSort.SetActive( true );
				m_SortingFilter.SetActive( true );
				m_InfBagIndex = -1;
		}

		//=== 選択項目の情報を表示するスペース
		if( m_InfBagIndex != -1 && itBag[m_InfBagIndex] != null)
		{
			// The selected item's real status and its difference against the current equipment
			// fill the detail panel.
			ItemData clsItem = itBag[m_InfBagIndex];

			//リアルステータス値
			TE.SetGuiText("ITStrValue", clsItem.m_clsRealStatus.m_nStr.ToString("+0;-0"));
			TE.SetGuiText("ITVitValue", clsItem.m_clsRealStatus.m_nVit.ToString("+0;-0"));
			TE.SetGuiText("ITDexValue", clsItem.m_clsRealStatus.m_nDex.ToString("+0;-0"));
			TE.SetGuiText("ITAgiValue", clsItem.m_clsRealStatus.m_nAgi.ToString("+0;-0"));
			TE.SetGuiText("ITIntValue", clsItem.m_clsRealStatus.m_nInt.ToString("+0;-0"));
			TE.SetGuiText("ITMndValue", clsItem.m_clsRealStatus.m_nMnd.ToString("+0;-0"));
			TE.SetGuiText("ITLucValue", clsItem.m_clsRealStatus.m_nLuc.ToString("+0;-0"));
			
			// GetDiffStatus compares the item against whatever it would replace. The (+0);(-0)
			// format adds brackets, so -4 shows as (-4).
			Status clsDiff = GetDiffStatus( m_InfBagIndex );
			TE.SetGuiText("DiffStrValue", clsDiff.m_nStr.ToString("(+0);(-0)"));
			SetDiffColor( "DiffStrValue", clsDiff.m_nStr );
			TE.SetGuiText("DiffVitValue", clsDiff.m_nVit.ToString("(+0);(-0)"));
			SetDiffColor( "DiffVitValue", clsDiff.m_nVit );
			TE.SetGuiText("DiffDexValue", clsDiff.m_nDex.ToString("(+0);(-0)"));
			SetDiffColor( "DiffDexValue", clsDiff.m_nDex );
			TE.SetGuiText("DiffAgiValue", clsDiff.m_nAgi.ToString("(+0);(-0)"));
			SetDiffColor( "DiffAgiValue", clsDiff.m_nAgi );
			TE.SetGuiText("DiffIntValue", clsDiff.m_nInt.ToString("(+0);(-0)"));
			SetDiffColor( "DiffIntValue", clsDiff.m_nInt );
			TE.SetGuiText("DiffMndValue", clsDiff.m_nMnd.ToString("(+0);(-0)"));
			SetDiffColor( "DiffMndValue", clsDiff.m_nMnd );
			TE.SetGuiText("DiffLucValue", clsDiff.m_nLuc.ToString("(+0);(-0)"));
			SetDiffColor( "DiffLucValue", clsDiff.m_nLuc );

			//アイテム情報
			Image image = GameObject.Find("InfItemImage").GetComponent<Image>();
			// m_nImageIndex indexes the shared icon table ItemData.m_arrIcon.
			image.sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			image.color = new Color(1, 1, 1, 1);
			TE.SetGuiText("InfItemName", clsItem.GetName());
			TE.SetGuiText("InfItemComment", clsItem.GetComment());
			TE.SetGuiText("InfBagPriceValue", clsItem.GetPrice());
			// Items whose m_bCheckFlg is false are drawn in red. ItemEquipe sets the flag to true
			// once the item is worn.
			if( clsItem.m_bCheckFlg == true )
			{
				TE.SetGuiColor("InfItemName", 0, 0, 0, 1);
				TE.SetGuiColor("InfItemComment", 0, 0, 0, 1);
			}
			else
			{
				TE.SetGuiColor("InfItemName", 1, 0.2f, 0.2f, 1);
				TE.SetGuiColor("InfItemComment", 1, 0.2f, 0.2f, 1);
			}

			TE.SetGuiText("ItemDiv", GameMain.GetItemDivName(clsItem));
			
			// Details are available for equipment and for any item with a nonzero
			// m_nFriendArrayIndex.
			if( (clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE) || (clsItem.m_nFriendArrayIndex != 0) )
			{
				m_BagEquipeDetaile.GetComponent<Button>().interactable = true;
			}
			else
			{
				m_BagEquipeDetaile.GetComponent<Button>().interactable = false;
			}
		}
		else
		{
			// With no selection, every value goes back to a zero placeholder and black text.
			TE.SetGuiText("ITStrValue", "+0");
			TE.SetGuiText("ITVitValue", "+0");
			TE.SetGuiText("ITDexValue", "+0");
			TE.SetGuiText("ITAgiValue", "+0");
			TE.SetGuiText("ITIntValue", "+0");
			TE.SetGuiText("ITMndValue", "+0");
			TE.SetGuiText("ITLucValue", "+0");
			TE.SetGuiText("DiffStrValue", "(+0)");
			TE.SetGuiText("DiffVitValue", "(+0)");
			TE.SetGuiText("DiffDexValue", "(+0)");
			TE.SetGuiText("DiffAgiValue", "(+0)");
			TE.SetGuiText("DiffIntValue", "(+0)");
			TE.SetGuiText("DiffMndValue", "(+0)");
			TE.SetGuiText("DiffLucValue", "(+0)");
			SetDiffColor( "DiffStrValue", 0);
			SetDiffColor( "DiffVitValue", 0);
			SetDiffColor( "DiffDexValue", 0);
			SetDiffColor( "DiffAgiValue", 0);
			SetDiffColor( "DiffIntValue", 0);
			SetDiffColor( "DiffMndValue", 0);
			SetDiffColor( "DiffLucValue", 0);
			
			//アイテム情報
			Image image = GameObject.Find("InfItemImage").GetComponent<Image>();
			// Alpha 0 hides the icon while leaving its sprite and object in place.
			image.color = new Color(1, 1, 1, 0);
			TE.SetGuiText("InfItemName", string.Empty);
			TE.SetGuiText("InfItemComment", string.Empty);
			TE.SetGuiText("InfBagPriceValue", string.Empty);
			TE.SetGuiText("ItemDiv", string.Empty);
			
			// All five action buttons are greyed. InfBttonControlBag turns the right ones back on
			// for the next item selected.
			for(int i=0; i<m_BagInfButton.Length; i++)
			{
				ButtonActiveChange( m_BagInfButton[i], false);
			}
			
			if( m_BagEquipeDetaile.GetComponent<Button>().interactable == true )
			{
				m_BagEquipeDetaile.GetComponent<Button>().interactable = false;
			}
		}
	}

	//選択中のアイテムを装備することによって変動するステータス値を取得する
    public Status GetDiffStatus( int nTarget )
	{
		// Works out which equipped items the bag item at nTarget would displace, using the same
		// slot search for each kind, then applies DiffData to a clone of the item's status with
		// the summed status of those items. Items that are not equipment get a fresh Status.
		// Nothing equipped is changed.
		ItemData clsItem;

		ArrayList arrReplace = new ArrayList();
		ArrayList arrItems = GameMain.m_PlayerData.m_BagItemArray;
		ItemData[] arrEquipes = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe;
		int nRpIndex = -1;

		clsItem = (ItemData)arrItems[nTarget];
		if( clsItem.m_nItemDivMain != ItemData.C_MAIN_DIV_EQUIPE ) return new Status();

		// Equipment slots 0 and 1 are the hand slots. arrReplace gathers the slot indices whose
		// current items count as removed.
		switch( clsItem.m_nItemDivEquipe )
		{
		case ItemData.C_EQP_DIV_HAND:
			// One-handed item: take the first empty hand slot with nothing replaced. If slot 0
			// holds a two-handed item, or both slots are filled, slot 0 is replaced instead.
			// Example: slot 0 has a one-handed weapon and slot 1 is empty, so nRpIndex becomes 1
			// and nothing is subtracted.
			if( clsItem.m_nItemDivHand == ItemData.C_HAND_ONE )
			{
				for(int i=0; i<2; i++)
				{
					if( arrEquipes[i] != null )
					{
						if( arrEquipes[i].m_nItemDivHand == ItemData.C_HAND_TWO )
						{
							break;
						}
					}
					else
					{
						nRpIndex = i;
						break;
					}
				}
				if( nRpIndex == -1 )
				{
					arrReplace.Add( 0 );
					nRpIndex = 0;
				}
			}
			else
			{
				// Two-handed item: every occupied hand slot counts as replaced. With weapons in
				// both hands, both statuses are summed.
				for(int i=0; i<2; i++)
				{
					if( arrEquipes[i] != null )
					{
						arrReplace.Add( i );
					}
				}
				nRpIndex = 0;
			}
			break;
		// Head, body and foot each have a single slot, whose item is replaced only if one is
		// present.
		case ItemData.C_EQP_DIV_HED:
			if( arrEquipes[UnitData.C_EQP_HED] != null )
			{
				arrReplace.Add( UnitData.C_EQP_HED );
			}
			nRpIndex = UnitData.C_EQP_HED;
			break;
		case ItemData.C_EQP_DIV_BODY:
			if( arrEquipes[UnitData.C_EQP_BODY] != null )
			{
				arrReplace.Add( UnitData.C_EQP_BODY );
			}
			nRpIndex = UnitData.C_EQP_BODY;
			break;
		case ItemData.C_EQP_DIV_FOOT:
			if( arrEquipes[UnitData.C_EQP_FOOT] != null )
			{
				arrReplace.Add( UnitData.C_EQP_FOOT );
			}
			nRpIndex = UnitData.C_EQP_FOOT;
			break;
		// Accessory: the first empty slot of ACS1 and the one after it is used. If both are full,
		// ACS1 is the one replaced.
		case ItemData.C_EQP_DIV_ACS:
			for(int i=0; i<2; i++)
			{
				if( arrEquipes[UnitData.C_EQP_ACS1+i] == null )
				{
					nRpIndex = UnitData.C_EQP_ACS1+i;
					break;
				}
			}
			if( nRpIndex == -1 )
			{
				arrReplace.Add( UnitData.C_EQP_ACS1 );
				nRpIndex = UnitData.C_EQP_ACS1;
			}
			break;
		}

		Status clsReplace = new Status();

		// Adds up the statuses of every replaced item, so two-handed swaps account for both hands.
		for(int i=0; i<arrReplace.Count; i++)
		{
			clsReplace.AddData( arrEquipes[(int)arrReplace[i]].m_clsRealStatus );
		}

		Status clsDiff = clsItem.m_clsRealStatus.Clone();
		clsDiff.DiffData( clsReplace );

		return clsDiff;
	}

	//ステータス値の表示を指定した値に応じて変化させる
    public void SetDiffColor( string strName, int nValue )
	{
		// Negative values are red, positive values blue and zero black.
		TextEdit TE = new TextEdit();

		//値に応じて色を変化
		if( nValue < 0 ) TE.SetGuiColor( strName, 1f, 0f, 0f, 1f );
		else if( nValue > 0 ) TE.SetGuiColor( strName, 0f, 0.5f, 1f, 1f );
		else TE.SetGuiColor( strName, 0f, 0f, 0f, 1f );
	}
	
	//引数の配列見てアイテムの数だけボタンを作る
	public void CreateItemButton( ItemData[] clsItemArray, string strParent, string strHedString, ArrayList arrList, int nTargetKnd = -1 )
	{
		// Stops at the first null entry. When nTargetKnd is not -1, only items whose
		// m_nItemDivMain matches get a button, yet each button's id is still the item's data index
		// i.
		GameObject objParent = GameObject.Find(strParent);
		for(int i=0; i<clsItemArray.Length; i++)
		{
			if( clsItemArray[i] == null ) break;
			bool bCheck = true;
			if( nTargetKnd != -1 )
			{
				if( clsItemArray[i].m_nItemDivMain != nTargetKnd )
				{
					bCheck = false;
				}
			}
			if( bCheck == true )
			{
				CreateItemButton( clsItemArray[i] ,objParent, strHedString, arrList, i );
			}
		}
	}

	//引数の内容から1つボタンを作る
	public void CreateItemButton(ItemData clsItem, GameObject objParent, string strHedString, ArrayList arrList, int nButtonId)
	{
		// Creates one list button. Its name carries the list's current count, which stays unique
		// because the button is added to the list only after naming.
		TextEdit TE = new TextEdit();

		GameObject objItemButton = Instantiate(Resources.Load("Prefab/ItemBagButton")) as GameObject;
		// For example, a prefix of Item with 7 buttons already in the list gives
		// ItemItemButton_007. Child objects are then reached by path through this name.
		string strItemButton = strHedString + "ItemButton_" + arrList.Count.ToString("000");
		objItemButton.name = strItemButton; 
		objItemButton.transform.SetParent(objParent.transform, false);
		objItemButton.GetComponent<ExtraButton>().m_nButtonId = nButtonId;
		
		TE.SetGuiText(strItemButton + "/ITBagItemName", clsItem.GetName());
		if( clsItem.m_bCheckFlg == true )
		{
			TE.SetGuiColor(strItemButton + "/ITBagItemName", 0, 0, 0, 1);
		}
		else
		{
			TE.SetGuiColor(strItemButton + "/ITBagItemName", 1, 0.2f, 0.2f, 1);
		}
		string strImage = strItemButton + "/Image";
		Image image = GameObject.Find(strImage).GetComponent<Image>();
		image.sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
		arrList.Add(objItemButton);
	}
	
	//引数で渡されたインデックスからアイテムを使用する
	public void BagItemUse( int nBagItemIndex )
	{
		// Negative indices are rejected. The item's own UseItem receives the bag index, and the
		// list is rebuilt afterwards because the bag may have changed.
		if( nBagItemIndex > GameMain.m_PlayerData.m_BagItemArray.Count ) return;
		if( nBagItemIndex < 0 ) return;

		ItemData clsItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[nBagItemIndex];

		clsItem.UseItem( nBagItemIndex );
		GameMain.PlaySe( "onepoint09" );

        BagItemInitialize();
	}

    /// <summary>
    /// Destroys every bag button, starts an empty list, requests a repaint, pauses the next Update
    /// and clears the selection. Every action that changes bag data ends by calling this.
    /// </summary>
    public void BagItemInitialize()
    {
        for (int i = 0; i < m_BagItemArray.Count; i++)
        {
            Destroy((GameObject)m_BagItemArray[i]);
        }

        m_BagItemArray = new ArrayList();
        m_BagRepaint = true;
        m_DestroyFlg = true;
        m_InfBagIndex = -1;
    }
	
	//インフォメーションのボタン制御
    public void InfBttonControlBag()
	{
		// Enables the action buttons that suit the selected item. Use is for consumables and Equip
		// is for equipment.
		ItemData clsItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[m_InfBagIndex];

		//●使用　消耗品ならば使用可能
		if( clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_ITEM )
			ButtonActiveChange( m_BagInfButton[C_BAG_INF_BTN_USE], true );
		else
			ButtonActiveChange( m_BagInfButton[C_BAG_INF_BTN_USE], false );

		//●装備　装備品ならば装備可能
		if( clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE )
			ButtonActiveChange( m_BagInfButton[C_BAG_INF_BTN_EQP], true );
		else
			ButtonActiveChange( m_BagInfButton[C_BAG_INF_BTN_EQP], false );

		//強化可能な状態か町の中
		if( GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.CheckTypeList(Status.C_TYP_BLACKSMITH) == true || GameMain.m_gameMode == 0 )
		{
			//●強化  装備品ならば強化画面へ内ボタン
			if( clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE )
				ButtonActiveChange( m_BagInfButton[C_BAG_INF_BTN_UPG], true );
			else
				ButtonActiveChange( m_BagInfButton[C_BAG_INF_BTN_UPG], false );
		}

        // In game mode 0 the bank and sell buttons are enabled; in any other mode trash and throw
        // are enabled instead. The upgrade button is touched only when the player status lists the
        // blacksmith type or the mode is 0, and otherwise keeps its greyed state.
        if (GameMain.m_gameMode == 0)
        {
            //●倉庫へ
            ButtonActiveChange(m_BagInfButton[C_BAG_INF_BTN_BNK], true);
            ButtonActiveChange(m_BagInfButton[C_BAG_INF_BTN_SEL], true);
        }
        else
        {
            ButtonActiveChange( m_BagTrashButton, true );
            ButtonActiveChange( m_BagThrowButton, true );
        }
	}
	
	//装備するアイテムインデックスを入れる
	//入れる装備場所の空きを探して空いてたら装備する
    public void ItemEquipe( int nTarget )
	{
		// The unit's ItemEquipe returns the slot the item went into, or -1 if it could not be
		// equipped, in which case nothing changes.
		ItemData clsItem;

		ArrayList arrReplace = new ArrayList();
		ArrayList arrItems = GameMain.m_PlayerData.m_BagItemArray;
		ItemData[] arrEquipes = GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe;
		int nRpIndex = -1;

		clsItem = (ItemData)arrItems[nTarget];
		nRpIndex = GameMain.m_PlayerData.m_PlayerUnit.ItemEquipe( clsItem, 0 );

		if( nRpIndex == -1 ) return;
		
		//正常に装備できていたら持ち物からそのアイテムを削除する
		arrItems.RemoveAt( nTarget );
		// On success the item leaves the bag, the unit's real status is recalculated and the
		// now-equipped item is marked as checked before the list is rebuilt.
		m_InfBagIndex = -1;
		GameMain.m_PlayerData.m_PlayerUnit.SetRealStatus();
		if( arrEquipes[nRpIndex].m_bCheckFlg == false )
		{
			arrEquipes[nRpIndex].m_bCheckFlg = true;
		}
		
        BagItemInitialize();
    }

    //阿イテムを倉庫へ移動する
    public void ItemBank(int nTarget)
    {
        ArrayList arrItems = GameMain.m_PlayerData.m_BagItemArray;
        ArrayList arrBank = GameMain.m_PlayerData.m_BankItemArray;
        // Items with a nonzero m_nFriendArrayIndex may not be stored, and a bank already holding
        // GameMain.C_BNK_ITEM_NUM items refuses more. Either case shows a message and changes
        // nothing.
        if( ((ItemData)arrItems[nTarget]).m_nFriendArrayIndex != 0 )
        {
            //エラーメッセージ（アイテムを倉庫へ移せない）
            MessageData Message = new MessageData(0, "倉庫不可アイテム", "倉庫に入れられないアイテムです");
            Message.DispMessage();
            return;
        }
        if ( arrBank.Count >= GameMain.C_BNK_ITEM_NUM )
        {   //上限まで溜まってると処理しない
            MessageData.DispMessage(MessageData.C_MSG_ITM_MOV_ALT);
            return;
        }
        // The item is added to the bank before RemoveAt, while nTarget still points at it.
        arrBank.Add(arrItems[nTarget]);
        arrItems.RemoveAt(nTarget);

        BagItemInitialize();
        SaveClass.DataSave();
    }

    //アイテムを足元に捨てる
    public void ItemTrash(int nTarget)
    {
        // -1 (nothing selected) is ignored.
        if (nTarget == -1) return;
        ArrayList arrItems = GameMain.m_PlayerData.m_BagItemArray;
        DungeonObject CreateObj = new DungeonObject();
        CreateObj.m_Value = arrItems[nTarget];
        // The drop position comes from DungeonObject.CheckItemSet around the player's position.
        // The item is then registered in three places: the cell's sprite chip, the cell's item and
        // the map's item list.
        CreateObj.m_Pos = DungeonObject.CheckItemSet(GameMain.m_PlayerData.m_PlayerUnit.m_clsPos);
        MapData.CellData cellData = GameMain.m_AdvInf.m_NowMapData.GetCellData(CreateObj.m_Pos);
        cellData.m_ItemObject = GameMain.m_GameDispObject.GetComponent<GameDisp>().CreateObjectChip(CreateObj.m_Pos, ItemData.m_arrIcon[((ItemData)arrItems[nTarget]).m_nImageIndex]);
        cellData.m_Item = CreateObj;
        GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Add(CreateObj);
        // The new chip is moved to the sibling position given by GameDisp.GetItemMaxNum.
        cellData.m_ItemObject.transform.SetSiblingIndex(GameMain.m_GameDispObject.GetComponent<GameDisp>().GetItemMaxNum());

        arrItems.RemoveAt(nTarget);
        BagItemInitialize();
    }

    //アイテムを投げる
    public void ItemThrow( int nTarget )
	{
		if( nTarget == -1 ) return;
		ArrayList arrItems = GameMain.m_PlayerData.m_BagItemArray;

		// The unit carries out the throw with the item object before it is removed from the bag.
		GameMain.m_PlayerData.m_PlayerUnit.ItemThrow( (ItemData)arrItems[nTarget] );

		arrItems.RemoveAt(nTarget);
		
		// After the throw the menu is left through the return button, the list is reset and
		// GameDisp.ChangeTurn is called.
		GameMain.m_ReturnButton.GetComponent<ReturnButton>().ButtonSelect();

		BagItemInitialize();
		GameDisp.ChangeTurn();
		GameMain.PlaySe( "Slide01" );
	}

	//ボタンのアクティブ状態に応じて色を変える　画像変更があったらここも変える
    public void ButtonActiveChange( GameObject objButton, bool setActive )
	{
		// Grey-out without hiding. Disabling the Button component blocks clicks, and the Image
		// tint (white or 0.5 grey) shows the state. The GameObject stays active.
		Button butTarget = objButton.GetComponent<Button>();
		Image  imgBuuton = objButton.GetComponent<Image>();
		if( setActive == true )
		{
			//ボタンがアクティブ時の処理
			imgBuuton.color = new Color(1f, 1f, 1f);
			butTarget.enabled = true;
		}
		else
		{
			//ボタンが非アクティブ時の処理
			imgBuuton.color = new Color(0.5f, 0.5f, 0.5f);
			butTarget.enabled = false;
		}
	}

    /// <summary>
    /// Resets only the button at the current m_InfBagIndex when a selection exists, so the previous
    /// highlight is cleared correctly only while that field still holds the old selection. nIndex
    /// is then drawn in the selected tint; -1 highlights nothing.
    /// </summary>
    public void BagBagButtonColor(int nIndex )
    {
        if (m_InfBagIndex != -1)
        {
            ((GameObject)m_BagItemArray[m_InfBagIndex]).GetComponent<Image>().color = m_ColorOff;
        }
        else
        {
            for (int i = 0; i < m_BagItemArray.Count; i++)
            {
                ((GameObject)m_BagItemArray[i]).GetComponent<Image>().color = m_ColorOff;
            }
        }
        if (nIndex >= 0)
        {
            ((GameObject)m_BagItemArray[nIndex]).GetComponent<Image>().color = m_ColorOn;
        }
    }

    //=== INVENTORY-BANK ================================================
	//---本体処理--------------------------------------------------
	public void UpdateBank()
	{
		// Bank page refresh. The bag list uses side 0 and the bank list side 1, matching the
		// values of m_InfBankDisp.
		TextEdit TE = new TextEdit();
		
		ItemData[] itBag = (ItemData[])GameMain.m_PlayerData.m_BagItemArray.ToArray( typeof( ItemData ) );
		ItemData[] itBank = (ItemData[])GameMain.m_PlayerData.m_BankItemArray.ToArray( typeof( ItemData ) );
		ItemData itTgt = null;
		if( m_BankRepaint == true )
		{
			if( itBag != null && itBag.Length > 0) CreateBankButton( itBag, "ITBKBagPanel/Panel", "Bag", m_BankBagArray, 0 );
			if( itBank != null && itBank.Length > 0) CreateBankButton( itBank, "ITBKBankPanel/Panel", "Bank", m_BankBankArray, 1 );
            BankButtonColor( -1, 0 );
            m_BankRepaint = false;
        }
		
		if( itBag != null && itBag.Length > 0) TE.SetGuiText("ITBankBagItemNumValue", m_BankBagArray.Count.ToString());
		else TE.SetGuiText("ITBankBagItemNumValue", "0");
		TE.SetGuiText("ITBankBagItemNumMax", "/" + GameMain.m_PlayerData.m_BagItemMax.ToString());
		if( itBank != null && itBank.Length > 0) TE.SetGuiText("ITBankBankItemNumValue", m_BankBankArray.Count.ToString());
		else TE.SetGuiText("ITBankBankItemNumValue", "0");
		TE.SetGuiText("ITBankBankItemNumMax", "/" + GameMain.C_BNK_ITEM_NUM.ToString());
		
		// The five bank buttons are looked up on the first call, while the field is still an empty
		// array. The upgrade button starts greyed.
		if(m_BankButton.Length == 0 )
		{
			m_BankButton = new GameObject[5];
			m_BankButton[C_BNK_BTN_BNK] = GameObject.Find("ITBKBankButton");
			m_BankButton[C_BNK_BTN_ALL] = GameObject.Find("ITBKAllBankButton");
			m_BankButton[C_BNK_BTN_GET] = GameObject.Find("ITBKGetButton");
			m_BankButton[C_BNK_BTN_UPG] = GameObject.Find("ITBKUpGradeButton");
			m_BankButton[C_BNK_BTN_SEL] = GameObject.Find("ITBKSelButton");
			
			ButtonActiveChange( m_BankButton[C_BNK_BTN_UPG], false );
		}

		// m_InfBankDisp picks which snapshot the selected index refers to.
		if( m_InfBankIndex == -1 )
		{
			itTgt = null;
		}
		else if( m_InfBankDisp == 0 )
		{
			itTgt = itBag[m_InfBankIndex];
		}
		else
		{
			itTgt = itBank[m_InfBankIndex];
		}
		
		if( itTgt != null )
		{
			Image image = GameObject.Find("InfBankImage").GetComponent<Image>();
			image.sprite = ItemData.m_arrIcon[itTgt.m_nImageIndex];
			image.color = new Color(1, 1, 1, 1);
			TE.SetGuiText("InfBankName", itTgt.GetName());
			TE.SetGuiText("InfBankComment", itTgt.GetComment());
			// The bank page shows the sell price.
			TE.SetGuiText("InfBankPriceValue", itTgt.m_nSelPrice.ToString());
			
			TE.SetGuiText("BankDiv", GameMain.GetItemDivName(itTgt));
			
			// Unlike the bag page, only equipment enables the detail button here.
			if( itTgt.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE )
			{
				m_BankEquipeDetaile.GetComponent<Button>().interactable = true;
			}
			else
			{
				m_BankEquipeDetaile.GetComponent<Button>().interactable = false;
			}
		}
		else
		{
			Image image = GameObject.Find("InfBankImage").GetComponent<Image>();
			image.color = new Color(1, 1, 1,0);
			TE.SetGuiText("InfBankName", string.Empty);
			TE.SetGuiText("InfBankComment", string.Empty);
			TE.SetGuiText("InfBankPriceValue", string.Empty);
			TE.SetGuiText("BankDiv", string.Empty);
			if( m_BankEquipeDetaile.GetComponent<Button>().interactable == true )
			{
				m_BankEquipeDetaile.GetComponent<Button>().interactable = false;
			}
		}
	}
	
	//引数の配列見てアイテムの数だけボタンを作る
	public void CreateBankButton( ItemData[] clsItemArray, string strParent, string strHedString, ArrayList arrList, int nBankInfDisp, int nTargetKnd = -1 )
	{
		// Same loop as CreateItemButton. nBankInfDisp is passed through so each button records
		// which side it belongs to.
		GameObject objParent = GameObject.Find(strParent);
		for(int i=0; i<clsItemArray.Length; i++)
		{
			if( clsItemArray[i] == null ) break;
			bool bCheck = true;
			if( nTargetKnd != -1 )
			{
				if( clsItemArray[i].m_nItemDivMain != nTargetKnd )
				{
					bCheck = false;
				}
			}
			if( bCheck == true )
			{
				CreateBankButton( clsItemArray[i] ,objParent, strHedString, arrList, i, nBankInfDisp );
			}
		}
	}

	//引数の内容から1つボタンを作る
	public void CreateBankButton(ItemData clsItem, GameObject objParent, string strHedString, ArrayList arrList, int nButtonId, int nBankInfDisp)
	{
		TextEdit TE = new TextEdit();

		GameObject objItemButton = Instantiate(Resources.Load("Prefab/ItemBankButton")) as GameObject;
		// Names look like BagBankButton_000 or BankBankButton_000 depending on the prefix.
		// BankMove and ButtonIdResetBank find each button's MoveCheck toggle through this name.
		string strItemButton = strHedString + "BankButton_" + arrList.Count.ToString("000");
		objItemButton.name = strItemButton; 
		objItemButton.transform.SetParent(objParent.transform, false);
		objItemButton.GetComponent<ExtraButton>().m_nButtonId = nButtonId;
		objItemButton.GetComponent<ExtraButton>().m_nSubInf = nBankInfDisp;
		
		TE.SetGuiText(strItemButton + "/ITBankItemName", clsItem.GetName());
		string strImage = strItemButton + "/Image";
		Image image = GameObject.Find(strImage).GetComponent<Image>();
		image.sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
		arrList.Add(objItemButton);
	}
	
	//=アイテム一覧Initialize===========================================================
    public void BankItemInitialize()
    {
        // Clears both bank-page lists in the same way BagItemInitialize clears the bag list.
        for (int i = 0; i < m_BankBagArray.Count; i++)
        {
            Destroy((GameObject)m_BankBagArray[i]);
        }
        for (int i = 0; i < m_BankBankArray.Count; i++)
        {
            Destroy((GameObject)m_BankBankArray[i]);
        }

        m_BankBagArray = new ArrayList();
        m_BankBankArray = new ArrayList();
        m_BankRepaint = true;
        m_DestroyFlg = true;
        m_InfBankIndex = -1;
    }
    //------------------------------------------------------------
    //倉庫から引数取り出し
	public void BankMove( ArrayList arrFromData, ArrayList arrFromObj, ArrayList arrToData, ArrayList arrToObj, string strToParent, string strHedString, int nMaxNum )
	{
		// Moves every checked item from one side to the other. Buttons are moved between lists
		// first, then the data entries are moved using the recorded button ids. Moved buttons keep
		// their old ids and names until ButtonIdResetBank renumbers them.
		GameObject objTgt;
		Toggle tgTarget;
		MessageData clsMess = null;
		ArrayList arrMoveTargets = new ArrayList();
		//どのアイテム番号か見て移動情報記録
		for(int i=0; i<arrFromObj.Count; i++)
		{
			objTgt = (GameObject)arrFromObj[i];
			tgTarget = GameObject.Find(objTgt.name + "/MoveCheck").GetComponent<Toggle>();
			if( tgTarget.isOn == true )
			{
				// Capacity counts items already picked in this call. With nMaxNum 10, 8
				// destination items and 2 already picked, the third checked item triggers the
				// message and the loop stops, but the two picked still move.
				if(arrToData.Count + arrMoveTargets.Count >= nMaxNum )
				{
					MessageData.DispMessage(MessageData.C_MSG_ITM_MOV_ALT);
					break;
				}
				// A friend item stops the loop at that point; items picked before it still move.
				int id = objTgt.GetComponent<ExtraButton>().m_nButtonId;
				if( ((ItemData)arrFromData[id]).m_nFriendArrayIndex != 0 )
				{
					//エラーメッセージ（フレンドアイテムを移せない）
					clsMess = new MessageData(0, "倉庫移動不可", "倉庫に移動できないアイテムが含まれています");
					clsMess.DispMessage();
					break;
				}
				arrMoveTargets.Add( objTgt.GetComponent<ExtraButton>().m_nButtonId );
				((GameObject)arrFromObj[i]).transform.SetParent(GameObject.Find(strToParent).transform);
				arrToObj.Add( arrFromObj[i] );
				// i-- compensates for the removal so the element that slides into position i is
				// not skipped.
				arrFromObj.RemoveAt(i);
				i--;
				//...ボタンにアクセスするスクリプトが走るのでボタンが有るこの状態でゲーム情報にアクセスすると存在しない物にアクセスしようとしてエラーになった
				//上記のボタンが使われるのはMenuItemDisp.UpdateBank
				m_DestroyFlg = true;	//Update走らないようにフラグ立てた
			}
		}
		if( arrMoveTargets.Count == 0 ) return;
		
		//前から順に抜いていんのでメモリブレが発生して正しく移動できない
		//指定された時点での引数の値を入れておく
		for(int i=0; i<arrMoveTargets.Count; i++)
		{
			// The ids were recorded in ascending order, and each earlier removal shifts later
			// items down by one, so the i-th id is reduced by i. Example: ids 1, 3, 4 remove index
			// 1, then 3-1=2, then 4-2=2, which are exactly the original items 3 and 4.
			arrToData.Add( arrFromData[(int)arrMoveTargets[i]-i] );
			arrFromData.RemoveAt((int)arrMoveTargets[i]-i);
		}
		
		// The bag page's selection is cleared and the new state is saved.
		m_InfBagIndex = -1;
		SaveClass.DataSave();
	}
	
	//ボタン内にあるトグルのチェックを入れたりして、移し替えを支援する感じ
	public void BankAllMove( ArrayList arrFromData, ArrayList arrFromObj, ArrayList arrToData, ArrayList arrToObj, string strToParent, string strHedString, int nMaxNum  )
	{
		// Only checks every toggle. The move itself happens when BankMove runs.
		GameObject objTgt;
		Toggle tgTarget;
		for(int i=0; i<arrFromObj.Count; i++)
		{
			objTgt = (GameObject)arrFromObj[i];
			tgTarget = GameObject.Find(objTgt.name + "/MoveCheck").GetComponent<Toggle>();
			tgTarget.isOn = true;
		}
	}
	
	//移動させたターゲットのボタンの情報を引きなおして、ボタンのオンオフを一旦切る
	//それと各ボタンの情報も最初から振りなおす、最後に選択済み状態も切る＆アイテム詳細欄の更新
	public void ButtonIdResetBank( ArrayList arrTarget, string strHedString, int nInfBankDisp )
	{
		// After a move, gives each button its new list position as id, records the side, renames
		// it to match and unchecks its toggle. The selection and highlight are also cleared, so
		// the page ends up in a consistent state.
		for(int j=0; j<arrTarget.Count; j++)
		{
			GameObject objTgt = (GameObject)arrTarget[j];
			objTgt.GetComponent<ExtraButton>().m_nButtonId = j;
			objTgt.GetComponent<ExtraButton>().m_nSubInf = nInfBankDisp;
			objTgt.name = strHedString + "BankButton_" + j.ToString("000");
			Toggle tgTarget = GameObject.Find(objTgt.name + "/MoveCheck").GetComponent<Toggle>();
			tgTarget.isOn = false;
			m_InfBankIndex = -1;
            BankButtonColor( -1, 0 );
        }
	}
	
	//インフォメーションのボタン制御
    public void InfBttonControlBank()
	{
		// Loads the selected item from the bag or the bank list, depending on which side was
		// picked.
		ItemData clsItem;

		if( m_InfBankDisp == 0 )
		{
			clsItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[m_InfBankIndex];
		}
		else
		{
			clsItem = (ItemData)GameMain.m_PlayerData.m_BankItemArray[m_InfBankIndex];
		}

		//装備品ならば強化へいざなう
		if( clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE )
			ButtonActiveChange( m_BankButton[C_BNK_BTN_UPG], true );
		else
			ButtonActiveChange( m_BankButton[C_BNK_BTN_UPG], false );

		ButtonActiveChange( m_BankButton[C_BNK_BTN_BNK], true );
		ButtonActiveChange( m_BankButton[C_BNK_BTN_ALL], true );
		ButtonActiveChange( m_BankButton[C_BNK_BTN_GET], true );
		ButtonActiveChange( m_BankButton[C_BNK_BTN_SEL], true );
	}
	
	//全部のボタン画像を白くして、選択したボタンを背景グレーにする
    public void BankButtonColor( int nIndex, int nDiv )
	{
		// Draws every button on both lists grey, then draws the one at nIndex white in the bag
		// list (nDiv 0) or the bank list.
		for(int i=0; i<m_BankBagArray.Count; i++)
		{
			((GameObject)m_BankBagArray[i]).GetComponent<Image>().color = m_ColorOff;
		}
		for(int i=0; i<m_BankBankArray.Count; i++)
		{
			((GameObject)m_BankBankArray[i]).GetComponent<Image>().color = m_ColorOff;
		}
		if( nIndex >= 0)
		{
			if( nDiv == 0 )
			{
				((GameObject)m_BankBagArray[nIndex]).GetComponent<Image>().color = m_ColorOn;
			}
			else
			{
				((GameObject)m_BankBankArray[nIndex]).GetComponent<Image>().color = m_ColorOn;
			}
		}
	}

	//=== INVENTORY-SHOP ================================================
	//---本体処理--------------------------------------------------
	public void UpdateShop()
	{
		// Shop page refresh. The left side is the bag (side 0) and the right side is the shop
		// master list (side 1).
		TextEdit TE = new TextEdit();
		
		ItemData[] itBag = (ItemData[])GameMain.m_PlayerData.m_BagItemArray.ToArray( typeof( ItemData ) );
		// Shop goods come from GameMain.m_ShopMaster, and only the bag side gets a count display.
		ItemData[] itShop = (ItemData[])GameMain.m_ShopMaster.ToArray( typeof( ItemData ) );
		ItemData itTgt = null;
		if( m_ShopRepaint == true )
		{
			if( itBag != null && itBag.Length > 0) CreateShopButton( itBag, "ITSPBagPanel/Panel", "Bag", m_ShopBagArray, 0 );
			if( itShop != null && itShop.Length > 0) CreateShopButton( itShop, "ITSPShopPanel/Panel", "Shop", m_ShopShopArray, 1 );
            ShopButtonColor( -1, 0 );
            m_ShopRepaint = false;
        }
		
		if( itBag != null && itBag.Length > 0) TE.SetGuiText("ITShopBagItemNumValue", m_ShopBagArray.Count.ToString());
		else TE.SetGuiText("ITShopBagItemNumValue", "0");
		TE.SetGuiText("ITShopBagItemNumMax", "/" + GameMain.m_PlayerData.m_BagItemMax.ToString());
		
		if( m_InfShopIndex == -1 )
		{
			itTgt = null;
		}
		else if( m_InfShopDisp == 0 )
		{
			itTgt = itBag[m_InfShopIndex];
			// A bag-side selection shows the sell price with one label colour; a shop-side
			// selection shows the buy price with another. Both use a G suffix.
			TE.SetGuiText("InfShopPriceLabelA", "売値");
			TE.SetGuiText("InfShopPriceLabelB", "売値");
			TE.SetGuiText("InfShopPriceValue", itTgt.m_nSelPrice.ToString() + "G");
			TE.SetGuiColor("InfShopPriceLabelB", 0.23f, 0.44f, 0.85f);
		}
		else
		{
			itTgt = itShop[m_InfShopIndex];
			TE.SetGuiText("InfShopPriceLabelA", "買値");
			TE.SetGuiText("InfShopPriceLabelB", "買値");
			TE.SetGuiText("InfShopPriceValue", itTgt.m_nBuyPrice.ToString() + "G");
			TE.SetGuiColor("InfShopPriceLabelB", 1f, 0.3f, 1f);
		}
		
		if( itTgt != null )
		{
			Image image = GameObject.Find("InfShopImage").GetComponent<Image>();
			image.sprite = ItemData.m_arrIcon[itTgt.m_nImageIndex];
			image.color = new Color(1, 1, 1, 1);
			TE.SetGuiText("InfShopName", itTgt.GetName());
			TE.SetGuiText("InfShopComment", itTgt.GetComment());
			
			TE.SetGuiText("ShopDiv", GameMain.GetItemDivName(itTgt));
			
			if( itTgt.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE )
			{
				m_ShopEquipeDetaile.GetComponent<Button>().interactable = true;
			}
			else
			{
				m_ShopEquipeDetaile.GetComponent<Button>().interactable = false;
			}
		}
		else
		{
			Image image = GameObject.Find("InfShopImage").GetComponent<Image>();
			image.color = new Color(1, 1, 1,0);
			TE.SetGuiText("InfShopName", string.Empty);
			TE.SetGuiText("InfShopComment", string.Empty);
			TE.SetGuiText("ShopDiv", string.Empty);
			TE.SetGuiText("InfShopPriceLabelA", string.Empty);
			TE.SetGuiText("InfShopPriceLabelB", string.Empty);
			TE.SetGuiText("InfShopPriceValue", string.Empty);

			if( m_ShopEquipeDetaile.GetComponent<Button>().interactable == true )
			{
				m_ShopEquipeDetaile.GetComponent<Button>().interactable = false;
			}
		}
	}
	
	//引数の配列見てアイテムの数だけボタンを作る
	public void CreateShopButton( ItemData[] clsItemArray, string strParent, string strHedString, ArrayList arrList, int nShopInfDisp, int nTargetKnd = -1 )
	{
		// Same loop as the bag and bank builders, passing through which side the buttons belong
		// to.
		GameObject objParent = GameObject.Find(strParent);
		for(int i=0; i<clsItemArray.Length; i++)
		{
			if( clsItemArray[i] == null ) break;
			bool bCheck = true;
			if( nTargetKnd != -1 )
			{
				if( clsItemArray[i].m_nItemDivMain != nTargetKnd )
				{
					bCheck = false;
				}
			}
			if( bCheck == true )
			{
				CreateShopButton( clsItemArray[i] ,objParent, strHedString, arrList, i, nShopInfDisp );
			}
		}
	}

	//引数の内容から1つボタンを作る
	public void CreateShopButton(ItemData clsItem, GameObject objParent, string strHedString, ArrayList arrList, int nButtonId, int nShopInfDisp)
	{
		TextEdit TE = new TextEdit();

		GameObject objItemButton;
		// The two sides use different prefabs. Bag buttons show the sell price and shop buttons
		// the buy price.
		if( nShopInfDisp == 0 )
		{
			objItemButton = Instantiate(Resources.Load("Prefab/ItemShopBagButton")) as GameObject;
		}
		else
		{
			objItemButton = Instantiate(Resources.Load("Prefab/ItemShopShopButton")) as GameObject;
		}
		string strItemButton = strHedString + "ShopButton_" + arrList.Count.ToString("000");
		objItemButton.name = strItemButton; 
		objItemButton.transform.SetParent(objParent.transform, false);
		objItemButton.GetComponent<ExtraButton>().m_nButtonId = nButtonId;
		objItemButton.GetComponent<ExtraButton>().m_nSubInf = nShopInfDisp;
		
		TE.SetGuiText(strItemButton + "/ITShopItemName", clsItem.GetName());
		if( nShopInfDisp == 0 )
		{
			TE.SetGuiText(strItemButton + "/ITShopPriceA", clsItem.m_nSelPrice.ToString() + "G");
			TE.SetGuiText(strItemButton + "/ITShopPriceB", clsItem.m_nSelPrice.ToString() + "G");
		}
		else
		{
			TE.SetGuiText(strItemButton + "/ITShopPriceA", clsItem.m_nBuyPrice.ToString() + "G");
			TE.SetGuiText(strItemButton + "/ITShopPriceB", clsItem.m_nBuyPrice.ToString() + "G");
			TE.SetGuiColor(strItemButton + "/ITShopPriceB", 0.5f);
			TE.SetGuiColor(strItemButton + "/ITShopPriceB", 1f);
		}
		
		string strImage = strItemButton + "/Image";
		Image image = GameObject.Find(strImage).GetComponent<Image>();
		image.sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
		arrList.Add(objItemButton);
	}
	
	//=アイテム一覧Initialize===========================================================
    public void ShopItemInitialize()
    {
        // Clears both shop-page lists; the shop page's counterpart to BankItemInitialize.
        for (int i = 0; i < m_ShopBagArray.Count; i++)
        {
            Destroy((GameObject)m_ShopBagArray[i]);
        }
        for (int i = 0; i < m_ShopShopArray.Count; i++)
        {
            Destroy((GameObject)m_ShopShopArray[i]);
        }

        m_ShopBagArray = new ArrayList();
        m_ShopShopArray = new ArrayList();
        m_ShopRepaint = true;
        m_DestroyFlg = true;
        m_InfShopIndex = -1;
    }
	
	//ショップで引数アイテム削除　一覧で削除したアイテムを参照してると消せないから参照を切る
    public void ShopItemDelete( ArrayList arrItem, int nIndex )
	{
		// Removes one button without rebuilding the list. The data entry is left untouched.
		Destroy((GameObject)arrItem[nIndex]);
		arrItem.RemoveAt(nIndex);
		m_DestroyFlg = true;	//Updateで処理進めると消えたボタンの判定が出て処理止まるので見たくない	停止フラグ立てる
		m_InfShopIndex = -1;
		for(int i=0; i<arrItem.Count; i++)
		{
			GameObject objTgt = (GameObject)arrItem[i];
			//いちいち消して作りなおすと、順番が狂ったり無駄な処理が増えるので、削除後のオブジェクト名を書き換える。
			objTgt.GetComponent<ExtraButton>().m_nButtonId = i;
			// Keeps each name's prefix and replaces its final three characters with the new index,
			// so BagShopButton_005 at position 4 becomes BagShopButton_004. This depends on the
			// three-digit suffix given at creation.
			objTgt.name = objTgt.name.Substring(0, objTgt.name.Length-3) + i.ToString("000");
		}
	}

	//---売却-----------------------------------------------------
	//引数の配列から引数のアイテムを売却する
	//配列が引数で渡された状態で同じならば売却処理
	//インデックス指定が-1でないならばチェックON状態関係なしに売却
	public void ItemSell( ArrayList arrFromData, ArrayList arrFromObj, int nIndex = -1 )
	{
		// With nIndex -1, every checked button is sold; otherwise only the button at nIndex is
		// sold. Buttons are destroyed first, then the data entries are sold by id.
		GameObject objTgt;
		Toggle tgTarget;
		ArrayList arrMoveTargets = new ArrayList();
		//どのアイテム番号か見て移動情報記録
		if( nIndex == -1 )
		{
			// Same scan-and-remove pattern as BankMove, using i-- after each removal.
			for(int i=0; i<arrFromObj.Count; i++)
			{
				objTgt = (GameObject)arrFromObj[i];
				tgTarget = GameObject.Find(objTgt.name + "/MoveCheck").GetComponent<Toggle>();
				if( tgTarget.isOn == true )
				{
					arrMoveTargets.Add( objTgt.GetComponent<ExtraButton>().m_nButtonId );
					Destroy((GameObject)arrFromObj[i]);
					arrFromObj.RemoveAt(i);
					i--;
					m_DestroyFlg = true;	//Update走らないようにフラグ立てた
				}
			}
		}
		else
		{
			objTgt = (GameObject)arrFromObj[nIndex];
			arrMoveTargets.Add( objTgt.GetComponent<ExtraButton>().m_nButtonId );
			Destroy((GameObject)arrFromObj[nIndex]);
			arrFromObj.RemoveAt(nIndex);
			m_DestroyFlg = true;	//Update走らないようにフラグ立てた
		}
		if( arrMoveTargets.Count == 0 ) return;
			
		// The same shift correction as BankMove: ids 2 and 5 sell index 2 and then index 4. Each
		// single sale skips its own save, and one save follows the loop.
		for(int i=0; i<arrMoveTargets.Count; i++)
		{
			ItemSell( arrFromData, ((int)arrMoveTargets[i])-i, false );
		}
		SaveClass.DataSave();
		GameMain.PlaySe( "Cash01" );

		m_InfShopIndex = -1;	//選択中のものがあったら解除

		// Both the bag and bank lists are reset so they no longer show the sold items.
		BagItemInitialize();
		BankItemInitialize();
		SaveClass.DataSave();
	}
	
	//引数の配列から引数のアイテムを売却する
	//初期化して作り直すのではなく、
	//該当する番号のボタンから削除、そこに入ってる情報も削除、削除したボタン以降の番号を再設定
	//お金の所持数の処理を追加
	public void ItemSell( ArrayList arrFromData, int nIndex, bool saveFlg )
	{
		// Works out the gold for one sale from the sell price and a percentage adjusted by the
		// item's slots, adds it to the player's gold, then removes the item.
		long lGoldPoint = 0;
		int nPersantage = 100;
		lGoldPoint = ((ItemData)arrFromData[nIndex]).m_nSelPrice;

		{
			ItemData sendItem = (ItemData)arrFromData[nIndex];
			if( sendItem.m_arrSlot != null )
			{
				int nRet;
				// Each slot's SELL check can move the rate: a result of 1 takes off 50 and a
				// result of 2 adds 50. One slot returning 1 gives 50%, and two slots returning 2
				// give 200%.
				for(int i=0; i<sendItem.m_arrSlot.Count; i++)
				{
					nRet = ((EquipeTypeData)sendItem.m_arrSlot[i]).ExecuteEquipeType( null, EquipeTypeData.C_TYPE_SELL ); //売却手数料を引数にして実行　数値のチェックを行う
					if( nRet == 1 ) nPersantage -= 50;
					else if( nRet == 2 ) nPersantage += 50;
				}
			}
		}

		// The result is rounded up. A sell price of 75 at 50% gives 37.5, which becomes 38.
		lGoldPoint = Mathf.CeilToInt( lGoldPoint * (nPersantage / 100f) );

		GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold + lGoldPoint;

		arrFromData.RemoveAt(nIndex);
		if( saveFlg == true ) SaveClass.DataSave();
	}
	
	//ボタン内にあるトグルのチェックを入れたりして、移し替えを支援する感じ
	public void ItemAllSell( ArrayList arrFromData, ArrayList arrFromObj )
	{
		// Only checks every toggle on the given list; ItemSell with index -1 does the selling.
		GameObject objTgt;
		Toggle tgTarget;
		for(int i=0; i<arrFromObj.Count; i++)
		{
			objTgt = (GameObject)arrFromObj[i];
			tgTarget = GameObject.Find(objTgt.name + "/MoveCheck").GetComponent<Toggle>();
			tgTarget.isOn = true;
		}
	}
	
	//---購入-----------------------------------------------------
	//ショップの商品部から買うボタンで処理される、引数のアイテムを購入する
	public void ItemBuy( ArrayList arrFromData, ArrayList arrToData, ArrayList arrToObj, string strToParent, string strHedString, int nMaxNum )
	{
		// Buying needs a selection on the shop side (m_InfShopDisp other than 0) with a valid
		// index.
		if( m_InfShopDisp == 0 )
		{
			return;
		}
		if( m_InfShopIndex < 0 )
		{
			return;
		}
		// Gold must cover the buy price, and the destination may not go past nMaxNum: with nMaxNum
		// 20 and 20 items already held, the purchase is refused.
		if( GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold < ((ItemData)arrFromData[m_InfShopIndex]).m_nBuyPrice )
		{
			//金が足りないエラー
			MessageData.DispMessage(MessageData.C_MSG_BUY_MNY_ALT);
			return;
		}
		if(arrToData.Count+1 > nMaxNum )
		{
			//持ち物がいっぱいエラー
			MessageData.DispMessage(MessageData.C_MSG_BUY_LMT_ALT);
			return;
		}
		// Create(false) makes a separate item instance, so the shop master entry itself is never
		// placed in the bag.
		ItemData clsBuyItem = ((ItemData)arrFromData[m_InfShopIndex]).Create(false);
		// The button is created before the data Add, so arrToData.Count is the index the new item
		// is about to get, which keeps button id and data position equal.
		CreateShopButton( clsBuyItem ,GameObject.Find(strToParent), strHedString, arrToObj,  arrToData.Count, 0);
		arrToData.Add( clsBuyItem );

		GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold - clsBuyItem.m_nBuyPrice;
		// The shop-side highlight is restored after the new bag button is added.
		ShopButtonColor( m_InfShopIndex, m_InfShopDisp );
		ItemData.ItemCollectionUpdate( clsBuyItem );
		SaveClass.DataSave();
		GameMain.PlaySe( "Cash01" );
	}
	
	//移動させたターゲットのボタンの情報を引きなおして、ボタンのオンオフを一旦切る
	//それと各ボタンの情報も最初から振りなおす、最後に選択済み状態も切る＆アイテム詳細欄の更新
	public void ButtonIdResetShop( ArrayList arrTarget, string strHedString, int nInfShopDisp )
	{
		// Renumbers the shop-page buttons by position, as ButtonIdResetBank does for the bank
		// page.
		for(int j=0; j<arrTarget.Count; j++)
		{
			GameObject objTgt = (GameObject)arrTarget[j];
			objTgt.GetComponent<ExtraButton>().m_nButtonId = j;
			objTgt.GetComponent<ExtraButton>().m_nSubInf = nInfShopDisp;
			objTgt.name = strHedString + "ShopButton_" + j.ToString("000");
			Toggle tgTarget = GameObject.Find(objTgt.name + "/MoveCheck").GetComponent<Toggle>();
			tgTarget.isOn = false;
			m_InfShopIndex = -1;
            ShopButtonColor( -1, 0 );
        }
	}
	
	//全部のボタン画像を白くして、選択したボタンを背景グレーにする
    public void ShopButtonColor( int nIndex, int nDiv )
	{
		// Shop version of BankButtonColor: all buttons grey, then the one at nIndex white on the
		// side given by nDiv.
		for(int i=0; i<m_ShopBagArray.Count; i++)
		{
			((GameObject)m_ShopBagArray[i]).GetComponent<Image>().color = m_ColorOff;
		}
		for(int i=0; i<m_ShopShopArray.Count; i++)
		{
			((GameObject)m_ShopShopArray[i]).GetComponent<Image>().color = m_ColorOff;
		}
		if( nIndex >= 0)
		{
			if( nDiv == 0 )
			{
				((GameObject)m_ShopBagArray[nIndex]).GetComponent<Image>().color = m_ColorOn;
			}
			else
			{
				((GameObject)m_ShopShopArray[nIndex]).GetComponent<Image>().color = m_ColorOn;
			}
		}
	}

	//==UPGRADE=========================================================
	public void UpdateUpgrade()
	{
		// Upgrade page refresh. It redraws the before panel when asked, animates the arrows, then
		// previews the upgrade on a clone, using the count typed in the input field.
		TextEdit TE = new TextEdit();
		
		//最初だけアイテム情報を入れた時点のコマンドを実行
		if( m_UpgradeRepaint == true )
		{
			// The before panel is drawn only when the repaint flag is set: on the first frame and
			// again after UpgradeExecute.
			UpdateUpgradeItem( "BeforePanel", m_UpgradeBefore );
			m_UpgradeRepaint = false;
		}
		
		//カウントアップ
		m_ArrowCnt++;
		// The counter steps the animation once every four frames, since it counts up to 4 and then
		// resets to 0.
		if( m_ArrowCnt > 3 )
		{
			// Arrows 0 to 2 are coloured in turn. At index 3, the index resets (the ++ below makes
			// it 0) and the colour toggles between transparent white and light red, chosen by the
			// blue component.
			if( m_ArrowIndex > 2 )
			{
				m_ArrowIndex = -1;
				if( m_ArrowCollor.b == 0.5f )
				{
					m_ArrowCollor =  new Color(1f, 1f, 1f, 0f);
				}
				else
				{
					m_ArrowCollor =  new Color(1f, 0.5f, 0.5f, 1f);
				}
			}
			else
			{
				GameObject objTgt = GameObject.Find("UpArrowImage_"+m_ArrowIndex.ToString());
				
				Image image = objTgt.GetComponent<Image>();
				image.color = m_ArrowCollor;
			}
			
			m_ArrowIndex++;
			m_ArrowCnt = 0;
		}
		
		//映していいものチェック
		if( m_UpgradeInput.text == string.Empty ) return;
		
		int nBuyNum;
		// Input that is not a whole number stops the preview, leaving the previous after panel on
		// screen.
		if( int.TryParse(m_UpgradeInput.text, out nBuyNum) == false ) return;
		
		// If the current count plus the requested count is over the limit, the execute button is
		// disabled. With 8 upgrades done, a limit of 10 and an input of 3, 11 is over 10 and the
		// button is disabled; an input of 2 enables it again.
		if( (m_UpgradeBefore.m_nUpgradeNum + nBuyNum) > 
				m_UpgradeBefore.m_nUpgradeLimit )
		{
			//もしボタンが有効なら警告を出して直す
			if(GameObject.Find("UpgradeExecuteButton").GetComponent<Button>().enabled == true)
			{
				// This branch runs only while the button is still enabled, so the message appears
				// once rather than on every frame.
				MessageData Message = new MessageData(0, "強化回数上限", "対象のアイテムの強化回数が上限を超えています");
				Message.DispMessage();
				GameObject.Find("UpgradeExecuteButton").GetComponent<Button>().enabled = false;
				GameObject.Find("UpgradeExecuteButton").GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
		else
		{
			GameObject.Find("UpgradeExecuteButton").GetComponent<Button>().enabled = true;
			GameObject.Find("UpgradeExecuteButton").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		}
		
		// The upgrade runs on a clone, so the preview and price are worked out without changing
		// the real item.
		m_UpgradeAefter = m_UpgradeBefore.Clone();
		//この行為がゲーム情報にアクセスして変更を入れるかの有無　しない（いったんクローンの中で実行する）
		m_UpgradePrice = m_UpgradeAefter.Upgrade( nBuyNum );
		
		UpdateUpgradeItem( "AfterPanel", m_UpgradeAefter );
		TE.SetGuiText("UpgradeBeforeNum", m_UpgradeBefore.m_nUpgradeNum.ToString() + " / " + m_UpgradeBefore.m_nUpgradeLimit.ToString());
		TE.SetGuiText("UpgradeAfterNum", m_UpgradeAefter.m_nUpgradeNum.ToString() + " / " + m_UpgradeAefter.m_nUpgradeLimit.ToString());
		TE.SetGuiText("PriceCheckText", "所持金より " + m_UpgradePrice.ToString() + "Gold" + System.Environment.NewLine + "消費しますがよろしいですか？");
	}
	
	//引数情報のアイテムをParentのパネルに表示させる
	public void UpdateUpgradeItem( string strTarget, ItemData clsItem )
	{
		// Fills a before or after panel. Every element is reached by a path under strTarget.
		TextEdit TE = new TextEdit();
		
		Image image = GameObject.Find(strTarget+"/UpgradeImage").GetComponent<Image>();
		image.sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
		image.color = new Color(1, 1, 1, 1);
		TE.SetGuiText(strTarget+"/UpgradeItemName", clsItem.GetName());

		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGStrValue", clsItem.m_clsRealStatus.m_nStr.ToString());
		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGVitValue", clsItem.m_clsRealStatus.m_nVit.ToString());
		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGDexValue", clsItem.m_clsRealStatus.m_nDex.ToString());
		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGAgiValue", clsItem.m_clsRealStatus.m_nAgi.ToString());
		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGIntValue", clsItem.m_clsRealStatus.m_nInt.ToString());
		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGMndValue", clsItem.m_clsRealStatus.m_nMnd.ToString());
		TE.SetGuiText(strTarget+"/UpgradeStPanel/InfLabel/ITUGLucValue", clsItem.m_clsRealStatus.m_nLuc.ToString());
	}
	
	//強化実行
	public void UpgradeExecute()
	{
		// Charges the price computed by the last preview frame, then upgrades the real item. The
		// upgrade limit is enforced only through the execute button, which UpdateUpgrade disables.
		Status clsStatus; 
		
		//お金設定
		int nBuyNum;
		
		if( int.TryParse( m_UpgradeInput.text, out nBuyNum ) == false ) return;
		
		clsStatus = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus;
		
		// Not enough gold shows a message and leaves both the item and the gold unchanged.
		if( clsStatus.m_lGold >= m_UpgradePrice)
		{
			clsStatus.m_lGold = clsStatus.m_lGold - m_UpgradePrice;
		}
		else
		{
			//金が足りないエラー
			MessageData.DispMessage(MessageData.C_MSG_UPG_PRC_ALT);
			return;
		}
		
		// The input is parsed again and applied to m_UpgradeBefore itself. The price this call
		// returns is not used, because m_UpgradePrice was already charged.
		m_UpgradeBefore.Upgrade( int.Parse( m_UpgradeInput.text ) );
		
		// Asks the next UpdateUpgrade call to redraw the before panel with the upgraded item.
		m_UpgradeRepaint = true;
		SaveClass.DataSave();
	}
}
