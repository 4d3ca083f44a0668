/*
 * Drives the town character menu through scripted input strings and checks both the text the UI
 * shows and the player data behind it. Each test starts in town, opens a page with Page, then
 * passes click, tap, toggle, type, hold, frames and show commands to Play.Do. A show command
 * returns one "name: text" line per matching object, which the assertions compare whole. Alerts
 * are read and closed with Alert, popups are found with Open, and persistence is checked either
 * through SaveClass.DataLoad or by restarting and passing the title screen.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The character menu in town: status, jobs, skills, portrait, name and deck.</summary>
public class CharacterTests
{
	/// <summary>Opens the character menu's page behind button N, then runs the commands.</summary>
	static string Page(int button, params string[] commands)
	{
		// The button number is appended to "00", so Page(5) clicks CharacterMenuButton_005; only 0
		// to 9 give three-digit names. The two frames let the new page's Start and Update run
		// before the commands look at it.
		Play.Do("click UnderPanel/UnderButton_1 UnderButton.ButtonSelect",
			"click CharacterMenuButton_00" + button + " PublicMenuButton.ButtonSelect", "frames 2");
		return Play.Do(commands);
	}

	/// <summary>Whether a popup of that name is open under MessageCanvas.</summary>
	static bool Open(string name)
	{
		// GameObject.Find builds a missing object at the root, so this never gets null;
		// enumerating the transform checks only the canvas's direct children.
		foreach (Transform t in GameObject.Find("MessageCanvas").transform)
			if (t.name == name) return true;
		return false;
	}

	/// <summary>
	/// Returns the alert's text and then dismisses it, so a later Open("AlertMessage") or Alert
	/// sees only a newly opened alert. The returned line carries the full path
	/// "MessageCanvas/AlertMessage/AlertText".
	/// </summary>
	static string Alert() { return Play.Do("show MessageCanvas/AlertMessage/AlertText", "click MessageCanvas/AlertMessage ExtraButton.DispAlertMessage"); }

	/// <summary>
	/// Read again on every use, so after Play.Restart it gives the reloaded unit, not the one from
	/// before.
	/// </summary>
	static UnitData Unit { get { return GameMain.m_PlayerData.m_PlayerUnit; } }

	[Fact]
	public void StatusPageShowsTheUnitAndOpensTheDetailPopups()
	{
		Play.ToTown("勇者");
		// Item 200 is put straight into the head slot and skill 0 is added before the page opens,
		// so the page must show 革の帽子 and 強打. CRSkillValue_1 and the empty second accessory show
		// なし.
		Unit.m_arrEquipe[UnitData.C_EQP_HED] = ItemData.Create(200, false);
		Unit.m_arrSkillNo.Add(0);
		Assert.Equal("CRNameText: 勇者\nCRJobText: 冒険者\nCRNextExpValue: 10\nCRStrValue: 3\nCRHedValue: 革の帽子\nCRAcs2Value: なし\nCRSkillValue_0: 強打\nCRSkillValue_1: なし\n",
			Page(0, "show CRNameText", "show CRJobText", "show CRNextExpValue", "show CRStrValue", "show CRHedValue", "show CRAcs2Value", "show CRSkillValue_0", "show CRSkillValue_1"));

		// The trailing 2 is the argument handed to StatusEquipeDetailDisp for the head button; the
		// popup then names the head item.
		Play.Do("click CharacterStatus(Clone)/HedButton ExtraButton.StatusEquipeDetailDisp 2");
		Assert.Equal("MessageCanvas/EquipeDetailMessage/InfItemName: 革の帽子\n", Play.Do("show EquipeDetailMessage/InfItemName"));
		Play.Do("click EquipeDetailMessage EquipeDetail.CloseDisp", "click CharacterStatus(Clone)/DetailButton ExtraButton.DispStatusDetail");
		// The detail popup must sit under MessageCanvas and the shared message object must be
		// active as well.
		Assert.True(Open("StatusDetailMessage") && GameMain.m_MessageObject.activeSelf);
	}

	[Fact]
	public void AnEmptyEquipmentSlotOpensNoDetail()
	{
		Play.ToTown();
		// The right-hand slot is empty in a new game, so the handler is expected to open nothing.
		Page(0, "click CharacterStatus(Clone)/RightButton ExtraButton.StatusEquipeDetailDisp 0");
		Assert.False(Open("EquipeDetailMessage"));
	}

	[Fact]
	public void JobPageShowsAJobItsDetailChangesToItAndLearnsItsSkill()
	{
		// Job 1 is marked selectable before the page opens; without this the detail button does
		// nothing, as AJobNotOwnedCannotBeOpenedNorTaken expects.
		Play.ToTown();
		((Job)GameMain.m_PlayerData.m_JobInfo[1]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		Assert.Equal("InfJobName: 戦士\nInfJobStrValue: 2\n", Page(1, "tap CRJobPanel/Panel/JobButton_001", "show InfJobName", "show InfJobStrValue"));

		Play.Do("click CharacterJob/DetailButton ExtraButton.JobChangeButton_Detail", "frames 1");
		Assert.Equal(MenuCharacter.C_SUB_PAGE_JOB_DTL, GameMain.m_dispSubMode);
		Assert.Equal("CRJobName: 戦士\nCRJobNextExpValue: 200\nCRJobSkillValue_0: LV1   兜割り\nCRJobSkillValue_1: LV2   ？？？\n",
			Play.Do("show CRJobName", "show CRJobNextExpValue", "show CRJobSkillValue_0", "show CRJobSkillValue_1"));
		// A long press on the first skill row is expected to bring up that skill's comment among
		// the text the bare show prints.
		Assert.Contains("DSkillCommentText: 頭を狙って叩き、まれに気絶させる", Play.Do("hold CRJobSkill_0 8", "show"));

		Play.Do("click JobDetail(Clone)/ChangeButton ExtraButton.JobChangeButton_YES");
		Assert.Equal("MessageCanvas/AlertMessage/AlertText: 職業を冒険者から戦士に変更しました。\n", Alert());
		Play.Do("click CRJobSkill_0 ExtraButton.JobSkillSet");
		Assert.Equal("MessageCanvas/AlertMessage/AlertText: 兜割りを装備しました\n", Alert());
		Play.Do("click JobDetail(Clone)/ReturnButton ExtraButton.JobChangeButton_Return", "frames 1");
		Assert.Equal(MenuCharacter.C_SUB_PAGE_JOB, GameMain.m_dispSubMode);
		Assert.Equal("CRJobNowJob: 戦士\n", Play.Do("show CRJobNowJob"));

		// Restarting and passing the title checks the new job and its learned skill were saved:
		// the learned 兜割り is stored as skill number 4.
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal("戦士", Unit.m_clsJob.m_strName);
		Assert.Equal(new ArrayList { 4 }, Unit.m_arrSkillNo);
	}

	[Fact]
	public void AJobBoundTraitWorksOnlyForItsJobsDivision()
	{
		Play.ToTown();
		ItemData sword = ItemData.Create(100, false);
		// The slot made from equipe type 22 grants trait 38 only while the job is in the warrior
		// line, so it must be off under 冒険者 and on after changing to 戦士.
		sword.m_arrSlot.Add(EquipeTypeData.GetEquipeTypeFromMaster(22).CreateEquipeType(sword)); // 戦士の誇り: 戦士系で連続攻撃(38)
		Unit.ItemGet(sword);
		Play.Do("click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "click ItemMenuButton_000 PublicMenuButton.ButtonSelect", "frames 2",
			"click ItemItemButton_000 ExtraButton.BagItemSelect", "click EquipeButton ExtraButton.BagItemEquipe", "frames 2");
		Assert.Same(sword, Unit.m_arrEquipe[UnitData.C_EQP_RIGHT]);
		Assert.False(Unit.m_clsRealStatus.CheckTypeList(38));

		((Job)GameMain.m_PlayerData.m_JobInfo[1]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		Page(1, "tap CRJobPanel/Panel/JobButton_001", "click CharacterJob/DetailButton ExtraButton.JobChangeButton_Detail", "frames 1",
			"click JobDetail(Clone)/ChangeButton ExtraButton.JobChangeButton_YES");
		Assert.Equal("戦士", Unit.m_clsJob.m_strName);
		Assert.True(Unit.m_clsRealStatus.CheckTypeList(38));
	}

	[Fact]
	public void AJobNotOwnedCannotBeOpenedNorTaken()
	{
		Play.ToTown();
		// Job 1 is never marked selectable here, so neither the detail nor the change button may
		// act: the sub page, the job name and the alert list stay as they were.
		Page(1, "tap CRJobPanel/Panel/JobButton_001", "click CharacterJob/DetailButton ExtraButton.JobChangeButton_Detail",
			"click CharacterJob/ChangeButton ExtraButton.JobChangeButton_YES", "frames 1");
		Assert.Equal(MenuCharacter.C_SUB_PAGE_JOB, GameMain.m_dispSubMode);
		Assert.Equal("冒険者", Unit.m_clsJob.m_strName);
		Assert.False(Open("AlertMessage"));
	}

	[Fact]
	public void LearningAJobSkillIsRefusedByLevelDuplicateJobAndTheEightSkillLimit()
	{
		Play.ToTown();
		((Job)GameMain.m_PlayerData.m_JobInfo[1]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		Page(1, "tap CRJobPanel/Panel/JobButton_000", "click CharacterJob/DetailButton ExtraButton.JobChangeButton_Detail", "frames 1");
		// Skill 1 needs a higher job level and is refused; skill 0 is then learned and a second
		// try at it is refused as a duplicate.
		Play.Do("click CRJobSkill_1 ExtraButton.JobSkillSet");
		Assert.Contains("職業レベルが足りないため装備できません", Alert());
		Play.Do("click CRJobSkill_0 ExtraButton.JobSkillSet");
		Alert();
		Play.Do("click CRJobSkill_0 ExtraButton.JobSkillSet");
		Assert.Contains("該当のスキルは既に装備されています", Alert());

		Play.Do("click JobDetail(Clone)/ReturnButton ExtraButton.JobChangeButton_Return", "frames 1",
			"tap CRJobPanel/Panel/JobButton_001", "click CharacterJob/DetailButton ExtraButton.JobChangeButton_Detail", "frames 1",
			"click CRJobSkill_0 ExtraButton.JobSkillSet");
		// This warrior skill is refused while the current job is still 冒険者 and 戦士 is not at its
		// highest level.
		Assert.Contains("現在の職業でこのスキルを装備するためには戦士の職業レベルを最大にしてください", Alert());

		// The unit holds one skill from the step above, so adding these seven makes eight, the
		// limit; the refusal must leave the count at eight.
		Unit.m_arrSkillNo.AddRange(new[] { 1, 2, 3, 5, 6, 7, 8 });
		Play.Do("click CRJobSkill_0 ExtraButton.JobSkillSet");
		Assert.Contains("装備中のスキル数が上限に達しているため装備できません", Alert());
		Assert.Equal(8, Unit.m_arrSkillNo.Count);
	}

	[Fact]
	public void SkillPageEquipsFiltersAndReleasesSkills()
	{
		Play.ToTown();
		// Job level 2 makes skills 0 and 3 show in the waiting list; the Active and Passive
		// buttons then filter them to 強打 and 冒険者の心得 respectively.
		Unit.m_clsJob.m_nJobLevel = 2;
		Assert.Equal("CRSCWaitPanel/Panel/WaitSkillButton_000/CRSCSkillName: 強打\nCRSCWaitPanel/Panel/WaitSkillButton_003/CRSCSkillName: 冒険者の心得\n",
			Page(2, "show CRSCWaitPanel"));
		Assert.Equal("InfSkillName: 冒険者の心得\nInfSkillDiv: パッシブ\n",
			Play.Do("tap CRSCWaitPanel/Panel/WaitSkillButton_003", "show InfSkillName", "show InfSkillDiv"));
		Assert.Equal("CRSCWaitPanel/Panel/WaitSkillButton_000/CRSCSkillName: 強打\n",
			Play.Do("click CharacterSkillChange/ActiveButton ExtraButton.DispSkill_Active", "show CRSCWaitPanel"));
		Assert.Equal("CRSCWaitPanel/Panel/WaitSkillButton_003/CRSCSkillName: 冒険者の心得\n",
			Play.Do("click CharacterSkillChange/PassiveButton ExtraButton.DispSkill_Passive", "show CRSCWaitPanel"));

		Play.Do("click CharacterSkillChange/AllButton ExtraButton.DispSkill_All", "toggle WaitSkillButton_000/EquipeCheck on",
			"toggle WaitSkillButton_003/EquipeCheck on", "click CharacterSkillChange/EquipeButton ExtraButton.SkillEquipe", "frames 1");
		Assert.Equal("CRSCSkillNumValue: 2\nCRSCEquipePanel/Panel/EquipeSkillButton_000/CRSCSkillName: 強打\nCRSCEquipePanel/Panel/EquipeSkillButton_001/CRSCSkillName: 冒険者の心得\n",
			Play.Do("show CRSCSkillNumValue", "show CRSCEquipePanel", "show CRSCWaitPanel"));
		// Loading from the save shows equipping writes the data out at once, in the order the
		// skills were picked.
		Assert.Equal(new ArrayList { 0, 3 }, SaveClass.DataLoad().m_PlayerUnit.m_arrSkillNo);

		Play.Do("toggle EquipeSkillButton_001/EquipeCheck on", "click CharacterSkillChange/ReleaseButton ExtraButton.SkillRelease", "frames 1");
		Assert.Equal(new ArrayList { 0 }, Unit.m_arrSkillNo);
		// AllRelease is expected to mark every equipped skill so the Release that follows empties
		// the list, leaving the count at 0 and the panel with no rows.
		Play.Do("click CharacterSkillChange/AllReleaseButton ExtraButton.SkillAllRelease", "click CharacterSkillChange/ReleaseButton ExtraButton.SkillRelease", "frames 1");
		Assert.Equal("CRSCSkillNumValue: 0\n", Play.Do("show CRSCSkillNumValue", "show CRSCEquipePanel"));

		Page(0, "click CharacterStatus(Clone)/SkillButton ExtraButton.MoveSkillPage", "frames 1");
		Assert.Equal(MenuCharacter.C_SUB_PAGE_SKL, GameMain.m_dispSubMode);
	}

	[Fact]
	public void ANinthSkillIsRefused()
	{
		Play.ToTown();
		// Eight skills already fill the limit, so picking one more on the skill page must raise an
		// alert and add nothing.
		Unit.m_arrSkillNo.AddRange(new[] { 1, 2, 3, 4, 5, 6, 7, 8 });
		Page(2, "toggle WaitSkillButton_000/EquipeCheck on", "click CharacterSkillChange/EquipeButton ExtraButton.SkillEquipe");
		Assert.Equal("MessageCanvas/AlertMessage/AlertText: スキルは8個までしか装備できません\n", Alert());
		Assert.Equal(8, Unit.m_arrSkillNo.Count);
	}

	[Fact]
	public void TheSneakSkillAddsTenAndAtMostTenForAgilityToTheTrapRate()
	{
		Play.ToTown();
		Unit.m_clsBaseStatus.m_nAgi = 30;
		Unit.SetRealStatus();
		int rate = Unit.m_clsRealStatus.m_nTrapRate;
		Unit.m_arrSkillNo.Add(15);	// 忍び足
		Unit.SetRealStatus();
		// At agility 30 the sneak skill adds 10 plus the capped 10 for agility, so the trap rate
		// must rise by exactly 20 after SetRealStatus recomputes it.
		Assert.Equal(rate + 20, Unit.m_clsRealStatus.m_nTrapRate);
	}

	[Fact]
	public void PortraitPageListsEveryPortraitAndChangesItAndLeavingTheGameInTownKeepsIt()
	{
		Play.ToTown();
		Page(0, "click CharacterStatus(Clone)/ImageButton ExtraButton.ImageChangeButton", "frames 1");
		Assert.Equal(MenuCharacter.C_SUB_PAGE_IMG, GameMain.m_dispSubMode);
		// Every one of the 101 portraits has an active button in the list.
		Assert.Equal(101, GameObject.Find("ImageListPanel/Panel").transform.Cast<Transform>().Count(t => t.gameObject.activeInHierarchy));

		Play.Do("click ImageButton_005 ExtraButton.ImageButton");
		Assert.Equal(5, Unit.m_nImageIndex);
		Assert.Equal("Player_005_1", Unit.m_sprImage[1].name);
		// The chosen portrait's button is drawn at full white, every other one at half grey and
		// half alpha.
		Assert.Equal(new Color(1f, 1f, 1f, 1f), GameObject.Find("ImageButton_005").GetComponent<Image>().color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), GameObject.Find("ImageButton_000").GetComponent<Image>().color);

		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal(5, Unit.m_nImageIndex);
	}

	[Fact]
	public void NameChangeFromTheStatusPageIsSavedAndNoKeepsTheName()
	{
		Play.ToTown("勇者");
		Assert.Equal("CRNameText: 英雄\n", Page(0, "click CharacterStatus(Clone)/NameButton ExtraButton.NameChangeButtonSelect",
			"type NameChangeMessage/NCMInput 英雄", "click NameChangeMessage/YES ExtraButton.NameChangeButton_YES", "show CRNameText"));
		Assert.Equal("英雄", SaveClass.DataLoad().m_PlayerUnit.m_strName);

		// NO must leave the saved name alone and close both the popup and the shared message
		// object.
		Assert.Equal("CRNameText: 英雄\n", Play.Do("click CharacterStatus(Clone)/NameButton ExtraButton.NameChangeButtonSelect",
			"type NameChangeMessage/NCMInput 村人", "click NameChangeMessage/NO ExtraButton.NameChangeButton_No", "show CRNameText"));
		Assert.False(Open("NameChangeMessage") || GameMain.m_MessageObject.activeSelf);
	}

	[Fact]
	public void DeckPageAddsReleasesAndChoosesTheSpecialCard()
	{
		Play.ToTown();
		((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		Assert.Equal("WaitCardPanel/Panel/WaitCardButton_000/CardName: はじまりのカード\nWaitCardPanel/Panel/WaitCardButton_001/CardName: 撃ち落し\nSpecialCard: 切り札：はじまりのカード\n",
			Page(5, "show WaitCardPanel/Panel/WaitCardButton_000/CardName", "show WaitCardPanel/Panel/WaitCardButton_001/CardName", "show SpecialCard"));
		Assert.Equal("InfCardName: 撃ち落し\nInfCardDiv: パッシブ\nInfJobName: 決闘者\n",
			Play.Do("tap WaitCardPanel/Panel/WaitCardButton_001", "show InfCardName", "show InfCardDiv", "show InfJobName"));

		// Two Add clicks put card 1 in the deck twice, which the first deck row shows as × 2; the
		// special card then becomes card 1, as m_SpecialCard confirms.
		Assert.Equal("DeckPanel/Panel/DeckCardButton_000/CardNum: × 2枚\nDeckNowValue: 2\nSpecialCard: 切り札：撃ち落し\n",
			Play.Do("click CharacterDeck/AddButton ExtraButton.AddCard", "click CharacterDeck/AddButton ExtraButton.AddCard",
				"click CharacterDeck/SpecialButton ExtraButton.SpecialCard",
				"show DeckPanel/Panel/DeckCardButton_000/CardNum", "show DeckNowValue", "show SpecialCard"));
		Assert.Equal(1, GameMain.m_PlayerData.m_SpecialCard);

		// Releasing the selected deck row removes one copy, so the count drops from 2 to 1 before
		// AllRelease empties it.
		Assert.Equal("DeckNowValue: 1\n", Play.Do("tap DeckPanel/Panel/DeckCardButton_000", "click CharacterDeck/ReleaseButton ExtraButton.ReleaseCard", "show DeckNowValue"));
		Assert.Equal("DeckNowValue: 0\n", Play.Do("click CharacterDeck/AllReleaseButton ExtraButton.AllReleaseCard", "show DeckNowValue", "show DeckPanel"));
	}

	[Fact]
	public void DeckTakesTwoCopiesOfACardAndNoMoreThanItsSize()
	{
		Play.ToTown();
		((Job)GameMain.m_PlayerData.m_JobInfo[Job.C_BTN_JOB_DUEL]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		Page(5, "tap WaitCardPanel/Panel/WaitCardButton_000", "click CharacterDeck/AddButton ExtraButton.AddCard",
			"click CharacterDeck/AddButton ExtraButton.AddCard", "click CharacterDeck/AddButton ExtraButton.AddCard");
		Assert.Contains("デッキ内に同じカードは２枚までしか入れれません", Alert());
		GameMain.m_PlayerData.m_DeckMax = 2;
		Play.Do("tap WaitCardPanel/Panel/WaitCardButton_001", "click CharacterDeck/AddButton ExtraButton.AddCard");
		Assert.Contains("デッキの上限を超えるためカードの追加を行えません", Alert());
		Assert.Equal(new ArrayList { 0, 0 }, GameMain.m_PlayerData.m_BaseDeckArray);
	}

	[Fact]
	public void TheDeckPageNeedsTheDuelistJob()
	{
		Play.ToTown();
		// Without the duelist job the page button only raises an alert and the sub mode never
		// becomes the deck page.
		Page(5);
		Assert.Contains("特定の職業を開放することで使用可能になります", Alert());
		Assert.NotEqual(MenuCharacter.C_SUB_PAGE_DEK, GameMain.m_dispSubMode);
	}
}
