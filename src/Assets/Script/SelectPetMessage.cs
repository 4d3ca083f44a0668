using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 仲間選択メッセージ（GameMain.ItemSelectDisp 種別6：世界の広場）
/// 仲間にしたモンスターの一覧から1体選び、その詳細（連れて行く・名前変更・逃がす）を開く
/// </summary>
public class SelectPetMessage : MonoBehaviour {

	public int			m_SelectIndex = -1;		// 選択中の仲間のインデックス（-1:未選択）
	public ArrayList	m_ButtonArray;			// 選択肢ボタン
	public Color		m_ColorOff;
	public Color		m_ColorOn;

	void Start () {
		m_ColorOff = new Color( 0.75f, 0.75f, 0.75f );
		m_ColorOn  = new Color( 1f, 1f, 1f );
		m_SelectIndex = -1;

		CreateButton();
	}

	// 仲間の一覧をボタンにする
	public void CreateButton() {
		TextEdit TE = new TextEdit();
		GameObject objParent = transform.Find( "SelectPanel/Panel" ).gameObject;
		ArrayList arrFriend = GameMain.m_PlayerData.m_FriendArray;

		m_ButtonArray = new ArrayList();
		for( int i = 0; i < arrFriend.Count; i++ ) {
			FriendData clsFriend = (FriendData)arrFriend[i];

			GameObject objButton = (GameObject)Instantiate( Resources.Load( "Prefab/SelectPetButton" ) );
			objButton.name = "SelectPetButton_" + m_ButtonArray.Count.ToString( "000" );
			objButton.transform.SetParent( objParent.transform, false );
			objButton.GetComponent<ExtraButton>().m_nButtonId = i;						// 仲間のインデックス
			objButton.GetComponent<ExtraButton>().m_nSubInf   = m_ButtonArray.Count;	// 行番号

			TE.SetGuiText( objButton, "ItemName", clsFriend.m_FriendUnit.m_strName );
			TE.SetGuiText( objButton, "SubName", "LV " + clsFriend.m_FriendUnit.m_clsRealStatus.m_nLevel + "  " + clsFriend.m_FriendUnit.m_clsJob.m_strName );

			// 味方には[1]の絵をいれる
			clsFriend.SetImage();
			Image image = objButton.transform.Find( "Image" ).GetComponent<Image>();
			image.sprite = clsFriend.m_FriendUnit.m_sprImage[1];
			image.color = new Color( clsFriend.m_ColorR, clsFriend.m_ColorG, clsFriend.m_ColorB, clsFriend.m_ColorA );
			objButton.GetComponent<Image>().color = m_ColorOff;

			m_ButtonArray.Add( objButton );
		}

		if( m_ButtonArray.Count > 0 ) {
			TE.SetGuiText( gameObject, "GuideText", "仲間を選んでください" );
		} else {
			TE.SetGuiText( gameObject, "GuideText", "仲間がいません" );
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

	// 選んだ仲間の詳細を開く
	public void ExecuteSelectPet() {
		ArrayList arrFriend = GameMain.m_PlayerData.m_FriendArray;
		if( m_SelectIndex < 0 || m_SelectIndex >= arrFriend.Count ) {
			DispResult( "仲間選択", "仲間を選べませんでした" );
			return;
		}

		FriendData clsFriend = (FriendData)arrFriend[m_SelectIndex];
		clsFriend.SetImage();
		GameMain.PetMonsterDisp( clsFriend, false );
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
