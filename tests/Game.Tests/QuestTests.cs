/*
 * Tests the quest system against a started game. QuestFlags values persist across restarts, and
 * each quest's action answers AppearRequirement, FinishRequirement, description, progress and
 * reward from those flags. A scene load runs the check that completes quests and queues their
 * popups. Most tests call Start, which resets the host, starts the game and steps one frame so the
 * title scene's check fills Quests.currentQuests. Jobs, shops and the boyfriend map are driven
 * through their popups, and the results are read from static holders such as VisitShop and
 * VisitBoyfriend.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Quests, quest flags, jobs, shops (issue 6) and the boyfriend map's visit.
public class QuestTests
{
	[Fact]
	public void QuestFlagsSurviveARestartInBothForms()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		Assert.Equal(0, QuestFlags.GetFlag(40).intValue);
		Assert.False(bool.Parse(QuestFlags.GetFlag(41).strValue));
		// Flag 40 is written as an int and flag 41 as a bool. They are read back after
		// PlayerLoop.Reset and a second start, the bool as text through strValue.
		QuestFlags.SetFlag(40, 7);
		QuestFlags.SetFlag(41, true);
		PlayerLoop.Reset();
		StartTests.StartGame();
		Assert.Equal(7, QuestFlags.GetFlag(40).intValue);
		Assert.True(bool.Parse(QuestFlags.GetFlag(41).strValue));
	}

	static Player Main { get { return Globals.mainPlayer; } }

	// The start, then the frame in which the title scene's quest check runs.
	static void Start()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		PlayerLoop.Step();
	}

	/// <summary>
	/// Runs the quest's go action, steps a frame for the scene load, and compares the loaded level
	/// index with the expected scene.
	/// </summary>
	static void Go(Quest q, Scenes scene)
	{
		q.action.OnQuestGo();
		PlayerLoop.Step();
		Assert.Equal((int)scene, Application.loadedLevel);
	}

	[Fact]
	public void ClosetAndHomeQuestsFinishOnTheirFlagAndGoToTheirScene()
	{
		Start();
		Quest closet = Quests.GetQuest(106), home = Quests.GetQuest(110);
		Assert.Contains(closet, Quests.currentQuests);
		Assert.DoesNotContain(home, Quests.currentQuests);
		// The home quest does not appear until the closet quest has been completed once.
		Assert.False(home.action.AppearRequirement());
		Go(closet, Scenes.CLOSET);
		closet.completedOnce = true;
		Assert.True(home.action.AppearRequirement());
		QuestFlags.SetFlag(9, true);
		// Even with flag 9 set beforehand, FinishRequirement stays false after StartQuest; it
		// turns true only when flag 9 is set again after the start.
		home.StartQuest();
		Assert.False(home.action.FinishRequirement());
		Go(home, Scenes.HOME);
		// Flag 1 finishes the closet quest and flag 9 the home quest.
		QuestFlags.SetFlag(1, true);
		QuestFlags.SetFlag(9, true);
		Assert.True(closet.action.FinishRequirement() && home.action.FinishRequirement());
	}

	[Fact]
	public void ShopQuestPicksABuyableSubcategoryAndFinishesOnOnePurchase()
	{
		Start();
		Quest q = Quests.GetQuest(107);
		Assert.Contains(q, Quests.currentQuests);
		// The quest keeps its shop in flag 13 and its subcategory in flag 14. The shop must sell
		// an item of that subcategory that the player's level allows and that the player does not
		// own.
		Shop shop = Shops.GetShopById(QuestFlags.GetFlag(13).intValue);
		ItemSubcategory sub = ItemSubcategories.getSubcategory(QuestFlags.GetFlag(14).intValue);
		Assert.Contains(shop.items, i => i.subCategoryId == sub.subcategoryid && i.requiredLevel <= Main.Level && !Main.owningItems.Contains(i));
		Assert.Equal("Buy 1 " + sub.subcategoryDescription + " at " + shop.shopName, q.action.GetQuestDescription());
		Assert.Equal("0/1", q.action.GetQuestProgress());
		Go(q, Scenes.SHOP);
		Assert.Same(shop, VisitShop.shop);
		// Flag 15 at 1, one purchase, is enough to finish.
		QuestFlags.SetFlag(15, 1);
		Assert.True(q.action.FinishRequirement());

		q.StopQuest();
		Quests.currentQuests.Remove(q);
		Quest other = new Quest(109, 9, "t", "d", true, false, false, false, false, false, "Quest1", string.Empty, 0, 0, 0, -1);
		Quests.currentQuests.Add(other);
		Quests.questsList.Add(other);
		// With the quest stopped and removed and quest 109 current and listed, the shop quest no
		// longer appears, and flag 13 reads 0 afterwards.
		Assert.False(q.action.AppearRequirement());
		Assert.Equal(0, QuestFlags.GetFlag(13).intValue);
	}

	[Fact]
	public void JobQuestsPayPartOfTheJobRewardAndTheLongerOneWaitsForTheShortOne()
	{
		Start();
		Quest once = Quests.GetQuest(125), thrice = Quests.GetQuest(126);
		Assert.Contains(once, Quests.currentQuests);
		Assert.NotNull(Jobs.getJob(QuestFlags.GetFlag(11).intValue));
		// Flag 11 holds the quest's job id; forcing it to 3 fixes the description and the reward
		// of 170 coins and 75 exp.
		QuestFlags.SetFlag(11, 3);
		Assert.Equal("Work as Singing for 1 hours, 1 time", once.action.GetQuestDescription());
		Reward r = once.action.GetQuestReward();
		Assert.Equal("170|75", r.coins + "|" + r.exp);
		// Flag 12 counts jobs done. At 1 it finishes the one-time quest but not the three-time
		// one, which cannot appear yet either.
		QuestFlags.SetFlag(12, 1);
		Assert.True(once.action.FinishRequirement());
		Assert.False(thrice.action.FinishRequirement());
		Assert.False(thrice.action.AppearRequirement());

		once.completedOnce = true;
		Quests.currentQuests.Remove(once);
		// The longer quest appears only once the short one is completed and no longer current.
		Assert.True(thrice.action.AppearRequirement());
		QuestFlags.SetFlag(11, 2);
		Assert.Equal("Work as Modelling for 30 mins, 3 times", thrice.action.GetQuestDescription());
		r = thrice.action.GetQuestReward();
		Assert.Equal("180|75", r.coins + "|" + r.exp);
		// Progress reads 1/3 because flag 12 is still 1 from the short quest.
		Assert.Equal("1/3", thrice.action.GetQuestProgress());
		QuestFlags.SetFlag(12, 3);
		Assert.True(thrice.action.FinishRequirement());
	}

	[Fact]
	public void DownloadQuestRunsUntilContentIsInstalled()
	{
		Start();
		Quest q = Quests.GetQuest(133);
		Assert.Contains(q, Quests.currentQuests);
		Assert.False(q.action.FinishRequirement());
		Globals.currentDLCVersion = 2;
		Assert.True(q.action.FinishRequirement());
		Assert.False(q.action.AppearRequirement());
		// Globals.currentDLCVersion is static, so it is put back to 0 for later tests.
		Globals.currentDLCVersion = 0;
	}

	[Fact]
	public void ShopsAreFoundByIdAtRandomAndBySubcategoryWithoutHelperShops()
	{
		TestHost.Fresh();
		StartTests.StartGame();
		Assert.Equal("Secret Garden", Shops.GetShopById(3).shopName);
		Assert.Null(Shops.GetShopById(9));
		Assert.Contains(Shops.getRandomShop(), Shops.shopsList);
		// Helper shop 9 also sells item 197 but is left out, so only shops 2, 3 and 4 come back,
		// in that order.
		Shops.shopsList.Add(new Shop(9, "Helper", new List<int> { 197 }, "bgm", string.Empty, string.Empty));
		List<ItemSubcategory> dresses = new List<ItemSubcategory> { ItemSubcategories.getSubcategory(Items.getItem(197).subCategoryId) };
		Assert.Equal(new[] { 2, 3, 4 }, Shops.GetShopsWithSubcategories(dresses).Select(s => s.shopId));
		Shops.shopsList.Clear();
		// getRandomShop gives null on an empty list.
		Assert.Null(Shops.getRandomShop());
	}

	[Fact]
	public void CheckAfterASceneLoadCompletesQuestsStartsTheNextAndThePopupPays()
	{
		// Clearing first lets the count below see only this test's quest popups.
		PopupManager.ClearPopupQueue();
		Start();
		QuestFlags.SetFlag(1, true);
		QuestFlags.SetFlag(11, 3);
		QuestFlags.SetFlag(12, 1);
		// Flag 1 finishes the closet quest and flags 11 and 12 finish job quest 125; loading HOME
		// runs the check.
		SceneManager.SharedManager.LoadScene(Scenes.HOME, true);
		TestHost.BuildUICamera();
		PlayerLoop.Step();
		Quest closet = Quests.GetQuest(106);
		Assert.True(closet.completedOnce && !closet.isRunning);
		// Both finished quests leave and 110 and 126 join, while 107 and 133 keep running.
		Assert.Equal(new[] { 107, 110, 126, 133 }, Quests.currentQuests.Select(q => q.activityId).OrderBy(i => i));
		Assert.Equal(2, PopupManager.PopupCount());
		while (PopupManager.PopupCount() > 0)
			((QuestCompletePopup)PopupManager.GetLatestPopup()).OnCollectClicked();
		// Collecting both popups adds 170 to the 2000 start, matching quest 125's reward for job
		// 3.
		Assert.Equal(2000 + 170, Main.Coins);
		SceneManager.SharedManager.LoadScene(Scenes.CLOSET, true);
		PlayerLoop.Step();
		Assert.DoesNotContain(closet, Quests.currentQuests); // done and not repeating

		PlayerLoop.Reset();
		StartTests.StartGame();
		// After a restart, completion and the current list come back from saved state.
		Assert.True(Quests.GetQuest(125).completedOnce);
		Assert.Equal(new[] { 107, 110, 126, 133 }, Quests.currentQuests.Select(q => q.activityId).OrderBy(i => i));
	}

	// The finish-by-gems popup's button: too few gems ask for them; a job other than the quest's
	// does not count; the quest's job counts and completes quest 125 at the next scene load.
	[Fact]
	public void JobFinishedByGemsPaysAndCountsForTheQuestsJob()
	{
		Start();
		TestHost.BuildUICamera();
		Quest once = Quests.GetQuest(125);
		Job job = Jobs.getJob(QuestFlags.GetFlag(11).intValue), other = Jobs.jobsList.First(j => j != job);
		JobScrollListItem item = new GameObject("Job").AddComponent<JobScrollListItem>();
		// Shows the popup for job j and presses its button, stepping a frame after each so the
		// popup is shown and its result handled.
		void FinishByGems(Job j)
		{
			item.job = j;
			PopupManager.ShowFinishByGemPopup(item, j, false);
			PlayerLoop.Step();
			((FinishByGemPopup)PopupManager.GetLatestPopup()).OnFinishByGemClicked();
			PlayerLoop.Step();
		}
		Main.Gems = job.gemsToFinish - 1;
		FinishByGems(job);
		// One gem short: the ask names the full gem price, and no gems are taken.
		NotEnoughCurrencyPopup ask = Assert.IsType<NotEnoughCurrencyPopup>(PopupManager.GetLatestPopup());
		Assert.Equal("gems " + job.gemsToFinish, ask.currency + " " + ask.amount);
		Assert.Equal(job.gemsToFinish - 1, Main.Gems);
		ask.Hide();

		Main.Gems = 10;
		FinishByGems(other);
		// Finishing a job other than the quest's spends its gems but leaves flag 12 at 0.
		Assert.Equal(0, QuestFlags.GetFlag(12).intValue);
		job.timeLeft = 100;
		int coins = Main.Coins;
		FinishByGems(job);
		Assert.Equal(10 - other.gemsToFinish - job.gemsToFinish, Main.Gems);
		// Gems for both jobs are gone, the job's reward coins are paid, its time left drops to 0
		// and flag 12 counts one.
		Assert.Equal(coins + Rewards.getReward(job.rewardId).coins, Main.Coins);
		Assert.Equal(0, job.timeLeft);
		Assert.Equal(1, QuestFlags.GetFlag(12).intValue);
		SceneManager.SharedManager.LoadScene(Scenes.JOB, true);
		TestHost.BuildUICamera();
		// Loading the job scene runs the quest check, which completes quest 125.
		PlayerLoop.Step();
		Assert.True(once.completedOnce);
	}

	[Fact]
	public void BoyfriendOptionVisitsHimFromTheMap()
	{
		Start();
		TestHost.BuildUICamera();
		BoyfriendMinimapItem item = new GameObject("Boyfriend").AddComponent<BoyfriendMinimapItem>();
		item.boyfriend = Boyfriends.boyfriendsList[2];
		item.location = 3;
		PopupManager.ShowBoyfriendOptionsPopup(item, item.boyfriend, null, false);
		PlayerLoop.Step();
		((BoyfriendOptionsPopup)PopupManager.GetLatestPopup()).OnBoyfriendOptionClicked();
		PlayerLoop.Step();
		Assert.Same(Boyfriends.boyfriendsList[2], VisitBoyfriend.boyfriend);
		// The visit records the map scene, the item's location 3 and isSexy false, and then the
		// boyfriend scene loads.
		Assert.Equal("BOYFRIENDMAP 3 False", VisitBoyfriend.fromScene + " " + VisitBoyfriend.location + " " + VisitBoyfriend.isSexy);
		Assert.Equal((int)Scenes.BOYFRIEND, Application.loadedLevel);
	}
}
