using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start, the database and the main player (issue 4).
public class StartTests
{
	// Runs the start as scene 0 holds it, until the title scene is loaded (other tests may use it).
	internal static void StartGame()
	{
		// Gives start-up a fixed answer to its device-language query before InitDBScene runs.
		AndroidJavaObject.Answers[UtilsHelper.UtilsBridgeClass + ".getDeviceLanguage"] = "en";
		new GameObject().AddComponent<InitDBScene>();
		// Stepping is capped at 10 frames, so a start that never reaches the title scene fails the
		// assert below instead of looping forever.
		for (int i = 0; i < 10 && Application.loadedLevel != (int)Scenes.TITLE; i++)
			PlayerLoop.Step();
		Assert.Equal((int)Scenes.TITLE, Application.loadedLevel);
	}

	/// <summary>
	/// Re-reads Globals.mainPlayer on each use, so after the restart it returns the newly loaded
	/// player and not the one held before.
	/// </summary>
	static Player Main { get { return Globals.mainPlayer; } }

	[Fact]
	public void StartSeedsTheDatabaseThenLoadsWhatWasSaved()
	{
		// The returned directory is where the database file must appear.
		string dir = TestHost.Fresh();
		StartGame();
		Assert.True(File.Exists(Path.Combine(dir, "game.db")));
		// On a first start each catalogue holds exactly what its initial list seeds, with 4 shops.
		Assert.Equal(InitialItemsList.initialItemsList.Count, Items.allItems.Count);
		Assert.Equal(Rewards.initialRewardsList.Length, Rewards.rewardsList.Count);
		Assert.Equal(4, Shops.shopsList.Count);
		Assert.Equal(Boyfriends.initialBoyfriendsList.Count, Boyfriends.boyfriendsList.Count);
		Assert.Equal(0, Main.Coins);
		// Kept to compare after the second start, to show the same saved player came back and no
		// new one was made.
		string gameId = Main.GameId;
		// A reward popup's coins, gems and hair colour, that colour worn, a first purchase of gems from
		// the device and one that grants nothing: each is in the database at once.
		TestHost.BuildUICamera();
		PopupManager.ShowRewardPopup(new Reward(999, -1, 250, 5, 0, 0, "2", new Skill(new int[5])), false);
		EvsarixTests.Collect();
		// LoadMainPlayer reads the player from the database, so 250 shows the popup's coins were
		// written at once, not only held in memory.
		Assert.Equal(250, Player.LoadMainPlayer().Coins);
		Main.wearItem(Items.getItem(2));
		Assert.Contains("2", Items.itemListToString(Player.LoadMainPlayer().wearingItems).Split(','));
		// The record is cleared so the two purchases below build exactly "gem10,ticket1".
		Globals.isIAP = false;
		Globals.iapRecord = string.Empty;
		EvsarixTests.Purchase("onProductPurchaseComplete", "gem10", "gem", 10);
		EvsarixTests.Collect();
		EvsarixTests.Purchase("onProductPurchaseComplete", "ticket1", "ticket", 1);
		// Nulling the in-memory record before LoadMainPlayer proves that the value asserted next
		// comes from the database.
		Globals.iapRecord = null;
		Player.LoadMainPlayer();
		Assert.Equal("gem10,ticket1", Globals.iapRecord);
		// Snapshots taken as strings, so the comparison after the restart is by value and not
		// against the same lists.
		string items = Items.itemListToString(Main.owningItems), worn = Items.itemListToString(Main.wearingItems);

		// Resetting the loop and dropping the main player, without calling Fresh, makes the second
		// StartGame run against the existing database.
		PlayerLoop.Reset();
		Globals.mainPlayer = null;
		StartGame();
		Assert.Equal(gameId, Main.GameId);
		Assert.Equal("250 25 gem10,ticket1", Main.Coins + " " + Main.Gems + " " + Globals.iapRecord);
		Assert.Equal(items + " " + worn, Items.itemListToString(Main.owningItems) + " " + Items.itemListToString(Main.wearingItems));
		Assert.Contains(Items.getItem(2), Main.wearingItems);
		// An unchanged item count shows the second start loaded the catalogue and did not seed it
		// a second time on top of it.
		Assert.Equal(InitialItemsList.initialItemsList.Count, Items.allItems.Count);
	}

	[Fact]
	public void CataloguesSurviveSaveThenLoad()
	{
		TestHost.Fresh();
		StartGame();
		Items.allItems.Add(new Item(900, "It's new", false, 9, 2, 300, 4, 5, 6, 7, 8, 9, 1, "top_900", "tex", "col"));
		Rewards.getReward(1).coins = 77;
		Shops.shopsList.Add(new Shop(9, "Helper", new List<int> { 93, 900 }, "bgm", string.Empty, "9,10"));
		Boyfriends.GetBoyfriend(1).flirtExp = 33;
		// Cleared so that Assert.Single after loading sees only the feature added here.
		Features.featuresList.Clear();
		Features.featuresList.Add(new Feature(5, "Sale \"5\"", "shopsubcat", 1, 2, 30, "2020-1-1|2030-1-1", new List<int> { 93 }, new List<int> { 9 }, new List<int> { 9, 10 }, new List<string> { "gem1" }));
		ItemConflicts.allConflictDBs.Add(new ItemConflictDB(93, 94, ItemConflicts.ConflictType.I2I, ItemConflicts.ConflictAction.NOTHING));
		// An item rule beside the seeded dress/top one for the same ids, and one naming an item that is gone.
		ItemConflicts.allConflictDBs.Add(new ItemConflictDB(9, 10, ItemConflicts.ConflictType.I2I, ItemConflicts.ConflictAction.NOTHING));
		ItemConflicts.allConflictDBs.Add(new ItemConflictDB(93, 9999, ItemConflicts.ConflictType.I2I, ItemConflicts.ConflictAction.DESTROY));
		// A kept pack saved again with a dotted version and a new level.
		DLCConfigs.allDlcConfigs.Add(new DLCConfig { dlcId = 3, dlcVersion = "1.1.0", dlcLevel = 1, dlcContent = "{}" });
		DLCConfigs.Save();
		DLCConfigs.allDlcConfigs.Clear();
		// The version and isAppUpdate asserted after loading ("1'1", True) match this content's
		// JSON and not the dlcVersion field ("1.1.0"), while the level comes from the field (2).
		DLCConfigs.allDlcConfigs.Add(new DLCConfig { dlcId = 3, dlcVersion = "1.1.0", dlcLevel = 2, dlcContent = "{\"dlcId\":\"3\",\"dlcVersion\":\"1'1\",\"isAppUpdate\":\"1\",\"dlcItems\":{}}" });
		Friends.AddFriend(new Player(77, "F77", "Ann", 2, "93,94", "94", "pic", new Skill(3, 1, 0, 0, 2), 1));
		// Every save runs before any load, so each Load reads the database rather than state left
		// in memory.
		Items.Save(); Rewards.Save(); Shops.Save(); Boyfriends.Save(); Features.Save(); ItemConflicts.Save(); DLCConfigs.Save();

		Items.Load(); Rewards.Load(); Shops.Load(); Boyfriends.Load(); Features.Load(); ItemConflicts.Load(); DLCConfigs.Load(); Friends.Load();
		Item item = Items.getItem(900);
		Assert.Equal("It's new|False|9|2|300|4|5|6|7|8|9|1|top_900|tex|col", string.Join("|", item.itemName, item.visibility, item.subCategoryId, item.brandId, item.price, item.gems, item.requiredLevel, item.featureId, item.sexy, item.lively, item.rewardId, item.dlcId, item.meta, item.texMeta, item.colorMeta));
		Assert.Equal(77, Rewards.getReward(1).coins);
		Shop shop = Shops.GetShopById(9);
		Assert.Equal("93,900|bgm|9,10", Items.itemListToString(shop.items) + "|" + shop.bgmFilename + "|" + shop.hideSubcats);
		Assert.Equal(33, Boyfriends.GetBoyfriend(1).flirtExp);
		// Boyfriend 1's seeded reward ids come back in the same order after the flirtExp change is
		// saved.
		Assert.Equal("37,26,42", Boyfriends.intListToString(Boyfriends.GetBoyfriend(1).rewardIds));
		Feature f = Assert.Single(Features.featuresList);
		// The type was saved as "shopsubcat" and reads back as SHOPSUBCAT.
		Assert.Equal("Sale \"5\"|SHOPSUBCAT|30|9,10|gem1", string.Join("|", f.featureName, f.featureType, f.discount, Features.intListToString(f.subcategoryIds), f.iapPackageIds[0]));
		Assert.NotNull(ItemConflicts.getConflictDB(93, 94, ItemConflicts.ConflictType.I2I));
		// The seeded rule for items 9 and 10 is still found under S2S beside the new I2I rule for
		// the same ids.
		Assert.NotNull(ItemConflicts.getConflictDB(9, 10, ItemConflicts.ConflictType.S2S));
		// All three added rules survive loading, including the one naming the missing item 9999.
		Assert.Equal(ItemConflicts.initialConflictDBs.Count + 3, ItemConflicts.allConflictDBs.Count);
		DLCConfig dlc = Assert.Single(DLCConfigs.allDlcConfigs);
		Assert.Equal("1'1|2|True", dlc.dlcVersion + "|" + dlc.dlcLevel + "|" + dlc.isAppUpdate);
		Player friend = Assert.Single(Friends.friends);
		Assert.Equal("Ann|2|93,94|94|3,1,0,0,2|1", string.Join("|", friend.Name, friend.CurrentBoyfriendId, Items.itemListToString(friend.owningItems), Items.itemListToString(friend.wearingItems), Skill.GetSkillAsString(friend.getSkill()), friend.TitleSkill));
	}

	[Fact]
	public void RewardClaimFillsTheMainPlayerOnceItsRemainderAllows()
	{
		TestHost.Fresh();
		StartGame();
		Reward r = Rewards.getReward(1);
		// A remainder of 2 allows two claims. After them the saved remainder is 0, and a third
		// claim adds nothing (coins stay 20).
		r.remainder = 2;
		r.coins = 10; r.gems = 2; r.exp = 30; r.energy = 5;
		r.itemIds = "{93:1|101:1}";
		r.skills = new Skill(5, 3, 9, 9, 20);
		r.claim();
		r.claim();
		// The player starts at 0 coins, so each value is twice the reward: 2×10, 2×2, 2×30, 2×5.
		Assert.Equal("20|4|60|10", string.Join("|", Main.Coins, Main.Gems, Main.Exp, Main.Energy));
		// The single match shows that two claims of item 93 still leave one copy owned.
		Assert.Single(Main.owningItems.FindAll(i => i.itemId == 93));
		Assert.Contains(Items.getItem(101), Main.owningItems);
		// Each claim stops at the next tier: acting 1 -> 3 -> 8 (< 30), modelling 0 -> 3 -> 5,
		// singing 0 -> 15 -> 30; types 2 and 3 have no tiers.
		Assert.Equal("8,5,0,0,30", Skill.GetSkillAsString(Main.getSkill()));
		// Reloading from the database shows each claim saved the lowered remainder.
		Rewards.Load();
		Assert.Equal(0, Rewards.getReward(1).remainder);

		Rewards.getReward(1).claim();
		Assert.Equal(20, Main.Coins);
		// A remainder of -1 never runs out: two claims add 1 coin each (20 → 22), and the
		// remainder stays -1.
		Reward always = new Reward(999, -1, 1, 0, 0, 0, string.Empty, new Skill(0, 0, 0, 0, 0));
		always.claim();
		always.claim();
		Assert.Equal(22, Main.Coins);
		Assert.Equal(-1, always.remainder);
	}

	[Fact]
	public void ExpGivesTheLevelAndTheProgressToTheNext()
	{
		TestHost.Fresh();
		StartGame();
		Assert.Equal(0, Main.Level);
		// 300 exp puts the player on level 2, whose bounds are 120 and 510. With no argument
		// InverseLerp uses the main player's exp: (300 − 120) / 390 ≈ 0.4615.
		Main.GainExp(300);
		Assert.Equal(2, Main.Level);
		Assert.Equal((300f - 120) / (510 - 120), ExpTable.InverseLerp(), 4);
		// 600 falls between 510 and 1250, giving 90 / 740 ≈ 0.1216. Exp past the table's end
		// clamps to 1.
		Assert.Equal((600f - 510) / (1250 - 510), ExpTable.InverseLerp(600), 4);
		Assert.Equal(1f, ExpTable.InverseLerp(100000000));
		Main.GainExp(100000000);
		// The level stops at the table's last index however much exp is given.
		Assert.Equal(ExpTable.initialExpTable.Length - 1, Main.Level);
		Assert.Equal(1f, ExpTable.InverseLerp());
	}

	[Fact]
	public void WearingADressTakesOffTopAndSkirtAndHairAltersAHat()
	{
		TestHost.Fresh();
		StartGame();
		Main.wearItem(Items.getItem(197));
		Assert.Equal(new[] { 107, 108, 197 }, new[] { 9, 13, 10 }.Select(s => Main.wearingItemOfSubcategory(ItemSubcategories.getSubcategory(s)).itemId));
		// With dress 197 worn, item 434 needs its alternative. Wearing 91 removes that need.
		Assert.True(ItemConflicts.NeedToAlternative(Items.getItem(434), Main));
		Main.wearItem(Items.getItem(91));
		Assert.False(ItemConflicts.NeedToAlternative(Items.getItem(434), Main));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FriendFromAServerTableIsSavedAndLoadedBack(bool full)
	{
		TestHost.Fresh();
		StartGame();
		// Only the id and gameId are set here. When full is false the rest load as defaults: name
		// "N" + gameId, boyfriend -1, the default item lists, skills 1,0,0,0,0, zero meta values
		// and empty social ids.
		Hashtable fh = new Hashtable { { "playerId", "42" }, { "gameId", "G42" } };
		if (full)
		{
			fh["playerName"] = "Bea"; fh["boyfriendId"] = "3"; fh["purchasedItems"] = "93,101"; fh["wearingItems"] = "101";
			fh["skills"] = "4,0,2,0,1"; fh["skillTitle"] = "4";
			// Meta and social rows are nested tables keyed "0", "1", "2".
			fh["playerMeta"] = new Hashtable {
				{ "0", new Hashtable { { "metaKey", "rougeAlpha" }, { "intValue", "40" } } },
				{ "1", new Hashtable { { "metaKey", "eyeShadowAlpha" }, { "intValue", "50" } } },
				{ "2", new Hashtable { { "metaKey", "dlcVersion" }, { "intValue", "2" } } } };
			fh["playerSocial"] = new Hashtable {
				{ "0", new Hashtable { { "socialNetworkId", "fb1" }, { "socialNetworkType", "facebook" } } },
				{ "1", new Hashtable { { "socialNetworkId", "gp1" }, { "socialNetworkType", "google" } } },
				{ "2", new Hashtable { { "socialNetworkId", "tw1" }, { "socialNetworkType", "twitter" } } } };
		}
		Friends.AddFriend(fh);
		// Cleared so Load has to rebuild the friend from the database.
		Friends.friends.Clear();
		Friends.Load();
		Player f = Assert.Single(Friends.friends);
		string got = string.Join("|", f.playerId, f.Name, f.CurrentBoyfriendId, Items.itemListToString(f.owningItems), Items.itemListToString(f.wearingItems),
			Skill.GetSkillAsString(f.getSkill()), f.TitleSkill, f.RougeAlpha, f.EyeShadowAlpha, f.PlayerDLCVersion, f.facebookElement.socialId, f.googlePlusElement.socialId, f.twitterElement.socialId);
		Assert.Equal(full ? "42|Bea|3|93,101|101|4,0,2,0,1|4|40|50|2|fb1|gp1|tw1"
			: "42|NG42|-1|" + Globals.DEFAULT_purchasedItems + "|" + Globals.DEFAULT_wearingItems + "|1,0,0,0,0|0|0|0|0|||", got);
	}
}
