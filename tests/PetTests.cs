/*
 * Plays a tamer through dungeon floors and the town to check taming, doll summoning, calling pets
 * with their orbs, pets following down the stairs, resuming a saved run with a pet, and the pet
 * detail screens. Tamer builds and saves the player, and Pet builds each pet with a call orb
 * linked by its id. WalkTo plans a breadth-first path from the current cell before every step and
 * taps the matching move key. Ready waits between taps until the player may act. Map and Me are
 * read from GameMain on each use, so the helpers always see the current floor and player.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class PetTests
{
	/// <summary>
	/// Path prefixes for the move and attack keys, the dungeon skill buttons (completed with the
	/// button index), the message log, and the pet list cells.
	/// </summary>
	const string Keys = "ControlCanvas/ControlMaskPanel/ControlPanel/ButtonPanel/";
	const string Skills = "ControlCanvas/ControlMaskPanel/DSkillPanel/DSkillButtonPanel/DungeonSkillButton_";
	const string Log = "ControlCanvas/ControlMaskPanel/MessageLogPanel";
	const string Cells = "ControlCanvas/ControlMaskPanel/FriendPanel/CellPanel";

	/// <summary>A saved tamer (job 5, skills capture and doll summon set), restarted to the town.</summary>
	static void Tamer(int pets = 0, int petJobLevel = 1)
	{
		// Everything is set on the town's player data and saved; the restart and the title tap
		// then load it, so each test starts from the saved state.
		Play.ToTown();
		PlayerData pd = GameMain.m_PlayerData;
		Job tamer = (Job)pd.m_JobInfo[5];
		tamer.m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		pd.m_PlayerUnit.m_clsJob = tamer;
		pd.m_SkillUse[16] = true;
		pd.m_SkillUse[113] = true;
		pd.m_PlayerUnit.m_arrSkillNo.Add(16);
		pd.m_PlayerUnit.m_arrSkillNo.Add(113);
		// Each pet's call orb is added to the bag in order, so the first bag item is pet 0's orb,
		// which UseFirstBagItem uses.
		for (int i = 0; i < pets; i++)
		{
			FriendData f = Pet(i, petJobLevel);
			pd.m_FriendArray.Add(f);
			pd.m_BagItemArray.Add(f.CreateCallItem());
		}
		SaveClass.DataSave();
		Play.Restart();
		Play.Do("tap Title", "frames 10");
	}

	/// <summary>A pet made the way the capture skill makes one (its call orb is made from it).</summary>
	static FriendData Pet(int i, int jobLevel = 1)
	{
		// The index in the name keeps the names distinct, which the Single lookup in OnFloor
		// needs.
		FriendData f = FriendData.CreateFriendData("スライム" + i, 61, new Pos(0, 0), 1, 0, FriendData.C_AI_PET_NORMAL, 3, new UnityEngine.Color(1, 1, 1, 1));
		// The id is what links the pet to its orb: the orb's m_nFriendArrayIndex holds it.
		f.m_FriendId = FriendData.CreateFriendId();
		f.m_IniStatus = ((EnemyData)GameMain.m_EnemyMaster[0]).Create(0).m_EnemeyUnit.m_clsBaseStatus.Clone();
		f.m_FriendUnit.m_clsJob = Job.JobCreate(61);
		// LevelInit and SkillSet are called only after the job and its level are set on the unit.
		f.m_FriendUnit.m_clsJob.m_nJobLevel = jobLevel;
		f.LevelInit();
		f.SkillSet();
		return f;
	}

	/// <summary>Into the forest, whose floors are made from the clock, with the skill panel shown.</summary>
	static void EnterForest()
	{
		// Ten frames pass between entering and opening the skill panel.
		Play.Do("click DungeonMenuButton_001 DungeonButton.ButtonSelect", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 10",
			"click ControlCanvas/ControlMaskPanel/ControlPanel/SkillDispButton ExtraButton.SkillDisp");
		UnitData.LevelUpProc(Me, null, 10);	// 床で育った後
	}

	/// <summary>Runs frames until the player may act again (his motion and the others' turns done).</summary>
	static void Ready()
	{
		// Capped at 100 frames so that a turn that never ends cannot hang the test; the next tap
		// then meets whatever state remains.
		for (int i = 0; i < 100 && (GameDisp.m_EnemyTurn || GameDisp.m_FriendTurn || Me.m_MotionFrame > 0); i++) Play.Do("frames 1");
	}

	static MapData Map { get { return GameMain.m_AdvInf.m_NowMapData; } }
	static UnitData Me { get { return GameMain.m_PlayerData.m_PlayerUnit; } }

	/// <summary>
	/// Maps a one-cell step to the prefix of its key name, e.g. (1, -1) → "RU" for RUButton. The
	/// order of the entries is the order in which WalkTo tries directions.
	/// </summary>
	static readonly Dictionary<(int, int), string> s_Moves = new Dictionary<(int, int), string>
	{
		{ (-1, -1), "LU" }, { (0, -1), "CU" }, { (1, -1), "RU" }, { (-1, 0), "LC" },
		{ (1, 0), "RC" }, { (-1, 1), "LD" }, { (0, 1), "CD" }, { (1, 1), "RD" },
	};

	static bool Floor(int x, int y)
	{
		// Bounds are checked per row. Only cell number 0 counts as walkable, and units standing on
		// a cell are ignored.
		return y >= 0 && y < Map.m_MapData.Length && x >= 0 && x < Map.m_MapData[y].Length && Map.m_MapData[y][x].m_CellNo == 0;
	}

	/// <summary>Taps the move keys along a shortest way until the player stands on a cell where goal holds.</summary>
	static void WalkTo(System.Func<int, int, bool> goal)
	{
		// The path is planned again from the current cell on every step, since pets and monsters
		// move between steps. The walk is capped at 200 steps.
		for (int step = 0; step < 200 && !goal(Me.m_clsPos.pX, Me.m_clsPos.pY); step++)
		{
			(int, int) start = (Me.m_clsPos.pX, Me.m_clsPos.pY);
			// prev maps each reached cell to the cell it was reached from; the start maps to
			// itself so the walk back stops there. found still equal to start means no goal was
			// reached.
			Dictionary<(int, int), (int, int)> prev = new Dictionary<(int, int), (int, int)> { { start, start } };
			Queue<(int, int)> queue = new Queue<(int, int)>(new[] { start });
			(int, int) found = start;
			// The search ends at the first goal cell reached, which breadth-first order makes one
			// of the nearest.
			while (queue.Count > 0 && found == start)
			{
				(int x, int y) c = queue.Dequeue();
				foreach ((int dx, int dy) in s_Moves.Keys)
				{
					(int, int) n = (c.x + dx, c.y + dy);
					// A diagonal step is allowed only when both orthogonal cells beside it are
					// floor, so no step cuts a wall corner. For example, going from (2, 2) to (3,
					// 3) needs (3, 2) and (2, 3) open.
					if (prev.ContainsKey(n) || !Floor(n.Item1, n.Item2) || !Floor(c.x + dx, c.y) || !Floor(c.x, c.y + dy)) continue;
					prev[n] = c;
					// Cells are tested for the goal as they are reached; the start is not tested
					// here, because the loop condition has already checked it.
					if (goal(n.Item1, n.Item2)) { found = n; break; }
					queue.Enqueue(n);
				}
			}
			// On failure the message draws the map: @ is the player, G the goal cells, U units, .
			// floor, and # other cells.
			Assert.True(start != found, "no way from " + start + "\n" + string.Join("\n", Map.m_MapData.Select((row, y) => new string(row.Select((c, x) => (x, y) == start ? '@' : goal(x, y) ? 'G' : c.m_UnitData != null ? 'U' : c.m_CellNo == 0 ? '.' : '#').ToArray()))));
			while (prev[found] != start) found = prev[found];
			Ready();
			// The key comes from the step, e.g. (0, 1) taps CDButton. A monster on that cell is
			// turned to and attacked on an orthogonal step. On a diagonal step the walk only waits
			// 20 frames and plans again.
			string key = "tap " + Keys + s_Moves[(found.Item1 - start.Item1, found.Item2 - start.Item2)] + "Button";
			// 道をふさぐモンスターには向いて攻撃する（仲間とは入れ替われる）
			if (EnemyAt(found.Item1, found.Item2) != null && found.Item1 != start.Item1 && found.Item2 != start.Item2) Play.Do("frames 20");
			else if (EnemyAt(found.Item1, found.Item2) != null) Play.Do(key, "frames 2", "tap " + Keys + "AttackButton", "frames 30");
			else Play.Do(key, "frames 20");
		}
	}

	static UnitData EnemyAt(int x, int y)
	{
		// Coordinates off the map give null. Only a unit whose m_nUnitDiv is 1 is returned, so
		// other units are left out.
		UnitData u = Floor(x, y) ? Map.m_MapData[y][x].m_UnitData : null;
		return u != null && u.m_nUnitDiv == 1 ? u : null;
	}

	/// <summary>Walks next to a monster and turns to it (a move key towards a monster only turns).</summary>
	static UnitData FaceAMonster()
	{
		(int, int)[] sides = { (0, 1), (0, -1), (1, 0), (-1, 0) };
		// The goal is any cell with a monster directly beside it. When several sides qualify, the
		// order of sides (down, up, right, left) decides which one is faced.
		WalkTo((x, y) => sides.Any(d => EnemyAt(x + d.Item1, y + d.Item2) != null));
		(int, int) side = sides.First(d => EnemyAt(Me.m_clsPos.pX + d.Item1, Me.m_clsPos.pY + d.Item2) != null);
		Play.Do("tap " + Keys + s_Moves[side] + "Button", "frames 2");
		// The monster is read again after the turn, so the caller gets null if it has moved away
		// during those frames.
		return EnemyAt(Me.m_clsPos.pX + side.Item1, Me.m_clsPos.pY + side.Item2);
	}

	/// <summary>On the floor: menu, items, bag, the first item, use.</summary>
	static void UseFirstBagItem()
	{
		Play.Do("click ControlCanvas/ControlMaskPanel/ControlPanel/MenuButton ExtraButton.OpenMenu", "frames 2",
			"click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "frames 2", "click ItemMenuButton_000 PublicMenuButton.ButtonSelect", "frames 3",
			"click ItemItemButton_000 ExtraButton.BagItemSelect", "click MenuBase/InformationPanel/ItemBagInformation/UseButton ExtraButton.BagItemUse", "frames 20");
	}

	/// <summary>Steps once towards open floor, so that the cell in front is free.</summary>
	static void FaceOpenFloor()
	{
		// The goal is a cell with two free floor cells in a row in some orthogonal direction.
		WalkTo((x, y) => new[] { (0, 1), (0, -1), (1, 0), (-1, 0) }.Any(k => Enumerable.Range(1, 2).All(n =>
			Floor(x + k.Item1 * n, y + k.Item2 * n) && Map.m_MapData[y + k.Item2 * n][x + k.Item1 * n].m_UnitData == null)));
		(int, int) d = s_Moves.Keys.First(k => (k.Item1 == 0 || k.Item2 == 0) && Enumerable.Range(1, 2).All(n =>
			Floor(Me.m_clsPos.pX + k.Item1 * n, Me.m_clsPos.pY + k.Item2 * n) && Map.m_MapData[Me.m_clsPos.pY + k.Item2 * n][Me.m_clsPos.pX + k.Item1 * n].m_UnitData == null));
		// The first such direction is tapped; after the tap, the cell ahead of the player is free.
		Play.Do("tap " + Keys + s_Moves[d] + "Button", "frames 20");
	}

	static FriendData OnFloor(string name)
	{
		// Single fails if the floor has no friend of that name or more than one.
		return Map.m_FriendArray.Cast<FriendData>().Single(f => f.m_FriendUnit.m_strName == name);
	}

	[Fact]
	public void ATamerCapturesAWeakenedMonsterAndSummonsADoll()
	{
		Tamer();
		DungeonTests.FirstFloor();
		DungeonTests.ToStairs("StairsYes");
		DungeonTests.SecondFloor();
		UnitData monster = FaceAMonster();
		monster.m_clsRealStatus.m_nNowHp = 1;	// 弱らせてある
		Pos at = monster.m_clsPos.Clone();
		Ready();
		// The skill panel is opened first; skill button 0 then acts on the faced monster, whose HP
		// is 1.
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp", "tap " + Skills + "0", "frames 30");

		// The tamed monster becomes the player's only friend, with its name and job name. Its orb
		// lies on the floor, linked by friend id, and the monster is gone from the enemy list.
		FriendData pet = Assert.Single(GameMain.m_PlayerData.m_FriendArray.Cast<FriendData>());
		Assert.Equal(monster.m_strName, pet.m_FriendUnit.m_strName);
		Assert.Equal(monster.m_strName, pet.m_FriendUnit.m_clsJob.m_strName);
		ItemData orb = (ItemData)Map.m_ItemArray.Cast<DungeonObject>().Single(o => ((ItemData)o.m_Value).m_nFriendArrayIndex == pet.m_FriendId).m_Value;
		Assert.Equal(monster.m_strName + "呼び出しの玉", orb.GetName());
		Assert.Equal(ItemEffect.C_EFT_CALL_MONSTER, orb.m_nEffectIndex);
		Assert.DoesNotContain(Map.m_EnemyArray.Cast<DungeonObject>(), o => ((EnemyData)o.m_Value).m_EnemeyUnit == monster);

		Ready();
		// Skill button 1 summons a doll into the floor's friend list. Its m_ExpAddFlg of 0 differs
		// from the 1 of a called pet.
		Play.Do("tap " + Skills + "1", "frames 30");
		FriendData doll = Assert.Single(Map.m_FriendArray.Cast<FriendData>());
		Assert.StartsWith("人形召喚・剣Type-", doll.m_FriendUnit.m_strName);
		Assert.Equal(0, doll.m_ExpAddFlg);
		Assert.Contains(doll.m_FriendUnit.m_strName + "を召喚した", Play.Do("show " + Log));
		Assert.Equal(doll.m_FriendUnit, Map.GetCellUnitData(doll.m_FriendUnit.m_clsPos));
	}

	[Fact]
	public void ACalledPetFollowsThePlayerAndGoesDownTheStairsWithHim()
	{
		Tamer(1, 4);
		DungeonTests.FirstFloor();
		FaceOpenFloor();
		// Calling puts the pet on the floor with m_ExpAddFlg 1, removes its orb from the bag, logs
		// the call, and places its unit on its map cell.
		UseFirstBagItem();

		FriendData pet = OnFloor("スライム0");
		Assert.Equal(1, pet.m_ExpAddFlg);
		Assert.DoesNotContain(GameMain.m_PlayerData.m_BagItemArray.Cast<ItemData>(), i => i.m_nFriendArrayIndex == pet.m_FriendId);
		Assert.Contains("スライム0を呼び出した", Play.Do("show " + Log));
		Assert.Equal(pet.m_FriendUnit, Map.GetCellUnitData(pet.m_FriendUnit.m_clsPos));
		DungeonObject stairs = Map.m_TrapArray.Cast<DungeonObject>().First(o => ((TrapData)o.m_Value).m_TrapId == 0);
		WalkTo((x, y) => x == stairs.m_Pos.pX && y == stairs.m_Pos.pY);
		// 仲間も自分の番ごとに動いてついて来る（この階にモンスターはいない）
		Assert.Equal(1, System.Math.Max(System.Math.Abs(pet.m_FriendUnit.m_clsPos.pX - Me.m_clsPos.pX), System.Math.Abs(pet.m_FriendUnit.m_clsPos.pY - Me.m_clsPos.pY)));
		// The log is copied before the stairs so that a wrong friend count below can print what
		// happened on floor 1.
		string[] log1 = GameMain.m_MessageLogArray.Cast<string>().ToArray();
		// After five frames on the stairs cell, the stairs prompt is accepted.
		Play.Do("frames 5", "click StairsMessage ExtraButton.StairsYes", "frames 10");

		Assert.Equal(2, GameMain.m_AdvInf.m_nNowFloor);
		Assert.True(Map.m_FriendArray.Count == 1, string.Join("|", log1));
		// The same FriendData object is on floor 2 and again occupies its own cell.
		Assert.Same(pet, OnFloor("スライム0"));
		Assert.Equal(pet.m_FriendUnit, Map.GetCellUnitData(pet.m_FriendUnit.m_clsPos));
	}

	[Fact]
	public void ARunLeftOnTheSecondFloorGoesOnThereAfterARestartWithTheLevelAndThePetItBeganWith()
	{
		Tamer(1, 4);
		EnterForest();
		FaceOpenFloor();
		UseFirstBagItem();
		// The pet's id is kept so the pet can be found again in the reloaded player data.
		long petId = OnFloor("スライム0").m_FriendId;
		Play.Do("click MessageCanvas/StairsMessage ExtraButton.StairsYes", "frames 10");
		// Joins every cell number row by row, so the floor before and after the restart can be
		// compared as one string.
		System.Func<string> layout = () => string.Join("", Map.m_MapData.SelectMany(row => row.Select(c => c.m_CellNo)));
		string cells = layout();
		int level = Me.m_clsBaseStatus.m_nLevel;
		// temp.dat holds the run. The level is above 1 because of EnterForest's level up, so
		// matching it after the reload shows that it came from the save.
		Assert.True(File.Exists(Path.Combine(Play.SaveDir, "temp.dat")) && level > 1);

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		// The title tap resumes the run in game mode 1 on floor 2, with the same cells, the same
		// level, and the very pet object that the player data holds under that id.
		Assert.Equal(1, GameMain.m_gameMode);
		Assert.Equal("GameDispPanel_0002", GameMain.m_GameDispObject.name);
		Assert.Equal(cells, layout());
		Assert.Equal(level, Me.m_clsBaseStatus.m_nLevel);
		Assert.Same(GameMain.m_PlayerData.GetFriendData(petId), OnFloor("スライム0"));

		// Returning and ending the result finish the run and delete temp.dat.
		Play.Do("click MessageCanvas/ReturnMessage/YES ExtraButton.ReturnYes", "frames 2", "click ResultCanvas/ResultPanel ResultDisp.ResultEnd", "frames 2");
		Assert.False(File.Exists(Path.Combine(Play.SaveDir, "temp.dat")));
	}

	[Fact]
	public void AThirdPetIsNotCalledWhileTwoAreOut()
	{
		Tamer(3, 4);
		DungeonTests.FirstFloor();
		FaceOpenFloor();
		// Each call uses up its orb, so the first bag item is always the next pet's orb. The third
		// call is refused with a log message, leaving pets 0 and 1 out.
		for (int i = 0; i < 3; i++) UseFirstBagItem();

		Assert.Equal(new[] { "スライム0", "スライム1" }, Map.m_FriendArray.Cast<FriendData>().Select(f => f.m_FriendUnit.m_strName));
		Assert.Contains("テイムモンスターは２体までしか同時に行えません", GameMain.m_MessageLogArray.Cast<string>());
	}

	[Fact]
	public void ThePetPanelListsTheFloorsFriendsAndOpensTheirDetail()
	{
		Tamer();
		DungeonTests.FirstFloor();
		FaceOpenFloor();
		Ready();
		// Skill button 1 summons the doll; if the count is wrong, the log is printed.
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp", "tap " + Skills + "1", "frames 30");
		Assert.True(Map.m_FriendArray.Count == 1, string.Join("|", GameMain.m_MessageLogArray.Cast<string>()));
		// The friend panel lists the floor's friends with name, HP, max HP and level. The cell's
		// select button opens a detail dialog for that friend.
		Play.Do("click ControlCanvas/ControlMaskPanel/ControlPanel/FriendDispButton ExtraButton.FriendDisp", "frames 2");
		FriendData doll = Assert.Single(Map.m_FriendArray.Cast<FriendData>());
		UnitData u = doll.m_FriendUnit;
		string panel = Play.Do("show " + Cells);
		Assert.Contains("FriendDispCell(Clone)/Name: " + u.m_strName, panel);
		Assert.Contains("FriendDispCell(Clone)/NowHp: " + u.m_clsRealStatus.m_nNowHp, panel);
		Assert.Contains("FriendDispCell(Clone)/MaxHp: " + u.m_clsRealStatus.m_nMaxHp, panel);
		Assert.Contains("FriendDispCell(Clone)/LV: LV " + u.m_clsRealStatus.m_nLevel, panel);

		Assert.Contains("PetDetailMessage/InfPetName: " + u.m_strName,
			Play.Do("click " + Cells + "/FriendDispCell(Clone) FriendDispCell.SelectButton", "frames 2", "show MessageCanvas"));
		Assert.Contains("PetHPLabel/Value: " + u.m_clsRealStatus.m_nNowHp + " / " + u.m_clsRealStatus.m_nMaxHp, Play.Do("show PetHPLabel"));
		PetDetail detail = UnityEngine.GameObject.Find("MessageCanvas/PetDetailMessage").GetComponent<PetDetail>();
		// 床の上では玉にできず、人形は仲間一覧にいないので名前変更も逃がすもできない
		foreach (string button in new[] { "ExecuteButton", "NameChangeButton", "ReleaseButton" })
			Assert.False(detail.transform.Find(button).GetComponent<UnityEngine.UI.Button>().interactable);
		Play.Do("click MessageCanvas/PetDetailMessage PetDetail.CloseDisp", "frames 2");
		Assert.False(GameMain.m_MessageObject.activeSelf);
	}

	/// <summary>
	/// row must be a single digit. The YES click opens the detail of the chosen pet.
	/// </summary>
	static void OpenPetInTown(int row)
	{
		Play.Do("click UnderPanel/UnderButton_1 UnderButton.ButtonSelect", "frames 2", "click CharacterMenuButton_004 PublicMenuButton.ButtonSelect", "frames 2",
			"click SelectPetMessage/SelectPanel/Panel/SelectPetButton_00" + row + " ExtraButton.MonsterSelect_Select",
			"click SelectPetMessage ExtraButton.MonsterSelect_YES", "frames 2");
	}

	[Fact]
	public void InTownAPetIsTakenAlongRenamedRecolouredAndReleased()
	{
		Tamer(2);
		// The bag is emptied so that taking pet 0 along adds its orb as the only item.
		GameMain.m_PlayerData.m_BagItemArray.Clear();
		string list = Play.Do("click UnderPanel/UnderButton_1 UnderButton.ButtonSelect", "frames 2", "click CharacterMenuButton_004 PublicMenuButton.ButtonSelect", "frames 2", "show MessageCanvas");
		Assert.Contains("SelectPetButton_001/ItemName: スライム1", list);
		// The list can be closed with NO without choosing a pet.
		Play.Do("click SelectPetMessage ExtraButton.MonsterSelect_NO", "frames 2");

		OpenPetInTown(0);
		Assert.Contains("スライム0呼び出しの玉を持ち物に追加しました", Play.Do("click MessageCanvas/PetDetailMessage/ExecuteButton PetDetail.GetPet", "frames 2", "show MessageCanvas"));
		long id0 = ((FriendData)GameMain.m_PlayerData.m_FriendArray[0]).m_FriendId;
		Assert.Equal(id0, Assert.Single(GameMain.m_PlayerData.m_BagItemArray.Cast<ItemData>()).m_nFriendArrayIndex);
		Play.Do("click MessageCanvas/AlertMessage ExtraButton.DispAlertMessage", "frames 2");

		OpenPetInTown(1);
		// A name that is typed and then cancelled with No is dropped; the same name confirmed with
		// YES is shown in the detail.
		Play.Do("click MessageCanvas/PetDetailMessage/NameChangeButton PetDetail.NameChangeButtonSelect", "frames 1", "type NameChangeMessage/NCMInput ポチ",
			"click NameChangeMessage ExtraButton.MonsNameChangeButton_No", "frames 1");
		Assert.Equal("スライム1", GameMain.m_PlayerData.m_FriendArray.Cast<FriendData>().Last().m_FriendUnit.m_strName);
		Assert.Contains("PetDetailMessage/InfPetName: ポチ", Play.Do("click MessageCanvas/PetDetailMessage/NameChangeButton PetDetail.NameChangeButtonSelect", "frames 1",
			"type NameChangeMessage/NCMInput ポチ", "click NameChangeMessage ExtraButton.MonsNameChangeButton_YES", "frames 2", "show MessageCanvas"));

		// A colour that is slid and then cancelled leaves red at 1. Confirmed, red 0.5 and green
		// 0.25 are kept, blue stays 1, and all of them survive the reload.
		Play.Do("click MessageCanvas/PetDetailMessage PetDetail.ColorChangeButtonSelect", "frames 2", "slide ColorChangeMessage/RSlider 0.5",
			"click ColorChangeMessage MonsterColorChange.ChangeButton_No", "frames 1");
		Assert.Equal(1f, GameMain.m_PlayerData.m_FriendArray.Cast<FriendData>().Last().m_ColorR);
		string colour = Play.Do("click MessageCanvas/PetDetailMessage PetDetail.ColorChangeButtonSelect", "frames 2",
			"slide ColorChangeMessage/RSlider 0.5", "slide ColorChangeMessage/GSlider 0.25", "frames 1", "show MessageCanvas/ColorChangeMessage");
		Assert.Contains("RSlider/Text: 50%", colour);
		Assert.Contains("GSlider/Text: 25%", colour);
		Play.Do("click ColorChangeMessage MonsterColorChange.ChangeButton_YES", "frames 1", "click MessageCanvas/PetDetailMessage PetDetail.CloseDisp", "frames 2");

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		FriendData pochi = GameMain.m_PlayerData.m_FriendArray.Cast<FriendData>().Last();
		Assert.Equal("ポチ", pochi.m_FriendUnit.m_strName);
		Assert.Equal((0.5f, 0.25f, 1f), (pochi.m_ColorR, pochi.m_ColorG, pochi.m_ColorB));
		// The orb taken along earlier is still the one bag item after the reload.
		Assert.Single(GameMain.m_PlayerData.m_BagItemArray);

		OpenPetInTown(1);
		// Release asks first: No keeps both pets. Yes removes pet 1, leaves only pet 0's id, and
		// closes the detail.
		Play.Do("click MessageCanvas/PetDetailMessage/ReleaseButton PetDetail.PetRelease", "frames 1", "click PetReleaseMessage ExtraButton.PetReleaseNo", "frames 1");
		Assert.Equal(2, GameMain.m_PlayerData.m_FriendArray.Count);
		Play.Do("click MessageCanvas/PetDetailMessage/ReleaseButton PetDetail.PetRelease", "frames 1");
		Assert.Contains("モンスターを逃がしました", Play.Do("click PetReleaseMessage ExtraButton.PetReleaseYes", "frames 2", "show MessageCanvas"));
		Assert.Equal(id0, Assert.Single(GameMain.m_PlayerData.m_FriendArray.Cast<FriendData>()).m_FriendId);
		Assert.DoesNotContain("PetDetailMessage", Play.Do("show MessageCanvas"));
	}

	[Fact]
	public void TakingAPetAlongIsRefusedWhenItsOrbIsCarriedOrTheBagIsFull()
	{
		Tamer(1);
		OpenPetInTown(0);
		// Tamer(1) already put pet 0's orb in the bag, so taking the same pet along again is
		// refused and the bag keeps one item.
		Assert.Contains("既に持ち物に同一のモンスターがいます", Play.Do("click MessageCanvas/PetDetailMessage/ExecuteButton PetDetail.GetPet", "frames 2", "show MessageCanvas"));
		Assert.Single(GameMain.m_PlayerData.m_BagItemArray);
		Play.Do("click MessageCanvas/AlertMessage ExtraButton.DispAlertMessage", "frames 2");

		// With room for one item and a herb already carried, the bag is full, so the orb is
		// refused and the bag keeps just the herb.
		GameMain.m_PlayerData.m_BagItemMax = 1;
		GameMain.m_PlayerData.m_BagItemArray.Clear();
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(1, false));
		OpenPetInTown(0);
		Assert.Contains("既に持ち物の数が最大です", Play.Do("click MessageCanvas/PetDetailMessage/ExecuteButton PetDetail.GetPet", "frames 2", "show MessageCanvas"));
		Assert.Single(GameMain.m_PlayerData.m_BagItemArray);
	}

	[Fact]
	public void ACarriedOrbsDetailButtonOpensItsPetWithoutTakeAlong()
	{
		Tamer(1);
		string detail = Play.Do("click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "frames 2", "click ItemMenuButton_000 PublicMenuButton.ButtonSelect", "frames 3",
			"click ItemItemButton_000 ExtraButton.BagItemSelect",
			"click MenuBase/InformationPanel/ItemBagInformation/DetailButton ExtraButton.OpenBagEquipeDetail", "frames 2", "show MessageCanvas");
		// Opened from the carried orb, the detail shows the pet but its take-along button is not
		// interactable, so clicking it leaves the bag unchanged.
		Assert.Contains("PetDetailMessage/InfPetName: スライム0", detail);
		Assert.Contains("ExecuteButton: not interactable", Play.Do("click MessageCanvas/PetDetailMessage/ExecuteButton PetDetail.GetPet", "frames 2"));
		Assert.Single(GameMain.m_PlayerData.m_BagItemArray);
	}

	[Fact]
	public void AConfusedPlayerBoxedInBesideHisPetStaysWhereHeIs()
	{
		Tamer(1, 4);
		DungeonTests.FirstFloor();
		WalkTo((x, y) => x == 2 && y == 2);	// 部屋の左上の隅
		UseFirstBagItem();
		Ready();
		// The pet's cell is read after Ready, once its turn is over.
		Pos pet = OnFloor("スライム0").m_FriendUnit.m_clsPos.Clone();
		(int, int) toPet = (pet.pX - 2, pet.pY - 2);
		// The pet must be on one of the eight cells around (2, 2) for the move towards it to be
		// tested.
		Assert.Contains(toPet, s_Moves.Keys);
		// Every other neighbour gets cell number 1, which Floor treats as not walkable, so the
		// pet's cell is the only open one.
		foreach ((int dx, int dy) in s_Moves.Keys)
			if ((dx, dy) != toPet) Map.m_MapData[2 + dy][2 + dx].m_CellNo = 1;	// 行き止まり
		// Under the confusion buff, the tap towards the pet must neither move the player nor leave
		// his map cell empty.
		Me.SetBuff("混乱", BuffData.C_DIV_CONFUSE, null, 5, 143);
		Play.Do("tap " + Keys + s_Moves[toPet] + "Button", "frames 20");
		Assert.Equal((2, 2), (Me.m_clsPos.pX, Me.m_clsPos.pY));
		Assert.Equal(Me, Map.GetCellUnitData(new Pos(2, 2)));
	}

	[Fact]
	public void PetsWithNoRoomNearTheStartOfTheNextFloorStayBehindAndTheRestArePlaced()
	{
		Play.ToTown();
		DungeonTests.FirstFloor();
		// No tamer is set up: once the player is on the stairs, the pets are added straight to the
		// floor's friend list, not to the player's.
		DungeonObject stairs = Map.m_TrapArray.Cast<DungeonObject>().First(o => ((TrapData)o.m_Value).m_TrapId == 0);
		WalkTo((x, y) => x == stairs.m_Pos.pX && y == stairs.m_Pos.pY);
		for (int i = 0; i < 50; i++)
		{
			FriendData f = Pet(i);
			// m_ExpAddFlg 1 is the value a called pet has.
			f.m_ExpAddFlg = 1;
			Map.m_FriendArray.Add(f);
		}
		Play.Do("frames 5", "click StairsMessage ExtraButton.StairsYes", "frames 10");
		Assert.Equal(2, GameMain.m_AdvInf.m_nNowFloor);
		// Not all 50 pets are placed on floor 2, but at least one is, and each one placed must
		// occupy its own map cell.
		Assert.InRange(Map.m_FriendArray.Count, 1, 49);
		foreach (FriendData f in Map.m_FriendArray) Assert.Equal(f.m_FriendUnit, Map.GetCellUnitData(f.m_FriendUnit.m_clsPos));
	}
}
