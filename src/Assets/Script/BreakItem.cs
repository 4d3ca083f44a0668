using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 分解メッセージ（GameMain.ItemSelectDisp 種別0）
/// 持ち物の中から装備品を選んで分解し、その価値分のお金にする
/// </summary>
public class BreakItem : MonoBehaviour {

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

	// 持ち物の中で分解できる装備品をボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			if( clsItem.m_nItemDivMain != ItemData.C_MAIN_DIV_EQUIPE ) continue;

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/BreakItemButton" ) );
			objButton.name = "BreakItemButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 持ち物のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsItem.GetName() );
			TE.SetGuiText( objButton, "SubName", clsItem.GetPrice() + "G" );
			objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
		}

		if( m_ButtonArray.Count > 0 ) {
			TE.SetGuiText( gameObject, "GuideText", "分解する装備品を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "分解できる装備品を持っていません" );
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

	// 分解を実行する
	public void ExecuteBreak() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		if( m_SelectIndex < 0 || m_SelectIndex >= arrBag.Count
			|| ((ItemData)arrBag[m_SelectIndex]).m_nItemDivMain != ItemData.C_MAIN_DIV_EQUIPE ) {
			DispResult( "分解失敗", "分解できませんでした" );
			return;
		}

		ItemData clsItem = (ItemData)arrBag[m_SelectIndex];
		string strName = clsItem.GetName();
		Status clsStatus = GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus;
		long lBefore = clsStatus.m_lGold;

		// 売却と同じ値（特性の手数料込み）をお金にして持ち物から消す
		MenuItemDisp menuDisp = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>();
		menuDisp.ItemSell( arrBag, m_SelectIndex, false );
		long lGet = clsStatus.m_lGold - lBefore;

		// ダンジョン内では獲得金として集計する
		if( GameMain.m_GameDispObject != null ) {
			GameMain.m_AdvInf.m_GetGold += lGet;
		}

		SkillCost();
		BagRefresh();
		GameMain.PlaySe( "Cash01" );
		DispResult( "分解", strName + "を分解して" + lGet + "Gを手に入れました" );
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
