/*
 * Exercises the Evsarix SDK layer in both directions. Send acts as the device posting JSON to the
 * EvsarixGameObject, and DeviceCalls reads back the AndroidJavaObject calls the SDK made, with
 * AndroidJavaObject.Answers supplying what the device returns. Every test begins with
 * TestHost.Fresh. Game-level tests go through StartIn, which also empties both popup queues,
 * starts the game and loads a scene with a UI camera so that popups can appear. Purchase, Gift and
 * Collect build store messages and read the resulting reward popup, and a PlayerLoop.Step is
 * needed before a queued popup can be inspected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Evsarix;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.BannerAd;
using Evsarix.CrashReport;
using Evsarix.Facebook;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;
using UnityEngine;
using Xunit;

// The device SDK: the device's messages to the callbacks, and the SDK's calls to the device (issue 8).
public class EvsarixTests
{
	// The device's UnitySendMessage; ' stands for " in the JSON text.
	static void Send(string json)
	{
		// Messages are routed by object name, so each test creates a GameObject called
		// EvsarixGameObject before its first Send.
		GameObject.Find("EvsarixGameObject").SendMessage("OnEvsarixMessage", json.Replace('\'', '"'));
	}

	// The device calls since the last Reset, without constructions and the object manager's
	// fetch (cached once for all): "Class.method(arg,...)".
	static string DeviceCalls()
	{
		// Only the part after the last dot of the class name is kept, so a nested bridge reads as
		// EvsarixBridge$TextMessage and a name without a dot stays whole. Arguments are joined
		// unquoted: a Hashtable shows as its JSON text and a bool as True or False.
		return string.Join(" ", AndroidJavaObject.Calls.Where(c => c.Method != "<init>" && c.Method != "getInstance")
			.Select(c => c.ClassName.Substring(c.ClassName.LastIndexOf('.') + 1) + "." + c.Method + "(" + string.Join(",", c.Args) + ")"));
	}

	/// <summary>
	/// Records each callback as a short string in got, so one assertion checks both the order and
	/// the content of what arrived.
	/// </summary>
	class Caller : IEvsarixCallback, IFacebookSessionCallback, IFacebookDialogCallback, IFacebookApiCallback, ICrashReportCallback
	{
		public List<string> got = new List<string>();
		public void OnFacebookLogin() { got.Add("login"); }
		public void OnFacebookLogout() { got.Add("logout"); }
		public void OnFacebookCancelLogin() { got.Add("cancel"); }
		public void OnFacebookSessionFail(Exception e) { got.Add("session " + e.Message); }
		/// <summary>
		/// The device method onFacebookDialogResponse lands here, so the routing maps that message
		/// name onto this differently named member.
		/// </summary>
		public void OnFacebookDialogDialogResponse(Hashtable response, Hashtable cargo) { got.Add("dialog " + response["post"] + " " + cargo["c"]); }
		public void OnFacebookDialogFail(Exception e, Hashtable cargo) { got.Add("dialogFail " + e.Message); }
		public void OnFacebookDialogCancel(Hashtable cargo) { got.Add("dialogCancel " + cargo["c"]); }
		public void OnFacebookApiResponse(Hashtable graphObject, Hashtable cargo) { got.Add("api " + graphObject["id"]); }
		public void OnFacebookApiFail(FacebookApiException e, Hashtable cargo)
		{
			// The fields are joined with | in this order, so "denied|400|bad
			// token|OAuthException|190|z" reads as message, requestStatusCode, errorMessage,
			// errorType, errorCode, cargo.
			got.Add("apiFail " + string.Join("|", e.Message, e.RequestStatusCode, e.ErrorMessage, e.ErrorType, e.ErrorCode, cargo["c"]));
		}
		public void OnPreviousCrashDetect() { got.Add("crash"); }
	}

	[Fact]
	public void FacebookAndCrashMessagesReachTheCallerByInterfaceOrHandler()
	{
		TestHost.Fresh();
		Caller caller = new Caller();
		// Every message below is dispatched to this one Callback, whichever interface or handler
		// the JSON names.
		new GameObject("EvsarixGameObject").AddComponent<EvsarixGameObject>().Callback = caller;
		Send("{'interface':'Evsarix.Facebook.IFacebookSessionCallback','method':'onFacebookLogin'}");
		// This message is addressed by 'handler' rather than 'interface', yet it still reaches the
		// caller as "session expired".
		Send("{'handler':'Evsarix.Facebook.FacebookUnityMessageHandler','method':'onFacebookSessionFail','params':{'exception':'expired'}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookDialogCallback','method':'onFacebookDialogResponse','params':{'value':{'post':'p1'},'cargo':{'c':'x'}}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookDialogCallback','method':'onFacebookDialogCancel','params':{'cargo':{'c':'y'}}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookApiCallback','method':'onFacebookApiResponse','params':{'graphObject':{'id':'me'}}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookApiCallback','method':'onFacebookApiFail','params':{'cargo':{'c':'z'},"
			+ "'exception':{'message':'denied','requestStatusCode':400,'errorMessage':'bad token','errorType':'OAuthException','errorCode':190}}}");
		Send("{'interface':'Evsarix.CrashReport.ICrashReportCallback','method':'onPreviousCrashDetect'}");
		// A method the interface does not declare is ignored without throwing, which is why only
		// seven entries are expected.
		Send("{'interface':'Evsarix.CrashReport.ICrashReportCallback','method':'onSomethingElse'}");
		Assert.Equal(new[] { "login", "session expired", "dialog p1 x", "dialogCancel y", "api me",
			"apiFail denied|400|bad token|OAuthException|190|z", "crash" }, caller.got);
	}

	/// <summary>
	/// A handler whose GetApiMethod returns the set name; the registry looks handlers up by that
	/// string.
	/// </summary>
	class Api : IApiHandler
	{
		public string method;
		public string GetApiMethod() { return method; }
	}

	/// <summary>
	/// NoInlining stops the NewAppVersion from staying reachable through the test's own frame, so
	/// GC.Collect can finalize it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static void Drop(string objectId) { new NewAppVersion(objectId, false); }

	[Fact]
	public void SdkCallsTheDeviceWithClassMethodAndArguments()
	{
		TestHost.Fresh();
		new GameObject("EvsarixGameObject").AddComponent<EvsarixGameObject>();
		BannerAds.LoadBannerAd("home", new Hashtable { { "slot", 2 } });
		// A null parameter table is sent to the device as {}, as the expected call list shows.
		BannerAds.LoadBannerAd("home", null);
		BannerAds.RegisterBannerAd("ev", BannerPosition.TOP, BannerSize.SMALL, true);
		BannerAds.SetBannerAd("ev", BannerPosition.BOTTOM, BannerSize.LARGE, false);
		BannerAds.SetDefaultBannerAd(BannerPosition.TOP, BannerSize.MEDIUM, true);
		// Setting this property is itself a device call, setShowBuiltinUI(False).
		Takeovers.ShowBuiltinUI = false;
		Takeovers.LoadTakeover("t", "feat", null);
		Takeovers.LoadTakeover("t", "feat", new Hashtable { { "k", "v" } });
		// Answers are keyed by "bridge class.method", and the value becomes the device call's
		// return.
		AndroidJavaObject.Answers[Takeovers.TakeoversBridgeClass + ".hasTakeover"] = true;
		Assert.True(Takeovers.HasTakeover("t"));
		AndroidJavaObject.Answers[PushNotification.PushNotificationBridgeClass + ".getRegistrationId"] = "reg1";
		Assert.Equal("reg1", PushNotification.GooglePushNotificationRegistrationId);
		AppStateConflict conflict = new AppStateConflict("c1", "phone", true, DateTime.Now, null);
		conflict.Restore();
		conflict.Replace();
		new NewAppVersion("v1", true).GoToAppStore();
		AndroidJavaObject.Answers["evsarix.unity.androidbridge.core.EvsarixBridge$TextMessage.getText"] = "hi";
		Assert.Equal("hi", new TextMessage("m1", "push", null, null).GetText("none"));
		AndroidJavaObject.Answers[AppStoreInfo.AppStoreInfoBridgeClass + ".getPriceWithCurrency"] = "$0.99";
		Assert.Equal("$0.99", new AppStoreInfo("s1").LocalPriceWithCurrency);
		// The product message's text is fetched through an object obtained from getObject, so its
		// answer is keyed by that name.
		AndroidJavaObject.Answers["getObject.getText"] = "gift";
		Assert.Equal("gift", new ProductMessage("p1", "gift", null, null, null, 1).GetText());
		EvsarixApiRegistry registry = new EvsarixApiRegistry();
		Api api = new Api { method = "share" };
		registry.RegisterApiHandler(api);
		// A handler with no method name is accepted, but the expected list shows only one
		// registerApiHanlder call, for share.
		registry.RegisterApiHandler(new Api());
		Assert.Same(api, registry.GetApiHandler("share"));
		Assert.Null(registry.GetApiHandler("other"));
		// Calls appear in program order, including the reads that fed the asserts above.
		Assert.Equal("BannerAdsBridge.loadBannerAd(home,{\"slot\":2}) BannerAdsBridge.loadBannerAd(home,{}) BannerAdsBridge.registerBannerAd(ev,TOP,SMALL,True)"
			+ " BannerAdsBridge.setBannerAd(ev,BOTTOM,LARGE,False) BannerAdsBridge.setDefaultBannerAd(TOP,MEDIUM,True)"
			+ " TakeoversBridge.setShowBuiltinUI(False) TakeoversBridge.loadTakeover(t,feat,{}) TakeoversBridge.loadTakeover(t,feat,{\"k\":\"v\"}) TakeoversBridge.hasTakeover(t)"
			+ " PushNotificationBridge.getRegistrationId() AppStateBridge$AppStateConflict.restore(c1) AppStateBridge$AppStateConflict.replace(c1)"
			+ " AppVersionCheckBridge$NewAppVersion.gotoAppStore(v1) EvsarixBridge$TextMessage.getText(m1,none) VirtualStoreBridge$AppStoreInfo.getPriceWithCurrency(s1)"
			+ " getInstance.getObject(p1) getObject.getText() EvsarixBridge.registerApiHanlder(share)", DeviceCalls());

		// The finalizer alone does not release the device object: nothing is recorded until the
		// next PlayerLoop.Step, so the release happens on the main loop.
		Drop("v9");
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Func<bool> released = () => AndroidJavaObject.Calls.Any(c => c.Method == "releaseObject" && "v9".Equals(c.Args[0]));
		Assert.False(released());
		PlayerLoop.Step();
		Assert.True(released());
	}

	// The game started, then the given scene with its UICamera and Anchor.
	static EvsarixCallback StartIn(int scene)
	{
		TestHost.Fresh();
		PopupManager.ClearPopupQueue();
		PopupManager.pendingPopupQueue.Clear();
		StartTests.StartGame();
		GoTo(scene);
		// Returns the callback the game itself installed on the EvsarixGameObject, so tests can
		// inspect its state.
		return (EvsarixCallback)EvsarixGameObject.CurrentInstance.Callback;
	}

	static void GoTo(int scene)
	{
		Application.LoadLevel(scene);
		// The step lets the scene load finish before the UI camera is built in it.
		PlayerLoop.Step();
		TestHost.BuildUICamera();
	}

	static Player Main { get { return Globals.mainPlayer; } }

	/// <summary>
	/// Also turns on Globals.allowDebugLog so that game log lines reach Console. Both are restored
	/// in finally even if the action throws.
	/// </summary>
	static string Logged(Action a)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		Globals.allowDebugLog = true;
		try { a(); } finally { Console.SetOut(old); Globals.allowDebugLog = false; }
		return w.ToString();
	}

	/// <summary>
	/// A single payload serves complete, fail, cancel and restore. Its 'declined' exception is what
	/// the failed restore later logs.
	/// </summary>
	internal static void Purchase(string method, string packageId, string product, int quantity)
	{
		Send("{'interface':'Evsarix.VirtualStore.IProductPurchaseStatusCallback','method':'" + method + "','params':{'exception':'declined','productPackages':[],"
			+ "'productPackage':{'objectId':'o1','packageId':'" + packageId + "','quantity':" + quantity + ",'appStoreInfo':{'objectId':'s1'},"
			+ "'product':{'id':'" + product + "','productType':'CONSUMABLE'}}}}");
	}

	// Collects the reward popup on top and gives its reward's coins|gems|exp|description.
	internal static string Collect()
	{
		// The step shows the queued popup; the reward is read after collecting it.
		PlayerLoop.Step();
		RewardPopup popup = (RewardPopup)PopupManager.GetLatestPopup();
		popup.OnCollectClicked();
		return string.Join("|", popup.reward.coins, popup.reward.gems, popup.reward.exp, popup.description);
	}

	[Fact]
	public void PurchaseDoublesTheFirstAddsThePromotionAndPaysAtOnceOrThroughTheRewardPopup()
	{
		StartIn(0);
		Globals.isIAP = false;
		Globals.iapRecord = string.Empty;
		// First purchase: 10 gems are paid at once as 20, with no popup in scene 0.
		Purchase("onProductPurchaseComplete", "gem10", "gem", 10);
		Assert.Equal(20, Main.Gems);
		// The first-purchase flag is stored as 1 under the key isIAP in PlayerMeta.
		SQLiteQuery saved = new SQLiteQuery(DatabaseManager.SharedManager.db, "SELECT intValue FROM PlayerMeta WHERE metaKey = 'isIAP'");
		Assert.True(saved.Step() && saved.GetInteger("intValue") == 1);
		saved.Release();

		GoTo((int)Scenes.TITLE);
		// A running iap promotion for coin10. With 50 in that position, 10 coins become 15 (10 +
		// 10 * 50 / 100), and they are not doubled because isIAP is already set.
		Features.featuresList.Add(new Feature(7, "Sale", "iap", 0, 0, 50, "2020-1-1|2030-1-1", new List<int>(), new List<int>(), new List<int>(), new List<string> { "coin10" }));
		PopupManager.ShowInformationPopup("wait", false);
		PlayerLoop.Step();
		PopupManager.ShowLoadingFlower();
		Purchase("onProductPurchaseComplete", "coin10", "coin", 10);
		// Completing the purchase closes both the loading flower and the information popup.
		Assert.Null(PopupManager.loadingFlower);
		Assert.False(PopupManager.HasPopup("InformationPopup"));
		// In the title scene coins are paid only when the reward popup is collected.
		Assert.Equal(0, Main.Coins);
		Assert.Equal("15|0|0|", Collect());
		Assert.Equal(15, Main.Coins);
		// Package ids are appended comma-joined in purchase order.
		Assert.Equal("gem10,coin10", Globals.iapRecord);

		PopupManager.ShowLoadingFlower();
		// Failure and cancellation close the loading flower too.
		Purchase("onProductPurchaseFail", "coin20", "coin", 20);
		Assert.Null(PopupManager.loadingFlower);
		PopupManager.ShowLoadingFlower();
		Purchase("onProductPurchaseCancel", "coin30", "coin", 30);
		Assert.Null(PopupManager.loadingFlower);
		// Each outcome sends one analytics event, carrying the package as JSON.
		Assert.Equal("In_App_Purchase_Success {\"Package\":\"gem10\"} In_App_Purchase_Success {\"Package\":\"coin10\"} In_App_Purchase_Failed {\"Package\":\"coin20\"} In_App_Purchase_Cancelled {\"Package\":\"coin30\"}",
			string.Join(" ", AndroidJavaObject.Calls.Where(c => c.ClassName == EvsarixManager.AnalyticsBridgeClass && c.Method != "<init>").SelectMany(c => c.Args)));
		// Restores only write log lines and change no balance, so coins stay at 15.
		string log = Logged(() => { Purchase("onProductRestoreComplete", "", "gem", 0); Purchase("onProductRestoreFail", "", "gem", 0); });
		Assert.Contains("Restored the purchase packages", log);
		Assert.Contains("Restore failed declined", log);
		Assert.Equal(15, Main.Coins);
	}

	static void Gift(string source, string product, int quantity)
	{
		// Builds an IProductMessageCallback message with the given source, product id and
		// quantity.
		Send("{'interface':'Evsarix.VirtualStore.IProductMessageCallback','method':'onProductMessageReceive','params':{'productMessage':"
			+ "{'objectId':'m1','source':'" + source + "','quantity':" + quantity + ",'product':{'id':'" + product + "','productType':'CONSUMABLE'}}}}");
	}

	[Fact]
	public void GiftsOfGemsCoinsAndLevelsBecomeRewardsWithTheDeviceText()
	{
		StartIn((int)Scenes.TITLE);
		// The device's text for the product message becomes the reward popup's description.
		AndroidJavaObject.Answers["getObject.getText"] = "From a friend";
		Gift("gift", "gem", 5);
		Assert.Equal("0|5|0|From a friend", Collect());
		AndroidJavaObject.Answers.Remove("getObject.getText");
		// With the answer removed the description is empty, and the capitalised product id still
		// pays coins.
		Gift("gift", "Coin", 7);
		Assert.Equal("7|0|0|", Collect());
		Main.GainExp(200);
		// A level gift pays the exp needed to reach two levels above the current one:
		// expTable[Level + 2] minus the current exp.
		int exp = ExpTable.expTable[Main.Level + 2] - Main.Exp;
		Gift("gift", "level", 2);
		Assert.Equal("0|0|" + exp + "|", Collect());
		Assert.Equal("7|5|4", Main.Coins + "|" + Main.Gems + "|" + Main.Level);
		// A gift whose source is iap shows no reward popup.
		Gift("iap", "gem", 5);
		PlayerLoop.Step();
		Assert.Equal(0, PopupManager.PopupCount());
	}

	[Fact]
	public void PushRegistrationUploadsTheTokenAndMessagesReachTheCallback()
	{
		StartIn((int)Scenes.TITLE);
		// Port 0 lets the server pick a free port, and the API URL then points at it.
		GameServer server = GameServer.Start(0, Application.persistentDataPath);
		Globals.serverAPIURL = server.Url;
		try
		{
			Send("{'interface':'Evsarix.PushNotification.IPushNotificationCallback','method':'onGooglePushRegister','params':{'registrationId':'tok-9'}}");
			// Polls for up to 400 steps of 5 ms until the request line and its three fields are
			// logged.
			for (int i = 0; i < 400 && server.Log.Count < 4; i++) { PlayerLoop.Step(); Thread.Sleep(5); }
			Assert.Equal(new[] { "POST /UploadPushToken.php", "  platform = android", "  token = tok-9", "  langCode = EN" }, server.Log.Take(4));
		}
		finally { server.Stop(); }
		string log = Logged(() =>
		{
			// Push and text messages are only logged; the asserts check the start of each logged
			// line.
			Send("{'interface':'Evsarix.PushNotification.IPushMessageCallback','method':'onPushMessageReceive','params':{'pushMessage':{'objectId':'p1','source':'push'}}}");
			Send("{'interface':'Evsarix.ITextMessageCallback','method':'onTextMessageReceive','params':{'textMessage':{'objectId':'t1','source':'news','attachment':{'url':'http://a/b'}}}}");
		});
		Assert.Contains("Push Message Receive!!!!: [PushMessage] [base][Message: Source=push", log);
		Assert.Contains("Text Message Receive !!!!: [TextMessage] [base][Message: Source=news", log);
	}

	[Fact]
	public void NewVersionOpensTheUpdatePopupTakeoversAndBannersReachTheCallback()
	{
		EvsarixCallback callback = StartIn((int)Scenes.TITLE);
		// A critical update opens NewAppVersionPopup holding the received object id and flag.
		Send("{'interface':'Evsarix.AppVersionCheck.IAppVersionCheckCallback','method':'onNewVersionAvailable','params':{'newAppVersion':{'objectId':'v2','isCriticalUpdate':true}}}");
		PlayerLoop.Step();
		NewAppVersionPopup popup = (NewAppVersionPopup)PopupManager.GetLatestPopup();
		Assert.Equal("v2|True", popup.newAppVersion.ObjectId + "|" + popup.newAppVersion.IsCriticalUpdate);

		PopupManager.ShowLoadingFlower();
		string takeover = "','params':{'takeoverEvent':{'event':'home'}}}";
		string log = Logged(() =>
		{
			// These four takeover events only log a line each and leave the loading flower up;
			// only onTakeoverDismiss closes it.
			foreach (string m in new[] { "onTakeoverRequestStart", "onTakeoverLoad", "onTakeoverFail", "onTakeoverRequestEnd" })
				Send("{'interface':'Evsarix.Takeover.ITakeoverCallback','method':'" + m + takeover);
		});
		Assert.Equal("The TakeOver started|The TakeOver loaded|The TakeOver load failed|The TakeOver is ending", log.Trim().Replace(Environment.NewLine, "|"));
		Assert.NotNull(PopupManager.loadingFlower);
		Send("{'interface':'Evsarix.Takeover.ITakeoverCallback','method':'onTakeoverDismiss" + takeover);
		Assert.Null(PopupManager.loadingFlower);

		string banner = "','params':{'exception':'no fill','bannerAdEvent':{'event':'home','bannerSize':'SMALL'}}}";
		foreach (string m in new[] { "onBannerAdInit", "onBannerAdLoad", "onBannerAdDismiss", "onBannerAdLoad", "onBannerAdFail" })
		{
			Send("{'interface':'Evsarix.BannerAd.IBannerAdCallback','method':'" + m + banner);
			// BannerAdResponse is set only right after onBannerAdLoad; init, dismiss and fail each
			// leave it null.
			Assert.Equal(m == "onBannerAdLoad", callback.BannerAdResponse != null);
		}
	}
}
