/*
 * Keeps the friend cell list under the child "CellPanel" matched to the current map's
 * m_FriendArray. Start creates the cell list. Every Update then walks the friend array by index.
 * It creates a FriendDispCell prefab for each index that has no cell yet, gives an existing cell
 * the new friend when the id at its index differs, and destroys surplus cells from the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

//--------------------------------------------------
//フレンドデータをセルにして貼り付けるクラス
//--------------------------------------------------
public class FriendDisp : MonoBehaviour
{
	ArrayList m_ButtonArray;

	//--------------------------------------------------
	//開始時に実行
	//--------------------------------------------------
	void Start ()
	{
		m_ButtonArray = new ArrayList ();
	}

	//--------------------------------------------------
	//毎フレーム更新
	//--------------------------------------------------
	void Update ()
	{
		// Cells are matched to friends by position, so a friend leaving the middle of the array
		// shifts every later cell to a different friend rather than removing that cell.
		for (int Cnt = 0; Cnt < GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count; Cnt++) {
			if (Cnt >= m_ButtonArray.Count) {
				// A new cell gets its friend right after Instantiate, before its own Start runs
				// and reads m_Friend; the text button settings are then applied to
				// GameMain.m_FriendPanel's CellPanel.
				GameObject cell = Instantiate (Resources.Load ("Prefab/FriendDispCell")) as GameObject;
				cell.transform.SetParent (gameObject.transform.Find ("CellPanel").transform, false);

				m_ButtonArray.Add (cell);
				cell.GetComponent<FriendDispCell> ().m_Friend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray [Cnt];

				OptionData.TextButtonSetting (GameMain.m_FriendPanel.transform.Find ("CellPanel").gameObject, GameMain.m_OptionData.m_UI_Friend);
				continue;
			}
			FriendData clsCellFriend = ((GameObject)m_ButtonArray [Cnt]).GetComponent<FriendDispCell> ().m_Friend;
			// Only the id is compared, so a changed friend object that keeps the same id stays on
			// the old reference.
			if (clsCellFriend.m_FriendId != ((FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray[Cnt]).m_FriendId) {
				((GameObject)m_ButtonArray [Cnt]).GetComponent<FriendDispCell> ().m_Friend = (FriendData)GameMain.m_AdvInf.m_NowMapData.m_FriendArray [Cnt];
			}
		}

		//表示されているフレンドが減っている場合
		while (m_ButtonArray.Count > GameMain.m_AdvInf.m_NowMapData.m_FriendArray.Count) {
			//パネルを消す
			Destroy ((GameObject)m_ButtonArray [m_ButtonArray.Count - 1]);
			// Removing from the end on each pass keeps the list and the destroyed objects in step;
			// for example, with 5 cells and 3 friends, cells 4 and 3 go.
			m_ButtonArray.RemoveAt (m_ButtonArray.Count - 1);
		}
	}
}
