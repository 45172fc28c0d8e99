using System;
using System.Collections;
using UnityEngine;
using Evsarix;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.BannerAd;
using Evsarix.CrashReport;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;

namespace Evsarix.Facebook
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.Facebook.FacebookUnityMessageHandler")]
	public interface IFacebookApiCallback
	{
		void OnFacebookApiFail(FacebookApiException exception, Hashtable cargo);
		void OnFacebookApiResponse(Hashtable graphObject, Hashtable cargo);
	}
}
