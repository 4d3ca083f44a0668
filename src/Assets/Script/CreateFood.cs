using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 料理メッセージ（GameMain.ItemSelectDisp 種別2）
/// 持ち物の中から料理の食材になるアイテムを選び、料理を作る
/// 出来上がりはレシピの２つの結果のどちらか
/// </summary>
public class CreateFood : MonoBehaviour {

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

	// 持ち物の中で料理の食材になるものをボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			int nRecipe = GetRecipeIndex( clsItem );
			if( nRecipe == -1 ) continue;

			CreateFoodData clsFood = CreateFoodData.GetFoodFromMaster_Index( nRecipe );

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/CreateFoodButton" ) );
			objButton.name = "CreateFoodButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 持ち物のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsItem.GetName() );
			// 一度作ったことのある料理だけ名前を出す
			string[] strResult = new string[2]{ "？？？", "？？？" };
			for( int k = 0; k < 2; k++ ) {
				if( IsKnown( nRecipe, k ) ) {
					ItemData clsResult = ItemData.GetFromMaster( clsFood.m_ResultItemNo[k] );
					if( clsResult != null ) strResult[k] = clsResult.m_strRealName;
				}
			}
			TE.SetGuiText( objButton, "SubName", "→ " + strResult[0] + " / " + strResult[1] );
			objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
		}

		if( m_ButtonArray.Count > 0 ) {
			TE.SetGuiText( gameObject, "GuideText", "料理する食材を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "料理できる食材を持っていません" );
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

	// 料理を実行する
	public void ExecuteCreateFood() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		int nRecipe = -1;
		if( m_SelectIndex >= 0 && m_SelectIndex < arrBag.Count ) {
			nRecipe = GetRecipeIndex( (ItemData)arrBag[m_SelectIndex] );
		}
		if( nRecipe == -1 ) {
			DispResult( "料理失敗", "料理できませんでした" );
			return;
		}

		ItemData clsBase = (ItemData)arrBag[m_SelectIndex];
		CreateFoodData clsFood = CreateFoodData.GetFoodFromMaster_Index( nRecipe );

		// ２つの出来上がりのどちらになるかは運次第
		int nResult = GameMain.rnd.Next( 0, 2 );
		ItemData clsResult = ItemData.Create( clsFood.m_ResultItemNo[nResult], false );
		if( clsResult == null ) {
			nResult = 1 - nResult;
			clsResult = ItemData.Create( clsFood.m_ResultItemNo[nResult], false );
		}
		if( clsResult == null ) {
			DispResult( "料理失敗", "料理できませんでした" );
			return;
		}

		// 食材が残るのに持ち物がいっぱいなら作れない
		if( clsBase.m_nUseCnt > 1 && arrBag.Count >= GameMain.m_PlayerData.m_BagItemMax ) {
			DispResult( "料理失敗", "持ち物がいっぱいのため料理できませんでした" );
			return;
		}

		string strBase = clsBase.m_strRealName;

		// 食材を1つ消費して料理を持ち物に入れる
		UseBagItem( m_SelectIndex );
		arrBag.Add( clsResult );
		ItemData.ItemCollectionUpdate( clsResult );

		// 料理図鑑に登録
		SetKnown( nRecipe, nResult );

		SkillCost();
		BagRefresh();
		DispResult( "料理", strBase + "から" + clsResult.GetName() + "ができました" );
	}

	// 食材にできるアイテムなら料理レシピのインデックスを返す（不可は-1）
	int GetRecipeIndex( ItemData clsItem ) {
		if( clsItem.m_bCheckFlg == false ) return -1;			// 未鑑定は食材にしない
		if( clsItem.m_nFriendArrayIndex != 0 ) return -1;		// 仲間の玉は食材にしない
		for( int i = 0; i < GameMain.m_FoodMaster.Count; i++ ) {
			if( CreateFoodData.GetFoodFromMaster_Index( i ).m_BaseItemNo == clsItem.m_nItemId ) {
				return i;
			}
		}
		return -1;
	}

	bool IsKnown( int nRecipe, int nResult ) {
		bool[][] arrFlg = GameMain.m_PlayerData.m_CookingCollection;
		return arrFlg != null && nRecipe < arrFlg.Length && arrFlg[nRecipe] != null && arrFlg[nRecipe][nResult];
	}

	void SetKnown( int nRecipe, int nResult ) {
		bool[][] arrFlg = GameMain.m_PlayerData.m_CookingCollection;
		if( arrFlg == null || arrFlg.Length < GameMain.m_FoodMaster.Count ) {
			bool[][] arrNew = new bool[GameMain.m_FoodMaster.Count][];
			if( arrFlg != null ) System.Array.Copy( arrFlg, arrNew, arrFlg.Length );
			arrFlg = arrNew;
			GameMain.m_PlayerData.m_CookingCollection = arrFlg;
		}
		for( int i = 0; i < arrFlg.Length; i++ ) {
			if( arrFlg[i] == null ) arrFlg[i] = new bool[2];
		}
		arrFlg[nRecipe][nResult] = true;
		GameMain.m_MenuArray[3].GetComponent<MenuCollection>().m_CookUpdateFlg = true;
	}

	// 持ち物を1つ消費する
	void UseBagItem( int nIndex ) {
		ItemData clsItem = (ItemData)GameMain.m_PlayerData.m_BagItemArray[nIndex];
		if( clsItem.m_nUseCnt > 1 ) {
			clsItem.m_nUseCnt--;
		} else {
			GameMain.m_PlayerData.m_BagItemArray.RemoveAt( nIndex );
		}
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
