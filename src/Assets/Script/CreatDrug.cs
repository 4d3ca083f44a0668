/*
 * Brewing: any bag item whose id matches a recipe base in m_DrugMaster becomes a button. The
 * result's name is shown only once m_DrugCollection marks that recipe as made. ExecuteCreateDrug
 * resolves the recipe again and creates the result item. It then hands off to the shared
 * MakeRecipe, whose callback records the recipe and flags the collection menu for an update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 調合メッセージ（GameMain.ItemSelectDisp 種別1）
/// 持ち物の中から調合の素材になるアイテムを選び、薬を作る
/// </summary>
public class CreatDrug : ItemSelectBase {

	// 持ち物の中で調合の素材になるものをボタンにする
	public override void CreateButton() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		for( int i = 0; i < arrBag.Count; i++ ) {
			// GetRecipeIndex returns the first recipe that uses this item, or -1, which skips the
			// item.
			int nRecipe = GetRecipeIndex( (ItemData)arrBag[i], GameMain.m_DrugMaster );
			if( nRecipe == -1 ) continue;
			// 一度作ったことのある薬だけ名前を出す
			string strResult = "？？？";
			ItemData clsResult = ItemData.GetFromMaster( CreateDrugData.GetDrugFromMaster_Index( nRecipe ).m_ResultItemNo );
			if( GameMain.m_PlayerData.m_DrugCollection[nRecipe] && clsResult != null ) strResult = clsResult.m_strRealName;
			AddItemButton( "CreateDrugButton", i, "→ " + strResult );
		}
		SetGuide( "調合する素材を選んでください", "調合できる素材を持っていません" );
	}

	// 調合を実行する
	public void ExecuteCreateDrug() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		int nRecipe = -1;
		// A selection past the end of the bag leaves nRecipe at -1, which ends in the failure
		// message.
		if( m_SelectIndex < arrBag.Count ) {
			nRecipe = GetRecipeIndex( (ItemData)arrBag[m_SelectIndex], GameMain.m_DrugMaster );
		}
		if( nRecipe == -1 ) {
			DispResult( "調合失敗", "調合できませんでした" );
			return;
		}

		CreateDrugData clsDrug = CreateDrugData.GetDrugFromMaster_Index( nRecipe );
		ItemData clsResult = ItemData.Create( clsDrug.m_ResultItemNo, false );
		if( clsResult == null ) {
			DispResult( "調合失敗", "調合できませんでした" );
			return;
		}

		// 素材を1つ消費して薬を作り、調合図鑑に登録
		MakeRecipe( clsResult, "調合", "持ち物がいっぱいのため" + clsResult.GetName() + "を調合できませんでした", "を調合しました", () => {
			// This callback runs only if MakeRecipe passes its full-bag check, so a failed brew
			// never marks the recipe as made.
			GameMain.m_PlayerData.m_DrugCollection[nRecipe] = true;
			GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_COLLECTION].GetComponent<MenuCollection>().m_DrugUpdateFlg = true;
		} );
	}

	// 調合レシピの材料アイテムID
	protected override int GetBaseItemNo( int nRecipe ) {
		return CreateDrugData.GetDrugFromMaster_Index( nRecipe ).m_BaseItemNo;
	}
}
