/*
 * Builds the dungeon selection list of buttons. It creates one button per dungeon that the
 * player's progress has unlocked and fills each button's paired _before/_back text children from
 * dungeon and clear data. A rebuild takes two frames: Update first destroys the old buttons and
 * returns, then on the next frame, with the flag still set, it calls DungeonInit and clears the
 * flag. arrButon holds the live buttons between rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuDungeon : MonoBehaviour {
	public const int C_WORK_HEIGHT = 512;
	public GameObject 	objMessage;
	public GameObject 	objButton;
	public GameObject	m_objPage;

	/// <summary>
	/// Setting this requests a rebuild; it stays true through the destroy frame and is cleared only
	/// after DungeonInit has run.
	/// </summary>
	public bool m_CreateButtonFlg;
	public ArrayList arrButon;

	void Start(){
	}

	void Update(){
		GameMain.ScrollDisp (false);
		if(m_CreateButtonFlg == true)
		{
			if(arrButon != null)
			{
				//まずは全部消す
				for (int i = 0; i < arrButon.Count; i++) {
					Destroy((GameObject)arrButon[i]);
				}
				// Nulling the list makes the next frame take the build path instead of destroying
				// again.
				arrButon = null;
				return;
			}
			DungeonInit() ;
			m_CreateButtonFlg = false;
		}
	}

	public void DungeonInit()
	{
		ArrayList arrOrder = new ArrayList ();
		TextEdit text = new TextEdit ();

		ArrayList arrValidList = new ArrayList ();
		for(int i = 0; i < GameMain.m_DungeonMaster.Count;i++)
		{
			//表示できる段階になっているかどうか
			if(GameMain.m_PlayerData.m_Progress >= ((DungeonData)GameMain.m_DungeonMaster[i]).m_Progress)
			{
				arrValidList.Add(GameMain.m_DungeonMaster[i]);
			}
		}

		GameObject objPanel = GameObject.Find("DungeonPanel_000");
		RectTransform rtTransform = objPanel.GetComponent<RectTransform>();
		// Panel height is 88 per listed dungeon, so 5 dungeons give a height of 440 while the
		// width is kept.
		rtTransform.sizeDelta = new Vector2(rtTransform.sizeDelta.x,  arrValidList.Count * 88f);

		arrButon = new ArrayList();
		for (int i = 0; i < arrValidList.Count; i++) {
			string name = "DungeonMenuButton_" + i.ToString("000");
			GameObject buttonobj = (GameObject) Instantiate(objButton);
			buttonobj.name = name;

			arrOrder.Add(buttonobj);

			arrButon.Add(buttonobj);

			DungeonData dungeon_data = (DungeonData)arrValidList[i];

			text.SetGuiText(name + "/DungeonName_before",dungeon_data.m_strDungeonName);
			text.SetGuiText(name + "/DungeonName_back",dungeon_data.m_strDungeonName);

			text.SetGuiText(name + "/DifValue_before",dungeon_data.m_strDifficult);
			text.SetGuiText(name + "/DifValue_back",dungeon_data.m_strDifficult);

			text.SetGuiText(name + "/FloorValue_before",dungeon_data.m_strFloor);
			text.SetGuiText(name + "/FloorValue_back",dungeon_data.m_strFloor);

			ClearData clear_data = ClearData.GetFromMaster(dungeon_data.m_nDungeonId);
			text.SetGuiText(name+ "/ClearLank_before",ClearData.GetClearString_Mini(clear_data.nClearLank));
			text.SetGuiText(name+ "/ClearLank_back",ClearData.GetClearString_Mini(clear_data.nClearLank));
			Color colClear = ClearData.GetClearColor(clear_data.nClearLank);
			// Only the _before label gets the rank colour; the _back label keeps its own.
			text.SetGuiColor(name + "/ClearLank_before", colClear.r, colClear.g, colClear.b, 1.0f);

			//空欄
			if(clear_data.nClearLank < 0)
			{
				text.SetGuiText(name+ "/ClearGold_before","");
				text.SetGuiText(name+ "/ClearGold_back","");
			}
			else
			{
				text.SetGuiText(name+ "/ClearGold_before",clear_data.nClearGold.ToString());
				text.SetGuiText(name+ "/ClearGold_back",clear_data.nClearGold.ToString());
			}
			
			// A limit of 0 keeps the prefab's sprite, a limit of 8 gets one sprite, and any other
			// nonzero limit gets another.
			if(dungeon_data.m_nLimit != 0)
			{
				if(dungeon_data.m_nLimit == 8)
				{
					buttonobj.GetComponent<Image>().sprite = Resources.Load<Sprite>("image/System/btn056_01");
				}
				else
				{
					buttonobj.GetComponent<Image>().sprite = (Resources.Load<Sprite>("image/System/btn056_04"));
				}
			}

			DungeonButton clsButton = buttonobj.GetComponent<DungeonButton>();
			clsButton.nButtonId = dungeon_data.m_nDungeonId;
		}


		//順番の入れ替え
		for (int i = 0; i < arrOrder.Count; i++) {
			GameObject objData = (GameObject)arrOrder[arrOrder.Count-1-i];
			objData.transform.SetParent (objPanel.transform, false);
		}
		GameObject scroll = GameObject.Find ("DungeonCanvas/Scrollbar");
		// The scrollbar is set back to 0 after each rebuild.
		scroll.GetComponent<Scrollbar> ().value = 0;
	}

}
