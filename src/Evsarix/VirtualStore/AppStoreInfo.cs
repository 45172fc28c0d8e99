using UnityEngine;
using Evsarix;

namespace Evsarix.VirtualStore {
	/// <summary>
	/// App store info.
	/// </summary>
	public class AppStoreInfo : BridgedObject {
		
		/// <summary>
		/// The $ marks a nested Java class inside VirtualStoreBridge.
		/// </summary>
		public const string AppStoreInfoBridgeClass = "evsarix.unity.androidbridge.virtualstore.VirtualStoreBridge$AppStoreInfo";
		
		public AppStoreInfo(string objectId) : base(objectId) {}
		
		/// <summary>
		/// Gets the local price with currency localized for the device.
		/// </summary>
		/// <value>The local price with currency.</value>
		public string LocalPriceWithCurrency {
			// The price is fetched from Java on every read, keyed by this object's id.
			get {
				AndroidJavaClass pcls = ReferenceManager.INSTANCE.GetAndroidJavaClass(AppStoreInfoBridgeClass);
				return pcls.CallStatic<string>("getPriceWithCurrency", ObjectId);
			}
		}
	}
}
