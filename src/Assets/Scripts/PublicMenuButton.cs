/*
 * Drives one menu button. Each frame, Update shows "？？？" on buttons whose job is locked, and while
 * the pointer is held over this button's collider it greys the button and counts frames in
 * m_FrameCnt. On release, OnMouseUpAsButton calls ButtonSelect only for short presses.
 * ButtonSelect either opens an item selection, shows the locked message, opens the purchase
 * message, or sets GameMain.m_changeDispSub. The static m_KeyStopFlg is shared by every instance
 * and reset by each Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PublicMenuButton : MonoBehaviour {
	public int nTargetMode;		//どのメニュー用のボタンか
	public int nButtonId;		//ボタン番号

	public static bool m_KeyStopFlg;
	public GameObject m_SkillMessage;
	Vector3 mousePos;
	Vector3 worldMousePos;
	public int m_KeyDiv;
	public int m_KeyNo;
	public int m_FrameCnt;		//クリック状態遷移用フレームカウント
	public string m_ButtonString;
	// Use this for initialization
	void Start () {
		m_FrameCnt = 0;
		m_KeyStopFlg = false;
	}
	public void ButtonSelect(){
		// Built up front but shown only when a job-locked button is pressed.
		MessageData wMessage = new MessageData(0, "使用不可", "特定の職業を開放することで使用可能になります");
		GameMain.PlaySe("system23");
		if(nTargetMode == (int)GameMain.MENU_LIST.MENU_ITEM){
			//キャラクターメニュー内のボタンに対する動き
			if(nButtonId == 3){
				//道具箱メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_SMITH]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					GameMain.ItemSelectDisp(0);
				}else{
					wMessage.DispMessage();
				}
				return;
			}else if(nButtonId == 5){
				//餌箱メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_COOK]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					GameMain.ItemSelectDisp(2);
				}else{
					wMessage.DispMessage();
				}
				return;
			}else if(nButtonId == 4){
				//酒場メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DRUG]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					GameMain.ItemSelectDisp(1);
				}else{
					wMessage.DispMessage();
				}
				return;
			}
		}else if(nTargetMode == (int)GameMain.MENU_LIST.MENU_CHARACTER){
			//ショップ内メニューのボタンに対する動き
			if(nButtonId == 4){
				//世界の広場メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_TAMER]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					GameMain.ItemSelectDisp(6);
				}else{
					wMessage.DispMessage();
				}
				return;
			}else if(nButtonId == 5){
				//骨董品屋メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					GameMain.m_changeDispSub = nButtonId + 1;
				}else{
					wMessage.DispMessage();
				}
				return;
			}
		}else if(nTargetMode == 4){
			//その他メニューのボタンに対する動き
			if(nButtonId == 4){
				//課金メニュー
				GameObject KakinMessage = (GameObject)Object.Instantiate(Resources.Load ("Prefab/KakinMessage"));
				KakinMessage.name = "KakinMessage";
				GameMain.m_MessageObject.SetActive(true);
				KakinMessage.transform.SetParent(GameObject.Find("MessageCanvas").transform, false);
				// Sets GameButton's stop flag, not this class's m_KeyStopFlg.
				GameButton.m_KeyStopFlg = true;
				return;
			}
		}

		// Reached by any button without an early return above, for example button 2 sets 3.
		GameMain.m_changeDispSub = nButtonId + 1;

	}
	/// <summary>
	/// Writes the same text to the ButtonName_before and ButtonName_back children, found by path
	/// under this object's name.
	/// </summary>
	public void InnerTextEdit(string strText){
		TextEdit wEdit = new TextEdit();
		wEdit.SetGuiText(this.gameObject.name + "/ButtonName_before", strText);
		wEdit.SetGuiText(this.gameObject.name + "/ButtonName_back", strText);

	}
	void OnMouseUpAsButton(){
		if(m_KeyStopFlg){
			m_FrameCnt = 0;
			return;
		}
		if(GameMain.m_MessageObject.activeSelf){
			m_FrameCnt = 0;
			return;
		}
		// With targetFrameRate 60 the limit is 30, so a press held 30 frames or more is not a
		// click. Locked buttons never count frames because Update returns early, so their release
		// always reaches ButtonSelect and shows the locked message.
		if(m_FrameCnt < Application.targetFrameRate / 2){
			ButtonSelect();
		}
		//フレームのカウントを0に戻す
		m_FrameCnt = 0;
	}
	// Update is called once per frame
	void Update () {
		if(m_KeyStopFlg){
			return;
		}
		if(GameMain.m_MessageObject.activeSelf){
			m_FrameCnt = 0;
			return;
		}
		if(nTargetMode == (int)GameMain.MENU_LIST.MENU_ITEM){
			if(nButtonId == 3){
				//道具箱メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_SMITH]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					InnerTextEdit(m_ButtonString);
				}else{
					// Locked buttons return here and skip the highlight and frame counting below.
					InnerTextEdit("？？？");
					return;
				}
			}else if(nButtonId == 5){
				//餌箱メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_COOK]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					InnerTextEdit(m_ButtonString);
				}else{
					InnerTextEdit("？？？");
					return;
				}
			}else if(nButtonId == 4){
				//酒場メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DRUG]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					InnerTextEdit(m_ButtonString);
				}else{
					InnerTextEdit("？？？");
					return;
				}
			}
		}else if(nTargetMode == (int)GameMain.MENU_LIST.MENU_CHARACTER){
			//ショップ内メニューのボタンに対する動き
			if(nButtonId == 4){
				//世界の広場メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_TAMER]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					InnerTextEdit(m_ButtonString);
				}else{
					InnerTextEdit("？？？");
					return;
				}
			}else if(nButtonId == 5){
				//骨董品屋メニュー
				if(((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg == Job.C_JOB_STATUS_OKSELECT){
					InnerTextEdit(m_ButtonString);
				}else{
					InnerTextEdit("？？？");
					return;
				}
			}
		}
		
		
		bool bHitFlg = false;
		mousePos = Input.mousePosition;
		// The cast to Vector2 drops z before the 2D hit test, which takes a single collider at the
		// point.
		mousePos.z = 10.0f; // Set this to be the distance you want the object to be placed in front of the camera.
		worldMousePos = Camera.main.ScreenToWorldPoint(mousePos);
		Vector2 vecTouch = (Vector2)worldMousePos;
		Collider2D colHit = Physics2D.OverlapPoint(vecTouch);
		
		if(colHit == this.GetComponent<Collider2D>()){
			// Any active touch counts as held, along with the left mouse button.
			if(Input.GetMouseButton((int)Global.CST_MOUSEBTN.L) || Input.touchCount > 0){
				m_FrameCnt++;
				gameObject.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
				bHitFlg = true;
			}
		}
		// m_FrameCnt is not reset here, only on release or while a message is open.
		if(!bHitFlg){
			gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f);
		}
		
		
	}
}
