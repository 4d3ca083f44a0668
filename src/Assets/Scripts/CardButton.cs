/*
 * Makes a character-screen card selectable by a short tap. Update counts frames while the pointer
 * or a touch is held over this collider, and OnMouseUpAsButton selects the card only if that hold
 * was under half the target frame rate, then resets the count. Selecting recolours the menu's
 * buttons and stores this button's id as its card index.
 */
using UnityEngine;
using UnityEngine.UI;

// カードボタンクラス
public class CardButton : MonoBehaviour
{
	public int		m_nButtonId;			// キャラクター画面でのボタンID
	public int		m_nSubInf;				// キャラクター画面でのカード種類
	/// <summary>
	/// Static, so setting it pauses input for every card button at once.
	/// </summary>
	public static bool m_KeyStopFlg = false;
	public GameObject m_CardMessage;
	private Vector3 mousePos;
	private Vector3 worldMousePos;
	public int m_KeyDiv = 0;
	public int m_KeyNo = 0;
	public int m_FrameCnt = 0;
		// Use this for initialization
	void Start ()
	{
		m_FrameCnt = 0;
	}

	public void ButtonSelect()
	{
		if (m_nSubInf == 0 )
		{								// 通常ならば
			GameMain.m_MenuArray[1].GetComponent<MenuCharacter>().CardButtonColor(m_nButtonId, m_nSubInf);
		}
		else
		{								// ブレードならば
			GameMain.m_MenuArray[1].GetComponent<MenuCharacter>().CardButtonColor(m_nButtonId, m_nSubInf);
		}
		GameMain.m_MenuArray[1].GetComponent<MenuCharacter>().m_InfCardIndex	= m_nButtonId;
	}

	void OnMouseUpAsButton()
	{
		if(m_KeyStopFlg == true)
		{
			m_FrameCnt = 0;
			return;
		}
		// At a target rate of 60 the hold must be under 30 frames; longer presses are ignored.
		if(m_FrameCnt < Application.targetFrameRate/2)
		{
			ButtonSelect();
		}
		m_FrameCnt = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_KeyStopFlg == true)	return;

		mousePos = Input.mousePosition;
		// z sets the distance from the camera used when converting the screen point to world
		// space.
		mousePos.z = 10;

		// Any exception during the lookup is swallowed and that frame is skipped.
		try
		{
			
			worldMousePos = Camera.main.ScreenToWorldPoint(mousePos);

			Vector2 touchPos2d = worldMousePos;

			Collider2D col = Physics2D.OverlapPoint(touchPos2d);

			// Counts only when the collider found at the pointer is this card's own.
			if(col == GetComponent<Collider2D>())
			{
				if (Input.GetMouseButton(0) || Input.touchCount > 0)
				{
					m_FrameCnt++;
				}
			}
		}
		catch(System.Exception)
		{
		}
	}
}
