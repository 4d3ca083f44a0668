/*
 * Treats a short tap on this object's 2D collider as a job choice. Update counts frames while the
 * left mouse button or any touch is down over the collider. On release, OnMouseUpAsButton writes
 * m_nButtonId into the character menu's m_InfJobIndex, but only if that count stayed under half of
 * Application.targetFrameRate; the count is then reset. The static m_KeyStopFlg is shared by every
 * instance and blocks both counting and selection.
 */
using UnityEngine;

public class JobButton : MonoBehaviour
{
	public int m_nButtonId ;				//	ジョブの絶対ID
	public static bool m_KeyStopFlg ;
	public GameObject m_SkillMessage ;		// 子のオブジェクトの宣言
	private Vector3 mousePos;				//マウスの位置
	private Vector3 worldMousePos;			//マウスの位置座標変換用
	public int m_KeyDiv ;
	public int m_KeyNo ;
	public int m_FrameCnt ;

	//初期化用
	void Start () {
		m_FrameCnt = 0 ;
		// The flag is static, so the Start of any one button clears the lock for all of them.
		m_KeyStopFlg = false ;
	}

	//パラメータ更新と職業選択変更
	public void ButtonSelect(){
        GameMain.m_MenuArray[(int)GameMain.MENU_LIST.MENU_CHARACTER].GetComponent<MenuCharacter>().m_InfJobIndex = m_nButtonId ;
	}

	void OnMouseUpAsButton(){
        if( m_KeyStopFlg ) {		//keyが誤作動防止のロック
            m_FrameCnt = 0 ;
			return ;
        }
		// With targetFrameRate 60 the limit is 30, so a press held for 29 frames selects and one
		// held for 30 or more does not.
		if( m_FrameCnt < Application.targetFrameRate / 2 ) {
			ButtonSelect() ;
		}
		
		m_FrameCnt = 0 ;
    }
	
	//表示等のフレーム更新
	void Update () {

		if( m_KeyStopFlg ) {		//keyが誤作動防止のロック
            return ;
        }
		bool		bMouseDown = false ;

		mousePos = Input.mousePosition;
		mousePos.z = 10;
		worldMousePos = Camera.main.ScreenToWorldPoint(mousePos);
		Vector2 touchPosition2d = (Vector2)worldMousePos;
		Collider2D hit = Physics2D.OverlapPoint(touchPosition2d);

		if (hit == GetComponent<Collider2D>()) {
			if (Input.GetMouseButton( (int)Global.CST_MOUSEBTN.L ) || Input.touchCount > 0 ) {
                m_FrameCnt ++ ;
				bMouseDown = true ;
			}
		}
	}
}
