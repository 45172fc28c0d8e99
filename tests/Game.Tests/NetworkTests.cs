/*
 * Tests NetworkManager, the Google+ sign-in flow and the popups it leads to, against a local
 * GameServer. xUnit builds a new instance for each test; the constructor starts a server on a
 * fresh folder and points Globals.serverAPIURL at it, and Dispose stops it. Page writes the JSON
 * answered for /name.php. Run drives a coroutine synchronously and Until pumps PlayerLoop. The
 * class implements the Google+ callback interface itself and records what arrives in heard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

// The game server stand-in, network calls, analytics and Google+ sign-in (issue 7).
public class NetworkTests : IDisposable, GooglePlusManagerCallbackInterface
{
	/// <summary>
	/// One short entry per callback received, in arrival order.
	/// </summary>
	readonly List<string> heard = new List<string>();
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerError(Exception e) { heard.Add("Error"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerExistingUserError(Hashtable serverUserInfo) { heard.Add("ExistingUser"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerGetFriends(ArrayList friends) { heard.Add("Friends " + friends.Count); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerNewUserError(Hashtable userInfo) { heard.Add("NewUser"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerSharePhoto() { heard.Add("SharePhoto"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerSharePhotoFailed() { heard.Add("SharePhotoFailed"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerSignIn(string userId) { heard.Add("SignIn"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerSignInCancelled() { heard.Add("Cancelled"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerSignInFailed(Hashtable error) { heard.Add("Failed"); }
	void GooglePlusManagerCallbackInterface.OnGooglePlusManagerSignOut(Hashtable error) { heard.Add("SignOut"); }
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

	/// <summary>
	/// Waits only while the current yield is an unfinished WWW; any other yield is advanced at
	/// once.
	/// </summary>
	static void Run(IEnumerator routine)
	{
		while (routine.MoveNext())
			while (routine.Current is WWW && !((WWW)routine.Current).isDone)
				Thread.Sleep(5);
	}

	/// <summary>
	/// Tries up to 400 times at 5 ms each, then asserts, so a timeout fails the test instead of
	/// hanging.
	/// </summary>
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
		// The posted value keeps its space and & intact on the server side.
		Assert.Equal(new[] { "POST /Echo.php", "  name = A b&c" }, server.Log.ToArray());

		// With null fields the request goes out as GET; a page with no JSON file yields Error. Its
		// log line is at index 2 because the first request logged two lines.
		Run(net.ConnectURL(server.Url + "Missing.php", null));
		Assert.Equal(NetworkManager.State.Error, net.NetworkState);
		Assert.Equal("GET /Missing.php", server.Log[2]);
	}

	static void Send(string message, string json)
	{
		GameObject.Find("GooglePlusManager").SendMessage(message, json);
	}

	static string DeviceCalls(string bridge)
	{
		// Only the first argument of each call is shown.
		return string.Join(",", AndroidJavaObject.Calls.Where(c => c.ClassName == bridge && c.Method != "<init>").Select(c => c.Method + (c.Args.Length > 0 ? "(" + c.Args[0] + ")" : "")));
	}

	// The device signs in, the host answers isSignedIn from then on, then the profile comes.
	internal static void SignInAs(string id)
	{
		Send("onGooglePlusSignIn", "{}");
		// The answer is set between the two messages, so every check after sign-in sees the device
		// as signed in.
		AndroidJavaObject.Answers[GooglePlusManager.GooglePlusBridgeClass + ".isSignedIn"] = true;
		Send("onGooglePlusGetProfile", "{\"id\":\"" + id + "\"}");
	}

	// The sign-in is logged to the device's analytics bridge with its parameters.
	[Fact]
	public void GooglePlusSignInWithNoSaveOnTheServerUploadsAndStoresTheIdThenGetsTheFriends()
	{
		StartTests.StartGame();
		Page("SearchGameSave", "{\"status\":{\"response\":true},\"player\":null}");
		Page("UpdatePlayerSocialFeature", "{\"status\":{\"response\":true}}");
		// Asking for friends while signed out starts a sign-in first; getFriends follows only
		// after the profile arrives.
		GooglePlusManager.SharedManager.GetFriendsList();
		SignInAs("gp7");
		Until(() => server.Log.Count == 9);
		Assert.Equal("isSignedIn,signIn,getProfile,isSignedIn,getFriends", DeviceCalls(GooglePlusManager.GooglePlusBridgeClass));
		Assert.Equal(new[] { "POST /SearchGameSave.php", "  socialNetworkId = gp7", "  socialNetworkType = google" }, server.Log.GetRange(0, 3));
		Assert.Equal(new[] { "POST /UpdatePlayerSocialFeature.php", "  gameId = " + Globals.mainPlayer.GameId, "  socialNetworkType = google", "  socialNetworkId = gp7" }, server.Log.GetRange(4, 4));
		// The checksum value varies, so only its field name is checked.
		Assert.StartsWith("  checkSum = ", server.Log[3]);
		Assert.Equal("gp7", Player.LoadMainPlayer().googlePlusElement.socialId);
		// Exactly one analytics event is sent for the connection.
		Assert.Equal(new object[] { "Connect_SNS", "{\"Connect\":\"Google+\"}" }, AndroidJavaObject.Calls.Single(c => c.Method == "logEventWithParams").Args);
	}

	[Fact]
	public void KnownGooglePlusIdSkipsTheServerAndSharesThePendingPhoto()
	{
		StartTests.StartGame();
		Globals.mainPlayer.googlePlusElement.socialId = "gp7";
		// With the id already stored, sign-in skips the server search, and the photo queued before
		// sign-in is shared afterwards.
		GooglePlusManager.SharedManager.ReloadUserId();
		GooglePlusManager.SharedManager.SharePhoto("file:///shot.png");
		SignInAs("gp7");
		Assert.Equal("isSignedIn,signIn,getProfile,isSignedIn,sharePhotos(file:///shot.png)", DeviceCalls(GooglePlusManager.GooglePlusBridgeClass));
		Assert.Empty(server.Log);
	}

	// The start, then the UICamera object with its Anchor that every scene holds for the popups.
	static void StartWithPopups()
	{
		PopupManager.ClearPopupQueue();
		PopupManager.pendingPopupQueue.Clear();
		StartTests.StartGame();
		TestHost.BuildUICamera();
	}

	static Popup Shown()
	{
		PlayerLoop.Step();
		return PopupManager.PopupCount() == 0 ? null : PopupManager.GetLatestPopup();
	}

	[Theory]
	[InlineData("onGooglePlusSignInCancelled", null, true, "Sign-in was cancelled.")]
	[InlineData("onGooglePlusSignInFailed", "{\"description\":\"no network\"}", true, "Sign-in failed. Please try again.")]
	[InlineData("onGooglePlusSignOut", "{}", true, "You are signed out.")]
	[InlineData("onGooglePlusSharePhoto", null, false, "Your photo is shared!")]
	public void GooglePlusStatesFromTheDeviceShowTheSocialStatePopup(string message, string json, bool error, string text)
	{
		StartWithPopups();
		Send(message, json);
		SocialStatePopup popup = Assert.IsType<SocialStatePopup>(Shown());
		// Only a shared photo is reported as a non-error.
		Assert.Equal(SocialNetwork.Type.GOOGLEPLUS + "|" + error + "|" + text, popup.type + "|" + popup.isErrorPop + "|" + popup.description);
	}

	[Fact]
	public void SilentSignOutTellsNobodyAndFriendsAreHandedOn()
	{
		StartWithPopups();
		GooglePlusManager.SharedManager.SetCallback(this);
		// Only the next sign-out is silent: it shows no popup and calls nothing back, while the
		// later one reaches the callback as SignOut.
		GooglePlusManager.SharedManager.SilentSignOut();
		Send("onGooglePlusSignOut", "{}");
		Assert.Null(Shown());
		Send("onGooglePlusGetFriends", "{\"friendList\":[{\"id\":\"f1\"},{\"id\":\"f2\"}]}");
		Send("onGooglePlusSignOut", "{}");
		Assert.Equal(new[] { "Friends 2", "SignOut" }, heard);
		// Only the silent sign-out itself made a bridge call.
		Assert.Equal("signOut", DeviceCalls(GooglePlusManager.GooglePlusBridgeClass));
	}

	// What the server's search answers: a save of another account, no save while another id is
	// stored, something that is no JSON.
	[Theory]
	[InlineData("{\"status\":{\"response\":true},\"player\":{\"gameId\":\"ABC\"}}", null, "DetectExistingUserPopup ABC gp7")]
	[InlineData("{\"status\":{\"response\":true},\"player\":null}", "gp1", "DetectNewUserPopup gp7")]
	[InlineData("<html>", null, "SystemErrorPopup Something went wrong. Please try again later.")]
	public void GooglePlusSearchAnswerLeadsToItsPopup(string answer, string storedId, string expected)
	{
		StartWithPopups();
		Page("SearchGameSave", answer);
		Globals.mainPlayer.googlePlusElement.socialId = storedId;
		GooglePlusManager.SharedManager.ReloadUserId();
		SignInAs("gp7");
		Until(() => PopupManager.PopupCount() > 0);
		Popup p = PopupManager.GetLatestPopup();
		DetectExistingUserPopup existing = p as DetectExistingUserPopup;
		DetectNewUserPopup newUser = p as DetectNewUserPopup;
		Assert.Equal(expected, p.name + " " + (existing != null ? existing.userInfo["gameId"] + " " + ((Hashtable)existing.userInfo["PlayerSocialGP"])["id"]
			: newUser != null ? newUser.socialInfo["id"] : ((SystemErrorPopup)p).text));
		// None of these answers changes the stored id, and the search is posted exactly once.
		Assert.Equal(storedId, Globals.mainPlayer.googlePlusElement.socialId);
		Assert.Single(server.Log, "POST /SearchGameSave.php");
	}

	[Fact]
	public void NewAppVersionOpensTheUpdatePopupWhoseButtonOpensTheStore()
	{
		StartWithPopups();
		new EvsarixCallback().OnNewVersionAvailable(new Evsarix.AppVersionCheck.NewAppVersion("v2", true));
		NewAppVersionPopup popup = Assert.IsType<NewAppVersionPopup>(Shown());
		// The update button sends gotoAppStore with the version's object id to the device.
		popup.gameObject.SendMessage("OnUpdateClicked");
		Assert.Equal("gotoAppStore(v2)", DeviceCalls(Evsarix.AppVersionCheck.NewAppVersion.NewAppVersionBridgeClass));
	}
}
