/*
 * Swaps a chosen bag item with the item lying under the player. Every bag item becomes a button,
 * and GetFloorItem reads the item from the player's current map cell. ExecuteChangeItem puts the
 * bag item into that cell's existing item entry and updates the floor icon. It then removes the
 * bag item and appends the floor item, so the bag keeps the same count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 変換メッセージ（GameMain.ItemSelectDisp 種別5：持ち物がいっぱいで拾えない時）
/// 持ち物の中から1つ選び、足元のアイテムと入れ替える
/// </summary>
public class ChangeItem : ItemSelectBase {

	// 足元のアイテムと持ち物をボタンにする
	public override void CreateButton() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		for( int i = 0; i < arrBag.Count; i++ ) {
			AddItemButton( "ChangeItemButton", i, GameMain.GetItemDivName( (ItemData)arrBag[i] ) );
		}
		ItemData clsFloor = GetFloorItem();
		new TextEdit().SetGuiText( gameObject, "GuideText", clsFloor != null ? clsFloor.GetName() + "と入れ替える持ち物を選んでください" : "足元にアイテムがありません" );
	}

	// 持ち物と足元のアイテムを入れ替える
	public void ExecuteChangeItem() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		ItemData clsFloor = GetFloorItem();
		// The swap fails when there is nothing on the floor or the selected index is past the end
		// of the bag.
		if( clsFloor == null || m_SelectIndex >= arrBag.Count ) {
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
		// The collection is updated only for the item that was newly picked up.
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
}
