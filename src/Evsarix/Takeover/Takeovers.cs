using System.Collections;
using UnityEngine;

using Evsarix;

namespace Evsarix.Takeover {
	/// <summary>
	/// Takeovers helper.
	/// </summary>
	public class Takeovers {
		
		public const string TakeoversBridgeClass = "evsarix.unity.androidbridge.takeover.TakeoversBridge";
		
		/// <summary>
		/// Whether built-in UI for takeovers should be shown. For this to work, this
		/// value must be set before Evsarix native SDK is enabled/initialized.
		/// </summary>
		private static bool showBuiltinUI = true; //default should be true
		
		/// <summary>
		/// Setting caches the value locally and pushes it to Java at once; it must be set before
		/// the native SDK starts to take effect.
		/// </summary>
		public static bool ShowBuiltinUI {
			get {
				return showBuiltinUI;
			}
			
			set {
				showBuiltinUI = value;
				// Builds a new class handle each time instead of using the ReferenceManager cache
				// used elsewhere in this class.
				AndroidJavaClass pcls = new AndroidJavaClass(TakeoversBridgeClass);
				pcls.CallStatic("setShowBuiltinUI", value);
			}
		}

		/// <summary>
		/// Loads a takeover.
		/// </summary>
		/// <param name="name">The takeover name or @"NullTakeover" if not applicable.</param>
		/// <param name="feature">The takeover feature or @"NullTakeover" if not applicable.</param>
		/// <param name="cargo">The custom cargo or null if not applicable.</param>
		public static void LoadTakeover(string name, string feature, Hashtable cargo) {
			AndroidJavaClass pcls = ReferenceManager.INSTANCE.GetAndroidJavaClass(TakeoversBridgeClass);
			// Null cargo is sent as an empty JSON object so Java always gets a string.
			pcls.CallStatic("loadTakeover", name, feature, cargo != null ? cargo.toJson() : @"{}");
		}
		
		/// <summary>
		/// Determines whether the takeover with the specified name is ready to be shown.
		/// </summary>
		/// <returns><c>true</c> if the takeover is ready to be shown; otherwise, <c>false</c>.</returns>
		/// <param name="name">The name of the takeover.</param>
		public static bool HasTakeover(string name) {
			AndroidJavaClass pcls = ReferenceManager.INSTANCE.GetAndroidJavaClass(TakeoversBridgeClass);
			// Asks Java each call; nothing is cached on the C# side.
			return pcls.CallStatic<bool>("hasTakeover", name);
		}
	}
}
