using UnityEngine;

public class LevelDownPanel : MonoBehaviour {

	private int m_AnimeCount = 0;
	RectTransform rct;
		
	// Use this for initialization
	void Start ()
	{
		m_AnimeCount = 10;
		rct = this.gameObject.transform.Find ("LevelMask").GetComponent<RectTransform>();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_AnimeCount = m_AnimeCount-1;
		if(m_AnimeCount < 0 )
		{
			Destroy (this.gameObject);
		}
		
		// Runs on the destroy frame too, so the mask narrows by 220 over 11 frames.
		rct.sizeDelta = new Vector2(rct.sizeDelta.x-20  , rct.sizeDelta.y );
		
	}
	
}
