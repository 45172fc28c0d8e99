using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The game server stand-in, network calls, analytics and Google+ sign-in (issue 7).
public class NetworkTests : IDisposable
{
	readonly string pages;
	readonly GameServer server;

	public NetworkTests()
	{
		pages = Path.Combine(TestHost.Fresh(), "server");
		Directory.CreateDirectory(pages);
		server = GameServer.Start(0, pages);
		Globals.serverAPIURL = server.Url;
	}

	public void Dispose()
	{
		server.Stop();
	}

	void Page(string name, string json)
	{
		File.WriteAllText(Path.Combine(pages, name + ".json"), json);
	}

	static void Run(IEnumerator routine)
	{
		while (routine.MoveNext())
			while (routine.Current is WWW && !((WWW)routine.Current).isDone)
				Thread.Sleep(5);
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 400 && !done(); i++)
		{
			PlayerLoop.Step();
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	[Fact]
	public void ConnectURLPostsTheFieldsAndGivesTheAnswerOrAFailure()
	{
		StartTests.StartGame();
		NetworkManager net = NetworkManager.SharedManager;
		Page("Echo", "{\"ok\":1}");
		Run(net.ConnectURL(server.Url + "Echo.php", new Dictionary<string, string> { { "name", "A b&c" } }));
		Assert.Equal("{\"ok\":1}|Success", net.Response + "|" + net.NetworkState);
		Assert.Equal(new[] { "POST /Echo.php", "  name = A b&c" }, server.Log.ToArray());

		Run(net.ConnectURL(server.Url + "Missing.php", null));
		Assert.Equal(NetworkManager.State.Error, net.NetworkState);
		Assert.Equal("GET /Missing.php", server.Log[2]);
	}

	[Fact]
	public void AnalyticsEventReachesTheDeviceBridgeWithItsParameters()
	{
		StartTests.StartGame();
		EvsarixManager.SharedManager.LogFlurryEventWithParams(EvsarixManager.FlurryEvent.DLC_State, new Hashtable { { "Success", "New_2" } });
		AndroidJavaObject.JavaCall call = AndroidJavaObject.Calls.FindLast(c => c.ClassName == EvsarixManager.AnalyticsBridgeClass);
		Assert.Equal(new object[] { "DLC_State", "{\"Success\":\"New_2\"}" }, call.Args);
	}

	[Fact]
	public void PushTokenFromTheDeviceIsPostedWithItsLanguageAndChecksum()
	{
		StartTests.StartGame();
		new EvsarixCallback().OnGooglePushRegister("tok-1");
		Until(() => server.Log.Count == 5);
		Assert.Equal(new[] { "POST /UploadPushToken.php", "  platform = android", "  token = tok-1", "  langCode = EN" }, server.Log.GetRange(0, 4));
		Assert.Equal(64, server.Log[4].Length - "  checkSum = ".Length);
	}

	static void Send(string message, string json)
	{
		GameObject.Find("GooglePlusManager").SendMessage(message, json);
	}

	static string DeviceCalls(string bridge)
	{
		return string.Join(",", AndroidJavaObject.Calls.Where(c => c.ClassName == bridge && c.Method != "<init>").Select(c => c.Method + (c.Args.Length > 0 ? "(" + c.Args[0] + ")" : "")));
	}

	// The device signs in, the host answers isSignedIn from then on, then the profile comes.
	static void SignInAs(string id)
	{
		Send("onGooglePlusSignIn", "{}");
		AndroidJavaObject.Answers[GooglePlusManager.GooglePlusBridgeClass + ".isSignedIn"] = true;
		Send("onGooglePlusGetProfile", "{\"id\":\"" + id + "\"}");
	}

	[Fact]
	public void GooglePlusSignInWithNoSaveOnTheServerUploadsAndStoresTheIdThenGetsTheFriends()
	{
		StartTests.StartGame();
		Page("SearchGameSave", "{\"status\":{\"response\":true},\"player\":null}");
		Page("UpdatePlayerSocialFeature", "{\"status\":{\"response\":true}}");
		GooglePlusManager.SharedManager.GetFriendsList();
		SignInAs("gp7");
		Until(() => server.Log.Count == 9);
		Assert.Equal("isSignedIn,signIn,getProfile,isSignedIn,getFriends", DeviceCalls(GooglePlusManager.GooglePlusBridgeClass));
		Assert.Equal(new[] { "POST /SearchGameSave.php", "  socialNetworkId = gp7", "  socialNetworkType = google" }, server.Log.GetRange(0, 3));
		Assert.Equal(new[] { "POST /UpdatePlayerSocialFeature.php", "  gameId = " + Globals.mainPlayer.GameId, "  socialNetworkType = google", "  socialNetworkId = gp7" }, server.Log.GetRange(4, 4));
		Assert.StartsWith("  checkSum = ", server.Log[3]);
		Assert.Equal("gp7", Player.LoadMainPlayer().googlePlusElement.socialId);
		Assert.Equal("logEventWithParams(Connect_SNS)", DeviceCalls(EvsarixManager.AnalyticsBridgeClass));
	}

	[Fact]
	public void KnownGooglePlusIdSkipsTheServerAndSharesThePendingPhoto()
	{
		StartTests.StartGame();
		Globals.mainPlayer.googlePlusElement.socialId = "gp7";
		GooglePlusManager.SharedManager.ReloadUserId();
		GooglePlusManager.SharedManager.SharePhoto("file:///shot.png");
		SignInAs("gp7");
		Assert.Equal("isSignedIn,signIn,getProfile,isSignedIn,sharePhotos(file:///shot.png)", DeviceCalls(GooglePlusManager.GooglePlusBridgeClass));
		Assert.Empty(server.Log);
	}
}
