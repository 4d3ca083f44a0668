using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 調合メッセージ（GameMain.ItemSelectDisp 種別1）
/// 持ち物の中から調合の素材になるアイテムを選び、薬を作る
/// </summary>
public class CreatDrug : MonoBehaviour {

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

	// 持ち物の中で調合の素材になるものをボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			int nRecipe = GetRecipeIndex( clsItem );
			if( nRecipe == -1 ) continue;

			CreateDrugData clsDrug = CreateDrugData.GetDrugFromMaster_Index( nRecipe );

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/CreateDrugButton" ) );
			objButton.name = "CreateDrugButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 持ち物のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsItem.GetName() );
			// 一度作ったことのある薬だけ名前を出す
			string strResult = "？？？";
			if( IsKnown( nRecipe ) ) {
				ItemData clsResult = ItemData.GetFromMaster( clsDrug.m_ResultItemNo );
				if( clsResult != null ) strResult = clsResult.m_strRealName;
			}
			TE.SetGuiText( objButton, "SubName", "→ " + strResult );
			objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
		}

		if( m_ButtonArray.Count > 0 ) {
			TE.SetGuiText( gameObject, "GuideText", "調合する素材を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "調合できる素材を持っていません" );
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
		UseBagItem( m_SelectIndex );
		arrBag.Add( clsResult );
		ItemData.ItemCollectionUpdate( clsResult );

		// 調合図鑑に登録
		SetKnown( nRecipe );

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

	bool IsKnown( int nRecipe ) {
		bool[] arrFlg = GameMain.m_PlayerData.m_DrugCollection;
		return arrFlg != null && nRecipe < arrFlg.Length && arrFlg[nRecipe];
	}

	void SetKnown( int nRecipe ) {
		bool[] arrFlg = GameMain.m_PlayerData.m_DrugCollection;
		if( arrFlg == null || arrFlg.Length < GameMain.m_DrugMaster.Count ) {
			bool[] arrNew = new bool[GameMain.m_DrugMaster.Count];
			if( arrFlg != null ) System.Array.Copy( arrFlg, arrNew, arrFlg.Length );
			arrFlg = arrNew;
			GameMain.m_PlayerData.m_DrugCollection = arrFlg;
		}
		arrFlg[nRecipe] = true;
		GameMain.m_MenuArray[3].GetComponent<MenuCollection>().m_DrugUpdateFlg = true;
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
