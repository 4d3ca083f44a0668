/*
 * Uses the same short-press test as the dungeon list. A short release marks this skill in
 * MenuCharacter: it finds this object's place in the equipped or candidate button list, recolors
 * that row and stores the skill ID as the one to show.
 */
using UnityEngine;
using System.Collections;

// スキル付替画面のスキルボタンクラス（MenuCharacterが生成する）
public class SkillButton : MonoBehaviour
{
	public int		m_nButtonId;			// スキルID
	public int		m_nSubInf;				// 0:装備済みスキル欄 1:付替候補欄
	/// <summary>
	/// Static and reset by every instance's Start, so any newly created button lifts the block for
	/// all of them.
	/// </summary>
	public static bool m_KeyStopFlg = false;	// ボタン生成中の誤作動防止
	private Vector3 mousePos;				// マウスの位置
	private Vector3 worldMousePos;			// マウスの位置座標変換用
	public int m_FrameCnt;					// 押している時間

	void Start ()
	{
		m_FrameCnt = 0;
		m_KeyStopFlg = false;
	}

	// 選択したスキルを情報欄に表示し、ボタンの色を変える
	public void ButtonSelect()
	{
		MenuCharacter menuChara = GameMain.m_MenuArray[1].GetComponent<MenuCharacter>();
		ArrayList arrButton;

		if (m_nSubInf == 0)
		{								// 装備済みスキル欄
			arrButton = menuChara.m_EQSKLButtonArray;
		}
		else
		{								// 付替候補欄
			arrButton = menuChara.m_WTSKLButtonArray;
		}
		if (arrButton == null) return;

		int nIndex = arrButton.IndexOf(gameObject);
		if (nIndex == -1) return;

		// nIndex is the row's position in the list; the skill ID goes to the next line.
		menuChara.SkillButtonColor(nIndex, m_nSubInf);
		menuChara.m_InfSkillIndex = m_nButtonId;
	}

	void OnMouseUpAsButton()
	{
		if (m_KeyStopFlg == true)
		{
			m_FrameCnt = 0;
			return;
		}
		if (m_FrameCnt < Application.targetFrameRate / 2)
		{
			ButtonSelect();
		}
		m_FrameCnt = 0;
	}

	void Update ()
	{
		if (m_KeyStopFlg == true) return;

		mousePos = Input.mousePosition;
		mousePos.z = 10;
		worldMousePos = Camera.main.ScreenToWorldPoint(mousePos);
		Vector2 touchPosition2d = (Vector2)worldMousePos;
		Collider2D hit = Physics2D.OverlapPoint(touchPosition2d);

		if (hit == GetComponent<Collider2D>())
		{
			if (Input.GetMouseButton((int)Global.CST_MOUSEBTN.L) || Input.touchCount > 0)
			{
				m_FrameCnt++;
			}
		}
	}
}
