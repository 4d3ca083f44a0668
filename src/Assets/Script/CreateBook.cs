using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 魔導書メッセージ（GameMain.ItemSelectDisp 種別3：複製スキル）
/// 持ち物の中から魔導書を選び、同じ魔導書を複製する
/// </summary>
public class CreateBook : MonoBehaviour {

	public int			m_SelectIndex = -1;		// 選択中の持ち物インデックス（-1:未選択）
	public SkillData	m_SkillData;			// 発動したスキル（町から開いた場合はnull）
	public ArrayList	m_ButtonArray;			// 選択肢ボタン
	public Color		m_ColorOff;
	public Color		m_ColorOn;

	void Start () {
		m_ColorOff = new Color( 0.75f, 0.75f, 0.75f );
		m_ColorOn  = new Color( 1f, 1f, 1f );
		m_SelectIndex = -1;

		CreateButton();
	}

	// 持ち物の中で複製できる魔導書をボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			if( IsBook( clsItem ) == false ) continue;

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/CreateBookButton" ) );
			objButton.name = "CreateBookButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 持ち物のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsItem.GetName() );
			TE.SetGuiText( objButton, "SubName", clsItem.GetComment() );
			objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
		}

		if( m_ButtonArray.Count > 0 ) {
			TE.SetGuiText( gameObject, "GuideText", "複製する魔導書を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "複製できる魔導書を持っていません" );
		}
	}

	// 選択した行の色を変える
	public void ButtonColor( int nRow ) {
		if( m_ButtonArray == null ) return;
		for( int i = 0; i < m_ButtonArray.Count; i++ ) {
			((GameObject)m_ButtonArray[i]).GetComponent<Image>().color = m_ColorOff;
		}
		if( nRow >= 0 && nRow < m_ButtonArray.Count ) {
			((GameObject)m_ButtonArray[nRow]).GetComponent<Image>().color = m_ColorOn;
		}
	}

	// 複製を実行する
	public void ExecuteCreateBook() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		if( m_SelectIndex < 0 || m_SelectIndex >= arrBag.Count || IsBook( (ItemData)arrBag[m_SelectIndex] ) == false ) {
			DispResult( "複製失敗", "複製できませんでした" );
			return;
		}

		ItemData clsBook = (ItemData)arrBag[m_SelectIndex];
		ItemData clsCopy = ItemData.Create( clsBook.m_nItemId, false );
		if( clsCopy == null ) {
			DispResult( "複製失敗", "複製できませんでした" );
			return;
		}

		// 持ち物がいっぱいなら作れない
		if( arrBag.Count >= GameMain.m_PlayerData.m_BagItemMax ) {
			DispResult( "複製失敗", "持ち物がいっぱいのため" + clsCopy.GetName() + "を複製できませんでした" );
			return;
		}

		arrBag.Add( clsCopy );
		ItemData.ItemCollectionUpdate( clsCopy );

		SkillCost();
		BagRefresh();
		DispResult( "複製", clsCopy.GetName() + "を複製しました" );
	}

	// 複製できる魔導書か（鑑定済みの魔導書のみ）
	bool IsBook( ItemData clsItem ) {
		return clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_ITEM
			&& clsItem.m_nItemDivSub == ItemData.C_SUB_DIV_BOOK
			&& clsItem.m_bCheckFlg == true
			&& clsItem.m_nFriendArrayIndex == 0;
	}

	// スキルから開いた場合はここでスタミナとターンを消費する
	void SkillCost() {
		if( m_SkillData == null || GameMain.m_GameDispObject == null ) return;
		UnitData clsUnit = GameMain.m_PlayerData.m_PlayerUnit;
		clsUnit.m_clsRealStatus.m_nNowStamina = clsUnit.m_clsRealStatus.m_nNowStamina - Mathf.CeilToInt( m_SkillData.m_nStamina * ( clsUnit.m_clsRealStatus.m_nStaminaRate / 100.0f ) );
		GameDisp.ChangeTurn();
	}

	// 持ち物画面を作り直させる
	void BagRefresh() {
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		if( menuDisp.m_BagItemArray != null ) {
			menuDisp.BagItemInitialize();
		}
	}

	// 結果の表示（ダンジョンではログ、町ではメッセージ）
	void DispResult( string strTitle, string strMessage ) {
		if( GameMain.m_GameDispObject != null ) {
			GameMain.SetMessageLog( strMessage );
		} else {
			SaveClass.DataSave();
			MessageData message = new MessageData( 0, strTitle, strMessage );
			message.DispMessage();
		}
	}
}
