/*
 * Drives the game through scripted taps, clicks and frame waits from the town into the first
 * dungeon and checks the dungeon state that results: entry rules, floor building, movement and
 * turns, stairs, fights, skills, foot commands, traps, cards and the bag menu. Enter and
 * FirstFloor leave the hero on the first floor with the tutorial closed and GameMain.rnd reseeded.
 * ToStairs, SecondFloor and ArmedOnTheSecondFloor continue from there and must be called in that
 * order, because each one starts where the previous one left the hero. Key presses one on-screen
 * key and waits twelve frames so the turn completes before the next read. Hero, At and Log read
 * the shared GameMain state directly after each step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	/// <summary>
	/// Path prefix of the on-screen keys. Key appends the key name and "Button", so "RC" becomes
	/// ControlPanel/ButtonPanel/RCButton.
	/// </summary>
	const string Keys = "ControlPanel/ButtonPanel/";

	/// <summary>From a fresh start into the first dungeon, its three tutorial screens read.</summary>
	static void Enter()
	{
		Play.ToTown();
		FirstFloor();
	}

	/// <summary>From the town into the first dungeon (its floors are fixed maps), its three tutorial screens read.</summary>
	internal static void FirstFloor()
	{
		// Yes is followed by three frames so the floor is built before the tutorial pages are
		// clicked. The keys stay stopped until the tuto2 page closes.
		Play.Do("tap DungeonMenuButton_000", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 3",
			"click MessageCanvas/tuto1 ExtraButton.tutoNext", "click MessageCanvas/tuto1 ExtraButton.tutoNext",
			"click MessageCanvas/tuto2 ExtraButton.tutoNext");
		GameMain.rnd = new System.Random(1);	// 階の乱数（時刻から）を固定
	}

	/// <summary>Taps a move key (or the attack key) and lets the turn play out.</summary>
	static string Key(string key, int times = 1)
	{
		string output = "";
		// Each tap is followed by twelve frames so the turn plays out before the next tap. The
		// outputs of all taps are joined, and times 0 returns an empty string.
		for (int i = 0; i < times; i++) output += Play.Do("tap " + Keys + key + "Button", "frames 12");
		return output;
	}

	/// <summary>
	/// The player's unit. The other helpers read its position and status through this property.
	/// </summary>
	static UnitData Hero { get { return GameMain.m_PlayerData.m_PlayerUnit; } }
	/// <summary>
	/// Position as "x,y". On the first floor the hero starts at "3,4".
	/// </summary>
	static string At { get { return Hero.m_clsPos.pX + "," + Hero.m_clsPos.pY; } }
	/// <summary>
	/// The whole message log, with earlier lines included, so tests check it with Contains or
	/// EndsWith rather than equality.
	/// </summary>
	static string Log { get { return Play.Do("show MessageLogText"); } }
	/// <summary>
	/// Path prefix of the buttons on the bag's item information panel, used here for Trash and
	/// Throw.
	/// </summary>
	const string Bag = "MenuBase/InformationPanel/ItemBagInformation/";

	[Fact]
	public void TheListShowsTheReachedDungeonAndItsMessageEntersIt()
	{
		Play.ToTown();
		string list = Play.Do("show DungeonCanvas");
		// A fresh start lists only dungeon 000, with "-" as its clear rank and no entry for 001.
		Assert.Contains("DungeonMenuButton_000/DungeonName_before: はじまりの洞窟", list);
		Assert.Contains("DungeonMenuButton_000/ClearLank_before: -", list);
		Assert.DoesNotContain("DungeonMenuButton_001", list);

		Assert.Contains("DungeonMessage/DungeonName: はじまりの洞窟", Play.Do("tap DungeonMenuButton_000", "show MessageCanvas"));
		// No closes the message without entering, so the message object goes inactive and no
		// adventure starts.
		Assert.DoesNotContain("DungeonMessage", Play.Do("click DungeonMessage DungeonMessage.ButtonSelect_No", "show MessageCanvas"));
		Assert.False(GameMain.m_MessageObject.activeSelf);

		Play.Do("tap DungeonMenuButton_000", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 3");
		// Mode 1 is the dungeon mode. Other tests read 0 in the town and 2 while the menu is open.
		Assert.Equal(1, GameMain.m_gameMode);
		Assert.Equal(0, GameMain.m_AdvInf.m_nDungeonId);
		Assert.Equal(1, GameMain.m_AdvInf.m_nNowFloor);
	}

	[Fact]
	public void ANoItemsDungeonRefusesAFullBag()
	{
		Play.ToTown();
		// Progress 11 puts dungeon 011 in the list. The data is saved and restarted so the town
		// list is rebuilt from that progress, and the one bag item then triggers the dungeon's
		// no-items refusal.
		GameMain.m_PlayerData.m_Progress = 11;
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(1, false));
		SaveClass.DataSave();
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Contains("DungeonMenuButton_011/DungeonName_before: 試練の塔", Play.Do("show DungeonCanvas"));

		string alert = Play.Do("tap DungeonMenuButton_011", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "show MessageCanvas");
		Assert.Contains("AlertText: 試練の塔はアイテム持込不可です持ち物を空にしてください", alert);
		// After the refusal there is no adventure info and the game stays in town mode 0.
		Assert.Null(GameMain.m_AdvInf);
		Assert.Equal(0, GameMain.m_gameMode);
	}

	[Fact]
	public void EnteringBuildsTheFirstFloorBehindTheTutorial()
	{
		Play.ToTown();
		Play.Do("tap DungeonMenuButton_000", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 3");
		// The floor display is named by floor number: 0001 here and 0002 after the stairs.
		Assert.Equal("GameDispPanel_0001", GameMain.m_GameDispObject.name);
		Assert.Equal("GameMaskPanel", GameMain.m_GameDispObject.transform.parent.name);
		GameDisp disp = GameMain.m_GameDispObject.GetComponent<GameDisp>();
		Assert.Equal("MiniMapPanel", disp.m_MiniMapPanel.name);
		Assert.Equal("3,4", At);
		// The first floor holds one item, the herb that the foot-command tests pick up.
		Assert.Single(GameMain.m_AdvInf.m_NowMapData.m_ItemArray);
		// The keys are stopped while the tutorial shows. The two tuto1 clicks keep them stopped,
		// and only the tuto2 click releases them.
		Assert.True(GameButton.m_KeyStopFlg);

		Play.Do("click MessageCanvas/tuto1 ExtraButton.tutoNext", "click MessageCanvas/tuto1 ExtraButton.tutoNext");
		Assert.True(GameButton.m_KeyStopFlg);
		Play.Do("click MessageCanvas/tuto2 ExtraButton.tutoNext");
		Assert.False(GameButton.m_KeyStopFlg);
		Assert.False(GameMain.m_MessageObject.activeSelf);
	}

	[Fact]
	public void TheKeysMoveTurnAndRestAndAWallStopsTheMove()
	{
		Enter();
		// One RC step from 3,4 gives 4,4, direction 2 and turn 1.
		Key("RC");
		Assert.Equal("4,4", At);
		Assert.Equal(2, Hero.m_nDirection);
		Assert.Equal(1, GameMain.m_AdvInf.m_lNowTurn);

		// Two LU steps from 4,4 lead diagonally to 2,2.
		Key("LU", 2);
		Assert.Equal("2,2", At);
		Key("CU");
		// CU into a wall leaves the hero on 2,2, and the turn stays 3 (one RC plus two LU), so a
		// blocked move takes no turn.
		Assert.Equal("2,2", At);
		Assert.Equal(3, GameMain.m_AdvInf.m_lNowTurn);

		Play.Do("click ControlPanel/DirButton ExtraButton.ChangeDir");
		Assert.Equal(UnitData.C_RIGHT, Hero.m_nDirection);

		// Holding the attack key for 30 frames rests instead of attacking. It still takes a turn,
		// so the counter reaches 4.
		Play.Do("hold " + Keys + "AttackButton 30", "frames 12");
		Assert.Equal(4, GameMain.m_AdvInf.m_lNowTurn);
		Assert.Contains("テストは休憩して体力を回復した", Log);
	}

	/// <summary>From the first floor's start to the stairs, answered with the handler given.</summary>
	internal static void ToStairs(string answer)
	{
		// Seven RC steps from 3,4 reach 10,4, where the stairs test finds the hero after refusing.
		Key("RC", 7);
		Key("RU");
		// The answer is an ExtraButton handler name, StairsYes or StairsNo. The reseed comes after
		// the answer, so what follows on either floor draws from seed 1, whatever the stairs used.
		Play.Do("click MessageCanvas/StairsMessage ExtraButton." + answer, "frames 3");
		GameMain.rnd = new System.Random(1);
	}

	[Fact]
	public void TheStairsTakeThePlayerToTheSecondFloorOrStay()
	{
		Enter();
		ToStairs("StairsNo");
		Assert.Equal("10,4", At);
		Assert.Equal(1, GameMain.m_AdvInf.m_nNowFloor);
		Assert.False(GameButton.m_KeyStopFlg);

		// Stepping off the stairs with LC and back with RC offers the stairs dialog again.
		Key("LC");
		Key("RC");
		Play.Do("click MessageCanvas/StairsMessage ExtraButton.StairsYes", "frames 3");
		Assert.Equal(2, GameMain.m_AdvInf.m_nNowFloor);
		Assert.Equal("GameDispPanel_0002", GameMain.m_GameDispObject.name);
		// Exactly one GameDisp remains under the mask, so the first floor's display is gone.
		Assert.Single(GameObject.Find("GameMaskPanel").GetComponentsInChildren<GameDisp>());
		Assert.Equal("3,5", At);
		// Going down writes temp.dat into the save directory.
		Assert.True(File.Exists(Path.Combine(Play.SaveDir, "temp.dat")));
		// The second floor opens with only the tuto4 button in the message canvas.
		Assert.Equal("tuto4", Assert.Single(GameObject.Find("MessageCanvas").GetComponentsInChildren<ExtraButton>()).name);
	}

	/// <summary>Down the stairs: the second floor's tutorial read.</summary>
	internal static void SecondFloor()
	{
		Play.Do("click MessageCanvas/tuto4 ExtraButton.tutoNext", "click MessageCanvas/tuto4 ExtraButton.tutoNext",
			"click MessageCanvas/tuto5 ExtraButton.tutoNext", "click MessageCanvas/tuto6 ExtraButton.tutoNext");
	}

	/// <summary>Down the stairs, the second floor's tutorial read, and its short sword picked from the floor and equipped.</summary>
	static void ArmedOnTheSecondFloor()
	{
		SecondFloor();
		// From the second floor's start at 3,5, RU twice and RC once lead to 6,3, where the short
		// sword lies. FootCommand_Use then equips it.
		Key("RU", 2);
		Key("RC");
		Play.Do("click FootCommand/UseButton ExtraButton.FootCommand_Use");
	}

	/// <summary>
	/// The first enemy on the current floor. Index 0 throws when the floor's enemy list is empty,
	/// so callers must check the count first.
	/// </summary>
	static UnitData Slime { get { return ((EnemyData)((DungeonObject)GameMain.m_AdvInf.m_NowMapData.m_EnemyArray[0]).m_Value).m_EnemeyUnit; } }

	/// <summary>Walks up to the second floor's slime and turns to it (a move key towards a monster only turns).</summary>
	static UnitData FaceTheSlime()
	{
		// The unit is read once, but its position is read again on every pass, so a slime that
		// moves is followed.
		UnitData slime = Slime;
		for (int turn = 0; turn < 100; turn++)
		{
			int dx = slime.m_clsPos.pX - Hero.m_clsPos.pX, dy = slime.m_clsPos.pY - Hero.m_clsPos.pY;
			// Only orthogonal neighbours count. A diagonal neighbour at dx 1, dy 1 has a distance
			// of 2, so the hero keeps walking.
			if (System.Math.Abs(dx) + System.Math.Abs(dy) == 1)
			{
				// The key is chosen by the sign of dx first and of dy second, and the loop stops
				// once the hero faces the slime.
				Key(dx > 0 ? "RC" : dx < 0 ? "LC" : dy > 0 ? "CD" : "CU");
				break;
			}
			// The hero walks along x while the slime is more than one column away or on the same
			// row; otherwise it walks along y. Example: from dx 3, dy 1 the hero takes RC, RC,
			// then CD to reach dx 1, dy 0, then RC to turn. After 100 passes the slime is returned
			// even if it was never reached.
			Key(System.Math.Abs(dx) > 1 || dy == 0 ? (dx > 0 ? "RC" : "LC") : (dy > 0 ? "CD" : "CU"));
		}
		return slime;
	}

	[Fact]
	public void AFightOnTheSecondFloorEndsWithTheEnemysDeath()
	{
		Enter();
		// Setting m_ItemOnMotion to 1 leaves an item on the floor when the hero steps on it, as
		// the empty bag in the foot-command test shows, so the foot command has to do the pick-up.
		GameMain.m_OptionData.m_ItemOnMotion = 1;
		ToStairs("StairsYes");
		ArmedOnTheSecondFloor();
		Hero.m_arrEquipe[UnitData.C_EQP_RIGHT] = ItemData.Create(100, false);	// 床の剣の特性は階の乱数（時刻）で決まるので特性なしに
		// The real status is recomputed after the weapon is swapped so the attacks use item 100's
		// values.
		Hero.SetRealStatus();
		Key("RD", 2);
		// The count is checked before FaceTheSlime, because Slime indexes the enemy list and would
		// throw once the slime is dead. The loop is also capped at 100 rounds.
		for (int turn = 0; turn < 100 && GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count > 0; turn++)
		{
			FaceTheSlime();
			Key("Attack");
		}
		// The log is passed as the failure message, so a fight that never ends shows what
		// happened.
		Assert.True(GameMain.m_AdvInf.m_NowMapData.m_EnemyArray.Count == 0, Log);
		Assert.Contains("スライムを倒した：経験[3] 金[5]", Log);
		Assert.Contains("テストは3の経験値を獲得した", Log);
		Assert.Equal(3, Hero.m_clsRealStatus.m_lExp);
	}

	[Fact]
	public void AnEquippedSkillCostsStaminaAndATurnItsCommentShowsOnHold()
	{
		Enter();
		Hero.m_arrSkillNo.Add(0);
		// SkillDisp opens the skill panel so DungeonSkillButton_0 exists to be tapped.
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp", "tap DungeonSkillButton_0", "frames 12");
		// The skill leaves 95 stamina and takes exactly one turn.
		Assert.Equal(95, Hero.m_clsRealStatus.m_nNowStamina);
		Assert.Equal(1, GameMain.m_AdvInf.m_lNowTurn);
		Assert.Contains("テストの強打", Log);
		// Holding the button for 16 frames shows the skill's comment without using it, so the turn
		// count stays 1.
		Assert.Contains("DSkillCommentName: 強打", Play.Do("hold DungeonSkillButton_0 16", "show DSkillCommentName"));
		Assert.Equal(1, GameMain.m_AdvInf.m_lNowTurn);
	}

	[Fact]
	public void ASkillIsRefusedWithoutStaminaOrTheRightWeapon()
	{
		Enter();
		Hero.m_arrSkillNo.Add(0);
		Hero.m_arrSkillNo.Add(86);
		// Four stamina is too little for skill 0, and skill 86 is refused for the equipped weapon.
		// Neither refusal spends stamina or a turn.
		Hero.m_clsRealStatus.m_nNowStamina = 4;
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp");
		Play.Do("tap DungeonSkillButton_0", "frames 12");
		Assert.Contains("スタミナが足りないため発動しない", Log);
		Play.Do("tap DungeonSkillButton_1", "frames 12");
		Assert.Contains("対象外の装備のため発動しない", Log);
		Assert.Equal(4, Hero.m_clsRealStatus.m_nNowStamina);
		Assert.Equal(0, GameMain.m_AdvInf.m_lNowTurn);
	}

	[Fact]
	public void TheFootCommandsTakeAndEquipItemsAndTheMenuOpensAndCloses()
	{
		Enter();
		GameMain.m_OptionData.m_ItemOnMotion = 1;
		// RC twice and RD once from 3,4 reach the herb at 6,5.
		Key("RC", 2);
		Key("RD");
		Assert.EndsWith("薬草の上に乗った\n", Log);
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
		Play.Do("click FootCommand/GetButton ExtraButton.FootCommand_Get");
		Assert.EndsWith("薬草を拾いました\n", Log);
		Assert.Equal("薬草", ((ItemData)Assert.Single(GameMain.m_PlayerData.m_BagItemArray)).GetName());

		Play.Do("click ControlPanel/ArrowButton ExtraButton.ArrowExecute");
		Assert.EndsWith("矢、弾が持ち物にありません\n", Log);

		// Opening the menu switches to mode 2 and hides the control canvas. Return brings back
		// mode 1 and the controls.
		Play.Do("click ControlPanel/MenuButton ExtraButton.OpenMenu", "frames 2");
		Assert.Equal(2, GameMain.m_gameMode);
		Assert.False(GameMain.m_ControlCanvas.activeSelf);
		Play.Do("click UnderPanel/UnderButton_0/ReturnButton ReturnButton.ButtonSelect", "frames 2");
		Assert.Equal(1, GameMain.m_gameMode);
		Assert.True(GameMain.m_ControlCanvas.activeSelf);
		Assert.False(GameMain.m_objMenuBase.activeSelf);

		// Three RC steps and one RU step from 6,5 reach the stairs at 10,4.
		Key("RC", 3);
		Key("RU");
		Play.Do("click MessageCanvas/StairsMessage ExtraButton.StairsYes", "frames 3");
		ArmedOnTheSecondFloor();
		Assert.Contains("ショートソードの上に乗った", Log);
		Assert.Contains("ショートソードを装備しました", Log);
		Assert.EndsWith("ショートソード", Hero.m_arrEquipe[UnitData.C_EQP_RIGHT].GetName());
		// After the sword is equipped, one item is left on the second floor.
		Assert.Single(GameMain.m_AdvInf.m_NowMapData.m_ItemArray);
	}

	[Fact]
	public void TheHudButtonsShowAndHideTheirPanels()
	{
		Enter();
		GameDisp disp = GameMain.m_GameDispObject.GetComponent<GameDisp>();
		Play.Do("click ControlPanel/MapDispButton ExtraButton.MapDisp");
		Assert.False(disp.m_MiniMapPanel.activeSelf);
		Play.Do("click ControlPanel/MapDispButton ExtraButton.MapDisp");
		Assert.True(disp.m_MiniMapPanel.activeSelf);
		// These three buttons open the skill, foot and friend panels. All three are checked at
		// once after the clicks.
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp", "click ControlPanel/FootDispButton ExtraButton.FootDisp",
			"click ControlPanel/FriendDispButton ExtraButton.FriendDisp");
		Assert.True(GameMain.m_DSkillPanel.activeSelf && GameMain.m_FootCommand.activeSelf && GameMain.m_FriendPanel.activeSelf);

		// The toggle value is set first and ControlCheck then reads it. On selects the high move
		// frame count, off the low one.
		Play.Do("toggle ControlPanel/Panel/Panel/Toggle on", "click ControlPanel/Panel/Panel/Toggle ExtraButton.ControlCheck");
		Assert.Equal(UnitData.C_FRM_MOVE_HIGH, UnitData.m_MoveFrame);
		Play.Do("toggle ControlPanel/Panel/Panel/Toggle off", "click ControlPanel/Panel/Panel/Toggle ExtraButton.ControlCheck");
		Assert.Equal(UnitData.C_FRM_MOVE_LOW, UnitData.m_MoveFrame);
	}

	[Fact]
	public void TheDeckBuiltInTownIsDealtAndTheFirstFloorDrawsFromIt()
	{
		Play.ToTown();
		((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		GameMain.m_PlayerData.m_HandArray.Add(10);	// 前の冒険の手札と捨て札
		GameMain.m_PlayerData.m_GraveyardArray.Add(9);
		// Opens the character tab and the deck screen, adds waiting card 001 to the deck, then
		// goes back to the dungeon tab and enters.
		Play.Do("click UnderPanel/UnderButton_1 UnderButton.ButtonSelect", "click CharacterMenuButton_005 PublicMenuButton.ButtonSelect", "frames 2",
			"tap WaitCardPanel/Panel/WaitCardButton_001", "click CharacterDeck/AddButton ExtraButton.AddCard",
			"click UnderPanel/UnderButton_0 UnderButton.ButtonSelect", "frames 2",
			"tap DungeonMenuButton_000", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 3");
		// Entry drops the leftover hand and graveyard and draws the whole base deck of one card,
		// so the hand holds only card 1 and the draw pile is empty.
		Assert.Equal(1, (int)Assert.Single(GameMain.m_PlayerData.m_HandArray));
		Assert.Empty(GameMain.m_PlayerData.m_NowDeckArray);
		Assert.Empty(GameMain.m_PlayerData.m_GraveyardArray);
		Assert.Equal(new object[] { 1 }, GameMain.m_PlayerData.m_BaseDeckArray.ToArray());
		Assert.Contains("撃ち落しをドローしました", Log);
	}

	[Fact]
	public void AParalysisTrapSteppedOnHoldsThePlayer()
	{
		Enter();
		// A paralysis trap is built at 4,4, one step right of the start, and given a map chip so
		// the display holds an object for it.
		DungeonObject trap = new DungeonObject();
		trap.m_Value = ((TrapData)GameMain.m_TrapMaster[TrapData.C_TRAP_PARALYZE]).Create();
		trap.m_ObjectDiv = 1;
		trap.m_Pos = new Pos(4, 4);
		MapData.CellData cell = GameMain.m_AdvInf.m_NowMapData.GetCellData(trap.m_Pos);
		cell.m_Trap = trap;
		cell.m_TrapObject = GameMain.m_GameDispObject.GetComponent<GameDisp>().CreateObjectChip(trap.m_Pos, null);
		Key("RC");
		Assert.Equal("4,4", At);
		// Stepping on the trap adds exactly one status buffer.
		Assert.Single(Hero.m_clsRealStatus.m_arrBuffer);
		// While that buffer lasts, the next RC step does not move the hero.
		Key("RC");
		Assert.Equal("4,4", At);
	}

	/// <summary>
	/// Searches the message canvas and all its active descendants by name, because
	/// GetComponentsInChildren without includeInactive skips inactive objects.
	/// </summary>
	internal static bool Open(string name) { return GameObject.Find("MessageCanvas").GetComponentsInChildren<Transform>().Any(t => t.name == name); }

	[Fact]
	public void TheMenusBagTrashesAnItemOntoTheFloorAndThrowsOneBackToIt()
	{
		Enter();
		Key("RC", 2);
		Key("RD");
		Assert.Single(GameMain.m_PlayerData.m_BagItemArray);
		// Opens the menu from the game canvas, the item tab, the bag page, and the detail of bag
		// row 000. The same array is replayed after the re-pick-up.
		string[] open = { "click GameCanvas/MenuBack ExtraButton.OpenMenu", "click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "frames 2",
			"click ItemMenuButton_000 PublicMenuButton.ButtonSelect", "frames 3", "click ItemItemButton_000 ExtraButton.BagItemSelect" };
		Play.Do(open);
		Play.Do("click " + Bag + "TrashButton ExtraButton.BagItemTrash", "click UnderPanel/UnderButton_0/ReturnButton ReturnButton.ButtonSelect", "frames 3");
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
		// The trashed herb ends up on the hero's own cell.
		Assert.Equal("薬草", ((ItemData)GameMain.m_AdvInf.m_NowMapData.GetCellData(Hero.m_clsPos).m_Item.m_Value).m_strRealName);

		Play.Do("click ControlPanel/FootDispButton ExtraButton.FootDisp", "click FootCommand/GetButton ExtraButton.FootCommand_Get");
		Play.Do(open);
		// Twenty frames let the throw land before mode and floor are read.
		Play.Do("click " + Bag + "ThrowButton ExtraButton.BagItemThrow", "frames 20");
		Assert.Equal(1, GameMain.m_gameMode);
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
		// Exactly one herb lies on the floor's item list after the throw.
		Assert.Single(GameMain.m_AdvInf.m_NowMapData.m_ItemArray.ToArray(), o => ((ItemData)((DungeonObject)o).m_Value).m_strRealName == "薬草");
	}

	[Fact]
	public void AHandCardIsPlayedFromItsButtonAndAPassiveOneIsNot()
	{
		Play.ToTown();
		((Job)GameMain.m_PlayerData.m_JobInfo[48]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		GameMain.m_PlayerData.m_BaseDeckArray.Add(9);
		Play.Do("tap DungeonMenuButton_000", "click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 3");
		GameMain.m_PlayerData.m_HandArray.Insert(0, 10);
		Play.Do("click MessageCanvas/tuto1 ExtraButton.tutoNext", "click MessageCanvas/tuto1 ExtraButton.tutoNext",
			"click MessageCanvas/tuto2 ExtraButton.tutoNext", "click ControlPanel/CardDispButton ExtraButton.CardDisp");
		Assert.Equal(new object[] { 10, 9 }, GameMain.m_PlayerData.m_HandArray.ToArray());

		Play.Do("tap CardPanel/HandCardPanel/DungeonCardButton_0", "frames 10");
		// Tapping card 10 changes nothing, because a passive card is not played.
		Assert.Equal(new object[] { 10, 9 }, GameMain.m_PlayerData.m_HandArray.ToArray());
		// HP is set to 1 so that the healing from card 9 shows.
		Hero.m_clsRealStatus.m_nNowHp = 1;
		Play.Do("tap CardPanel/HandCardPanel/DungeonCardButton_1", "frames 20");
		Assert.Equal(new object[] { 10 }, GameMain.m_PlayerData.m_HandArray.ToArray());
		Assert.Equal(new object[] { 9 }, GameMain.m_PlayerData.m_GraveyardArray.ToArray());
		Assert.True(Hero.m_clsRealStatus.m_nNowHp > 1);
		// Playing the card moves it to the graveyard and leaves one button in the hand panel.
		Assert.Equal(1, GameMain.m_CardPanel.transform.Find("HandCardPanel").childCount);
	}

	[Fact]
	public void TheDefendersGracefulEvasionRaisesHisOwnCapAndAnEdgeTrapHurtsTheSameEachTime()
	{
		Enter();
		ToStairs("StairsYes");
		SecondFloor();
		UnitData slime = Slime;
		Hero.m_arrSkillNo.Add(175);	// 華麗な身のこなし（37）
		Hero.SetRealStatus();
		// With agility 1000, the misses among 100 slime attacks must fall between 70 and 90: above
		// zero but below certain.
		Hero.m_clsRealStatus.m_nAgi = 1000;
		for (int i = 0; i < 100; i++) UnitData.AtackCalc(slime, Hero, 1);
		Assert.InRange(Hero.m_DamageArray.Cast<int>().Count(d => d == 0), 70, 90);

		// Type 34 goes on the hero, and the edge trap fires twice on a slime with 100 HP. Ending
		// at 70 means 30 were taken in total.
		Hero.m_clsRealStatus.m_arrTypeList.Add(34);	// 地雷魔
		slime.m_clsRealStatus.m_nNowHp = 100;
		TrapData edge = ((TrapData)GameMain.m_TrapMaster[TrapData.C_TRAP_EDGE]).Create();
		edge.TrapEffect(slime);
		edge.TrapEffect(slime);
		Assert.Equal(70, slime.m_clsRealStatus.m_nNowHp);
	}

	[Fact]
	public void AnItemThrownAtAMonsterStandingOnAnotherLeavesThatOneOnTheFloorsList()
	{
		Enter();
		ToStairs("StairsYes");
		ArmedOnTheSecondFloor();
		Key("RD", 2);
		UnitData slime = FaceTheSlime();
		// CreateItemObject returns true once the item lies under the slime. The floor's list must
		// still hold that item after the throw.
		Assert.True(DungeonObject.CreateItemObject(slime.m_clsPos, ItemData.Create(1, false)));
		DungeonObject under = GameMain.m_AdvInf.m_NowMapData.GetCellData(slime.m_clsPos).m_Item;
		ItemData herb = ItemData.Create(1, false);
		// The herb is inserted at the front of the bag so that bag row 000 is the one thrown.
		GameMain.m_PlayerData.m_BagItemArray.Insert(0, herb);
		Play.Do("click GameCanvas/MenuBack ExtraButton.OpenMenu", "click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "frames 2",
			"click ItemMenuButton_000 PublicMenuButton.ButtonSelect", "frames 3", "click ItemItemButton_000 ExtraButton.BagItemSelect",
			"click " + Bag + "ThrowButton ExtraButton.BagItemThrow", "frames 20");
		Assert.Contains(under, GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Cast<DungeonObject>());
		Assert.DoesNotContain(GameMain.m_AdvInf.m_NowMapData.m_ItemArray.Cast<DungeonObject>(), o => o.m_Value == herb);
	}

	[Fact]
	public void QuickDrawSwapsTheTwoDaggersForTheBagsTwoGuns()
	{
		Enter();
		// Both hands hold item 110, and the bag holds two 180s followed by an 89.
		Hero.m_arrEquipe[0] = ItemData.Create(110, false);
		Hero.m_arrEquipe[1] = ItemData.Create(110, false);
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(180, false));
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(180, false));
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(89, false));
		Hero.m_arrSkillNo.Add(169);	// 早撃ち
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp", "tap DungeonSkillButton_0", "frames 20");
		Assert.Contains("テストは素早く銃を抜き発砲した", Log);
		Assert.Equal(180, Hero.m_arrEquipe[0].m_nItemId);
		Assert.Equal(180, Hero.m_arrEquipe[1].m_nItemId);
		// The daggers take the guns' places in the bag, and the 89 stays last.
		Assert.Equal("110,110,89", string.Join(",", GameMain.m_PlayerData.m_BagItemArray.Cast<ItemData>().Select(i => i.m_nItemId)));
	}

	[Fact]
	public void RuinsStrengthPartIsCappedAtSevenTenthsOfTheTargetsRemainingHp()
	{
		Enter();
		ToStairs("StairsYes");
		ArmedOnTheSecondFloor();
		Key("RD", 2);
		UnitData slime = FaceTheSlime();
		Hero.m_arrSkillNo.Add(128);	// 破滅の一撃: 力の300%、ただし残りHPの7割まで
		slime.m_clsRealStatus.m_nMaxHp = 1000;
		slime.m_clsRealStatus.m_nNowHp = 10;
		// The slime's vitality is set equal to the hero's strength and its dexterity to 10000; the
		// latter rules out a critical hit, per the comment beside it.
		slime.m_clsRealStatus.m_nVit = Hero.m_clsRealStatus.m_nStr;
		slime.m_clsRealStatus.m_nDex = 10000;	// 会心なし
		Play.Do("click ControlPanel/SkillDispButton ExtraButton.SkillDisp", "tap DungeonSkillButton_0", "frames 30");
		Assert.Contains("テストの破滅の一撃", Log);
		// The remaining HP caps the damage: 70% of 10 is 7, leaving 3. Max HP is 1000, so the cap
		// does not come from max HP.
		Assert.Equal(3, slime.m_clsRealStatus.m_nNowHp);
	}
}
