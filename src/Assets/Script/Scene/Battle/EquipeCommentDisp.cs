/*
 * Shows a pop-up description of one equipment trait while the pointer or a touch is held on this
 * object's 2D collider. Each frame, Update converts the pointer to world space and hit-tests it,
 * counting held frames in m_FrameCnt. After enough frames it builds the pop-up from the trait
 * master entry for m_TypeNo. Releasing, or moving off the collider, resets the count and destroys
 * the pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装備特性説明表示クラス
/// </summary>
public class EquipeCommentDisp : MonoBehaviour {

	// マウスの位置情報を取得
	Vector3 mousePos;
	Vector3 worldMousePos;

	public GameObject	m_SkillMessage;			// 不治説明表示用オブジェクト
	public int			m_FrameCnt;				// 不治表示処理　長押し判定カウンター
	public int			m_TypeNo;				// 不治ナンバー

	void Start () {
	}
	
	void Update () {
		
		bool hit = false;

		// マウス位置取得
		mousePos = Input.mousePosition;
		// ScreenToWorldPoint needs a distance from the camera; 10 units places the point in front
		// of it.
		mousePos.z = 10.0f;
		worldMousePos = Camera.main.ScreenToWorldPoint( mousePos );
		
		// マウス座標にレイキャストを飛ばす！
		Vector2 checkPos = (Vector2)worldMousePos;
		Collider2D col = Physics2D.OverlapPoint( checkPos );
		
		if ( col == GetComponent<Collider2D>() ){
			if ( Input.GetMouseButton(0) || Input.touchCount > 0 ) {
				m_FrameCnt++;
				// At a target of 60 fps the pop-up opens on the 12th held frame; the null check
				// stops it being built again on later frames.
				if ( m_FrameCnt >= Application.targetFrameRate / 5 && m_SkillMessage == null ) {
					EquipeTypeData clsType = EquipeTypeData.GetEquipeTypeFromMaster( m_TypeNo );
					if ( clsType == null ) {
						// An ID with no master entry, such as the -1 set by EquipeDetail, leaves
						// before hit is set, so nothing is shown.
						return;
					}
					m_SkillMessage = (GameObject)Instantiate( Resources.Load( "Prefab/DSkillComment" ) );
					m_SkillMessage.transform.SetParent( gameObject.transform, false );
					m_SkillMessage.GetComponent<RectTransform>().localScale = new Vector3( 1.33f, 1.33f );
					m_SkillMessage.name = "DSkillComment";

					GameObject.Find( "DSkillCommentName" ).GetComponent<Text>().text = clsType.m_strName;
					GameObject.Find( "DSkillCommentName_Back" ).GetComponent<Text>().text = clsType.m_strName;
					GameObject.Find( "DSkillCommentText" ).GetComponent<Text>().text = clsType.m_strComment;
					GameObject.Find( "DSkillCommentText_Back" ).GetComponent<Text>().text = clsType.m_strComment;
					GameObject.Find( "DSkillDivText" ).GetComponent<Text>().text = string.Empty;
					GameObject.Find( "DSkillDivText_Back" ).GetComponent<Text>().text = string.Empty;
				}
				hit = true;
			}
		}

		if ( hit == false ) {
			m_FrameCnt = 0;
			if ( m_SkillMessage != null ) {
				Destroy( m_SkillMessage );
			}
		}
	}
}
