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
using Evsarix.Takeover;

namespace Evsarix.VirtualStore
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.VirtualStore.VirtualStoreUnityMessageHandler")]
	public interface IProductMessageCallback
	{
		void OnProductMessageReceive(ProductMessage productMessage);
	}
}
