using System;
using System.Collections;
using UnityEngine;
using Evsarix;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.BannerAd;
using Evsarix.CrashReport;
using Evsarix.Facebook;
using Evsarix.PushNotification;
using Evsarix.VirtualStore;

namespace Evsarix.Takeover
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.Takeover.TakeoverUnityMessageHandler")]
	public interface ITakeoverCallback
	{
		void OnTakeoveRequestEnd(TakeoverEvent takeoverEvent);
		void OnTakeoverDismiss(TakeoverEvent takeoverEvent);
		void OnTakeoverFail(TakeoverEvent takeoverEvent, EvsarixException evsarixException);
		void OnTakeoverLoaded(TakeoverEvent takeoverEvent);
		void OnTakeoverRequestStart(TakeoverEvent takeoverEvent);
	}
}
