using System;
using System.Collections;
using UnityEngine;
using Evsarix;
using Evsarix.AppState;
using Evsarix.BannerAd;
using Evsarix.CrashReport;
using Evsarix.Facebook;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;

namespace Evsarix.AppVersionCheck
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.AppVersionCheck.AppVersionCheckUnityMessageHandler")]
	public interface IAppVersionCheckCallback
	{
		void OnNewVersionAvailable(NewAppVersion newAppVersion);
	}
}
