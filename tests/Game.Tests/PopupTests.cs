/*
 * Drives the static PopupManager through a test host and checks the queue, each popup's position,
 * depth and layer, and the UI camera's event mask. Each test first calls Fresh to reset shared
 * state, then shows popups through the Show…Popup calls and advances frames with PlayerLoop.Step.
 * The class registers itself as the manager's callback, so Show and Hide notifications land in
 * heard. State lives in static fields of PopupManager, SceneManager and the player, so every test
 * starts with Fresh, and several depend on the title scene having been started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Popups, the loading flower and the back button (issue 5).
public class PopupTests : PopupManagerCallbackInterface
{
	/// <summary>
	/// Callback notifications as "Show name" or "Hide name", in the order the manager raises them;
	/// other popups report here too, so the first test filters by suffix.
	/// </summary>
	readonly List<string> heard = new List<string>();
	void PopupManagerCallbackInterface.OnPopupManagerShowPopup(GameObject popup) { heard.Add("Show " + popup.name); }
	void PopupManagerCallbackInterface.OnPopupManagerHidePopup(GameObject popup) { heard.Add("Hide " + popup.name); }

	/// <summary>
	/// Resets the host and both queues and sets the static depth counter to -500, so stacked popups
	/// get the z values checked below (-500, then -550). It optionally starts the game and builds
	/// the UI camera last.
	/// </summary>
	static void Fresh(bool start)
	{
		TestHost.Fresh();
		PopupManager.ClearPopupQueue();
		PopupManager.pendingPopupQueue.Clear();
		// Popups that other tests left behind were destroyed without moving the depth back.
		typeof(PopupManager).GetField("latestZIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -500f);
		if (start)
			StartTests.StartGame();
		TestHost.BuildUICamera();
	}

	/// <summary>
	/// Null when the queue is empty, as checked after HideAllPopup.
	/// </summary>
	static Popup Top { get { return PopupManager.GetLatestPopup(); } }

	[Fact]
	public void QueueShowsPopupsInTurnAndStacksOnTopOnes()
	{
		Fresh(true); // the title scene is still loading
		PopupManager.SetCallback(this);
		// Registering twice must still add the callback once: the filtered heard list below
		// expects exactly one Show and one Hide for MessagePopup.
		PopupManager.SetCallback(this);
		try
		{
			// A non-stacking popup shown during the load is held back, so the count stays 0 until
			// the next frame.
			PopupManager.ShowInformationPopup("hi", false);
			Assert.Equal(0, PopupManager.PopupCount());
			PlayerLoop.Step();
			Assert.True(PopupManager.HasPopup("InformationPopup"));
			Popup info = Top;
			// The first non-stacking popup sits at z -100 and takes popupEventMask as its layer.
			Assert.Equal(new Vector3(0, 0, -100), info.transform.localPosition);
			Assert.Equal(Popup.popupEventMask, info.gameObject.layer);

			// A second non-stacking popup waits behind the first at index 1, parked off screen at
			// x -1000.
			PopupManager.ShowMessagePopup(false);
			Popup message = PopupManager.popupQueue[1];
			Assert.Equal(-1000f, message.transform.localPosition.x);
			// Stacking popups (true) go on top, starting at z -500 and stepping by -50 each; every
			// popup below the top drops to layer 0.
			PopupManager.ShowRatingPopup(true);
			Popup rating = Top;
			PopupManager.ShowKeepLookPopup(true);
			Assert.Equal(4, PopupManager.PopupCount());
			Assert.Equal(-500f, rating.transform.localPosition.z);
			Assert.Equal(-550f, Top.transform.localPosition.z);
			Assert.Equal(0, info.gameObject.layer);
			Assert.Equal(0, rating.gameObject.layer);

			// Hiding the top hands the event layer, 10, back to the popup now on top.
			Top.Hide();
			Assert.Same(rating, Top);
			Assert.Equal(10, rating.gameObject.layer);
			rating.Hide();
			// With both stacked popups and the first one gone, the waiting message popup moves to
			// the front at x 0, z -100.
			info.Hide();
			Assert.Same(message, Top);
			Assert.Equal(new Vector3(0, 0, -100), message.transform.localPosition);
			message.Hide();
			Assert.Equal(new[] { "Show MessagePopup", "Hide MessagePopup" }, heard.Where(h => h.EndsWith("MessagePopup")));

			PopupManager.ShowRatingPopup(false);
			PopupManager.ShowKeepLookPopup(true);
			// HideAllPopup empties the queue at once; the objects are gone only after a frame, as
			// the Find below shows.
			PopupManager.HideAllPopup();
			Assert.Equal(0, PopupManager.PopupCount());
			Assert.Null(Top);
			PlayerLoop.Step();
			Assert.Null(GameObject.Find("UICamera/Anchor/RatingPopup"));

			// A popup destroyed while queued is taken out too.
			PopupManager.ShowKeepLookPopup(true);
			// The object is destroyed outside the manager. HideAllPopup then runs on a worker task
			// with a 5 second limit, so if it never returns the test fails instead of stalling.
			UnityEngine.Object.Destroy(Top.gameObject);
			PlayerLoop.Step();
			Assert.True(System.Threading.Tasks.Task.Run(PopupManager.HideAllPopup).Wait(5000));
			Assert.Equal(0, PopupManager.PopupCount());

			// A scene load takes the old scene's popups out of the queue.
			PopupManager.ShowRatingPopup(false);
			// Loading HOME drops the rating popup shown in the old scene.
			SceneManager.SharedManager.LoadScene(Scenes.HOME, true);
			Assert.Equal(0, PopupManager.PopupCount());
		}
		finally
		{
			// The manager is static, so removing the callback in finally stops this instance from
			// hearing later tests' popups.
			PopupManager.RemoveCallback(this);
		}
	}

	// Every Show…Popup method, each shown on top; ints are 2 so the Type2 variants load too.
	[Fact]
	public void EveryPopupOpensFromItsPlaceholder()
	{
		// With no game started, popups are counted right after each call, with no frame stepped.
		Fresh(false);
		GameObject host = new GameObject();
		// Arguments are chosen by parameter type; a type not listed gets null.
		Dictionary<Type, object> values = new Dictionary<Type, object> {
			{ typeof(int), 2 }, { typeof(bool), true }, { typeof(string), "text" },
			{ typeof(Reward), Rewards.initialRewardsList[0] }, { typeof(Quest), Quests.initialQuestsList[0] },
			{ typeof(List<Reward>), new List<Reward>() },
			{ typeof(InputManager), host.AddComponent<InputManager>() },
			{ typeof(BoyfriendMinimapItem), host.AddComponent<BoyfriendMinimapItem>() },
			{ typeof(JobScrollListItem), host.AddComponent<JobScrollListItem>() } };
		// Loading flower methods and ShowLatestPopup are left out. Every other public static Show
		// method is invoked, and each must add exactly one popup for the count check.
		MethodInfo[] shows = typeof(PopupManager).GetMethods(BindingFlags.Public | BindingFlags.Static)
			.Where(m => m.Name.StartsWith("Show") && !m.Name.Contains("Loading") && m.Name != "ShowLatestPopup").ToArray();
		foreach (MethodInfo m in shows)
			m.Invoke(null, m.GetParameters().Select(p => values.TryGetValue(p.ParameterType, out object v) ? v : null).ToArray());
		Assert.Equal(shows.Length, PopupManager.PopupCount());
		Assert.True(PopupManager.HasPopup("DLCAskPopup") && PopupManager.HasPopup("ChooseGiftPopupType2") && PopupManager.HasPopup("TutorialPopup2"));
		PopupManager.HideAllPopup();
		Assert.Equal(0, PopupManager.PopupCount());
	}

	[Fact]
	public void LoadingFlowerBlocksInputUntilHidden()
	{
		Fresh(false);
		// eventReceiverMask is how the flower blocks input. 1024 is 1 << 10, so only layer 10 gets
		// events while it shows, and -1 sets every bit again.
		UICamera cam = GameObject.Find("UICamera").GetComponent<UICamera>();
		PopupManager.ShowLoadingFlower();
		// A second call keeps one flower, since Find finds none after a single hide, and sets its
		// description to the new text.
		PopupManager.ShowLoadingFlower("Wait");
		PlayerLoop.Step();
		Assert.Equal(1024, (int)cam.eventReceiverMask);
		Assert.Equal("Wait", GameObject.Find("UICamera/Anchor/LoadingFlower(Clone)/Description").GetComponent<UILabel>().text);
		PopupManager.HideLoadingFlower();
		// The mask comes back in the same call, while the object is destroyed only on the next
		// frame.
		Assert.Equal(-1, (int)cam.eventReceiverMask);
		PlayerLoop.Step();
		Assert.Null(GameObject.Find("UICamera/Anchor/LoadingFlower(Clone)"));

		PopupManager.ShowSmallLoadingFlower();
		// Two calls still leave one half-scale small flower. After Hide clears the reference and a
		// frame passes, the anchor has no children left.
		PopupManager.ShowSmallLoadingFlower();
		Assert.Equal(0.5f, PopupManager.smallLoadingFlower.transform.localScale.x);
		PopupManager.HideSmallLoadingFlower();
		Assert.Null(PopupManager.smallLoadingFlower);
		PlayerLoop.Step();
		Assert.Equal(0, GameObject.Find("UICamera/Anchor").transform.childCount);
	}

	/// <summary>
	/// One Escape press and one frame, so the back-key handling sees it.
	/// </summary>
	static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Step();
	}

	[Fact]
	public void BackKeyClosesThePopupElseGoesUpElseAsksToQuit()
	{
		Fresh(true);
		PlayerLoop.Step();
		PopupManager.ShowSettingsPopup(false);
		// With a popup open, Back only closes it and the scene stays TITLE.
		Back();
		Assert.Equal(0, PopupManager.PopupCount());
		Assert.Equal((int)Scenes.TITLE, Application.loadedLevel);

		Back(); // TITLE's parent is the start: ask
		QuitGamePopup quit = Assert.IsType<QuitGamePopup>(Top);
		// The cross closes the quit popup without quitting.
		quit.OnCrossClicked();
		Assert.Equal(0, PopupManager.PopupCount());
		// This Back opens the quit popup again, so the next one is taken by the popup.
		Back();
		Back(); // closes it as its cross does
		Assert.Equal(0, PopupManager.PopupCount());

		SceneManager.SharedManager.LoadScene(Scenes.CLOSET, true);
		PlayerLoop.Step();
		// From CLOSET with no popup, Back goes up to HOME.
		Back();
		Assert.Equal((int)Scenes.HOME, Application.loadedLevel);
		SceneManager.SharedManager.LoadScene(Scenes.TITLE, true);
		PlayerLoop.Step();
		TestHost.BuildUICamera();
		Back();
		// Quit on the popup ends the player loop, seen through HasQuit.
		Assert.IsType<QuitGamePopup>(Top).OnQuitClicked();
		Assert.True(PlayerLoop.HasQuit);
	}

	[Fact]
	public void AtmTermsNameTheCurrencies()
	{
		Fresh(false);
		PopupManager.ShowATMTermsPopup(false);
		PlayerLoop.Step();
		Assert.Equal(-648f, Top.transform.localPosition.y, 2); // sliding in: 0.19 of 800 eased
		// The slide in takes ten frames in all. Going out mirrors it: nine frames give -648, and
		// the tenth reaches -800 and destroys the object.
		PlayerLoop.Step(9);
		Assert.Equal(0f, Top.transform.localPosition.y);
		Assert.Equal("*  Exchange coins for gems at the ATM.\r\n\r\n*  coins and gems are kept in your account.\r\n\r\n"
			+ "*  An exchange cannot be undone.\r\n\r\n*  Rates may change at any time.", ((ATMTermsPopup)Top).descObj.GetComponent<UISysFontLabel>().Text);

		// Hidden: out of the queue at once, sliding out, then gone.
		Transform atm = Top.transform;
		Top.Hide();
		Assert.Equal(0, PopupManager.PopupCount());
		PlayerLoop.Step(9);
		Assert.Equal(-648f, atm.localPosition.y, 2);
		Assert.NotNull(GameObject.Find("ATMTermsPopup"));
		PlayerLoop.Step();
		Assert.Equal(-800f, atm.localPosition.y);
		Assert.Null(GameObject.Find("ATMTermsPopup"));
	}

	// Titles come from tiers 1, 6, 11 and 16 of the page's type; a skill between two tiers
	// fills the upper one's star in proportion.
	[Fact]
	public void AchievementPagesShowTitlesAndStarsFromTheSkill()
	{
		Fresh(true);
		PlayerLoop.Step();
		SkillTable.allSkillTiers.Clear(); // Load appends at each start in this process
		SkillTable.Load();
		// The skill values put pages 1 and 2 between tiers, so each of them has one half-filled
		// star.
		Globals.mainPlayer.setSkill(new Skill(2, 810, 0, 0, 12150));
		// Two frames let the page fill its icons, texts and stars.
		PopupManager.ShowAchievementListPopup(1, false);
		AchievementListPopup a = (AchievementListPopup)Top;
		PlayerLoop.Step(2);
		Assert.Equal("job_title_tennis_1|Acting, bronze|Acting, diamond", a.icons[0].spriteName + "|" + a.texts[0].Text + "|" + a.texts[3].Text);
		Assert.Equal(new[] { 1, 0.5f, 0, 0 }, a.stars.Take(4).Select(s => s.fillAmount));
		Assert.True(!a.jobButtons[0].activeSelf && a.jobPointers[0].activeSelf && a.jobButtons[1].activeSelf);

		a.GoToPage2();
		Assert.Equal("job_title_dance_2|Modelling, silver", a.icons[1].spriteName + "|" + a.texts[1].Text);
		Assert.Equal(new[] { 1, 0.5f, 0 }, a.stars.Skip(5).Take(3).Select(s => s.fillAmount));
		a.GoToPage5();
		Assert.Equal("job_title_singer_3|Singing, gold", a.icons[2].spriteName + "|" + a.texts[2].Text);
		Assert.All(a.stars, s => Assert.Equal(1f, s.fillAmount));
	}

	[Fact]
	public void RewardPopupStacksRowsAndCollectingClaims()
	{
		Fresh(true);
		PlayerLoop.Step();
		Player main = Globals.mainPlayer;
		// Coins 30, gems 4 and two items from the comma list make four rows.
		PopupManager.ShowRewardPopup(new Reward(999, 1, 30, 4, 0, 0, "252,475", new Skill(0, 0, 0, 0, 0)), "Well done", false);
		RewardPopup p = (RewardPopup)Top;
		Assert.Equal("Well done", p.descriptionLabel.text);
		Transform rows = p.rows.transform;
		// Spans 1, 1, 3, 3 of 55: total 440, from 220 - 27 down.
		Assert.Equal(new[] { 193f, 138f, 83f, -82f }, Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).localPosition.y));
		Assert.Equal("top_menu_gem", rows.GetChild(1).GetComponent<RewardRow>().iconGO.GetComponent<UISprite>().spriteName);
		// The taller item rows hide their amount.
		Assert.False(rows.GetChild(3).GetComponent<RewardRow>().amountGO.activeSelf);

		// Collecting pays the coins and gems, adds both items and closes the popup.
		p.OnCollectClicked();
		Assert.Equal("30|4", main.Coins + "|" + main.Gems);
		Assert.Contains(Items.getItem(252), main.owningItems);
		Assert.Contains(Items.getItem(475), main.owningItems);
		Assert.Equal(0, PopupManager.PopupCount());

		// Items as "{id:x|id:y}", the form claim also reads: a row each.
		PopupManager.ShowRewardPopup(new Reward(999, 1, 0, 0, 0, 0, "{252:1|475:1}", new Skill(0, 0, 0, 0, 0)), "Again", false);
		Assert.Equal(2, ((RewardPopup)Top).rows.transform.childCount);
	}

	// The list shown again and the top one hidden: the tutorial that waited is on top, shown.
	[Fact]
	public void BoyfriendListTutorialSetsItsFlagAndStaysOpen()
	{
		Fresh(true);
		PlayerLoop.Step();
		PopupManager.ShowBoyfriendListPopup(false);
		((BoyfriendListPopup)Top).StartTutorial();
		Assert.Equal(1, QuestFlags.GetFlag(-102).intValue);
		Assert.Equal("TutorialPopup2", Top.name);
		Assert.Equal(0f, Top.transform.localPosition.x);
		// Two popups remain: the list and the tutorial on top at x 0, not parked at -1000 like a
		// waiting popup.
		Assert.Equal(2, PopupManager.PopupCount());
	}
}
