using System;
using System.Collections;
using UnityEngine;
using Evsarix;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.BannerAd;
using Evsarix.Facebook;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;

namespace Evsarix.CrashReport
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.CrashReport.CrashReportUnityMessageHandler")]
	public interface ICrashReportCallback
	{
		void OnPreviousCrashDetect();
	}
}
