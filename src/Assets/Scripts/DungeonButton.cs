/*
 * Tells a tap from a scroll drag: Update counts the frames the pointer is held over this collider,
 * and a short release opens the dungeon's confirmation message. A static flag then blocks every
 * dungeon button until Update sees that message destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

// ダンジョン一覧のボタンクラス（MenuDungeonが生成する）
public class DungeonButton : MonoBehaviour
{
	public int nButtonId;							// ダンジョンID
	/// <summary>
	/// Static, so one open message blocks all buttons in the list at once.
	/// </summary>
	public static bool m_DungeonKeyStopFlg = false;	// ダンジョン確認メッセージ表示中の押下禁止
	private static GameObject m_objMessage;			// 表示中のダンジョン確認メッセージ
	private Vector3 mousePos;						// マウスの位置
	private Vector3 worldMousePos;					// マウスの位置座標変換用
	public int m_FrameCnt;							// 押している時間

	void Start()
	{
		m_FrameCnt = 0;
	}

	// ダンジョン確認メッセージを開く
	public void ButtonSelect()
	{
		DungeonData clsDungeon = (DungeonData)GameMain.m_DungeonMaster[nButtonId];

		GameMain.PlaySe("system23");

		GameObject objDungeonMessage = GameMain.OpenMessage("DungeonMessage");
		objDungeonMessage.GetComponent<DungeonMessage>().m_DungeonId = nButtonId;

		// 行き先の名称と説明
		TextEdit text = new TextEdit();
		text.SetGuiText(objDungeonMessage, "DungeonName", clsDungeon.m_strDungeonName);
		text.SetGuiText(objDungeonMessage, "DungeonComment", clsDungeon.m_strComment);

		m_objMessage = objDungeonMessage;
		m_DungeonKeyStopFlg = true;
	}

	void OnMouseUpAsButton()
	{
		if (m_DungeonKeyStopFlg == true)
		{								// メッセージ表示中は押せない
			m_FrameCnt = 0;
			return;
		}
		// Integer threshold: at 60 fps it is 30, so 29 held frames select and 30 do not. A
		// targetFrameRate of -1 gives 0, and then no release selects.
		if (m_FrameCnt < Application.targetFrameRate / 2)
		{								// 長押し（スクロール）でなければ選択
			ButtonSelect();
		}
		m_FrameCnt = 0;
	}

	void Update()
	{
		if (m_DungeonKeyStopFlg == true)
		{
			// メッセージが他の処理で消された場合（持込不可の警告を閉じた時など）は押下禁止を解く
			if (m_objMessage == null)
			{
				m_DungeonKeyStopFlg = false;
			}
			return;
		}

		mousePos = Input.mousePosition;
		// ScreenToWorldPoint needs a distance from the camera, and 10 units is used.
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
