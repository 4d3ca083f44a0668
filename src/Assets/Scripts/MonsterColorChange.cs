/*
 * Tint editor for a friend unit's image. Start loads the stored color into the preview and the RGB
 * sliders. Update recolors the preview from the sliders every frame. The YES button writes the
 * colors back and saves; the No button only closes the panel.
 */
using UnityEngine;

public class MonsterColorChange : MonoBehaviour {
    public FriendData m_FriendData;
    public UnityEngine.UI.Image m_Image;
    public UnityEngine.UI.Slider m_RSlider;
    public UnityEngine.UI.Slider m_GSlider;
    public UnityEngine.UI.Slider m_BSlider;
    public UnityEngine.UI.Text m_RText;
    public UnityEngine.UI.Text m_GText;
    public UnityEngine.UI.Text m_BText;

	// Use this for initialization
	void Start () {
        m_Image.sprite = m_FriendData.m_FriendUnit.m_sprImage[1];
        // Alpha is never edited here. It is taken from the stored data for every preview and left
        // unchanged on confirm.
        m_Image.color = new Color(m_FriendData.m_ColorR, m_FriendData.m_ColorG, m_FriendData.m_ColorB, m_FriendData.m_ColorA);
        m_RSlider.value = m_FriendData.m_ColorR;
        m_GSlider.value = m_FriendData.m_ColorG;
        m_BSlider.value = m_FriendData.m_ColorB;
        m_RText.text = m_FriendData.m_ColorR.ToString("0%");
        m_GText.text = m_FriendData.m_ColorG.ToString("0%");
        m_BText.text = m_FriendData.m_ColorB.ToString("0%");
    }
	
	// Update is called once per frame
	void Update () {
        // "0%" shows a slider value of 0.5 as "50%".
        m_RText.text = m_RSlider.value.ToString("0%");
        m_GText.text = m_GSlider.value.ToString("0%");
        m_BText.text = m_BSlider.value.ToString("0%");
        m_Image.color = new Color(m_RSlider.value, m_GSlider.value, m_BSlider.value, m_FriendData.m_ColorA);
	}

    public void ChangeButton_YES()
    {
        m_FriendData.m_ColorR = m_RSlider.value;
        m_FriendData.m_ColorG = m_GSlider.value;
        m_FriendData.m_ColorB = m_BSlider.value;
        // Destroy takes effect at the end of the frame, so DataSave below still runs and saves the
        // colors just copied into m_FriendData.
        Destroy(gameObject);
        SaveClass.DataSave();
    }

    public void ChangeButton_No()
    {
        // Closing this way leaves m_FriendData unchanged; only the preview colors are dropped.
        Destroy(gameObject);
    }
}
