/*
 * Fills a detail window for one friend unit (name, tinted image, job level, HP, stats, growth
 * rates and up to four skills) and handles its buttons. The buttons take the friend along as a bag
 * item, release it, rename it, recolour it, or close the window. Start and Update dereference
 * m_TargetFriend, so it must be assigned before the window's first frame. The release, rename and
 * recolour handlers open prefabs under MessageCanvas and pass them the friend's id or data. Start
 * disables rename and release when the friend is not in the player's list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 味方の詳細を表示するためのスクリプト.
/// </summary>
public class PetDetail : MonoBehaviour {

	public FriendData m_TargetFriend;

	void Start () {
		// 詳細データをセットする
		TextEdit te = new TextEdit ();
		Status wkSt = m_TargetFriend.m_FriendUnit.m_clsRealStatus;

		te.SetGuiText ("PetDetailMessage/InfPetName",m_TargetFriend.m_FriendUnit.m_strName);

		Image im = GameObject.Find ("PetDetailMessage/InfPetImage").GetComponent<Image> ();
		im.sprite = m_TargetFriend.m_FriendUnit.m_sprImage [1];	// 味方には[1]の絵をいれる
		// The image uses the friend's own RGBA tint, so a colour change shows here.
		im.color = new Color (m_TargetFriend.m_ColorR,m_TargetFriend.m_ColorG,m_TargetFriend.m_ColorB,m_TargetFriend.m_ColorA);

		te.SetGuiText ("TypeLabel/Value",m_TargetFriend.m_FriendUnit.m_clsJob.m_strName);
		te.SetGuiText ("StartLabel/Value",m_TargetFriend.m_FriendUnit.m_clsJob.m_nJobLevel+" / "+m_TargetFriend.m_FriendUnit.m_clsJob.m_nMaxLevel);
		te.SetGuiText ("PetHPLabel/Value",wkSt.m_nNowHp+" / "+wkSt.m_nMaxHp);
		te.SetGuiText ("AttackLabel/Value",m_TargetFriend.GetAttackName());

		// ステータスの表示
		SetStatusString ("NowStStPanel", "Value", wkSt);

		// Growth rates reuse the Status layout and go into the Diff labels of the same rows.
		SetGrowString ("NowStStPanel", "Diff", m_TargetFriend.m_FriendUnit.m_clsJob.m_clsGrwRate);

		for (int i = 0; i < 4; ++i) {
			// Slots beyond the friend's skill count show a placeholder with label and value greyed
			// to half alpha; filled slots also tell their SkillCommentDisp which skill id to
			// describe.
			if (i < m_TargetFriend.m_SkillNo.Count) {
				SkillData sd = SkillData.GetSkillFromMaster ((int)m_TargetFriend.m_SkillNo[i]);
				te.SetGuiText ("SkillPanel/Skill"+i+"Label/Value", sd.m_strName);
				string objNam = "PetDetailMessage/SkillPanel/Skill"+i+"Label";
				GameObject go = GameObject.Find (objNam);
				go.GetComponent<SkillCommentDisp> ().m_SkillNo = sd.m_nSkillIdSkill;
			} else {
				te.SetGuiText ("SkillPanel/Skill"+i+"Label/Value", "スキル無し");
				te.SetGuiColor ("SkillPanel/Skill" + i + "Label/Value", 0.5f, 0.5f, 0.5f, 0.5f);
				te.SetGuiColor ("SkillPanel/Skill" + i + "Label/Label", 0.5f, 0.5f, 0.5f, 0.5f);
			}
		}

		if (GameMain.m_GameDispObject != null) {
			gameObject.transform.Find("ExecuteButton").GetComponent<Button>().interactable = false;
		}

		// 自身の持っている味方に見あたらない場合
		bool bFind = false;
		// Ownership is checked by m_FriendId against the player's friend list.
		for (int i = 0; i < GameMain.m_PlayerData.m_FriendArray.Count; ++i) {
			if (((FriendData)GameMain.m_PlayerData.m_FriendArray [i]).m_FriendId == m_TargetFriend.m_FriendId) {
				bFind = true;
				break;
			}
		}
		if (!bFind) {
			gameObject.transform.Find("NameChangeButton").GetComponent<Button>().interactable = false;
			gameObject.transform.Find("ReleaseButton").GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// The name label is rewritten every frame, so a change to m_strName made while the window is
	/// open appears at once.
	/// </summary>
	void Update(){
		TextEdit te = new TextEdit ();
		te.SetGuiText ("PetDetailMessage/InfPetName",m_TargetFriend.m_FriendUnit.m_strName);
	}

	private void SetStatusString(string setTo1,string setTo2 ,Status sts)
	{
		TextEdit te = new TextEdit ();
		// The format "0" prints each stat with no decimal places.
		te.SetGuiText ( setTo1+"/StrLabel/"+setTo2 , sts.m_nStr.ToString ("0"));
		te.SetGuiText ( setTo1+"/VitLabel/"+setTo2 , sts.m_nVit.ToString ("0"));
		te.SetGuiText ( setTo1+"/DexLabel/"+setTo2 , sts.m_nDex.ToString ("0"));
		te.SetGuiText ( setTo1+"/AgiLabel/"+setTo2 , sts.m_nAgi.ToString ("0"));
		te.SetGuiText ( setTo1+"/IntLabel/"+setTo2 , sts.m_nInt.ToString ("0"));
		te.SetGuiText ( setTo1+"/MndLabel/"+setTo2 , sts.m_nMnd.ToString ("0"));
		te.SetGuiText ( setTo1+"/LucLabel/"+setTo2 , sts.m_nLuc.ToString ("0"));
	}

	private void SetGrowString(string setTo1,string setTo2 ,Status sts)
	{
		TextEdit te = new TextEdit ();
		// Uses the same rows as SetStatusString but wraps each value, so 5 shows as "(5%)".
		te.SetGuiText ( setTo1+"/StrLabel/"+setTo2 , "("+sts.m_nStr.ToString ("0")+"%)");
		te.SetGuiText ( setTo1+"/VitLabel/"+setTo2 , "("+sts.m_nVit.ToString ("0")+"%)");
		te.SetGuiText ( setTo1+"/DexLabel/"+setTo2 , "("+sts.m_nDex.ToString ("0")+"%)");
		te.SetGuiText ( setTo1+"/AgiLabel/"+setTo2 , "("+sts.m_nAgi.ToString ("0")+"%)");
		te.SetGuiText ( setTo1+"/IntLabel/"+setTo2 , "("+sts.m_nInt.ToString ("0")+"%)");
		te.SetGuiText ( setTo1+"/MndLabel/"+setTo2 , "("+sts.m_nMnd.ToString ("0")+"%)");
		te.SetGuiText ( setTo1+"/LucLabel/"+setTo2 , "("+sts.m_nLuc.ToString ("0")+"%)");
	}

	/// <summary>
	/// 味方をもらう.
	/// </summary>
	public void GetPet(){

        ItemData clsCallItem;

		// An item can be added only while the bag holds fewer items than m_BagItemMax.
		if (GameMain.m_PlayerData.m_BagItemMax > GameMain.m_PlayerData.m_BagItemArray.Count) {
			//保有アイテムに味方アイテムを追加
			clsCallItem = m_TargetFriend.CreateCallItem ();

			// 他にいないか確認
			for (int i = 0; i < GameMain.m_PlayerData.m_BagItemArray.Count; ++i) {
				// Duplicates are matched on m_nFriendArrayIndex, so the bag holds at most one call
				// item for each friend.
				if (((ItemData)GameMain.m_PlayerData.m_BagItemArray [i]).m_nFriendArrayIndex == clsCallItem.m_nFriendArrayIndex) {
					CloseDisp ();
					MessageData message = new MessageData (0, "既にいる", "既に持ち物に同一のモンスターがいます");
					message.DispMessage ();
					return;
				}
			}

			GameMain.m_PlayerData.m_BagItemArray.Add (clsCallItem);
			GameObject objCommand;
			objCommand = GameMain.m_MenuArray [(int)GameMain.MENU_LIST.MENU_ITEM];
			MenuItemDisp mid = objCommand.GetComponent<MenuItemDisp> ();
			// メッセージを表示してプレーヤーにアイテム入手を知らせる
			CloseDisp();
			MessageData messageC = new MessageData (0, "連れて行く", clsCallItem.GetName()+"を持ち物に追加しました");
			messageC.DispMessage ();
            SaveClass.DataSave();		// データをセーブする
		} else {
			CloseDisp();
			MessageData message = new MessageData (0, "持ち物数最大", "既に持ち物の数が最大です");
			message.DispMessage ();
		}
	}

	/// <summary>
	/// 味方を解雇する.
	/// </summary>
	public void PetRelease(){
		// The new object is renamed so the Find below can reach it by that name and pass the
		// friend's id through ExtraButton.m_lValue.
		GameObject petRelease = (GameObject)Instantiate (Resources.Load ("Prefab/PetReleaseMessage"));
		petRelease.name = "PetReleaseMessage";
		petRelease.transform.SetParent (GameObject.Find ("MessageCanvas").transform, false);
		GameObject.Find(petRelease.name).GetComponent<ExtraButton> ().m_lValue = m_TargetFriend.m_FriendId;
	}

	/// <summary>
	/// 名前を変更する画面を表示.
	/// </summary>
	public void NameChangeButtonSelect(){
		string lastName;
		GameObject go;
		// Unlike PetRelease, this turns the message backdrop on and sets the id directly on the
		// new object.
		GameObject objNameChange = (GameObject)Instantiate (Resources.Load ("Prefab/NameChangeMessage_monster"));
		lastName = "NameChangeMessage";
		objNameChange.name = lastName;
		GameMain.m_MessageObject.SetActive (true);					// 結果メッセージ画面の表示ON
		go = GameObject.Find ("MessageCanvas");
		objNameChange.transform.SetParent (go.transform, false);	// 子オブジェクトとして追加する
		objNameChange.GetComponent<ExtraButton> ().m_lValue = m_TargetFriend.m_FriendId;
	}

	/// <summary>
	/// 色を変更する画面を表示.
	/// </summary>
	public void ColorChangeButtonSelect(){
		string lastName;
		GameObject go;
		// The colour window receives the FriendData object itself, not its id.
		GameObject objColorChange = (GameObject)Instantiate (Resources.Load ("Prefab/MonsterColorChange"));
		lastName = "ColorChangeMessage";
		objColorChange.name = lastName;
		GameMain.m_MessageObject.SetActive (true);					// 結果メッセージ画面の表示ON
		go = GameObject.Find ("MessageCanvas");
		objColorChange.transform.SetParent (go.transform, false);	// 子オブジェクトとして追加する
		objColorChange.GetComponent<MonsterColorChange> ().m_FriendData = m_TargetFriend;
	}

	/// <summary>
	/// 消す.
	/// </summary>
	public void CloseDisp()
	{
		// ウインドウの消滅
		Destroy(this.gameObject);
		// Destroy takes effect at the end of the frame. The backdrop is hidden only when no item
		// selection message is open, and clearing m_KeyStopFlg releases key input.
		if (GameMain.m_ItemSelectMessage == null) {
			// メッセージ背後を非表示に
			GameMain.m_MessageObject.SetActive(false);
		}
		GameButton.m_KeyStopFlg = false;
	}
}
