/*
 * Drives the title screen: Start loads the options, sets the BGM volume and plays the audio. Each
 * Update pulses the alpha of the "Before" text and loads the "loading" scene on a press over this
 * object's collider.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class Title : MonoBehaviour {

	public static int m_nAlphaDir;
	
	// Use this for initialization
	void Start () {
		TextEdit edittext = new TextEdit();
		m_nAlphaDir = -1;
		Screen.fullScreen = false;
		edittext.SetGuiColor("Before",null,null,null,0.9f);
		Application.targetFrameRate = 30;


		GameMain.m_OptionData = (OptionData)SaveClass.OptionLoad();
		
		try
		{
			GameObject.Find ("Audio Source").GetComponent<AudioSource>().volume = 
				GameMain.m_OptionData.m_BGM_Volume;
		} catch(Exception)
		{
			// Any exception while reading the saved volume, such as missing option data, falls
			// back to half volume.
			GameObject.Find ("Audio Source").GetComponent<AudioSource>().volume = 0.5f;
		}

		GameObject.Find ("Audio Source").GetComponent<AudioSource>().Play();
	

	}
	
	// Update is called once per frame
	void Update () {
	
		TextEdit edittext = new TextEdit();
		
		//MouseのClickの座標を割り出す
		Vector3 vecMouse = Input.mousePosition;
		// Places the point 10 units in front of the camera before converting it to world space.
		vecMouse.z = 10f;
		Vector3 vecWorld = Camera.main.ScreenToWorldPoint(vecMouse);
		Vector2 vecTouch = (Vector2)vecWorld;
		
		Collider2D colHit = Physics2D.OverlapPoint(vecTouch);
		
		//Obエリアはワールド座標から取得
		if(colHit == gameObject.GetComponent<Collider2D>()){
			if ((Input.GetMouseButton((int)Global.CST_MOUSEBTN.L) || Input.touchCount > 0)) {
				//ページ遷移
				Application.LoadLevel("loading");
			}
		}
		
		Color colText = edittext.AddGuiColor ("Before",null,null,null, 0.02f * m_nAlphaDir);
		
		// Alpha moves 0.02 per frame and reverses once it drops below 0.3 or rises above 1.0; from
		// 0.9 going down this takes 31 frames, about one second at 30 fps.
		if(colText.a < 0.3f || colText.a > 1.0f) m_nAlphaDir = m_nAlphaDir * (-1);	
		
	}
}
