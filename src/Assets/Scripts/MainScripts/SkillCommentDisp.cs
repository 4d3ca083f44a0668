using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スキル説明表示クラス（長押しでスキルの説明を表示する）
/// </summary>
public class SkillCommentDisp : MonoBehaviour {

	// マウスの位置情報を取得
	Vector3 mousePos;
	Vector3 worldMousePos;

	public GameObject	m_SkillMessage;			// スキル説明表示用オブジェクト
	public int			m_FrameCnt;				// 長押し判定カウンター
	public int			m_SkillNo = -1;			// スキルID（-1:なし）

	void Update () {
		
		bool hit = false;

		// マウス位置取得
		mousePos = Input.mousePosition;
		// ScreenToWorldPoint needs a distance in front of the camera in z, and 10 units is used
		// for the hit point.
		mousePos.z = 10.0f;
		worldMousePos = Camera.main.ScreenToWorldPoint( mousePos );
		
		// マウス座標にレイキャストを飛ばす！
		Vector2 checkPos = (Vector2)worldMousePos;
		Collider2D col = Physics2D.OverlapPoint( checkPos );
		
		// OverlapPoint returns a single collider, so this object may not react when another
		// collider also covers the point.
		if ( col == GetComponent<Collider2D>() ){
			if ( Input.GetMouseButton(0) || Input.touchCount > 0 ) {
				m_FrameCnt++;
				// The hold threshold is counted in frames: at a targetFrameRate of 60 it is 12
				// frames. If targetFrameRate is left at -1, the integer division gives 0 and the
				// message opens on the first frame.
				if ( m_FrameCnt >= Application.targetFrameRate / 5 && m_SkillMessage == null ) {
					// These early returns skip the reset below, so the counter keeps rising while
					// the button is held.
					if ( m_SkillNo == -1 ) {
						return;
					}
					SkillData clsSkill = SkillData.GetSkillFromMaster( m_SkillNo );
					if ( clsSkill == null ) {
						return;
					}
					m_SkillMessage = (GameObject)Instantiate( Resources.Load( "Prefab/DSkillComment" ) );
					m_SkillMessage.transform.SetParent( gameObject.transform, false );
					m_SkillMessage.GetComponent<RectTransform>().localScale = new Vector3( 1.33f, 1.33f );
					m_SkillMessage.name = "DSkillComment";

					string strDiv;
					if ( clsSkill.m_nSkillDiv == SkillData.C_SKILL_KIND_ACV ) {
						strDiv = "アクティブ";
					} else {
						strDiv = "パッシブ";
					}

					GameObject.Find( "DSkillCommentName" ).GetComponent<Text>().text = clsSkill.m_strName;
					GameObject.Find( "DSkillCommentName_Back" ).GetComponent<Text>().text = clsSkill.m_strName;
					GameObject.Find( "DSkillCommentText" ).GetComponent<Text>().text = clsSkill.m_strComment;
					GameObject.Find( "DSkillCommentText_Back" ).GetComponent<Text>().text = clsSkill.m_strComment;
					GameObject.Find( "DSkillDivText" ).GetComponent<Text>().text = strDiv;
					GameObject.Find( "DSkillDivText_Back" ).GetComponent<Text>().text = strDiv;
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
