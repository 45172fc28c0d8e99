/*
 * Callback for a received push message; it shares its handler class with the push registration
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.PushNotification
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.PushNotification.PushNotificationUnityMessageHandler")]
	public interface IPushMessageCallback
	{
		void OnPushMessageReceive(PushMessage pushMessage);
	}
}
