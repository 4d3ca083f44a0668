using UnityEngine;
using UnityEngine.UI;

using System;

public class Title : MonoBehaviour {

	public static int addFlg;
	
	// Use this for initialization
	void Start () {
		TextEdit edittext = new TextEdit();
		addFlg = -1;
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
			GameObject.Find ("Audio Source").GetComponent<AudioSource>().volume = 0.5f;
		}

		GameObject.Find ("Audio Source").GetComponent<AudioSource>().Play();
	

	}
	
	// Update is called once per frame
	void Update () {
	
		TextEdit edittext = new TextEdit();
		
		//MouseのClickの座標を割り出す
		Vector3 tmp = Input.mousePosition;
		tmp.z = 10f;
		Vector3 pos = Camera.main.ScreenToWorldPoint(tmp);
		Vector2 p = (Vector2)pos;
		
		Collider2D col = Physics2D.OverlapPoint(p);
		
		//Obエリアはワールド座標から取得
		if((Collider2D)col == gameObject.GetComponent<Collider2D>()){
			if ((Input.GetMouseButton(0) || Input.touchCount > 0)) {
				//ページ遷移
				Application.LoadLevel("loading");
			}
		}
		
		Color tmpColor = edittext.AddGuiColor ("Before",null,null,null, 0.02f * addFlg);
		
		if(tmpColor.a < 0.3f || tmpColor.a > 1.0f) addFlg = addFlg * (-1);	
		
	}
}
