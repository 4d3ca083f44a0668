/*
 * Lists the player's friends, showing each one's name, level, job and image, tinted with the
 * friend's stored RGBA color. Choosing a friend opens its detail view through
 * GameMain.PetMonsterDisp. SetImage is called before m_sprImage is read, both when building the
 * list and when a friend is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 仲間選択メッセージ（GameMain.ItemSelectDisp 種別6：世界の広場）
/// 仲間にしたモンスターの一覧から1体選び、その詳細（連れて行く・名前変更・逃がす）を開く
/// </summary>
public class SelectPetMessage : ItemSelectBase {

	// 仲間の一覧をボタンにする
	public override void CreateButton() {
		ArrayList arrFriend = GameMain.m_PlayerData.m_FriendArray;
		for( int i = 0; i < arrFriend.Count; i++ ) {
			FriendData clsFriend = (FriendData)arrFriend[i];

			// 味方には[1]の絵をいれる
			clsFriend.SetImage();
			GameObject objButton = AddButton( "SelectPetButton", i, clsFriend.m_FriendUnit.m_strName,
				"LV " + clsFriend.m_FriendUnit.m_clsRealStatus.m_nLevel + "  " + clsFriend.m_FriendUnit.m_clsJob.m_strName,
				clsFriend.m_FriendUnit.m_sprImage[1] );
			// The image is tinted with the friend's own color values, so the row matches how the
			// friend looks.
			objButton.transform.Find( "Image" ).GetComponent<Image>().color = new Color( clsFriend.m_ColorR, clsFriend.m_ColorG, clsFriend.m_ColorB, clsFriend.m_ColorA );
		}
		SetGuide( "仲間を選んでください", "仲間がいません" );
	}

	// 選んだ仲間の詳細を開く
	public void ExecuteSelectPet() {
		ArrayList arrFriend = GameMain.m_PlayerData.m_FriendArray;
		// An index past the end of the friend list ends in the failure message.
		if( m_SelectIndex >= arrFriend.Count ) {
			DispResult( "仲間選択", "仲間を選べませんでした" );
			return;
		}

		FriendData clsFriend = (FriendData)arrFriend[m_SelectIndex];
		clsFriend.SetImage();
		GameMain.PetMonsterDisp( clsFriend, false );
	}
}
