/*
 * Copies a chosen appraised spell book by creating a new item with the same id and appending it to
 * the bag, if there is room. Unlike brewing and cooking, the original book is not used up. Stamina
 * and the turn are spent only when the copy succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 魔導書メッセージ（GameMain.ItemSelectDisp 種別3：複製スキル）
/// 持ち物の中から魔導書を選び、同じ魔導書を複製する
/// </summary>
public class CreateBook : ItemSelectBase {

	// 持ち物の中で複製できる魔導書をボタンにする
	public override void CreateButton() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			if( IsBook( clsItem ) ) AddItemButton( "CreateBookButton", i, clsItem.GetComment() );
		}
		SetGuide( "複製する魔導書を選んでください", "複製できる魔導書を持っていません" );
	}

	// 複製を実行する
	public void ExecuteCreateBook() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		if( m_SelectIndex >= arrBag.Count || IsBook( (ItemData)arrBag[m_SelectIndex] ) == false ) {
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
}
