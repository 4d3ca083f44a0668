/*
 * Drives the collection menu's catalogue pages for items, monsters, synthesised equipment, cooking
 * and legends, alongside a base page. Start instantiates, for each catalogue, a hidden detail
 * panel under GameMain.m_InformationObject and a page body under the matching page object, and
 * marks every catalogue as unbuilt with no selection. Each frame Update reads
 * GameMain.m_dispSubMode and calls only the matching Update method. That method builds one button
 * per master entry on its first run, reconciles the buttons with the player's records while its
 * update flag is set, and then redraws the detail panel from the selected index. The Create and
 * Set button methods share a naming scheme so that Set can find each button's child objects by
 * path.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

/// <summary>
/// The sub-page constants serve three purposes: they index m_objPage and m_bScrollDisp, and they
/// are the values GameMain.m_dispSubMode is compared against in Update.
/// </summary>
public class MenuCollection : MonoBehaviour {
	// サブ
	public const int C_SUB_PAGE_BAS = 0;
	public const int C_SUB_PAGE_ITM = 1;
	public const int C_SUB_PAGE_MNS = 2;
	public const int C_SUB_PAGE_DRG = 3;
	public const int C_SUB_PAGE_COC = 4;
	public const int C_SUB_PAGE_LGD = 5;

	// グループオブジェクト
	public GameObject[] m_objPage;

	// ページの番号
	public int	m_nSubNo;

	// 情報(アイテム)
	public	bool	m_ItemIniFlg;
	/// <summary>
	/// In each catalogue the Ini flag makes its Update method build the buttons once. The Update
	/// flag asks for a single reconciliation pass against the player's record and is cleared after
	/// that pass. The index selects the entry shown in the detail panel, and -1 means nothing is
	/// selected.
	/// </summary>
	public	bool	m_ItemUpdateFlg;
	public	int		m_InfItemIndex;

	// 情報(モンスター)
	public	bool	m_MonsterIniFlg;
	/// <summary>
	/// The monster selection is used as a position in both m_MCButton and GameMain.m_EnemyMaster.
	/// </summary>
	public	bool	m_MonsterUpdateFlg;
	public	int		m_InfMonsterIndex;

	// 情報(合成装備)
	public	bool	m_DrugIniFlg;
	/// <summary>
	/// For synthesised equipment and cooking, the selection is a position in the master list and is
	/// used for both the button list and the master lookup.
	/// </summary>
	public	bool	m_DrugUpdateFlg;
	public	int		m_InfDrugIndex;

	// 情報(料理)
	public	bool	m_CookIniFlg;
	public	bool	m_CookUpdateFlg;
	public	int		m_InfCookIndex;

	// 情報(伝説)
	public	bool	m_LegendIniFlg;
	/// <summary>
	/// The legend selection is compared with ids stored in the legend record, so it is treated as a
	/// legend id rather than a position.
	/// </summary>
	public	bool	m_LegendUpdateFlg;
	public	int		m_InfLegendIndex;

	// オブジェクト
	public	GameObject	m_InfItem;

	/// <summary>
	/// Each detail panel is created inactive in Start and is switched on by Update together with
	/// the shared information container.
	/// </summary>
	public	GameObject	m_InfMonster;

	public	GameObject	m_InfDrug;

	public	GameObject	m_InfCook;

	public	GameObject	m_InfLegend;

	// ボタン配列
	public	ArrayList	m_ICButton;
	/// <summary>
	/// m_ICButton holds one button per GameMain.m_ItemMaster entry in master order, so a master
	/// position indexes it directly. m_ICBArray holds the ids of unlocked entries, kept sorted
	/// ascending so it can be compared element by element with the player's item record.
	/// </summary>
	public	ArrayList	m_ICBArray;

	public	ArrayList	m_MCButton;
	/// <summary>
	/// This is the same button-list and unlocked-id pairing as for items, keyed by monster unit id.
	/// </summary>
	public	ArrayList	m_MCBArray;

	public	ArrayList	m_DrugButton;
	/// <summary>
	/// This is a snapshot of GameMain.m_PlayerData.m_DrugCollection, one flag per master entry,
	/// taken when the buttons are built. Reconcile passes compare the live collection against it.
	/// </summary>
	public	bool[]		m_DrugFlg;

	public	ArrayList	m_CookButton;
	/// <summary>
	/// Each food entry has a pair of flags copied from m_CookingCollection, and reconcile passes
	/// compare the two flags of each pair.
	/// </summary>
	public	bool[][]	m_CookFlg;

	public	ArrayList	m_LCButton;
	/// <summary>
	/// This is the same pairing as for items, keyed by legend id.
	/// </summary>
	public	ArrayList	m_LCBArray;

	// 破棄フラグ
	public	bool	m_DestroyFlg;

	// スクロールバー描画配列
	private	bool[] m_bScrollDisp;

	// 色配列
	public	Color	m_ColorOff;
	public	Color	m_ColorOn;
	public	Color	m_ColorClear;

	// 起動
	void Start () {
		// Off is a 0.75 grey used for locked button backgrounds. On is opaque white for unlocked
		// ones. Clear is white with zero alpha and hides an icon without deactivating it.
		this.m_ColorOff		= new Color(0.75f, 0.75f, 0.75f);
		this.m_ColorOn		= new Color(1.0f, 1.0f, 1.0f);
		this.m_ColorClear	= new Color(1.0f, 1.0f, 1.0f, 0.0f);

		// 破棄フラグ
		this.m_DestroyFlg	= false;

		// スクロールバー描画フラグ
		this.m_bScrollDisp	= new bool[6];

		// Only the base page asks GameMain to show its scroll bar. The array must cover every
		// value m_dispSubMode can take, because Update indexes it with that value.
		this.m_bScrollDisp[C_SUB_PAGE_BAS]	= true;
		this.m_bScrollDisp[C_SUB_PAGE_ITM]	= false;
		this.m_bScrollDisp[C_SUB_PAGE_MNS]	= false;
		this.m_bScrollDisp[C_SUB_PAGE_DRG]	= false;
		this.m_bScrollDisp[C_SUB_PAGE_COC]	= false;
		this.m_bScrollDisp[C_SUB_PAGE_LGD]	= false;

		// ページの取得
		m_objPage	= (GameObject[])GameMain.m_MenuSubArray[(int)GameMain.MENU_LIST.MENU_COLLECTION].ToArray(typeof(GameObject));

		// アイテムの情報作成
		GameObject	objRes	= (GameObject)Instantiate(Resources.Load("Prefab/ICInformation"));

		// Passing false to SetParent keeps the prefab's local placement relative to the shared
		// container. The panel then starts hidden until Update reveals it.
		objRes.transform.SetParent(GameMain.m_InformationObject.transform,false);

		objRes.name	= "ICInformation";
		objRes.SetActive(false);

		// 情報
		this.m_InfItem	= objRes;

		// アイテムの説明
		objRes			= (GameObject)Instantiate(Resources.Load("Prefab/CollectionItem"));

		// The page body must be in place before the first UpdateItem call, which finds
		// "ICPanel/Panel" by path. GameObject.Find only returns active objects.
		objRes.transform.SetParent(this.m_objPage[C_SUB_PAGE_ITM].transform, false);

		// 初期化
		this.m_ItemIniFlg		= true;
		this.m_ItemUpdateFlg	= true;
		// -1 means no entry is selected, so the detail panel shows its blank placeholder state.
		this.m_InfItemIndex		= -1;

		// モンスターの情報作成
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/MCInformation"));

		objRes.transform.SetParent(GameMain.m_InformationObject.transform,false);

		objRes.SetActive(false);

		// 情報
		this.m_InfMonster	= objRes;

		// モンスターの説明
		objRes			= (GameObject)Instantiate(Resources.Load("Prefab/CollectionMonster"));

		objRes.transform.SetParent(this.m_objPage[C_SUB_PAGE_MNS].transform, false);

		// 初期化
		this.m_MonsterIniFlg	= true;
		this.m_MonsterUpdateFlg	= true;
		this.m_InfMonsterIndex	= -1;

		// 合成装備の情報作成
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/MDrugInformation"));

		objRes.transform.SetParent(GameMain.m_InformationObject.transform,false);

		objRes.SetActive(false);

		// 情報
		this.m_InfDrug	= objRes;

		// 合成装備の説明
		objRes			= (GameObject)Instantiate(Resources.Load("Prefab/CollectionDrug"));

		objRes.transform.SetParent(this.m_objPage[C_SUB_PAGE_DRG].transform, false);

		// 初期化
		this.m_DrugIniFlg		= true;
		this.m_DrugUpdateFlg	= true;
		this.m_InfDrugIndex		= -1;

		// 料理の情報作成
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/MCookInformation"));

		objRes.transform.SetParent(GameMain.m_InformationObject.transform,false);

		objRes.SetActive(false);

		// 情報
		this.m_InfCook	= objRes;

		// 料理の説明
		objRes			= (GameObject)Instantiate(Resources.Load("Prefab/CollectionCook"));

		objRes.transform.SetParent(this.m_objPage[C_SUB_PAGE_COC].transform, false);

		// 初期化
		this.m_CookIniFlg		= true;
		this.m_CookUpdateFlg	= true;
		this.m_InfCookIndex		= -1;

		// 伝説の情報作成
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/LCInformation"));

		objRes.transform.SetParent(GameMain.m_InformationObject.transform,false);

		objRes.SetActive(false);

		// 情報
		this.m_InfLegend	= objRes;

		// 伝説の説明
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/CollectionLegend"));

		objRes.name	= "ItemShop";

		objRes.transform.SetParent(this.m_objPage[C_SUB_PAGE_LGD].transform, false);

		// 初期化
		this.m_LegendIniFlg		= true;
		this.m_LegendUpdateFlg	= true;
		this.m_InfLegendIndex	= -1;

		// ページ閲覧の最低限データ公開
		this.m_objPage[ C_SUB_PAGE_ITM ].SetActive( false );
		// Pages 1 to 5 start hidden, while the base page keeps its own active state. Update
		// returns early while the current page is inactive, so a catalogue's buttons are only
		// built once its page has been shown.
		this.m_objPage[ C_SUB_PAGE_MNS ].SetActive( false );
		this.m_objPage[ C_SUB_PAGE_DRG ].SetActive( false );
		this.m_objPage[ C_SUB_PAGE_COC ].SetActive( false );
		this.m_objPage[ C_SUB_PAGE_LGD ].SetActive( false );
	}

	// 更新
	void Update () {
		// When m_DestroyFlg is set, this frame does no work at all and only clears the flag, so
		// updating resumes on the next frame.
		if (this.m_DestroyFlg) {
			// 先に削除していて欲しい
			this.m_DestroyFlg	= false;
		}
		else {
			// 自動更新はその都度やらないとまずそう
			GameMain.ScrollDisp(this.m_bScrollDisp[GameMain.m_dispSubMode]);

			// m_dispSubMode must be 0 to 5, since it indexes both m_bScrollDisp and m_objPage.
			// Nothing below runs until the current page is active.
			if (false == this.m_objPage[GameMain.m_dispSubMode].activeSelf) {
				return;
			}

			// アイテム
			if (GameMain.m_dispSubMode == C_SUB_PAGE_ITM) {
				// The category's detail panel is switched on only when the shared container is
				// off. If the container is already active, this panel keeps whatever state it had.
				if (false == GameMain.m_InformationObject.activeSelf) {
					GameMain.m_InformationObject.SetActive(true);
					this.m_InfItem.SetActive(true);

				}
				
				// This call runs every frame while the page is active. The build and reconcile
				// steps run only while their flags are set, but the detail panel is redrawn every
				// time.
				this.UpdateItem();
			}

			// モンスター
			if (GameMain.m_dispSubMode == C_SUB_PAGE_MNS) {
				if (false == GameMain.m_InformationObject.activeSelf) {
					GameMain.m_InformationObject.SetActive(true);
					this.m_InfMonster.SetActive(true);
				}
				
				this.UpdateMonster();
			}

			// 合成装備
			if (GameMain.m_dispSubMode == C_SUB_PAGE_DRG) {
				if (false == GameMain.m_InformationObject.activeSelf) {
					GameMain.m_InformationObject.SetActive(true);
					this.m_InfDrug.SetActive(true);
				}
				
				this.UpdateDrug();
			}

			// 料理
			if (GameMain.m_dispSubMode == C_SUB_PAGE_COC) {
				if (false == GameMain.m_InformationObject.activeSelf) {
					GameMain.m_InformationObject.SetActive(true);
					this.m_InfCook.SetActive(true);
				}
				
				this.UpdateCook();
			}

			// 伝説
			if (GameMain.m_dispSubMode == C_SUB_PAGE_LGD) {
				if (false == GameMain.m_InformationObject.activeSelf) {
					GameMain.m_InformationObject.SetActive(true);
					this.m_InfLegend.SetActive(true);
				}
				
				this.UpdateLegend();
			}
		}
	}

	// アイテムの更新
	public void UpdateItem() {
		TextEdit		textEdit = new TextEdit();
		// The parent for new buttons is looked up by path on each call, although it is only used
		// during the first build.
		GameObject		objTarget	= GameObject.Find("ICPanel/Panel");

		bool			endFlg;

		ItemData	itemData;

		// 初回
		if (this.m_ItemIniFlg) {
			// ボタン管理配列
			this.m_ICBArray	= new ArrayList();

			// ボタンを作る
			int		nRecIdx	= 0;

			this.m_ICButton	= new ArrayList();

			// The first build walks the master list and the player's item record together, both
			// assumed sorted by ascending id, so each record entry is consumed once. Example: with
			// master ids 1, 2, 5 and record 2, 5, id 1 stops at record 2 (larger) and stays
			// locked. Id 2 matches and moves the cursor to 5. Id 5 then matches.
			for (int nIndex = 0; nIndex < GameMain.m_ItemMaster.Count; ++nIndex) {
				bool	bFlagging	= false;
				
				itemData	= (ItemData)GameMain.m_ItemMaster[nIndex];
				
				// ロードデータに反応する
				while (true) {
					// Once the record is exhausted, this entry and every remaining master entry
					// stay locked.
					if(GameMain.m_PlayerData.m_ItemRecord.Count <= nRecIdx) {
						break;
					}
					else if(itemData.m_nItemId == (int)GameMain.m_PlayerData.m_ItemRecord[nRecIdx]) {
						// ALLTRUE
						bFlagging	= true;
						
						// Advancing past the matched record entry stops it from matching a later
						// master entry. A record id smaller than the current master id is skipped
						// by the branch below.
						nRecIdx++;
						break;
					}
					else if(itemData.m_nItemId > (int)GameMain.m_PlayerData.m_ItemRecord[nRecIdx]) {
						// ALLFALSE
						nRecIdx++;
					}
					else {
						// A record id larger than the current master id belongs to a later master
						// entry, so it is left for the next iteration.
						break;
					}
				}
				
				// 作成
				endFlg	= this.CreateItemButton(itemData, objTarget, this.m_ICButton, bFlagging);
				
				if (endFlg) {
					// m_ICBArray ends up holding the unlocked ids in master order, which is
					// ascending when the master is sorted by id.
					this.m_ICBArray.Add(((ItemData)GameMain.m_ItemMaster[nIndex]).m_nItemId);
				}
			}
			
			this.m_ItemIniFlg	= false;
		}
		else if (this.m_ItemUpdateFlg) {
			// 更新
			int	targetRecord;
			
			// The reconcile pass compares the record with m_ICBArray position by position. Where
			// they first differ, the record id is unlocked, appended and the list re-sorted so
			// later positions line up again. Example: with m_ICBArray 2, 5 and record 2, 3, 5,
			// position 1 compares 3 with 5, so 3 is revealed and the list becomes 2, 3, 5, and
			// position 2 then matches.
			for (int nRecIdx = 0; nRecIdx < GameMain.m_PlayerData.m_ItemRecord.Count; ++nRecIdx) {
				if (this.m_ICBArray.Count > nRecIdx) {
					targetRecord	= (int)this.m_ICBArray[nRecIdx];
				}
				else {
					// Positions past the end of m_ICBArray get -1, so any non-negative recorded id
					// there is treated as new.
					targetRecord	= -1;
				}
				
				// 差分検知
				if ((int)GameMain.m_PlayerData.m_ItemRecord[nRecIdx] != targetRecord) {
					// 更新
					SetItemButton(ItemData.GetFromMaster((int)GameMain.m_PlayerData.m_ItemRecord[nRecIdx]), true);
					
					// マスタリング出来るようにしておく
					this.m_ICBArray.Add(GameMain.m_PlayerData.m_ItemRecord[nRecIdx]);
					this.m_ICBArray.Sort();
				}
			}
			
			// The pass runs once per time the flag is set. Code that extends the record must set
			// m_ItemUpdateFlg again for new entries to appear.
			this.m_ItemUpdateFlg	= false;
		}

		// 情報の更新
		if (m_InfItemIndex != -1) {
			// The selection is passed straight to ItemData.GetFromMaster. The "+0;-0" format
			// always prints a sign: 5 gives "+5", -3 gives "-3" and 0 gives "+0", matching the
			// placeholder used when nothing is selected.
			itemData	= ItemData.GetFromMaster(this.m_InfItemIndex);


			textEdit.SetGuiText("InfICHpValue",  itemData.m_clsBaseStatus.m_nMaxHp.ToString("+0;-0"));
			textEdit.SetGuiText("InfICStrValue", itemData.m_clsBaseStatus.m_nStr.ToString("+0;-0"));
			textEdit.SetGuiText("InfICVitValue", itemData.m_clsBaseStatus.m_nVit.ToString("+0;-0"));
			textEdit.SetGuiText("InfICDexValue", itemData.m_clsBaseStatus.m_nDex.ToString("+0;-0"));
			textEdit.SetGuiText("InfICAgiValue", itemData.m_clsBaseStatus.m_nAgi.ToString("+0;-0"));
			textEdit.SetGuiText("InfICIntValue", itemData.m_clsBaseStatus.m_nInt.ToString("+0;-0"));
			textEdit.SetGuiText("InfICLucValue", itemData.m_clsBaseStatus.m_nLuc.ToString("+0;-0"));
			
			Image	imageInfo	= GameObject.Find("InfICImage").GetComponent<Image>();
			// The icon comes from the shared ItemData.m_arrIcon table by the item's image index.
			// It is made fully opaque, undoing the zero alpha set when nothing is selected.
			imageInfo.sprite	= ItemData.m_arrIcon[itemData.m_nImageIndex];
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			textEdit.SetGuiText("InfICName",	itemData.GetName());
			textEdit.SetGuiText("InfICComment", itemData.GetComment());
			textEdit.SetGuiText("ICDiv",		GameMain.GetItemDivName(itemData));
		}
		else {
			// 不明
			textEdit.SetGuiText("InfICHpValue", "+0");
			textEdit.SetGuiText("InfICStrValue","+0");
			textEdit.SetGuiText("InfICVitValue","+0");
			textEdit.SetGuiText("InfICDexValue","+0");
			textEdit.SetGuiText("InfICAgiValue","+0");
			textEdit.SetGuiText("InfICIntValue","+0");
			textEdit.SetGuiText("InfICLucValue","+0");
			
			Image	imageInfo	= GameObject.Find("InfICImage").GetComponent<Image>();
			// With no selection the icon is hidden by zero alpha, which leaves its previous sprite
			// assigned.
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			textEdit.SetGuiText("InfICName", "");
			textEdit.SetGuiText("InfICComment", "");
			textEdit.SetGuiText("ICDiv", "");
		}
	}

	// アイテム情報(ボタン)の追加
	public bool CreateItemButton(ItemData clsItem, GameObject objParent, ArrayList arrList, bool dispFlg) {
		TextEdit		textEdit	= new TextEdit();
		GameObject		objRes;
		bool			endFlg		= false;
		
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/ICButton")); 
		
		// The name suffix is the button's position in arrList before it is added, padded to three
		// digits, so the seventh button is "ICButton_006". SetItemButton rebuilds this name from
		// m_nMasterIndex, so that index must equal the entry's position in the master list.
		string	cnameHead	= "ICButton_" + arrList.Count.ToString("000");
		
		objRes.name	= cnameHead;
		
		// Naming and parenting must happen before SetItemButton runs, because it finds the
		// button's children with GameObject.Find under this name.
		objRes.transform.SetParent(objParent.transform,false);
		
		// The button stores the item id, not its list position.
		objRes.GetComponent<ExtraButton>().m_nButtonId	= clsItem.m_nItemId;
		
		// 更新
		SetItemButton(clsItem, dispFlg, objRes);

		// 表示
		endFlg		= dispFlg;

		arrList.Add(objRes);
		
		// The shown flag is returned unchanged so UpdateItem can record which ids are unlocked.
		return endFlg;
	}

	// アイテム情報(ボタン)の更新
	public void SetItemButton(ItemData itmData, bool bFlg, GameObject objTarget = null) {
		TextEdit	textEdit	= new TextEdit();
		// Children are found by path from this name, so the button must already exist under it and
		// be active.
		string		targetName	= "ICButton_" + itmData.m_nMasterIndex.ToString("000");
		
		// IDから検索
		if (objTarget == null) {
			ItemData	itemData;
			int			nIndex	= 0;
			
			// Without an explicit target, the button is found by scanning the master list for the
			// same item id and taking m_ICButton at that position. This relies on m_ICButton
			// having been built in master order.
			for (nIndex = 0; nIndex < GameMain.m_ItemMaster.Count; ++nIndex) {
				itemData	= (ItemData)GameMain.m_ItemMaster[nIndex];
				
				if (itemData.m_nItemId == itmData.m_nItemId) {
					objTarget	= (GameObject)this.m_ICButton[nIndex];
					break;
				}
			}
		}
		
		// For a locked entry, the label becomes question marks, the icon goes transparent and the
		// background is greyed.
		if (false == bFlg) {
			textEdit.SetGuiText(targetName + "/ICName", "？？？");
			
			string	targetPath	= targetName + "/Image";
			
			Image	imageInfo		= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color				= this.m_ColorClear;
			
			imageInfo					= objTarget.GetComponent<Image>();
			imageInfo.color				= this.m_ColorOff;
		}
		else {
			// For an unlocked entry, the item name and icon are shown, and both icon and
			// background are brightened to m_ColorOn.
			textEdit.SetGuiText(targetName + "/ICName", itmData.GetName());
			
			string	targetPath	= targetName + "/Image";
			
			Image	imageInfo		= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color				= m_ColorOn;
			imageInfo.sprite			= ItemData.m_arrIcon[itmData.m_nImageIndex];
			
			imageInfo					= objTarget.GetComponent<Image>();
			imageInfo.color				= m_ColorOn;
		}
	}

	// モンスターの更新
	public void UpdateMonster() {
		TextEdit		textEdit	= new TextEdit();

		GameObject		objTarget	= GameObject.Find("MCPanel/Panel");

		bool			endFlg;

		EnemyData	monsterData;

		// 未初期化
		if (this.m_MonsterIniFlg) {
			// ボタン管理配列
			m_MCBArray	= new ArrayList();

			// ボタンを作る
			int		nRecIdx	= 0;

			m_MCButton	= new ArrayList();

			// The first build uses the same two-cursor merge as items, keyed by
			// m_EnemeyUnit.m_nUnitId. Both the enemy master and the monster record need ascending
			// ids.
			for (int nIndex = 0; nIndex < GameMain.m_EnemyMaster.Count; ++nIndex) {
				bool	bFlagging	= false;
				
				monsterData	= (EnemyData)GameMain.m_EnemyMaster[nIndex];
				
				// ロードデータに反応する
				while (true) {
					if(GameMain.m_PlayerData.m_MonsterRecord.Count <= nRecIdx) {
						break;
					}
					else if(monsterData.m_EnemeyUnit.m_nUnitId == (int)GameMain.m_PlayerData.m_MonsterRecord[nRecIdx]) {
						// ALLTRUE
						bFlagging	= true;
						
						nRecIdx++;
						break;
					}
					else if(monsterData.m_EnemeyUnit.m_nUnitId > (int)GameMain.m_PlayerData.m_MonsterRecord[nRecIdx]) {
						// ALLFALSE
						nRecIdx++;
					}
					else {
						break;
					}
				}
				
				// 作成
				endFlg	= this.CreateMonsterButton(monsterData, objTarget, this.m_MCButton, bFlagging);
				
				if (endFlg) {
					this.m_MCBArray.Add(((EnemyData)GameMain.m_EnemyMaster[nIndex]).m_EnemeyUnit.m_nUnitId);
				}
			}
			
			this.m_MonsterIniFlg	= false;
		}

		// フラグチェック
		if (this.m_MonsterUpdateFlg) {
			// 更新
			int			targetRecord	= 0;
			EnemyData	targetData;
			
			// This pass is not in an else branch, so it also runs in the same call as the first
			// build. Straight after the build, m_MCBArray mirrors the matched record ids, so that
			// pass changes nothing.
			for (int nRecIdx = 0; nRecIdx < GameMain.m_PlayerData.m_MonsterRecord.Count; ++nRecIdx) {
				if (m_MCBArray.Count > nRecIdx) {
					targetRecord	= (int)m_MCBArray[nRecIdx];
				}
				else {
					targetRecord	= -1;
				}
				
				// 差分検知
				if ((int)GameMain.m_PlayerData.m_MonsterRecord[nRecIdx] != targetRecord) {
					// 更新
					targetData	= (EnemyData)GameMain.m_EnemyMaster[(int)GameMain.m_PlayerData.m_MonsterRecord[nRecIdx]];
					
					// The recorded unit id is used directly as a position in
					// GameMain.m_EnemyMaster, and SetMonsterButton builds the child path from the
					// unit id. Unit ids must therefore equal master positions for the right button
					// to change.
					SetMonsterButton(targetData, true);
					
					// マスタリング出来るようにしておく
					this.m_MCBArray.Add((int)GameMain.m_PlayerData.m_MonsterRecord[nRecIdx]);
					this.m_MCBArray.Sort();
				}
			}
			
			this.m_MonsterUpdateFlg	= false;
		}

		// 情報の更新
		if (this.m_InfMonsterIndex != -1 && this.m_MCButton[this.m_InfMonsterIndex] != null) {
			// The selection indexes both m_MCButton and m_EnemyMaster, so it must be a valid
			// position in both lists.
			monsterData	= (EnemyData)GameMain.m_EnemyMaster[m_InfMonsterIndex];
			
			
			// The "0;-0" format prints plain numbers without a plus sign, so 12 gives "12" and -4
			// gives "-4".
			textEdit.SetGuiText("InfMCHpValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nMaxHp.ToString("0;-0"));
			textEdit.SetGuiText("InfMCStrValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nStr.ToString("0;-0"));
			textEdit.SetGuiText("InfMCVitValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nVit.ToString("0;-0"));
			textEdit.SetGuiText("InfMCDexValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nDex.ToString("0;-0"));
			textEdit.SetGuiText("InfMCAgiValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nAgi.ToString("0;-0"));
			textEdit.SetGuiText("InfMCIntValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nInt.ToString("0;-0"));
			textEdit.SetGuiText("InfMCLucValue", monsterData.m_EnemeyUnit.m_clsBaseStatus.m_nLuc.ToString("0;-0"));
			textEdit.SetGuiText("InfMCCommentValue", monsterData.m_ClComment);

			Image	imageInfo	= GameObject.Find("InfMCImage").GetComponent<Image>();
			// 特殊
			if (monsterData.m_Size == 0) {
				// A size of 0 selects the unit's second sprite and any other size selects its
				// first. The buttons use the same rule.
				imageInfo.sprite	= monsterData.m_EnemeyUnit.m_sprImage[1];
			}
			else {
				imageInfo.sprite	= monsterData.m_EnemeyUnit.m_sprImage[0];
			}
			// The portrait takes the monster's own tint rather than plain white.
			imageInfo.color		= monsterData.m_Color;
			
			textEdit.SetGuiText("InfMCName", monsterData.m_EnemeyUnit.m_strName);
		} else {
			// 不明
			textEdit.SetGuiText("InfMCHpValue", "0");
			textEdit.SetGuiText("InfMCStrValue","0");
			textEdit.SetGuiText("InfMCVitValue","0");
			textEdit.SetGuiText("InfMCDexValue","0");
			textEdit.SetGuiText("InfMCAgiValue","0");
			textEdit.SetGuiText("InfMCIntValue","0");
			textEdit.SetGuiText("InfMCLucValue","0");
			
			textEdit.SetGuiText("InfMCCommentValue", "");
			
			Image	imageInfo	= GameObject.Find("InfMCImage").GetComponent<Image>();
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			textEdit.SetGuiText("InfMCName", "");
		}
	}

	// モンスター情報(ボタン)の追加
	public bool CreateMonsterButton(EnemyData enemyData, GameObject objParent, ArrayList arrList, bool bDispFlg) {
		TextEdit		textEdit	= new TextEdit();
		GameObject		objRes;
		bool			bEndFlg		= false;
		
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/MCButton")); 
		
		// The suffix is the list position before adding, while SetMonsterButton looks children up
		// under a name built from the unit id. The two must agree for the lookup to succeed.
		string	cnameHead	= "MCButton_" + arrList.Count.ToString("000");
		
		objRes.name	= cnameHead;
		
		objRes.transform.SetParent(objParent.transform,false);
		
		objRes.GetComponent<ExtraButton>().m_nButtonId	= enemyData.m_EnemeyUnit.m_nUnitId;
		
		this.SetMonsterButton(enemyData, bDispFlg, objRes);

		// The shown flag is returned so the build can collect unlocked unit ids.
		bEndFlg		= bDispFlg;

		arrList.Add(objRes);
		
		return bEndFlg;
	}

	// モンスター情報(ボタン)の更新
	public void SetMonsterButton(EnemyData monsData, bool bFlg, GameObject objTarget = null) {
		TextEdit	textEdit	= new TextEdit();
		string		targetName	= "MCButton_" + monsData.m_EnemeyUnit.m_nUnitId.ToString("000");
		
		// IDから検索
		if (objTarget == null) {
			EnemyData	enemyData;
			int			nIndex	= 0;
			
			// Without an explicit target, the master list is scanned for the unit id and
			// m_MCButton is taken at that position.
			for (nIndex = 0; nIndex < GameMain.m_EnemyMaster.Count; ++nIndex) {
				enemyData	= (EnemyData)GameMain.m_EnemyMaster[nIndex];
				
				if (enemyData.m_EnemeyUnit.m_nUnitId == monsData.m_EnemeyUnit.m_nUnitId) {
					objTarget	= (GameObject)m_MCButton[nIndex];
					break;
				}
			}
		}

		if (false == bFlg) {
			textEdit.SetGuiText(targetName + "/MCName", "？？？");
			
			string	targetPath	= targetName + "/Image";
			
			Image	imageInfo	= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color		= this.m_ColorClear;
			
			imageInfo			= objTarget.GetComponent<Image>();
			imageInfo.color		= this.m_ColorOff;
		}
		else {
			textEdit.SetGuiText(targetName + "/MCName", monsData.m_EnemeyUnit.m_strName);
			
			string	targetPath	= targetName + "/Image";
			
			Image	imageInfo	= GameObject.Find(targetPath).GetComponent<Image>();
			// Unlocked icons use the monster's tint, while locked ones are hidden with
			// m_ColorClear.
			imageInfo.color		= monsData.m_Color;
			if (monsData.m_Size == 0) {
				imageInfo.sprite	= monsData.m_EnemeyUnit.m_sprImage[1];
			}
			else {
				imageInfo.sprite	= monsData.m_EnemeyUnit.m_sprImage[0];
			}
			
			imageInfo			= objTarget.GetComponent<Image>();
			imageInfo.color		= m_ColorOn;
		}
	}

	// 合成装備の更新
	public void UpdateDrug() {
		TextEdit		textEdit	= new TextEdit();
		
		GameObject		objTarget	= GameObject.Find("DrugPanel/Panel");
		
		ArrayList		arrFlg;
		bool			bEndFlg;
		ItemData	itemData;
		CreateDrugData	drugData;
		
		// 未初期化
		if (this.m_DrugIniFlg) {
			// FLG
			arrFlg	= new ArrayList();

			// ボタン管理配列
			m_DrugButton	= new ArrayList();

			// Synthesised equipment has no sorted record. Instead, CreateDrugButton reads a flag
			// per master position from m_DrugCollection, and the returned flags are kept as the
			// snapshot.
			for (int nIndex = 0; nIndex < GameMain.m_DrugMaster.Count; ++nIndex) {
				// 作成
				bEndFlg	= CreateDrugButton(nIndex, objTarget, this.m_DrugButton);

				arrFlg.Add(bEndFlg);
			}
			
			// The boxed flags are converted to bool[], one per master entry in order.
			this.m_DrugFlg			= (bool[])arrFlg.ToArray(typeof(bool));

			this.m_DrugIniFlg		= false;
		}

		// フラグチェック
		if (this.m_DrugUpdateFlg) {
			// Any entry whose live flag differs from the snapshot is redrawn as unlocked.
			// m_DrugFlg itself is not changed here, so it keeps the build-time values.
			// m_DrugCollection must have at least as many entries as there are buttons.
			for (int nIndex = 0; nIndex < this.m_DrugButton.Count; ++nIndex) {
				if(GameMain.m_PlayerData.m_DrugCollection[nIndex] != this.m_DrugFlg[nIndex]) {
					this.SetDrugButton(nIndex, true, (GameObject)this.m_DrugButton[nIndex]);
				}
			}
			
			this.m_DrugUpdateFlg	= false;
		}

		// 情報の更新
		if (this.m_InfDrugIndex != -1 && this.m_DrugButton[this.m_InfDrugIndex] != null) {
			// The selection is a master position: it indexes m_DrugButton and is passed to
			// GetDrugFromMaster_Index.
			drugData	= CreateDrugData.GetDrugFromMaster_Index(this.m_InfDrugIndex);

			itemData	= ItemData.GetFromMaster(drugData.m_BaseItemNo);

			Image	imageInfo	= GameObject.Find("InfDrugImage").GetComponent<Image>();
			imageInfo.sprite	= ItemData.m_arrIcon[itemData.m_nImageIndex];
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			textEdit.SetGuiText("InfDrugName", itemData.GetName());
			
			// The panel shows the base item's icon and name, and below them the real name of the
			// result item, which is looked up by its own number.
			itemData	= ItemData.GetFromMaster(drugData.m_ResultItemNo);
			
			textEdit.SetGuiText("InfResultValue", itemData.m_strRealName);
		}
		else {
			// 不明
			Image	imageInfo	= GameObject.Find("InfDrugImage").GetComponent<Image>();
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			textEdit.SetGuiText("InfDrugName", "");
			textEdit.SetGuiText("InfResultValue", "");
		}
	}

	// 合成装備(ボタン)の追加
	public bool CreateDrugButton(int nIndex, GameObject objParent, ArrayList arrList) {
		TextEdit		textEdit	= new TextEdit();
		GameObject		objRes;
		bool			bEndFlg		= false;
		
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/IDrugButton")); 
		
		string	cnameHead	= "IDrugButton_" + arrList.Count.ToString("000");
		
		objRes.name	= cnameHead;
		
		objRes.transform.SetParent(objParent.transform,false);
		
		// Here the button stores its master position, unlike item and monster buttons, which store
		// ids.
		objRes.GetComponent<ExtraButton>().m_nButtonId	= nIndex;
		
		// 不明判定
		if (GameMain.m_PlayerData.m_DrugCollection[nIndex] == false) {
			// 更新
			SetDrugButton(nIndex, false, objRes);
			
			// 不明
			bEndFlg	= false;
		}
		else {
			// 更新
			SetDrugButton(nIndex, true, objRes);
			
			bEndFlg	= true;
		}
		
		arrList.Add(objRes);
		
		// The collection flag is returned and becomes this entry's value in the m_DrugFlg
		// snapshot.
		return bEndFlg;
	}

	// 合成装備(ボタン)の更新
	public void SetDrugButton(int index, bool bFlg, GameObject objTarget) {
		TextEdit		textEdit	= new TextEdit();
		CreateDrugData	drugData	= (CreateDrugData)GameMain.m_DrugMaster[index];
		// The name is built from the master index. It matches CreateDrugButton's position-based
		// name because buttons are created in master order starting from an empty list.
		string			targetName	= "IDrugButton_" + index.ToString("000");
		
		ItemData	itemData;
		
		Image	imageInfo;

		if (false == bFlg) {
			textEdit.SetGuiText(targetName + "/IDName", "？？？");
			
			string	targetPath	= targetName + "/Image";
			
			imageInfo			= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color		= this.m_ColorClear;
			
			imageInfo			= objTarget.GetComponent<Image>();
			imageInfo.color		= this.m_ColorOff;
		}
		else {
			// Unlocked buttons show the base item's real name and icon, found through the drug's
			// base item number.
			itemData	= ItemData.GetFromMaster(drugData.m_BaseItemNo);

			textEdit.SetGuiText(targetName + "/IDName", itemData.m_strRealName);
			
			string	targetPath	= targetName + "/Image";
			
			imageInfo			= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color		= m_ColorOn;
			
			imageInfo.sprite	= ItemData.m_arrIcon[itemData.m_nImageIndex];
			
			imageInfo			= objTarget.GetComponent<Image>();
			imageInfo.color		= m_ColorOn;
		}
	}

	// 料理の更新
	public void UpdateCook() {
		TextEdit		textEdit	= new TextEdit();
		
		GameObject		objTarget	= GameObject.Find("CookPanel/Panel");
		
		ArrayList		arrFlg;
		bool			bEndFlg;
		ItemData	itemData;
		CreateFoodData	cookData;
		
		// 未初期化
		if (this.m_CookIniFlg) {
			// FLG
			arrFlg	= new ArrayList();

			// There is one flag pair per food entry, sized to the food master list.
			m_CookFlg	= new bool[GameMain.m_FoodMaster.Count][];

			// ボタン管理配列
			m_CookButton	= new ArrayList();

			for (int nIndex = 0; nIndex < GameMain.m_FoodMaster.Count; ++nIndex) {
				// 作成
				bEndFlg	= CreateCookButton(nIndex, objTarget, this.m_CookButton);

				// 配列調整
				arrFlg.Add(bEndFlg);

				// Both flags are copied as values, so later changes in the player's collection
				// appear as differences on the next reconcile pass.
				this.m_CookFlg[nIndex]	= new bool[2];
				this.m_CookFlg[nIndex][0]	= GameMain.m_PlayerData.m_CookingCollection[nIndex][0];
				this.m_CookFlg[nIndex][1]	= GameMain.m_PlayerData.m_CookingCollection[nIndex][1];
			}
			
			this.m_CookIniFlg		= false;
		}
		
		// フラグチェック
		if (this.m_CookUpdateFlg) {
			// An entry is redrawn when either of its two flags differs from the snapshot. The live
			// pair is passed so SetCookButton decides between locked and unlocked itself.
			for (int nIndex = 0; nIndex < this.m_CookButton.Count; ++nIndex) {
				if(GameMain.m_PlayerData.m_CookingCollection[nIndex][0] != this.m_CookFlg[nIndex][0] || GameMain.m_PlayerData.m_CookingCollection[nIndex][1] != this.m_CookFlg[nIndex][1]) {
					this.SetCookButton(nIndex, GameMain.m_PlayerData.m_CookingCollection[nIndex], (GameObject)this.m_CookButton[nIndex]);
				}
			}
			
			this.m_CookUpdateFlg	= false;
		}

		// 情報の更新
		if (this.m_InfCookIndex != -1 && this.m_CookButton[this.m_InfCookIndex] != null) {
			// The selection is a master position, as for synthesised equipment.
			cookData	= CreateFoodData.GetFoodFromMaster_Index(this.m_InfCookIndex);

			itemData	= ItemData.GetFromMaster(cookData.m_BaseItemNo);

			Image	imageInfo	= GameObject.Find("InfCookImage").GetComponent<Image>();
			imageInfo.sprite	= ItemData.m_arrIcon[ itemData.m_nImageIndex ];
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			textEdit.SetGuiText("InfCookName", itemData.GetName());
			
			// STR共通処理
			string[]	strResult	= new string[2]{"？？？", "？？？"};

			// 片方
			if (GameMain.m_PlayerData.m_CookingCollection[this.m_InfCookIndex][0] == true) {
				// アイテムを取得
				itemData	= ItemData.GetFromMaster(cookData.m_ResultItemNo[0]);

				// Each result is revealed independently. For example, flags true and false show
				// result A's real name and "？？？" for result B.
				strResult[0]	= itemData.m_strRealName;
			}

			// もう片方
			if (GameMain.m_PlayerData.m_CookingCollection[this.m_InfCookIndex][1] == true) {
				// アイテムを取得
				itemData	= ItemData.GetFromMaster(cookData.m_ResultItemNo[1]);

				strResult[1]	= itemData.m_strRealName;
			}
			
			textEdit.SetGuiText("InfResultValue_A", strResult[0] );
			textEdit.SetGuiText("InfResultValue_B", strResult[1] );
		}
		else {
			// 不明
			Image	imageInfo	= GameObject.Find("InfCookImage").GetComponent<Image>();
			imageInfo.color		= new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			textEdit.SetGuiText("InfCookName", "");
			textEdit.SetGuiText("InfResultValue_A", "");
			textEdit.SetGuiText("InfResultValue_B", "");
		}
	}

	// 料理(ボタン)の追加
	public bool CreateCookButton(int nIndex, GameObject objParent, ArrayList arrList) {
		TextEdit		textEdit	= new TextEdit();
		GameObject		objRes;
		bool			bEndFlg		= false;
		
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/ICookButton")); 
		
		string	cnameHead	= "ICookButton_" + arrList.Count.ToString("000");
		
		objRes.name	= cnameHead;
		
		objRes.transform.SetParent(objParent.transform,false);
		
		// The button stores its master position.
		objRes.GetComponent<ExtraButton>().m_nButtonId	= nIndex;
		
		// 不明判定
		if (GameMain.m_PlayerData.m_CookingCollection[nIndex][0] == false && GameMain.m_PlayerData.m_CookingCollection[nIndex][1] == true) {
			// 更新
			SetCookButton(nIndex, GameMain.m_PlayerData.m_CookingCollection[nIndex], objRes);
			
			// 不明
			bEndFlg	= false;
		}
		else {
			// 更新
			SetCookButton(nIndex, GameMain.m_PlayerData.m_CookingCollection[nIndex], objRes);
			
			bEndFlg	= true;
		}
		
		arrList.Add(objRes);
		
		// Both branches redraw the button identically. The return value is false only for the pair
		// false, true, and true for every other pair, including both false.
		return bEndFlg;
	}

	// 料理(ボタン)の更新
	public void SetCookButton(int index, bool[] bFlg, GameObject objTarget) {
		TextEdit		textEdit	= new TextEdit();
		CreateFoodData	cookData	= (CreateFoodData)GameMain.m_FoodMaster[index];
		string			targetName	= "ICookButton_" + index.ToString("000");
		
		ItemData	itemData;
		
		Image	imageInfo;

		// A button stays locked only while both flags are false. If either one is true, the base
		// item is shown.
		if (false == bFlg[0] && false == bFlg[1]) {
			textEdit.SetGuiText(targetName + "/IFName", "？？？");
			
			string	targetPath	= targetName + "/Image";
			
			imageInfo			= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color		= this.m_ColorClear;
			
			imageInfo			= objTarget.GetComponent<Image>();
			imageInfo.color		= this.m_ColorOff;
		}
		else {
			itemData	= ItemData.GetFromMaster( cookData.m_BaseItemNo );

			textEdit.SetGuiText(targetName + "/IFName", itemData.m_strRealName);
			
			string	targetPath	= targetName + "/Image";
			
			imageInfo			= GameObject.Find(targetPath).GetComponent<Image>();
			imageInfo.color		= m_ColorOn;
			
			imageInfo.sprite	= ItemData.m_arrIcon[itemData.m_nImageIndex];
			
			imageInfo			= objTarget.GetComponent<Image>();
			imageInfo.color		= m_ColorOn;
		}
	}

	// 伝説の更新
	public void UpdateLegend() {
		TextEdit	textEdit	= new TextEdit();

		GameObject	objTarget	= GameObject.Find("LCPanel/Panel");

		bool		endFlg;

		LegendData	legendData;

		// 未初期化
		if (this.m_LegendIniFlg) {
			// ボタン管理配列
			this.m_LCBArray	= new ArrayList();

			// ボタンを作る
			int		nRecIdx	= 0;

			this.m_LCButton	= new ArrayList();

			// The first build uses the same sorted merge as items, keyed by m_LegendId against the
			// legend record. Both lists need ascending ids.
			for (int nIndex = 0; nIndex < GameMain.m_LegendMaster.Count; ++nIndex) {
				bool	bFlagging	= false;
				
				legendData	= (LegendData)GameMain.m_LegendMaster[nIndex];
				
				// ロードデータに反応する
				while (true) {
					if(GameMain.m_PlayerData.m_LegendRecord.Count <= nRecIdx) {
						break;
					}
					else if(legendData.m_LegendId == (int)GameMain.m_PlayerData.m_LegendRecord[nRecIdx]) {
						// ALLTRUE
						bFlagging	= true;
						
						nRecIdx++;
						break;
					}
					else if(legendData.m_LegendId > (int)GameMain.m_PlayerData.m_LegendRecord[nRecIdx]) {
						// ALLFALSE
						nRecIdx++;
					}
					else {
						break;
					}
				}
				
				// 作成
				endFlg	= CreateLegendButton(legendData, objTarget, m_LCButton, bFlagging);
				
				if (endFlg) {
					this.m_LCBArray.Add(((LegendData)GameMain.m_LegendMaster[nIndex]).m_LegendId);
				}
			}
			
			this.m_LegendIniFlg	= false;
		}

		// フラグチェック
		if (this.m_LegendUpdateFlg) {
			// 更新
			int		targetRecord;
			
			// This is the same position-by-position reconcile as for items: new ids are revealed,
			// appended and the list re-sorted.
			for (int nRecIdx = 0; nRecIdx < GameMain.m_PlayerData.m_LegendRecord.Count; ++nRecIdx) {
				if (m_LCBArray.Count > nRecIdx) {
					targetRecord	= (int)m_LCBArray[nRecIdx];
				}
				else {
					targetRecord	= -1;
				}
				
				// 差分検知
				if ((int)GameMain.m_PlayerData.m_LegendRecord[nRecIdx] != targetRecord) {
					// 更新
					SetLegendButton(LegendData.GetFromMaster((int)GameMain.m_PlayerData.m_LegendRecord[nRecIdx]), true);
					
					// マスタリング出来るようにしておく
					this.m_LCBArray.Add(GameMain.m_PlayerData.m_LegendRecord[nRecIdx]);
					this.m_LCBArray.Sort();
				}
			}
			
			this.m_LegendUpdateFlg	= false;
		}

		// 情報の更新
		if (this.m_InfLegendIndex != -1) {
			// The selection is looked up as a legend id. The record is then scanned linearly for
			// that id to decide whether the legend has been triggered.
			legendData	= LegendData.GetFromMaster(this.m_InfLegendIndex);

			bool	bRecordFlag	= false;

			for (int nRecIdx = 0; nRecIdx < GameMain.m_PlayerData.m_LegendRecord.Count; ++nRecIdx) {
				if ((int)GameMain.m_PlayerData.m_LegendRecord[nRecIdx] == this.m_InfLegendIndex) {
					bRecordFlag	= true;

					break;
				}
			}

			// 発動後
			if (bRecordFlag) {
				textEdit.SetGuiText("InfLCName",	legendData.m_strLegendName );
				// The after-text stores line breaks as the two characters backslash and n, which
				// are replaced with the platform newline before display. The before-text is shown
				// exactly as stored.
				textEdit.SetGuiText("InfLCComment", legendData.m_strAftString.Replace("\\n", Environment.NewLine));
			}
			// 発動前
			else {
				textEdit.SetGuiText("InfLCName",	"？？？" );
				textEdit.SetGuiText("InfLCComment", legendData.m_strBefString );
			}
		} else {
			// 不明
			textEdit.SetGuiText("InfLCName", "");
			textEdit.SetGuiText("InfLCComment", "");
		}
	}

	// 伝説情報(ボタン)の追加
	public bool CreateLegendButton(LegendData clsLegend, GameObject objParent, ArrayList arrList, bool dispFlg) {
		TextEdit		textEdit	= new TextEdit();
		GameObject		objRes;
		bool			endFlg		= false;
		
		objRes	= (GameObject)Instantiate(Resources.Load("Prefab/LCButton")); 
		
		// Legend buttons are named by id with four digits, the same name SetLegendButton builds.
		// The names therefore match regardless of list position.
		string	cnameHead	= "LCButton_" + clsLegend.m_LegendId.ToString("0000");
		
		objRes.name	= cnameHead;
		
		objRes.transform.SetParent(objParent.transform,false);
		
		objRes.GetComponent<ExtraButton>().m_nButtonId	= clsLegend.m_LegendId;
		
		this.SetLegendButton(clsLegend, dispFlg, objRes);
		
		// 表示
		endFlg		= dispFlg;
		
		arrList.Add(objRes);
		
		// The shown flag is returned so the build can collect unlocked legend ids.
		return endFlg;
	}

	// 伝説情報(ボタン)の更新
	public void SetLegendButton(LegendData lgdData, bool bFlg, GameObject objTarget = null) {
		TextEdit	textEdit	= new TextEdit();
		string		targetName	= "LCButton_" + lgdData.m_LegendId.ToString("0000");
		
		// IDから検索
		if (objTarget == null) {
			LegendData	legendData;
			int			nIndex	= 0;
			
			// Without an explicit target, m_LCButton is indexed by the master position of the
			// matching legend id.
			for (nIndex = 0; nIndex < GameMain.m_LegendMaster.Count; ++nIndex) {
				legendData	= (LegendData)GameMain.m_LegendMaster[nIndex];
				
				if (legendData.m_LegendId == lgdData.m_LegendId) {
					objTarget	= (GameObject)m_LCButton[nIndex];
					break;
				}
			}
		}
		
		// Legend buttons have no icon child, so only the label and the background colour change.
		if (false == bFlg) {
			textEdit.SetGuiText(targetName + "/LCName", "？？？");
			
			Image	imageInfo		= objTarget.GetComponent<Image>();
			imageInfo.color			= m_ColorOff;
		}
		else {
			textEdit.SetGuiText(targetName + "/LCName", lgdData.m_strLegendName);
			
			Image	imageInfo		= objTarget.GetComponent<Image>();
			imageInfo.color			= m_ColorOn;
		}
	}
}
