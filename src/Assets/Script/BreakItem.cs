/*
 * Turns a chosen equipment item from the bag into gold by calling the item menu's sell routine. It
 * measures the gold gained and reports it, and inside a dungeon it adds that gain to the run's
 * gold tally.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 分解メッセージ（GameMain.ItemSelectDisp 種別0）
/// 持ち物の中から装備品を選んで分解し、その価値分のお金にする
/// </summary>
public class BreakItem : ItemSelectBase {

	// 持ち物の中で分解できる装備品をボタンにする
	public override void CreateButton() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			if( clsItem.m_nItemDivMain == ItemData.C_MAIN_DIV_EQUIPE ) AddItemButton( "BreakItemButton", i, clsItem.GetPrice() + "G" );
		}
		SetGuide( "分解する装備品を選んでください", "分解できる装備品を持っていません" );
	}

	// 分解を実行する
	public void ExecuteBreak() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		if( m_SelectIndex >= arrBag.Count
			|| ((ItemData)arrBag[m_SelectIndex]).m_nItemDivMain != ItemData.C_MAIN_DIV_EQUIPE ) {
			DispResult( "分解失敗", "分解できませんでした" );
			return;
		}

		ItemData clsItem = (ItemData)arrBag[m_SelectIndex];
		string strName = clsItem.GetName();
		Status clsStatus = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus;
		// ItemSell does not return the amount, so the gain is worked out from before and after
		// values. For example, 1200 before and 1500 after gives 300.
		long lBefore = clsStatus.m_lGold;

		// 売却と同じ値（特性の手数料込み）をお金にして持ち物から消す
		MenuItemDisp menuDisp = GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_ITEM].GetComponent<MenuItemDisp>();
		menuDisp.ItemSell( arrBag, m_SelectIndex, false );
		long lGet = clsStatus.m_lGold - lBefore;

		// ダンジョン内では獲得金として集計する
		if( GameMain.m_GameDispObject != null ) {
			GameMain.m_AdvInf.m_GetGold += lGet;
		}

		// Stamina and the turn are spent only after the sale has succeeded, and only when the
		// dialog was opened from a skill.
		SkillCost();
		BagRefresh();
		GameMain.PlaySe( "Cash01" );
		DispResult( "分解", strName + "を分解して" + lGet + "Gを手に入れました" );
	}
}
