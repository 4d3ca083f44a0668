/*
 * Every frame, compares the hand's card ids with the buttons built last time. If the count or any
 * id at any position differs, it destroys all the buttons and builds one per hand entry under
 * HandCardPanel. Each new button stores its hand position and card id.
 */
using UnityEngine;
using System.Collections;

//--------------------------------------------------
//手札をカードボタン(GameButton)にして貼り付けるクラス
//--------------------------------------------------
public class CardHandDisp : MonoBehaviour
{
	ArrayList m_ButtonArray = new ArrayList ();

	//--------------------------------------------------
	//毎フレーム更新：手札が変わったらボタンを作り直す
	//--------------------------------------------------
	void Update ()
	{
		ArrayList arrHand = GameMain.m_PlayerData.m_HandArray;
		bool bSame = (m_ButtonArray.Count == arrHand.Count);
		// The loop stops at the first mismatch. For example, a hand of [5, 7] against buttons
		// showing [5, 8] triggers a full rebuild.
		for (int Cnt = 0; bSame && Cnt < arrHand.Count; Cnt++) {
			bSame = ((GameObject)m_ButtonArray [Cnt]).GetComponent<GameButton> ().m_CardId == (int)arrHand [Cnt];
		}
		if (bSame) {
			return;
		}

		foreach (GameObject obj in m_ButtonArray) {
			Destroy (obj);
		}
		m_ButtonArray.Clear ();
		for (int Cnt = 0; Cnt < arrHand.Count; Cnt++) {
			GameObject card = Instantiate (Resources.Load ("Prefab/DungeonCardButton")) as GameObject;
			card.name = "DungeonCardButton_" + Cnt;
			// Passing false keeps the prefab's local layout rather than its world position.
			card.transform.SetParent (gameObject.transform.Find ("HandCardPanel"), false);
			GameButton button = card.GetComponent<GameButton> ();
			button.m_KeyDiv = GameButton.C_DIV_CARD;
			button.m_CardNo = Cnt;
			button.m_CardId = (int)arrHand [Cnt];
			m_ButtonArray.Add (card);
		}
	}
}
