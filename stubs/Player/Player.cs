// Stand-in for the Unity player, the host that runs the game: it loads a scene from its scene table,
// runs frames, and turns the user's commands into input (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>What each scene file would hold: its objects and their scripts.</summary>
	static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>
	{
		{ "title", () => { GameObject go = new GameObject("Title"); go.AddComponent<Title>(); go.AddComponent<BoxCollider2D>(); } },
		{ "loading", () => new GameObject("Loading").AddComponent<LodingDisp>() },
		{ "gamemain", () => { new GameObject("GameMain").AddComponent<GameMain>(); new GameObject("UnityAds").AddComponent<UnityAdsScript>(); ControlButtons(); Menus();
			// the job detail's skill rows, whose ExtraButton holds the row for JobSkillSet
			for (int i = 0; i < 5; i++) new GameObject("CRJobSkill_" + i).AddComponent<ExtraButton>().m_nButtonId = i; } },
	};

	/// <summary>The scripts on the root of each prefab that the code loads from Resources/Prefab.</summary>
	static readonly Dictionary<string, Type[]> s_Prefabs = new Dictionary<string, Type[]>
	{
		{ "MenuButton", new[] { typeof(PublicMenuButton) } },
		{ "DungeonMenuButton", new[] { typeof(DungeonButton) } },
		{ "DungeonMessage", new[] { typeof(DungeonMessage) } },
		{ "GameDispPanel", new[] { typeof(GameDisp) } },
		{ "ResultPanel", new[] { typeof(ResultDisp) } },
		{ "EquipeDetailMessage", new[] { typeof(EquipeDetail) } },
		{ "PetDetailMessage", new[] { typeof(PetDetail) } },
		{ "BreakMessage", new[] { typeof(BreakItem) } },
		{ "CreateDrugMessage", new[] { typeof(CreatDrug) } },
		{ "CreateFoodMessage", new[] { typeof(CreateFood) } },
		{ "CreateBookMessage", new[] { typeof(CreateBook) } },
		{ "AddTypeMessage", new[] { typeof(AddType) } },
		{ "ChangeItemMessage", new[] { typeof(ChangeItem) } },
		{ "SelectPetMessage", new[] { typeof(SelectPetMessage) } },
		{ "ImageButton", new[] { typeof(ExtraButton) } },
		{ "UISettingMessage", new[] { typeof(UISettingMessage) } },
		{ "StairsMessage", new[] { typeof(ExtraButton) } },
		{ "FriendDispCell", new[] { typeof(FriendDispCell) } },
		{ "MonsterColorChange", new[] { typeof(MonsterColorChange) } },
	};

	/// <summary>What some prefabs hold below their root that the scripts rely on: children and their inspector values.</summary>
	static readonly Dictionary<string, Action<Transform>> s_PrefabParts = new Dictionary<string, Action<Transform>>
	{
		{ "OtherOption", p =>
			{
				foreach (string s in new[] { "SoundPanel/BGM/Slider", "SoundPanel/BGM/Value", "SoundPanel/SE/Slider", "SoundPanel/SE/Value", "OptEnemyLevel/LevelValue" }) p.Find(s);
				p.Find("OptEnemyLevel/Slider").GetComponent<Slider>().wholeNumbers = true;
				string[] buttons = { "GetButton", "FootButton", "NonButton", "DefaultOn", "DefaultOFF", "SpeedLowButton", "SpeedNormalButton", "SpeedHighButton" };
				int[] subInf = { OptionData.C_ITEM_GET, OptionData.C_ITEM_FOOT, OptionData.C_ITEM_NON, 0, 1, 5, 4, 3 };
				for (int i = 0; i < buttons.Length; i++) p.Find(buttons[i]).GetComponent<ExtraButton>().m_nSubInf = subInf[i];
			} },
		{ "OtherUIOption", p =>
			{
				string[] panels = { "Control", "Message", "Skill", "Map", "Foot", "Friend", "Card" };
				for (int i = 0; i < panels.Length; i++) p.Find("Panel/UISettingPanel/" + panels[i] + "/SettingButton").GetComponent<ExtraButton>().m_nSubInf = i;
			} },
		{ "UISettingMessage", p =>
			{
				UISettingMessage ui = p.GetComponent<UISettingMessage>();
				p.Find("AlertName");
				ui.m_Width = p.Find("Width/Slider").GetComponent<Slider>();
				ui.m_Height = p.Find("Height/Slider").GetComponent<Slider>();
				ui.m_Width.minValue = ui.m_Height.minValue = 0.5f;
				ui.m_Width.maxValue = ui.m_Height.maxValue = 2f;
				ui.m_Back = p.Find("Back/Slider").GetComponent<Slider>();
				ui.m_Front = p.Find("Front/Slider").GetComponent<Slider>();
				ui.m_Width_Text = p.Find("Width/Value").GetComponent<Text>();
				ui.m_Height_Text = p.Find("Height/Value").GetComponent<Text>();
				ui.m_Back_Text = p.Find("Back/Value").GetComponent<Text>();
				ui.m_Front_Text = p.Find("Front/Value").GetComponent<Text>();
			} },
		{ "ItemBagInformation", p =>
			{
				// the bag page's buttons, which MenuItemDisp.Start finds while the information panel is shown
				foreach (string s in new[] { "UseButton", "EquipeButton", "UpgradeButton", "BankButton", "SelButton", "TrashButton", "ThrowButton", "DetailButton" }) p.Find(s);
				// the equipment rows: ExtraButton.BagItemRelease releases the slot in m_nButtonId (UnitData.C_EQP_RIGHT .. C_EQP_ACS2)
				string[] rows = { "ITRightValue", "ITLeftValue", "ITHedValue", "ITBodyValue", "ITFootValue", "ITAcs1Value", "ITAcs2Value" };
				for (int i = 0; i < rows.Length; i++) p.Find(rows[i]).GetComponent<ExtraButton>().m_nButtonId = i;
			} },
		{ "MonsterColorChange", p =>
			{
				MonsterColorChange m = p.GetComponent<MonsterColorChange>();
				m.m_Image = p.Find("Image").GetComponent<Image>();
				m.m_RSlider = p.Find("RSlider").GetComponent<Slider>();
				m.m_GSlider = p.Find("GSlider").GetComponent<Slider>();
				m.m_BSlider = p.Find("BSlider").GetComponent<Slider>();
				m.m_RText = p.Find("RSlider/Text").GetComponent<Text>();
				m.m_GText = p.Find("GSlider/Text").GetComponent<Text>();
				m.m_BText = p.Find("BSlider/Text").GetComponent<Text>();
			} },
	};

	/// <summary>Starts the game at the title scene.</summary>
	public static void Start()
	{
		Engine.SceneBuilder = name => s_Scenes[name]();
		Engine.PrefabScripts = s_Prefabs;
		foreach (KeyValuePair<string, Action<Transform>> kv in s_PrefabParts) kv.Value(((GameObject)Resources.Load("Prefab/" + kv.Key)).transform);
		// The tutorial screens' button (ExtraButton.tutoNext): the next screen (-1 ends); floor 1 shows 1-3, floor 2 4-7, floor 3 8.
		for (int i = 1; i <= 8; i++)
			((GameObject)Resources.Load("Tutorial/tuto" + i)).GetComponent<ExtraButton>().m_nButtonId = i == 3 || i == 7 || i == 8 ? -1 : i;
		Engine.LoadScene("title");
	}

	/// <summary>The dungeon's control panel in the gamemain scene: the move keys, attack, the skill slots, the card and pet panels.</summary>
	static void ControlButtons()
	{
		string[] keys = { "LU", "CU", "RU", "LC", "RC", "LD", "CD", "RD", "Attack" };
		for (int i = 0; i < keys.Length; i++)
			Key("ControlCanvas/ControlMaskPanel/ControlPanel/ButtonPanel/" + keys[i] + "Button", i < 8 ? GameButton.C_DIV_MOVE : GameButton.C_DIV_ATTACK, i);
		for (int i = 0; i < 8; i++)
			Key("ControlCanvas/ControlMaskPanel/DSkillPanel/DSkillButtonPanel/DungeonSkillButton_" + i, GameButton.C_DIV_SKILL, i);
		GameObject.Find("ControlCanvas/ControlMaskPanel/CardPanel").AddComponent<CardHandDisp>();
		GameObject.Find("ControlCanvas/ControlMaskPanel/FriendPanel").AddComponent<FriendDisp>();
		GameObject.Find("ControlCanvas/ControlMaskPanel/ControlPanel/SurrenderButton").AddComponent<ExtraButton>();	// the surrender button (SurrenderButtonSelect)
	}

	/// <summary>The town's menus in the gamemain scene: each menu's script, the dungeon list's button prefab, the under tabs' menu numbers.
	/// They come after GameMain in the scene, so their Start runs after GameMain.Start has made the pages they use.</summary>
	static void Menus()
	{
		GameObject.Find("MenuBase/DungeonCanvas").AddComponent<MenuDungeon>().objButton = (GameObject)Resources.Load("Prefab/DungeonMenuButton");
		GameObject.Find("MenuBase/CharacterCanvas").AddComponent<MenuCharacter>();
		GameObject.Find("MenuBase/ItemCanvas").AddComponent<MenuItemDisp>();
		GameObject.Find("MenuBase/CollectionCanvas").AddComponent<MenuCollection>();
		GameObject.Find("MenuBase/OtherCanvas").AddComponent<MenuOther>();
		for (int i = 0; i < 5; i++) GameObject.Find("UnderPanel/UnderButton_" + i).AddComponent<UnderButton>().nButtonId = i;
	}

	static void Key(string path, int div, int no)
	{
		GameButton key = GameObject.Find(path).AddComponent<GameButton>();
		key.m_KeyDiv = div;
		key.m_KeyNo = no;
	}

	public static int Main(string[] args)
	{
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
			if (!Command(line, Console.Out)) break;
		Quit();
		return 0;
	}

	/// <summary>Leaving the game (quit, the end of the input): the scene's scripts get OnApplicationPause(true), as Unity sends when an Android app is left.</summary>
	public static void Quit()
	{
		Engine.SendToScripts("OnApplicationPause", true);
	}

	/// <summary>Carries out one command line, then runs one frame; false after quit.</summary>
	public static bool Command(string line, TextWriter output)
	{
		line = line.Trim();
		if (line == "" || line.StartsWith("#")) return true;
		string[] w = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "quit": return false;
			case "frames": for (int i = int.Parse(rest); i > 0; i--) Engine.Frame(); return true;
			case "tap": Press(rest, 1, output); break;
			case "hold":
				int n = rest.LastIndexOf(' ');
				Press(rest.Substring(0, n), int.Parse(rest.Substring(n + 1)), output);
				break;
			case "click": Click(rest, output); break;
			case "type":
				string[] t = Split(rest);
				GameObject.Find(t[0]).GetComponent<InputField>().text = t[1];
				break;
			case "slide":
				string[] s = Split(rest);
				GameObject.Find(s[0]).GetComponent<Slider>().value = float.Parse(s[1], CultureInfo.InvariantCulture);
				break;
			case "toggle":
				string[] o = Split(rest);
				GameObject.Find(o[0]).GetComponent<Toggle>().isOn = o[1] == "on";
				break;
			case "show": Show(rest, output); break;
			default: output.WriteLine("unknown command: " + w[0]); return true;
		}
		Engine.Frame();
		return true;
	}

	static string[] Split(string rest)
	{
		int i = rest.IndexOf(' ');
		return i < 0 ? new[] { rest, "" } : new[] { rest.Substring(0, i), rest.Substring(i + 1) };
	}

	/// <summary>Presses on the object for the given frames, then releases over it (nothing on an object not active in the hierarchy, as in Unity).</summary>
	static void Press(string path, int frames, TextWriter output)
	{
		GameObject go = GameObject.Find(path);
		if (!Active(go, path, output)) return;
		if (go.GetComponents<Collider2D>().Length == 0) go.AddComponent<BoxCollider2D>();
		Engine.PointerTarget = go;
		Input.mousePosition = go.transform.position;
		Input.mouseButton = true;
		Input.touchCount = 1;
		go.SendMessage("OnMouseDown");
		for (int i = 0; i < frames; i++) Engine.Frame();
		Input.mouseButton = false;
		Input.touchCount = 0;
		if (go != null) go.SendMessage("OnMouseUpAsButton");
		Engine.PointerTarget = null;
	}

	static bool Active(GameObject go, string path, TextWriter output)
	{
		if (!go.activeInHierarchy) output.WriteLine(path + ": not active");
		return go.activeInHierarchy;
	}

	/// <summary>What a UI button's OnClick does: calls Component.Method [ARG] on the object or its nearest parent that has that component.</summary>
	static void Click(string rest, TextWriter output)
	{
		string[] w = rest.Split(' ');
		string[] cm = w[1].Split('.');
		GameObject go = GameObject.Find(w[0]);
		if (!Active(go, w[0], output)) return;
		foreach (Button b in go.GetComponents<Button>())
			if (!b.interactable || !b.enabled) { output.WriteLine(w[0] + ": not interactable"); return; }
		// the component on the object or its nearest parent; none in the scene: the stand-in supplies it on the object, as GetComponent does
		Type type = Engine.TypeByName(cm[0]);
		Component c = null;
		for (Transform t = go.transform; t != null && c == null; t = t.parent) c = t.gameObject.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
		c = c ?? go.GetComponent(type);
		int given = w.Length > 2 ? 1 : 0;
		MethodInfo m = c.GetType().GetMethods().First(x => x.Name == cm[1] && x.GetParameters().Length >= given
			&& x.GetParameters().Count(p => !p.IsOptional) <= given);
		object[] args = m.GetParameters().Select(p => p.DefaultValue).ToArray();
		if (given > 0)
		{
			string arg = string.Join(" ", w, 2, w.Length - 2);
			Type pt = m.GetParameters()[0].ParameterType;
			args[0] = pt == typeof(string) ? arg : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
		}
		try { m.Invoke(c, args); }
		catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
	}

	/// <summary>Prints each object active in the hierarchy under the path that has a Text, as "path: text".</summary>
	static void Show(string path, TextWriter output)
	{
		IEnumerable<GameObject> roots = path == "" ? Engine.Roots : new[] { GameObject.Find(path) };
		foreach (GameObject root in roots.Where(r => r.activeInHierarchy))
			foreach (GameObject go in Engine.Walk(root, false))
				foreach (Text text in go.GetComponents<Text>())
					if (text.enabled) output.WriteLine(PathOf(go) + ": " + text.text.Replace("\n", "\\n"));
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}
}
