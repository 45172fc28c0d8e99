/*
 * Receives banner ad events; BannerAdUnityMessageHandler, named in the attribute, calls these for
 * the init, load, dismiss and fail messages.
 */
using System;
using System.Collections;
using UnityEngine;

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
