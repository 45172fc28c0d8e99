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
	public interface IProductPurchaseStatusCallback
	{
		void OnProductPurchaseCancel(ProductPackage productPackage);
		void OnProductPurchaseComplete(ProductPackage productPackage);
		void OnProductPurchaseFail(ProductPackage productPackage, VirtualStoreException e);
		void OnProductRestoreComplete(ArrayList productPackages);
		void OnProductRestoreFail(VirtualStoreException e);
	}
}
