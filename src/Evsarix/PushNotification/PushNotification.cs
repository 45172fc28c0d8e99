using UnityEngine;
using Evsarix;

namespace Evsarix.PushNotification {
	/// <summary>
	/// Push Notification Helper
	/// </summary>
	public class PushNotification {
		
		/// <summary>
		/// Fully qualified Java class name; it must match the native bridge class or every static
		/// call here fails.
		/// </summary>
		public const string PushNotificationBridgeClass = "evsarix.unity.androidbridge.pushnotification.PushNotificationBridge";

		/// <summary>
		/// Gets the Google Push Notification registration id of this device.
		/// </summary>
		/// <value>The Google Push Notification registration id.</value>
		public static string GooglePushNotificationRegistrationId {
			get {
				AndroidJavaClass pcls = ReferenceManager.INSTANCE.GetAndroidJavaClass(PushNotificationBridgeClass);
				return pcls.CallStatic<string>("getRegistrationId");
			}
			
		}
		
		/// <summary>
		/// Gets the Apple Push Notification device token of this device.
		/// </summary>
		/// <value>The Apple Push Notification device token.</value>
		public static string ApplePushNotificationDeviceToken {
			get {
				// Apple tokens do not exist on Android, so this is always null.
				return null;
			}
			
		}
	}
}
