using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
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
		GameObject.Find("EvsarixGameObject").SendMessage("OnEvsarixMessage", json.Replace('\'', '"'));
	}

	// The device calls since the last Reset, without constructions and the object manager's
	// fetch (cached once for all): "Class.method(arg,...)".
	static string DeviceCalls()
	{
		return string.Join(" ", AndroidJavaObject.Calls.Where(c => c.Method != "<init>" && c.Method != "getInstance")
			.Select(c => c.ClassName.Substring(c.ClassName.LastIndexOf('.') + 1) + "." + c.Method + "(" + string.Join(",", c.Args) + ")"));
	}

	class Caller : IEvsarixCallback, IFacebookSessionCallback, IFacebookDialogCallback, IFacebookApiCallback, ICrashReportCallback
	{
		public List<string> got = new List<string>();
		public void OnFacebookLogin() { got.Add("login"); }
		public void OnFacebookLogout() { got.Add("logout"); }
		public void OnFacebookCancelLogin() { got.Add("cancel"); }
		public void OnFacebookSessionFail(Exception e) { got.Add("session " + e.Message); }
		public void OnFacebookDialogDialogResponse(Hashtable response, Hashtable cargo) { got.Add("dialog " + response["post"] + " " + cargo["c"]); }
		public void OnFacebookDialogFail(Exception e, Hashtable cargo) { got.Add("dialogFail " + e.Message); }
		public void OnFacebookDialogCancel(Hashtable cargo) { got.Add("dialogCancel " + cargo["c"]); }
		public void OnFacebookApiResponse(Hashtable graphObject, Hashtable cargo) { got.Add("api " + graphObject["id"]); }
		public void OnFacebookApiFail(FacebookApiException e, Hashtable cargo)
		{
			got.Add("apiFail " + string.Join("|", e.Message, e.RequestStatusCode, e.ErrorMessage, e.ErrorType, e.ErrorCode, cargo["c"]));
		}
		public void OnPreviousCrashDetect() { got.Add("crash"); }
	}

	[Fact]
	public void FacebookAndCrashMessagesReachTheCallerByInterfaceOrHandler()
	{
		TestHost.Fresh();
		Caller caller = new Caller();
		new GameObject("EvsarixGameObject").AddComponent<EvsarixGameObject>().Callback = caller;
		Send("{'interface':'Evsarix.Facebook.IFacebookSessionCallback','method':'onFacebookLogin'}");
		Send("{'handler':'Evsarix.Facebook.FacebookUnityMessageHandler','method':'onFacebookSessionFail','params':{'exception':'expired'}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookDialogCallback','method':'onFacebookDialogResponse','params':{'value':{'post':'p1'},'cargo':{'c':'x'}}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookDialogCallback','method':'onFacebookDialogCancel','params':{'cargo':{'c':'y'}}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookApiCallback','method':'onFacebookApiResponse','params':{'graphObject':{'id':'me'}}}");
		Send("{'interface':'Evsarix.Facebook.IFacebookApiCallback','method':'onFacebookApiFail','params':{'cargo':{'c':'z'},"
			+ "'exception':{'message':'denied','requestStatusCode':400,'errorMessage':'bad token','errorType':'OAuthException','errorCode':190}}}");
		Send("{'interface':'Evsarix.CrashReport.ICrashReportCallback','method':'onPreviousCrashDetect'}");
		Send("{'interface':'Evsarix.CrashReport.ICrashReportCallback','method':'onSomethingElse'}");
		Assert.Equal(new[] { "login", "session expired", "dialog p1 x", "dialogCancel y", "api me",
			"apiFail denied|400|bad token|OAuthException|190|z", "crash" }, caller.got);
	}

	class Api : IApiHandler
	{
		public string method;
		public string GetApiMethod() { return method; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static void Drop(string objectId) { new NewAppVersion(objectId, false); }

	[Fact]
	public void SdkCallsTheDeviceWithClassMethodAndArguments()
	{
		TestHost.Fresh();
		new GameObject("EvsarixGameObject").AddComponent<EvsarixGameObject>();
		BannerAds.LoadBannerAd("home", new Hashtable { { "slot", 2 } });
		BannerAds.LoadBannerAd("home", null);
		BannerAds.RegisterBannerAd("ev", BannerPosition.TOP, BannerSize.SMALL, true);
		BannerAds.SetBannerAd("ev", BannerPosition.BOTTOM, BannerSize.LARGE, false);
		BannerAds.SetDefaultBannerAd(BannerPosition.TOP, BannerSize.MEDIUM, true);
		Takeovers.ShowBuiltinUI = false;
		Takeovers.LoadTakeover("t", "feat", null);
		Takeovers.LoadTakeover("t", "feat", new Hashtable { { "k", "v" } });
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
		AndroidJavaObject.Answers["getObject.getText"] = "gift";
		Assert.Equal("gift", new ProductMessage("p1", "gift", null, null, null, 1).GetText());
		EvsarixApiRegistry registry = new EvsarixApiRegistry();
		Api api = new Api { method = "share" };
		registry.RegisterApiHandler(api);
		registry.RegisterApiHandler(new Api());
		Assert.Same(api, registry.GetApiHandler("share"));
		Assert.Null(registry.GetApiHandler("other"));
		Assert.Equal("BannerAdsBridge.loadBannerAd(home,{\"slot\":2}) BannerAdsBridge.loadBannerAd(home,{}) BannerAdsBridge.registerBannerAd(ev,TOP,SMALL,True)"
			+ " BannerAdsBridge.setBannerAd(ev,BOTTOM,LARGE,False) BannerAdsBridge.setDefaultBannerAd(TOP,MEDIUM,True)"
			+ " TakeoversBridge.setShowBuiltinUI(False) TakeoversBridge.loadTakeover(t,feat,{}) TakeoversBridge.loadTakeover(t,feat,{\"k\":\"v\"}) TakeoversBridge.hasTakeover(t)"
			+ " PushNotificationBridge.getRegistrationId() AppStateBridge$AppStateConflict.restore(c1) AppStateBridge$AppStateConflict.replace(c1)"
			+ " AppVersionCheckBridge$NewAppVersion.gotoAppStore(v1) EvsarixBridge$TextMessage.getText(none) VirtualStoreBridge$AppStoreInfo.getPriceWithCurrency(s1)"
			+ " getInstance.getObject(p1) getObject.getText() EvsarixBridge.registerApiHanlder(share)", DeviceCalls());

		Drop("v9");
		GC.Collect();
		GC.WaitForPendingFinalizers();
		Func<bool> released = () => AndroidJavaObject.Calls.Any(c => c.Method == "releaseObject" && "v9".Equals(c.Args[0]));
		Assert.False(released());
		PlayerLoop.Step();
		Assert.True(released());
	}
}
