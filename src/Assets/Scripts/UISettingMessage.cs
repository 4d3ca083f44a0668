/*
 * Edits one UI option's width, height, back alpha and front alpha with four sliders. Start loads
 * the target's values, Update shows each one as a percentage, and Execute writes them back, saves
 * and rescales before closing. InitUI restores defaults through GameMain.m_OptionData.Init and
 * saves at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingMessage : MonoBehaviour 
{
    public Slider m_Width;
    public Slider m_Height;
    public Slider m_Back;
    public Slider m_Front;

    public Text m_Width_Text;
    public Text m_Height_Text;
    public Text m_Back_Text;
    public Text m_Front_Text;

    public OptionData.UIOption m_Target;

	// Use this for initialization
	void Start ()
    {
        GameObject.Find("AlertName").GetComponent<Text>().text = m_Target.m_Name + "調整";

        m_Width.value = m_Target.m_Width;
        m_Height.value = m_Target.m_Height;
        m_Back.value = m_Target.m_BackAlpha;
        m_Front.value = m_Target.m_FrontAlpha;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The "0%" format multiplies by 100 and rounds, so 0.75 shows as "75%".
        m_Width_Text.text = m_Width.value.ToString("0%"); ;
        m_Height_Text.text = m_Height.value.ToString("0%"); ;
        m_Back_Text.text = m_Back.value.ToString("0%"); ;
        m_Front_Text.text = m_Front.value.ToString("0%"); ;
	}

    public void Execute()
    {
        m_Target.m_Width = m_Width.value;
        m_Target.m_Height = m_Height.value;
        m_Target.m_BackAlpha = m_Back.value;
        m_Target.m_FrontAlpha = m_Front.value;

        SaveClass.OptionSave();
        // Scaling is applied only while a game display exists; ReturnBase sets it to null when
        // leaving the dungeon.
        if (GameMain.m_GameDispObject != null)
        {
            GameMain.m_OptionData.SetScale();
        }

        Close();
    }

    public void InitUI()
    {
        // m_Target is replaced by whatever Init returns for the same index; unlike Execute,
        // SetScale runs here without the display check.
        m_Target = GameMain.m_OptionData.Init(m_Target.m_Index);

        m_Width.value = m_Target.m_Width;
        m_Height.value = m_Target.m_Height;
        m_Back.value = m_Target.m_BackAlpha;
        m_Front.value = m_Target.m_FrontAlpha;

        SaveClass.OptionSave();
        GameMain.m_OptionData.SetScale();
    }

    public void Close()
    {
        Destroy(gameObject);
        // The shared message layer stays active while an item selection message is still open;
        // input is unlocked in either case.
        if (GameMain.m_ItemSelectMessage == null)
        {
            GameMain.m_MessageObject.SetActive(false);
        }
        GameButton.m_KeyStopFlg = false;
    }
}
