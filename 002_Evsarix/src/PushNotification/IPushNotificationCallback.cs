using System;
using System.Collections;
using UnityEngine;
using Evsarix;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.BannerAd;
using Evsarix.CrashReport;
using Evsarix.Facebook;
using Evsarix.Takeover;
using Evsarix.VirtualStore;

namespace Evsarix.PushNotification
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.PushNotification.PushNotificationUnityMessageHandler")]
	public interface IPushNotificationCallback
	{
		void OnGooglePushRegister(string registrationId);
		void OnGooglePushRegistrationFail(PushRegistrationException e);
		void OnGooglePushUnregister(string registrationId);
		void OnPushRegister(string registrationId);
		void OnPushRegistrationFail(PushRegistrationException e);
	}
}
