using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 変換メッセージ（GameMain.ItemSelectDisp 種別5：持ち物がいっぱいで拾えない時）
/// 持ち物の中から1つ選び、足元のアイテムと入れ替える
/// </summary>
public class ChangeItem : MonoBehaviour {

	public int			m_SelectIndex = -1;		// 選択中の持ち物インデックス（-1:未選択）
	public ArrayList	m_ButtonArray;			// 選択肢ボタン
	public Color		m_ColorOff;
	public Color		m_ColorOn;

	void Start () {
		m_ColorOff = new Color( 0.75f, 0.75f, 0.75f );
		m_ColorOn  = new Color( 1f, 1f, 1f );
		m_SelectIndex = -1;

		CreateButton();
	}

	// 足元のアイテムと持ち物をボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;

		ItemData clsFloor = GetFloorItem();
		if( clsFloor != null ) {
			TE.SetGuiText( gameObject, "GuideText", clsFloor.GetName() + "と入れ替える持ち物を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "足元にアイテムがありません" );
		}

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/ChangeItemButton" ) );
			objButton.name = "ChangeItemButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 持ち物のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsItem.GetName() );
			TE.SetGuiText( objButton, "SubName", GameMain.GetItemDivName( clsItem ) );
			objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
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

	// 持ち物と足元のアイテムを入れ替える
	public void ExecuteChangeItem() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		ItemData clsFloor = GetFloorItem();
		if( clsFloor == null || m_SelectIndex < 0 || m_SelectIndex >= arrBag.Count ) {
			DispResult( "入れ替え失敗", "足元のアイテムと入れ替えられませんでした" );
			return;
		}

		MapData.CellData cData = GameMain.m_AdvInf.m_NowMapData.GetCellData( GameMain.m_PlayerData.m_PlayerUnit.m_clsPos );
		ItemData clsBag = (ItemData)arrBag[m_SelectIndex];

		// 持ち物のアイテムを足元に置く（足元のオブジェクトの絵を差し替える）
		cData.m_Item.m_Value = clsBag;
		if( cData.m_ItemObject != null ) {
			cData.m_ItemObject.GetComponent<Image>().sprite = ItemData.m_arrIcon[clsBag.m_nImageIndex];
		}

		// 足元のアイテムを持ち物に入れる
		arrBag.RemoveAt( m_SelectIndex );
		arrBag.Add( clsFloor );
		ItemData.ItemCollectionUpdate( clsFloor );

		BagRefresh();
		GameMain.PlaySe( "onepoint07" );
		DispResult( "入れ替え", clsBag.GetName() + "を置いて" + clsFloor.GetName() + "を拾いました" );
	}

	// プレイヤーの足元のアイテム（ないときはnull）
	ItemData GetFloorItem() {
		if( GameMain.m_AdvInf == null || GameMain.m_AdvInf.m_NowMapData == null ) return null;
		MapData.CellData cData = GameMain.m_AdvInf.m_NowMapData.GetCellData( GameMain.m_PlayerData.m_PlayerUnit.m_clsPos );
		if( cData == null || cData.m_Item == null ) return null;
		return (ItemData)cData.m_Item.m_Value;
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
