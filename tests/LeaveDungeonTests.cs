/*
 * Drives the game through scripted Play.Do commands to check each way of leaving a dungeon:
 * returning after the last floor, declining the return, dying, a continue that fails,
 * surrendering, and looping the endless dungeon. Each test starts from Play.ToTown and sets
 * GameMain state directly where playing there would take long. It then clicks through the result
 * screen and reads back gold, rank, progress, legend records and the in-run temp.dat save. Several
 * tests call Play.Restart and tap the title, which shows that what the result wrote was saved and
 * loads back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LeaveDungeonTests
{
	/// <summary>
	/// Each command names a scene object path and, for clicks, a Component.Method name. Stairs
	/// accepts the stairs prompt, so two of them take the first dungeon from floor 1 to floor 3.
	/// </summary>
	const string Stairs = "click MessageCanvas/StairsMessage ExtraButton.StairsYes";
	const string ReturnYes = "click MessageCanvas/ReturnMessage/YES ExtraButton.ReturnYes";
	const string ResultEnd = "click ResultCanvas/ResultPanel ResultDisp.ResultEnd";
	const string Surrender = "click ControlPanel/SurrenderButton ExtraButton.SurrenderButtonSelect";
	const string RC = "tap ControlPanel/ButtonPanel/RCButton";
	/// <summary>
	/// With several alerts queued, each CloseAlert brings up the next one, as the result test walks
	/// through.
	/// </summary>
	const string CloseAlert = "click MessageCanvas/AlertMessage ExtraButton.DispAlertMessage";

	/// <summary>Opens the n-th dungeon of the list and enters it.</summary>
	static void Enter(int n)
	{
		// The index is padded to three digits, so Enter(19) clicks DungeonMenuButton_019; the
		// trailing frames run before control returns to the test.
		Play.Do("click DungeonPanel_000/DungeonMenuButton_" + n.ToString("000") + " DungeonButton.ButtonSelect",
			"click MessageCanvas/DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 3");
	}

	/// <summary>In the first dungeon with 101 gold, a herb in the bag and a sword in hand.</summary>
	static void EnterWithGoldBagAndWeapon()
	{
		Play.ToTown();
		// With 101 gold, the death test's halving gives 50 because the half is rounded down, while
		// the failed continue and surrender tests expect all 101 to stay.
		GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold = 101;
		Enter(0);
		// The herb and sword are added only after entering; the leaving paths below must strip
		// them or keep them.
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(1, false));
		GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0] = ItemData.Create(100, false);
	}

	/// <summary>
	/// Returns the harness's "name: value" line for the object with the trailing newline trimmed,
	/// so it can be compared whole.
	/// </summary>
	static string Show(string path) { return Play.Do("show " + path).Trim(); }

	static string Text(string path) { return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text; }

	[Fact]
	public void ReturningFromTheLastFloorClearsTheDungeonAndBringsBackTheTown()
	{
		Play.ToTown();
		Enter(0);
		// temp.dat exists while a run is in progress; the end of this test checks that it is gone
		// after the result.
		Assert.True(File.Exists(Path.Combine(Play.SaveDir, "temp.dat")));
		// Floors 1 → 2 → 3 by two stairs, then accepting the return prompt ends the run, after
		// which the game mode is 0, the value the tests see on the result screen and in town.
		Play.Do(Stairs, "frames 2", Stairs, "frames 2", ReturnYes, "frames 2");
		Assert.Equal(0, GameMain.m_gameMode);
		Assert.Equal("RstFloorValue: 3/3", Show("RstFloorValue"));
		Assert.Equal("afterLank: Ａ", Show("afterLank"));
		Assert.Equal("beforeLank: Ａ", Show("beforeLank"));
		Assert.Equal("lankComment: 踏破して、利益を持ち帰りました", Show("lankComment"));

		// Ending the result shows the first menu and queues the alert for the dungeon this clear
		// makes available; progress 1 and legend record 0 are in place at this point.
		Play.Do(ResultEnd, "frames 2");
		Assert.True(GameMain.m_MenuArray[0].activeInHierarchy);
		Assert.Contains("AlertText: 以下の新しいダンジョンが攻略可能になりました。\\n\\n  ・緑の森", Show("MessageCanvas"));
		Assert.Equal(1, GameMain.m_PlayerData.m_Progress);
		Assert.Equal(new object[] { 0 }, GameMain.m_PlayerData.m_LegendRecord.ToArray());
		// The town layout is back: the menu base and the under panel are shown and the control
		// canvas is hidden.
		Assert.True(GameMain.m_objMenuBase.activeSelf && GameMain.m_UnderPanel.activeSelf && !GameMain.m_ControlCanvas.activeSelf);
		Assert.False(File.Exists(Path.Combine(Play.SaveDir, "temp.dat")));

		// Restarting and tapping the title reloads from disk, so these asserts show that the
		// progress and legend were saved.
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal(1, GameMain.m_PlayerData.m_Progress);
		Assert.Equal(new object[] { 0 }, GameMain.m_PlayerData.m_LegendRecord.ToArray());
	}

	[Fact]
	public void ReturnNoStaysOnTheFloor()
	{
		Play.ToTown();
		Enter(0);
		// Declining the return prompt keeps the run going: game mode 1, floor 1, the floor display
		// still present and the message closed.
		Play.Do("click MessageCanvas/ReturnMessage/NO ExtraButton.ReturnNo", "frames 2");
		Assert.Equal(1, GameMain.m_gameMode);
		Assert.Equal(1, GameMain.m_AdvInf.m_nNowFloor);
		Assert.NotNull(GameMain.m_GameDispObject);
		Assert.False(GameMain.m_MessageObject.activeSelf);
	}

	[Fact]
	public void TheResultShowsGoldExpAndRankAndTheJobReachesItsMaxLevel()
	{
		Play.ToTown();
		// The herb is in the bag before entering, so it counts as brought in (InItemGold 10). Item
		// 101, added after the stairs, counts as brought out (OutItemGold 160).
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(1, false));
		Enter(0);
		Play.Do(Stairs, "frames 2", Stairs, "frames 2");
		// 探索中に拾った品・お金、倒した敵の経験値
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(101, false));
		GameMain.m_AdvInf.m_GetGold = 40;
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_lExp = 3000;
		Play.Do(ReturnYes, "frames 2");
		string result = Play.Do("show RstExpValue", "show InItemGold", "show OutItemGold", "show GetGold", "show SumGold", "show afterLank");
		// SumGold is OutItemGold plus GetGold minus InItemGold: 160 + 40 − 10 = 190. That total
		// comes with rank S here and is stored below as the clear gold.
		Assert.Equal("RstExpValue: 3000\nInItemGold: 10\nOutItemGold: 160\nGetGold: 40\nSumGold: 190\nafterLank: Ｓ\n", result.Replace("\r", ""));

		Job job = GameMain.m_PlayerData.m_PlayerUnit.m_clsJob;
		// The job level ends one above m_nMaxLevel. The alert reports the level going from 1 to 5
		// and names the job's skill at index 1.
		Assert.Equal(job.m_nMaxLevel + 1, job.m_nJobLevel);
		Assert.Contains("レベル： 1 → 5", Text("MessageCanvas/AlertMessage/AlertText"));
		Assert.Contains("  ・" + job.m_clsSkill[1].m_strName, Text("MessageCanvas/AlertMessage/AlertText"));
		// The first CloseAlert brings up the job-level-max alert, by which time the job's first
		// skill is marked usable in m_SkillUse. The second brings up the alert naming a newly
		// selectable job, whose select flag is then 2.
		Play.Do(CloseAlert, "frames 2");
		Assert.Equal("職業レベル最大", Text("MessageCanvas/AlertMessage/AlertName"));
		Assert.True((bool)GameMain.m_PlayerData.m_SkillUse[job.m_clsSkill[0].m_nSkillIdSkill]);
		Play.Do(CloseAlert, "frames 2");
		Assert.Contains("  ・戦士", Text("MessageCanvas/AlertMessage/AlertText"));
		Assert.Equal(2, ((Job)GameMain.m_PlayerData.m_JobInfo[1]).m_nSelectFlg);

		// Closing the last alert and ending the result adds legend 1000 after 0, and writes
		// dungeon 0's clear data: rank S, gold 190, level 1, turn 0.
		Play.Do(CloseAlert, "frames 2", ResultEnd, "frames 2");
		Assert.Equal(new object[] { 0, 1000 }, GameMain.m_PlayerData.m_LegendRecord.ToArray());
		ClearData clear = ClearData.GetFromMaster(0);
		Assert.Equal(new long[] { ClearData.C_LANK_S, 190, 1, 0 },
			new long[] { clear.nClearLank, clear.nClearGold, clear.nClearLevel, clear.nClearTurn });
	}

	[Fact]
	public void TheDungeonListKeepsTheBestRecordAlsoAfterARestart()
	{
		Play.ToTown();
		Enter(0);
		// A first full clear with nothing carried leaves rank A and 0 clear gold, the record the
		// second run must not replace.
		Play.Do(Stairs, "frames 2", Stairs, "frames 2", ReturnYes, "frames 2", ResultEnd, "frames 2", CloseAlert, "frames 2");
		// 2回目は持ち込んだ薬草を使って踏破：ランクＢ(損)、良い方の記録が残り、開放も成就も増えない
		GameMain.m_PlayerData.m_BagItemArray.Add(ItemData.Create(1, false));
		Enter(0);
		// Emptying the bag after entering makes the carried herb count as brought in but never
		// brought out, so the run's total is 0 − 10 = −10 gold.
		GameMain.m_PlayerData.m_BagItemArray.Clear();
		Play.Do(Stairs, "frames 2", Stairs, "frames 2", ReturnYes, "frames 2");
		Assert.Equal("beforeLank: Ｂ", Show("beforeLank"));
		Assert.Equal("afterLank: Ｂ", Show("afterLank"));
		Assert.Equal("SumGold: -10", Show("SumGold"));
		Play.Do(ResultEnd, "frames 2");
		// No alert is queued because nothing new is opened. Progress and the legend list stay as
		// they were after the first clear.
		Assert.Empty(GameMain.m_arrDispMessage);
		Assert.Equal(1, GameMain.m_PlayerData.m_Progress);
		Assert.Equal(new object[] { 0 }, GameMain.m_PlayerData.m_LegendRecord.ToArray());

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		// After the reload the list still shows the first run's A and 0 gold, not the later B and
		// −10. The unplayed dungeon 1 shows "-" and an empty gold text.
		Assert.Equal("A", Text("DungeonPanel_000/DungeonMenuButton_000/ClearLank_before"));
		Assert.Equal("0", Text("DungeonPanel_000/DungeonMenuButton_000/ClearGold_before"));
		Assert.Equal("-", Text("DungeonPanel_000/DungeonMenuButton_001/ClearLank_before"));
		Assert.Equal("", Text("DungeonPanel_000/DungeonMenuButton_001/ClearGold_before"));
	}

	[Fact]
	public void DeathReturnEmptiesTheBagHalvesTheGoldAndShowsTheResult()
	{
		EnterWithGoldBagAndWeapon();
		// Zero HP is picked up during the following frames, which bring up the death message.
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp = 0;
		Play.Do("frames 2");
		Assert.True(GameObject.Find("MessageCanvas/MessagePanel/DeathMessage").activeInHierarchy);

		// Returning from death empties the bag and the weapon slot and halves the gold with the
		// remainder dropped: 101 / 2 = 50. The result rank is C.
		Play.Do("click MessageCanvas/MessagePanel/DeathMessage ExtraButton.DeathReturn", "frames 2");
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
		Assert.Equal(50, GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold);
		Assert.Null(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0]);
		Assert.Equal("afterLank: Ｃ", Show("afterLank"));
		Play.Do(ResultEnd, "frames 2");

		// The reload shows that the halved gold and the empty bag were saved.
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal(50, GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold);
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
	}

	[Fact]
	public void DeathCmWithoutAnAdKeepsTheGoldAndReturnsWithTheMessage()
	{
		EnterWithGoldBagAndWeapon();
		GameMain.m_PlayerData.m_PlayerUnit.m_clsRealStatus.m_nNowHp = 0;
		// With no ad, the continue button fails. The alert title is the first line of the shown
		// text. The bag and weapon are lost, but all 101 gold is kept, and the run has ended on
		// the result panel.
		Play.Do("frames 2", "click MessageCanvas/MessagePanel/DeathMessage/CMButton ExtraButton.DeathCm", "frames 2");
		Assert.Equal("MessageCanvas/AlertMessage/AlertName: コンティニュー失敗", Show("MessageCanvas/AlertMessage").Split('\n')[0]);
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
		Assert.Null(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0]);
		Assert.Equal(101, GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold);
		Assert.Equal(0, GameMain.m_gameMode);
		Assert.NotNull(GameObject.Find("ResultCanvas/ResultPanel").GetComponent<ResultDisp>());
	}

	[Fact]
	public void TheSurrenderButtonsYesLeavesTheBagAndEquipmentBehind()
	{
		EnterWithGoldBagAndWeapon();
		// Opening the surrender prompt also sets GameButton.m_KeyStopFlg; answering No must clear
		// both and leave the run and the bag as they were.
		Play.Do(Surrender);
		Assert.True(DungeonTests.Open("SurrenderMessage") && GameButton.m_KeyStopFlg);
		Play.Do("click MessageCanvas/SurrenderMessage/NO ExtraButton.SurrenderNo", "frames 2");
		Assert.False(DungeonTests.Open("SurrenderMessage") || GameButton.m_KeyStopFlg);
		Assert.Equal(1, GameMain.m_gameMode);
		Assert.Single(GameMain.m_PlayerData.m_BagItemArray);

		// Yes strips the bag and the weapon like a death return, but the gold stays at 101 and no
		// progress or legend is gained.
		Play.Do(Surrender, "click MessageCanvas/SurrenderMessage/YES ExtraButton.SurrenderYes", "frames 2");
		Assert.Equal(0, GameMain.m_gameMode);
		Assert.Empty(GameMain.m_PlayerData.m_BagItemArray);
		Assert.Null(GameMain.m_PlayerData.m_PlayerUnit.m_arrEquipe[0]);
		Assert.Equal(101, GameMain.m_PlayerData.m_PlayerUnit.m_clsBaseStatus.m_lGold);
		Assert.Equal("afterLank: Ｃ", Show("afterLank"));
		Play.Do(ResultEnd, "frames 2");
		Assert.Equal(0, GameMain.m_PlayerData.m_Progress);
		Assert.Empty(GameMain.m_PlayerData.m_LegendRecord);
	}

	[Fact]
	public void ContinueInTheEndlessDungeonStartsOverAtFloorOneAndItsClearOpensNoNewDungeon()
	{
		Play.ToTown();
		// Progress 19 is saved and reloaded before the list is used, so the dungeon at list index
		// 19 can be entered.
		GameMain.m_PlayerData.m_Progress = 19;
		SaveClass.DataSave();
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Enter(19);
		// The loop runs 49 times, taking the run from floor 1 to floor 50.
		for (int i = 1; i < 50; i++) Play.Do(Stairs);
		// 50階：開始位置の右が継続の魔法陣
		Play.Do(RC, "frames 12");
		// Stepping onto the circle opens the continue prompt and sets the key-stop flag; No must
		// clear both and leave the run on floor 50.
		Assert.True(DungeonTests.Open("ContinueMessage") && GameButton.m_KeyStopFlg);
		Play.Do("click MessageCanvas/ContinueMessage ExtraButton.ContinueNo", "frames 2");
		Assert.False(DungeonTests.Open("ContinueMessage") || GameButton.m_KeyStopFlg);
		Assert.Equal(50, GameMain.m_AdvInf.m_nNowFloor);

		// Stepping left and back right reopens the prompt. Yes raises the loop count to 1 and
		// starts again at floor 1, with a new floor display and a single child under the mask
		// panel.
		Play.Do("tap ControlPanel/ButtonPanel/LCButton", "frames 12", RC, "frames 12", "click MessageCanvas/ContinueMessage ExtraButton.ContinueYes", "frames 2");
		Assert.Equal(1, GameMain.m_AdvInf.m_DungeonLoopCnt);
		Assert.Equal(1, GameMain.m_AdvInf.m_nNowFloor);
		Assert.Equal("GameDispPanel_0001", GameMain.m_GameDispObject.name);
		Assert.Equal(1, GameObject.Find("GameCanvas/GameMaskPanel").transform.childCount);

		// 2周目の50階から帰還：踏破、周回の成就、開放されるダンジョンは無い
		for (int i = 1; i < 50; i++) Play.Do(Stairs);
		Play.Do(ReturnYes, "frames 2");
		// After two loops of 50 floors, the shown floor value is 100/100.
		Assert.Equal("RstFloorValue: 100/100", Show("RstFloorValue"));
		Play.Do(ResultEnd, "frames 2");
		// Progress moves from 19 to 20 and legend 9000 is recorded. No alert is queued, since no
		// dungeon is opened.
		Assert.Equal(20, GameMain.m_PlayerData.m_Progress);
		Assert.Equal(new object[] { 19, 9000 }, GameMain.m_PlayerData.m_LegendRecord.ToArray());
		Assert.Empty(GameMain.m_arrDispMessage);
		Assert.False(GameMain.m_MessageObject.activeSelf);
	}
}
