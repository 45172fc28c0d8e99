using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Popups, the loading flower and the back button (issue 5).
public class PopupTests : PopupManagerCallbackInterface
{
	readonly List<string> heard = new List<string>();
	void PopupManagerCallbackInterface.OnPopupManagerShowPopup(GameObject popup) { heard.Add("Show " + popup.name); }
	void PopupManagerCallbackInterface.OnPopupManagerHidePopup(GameObject popup) { heard.Add("Hide " + popup.name); }

	// The UICamera object every scene holds, with its Anchor.
	static GameObject BuildScene()
	{
		GameObject cam = new GameObject("UICamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<UICamera>().eventReceiverMask = -1;
		new GameObject("Anchor").transform.parent = cam.transform;
		return cam;
	}

	static void Fresh(bool start)
	{
		TestHost.Fresh();
		PopupManager.ClearPopupQueue();
		PopupManager.pendingPopupQueue.Clear();
		if (start)
			StartTests.StartGame();
		BuildScene();
	}

	static Popup Top { get { return PopupManager.GetLatestPopup(); } }

	[Fact]
	public void QueueShowsPopupsInTurnAndStacksOnTopOnes()
	{
		Fresh(true); // the title scene is still loading
		PopupManager.SetCallback(this);
		PopupManager.SetCallback(this);
		try
		{
			PopupManager.ShowInformationPopup("hi", false);
			Assert.Equal(0, PopupManager.PopupCount());
			PlayerLoop.Step();
			Assert.True(PopupManager.HasPopup("InformationPopup"));
			Popup info = Top;
			Assert.Equal(new Vector3(0, 0, -100), info.transform.localPosition);
			Assert.Equal(Popup.popupEventMask, info.gameObject.layer);

			PopupManager.ShowMessagePopup(false);
			Popup message = PopupManager.popupQueue[1];
			Assert.Equal(-1000f, message.transform.localPosition.x);
			PopupManager.ShowRatingPopup(true);
			Popup rating = Top;
			PopupManager.ShowKeepLookPopup(true);
			Assert.Equal(4, PopupManager.PopupCount());
			Assert.Equal(-500f, rating.transform.localPosition.z);
			Assert.Equal(-550f, Top.transform.localPosition.z);
			Assert.Equal(0, info.gameObject.layer);
			Assert.Equal(0, rating.gameObject.layer);

			Top.Hide();
			Assert.Same(rating, Top);
			Assert.Equal(10, rating.gameObject.layer);
			rating.Hide();
			info.Hide();
			Assert.Same(message, Top);
			Assert.Equal(new Vector3(0, 0, -100), message.transform.localPosition);
			message.Hide();
			Assert.Equal(new[] { "Show MessagePopup", "Hide MessagePopup" }, heard.Where(h => h.EndsWith("MessagePopup")));

			PopupManager.ShowRatingPopup(false);
			PopupManager.ShowKeepLookPopup(true);
			PopupManager.HideAllPopup();
			Assert.Equal(0, PopupManager.PopupCount());
			Assert.Null(Top);
			PlayerLoop.Step();
			Assert.Null(GameObject.Find("UICamera/Anchor/RatingPopup"));
		}
		finally
		{
			PopupManager.RemoveCallback(this);
		}
	}

	// Every Show…Popup method, each shown on top; ints are 2 so the Type2 variants load too.
	[Fact]
	public void EveryPopupOpensFromItsPlaceholder()
	{
		Fresh(false);
		GameObject host = new GameObject();
		Dictionary<Type, object> values = new Dictionary<Type, object> {
			{ typeof(int), 2 }, { typeof(bool), true }, { typeof(string), "text" },
			{ typeof(Reward), Rewards.initialRewardsList[0] }, { typeof(List<Reward>), new List<Reward>() },
			{ typeof(InputManager), host.AddComponent<InputManager>() },
			{ typeof(BoyfriendMinimapItem), host.AddComponent<BoyfriendMinimapItem>() },
			{ typeof(JobScrollListItem), host.AddComponent<JobScrollListItem>() } };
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
		UICamera cam = GameObject.Find("UICamera").GetComponent<UICamera>();
		PopupManager.ShowLoadingFlower("Wait");
		Assert.Equal(1024, (int)cam.eventReceiverMask);
		Assert.Equal("Wait", GameObject.Find("UICamera/Anchor/LoadingFlower(Clone)/Description").GetComponent<UILabel>().text);
		PopupManager.HideLoadingFlower();
		Assert.Equal(-1, (int)cam.eventReceiverMask);
		PlayerLoop.Step();
		Assert.Null(GameObject.Find("UICamera/Anchor/LoadingFlower(Clone)"));

		PopupManager.ShowSmallLoadingFlower();
		Assert.Equal(0.5f, PopupManager.smallLoadingFlower.transform.localScale.x);
		PopupManager.HideSmallLoadingFlower();
		Assert.Null(PopupManager.smallLoadingFlower);
	}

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
		Back();
		Assert.Equal(0, PopupManager.PopupCount());
		Assert.Equal((int)Scenes.TITLE, Application.loadedLevel);

		Back(); // TITLE's parent is the start: ask
		QuitGamePopup quit = Assert.IsType<QuitGamePopup>(Top);
		quit.OnCrossClicked();
		Assert.Equal(0, PopupManager.PopupCount());
		Back();
		Assert.True(PopupManager.HasPopup("QuitGamePopup"));
		Top.Hide();
		Back(); // not asked again without the cross
		Assert.Equal(0, PopupManager.PopupCount());

		SceneManager.SharedManager.LoadScene(Scenes.CLOSET, true);
		PlayerLoop.Step();
		Back();
		Assert.Equal((int)Scenes.HOME, Application.loadedLevel);
	}
}
