using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 錬金メッセージ（GameMain.ItemSelectDisp 種別4：特性付与アイテムの使用）
/// 持ち物の中から空きスロットのある装備品を選び、特性を付与する
/// </summary>
public class AddType : MonoBehaviour {

	public int			m_SelectIndex = -1;		// 選択中の持ち物インデックス（-1:未選択）
	public ItemData		m_TargetItem;			// 使用した特性付与アイテム
	public ArrayList	m_ButtonArray;			// 選択肢ボタン
	public Color		m_ColorOff;
	public Color		m_ColorOn;

	void Start () {
		m_ColorOff = new Color( 0.75f, 0.75f, 0.75f );
		m_ColorOn  = new Color( 1f, 1f, 1f );
		m_SelectIndex = -1;

		CreateButton();
	}

	// 持ち物の中で特性を付与できる装備品をボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrBag.Count; i++ ) {
			ItemData clsItem = (ItemData)arrBag[i];
			if( CanAdd( clsItem ) == false ) continue;

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/AddTypeButton" ) );
			objButton.name = "AddTypeButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 持ち物のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsItem.GetName() );
			TE.SetGuiText( objButton, "SubName", "特性 " + clsItem.m_arrSlot.Count + " / " + clsItem.m_nSlotNum );
			objButton.transform.Find( "Image" ).GetComponent<Image>().sprite = ItemData.m_arrIcon[clsItem.m_nImageIndex];
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
		}

		if( m_ButtonArray.Count > 0 ) {
			TE.SetGuiText( gameObject, "GuideText", "特性を付与する装備品を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "特性を付与できる装備品を持っていません" );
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

	// 特性の付与を実行する
	public void ExecuteAddItem() {
		ArrayList arrBag = GameMain.m_PlayerData.m_BagItemArray;
		if( m_SelectIndex < 0 || m_SelectIndex >= arrBag.Count || CanAdd( (ItemData)arrBag[m_SelectIndex] ) == false ) {
			DispResult( "錬金失敗", "特性を付与できませんでした" );
			return;
		}

		ItemData clsEquipe = (ItemData)arrBag[m_SelectIndex];

		// 付与する特性：アイテムの効果値の特性、指定がなければ抽選
		EquipeTypeData clsType = null;
		int nTypeId;
		if( m_TargetItem != null && m_TargetItem.m_arrValue != null && m_TargetItem.m_arrValue.Count > 0
			&& int.TryParse( (string)m_TargetItem.m_arrValue[0], out nTypeId ) ) {
			clsType = EquipeTypeData.GetEquipeTypeFromMaster( nTypeId );
		}
		if( clsType == null ) {
			clsType = EquipeTypeData.GetEquipeTypeFromMaster( EquipeTypeData.GetNewEquipeTypeIndex() );
		}
		if( clsType == null ) {
			DispResult( "錬金失敗", "特性を付与できませんでした" );
			return;
		}

		string strName = clsEquipe.GetName();
		clsEquipe.m_arrSlot.Add( clsType.CreateEquipeType( clsEquipe ) );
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
