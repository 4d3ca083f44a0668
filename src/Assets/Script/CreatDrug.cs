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
			int nRecipe = GetRecipeIndex( (ItemData)arrBag[i] );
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
		if( m_SelectIndex >= 0 && m_SelectIndex < arrBag.Count ) {
			nRecipe = GetRecipeIndex( (ItemData)arrBag[m_SelectIndex] );
		}
		if( nRecipe == -1 ) {
			DispResult( "調合失敗", "調合できませんでした" );
			return;
		}

		ItemData clsBase = (ItemData)arrBag[m_SelectIndex];
		CreateDrugData clsDrug = CreateDrugData.GetDrugFromMaster_Index( nRecipe );
		ItemData clsResult = ItemData.Create( clsDrug.m_ResultItemNo, false );
		if( clsResult == null ) {
			DispResult( "調合失敗", "調合できませんでした" );
			return;
		}

		// 素材が残るのに持ち物がいっぱいなら作れない
		if( clsBase.m_nUseCnt > 1 && arrBag.Count >= GameMain.m_PlayerData.m_BagItemMax ) {
			DispResult( "調合失敗", "持ち物がいっぱいのため" + clsResult.GetName() + "を調合できませんでした" );
			return;
		}

		string strBase = clsBase.m_strRealName;

		// 素材を1つ消費して薬を持ち物に入れる
		ItemData.UseItemCountDown( clsBase, m_SelectIndex );
		arrBag.Add( clsResult );
		ItemData.ItemCollectionUpdate( clsResult );

		// 調合図鑑に登録
		GameMain.m_PlayerData.m_DrugCollection[nRecipe] = true;
		GameMain.m_MenuArray[3].GetComponent<MenuCollection>().m_DrugUpdateFlg = true;

		SkillCost();
		BagRefresh();
		DispResult( "調合", strBase + "から" + clsResult.GetName() + "を調合しました" );
	}

	// 素材にできるアイテムなら調合レシピのインデックスを返す（不可は-1）
	int GetRecipeIndex( ItemData clsItem ) {
		if( clsItem.m_bCheckFlg == false ) return -1;			// 未鑑定は素材にしない
		if( clsItem.m_nFriendArrayIndex != 0 ) return -1;		// 仲間の玉は素材にしない
		for( int i = 0; i < GameMain.m_DrugMaster.Count; i++ ) {
			if( CreateDrugData.GetDrugFromMaster_Index( i ).m_BaseItemNo == clsItem.m_nItemId ) {
				return i;
			}
		}
		return -1;
	}
}
