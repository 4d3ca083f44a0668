/*
 * Drives the town's item screens through scripted UI commands and checks the player data they
 * change: bag use, equipping and sorting, bank moves and their persistence, shop trades, upgrades,
 * the job-locked crafting popups, the full-bag swap on a floor, and the store screen. Get and
 * Capture fill the bag directly through ItemGet. Menu, Tab and Popup open the screens. Ids turns a
 * bag or bank list into a comma-separated id string for comparison. Each test first calls
 * Play.ToTown, then builds its items, then drives the screens.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The item menu (bag, bank, shop, upgrade), the crafting popups and the store, from the town.</summary>
public class ItemTests
{
	/// <summary>
	/// Shorthand for the player data that every test reads.
	/// </summary>
	static PlayerData P { get { return GameMain.m_PlayerData; } }
	/// <summary>
	/// Gold is 0 after a fresh ToTown, as the refusal tests rely on.
	/// </summary>
	static long Gold { get { return P.m_PlayerUnit.m_clsBaseStatus.m_lGold; } }

	/// <summary>Puts items in the bag the way a pick-up does (drop: with the traits and upgrade limit of an enemy's drop).</summary>
	static void Get(bool drop, params int[] ids)
	{
		// Each id is created with the same drop flag and added in order, so the bag order follows
		// the order of the ids.
		foreach (int id in ids) P.m_PlayerUnit.ItemGet(ItemData.Create(id, drop));
	}

	/// <summary>A captured monster, as the capture skill makes it; its call item goes to the bag.</summary>
	static void Capture()
	{
		// Builds the friend step by step: an id, initial status from enemy master 0, job 61, then
		// level, skills and real status. It is added to the friend list before its call item goes
		// to the bag.
		FriendData f = FriendData.CreateFriendData("スライム", 0, new Pos(0, 0), 1, 1, 3, 4, Color.white);
		f.m_FriendId = FriendData.CreateFriendId();
		f.m_IniStatus = ((EnemyData)GameMain.m_EnemyMaster[0]).Create(0).m_EnemeyUnit.m_clsBaseStatus.Clone();
		f.m_FriendUnit.m_clsJob = Job.JobCreate(61);
		f.LevelInit();
		f.SkillSet();
		f.m_FriendUnit.SetRealStatus();
		P.m_FriendArray.Add(f);
		P.m_PlayerUnit.ItemGet(f.CreateCallItem());
	}

	/// <summary>
	/// A bag holding 110, 100 and 200 gives "110,100,200", and an empty list gives "".
	/// </summary>
	static string Ids(ArrayList items) { return string.Join(",", items.Cast<ItemData>().Select(i => i.m_nItemId)); }

	/// <summary>Opens a page of the item menu (0 bag, 1 bank, 2 shop) or runs one of its buttons.</summary>
	static string Menu(int button, params string[] then)
	{
		// "00" plus the button number only forms valid names for 0 to 9. The opening clicks'
		// output is dropped, and only the output of the commands in then is returned.
		Play.Do("click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "frames 2",
			"click ItemMenuButton_00" + button + " PublicMenuButton.ButtonSelect", "frames 3");
		return Play.Do(then);
	}

	[Fact]
	public void BagUsesEquipsSortsAndShowsTheDetail()
	{
		Play.ToTown();
		// Using item 5 raises strength by 1 and removes it, so the bag becomes "110,100,200".
		Get(false, 5, 110, 100, 200);
		int str = P.m_PlayerUnit.m_clsBaseStatus.m_nStr;
		Menu(0, "click ItemItemButton_000 ExtraButton.BagItemSelect", "click UseButton ExtraButton.BagItemUse", "frames 2");
		Assert.Equal(str + 1, P.m_PlayerUnit.m_clsBaseStatus.m_nStr);
		Assert.Equal("110,100,200", Ids(P.m_BagItemArray));

		Assert.Contains("ITRightValue: ダガー", Play.Do("click ItemItemButton_000 ExtraButton.BagItemSelect",
			"click EquipeButton ExtraButton.BagItemEquipe", "frames 2", "show ITRightValue"));
		// 片手武器の詳細: もう片方の手が空いているので差分は武器の値そのまま
		string detail = Play.Do("click ItemItemButton_000 ExtraButton.BagItemSelect", "frames 1", "show DiffStrValue",
			"click DetailButton ExtraButton.OpenBagEquipeDetail", "frames 2", "show InfItemName", "show NowStStPanel/StrLabel");
		// Detail of item 100 with the other hand free: the strength difference is the weapon's own
		// +5.
		Assert.Contains("DiffStrValue: (+5)", detail);
		Assert.Contains("EquipeDetailMessage/InfItemName: ショートソード", detail);
		Assert.Contains("NowStStPanel/StrLabel/Diff: (+5)", detail);

		// The right hand is released and the bag sorted, which puts 110 back and orders the bag by
		// id as "100,110,200".
		Play.Do("click EquipeDetailMessage EquipeDetail.CloseDisp", "click ITRightValue ExtraButton.BagItemRelease",
			"click BagSortButton ExtraButton.BagItemSort", "frames 2");
		Assert.Null(P.m_PlayerUnit.m_arrEquipe[0]);
		Assert.Equal("100,110,200", Ids(P.m_BagItemArray));
		Assert.Contains("ItemItemButton_001/ITBagItemName: ダガー", Play.Do("show ITBagItemPanel"));

		// In sort mode, choosing row 000 and then row 002 turns "100,110,200" into "110,100,200".
		Play.Do("click SortModeButton ExtraButton.BagBagSortMode", "click ItemItemButton_000 ExtraButton.BagItemSelect",
			"click ItemItemButton_002 ExtraButton.BagItemSelect", "frames 2");
		Assert.Equal("110,100,200", Ids(P.m_BagItemArray));
	}

	[Fact]
	public void AHeavyDrinkersBoostLastsForTheOneUse()
	{
		Play.ToTown();
		Get(false, 30, 30);
		int[] stamina = new int[2];
		for (int i = 0; i < 2; i++)
		{
			// Menu with no commands only opens the bag.
			Menu(0);
			// The type is added again before each use and stamina is zeroed, so the stamina read
			// afterwards is the gain of that one use.
			P.m_PlayerUnit.m_clsRealStatus.m_arrTypeList.Add(36);	// 酒豪
			P.m_PlayerUnit.m_clsRealStatus.m_nNowStamina = 0;
			Play.Do("click ItemItemButton_000 ExtraButton.BagItemSelect", "click UseButton ExtraButton.BagItemUse", "frames 2");
			stamina[i] = P.m_PlayerUnit.m_clsRealStatus.m_nNowStamina;
		}
		Assert.True(stamina[0] > 50);
		Assert.Equal(stamina[0], stamina[1]);
		// The item's master value string is unchanged after the two boosted uses.
		Assert.Equal("2;50", ItemData.Create(30, false).m_arrValue[0]);
	}

	[Fact]
	public void AnEquipmentRowReleasesItsOwnSlot()
	{
		Play.ToTown();
		Get(false, 100, 160);
		string equip = "click ItemItemButton_000 ExtraButton.BagItemSelect";
		// Row 000 is equipped twice: first the sword 100, then the shield 160, which has moved up
		// to row 000. The shield goes to the left hand.
		Assert.Contains("ITLeftValue: 木の盾", Menu(0, equip, "click EquipeButton ExtraButton.BagItemEquipe", "frames 2",
			equip, "click EquipeButton ExtraButton.BagItemEquipe", "frames 2", "show ITLeftValue"));
		// Releasing the left row frees only that slot, and the shield returns to the bag.
		Play.Do("click ITLeftValue ExtraButton.BagItemRelease", "frames 2");
		Assert.Null(P.m_PlayerUnit.m_arrEquipe[UnitData.C_EQP_LEFT]);
		Assert.Equal("ショートソード", P.m_PlayerUnit.m_arrEquipe[UnitData.C_EQP_RIGHT].GetName());
		Assert.Equal("160", Ids(P.m_BagItemArray));
	}

	[Fact]
	public void BankDepositsWithdrawsAndKeepsItAfterARestart()
	{
		Play.ToTown();
		Get(false, 200, 1, 100);
		// Bag row 000 is item 200. Checking it and banking it leaves "1,100" in the bag.
		Menu(1, "click BagBankButton_000 ExtraButton.BankItemSelect", "toggle BagBankButton_000/MoveCheck on",
			"click ITBKBankButton ExtraButton.BankItem", "frames 2");
		Assert.Equal("1,100", Ids(P.m_BagItemArray));
		Assert.Equal("200", Ids(P.m_BankItemArray));
		// The rest of the bag is banked and the bank sorted, giving "1,100,200". Bank row 001,
		// item 100, is then withdrawn, leaving 2 of the 100 places used.
		Play.Do("click ITBKAllBankButton ExtraButton.BankAllItem", "click ITBKBankButton ExtraButton.BankItem", "frames 2",
			"click ITBKBankSortButton ExtraButton.BankItemSort", "frames 2");
		Assert.Equal("1,100,200", Ids(P.m_BankItemArray));
		string shown = Play.Do("toggle BankBankButton_001/MoveCheck on", "click ITBKGetButton ExtraButton.GetBankItem", "frames 2",
			"show ITBankBankItemNumValue", "show ITBankBankItemNumMax");
		Assert.Contains("ITBankBankItemNumValue: 2", shown);
		Assert.Contains("ITBankBankItemNumMax: /100", shown);

		Play.Do("click GoldBankButton ExtraButton.OpenBankMessage", "frames 1");
		Assert.True(GameMain.m_MessageObject.activeSelf);
		Play.Do("click MessageCanvas/GoldBankMessage ExtraButton.MessageDestroy", "frames 1");
		Assert.False(GameMain.m_MessageObject.activeSelf);

		// After the restart the bag and bank match the moves made before it.
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal("100", Ids(P.m_BagItemArray));
		Assert.Equal("1,200", Ids(P.m_BankItemArray));
	}

	[Fact]
	public void ShopSellsBuysAndSellsAll()
	{
		Play.ToTown();
		Get(false, 100, 1, 200);
		// Selling bag row 000, item 100, brings gold from 0 to 60.
		string shop = Menu(2, "show ITSPShopPanel/Panel/ShopShopButton_000", "toggle BagShopButton_000/MoveCheck on",
			"click ITSPSelButton ExtraButton.ShopToSel", "frames 2");
		Assert.Contains("ShopShopButton_000/ITShopItemName: 薬草", shop);
		Assert.Contains("ShopShopButton_000/ITShopPriceA: 30G", shop);
		Assert.Equal(60, Gold);

		// Buying the herb costs 30 and appends it at the end of the bag.
		Play.Do("click ShopShopButton_000 ExtraButton.ShopItemSelect", "click ITSPBuyButton ExtraButton.ShopToBuy", "frames 2");
		Assert.Equal(30, Gold);
		Assert.Equal("1,200,1", Ids(P.m_BagItemArray));
		Play.Do("click ITSPAllSelButton ExtraButton.ShopToAllSel", "click ITSPSelButton ExtraButton.ShopToSel", "frames 2");
		// Selling everything: herb 10, item 200 for 30, herb 10, on top of 30, totals 80.
		Assert.Equal(30 + 10 + 30 + 10, Gold);
		Assert.Empty(P.m_BagItemArray);

		Get(false, 200);
		// Selling item 200 from the bag page adds 30: 80 + 30 = 110.
		Menu(0, "click ItemItemButton_000 ExtraButton.BagItemSelect", "click SelButton ExtraButton.BagToSel", "frames 2");
		Assert.Equal(110, Gold);
	}

	[Fact]
	public void ShopRefusesWithoutGoldAndWithAFullBag()
	{
		Play.ToTown();
		Assert.Contains("AlertText: お金が足りないため購入できません", Menu(2, "click ShopShopButton_000 ExtraButton.ShopItemSelect",
			"click ITSPBuyButton ExtraButton.ShopToBuy", "frames 2", "show MessageCanvas"));
		Play.Do("click AlertMessage ExtraButton.DispAlertMessage", "frames 1");
		// Twenty swords are added, one is sold for 60 gold, and one herb brings the bag back to 20
		// items, which counts as full.
		Get(false, Enumerable.Repeat(100, 20).ToArray());
		Menu(2, "toggle BagShopButton_000/MoveCheck on", "click ITSPSelButton ExtraButton.ShopToSel", "frames 2");
		Get(false, 1);
		Assert.Contains("AlertText: 持ち物がいっぱいのため購入できません", Menu(2, "click ShopShopButton_000 ExtraButton.ShopItemSelect",
			"click ITSPBuyButton ExtraButton.ShopToBuy", "frames 2", "show MessageCanvas"));
		Assert.Equal(60, Gold);
	}

	[Fact]
	public void UpgradePreviewsExecutesAndIsSaved()
	{
		Play.ToTown();
		GameMain.rnd = new System.Random(1);	// 呪いの特性が付かないドロップ
		Get(true, 100);
		Get(false, 100, 200, 1);
		// All rows are checked and then row 000, the dropped sword, is unchecked. Selling 100, 200
		// and 1 gives 60 + 30 + 10 = 100 gold, exactly the upgrade price.
		Menu(2, "click ITSPAllSelButton ExtraButton.ShopToAllSel", "toggle BagShopButton_000/MoveCheck off",
			"click ITSPSelButton ExtraButton.ShopToSel", "frames 2");
		Assert.Equal(100, Gold);
		int limit = ((ItemData)P.m_BagItemArray[0]).m_nUpgradeLimit;
		string preview = Menu(0, "click ItemItemButton_000 ExtraButton.BagItemSelect", "click UpgradeButton ExtraButton.MoveUpgradeFromBag",
			"frames 3", "type UpgradeInput 1", "frames 2", "show AfterPanel", "show UpgradeAfterNum", "show PriceCheckText");
		Assert.Contains("AfterPanel/UpgradeItemName: ショートソード+1", preview);
		ItemData after = GameMain.m_MenuArray[2].GetComponent<MenuItemDisp>().m_UpgradeAefter;
		Assert.Contains("AfterPanel/UpgradeStPanel/InfLabel/ITUGStrValue: " + after.m_clsRealStatus.m_nStr, preview);
		Assert.Contains("UpgradeAfterNum: 1 / " + limit, preview);
		Assert.Contains("PriceCheckText: 所持金より 100Gold", preview);

		Play.Do("click UpgradeExecuteButton ExtraButton.UpgradeExecute", "frames 2");
		Assert.Equal(0, Gold);
		Play.Restart();
		Play.Do("tap Title", "frames 10");
		Assert.Equal("ショートソード+1", ((ItemData)P.m_BagItemArray[0]).GetName());
		// The base strength goes from the sword's 5 to 6 after one upgrade, and the upgrade
		// survives the restart.
		Assert.Equal(6, ((ItemData)P.m_BagItemArray[0]).m_clsBaseStatus.m_nStr);
	}

	[Fact]
	public void UpgradeRefusesOverTheLimitAndWithoutGold()
	{
		Play.ToTown();
		Get(true, 100);
		((ItemData)P.m_BagItemArray[0]).SetDispDataEquipe();	// 未鑑定
		Play.Do("click UnderPanel/UnderButton_2 UnderButton.ButtonSelect", "frames 2");
		// The upgrade screen is reached from the bank page's bag row this time, not from the bag
		// page.
		Play.Do("click ItemMenuButton_001 PublicMenuButton.ButtonSelect", "frames 3", "click BagBankButton_000 ExtraButton.BankItemSelect",
			"click ITBKUpGradeButton ExtraButton.MoveUpgradeFromBank", "frames 3");
		// Asking for 51 upgrades goes over the limit, which raises the alert and disables the
		// execute button.
		string over = Play.Do("type UpgradeInput 51", "frames 2", "show MessageCanvas");
		Assert.Contains("AlertText: 対象のアイテムの強化回数が上限を超えています", over);
		Assert.False(GameObject.Find("UpgradeExecuteButton").GetComponent<Button>().enabled);

		// One upgrade with 0 gold is refused. The preview name keeps the unappraised prefix, and
		// the upgrade count stays 0.
		string poor = Play.Do("click AlertMessage ExtraButton.DispAlertMessage", "type UpgradeInput 1", "frames 2", "show AfterPanel/UpgradeItemName",
			"click UpgradeExecuteButton ExtraButton.UpgradeExecute", "frames 1", "show MessageCanvas");
		Assert.Contains("AfterPanel/UpgradeItemName: (未鑑定)ショートソード\n", poor);
		Assert.Contains("AlertText: お金が足りないため強化できません", poor);
		Assert.Equal(0, ((ItemData)P.m_BagItemArray[0]).m_nUpgradeNum);
	}

	[Fact]
	public void BankRefusesPetItemsAndAFullBank()
	{
		Play.ToTown();
		Capture();
		// The captured friend's call item is refused both from the bag page and as a checked row
		// on the bank page.
		Assert.Contains("AlertText: 倉庫に入れられないアイテムです", Menu(0, "click ItemItemButton_000 ExtraButton.BagItemSelect",
			"click BankButton ExtraButton.BagToBank", "frames 1", "show MessageCanvas"));
		Play.Do("click AlertMessage ExtraButton.DispAlertMessage");
		Assert.Contains("AlertText: 倉庫に移動できないアイテムが含まれています", Menu(1, "toggle BagBankButton_000/MoveCheck on",
			"click ITBKBankButton ExtraButton.BankItem", "frames 1", "show MessageCanvas"));
		Play.Do("click AlertMessage ExtraButton.DispAlertMessage");
		Assert.Empty(P.m_BankItemArray);

		// The call item is sold off to empty the bag.
		Menu(2, "toggle BagShopButton_000/MoveCheck on", "click ITSPSelButton ExtraButton.ShopToSel", "frames 2");
		Assert.Empty(P.m_BagItemArray);
		// Five rounds of 20 herbs, each round banked in full, fill the bank up to C_BNK_ITEM_NUM.
		for (int n = 0; n < 5; n++)
		{
			Get(false, Enumerable.Repeat(1, 20).ToArray());
			Menu(1, "click ITBKAllBankButton ExtraButton.BankAllItem", "click ITBKBankButton ExtraButton.BankItem", "frames 2");
		}
		Assert.Equal(GameMain.C_BNK_ITEM_NUM, P.m_BankItemArray.Count);
		Get(false, 1);
		// One more herb is refused because the bank is full, and it stays in the bag.
		Assert.Contains("AlertText: 移動先がいっぱいのため、これ以上移せません", Menu(1, "toggle BagBankButton_000/MoveCheck on",
			"click ITBKBankButton ExtraButton.BankItem", "frames 1", "show MessageCanvas"));
		Assert.Single(P.m_BagItemArray);
	}

	[Fact]
	public void LockedTownButtonsSayTheyCannotBeUsed()
	{
		Play.ToTown();
		// Each locked button is opened from its own tab. The alert is closed before the next
		// button so each shown text covers one button.
		foreach (string button in new[] { "ItemMenuButton_003", "ItemMenuButton_004", "ItemMenuButton_005", "CharacterMenuButton_004" })
		{
			string shown = Play.Do(Tab(button), "frames 2", "click " + button + " PublicMenuButton.ButtonSelect", "frames 1", "show MessageCanvas",
				"click AlertMessage ExtraButton.DispAlertMessage", "frames 1");
			Assert.Contains("AlertName: 使用不可", shown);
			Assert.Null(GameMain.m_ItemSelectMessage);
		}
	}

	/// <summary>The under tab of the menu that holds the town button (item or character).</summary>
	static string Tab(string button) { return "click UnderPanel/UnderButton_" + (button.StartsWith("Item") ? 2 : 1) + " UnderButton.ButtonSelect"; }

	/// <summary>Unlocks the job as a dungeon's result does, then opens the popup from its town button.</summary>
	static string Popup(int job, string button)
	{
		((Job)P.m_JobInfo[job]).m_nSelectFlg = Job.C_JOB_STATUS_OKSELECT;
		// The job flag must be set before the button is clicked. The returned text is the dump of
		// the message canvas.
		return Play.Do(Tab(button), "frames 2", "click " + button + " PublicMenuButton.ButtonSelect", "frames 2", "show MessageCanvas");
	}

	[Fact]
	public void BreakTurnsTheChosenEquipmentIntoGold()
	{
		Play.ToTown();
		Get(false, 1, 100, 200);
		// Job 10 is unlocked. The list shows only the equipment, 100 and 200, so there is no third
		// row for the herb.
		string list = Popup(10, "ItemMenuButton_003");
		Assert.Contains("BreakItemButton_000/ItemName: ショートソード", list);
		Assert.Contains("BreakItemButton_001/SubName: 30G", list);
		Assert.DoesNotContain("BreakItemButton_002", list);
		Play.Do("click BreakItemButton_001 ExtraButton.Break_Select");
		// The chosen row turns white and the other row does not.
		Assert.Equal(Color.white, GameObject.Find("BreakItemButton_001").GetComponent<Image>().color);
		Assert.NotEqual(Color.white, GameObject.Find("BreakItemButton_000").GetComponent<Image>().color);
		Assert.Contains("AlertText: 革の帽子を分解して30Gを手に入れました",
			Play.Do("click BreakMessage ExtraButton.Break_YES", "frames 1", "show MessageCanvas"));
		Assert.Equal(30, Gold);
		// Breaking item 200 gives 30 gold and removes it from the bag.
		Assert.Equal("1,100", Ids(P.m_BagItemArray));
	}

	[Fact]
	public void DrugMakesTheRecipesResult()
	{
		Play.ToTown();
		Get(false, 100, 1, 24);
		// Job 11 is unlocked. The herb 1 and item 24 are listed.
		string list = Popup(11, "ItemMenuButton_004");
		Assert.Contains("CreateDrugButton_000/ItemName: 薬草", list);
		Assert.Contains("CreateDrugButton_001/ItemName: 毒薬", list);
		Assert.Contains("AlertText: 薬草から回復薬を調合しました", Play.Do("click CreateDrugButton_000 ExtraButton.CreateDrug_Select",
			"click CreateDrugMessage ExtraButton.CreateDrug_YES", "frames 1", "show MessageCanvas"));
		// The herb is used up and the result, item 20, is added at the end of the bag. Drug
		// collection entry 0 is marked.
		Assert.Equal("100,24,20", Ids(P.m_BagItemArray));
		Assert.True(P.m_DrugCollection[0]);
	}

	[Fact]
	public void FoodMakesOneOfTheRecipesTwoResults()
	{
		Play.ToTown();
		Get(false, 30);
		// Job 12 is unlocked. Both possible results of the recipe are hidden before anything is
		// made.
		Assert.Contains("CreateFoodButton_000/SubName: → ？？？ / ？？？", Popup(12, "ItemMenuButton_005"));
		Play.Do("click CreateFoodButton_000 ExtraButton.CreateFood_Select", "click CreateFoodMessage ExtraButton.CreateFood_YES", "frames 1");
		int made = ((ItemData)P.m_BagItemArray[0]).m_nItemId;
		Assert.Contains(made, new[] { 31, 34 });
		// Which collection slot is set depends on which of the two results came out: 31 uses slot
		// 0 and 34 slot 1.
		Assert.True(P.m_CookingCollection[0][made == 31 ? 0 : 1]);
	}

	[Fact]
	public void AlchemyPowderBoughtAtTheShopAddsATraitToTheChosenEquipment()
	{
		Play.ToTown();
		// Seed 2 fixes the traits of the dropped sword. The 500 gold is spent entirely on shop row
		// 009.
		GameMain.rnd = new System.Random(2);
		Get(true, 100);
		P.m_PlayerUnit.m_clsBaseStatus.m_lGold = 500;
		Assert.Contains("ShopShopButton_009/ITShopItemName: 錬金の粉", Menu(2, "show ITSPShopPanel/Panel/ShopShopButton_009",
			"click ShopShopButton_009 ExtraButton.ShopItemSelect", "click ITSPBuyButton ExtraButton.ShopToBuy", "frames 2"));
		Assert.Equal(0, Gold);
		ItemData sword = (ItemData)P.m_BagItemArray[0];
		int traits = sword.m_arrSlot.Count;
		// The sword must have a free slot left for the powder to add a trait.
		Assert.True(traits < sword.m_nSlotNum);
		// The powder sits at row 001, behind the sword. Using it opens the list of equipment it
		// can work on.
		string list = Menu(0, "click ItemItemButton_001 ExtraButton.BagItemSelect", "click UseButton ExtraButton.BagItemUse", "frames 2", "show MessageCanvas");
		Assert.Contains("AddTypeButton_000/ItemName: ショートソード", list);
		Assert.Contains("AlertText: ショートソードに", Play.Do("click AddTypeButton_000 ExtraButton.AddType_Select",
			"click AddTypeMessage ExtraButton.AddType_YES", "frames 1", "show MessageCanvas"));
		Assert.Equal(traits + 1, sword.m_arrSlot.Count);
		// The powder is used up, and only the sword remains in the bag.
		Assert.Equal("100", Ids(P.m_BagItemArray));
	}

	[Fact]
	public void CopySkillCopiesTheChosenBook()
	{
		Play.ToTown();
		Get(false, 1, 11);
		// The popup is opened directly with skill 108. Only the book 11 is listed, not the herb.
		GameMain.ItemSelectDisp((int)GameMain.MS_KIND.TYPE_MESSAGE3, SkillData.GetSkillFromMaster(108));
		string list = Play.Do("frames 1", "show MessageCanvas");
		Assert.Contains("CreateBookButton_000/ItemName: 帰還の書", list);
		Assert.DoesNotContain("CreateBookButton_001", list);
		Play.Do("click CreateBookButton_000 ExtraButton.CreateBook_Select", "click CreateBookMessage ExtraButton.CreateBook_YES", "frames 1");
		// The copy is appended at the end, giving "1,11,11".
		Assert.Equal("1,11,11", Ids(P.m_BagItemArray));
	}

	[Fact]
	public void AFullBagSwapsTheChosenItemWithTheOneUnderfoot()
	{
		Play.ToTown();
		Get(false, Enumerable.Repeat(1, 19).ToArray());
		Get(false, 100);
		// Nineteen herbs and the sword make 20 items. The game then enters the first dungeon and
		// opens the menu.
		Play.Do("click UnderPanel/UnderButton_0 UnderButton.ButtonSelect", "frames 3", "tap DungeonMenuButton_000", "frames 2",
			"click DungeonMessage DungeonMessage.ButtonSelect_Yes", "frames 10", "click MenuButton ExtraButton.OpenMenu", "frames 3");
		// Trashing bag row 019, the sword, drops it at the hero's feet.
		Menu(0, "click ItemItemButton_019 ExtraButton.BagItemSelect", "click TrashButton ExtraButton.BagItemTrash", "frames 2",
			"click UnderPanel/UnderButton_0/ReturnButton ReturnButton.ButtonSelect", "frames 2");
		// Item 30 fills the bag back to 20, so picking up the sword asks for an item to swap.
		Get(false, 30);
		Assert.Contains("ChangeItemMessage/GuideText: ショートソードと入れ替える持ち物を選んでください", Play.Do("click ControlPanel/FootDispButton ExtraButton.FootDisp",
			"click FootCommand/GetButton ExtraButton.FootCommand_Get", "frames 2", "show MessageCanvas"));
		Play.Do("click ChangeItemButton_019 ExtraButton.ChangeItem_Select", "click ChangeItemMessage ExtraButton.ChangeItem_YES", "frames 2");
		Assert.Equal(100, ((ItemData)P.m_BagItemArray[19]).m_nItemId);
		// Choosing row 019 swaps item 30 for the sword. CheckBag returns -1 because no 30 is left
		// in the bag.
		Assert.Equal(-1, P.CheckBag(30));
		Assert.Contains("おにぎりを置いてショートソードを拾いました", Play.Do("show MessageLogText"));
	}

	[Fact]
	public void TheStoreOpensAndClosesWithoutGrantingAnything()
	{
		Play.ToTown();
		Play.Do("click UnderPanel/UnderButton_4 UnderButton.ButtonSelect", "frames 2", "click OtherMenuButton_004 PublicMenuButton.ButtonSelect", "frames 1");
		Assert.True(StoreOpen());	// 店の画面はメニューのボタンが開いたもの（Findが作ったものではない）
		Play.Do("click KakinMessage ExtraButton.OpenStore", "frames 1");
		Assert.Equal("Kakin", GameMain.m_KakinObject.transform.parent.name);
		Play.Do("click KakinMessage ExtraButton.CloseKakin", "frames 1");
		Assert.False(StoreOpen() || GameMain.m_MessageObject.activeSelf);
		Assert.Equal(0, Gold);
		// Opening and closing the store leaves the bank capacity at its default and the three
		// counters at zero.
		Assert.Equal(GameMain.C_BNK_ITEM_DEFAULT, GameMain.C_BNK_ITEM_NUM);
		Assert.Equal(0, P.m_BankNumUp + P.m_BokinUp + P.m_BokinCnt);
	}

	/// <summary>
	/// Enumerating a Transform gives only its direct children, so this checks for KakinMessage one
	/// level below the message canvas, unlike Open, which searches all active descendants.
	/// </summary>
	static bool StoreOpen() { return GameObject.Find("MessageCanvas").transform.Cast<Transform>().Any(t => t.name == "KakinMessage"); }
}
