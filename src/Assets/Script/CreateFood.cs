/*
 * Cooking: each recipe has two possible results. A button shows the name of each result only if
 * that result's flag is set in m_CookingCollection for the recipe. ExecuteCreateFood picks one
 * result at random and tries the other if that item cannot be created. It then calls MakeRecipe
 * with a callback that marks the result actually made.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 料理メッセージ（GameMain.ItemSelectDisp 種別2）
/// 持ち物の中から料理の食材になるアイテムを選び、料理を作る
/// 出来上がりはレシピの２つの結果のどちらか
/// </summary>
public class CreateFood : ItemSelectBase {

	// 持ち物の中で料理の食材になるものをボタンにする
	public override void CreateButton() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		for( int i = 0; i < arrBag.Count; i++ ) {
			int nRecipe = GetRecipeIndex( (ItemData)arrBag[i], GameMain.m_FoodMaster );
			if( nRecipe == -1 ) continue;
			// 一度作ったことのある料理だけ名前を出す
			string[] strResult = new string[2]{ "？？？", "？？？" };
			// The two results are checked separately, so a button can show one known name next to
			// "？？？".
			for( int k = 0; k < 2; k++ ) {
				ItemData clsResult = ItemData.GetFromMaster( CreateFoodData.GetFoodFromMaster_Index( nRecipe ).m_ResultItemNo[k] );
				if( GameMain.m_PlayerData.m_CookingCollection[nRecipe][k] && clsResult != null ) strResult[k] = clsResult.m_strRealName;
			}
			AddItemButton( "CreateFoodButton", i, "→ " + strResult[0] + " / " + strResult[1] );
		}
		SetGuide( "料理する食材を選んでください", "料理できる食材を持っていません" );
	}

	// 料理を実行する
	public void ExecuteCreateFood() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		int nRecipe = -1;
		if( m_SelectIndex < arrBag.Count ) {
			nRecipe = GetRecipeIndex( (ItemData)arrBag[m_SelectIndex], GameMain.m_FoodMaster );
		}
		if( nRecipe == -1 ) {
			DispResult( "料理失敗", "料理できませんでした" );
			return;
		}

		CreateFoodData clsFood = CreateFoodData.GetFoodFromMaster_Index( nRecipe );

		// ２つの出来上がりのどちらになるかは運次第
		int nResult = GameMain.rnd.Next( 0, 2 );
		ItemData clsResult = ItemData.Create( clsFood.m_ResultItemNo[nResult], false );
		if( clsResult == null ) {
			// 1 - nResult switches 0 to 1 and 1 to 0. For example, if result 1 cannot be created,
			// result 0 is tried.
			nResult = 1 - nResult;
			clsResult = ItemData.Create( clsFood.m_ResultItemNo[nResult], false );
		}
		// This point is reached only when neither result id gives an item.
		if( clsResult == null ) {
			DispResult( "料理失敗", "料理できませんでした" );
			return;
		}

		// 食材を1つ消費して料理を作り、料理図鑑に登録
		MakeRecipe( clsResult, "料理", "持ち物がいっぱいのため料理できませんでした", "ができました", () => {
			// nResult is captured after any switch, so the collection marks the result that was
			// actually made.
			GameMain.m_PlayerData.m_CookingCollection[nRecipe][nResult] = true;
			GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_COLLECTION].GetComponent<MenuCollection>().m_CookUpdateFlg = true;
		} );
	}

	// 料理レシピの材料アイテムID
	protected override int GetBaseItemNo( int nRecipe ) {
		return CreateFoodData.GetFoodFromMaster_Index( nRecipe ).m_BaseItemNo;
	}
}
