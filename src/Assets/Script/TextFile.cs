/*
 * Loads a text asset from the application package through WWW and exposes its contents as a
 * TextReader once the download finishes.
 */
using UnityEngine;
using System.Collections;
using System.IO;				// テキストファイル読み込みに必要
using System.Text;				// 文字列結合に必要

public class TextFile : MonoBehaviour {

	public TextReader m_srRead;
	public string m_strPath;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OpenTextFile(string strFileName) {
		
		// Returns before loading ends; m_srRead stays unset until the coroutine gets past its
		// yield.
		StartCoroutine(LoadText(strFileName));
	
	}
	public IEnumerator LoadText(string textFileName) {
		// Builds a jar:file URL into the package's assets folder, the form used on Android.
		m_strPath = 
			"jar:file://" + Application.dataPath + "!/assets/" + textFileName;
		
		// WWWでm_srReadを作る
		WWW www = new WWW(m_strPath);
		yield return www;
		m_srRead = new StringReader(www.text);
		www.Dispose();
	
		yield return 0 ;
	
	}
	  

}
