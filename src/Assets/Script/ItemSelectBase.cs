/*
 * Base class for the selection dialogs. Start resets the selection and calls the virtual
 * CreateButton. Subclasses build rows with AddButton or AddItemButton, then call SetGuide, which
 * must come after the rows because it checks how many there are. Their execute methods share
 * SkillCost, BagRefresh, and the recipe lookup through the overridable GetBaseItemNo. They also
 * share MakeRecipe and DispResult.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// GameMain.ItemSelectDisp で開く選択メッセージの共通部分
/// 選択肢ボタンの作成、選んだ行の色、スキルのコスト、持ち物画面の更新、結果の表示
/// </summary>
public class ItemSelectBase : MonoBehaviour {

	public int			m_SelectIndex = -1;		// 選択中のインデックス（-1:未選択）
	public SkillData	m_SkillData;			// 発動したスキル（町から開いた場合はnull）
	public ArrayList	m_ButtonArray;			// 選択肢ボタン
	public Color		m_ColorOff = new Color( 0.75f, 0.75f, 0.75f );
	public Color		m_ColorOn  = new Color( 1f, 1f, 1f );

	void Start () {
		m_SelectIndex = -1;
		m_ButtonArray = new ArrayList();
		CreateButton();
	}

	// 選択肢ボタンを作る（各メッセージ）
	public virtual void CreateButton() {
	}

	// 選択肢ボタンを1行作る（nIndexは持ち物・仲間のインデックス）
	protected GameObject AddButton( string strPrefab, int nIndex, string strName, string strSub, Sprite sprImage ) {
		TextEdit TE = new TextEdit();
		GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/" + strPrefab ) );
		// The name carries the row number padded to three digits. For example, the third row
		// becomes "Prefab_002".
		objButton.name = strPrefab + "_" + m_ButtonArray.Count.ToString( "000" );
		objButton.transform.SetParent( transform.Find( "SelectPanel/Panel" ), false );
		// m_nButtonId holds the bag or friend index, while m_nSubInf holds the row position. These
		// differ when ineligible items are skipped; for example, bag index 4 can be shown as row
		// 1.
		objButton.GetComponent<ExtraButton>().m_nButtonId = nIndex;
		objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

		TE.SetGuiText( objButton, "ItemName", strName );
		TE.SetGuiText( objButton, "SubName", strSub );
		objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = sprImage;
		objButton.GetComponent<Image>().color = m_ColorOff;

		m_ButtonArray.Add( objButton );
		return objButton;
	}

	// 持ち物のアイテムの行
	protected void AddItemButton( string strPrefab, int nIndex, string strSub ) {
		ItemData clsItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[nIndex];
		AddButton( strPrefab, nIndex, clsItem.GetName(), strSub, ItemData.m_arrIcon[clsItem.m_nImageIndex] );
	}

	// 案内文（選択肢があるかどうか）
	protected void SetGuide( string strSelect, string strNone ) {
		new TextEdit().SetGuiText( gameObject, "GuideText", m_ButtonArray.Count > 0 ? strSelect : strNone );
	}

	// 選択した行の色を変える
	public void ButtonColor( int nRow ) {
		// The list is null until Start has run, so calling this earlier does nothing.
		if( m_ButtonArray == null ) return;
		for( int i = 0; i < m_ButtonArray.Count; i++ ) {
			((GameObject)m_ButtonArray[i]).GetComponent<Image>().color = ( i == nRow ) ? m_ColorOn : m_ColorOff;
		}
	}

	// スキルから開いた場合はここでスタミナとターンを消費する
	protected void SkillCost() {
		// Nothing is charged in town or when the dialog was not opened from a skill.
		if( m_SkillData == null || GameMain.m_GameDispObject == null ) return;
		UnitData clsUnit = GameMain.m_PlayerData.m_PlayerUnit;
		// The stamina cost is scaled by the percent rate and rounded up. For example, a cost of 10
		// at a rate of 85 gives ceil(8.5) = 9.
		clsUnit.m_clsRealStatus.m_nNowStamina = clsUnit.m_clsRealStatus.m_nNowStamina - Mathf.CeilToInt( m_SkillData.m_nStamina * ( clsUnit.m_clsRealStatus.m_nStaminaRate / 100.0f ) );
		GameDisp.ChangeTurn();
	}

	// 持ち物画面を作り直させる
	protected void BagRefresh() {
		MenuItemDisp menuDisp = GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>();
		// The list is rebuilt only if the item menu has already built it.
		if( menuDisp.m_BagItemArray != null ) {
			menuDisp.BagItemInitialize();
		}
	}

	// レシピの材料アイテムID（調合・料理のメッセージ）
	protected virtual int GetBaseItemNo( int nRecipe ) {
		// The base returns -1, and GetRecipeIndex compares this value with item ids.
		return -1;
	}

	// 素材にできるアイテムならレシピ（arrMaster）のインデックスを返す（不可は-1）
	protected int GetRecipeIndex( ItemData clsItem, ArrayList arrMaster ) {
		// Unappraised items and items with a nonzero m_nFriendArrayIndex never match a recipe.
		if( clsItem.m_bCheckFlg == false ) return -1;			// 未鑑定は素材にしない
		if( clsItem.m_nFriendArrayIndex != 0 ) return -1;		// 仲間の玉は素材にしない
		for( int i = 0; i < arrMaster.Count; i++ ) {
			// Returns the position of the first recipe whose base id equals the item's id; that
			// position is the recipe index used by the collections.
			if( GetBaseItemNo( i ) == clsItem.m_nItemId ) {
				return i;
			}
		}
		return -1;
	}

	// 選んだ素材を1つ使って出来上がりを持ち物に入れ、図鑑に登録する（素材が残るのに持ち物がいっぱいなら作れない）
	protected void MakeRecipe( ItemData clsResult, string strTitle, string strFull, string strDone, System.Action Register ) {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		ItemData clsBase = (ItemData)arrBag[m_SelectIndex];
		// A material with more than one use stays in the bag, so the result needs a free slot. A
		// single-use material frees its own slot, so crafting from it still works in a full bag.
		if( clsBase.m_nUseCnt > 1 && arrBag.Count >= GameMain.m_PlayerData.m_BagItemMax ) {
			DispResult( strTitle + "失敗", strFull );
			return;
		}

		// Counting down happens before Add, so a slot freed by a used-up material can hold the
		// result.
		ItemData.UseItemCountDown( clsBase, m_SelectIndex );
		arrBag.Add( clsResult );
		ItemData.ItemCollectionUpdate( clsResult );
		Register();

		SkillCost();
		BagRefresh();
		DispResult( strTitle, clsBase.m_strRealName + "から" + clsResult.GetName() + strDone );
	}

	// 結果の表示（ダンジョンではログ、町ではメッセージ）
	protected void DispResult( string strTitle, string strMessage ) {
		if( GameMain.m_GameDispObject != null ) {
			GameMain.SetMessageLog( strMessage );
		} else {
			// Only the town path saves player data, and it does so before showing the message; in
			// a dungeon the result only goes to the log.
			SaveClass.DataSave();
			MessageData message = new MessageData( 0, strTitle, strMessage );
			message.DispMessage();
		}
	}
}
