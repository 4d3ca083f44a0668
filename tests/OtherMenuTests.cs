/*
 * Exercises the town's collection book and option pages with scripted clicks, slides and toggles,
 * then reads the shown texts, GameMain.m_OptionData and the audio sources. Page opens any menu
 * page from its bottom tab. Most tests restart and tap the title, so their assertions show that
 * the values were saved to disk and loaded back. Other tests cover the UI layout settings, storing
 * the control panel's position, and deleting option.dat, which sends the game back through its
 * loading scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherMenuTests
{
	/// <summary>Opens a town menu's page through its under tab and its menu button.</summary>
	static void Page(string menu, int tab, int button)
	{
		// The paths are built from the menu name. For example, Page("Collection", 3, 0) clicks
		// UnderButton_3 and then
		// MenuBase/CollectionCanvas/CollectionPanel_000/CollectionMenuButton_000. button must be a
		// single digit to fit after the _00 prefix.
		Play.Do("click UnderPanel/UnderButton_" + tab + " UnderButton.ButtonSelect", "frames 2",
			"click MenuBase/" + menu + "Canvas/" + menu + "Panel_000/" + menu + "MenuButton_00" + button + " PublicMenuButton.ButtonSelect", "frames 3");
	}

	static bool Interactable(string path)
	{
		// The tests use this to tell which option is chosen: after a choice, that choice's button
		// is the one that is not interactable.
		return GameObject.Find(path).GetComponent<Button>().interactable;
	}

	[Fact]
	public void CollectionPagesListEveryEntryAndShowTheDetailsOfTheKnownOnes()
	{
		Play.ToTown();
		PlayerData pd = GameMain.m_PlayerData;
		// One entry is recorded in each book before saving. After the reload, item 2, monster 3,
		// legend 1, drug 1 and cooking entry [0][1] are known, and the rest are not.
		ItemData.ItemCollectionUpdate(ItemData.GetFromMaster(2));
		pd.m_MonsterRecord.Add(3);
		LegendData.SetCollection(LegendData.C_TYPE_DUNGEON, 1);
		pd.m_DrugCollection[1] = true;
		pd.m_CookingCollection[0][1] = true;
		SaveClass.DataSave();
		Play.Restart();
		Play.Do("tap Title", "frames 10");

		Page("Collection", 3, 0);
		string items = Play.Do("show ICPanel/Panel");
		// Each shown line ends in a newline, so splitting yields one more piece than there are
		// buttons. The list holds one button per master entry, whether it is known or not.
		Assert.Equal(GameMain.m_ItemMaster.Count, items.Split('\n').Length - 1);
		// Unknown entries show ？？？ in place of the name, while known ones show the item's name and
		// open its detail.
		Assert.Contains("ICButton_000/ICName: ？？？", items);
		Assert.Contains("ICButton_001/ICName: " + ItemData.GetFromMaster(2).GetName(), items);
		Assert.Contains("InfICName: " + ItemData.GetFromMaster(2).GetName(), Play.Do("click ICButton_001 ExtraButton.ICButtonSelect", "show InfICName"));

		Page("Collection", 3, 1);
		string monsters = Play.Do("show MCPanel/Panel");
		Assert.Equal(GameMain.m_EnemyMaster.Count, monsters.Split('\n').Length - 1);
		Assert.Contains("MCButton_003/MCName: ファイアスライム", monsters);
		Assert.Contains("InfMCName: ファイアスライム", Play.Do("click MCButton_003 ExtraButton.MCButtonSelect", "show InfMCName"));

		Page("Collection", 3, 2);
		Assert.Contains("IDrugButton_000/IDName: ？？？", Play.Do("show DrugPanel/Panel"));
		string drug = Play.Do("click IDrugButton_001 ExtraButton.DrugButtonSelect", "show InfDrugName", "show InfResultValue");
		Assert.Contains("InfDrugName: " + ItemData.GetFromMaster(3).GetName(), drug);
		Assert.Contains("InfResultValue: " + ItemData.GetFromMaster(21).m_strRealName, drug);

		Page("Collection", 3, 3);
		// Cooking entry 0 opens although only [0][1] was recorded: result A stays ？？？, and result
		// B shows the real name of item 34.
		string cook = Play.Do("click ICookButton_000 ExtraButton.CoocButtonSelect", "show InfCookName", "show InfResultValue_A", "show InfResultValue_B");
		Assert.Contains("InfCookName: " + ItemData.GetFromMaster(30).GetName(), cook);
		Assert.Contains("InfResultValue_A: ？？？", cook);
		Assert.Contains("InfResultValue_B: " + ItemData.GetFromMaster(34).m_strRealName, cook);

		Page("Collection", 3, 4);
		string legends = Play.Do("show LCPanel/Panel");
		Assert.Equal(GameMain.m_LegendMaster.Count, legends.Split('\n').Length - 1);
		Assert.Contains("LCButton_0001/LCName: 緑の森踏破", legends);
		// In the expected text, \\n is a backslash followed by n, not a line break.
		Assert.Contains("InfLCComment: 緑の森を踏破した。\\nさらなる冒険が待っている", Play.Do("click LCButton_0001 ExtraButton.LCButtonSelect", "show InfLCComment"));
	}

	[Fact]
	public void AnEntryRecordedWhileTheBookIsOpenAppearsAndUnknownOnesShowNothing()
	{
		Play.ToTown();
		Page("Collection", 3, 0);
		// With nothing recorded, the detail name is empty, so the shown line ends right after the
		// colon.
		Assert.Contains("InfICName: \n", Play.Do("click ICButton_000 ExtraButton.ICButtonSelect", "show InfICName"));
		// Recording the same item twice keeps a single record, and the page that is already open
		// shows it after one frame without being reopened.
		ItemData.ItemCollectionUpdate(ItemData.GetFromMaster(1));
		ItemData.ItemCollectionUpdate(ItemData.GetFromMaster(1));
		Assert.Single(GameMain.m_PlayerData.m_ItemRecord);
		Assert.Contains("ICButton_000/ICName: " + ItemData.GetFromMaster(1).GetName(), Play.Do("frames 1", "show ICPanel/Panel"));

		Page("Collection", 3, 4);
		// An unknown legend hides its name but still shows its condition in the comment text.
		string legend = Play.Do("click LCButton_0002 ExtraButton.LCButtonSelect", "show InfLCName", "show InfLCComment");
		Assert.Contains("InfLCName: ？？？", legend);
		Assert.Contains("InfLCComment: 古びた坑道を最後まで踏破する", legend);
	}

	[Fact]
	public void OptionsAreAppliedSavedAndBackAfterARestart()
	{
		Play.ToTown();
		Page("Other", 4, 0);
		// Slider positions show as percentages (0.8 → 80%, 0.25 → 25%) and set the BGM and SE
		// source volumes directly; the enemy slider at 1 shows as +1.
		string shown = Play.Do("slide SoundPanel/BGM/Slider 0.8", "slide SoundPanel/SE/Slider 0.25", "slide OptEnemyLevel/Slider 1",
			"click SpeedLowButton ExtraButton.ChangeMoveSpeed", "click FootButton ExtraButton.ChangeItemOnMotion",
			"click DefaultOn ExtraButton.ChangeSpeedDefault", "frames 1", "show OtherOption");
		Assert.Contains("SoundPanel/BGM/Value: 80%", shown);
		Assert.Contains("SoundPanel/SE/Value: 25%", shown);
		Assert.Contains("OptEnemyLevel/LevelValue: +1", shown);
		Assert.Equal(0.8f, GameMain.m_BgmSource.volume);
		Assert.Equal(0.25f, GameMain.m_SeSource.volume);
		// Choosing the low speed sets the high-speed move frame count to 5, and the chosen button
		// becomes disabled while the normal one is enabled.
		Assert.Equal(5, UnitData.C_FRM_MOVE_HIGH);
		Assert.False(Interactable("SpeedLowButton"));
		Assert.True(Interactable("SpeedNormalButton"));

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		OptionData od = GameMain.m_OptionData;
		// The reload brings back every value changed above: both volumes, enemy level 1, frame
		// count 5, the foot item motion and the speed default at 0.
		Assert.Equal(new object[] { 0.8f, 0.25f, 1, 5, OptionData.C_ITEM_FOOT, 0 },
			new object[] { od.m_BGM_Volume, od.m_SE_Volume, od.m_EnemyLevel, od.m_HighSpeedFrame, od.m_ItemOnMotion, od.m_HighSpeedDefault });
		Assert.Equal(0.8f, GameMain.m_BgmSource.volume);
		Page("Other", 4, 0);
		Assert.Contains("SoundPanel/BGM/Value: 80%", Play.Do("show OtherOption"));
		// After the reload the disabled buttons still mark the saved choices.
		Assert.False(Interactable("FootButton"));
		Assert.False(Interactable("DefaultOn"));
		Assert.True(Interactable("GetButton"));
	}

	[Fact]
	public void UISettingsHidePanelsResizeThemAndResetToTheDefaults()
	{
		Play.ToTown();
		Page("Other", 4, 1);
		// Turning the message toggle off is read back as the message option's m_DispFlag being
		// false. Turning MoveStopText off is read back as m_UIStop being true.
		Play.Do("toggle UISettingPanel/Message/Toggle off", "toggle UISettingPanel/MoveStopText/Toggle off", "frames 1");
		string dialog = Play.Do("click UISettingPanel/Message/SettingButton ExtraButton.UISettingOpen",
			"slide UISettingMessage/Width/Slider 0.8", "slide UISettingMessage/Back/Slider 0.9", "show MessageCanvas");
		Assert.Contains("UISettingMessage/AlertName: メッセージログ調整", dialog);
		Assert.Contains("UISettingMessage/Width/Value: 80%", dialog);
		Assert.Contains("UISettingMessage/Height/Value: 100%", dialog);
		// Execute keeps the slid width and back alpha, leaves the untouched height at 1, closes
		// the dialog, and hides the message object.
		Play.Do("click MessageCanvas/UISettingMessage UISettingMessage.Execute", "frames 1");
		Assert.False(GameMain.m_MessageObject.activeSelf);

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		OptionData od = GameMain.m_OptionData;
		Assert.False(od.m_UIOptionArray[OptionData.C_OPT_MESSAGE].m_DispFlag);
		Assert.True(od.m_UIStop);
		Assert.Equal(new[] { 0.8f, 1f, 0.9f }, new[] { od.m_UI_Message.m_Width, od.m_UI_Message.m_Height, od.m_UI_Message.m_BackAlpha });

		Page("Other", 4, 1);
		Assert.False(GameObject.Find("UISettingPanel/Message/Toggle").GetComponent<Toggle>().isOn);
		// InitUI resets the dialog to the defaults at once, both in the shown width and in
		// m_OptionData.
		Assert.Contains("Width/Value: 100%", Play.Do("click UISettingPanel/Message/SettingButton ExtraButton.UISettingOpen",
			"frames 1", "click MessageCanvas/UISettingMessage UISettingMessage.InitUI", "show MessageCanvas"));
		Assert.Equal(1f, GameMain.m_OptionData.m_UI_Message.m_Width);
		Play.Do("click MessageCanvas/UISettingMessage UISettingMessage.Close", "frames 1");

		// UIInitialize shows its alert and turns the message option, toggle and log panel back on,
		// and returns the control panel to (120, -75, 0).
		string alert = Play.Do("click OtherUIOption/Panel/InitButton ExtraButton.UIInitialize", "show MessageCanvas");
		Assert.Contains("AlertMessage/AlertName: UI設定初期化", alert);
		Assert.True(GameMain.m_OptionData.m_UIOptionArray[OptionData.C_OPT_MESSAGE].m_DispFlag);
		Assert.True(GameObject.Find("UISettingPanel/Message/Toggle").GetComponent<Toggle>().isOn);
		Assert.True(GameMain.m_MessageLogPanel.activeSelf);
		Assert.Equal(new Vector3(120f, -75f, 0f), GameMain.m_ControlPanel.transform.localPosition);
	}

	[Fact]
	public void PositionsAreStoredOnlyOnAFloorAndControlReturnPutsThePanelBack()
	{
		Play.ToTown();
		Page("Other", 4, 1);
		GameMain.m_ControlPanel.transform.localPosition = new Vector3(10f, 20f, 0f);
		// In town, the position button shows no alert, and the control's stored Y stays at -415.
		Assert.Equal("", Play.Do("click OtherUIOption/Panel/PosButton ExtraButton.UIPosSet", "show MessageCanvas"));
		Assert.Equal(-415f, GameMain.m_OptionData.m_UI_Control.m_PosY);

		Play.Do("click UnderPanel/UnderButton_0 UnderButton.ButtonSelect", "frames 2", "click DungeonMenuButton_000 DungeonButton.ButtonSelect",
			"click MessageCanvas/DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 5");
		GameMain.m_ControlPanel.transform.localPosition = new Vector3(10f, 20f, 0f);
		// On a floor, ControlReturn puts the moved panel back to (120, -75, 0).
		Play.Do("click ControlCanvas/ControlMaskPanel/ControlPanel/ReturnButton ExtraButton.ControlReturn");
		Assert.Equal(new Vector3(120f, -75f, 0f), GameMain.m_ControlPanel.transform.localPosition);
		GameMain.m_ControlPanel.transform.localPosition = new Vector3(10f, 20f, 0f);
		Play.Do("click GameCanvas/MenuBack ExtraButton.OpenMenu", "frames 2");
		Page("Other", 4, 1);
		// Storing from a floor's menu takes the moved panel's position. After the reload it reads
		// (10, -320): 340 below the local Y of 20, the same gap as between the default -75 and
		// -415.
		Assert.Contains("AlertMessage/AlertName: UI現在配置記憶", Play.Do("click OtherUIOption/Panel/PosButton ExtraButton.UIPosSet", "show MessageCanvas"));
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal(new Vector2(10f, -320f), GameMain.m_OptionData.m_UI_Control.GetPos());
	}

	[Fact]
	public void DeletingTheOptionsRunsTheLoadingAgainAndBringsTheDefaultsBack()
	{
		Play.ToTown();
		Page("Other", 4, 0);
		// Deleting the options moves to the loading scene with option.dat removed. Ten frames
		// later the gamemain scene is back, the file exists again, and the BGM volume is the
		// default 0.5, shown as 50%.
		Play.Do("slide SoundPanel/BGM/Slider 0.8", "click OtherOption/DeleteButton ExtraButton.OptionDlete");
		Assert.Equal("loading", Engine.LoadedScene);
		Assert.False(File.Exists(Path.Combine(Play.SaveDir, "option.dat")));
		Play.Do("frames 10");
		Assert.Equal("gamemain", Engine.LoadedScene);
		Assert.True(File.Exists(Path.Combine(Play.SaveDir, "option.dat")));
		Assert.Equal(0.5f, GameMain.m_OptionData.m_BGM_Volume);
		Page("Other", 4, 0);
		Assert.Contains("SoundPanel/BGM/Value: 50%", Play.Do("show OtherOption"));
	}
}
