/*
 * Lets the player spend an alchemy item to add one randomly drawn trait to an appraised piece of
 * equipment in the bag that still has a free trait slot. CreateButton lists only the items that
 * pass CanAdd and shows used and total slots for each. ExecuteAddItem checks the selection with
 * CanAdd again, then appends the trait and recomputes the item's status. Finally it consumes
 * m_TargetItem and rebuilds the bag screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 錬金メッセージ（GameMain.ItemSelectDisp 種別4：特性付与アイテムの使用）
/// 持ち物の中から空きスロットのある装備品を選び、特性を付与する
/// </summary>
public class AddType : ItemSelectBase {
	public ItemData	m_TargetItem;			// 使用した錬金アイテム

	// 持ち物の中で特性を付与できる装備品をボタンにする
	public override void CreateButton() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			if( CanAdd( clsItem ) ) AddItemButton( "AddTypeButton", i, "特性 " + clsItem.m_arrSlot.Count + " / " + clsItem.m_nSlotNum );
		}
		SetGuide( "特性を付与する装備品を選んでください", "特性を付与できる装備品を持っていません" );
	}

	// 特性の付与を実行する
	public void ExecuteAddItem() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		// The selection is checked against CanAdd again because the bag may have changed after the
		// buttons were built.
		if( m_SelectIndex >= arrBag.Count || CanAdd( (ItemData)arrBag[m_SelectIndex] ) == false ) {
			DispResult( "錬金失敗", "特性を付与できませんでした" );
			return;
		}

		ItemData clsEquipe = (ItemData)arrBag[m_SelectIndex];

		// 付与する特性は抽選
		EquipeTypeData clsType = EquipeTypeData.GetEquipeTypeFromMaster( EquipeTypeData.GetNewEquipeTypeIndex() );
		if( clsType == null ) {
			DispResult( "錬金失敗", "特性を付与できませんでした" );
			return;
		}

		// The name is read before the trait is added, so the result message uses the item's name
		// from before this change.
		string strName = clsEquipe.GetName();
		clsEquipe.m_arrSlot.Add( clsType.CreateEquipeType( clsEquipe ) );
		// The real status is recomputed from the item's own data, so the new slot takes effect at
		// once.
		clsEquipe.SetRealStatus( clsEquipe );

		// 使用したアイテムを消費する（持ち物になければ足元のもの）
		if( m_TargetItem != null ) {
			ItemData.UseItemCountDown( m_TargetItem, arrBag.IndexOf( m_TargetItem ) );
		}

		BagRefresh();
		DispResult( "錬金", strName + "に" + clsType.m_strName + "の特性を付与しました" );
	}

	// 特性を付与できる装備品か（鑑定済みで空きスロットがある）
	bool CanAdd( ItemData clsItem ) {
		return clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE
			&& clsItem.m_bCheckFlg == true
			&& clsItem.m_arrSlot != null
			&& clsItem.m_arrSlot.Count < clsItem.m_nSlotNum;
	}
}
