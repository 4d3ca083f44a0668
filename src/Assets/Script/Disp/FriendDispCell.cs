/*
 * Shows one friend's name, current HP, max HP and level in a cell. Start looks up the child Text
 * components by name once. SetString then rewrites them from m_Friend in Start and on every frame,
 * so changes in the friend's status appear without any notification. Each value is written twice,
 * once to the main text and once to its "_Back" twin.
 */
using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------
//フレンドのセルクラス
//--------------------------------------------------
public class FriendDispCell : MonoBehaviour
{
	//フレンドのデータクラス
	public FriendData m_Friend;

	//名前テキスト
	Text fname;
	//現在HPテキスト
	Text now;
	//最大HPテキスト
	Text max;
	//レベルテキスト
	Text level;

	//名前テキスト2
	Text fname_b;
	//現在HPテキスト2
	Text now_b;
	//最大HPテキスト2
	Text max_b;
	//レベルテキスト2
	Text level_b;

	//--------------------------------------------------
	//開始時に実行
	//--------------------------------------------------
	void Start ()
	{
		//各種テキストの指定
		fname = gameObject.transform.Find ("Name").GetComponent<Text> ();
		now = gameObject.transform.Find ("NowHp").GetComponent<Text> ();
		max = gameObject.transform.Find ("MaxHp").GetComponent<Text> ();
		level = gameObject.transform.Find ("LV").GetComponent<Text> ();

		fname_b = gameObject.transform.Find ("Name_Back").GetComponent<Text> ();
		now_b = gameObject.transform.Find ("NowHp_Back").GetComponent<Text> ();
		max_b = gameObject.transform.Find ("MaxHp_Back").GetComponent<Text> ();
		level_b = gameObject.transform.Find ("LV_Back").GetComponent<Text> ();

		// Calling SetString here as well as in Update fills the texts on the first frame; m_Friend
		// must already be set, which FriendDisp does straight after Instantiate.
		SetString ();
	}

	//--------------------------------------------------
	//毎フレーム更新
	//--------------------------------------------------
	void Update ()
	{
		SetString ();
	}

	//--------------------------------------------------
	//テキストを連結しつつセットする
	//--------------------------------------------------
	void SetString ()
	{
		//フレンドのデータ
		fname.text = m_Friend.m_FriendUnit.m_strName;
		// HP values come from m_clsRealStatus and are converted with ToString; the level gets an
		// "LV " prefix, so level 12 shows "LV 12".
		now.text = m_Friend.m_FriendUnit.m_clsRealStatus.m_nNowHp.ToString ();
		max.text = m_Friend.m_FriendUnit.m_clsRealStatus.m_nMaxHp.ToString ();
		level.text = "LV " + m_Friend.m_FriendUnit.m_clsRealStatus.m_nLevel.ToString ();

		// The _Back texts receive exactly the same strings as the texts above, so the two layers
		// never differ.
		fname_b.text = m_Friend.m_FriendUnit.m_strName;
		now_b.text = m_Friend.m_FriendUnit.m_clsRealStatus.m_nNowHp.ToString ();
		max_b.text = m_Friend.m_FriendUnit.m_clsRealStatus.m_nMaxHp.ToString ();
		level_b.text = "LV " + m_Friend.m_FriendUnit.m_clsRealStatus.m_nLevel.ToString ();
	}

	public void SelectButton ()
	{
		// Passes this cell's friend to GameMain.PetMonsterDisp with false, for use as the cell's
		// button handler.
		GameMain.PetMonsterDisp (m_Friend, false);
	}
}
