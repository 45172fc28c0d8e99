using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// A fresh game folder and a stand-in server answering from its own folder, stopped at the end.
public abstract class ServedGame : IDisposable
{
	protected readonly string data = TestHost.Fresh();
	protected readonly string site;
	protected readonly GameServer server;

	protected ServedGame()
	{
		site = Directory.CreateDirectory(Path.Combine(data, "site")).FullName;
		server = GameServer.Start(0, site);
		Globals.serverAPIURL = server.Url;
		Globals.currentDLCVersion = 0;
		Drain();
	}

	public void Dispose()
	{
		server.Stop();
		Drain();
	}

	// Takes the popups out as the game does, which gives their depth back.
	static void Drain()
	{
		while (PopupManager.PopupCount() > 0) PopupManager.RemovePopup(0);
		PopupManager.pendingPopupQueue.Clear();
	}

	// The game started and its title scene loaded, with the UI camera that scenes hold.
	internal static void Start()
	{
		StartTests.StartGame();
		PlayerLoop.Step();
		TestHost.BuildUICamera();
	}

	protected void Put(string file, string text) { File.WriteAllText(Path.Combine(site, file), text); }

	// A bundle (a prefab placeholder) on the server; gives its MD5 hash.
	protected string Bundle(string file)
	{
		Put(file, "{\"children\": {\"" + file + "\": {}}}");
		return MD5Hash.get(File.ReadAllBytes(Path.Combine(site, file)));
	}

	// Server requests come back on other threads: frames run until done.
	internal static void Until(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++) { PlayerLoop.Step(); Thread.Sleep(1); }
		Assert.True(done());
	}

	internal static T Shown<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find("UICamera/Anchor/" + name);
		return go == null ? null : go.GetComponent<T>();
	}

	// The server's DLC page offering these configs.
	protected void Offer(params string[] configs)
	{
		Put("GetDLCConfigs.json", "{\"response\": true, \"dlcs\": {" + string.Join(",", configs.Select((c, i) => "\"" + i + "\": " + c)) + "}}");
	}

	// DLCConfigTests' config 3 for player level 0, its bundles (items', the boyfriend's, the package's) on this server.
	protected string Config3()
	{
		return DLCConfigTests.Json.Replace("\"dlcId\": 3,", "\"dlcId\": 3, \"dlcLevel\": 0,").Replace(@"http:\\/\\/host\\/", server.Url).Replace("http://host/", server.Url)
			.Replace("ab12", Bundle("hat_star.dlc")).Replace("cd34", Bundle("p.dlc"))
			.Replace("\"rewardClaimed\"", "\"boyfriendPackages\": {\"1\": {\"hashValue\": \"" + Bundle("leo.dlc") + "\", \"url\": \"" + server.Url + "leo.dlc\"}}, \"rewardClaimed\"");
	}

	protected static DownloadManager DM { get { return DownloadManager.SharedManager; } }
}

// Downloadable content (issue 9): the check, the ask, the bundles, the apply.
public class DLCTests : ServedGame
{
	bool? Check(bool boundedByLevel, int toDlcId)
	{
		bool? has = null;
		DM.StartCoroutine(DM.CheckDLC(boundedByLevel, toDlcId, 0, delegate(bool r) { has = r; }));
		Until(() => has != null);
		return has;
	}

	void Yes()
	{
		DM.AskForDLCUpgrade(false, -1, 0);
		Shown<DLCAskPopup>("DLCAskPopup").OnYesClicked();
		Until(() => !DM.isDownloading);
	}

	[Fact]
	public void BundleWithItsHashIsSavedUnderItsMainAssetName()
	{
		string hash = Bundle("hat.bundle");
		AssetBundleDownloader d = new GameObject().AddComponent<AssetBundleDownloader>();
		int heard = 0;
		bool? result = null;
		d.RegisterCompleteListener(() => heard++);
		PlayerLoop.Step();
		d.StartDownload(hash, server.Url + "hat.bundle");
		d.StartCoroutine(d.WaitForResult(r => result = r));
		Until(() => result != null);
		Assert.True(result);
		Assert.Equal(1, heard);
		Assert.Equal(File.ReadAllBytes(Path.Combine(site, "hat.bundle")), File.ReadAllBytes(Path.Combine(data, "hat.dlc")));
	}

	// A wrong hash or a missing file: the first try and three retries, then failure.
	[Theory]
	[InlineData("hat.bundle")]
	[InlineData("none.bundle")]
	public void BundleThatFailsIsTriedFourTimes(string file)
	{
		Bundle("hat.bundle");
		AssetBundleDownloader d = new GameObject().AddComponent<AssetBundleDownloader>();
		int heard = 0;
		bool? result = null;
		d.RegisterCompleteListener(() => heard++);
		PlayerLoop.Step();
		d.StartDownload("0123", server.Url + file);
		d.StartCoroutine(d.WaitForResult(r => result = r));
		Until(() => result != null);
		Assert.False(result);
		Assert.Equal(1, heard);
		Assert.Equal(AssetBundleDownloader.STATE.FAILED, d.state);
		Assert.Equal(4, server.Log.Count(l => l.Contains("/" + file)));
		Assert.False(File.Exists(Path.Combine(data, "hat.dlc")));
	}

	[Fact]
	public void DlcFromTheServerIsDownloadedAppliedAndKept()
	{
		Offer(Config3());
		Start();
		Assert.True(Check(false, -1));
		Assert.True(DM.haveDLC);
		Yes();
		Assert.NotNull(Shown<DLCCompletePopup>("DLCCompletePopup"));
		Assert.Equal(100, DM.progress);
		Assert.All(new[] { "hat_star", "p", "leo" }, b => Assert.True(File.Exists(Path.Combine(data, b + ".dlc"))));
		for (int run = 0; run < 2; run++)
		{
			Assert.Equal(3, Globals.currentDLCVersion);
			Assert.Equal("Star Hat", Items.getItem(900).itemName);
			Assert.Equal(10, Rewards.getReward(900).coins);
			Assert.Equal(900, Jobs.getJob(90).rewardId);
			Assert.NotNull(ItemConflicts.getConflictDB(23, 900, ItemConflicts.ConflictType.S2I));
			Assert.Contains(Items.getItem(900), Shops.GetShopById(2).items);
			Assert.Equal("Leo", Boyfriends.GetBoyfriend(30).boyfriendName);
			server.Stop();
			PlayerLoop.Reset();
			StartTests.StartGame();
		}
		Assert.Empty(DLCConfigs.allDlcConfigs);
	}

	// A config that fails its check, or a bundle that fails its hash, stops the download: the
	// version stays and the player is told.
	[Theory]
	[InlineData("\"itemName\": \"Star Hat\",", "")]
	[InlineData("p.dlc\"", "leo.dlc\"")]
	public void FailedCheckOrBundleAppliesNothing(string from, string to)
	{
		Offer(Config3().Replace(from, to));
		Start();
		Yes();
		Assert.Equal(0, Globals.currentDLCVersion);
		Assert.Null(Items.getItem(900));
		// The check comes before any bundle; the bad one is tried four times after the boyfriend's.
		Assert.Equal(to == "" ? 0 : 5, server.Log.Count(l => l.Contains("GET /leo.dlc")));
		Assert.Equal(Language.Get("dlc_failed"), Shown<InformationPopup>("InformationPopup").text);
	}

	// A config applies within the player's level and toDlcId; the kept list serves without the server.
	[Fact]
	public void CheckKeepsToTheBoundsAndServesTheKeptConfigs()
	{
		Offer(Config3().Replace("\"dlcLevel\": 0", "\"dlcLevel\": 2"), "{\"dlcId\": 1, \"dlcVersion\": \"1\", \"dlcLevel\": 0, \"isAppUpdate\": 1, \"dlcItems\": {}}");
		Start();
		Globals.currentDLCVersion = 1;
		Assert.True(Check(false, -1));
		Assert.False(Check(true, -1));
		Assert.Equal(3, Assert.Single(DLCConfigs.allDlcConfigs).dlcId);
		Globals.mainPlayer.Level = 2;
		Assert.True(Check(true, -1));
		Assert.False(Check(false, 2));
		server.Stop();
		DLCConfigs.Load();
		Assert.True(Check(false, 3));
	}

	// App update 2's bundled script: one price (a statement over two lines), one new reward; a
	// failing statement (the reward is there already) rolls the price back.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AppUpdateRunsItsScriptInOneTransaction(bool failing)
	{
		Offer("{\"dlcId\": 2, \"dlcVersion\": \"1.2\", \"dlcLevel\": 0, \"isAppUpdate\": 1, \"dlcItems\": {}}");
		Start();
		if (failing)
			DatabaseManager.SharedManager.Execute("INSERT INTO Rewards (rewardId) VALUES (950)");
		Yes();
		SQLiteQuery q = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT price FROM Items WHERE itemId = 93");
		q.Step();
		Assert.Equal(failing ? Items.getItem(93).price : 250, q.GetInteger("price"));
		q.Release();
		Assert.Equal(failing ? 0 : 2, Globals.currentDLCVersion);
	}

	// Quest33's go asks (the second kind of ask popup); no leaves it. While a download runs it shows
	// the progress instead.
	[Fact]
	public void Quest33GoAsksOrShowsTheProgress()
	{
		Start();
		Quest33 quest = new Quest33();
		quest.OnQuestGo();
		DLCAskPopup ask = Shown<DLCAskPopup>("DLCAskPopup");
		Assert.Equal(2, ask.type);
		ask.OnNoClicked();
		PlayerLoop.Step(2);
		Assert.False(DM.isDownloading);
		Assert.Null(Shown<DLCAskPopup>("DLCAskPopup"));

		DM.isDownloading = true;
		DM.progress = 40;
		quest.OnQuestGo();
		PlayerLoop.Step();
		Assert.Equal("Downloading new content: 40%", Shown<DLCBetweenPopup>("DLCBetweenPopup").progressLabel.text);
	}
}
