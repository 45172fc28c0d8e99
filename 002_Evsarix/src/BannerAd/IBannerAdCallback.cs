using System;
using System.Collections;
using UnityEngine;
using Evsarix;
using Evsarix.AppState;
using Evsarix.AppVersionCheck;
using Evsarix.CrashReport;
using Evsarix.Facebook;
using Evsarix.PushNotification;
using Evsarix.Takeover;
using Evsarix.VirtualStore;

namespace Evsarix.BannerAd
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.BannerAd.BannerAdUnityMessageHandler")]
	public interface IBannerAdCallback
	{
		void OnBannerAdDismiss(BannerAdEvent bannerAdEvent);
		void OnBannerAdFail(BannerAdEvent bannerAdEvent, EvsarixException e);
		void OnBannerAdInit(BannerAdEvent bannerAdEvent);
		void OnBannerAdLoad(BannerAdEvent bannerAdEvent, BannerAdResponse bannerAdResponse);
	}
}
