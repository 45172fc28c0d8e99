/*
 * Represents a newer app version known to the Android side. GoToAppStore passes ObjectId to the
 * bridge class, which finds the object by that id.
 */
using UnityEngine;

namespace Evsarix.AppVersionCheck {
	public class NewAppVersion : BridgedObject
	{
		public const string NewAppVersionBridgeClass = 
			"evsarix.unity.androidbridge.appversioncheck.AppVersionCheckBridge$NewAppVersion";

		public NewAppVersion (string objectId, bool isCriticalUpdate) : base (objectId)
		{
			IsCriticalUpdate = isCriticalUpdate;
		}

		/// <summary>
		/// Setting this changes only this C# object; nothing is sent to the bridge.
		/// </summary>
		public bool IsCriticalUpdate { get; set; }

		public void GoToAppStore ()
		{
			AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(NewAppVersionBridgeClass);
			javaClass.CallStatic("gotoAppStore", ObjectId);
		}

		public override string ToString ()
		{
			string format = "[NewAppVersion: IsCriticalUpdate={0}]";
			return string.Format (format, IsCriticalUpdate);
		}
	}
}
