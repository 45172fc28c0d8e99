/*
 * Turns a device banner message into a call on the registered callback; nothing happens when the
 * callback is not an IBannerAdCallback.
 */
using System;
using System.Collections;

namespace Evsarix.BannerAd {
	public class BannerAdUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {

		/// <summary>
		/// Every banner message carries the event; the banner size crosses the bridge as its enum
		/// member name.
		/// </summary>
		public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback) {
			if (evsarixCallback is IBannerAdCallback) {
				IBannerAdCallback callback = evsarixCallback as IBannerAdCallback;
				Hashtable map = evsarixUnityMessage.Params.OptTable("bannerAdEvent");
				// Parsed for every method before the switch, so a missing or unknown size name
				// throws even for messages no case handles.
				BannerSize bannerSize = (BannerSize)Enum.Parse(typeof(BannerSize), map.OptString("bannerSize"));
				BannerAdEvent bannerAdEvent = new BannerAdEvent(map.OptString("event"), map.OptTable("cargo"), bannerSize);
				switch (evsarixUnityMessage.Method) {
				case "onBannerAdInit":
					callback.OnBannerAdInit(bannerAdEvent);
					break;
				case "onBannerAdLoad":
					callback.OnBannerAdLoad(bannerAdEvent, new BannerAdResponse());
					break;
				case "onBannerAdDismiss":
					callback.OnBannerAdDismiss(bannerAdEvent);
					break;
				case "onBannerAdFail":
					// The exception text comes from the top-level params, not from the
					// bannerAdEvent table.
					callback.OnBannerAdFail(bannerAdEvent, new EvsarixException(evsarixUnityMessage.Params.OptString("exception")));
					break;
				}
			}
		}
	}
}
