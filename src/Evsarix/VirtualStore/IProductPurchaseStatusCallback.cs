/*
 * Receives purchase outcomes for one package (complete, cancelled, failed with a store exception)
 * and restore outcomes, where success gives an ArrayList of ProductPackage objects.
 */
using System;
using System.Collections;
using UnityEngine;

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
