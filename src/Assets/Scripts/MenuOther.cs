/*
 * Builds and runs the sub-pages of the "other" menu. Start puts four prefabs into page objects
 * taken from GameMain.m_MenuSubArray, wires the UI-option toggles and fills them from saved data.
 * Each frame, Update works only on the page chosen by GameMain.m_dispSubMode. It copies slider and
 * toggle values into GameMain.m_OptionData and calls SaveClass.OptionSave once if anything changed
 * that frame. The sound, speed and enemy-level controls are found later, the first time the option
 * page is active.
 */
using UnityEngine;

public class MenuOther : MonoBehaviour
{
    public static GameObject m_objMessage;                 //メッセージ表示用オブジェクト

    /// <summary>
    /// Sub-page indices into m_objPage and m_bScrollDisp. C_SUB_NUM is the highest index, so arrays
    /// sized C_SUB_NUM + 1 hold all five pages.
    /// </summary>
    public const int C_SUB_NUM = 4;
    public const int C_SUB_PAGE_BAS = 0;
    public const int C_SUB_PAGE_OPT = 1;
    public const int C_SUB_PAGE_UOP = 2;
    public const int C_SUB_PAGE_CDT = 3;
    public const int C_SUB_PAGE_APC = 4;

    public GameObject m_objButton;              //ボタンオブジェクト
    public GameObject[] m_objPage;              //ページオブジェクト
    public int m_nSubNo;       //サブ番号
    public UnityEngine.UI.Slider m_BGMScroll;
    public UnityEngine.UI.Slider m_SEScroll;
    public UnityEngine.UI.Slider m_EnemyLevelScroll;
    public UnityEngine.UI.Text m_BGMText;
    public UnityEngine.UI.Text m_SEText;
    public UnityEngine.UI.Text m_EnemyLevelText;
    public GameObject[] m_ItemButton;
    public GameObject[] m_SpeedButton;
    public GameObject[] m_SpeedDefault;

    public UnityEngine.UI.Toggle[] m_DispCheckBox;
    public GameObject m_CardLabel;

    /// <summary>
    /// One flag per sub-page, passed to GameMain.ScrollDisp. It is indexed by
    /// GameMain.m_dispSubMode, so that value must stay within 0 to C_SUB_NUM.
    /// </summary>
    bool[] m_bScrollDisp;
    // Use this for initialization
    void Start()
    {
        m_bScrollDisp = new bool[C_SUB_NUM + 1];
        m_bScrollDisp[C_SUB_PAGE_BAS] = true;
        m_bScrollDisp[C_SUB_PAGE_OPT] = false;
        m_bScrollDisp[C_SUB_PAGE_UOP] = false;
        m_bScrollDisp[C_SUB_PAGE_CDT] = true;
        m_bScrollDisp[C_SUB_PAGE_APC] = false;
        // Applied here so the first frame already has the right scroll state. Update repeats the
        // call so that switching sub-pages takes effect.
        GameMain.ScrollDisp(m_bScrollDisp[GameMain.m_dispSubMode]);
        // The order of pages in the shared menu list must match the C_SUB_PAGE_* indices used
        // below.
        m_objPage = (GameObject[])GameMain.m_MenuSubArray[(int)GameMain.MENU_LIST.MENU_OTHER].ToArray(typeof(GameObject));
        GameObject obj = Instantiate(Resources.Load("Prefab/OtherOption")) as GameObject;
        obj.name = "OtherOption";
        obj.transform.SetParent(m_objPage[C_SUB_PAGE_OPT].transform, false);

        obj = Instantiate(Resources.Load("Prefab/OtherUIOption")) as GameObject;
        obj.name = "OtherUIOption";
        obj.transform.SetParent(m_objPage[C_SUB_PAGE_UOP].transform, false);

        // Slots are indexed by the OptionData.C_OPT_* constants. Slot 0 stays empty and slot 7
        // holds the move-stop toggle. Here obj is the UI-option prefab instance created just
        // above.
        m_DispCheckBox = new UnityEngine.UI.Toggle[8];
        m_DispCheckBox[0] = null;
        m_DispCheckBox[OptionData.C_OPT_MESSAGE] = obj.transform.Find("Panel/UISettingPanel/Message/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        m_DispCheckBox[OptionData.C_OPT_SKILL] = obj.transform.Find("Panel/UISettingPanel/Skill/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        m_DispCheckBox[OptionData.C_OPT_MAP] = obj.transform.Find("Panel/UISettingPanel/Map/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        m_DispCheckBox[OptionData.C_OPT_FOOT] = obj.transform.Find("Panel/UISettingPanel/Foot/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        m_DispCheckBox[OptionData.C_OPT_FRIEND] = obj.transform.Find("Panel/UISettingPanel/Friend/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        m_DispCheckBox[OptionData.C_OPT_CARD] = obj.transform.Find("Panel/UISettingPanel/Card/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        // This toggle is stored inverted: checked means m_UIStop is false.
        m_DispCheckBox[7] = obj.transform.Find("Panel/UISettingPanel/MoveStopText/Toggle").gameObject.GetComponent<UnityEngine.UI.Toggle>();
        // Fills the toggles from saved data before the first Update compares them, so opening the
        // menu does not look like a change and cause a save.
        SetOptionToCheck();

        obj = Instantiate(Resources.Load("Prefab/OtherCredit")) as GameObject;
        obj.transform.SetParent(m_objPage[C_SUB_PAGE_CDT].transform, false);

        obj = Instantiate(Resources.Load("Prefab/OtherApach")) as GameObject;
        obj.transform.SetParent(m_objPage[C_SUB_PAGE_APC].transform, false);

        // The option and credit pages start hidden. Update does nothing while the current page is
        // inactive.
        m_objPage[C_SUB_PAGE_OPT].SetActive(false);
        m_objPage[C_SUB_PAGE_CDT].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        bool saveFlag = false;
        GameMain.ScrollDisp(m_bScrollDisp[GameMain.m_dispSubMode]);
        if (m_objPage[GameMain.m_dispSubMode].activeSelf == false)
        {
            //自身が表示されていない場合は、処理は行わない
            return;
        }
        if (GameMain.m_dispSubMode == C_SUB_PAGE_OPT)
        {
            //オプションの場合
            if (m_BGMScroll == null)
            {
                // GameObject.Find only returns active objects, so these lookups wait until the
                // option page is shown. The null check on m_BGMScroll makes them run once.
                m_BGMScroll = GameObject.Find("SoundPanel/BGM/Slider").GetComponent<UnityEngine.UI.Slider>();
                m_SEScroll = GameObject.Find("SoundPanel/SE/Slider").GetComponent<UnityEngine.UI.Slider>();
                m_BGMText = GameObject.Find("SoundPanel/BGM/Value").GetComponent<UnityEngine.UI.Text>();
                m_SEText = GameObject.Find("SoundPanel/SE/Value").GetComponent<UnityEngine.UI.Text>();
                m_BGMScroll.value = GameMain.m_OptionData.m_BGM_Volume;
                m_SEScroll.value = GameMain.m_OptionData.m_SE_Volume;
                // "0%" multiplies by 100, so a volume of 0.75 shows as "75%".
                m_BGMText.text = m_BGMScroll.value.ToString("0%");
                m_SEText.text = m_SEScroll.value.ToString("0%");

                m_ItemButton = new GameObject[3];
                m_ItemButton[0] = GameObject.Find("GetButton");
                m_ItemButton[1] = GameObject.Find("FootButton");
                m_ItemButton[2] = GameObject.Find("NonButton");
                // Disables the button whose m_nSubInf equals the stored setting, which marks the
                // current choice. The loop stops at the first match and leaves every button
                // enabled if none matches.
                for (int i = 0; i < m_ItemButton.Length; i++)
                {
                    if (m_ItemButton[i].GetComponent<ExtraButton>().m_nSubInf == GameMain.m_OptionData.m_ItemOnMotion)
                    {
                        m_ItemButton[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
                        break;
                    }
                }

                m_SpeedDefault = new GameObject[2];
                m_SpeedDefault[0] = GameObject.Find("DefaultOn");
                m_SpeedDefault[1] = GameObject.Find("DefaultOFF");
                for (int i = 0; i < m_SpeedDefault.Length; i++)
                {
                    if (m_SpeedDefault[i].GetComponent<ExtraButton>().m_nSubInf == GameMain.m_OptionData.m_HighSpeedDefault)
                    {
                        m_SpeedDefault[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
                        break;
                    }
                }

                // The speed buttons follow the same rule, matched against m_HighSpeedFrame.
                m_SpeedButton = new GameObject[3];
                m_SpeedButton[0] = GameObject.Find("SpeedLowButton");
                m_SpeedButton[1] = GameObject.Find("SpeedNormalButton");
                m_SpeedButton[2] = GameObject.Find("SpeedHighButton");
                for (int i = 0; i < m_SpeedButton.Length; i++)
                {
                    if (m_SpeedButton[i].GetComponent<ExtraButton>().m_nSubInf == GameMain.m_OptionData.m_HighSpeedFrame)
                    {
                        m_SpeedButton[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
                        break;
                    }
                }

                m_EnemyLevelScroll = GameObject.Find("OptEnemyLevel/Slider").GetComponent<UnityEngine.UI.Slider>();
                m_EnemyLevelScroll.value = GameMain.m_OptionData.m_EnemyLevel;
                m_EnemyLevelText = GameObject.Find("OptEnemyLevel/LevelValue").GetComponent<UnityEngine.UI.Text>();
                // "+0" always prints a sign: 3 shows as "+3", 0 as "+0" and -2 as "-2".
                m_EnemyLevelText.text = GameMain.m_OptionData.m_EnemyLevel.ToString("+0");
            }

            // Each slider is compared with the stored value every frame. A difference is written
            // back and sets saveFlag, so all changes are saved once at the end of the frame.
            if (GameMain.m_OptionData.m_BGM_Volume != m_BGMScroll.value)
            {
                GameMain.m_OptionData.m_BGM_Volume = m_BGMScroll.value;
                m_BGMText.text = m_BGMScroll.value.ToString("0%");
                saveFlag = true;
            }
            if (GameMain.m_OptionData.m_SE_Volume != m_SEScroll.value)
            {
                GameMain.m_OptionData.m_SE_Volume = m_SEScroll.value;
                m_SEText.text = m_SEScroll.value.ToString("0%");
                saveFlag = true;
            }
            if (GameMain.m_OptionData.m_EnemyLevel != m_EnemyLevelScroll.value)
            {
                // The slider value is cut to an int before it is stored, while the label shows the
                // slider value itself.
                GameMain.m_OptionData.m_EnemyLevel = (int)m_EnemyLevelScroll.value;
                m_EnemyLevelText.text = m_EnemyLevelScroll.value.ToString("+0");
                saveFlag = true;
            }
        }
        if (GameMain.m_dispSubMode == C_SUB_PAGE_UOP)
        {
            // Starts at 1 because slot 0 holds no toggle. m_UIOptionArray must be no longer than
            // the eight toggle slots, or m_DispCheckBox[i] goes out of range.
            for (int i = 1; i < GameMain.m_OptionData.m_UIOptionArray.Length; i++)
            {
                if (GameMain.m_OptionData.m_UIOptionArray[i].m_DispFlag != m_DispCheckBox[i].isOn)
                {
                    GameMain.m_OptionData.m_UIOptionArray[i].m_DispFlag = m_DispCheckBox[i].isOn;
                    saveFlag = true;
                }
            }
            // Equality means the stored value no longer matches the inverted toggle. For example,
            // toggle on with m_UIStop true sets m_UIStop to false.
            if (GameMain.m_OptionData.m_UIStop == m_DispCheckBox[7].isOn)
            {
                GameMain.m_OptionData.m_UIStop = !m_DispCheckBox[7].isOn;
                saveFlag = true;
            }
            // The card row is found on the first frame this page runs. It is only shown or hidden
            // from the next frame on.
            if (m_CardLabel == null)
            {
                m_CardLabel = GameObject.Find("UISettingPanel/Card");
            }
            else
            {
                // The card row is visible only while the job entry at C_BTN_JOB_DUEL has selection
                // status C_JOB_STATUS_OKSELECT.
                if (((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg != Job.C_JOB_STATUS_OKSELECT)
                    m_CardLabel.SetActive(false);
                else
                    m_CardLabel.SetActive(true);
            }

        }

        if (saveFlag)
        {
            // In game mode 2, SetScale runs on the updated option data before it is written out.
            if (GameMain.m_gameMode == 2)
            {
                GameMain.m_OptionData.SetScale();
            }
            SaveClass.OptionSave();
        }
    }

    /// <summary>
    /// Copies the saved UI flags into the toggles, the reverse of Update's toggle loop, and inverts
    /// m_UIStop for slot 7.
    /// </summary>
    public void SetOptionToCheck()
    {
        for (int i = 1; i < GameMain.m_OptionData.m_UIOptionArray.Length; i++)
        {
            m_DispCheckBox[i].isOn = GameMain.m_OptionData.m_UIOptionArray[i].m_DispFlag;
        }
        m_DispCheckBox[7].isOn = !GameMain.m_OptionData.m_UIStop;
    }
}
