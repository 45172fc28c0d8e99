/*
 * Receives push registration results: Google and general variants of register and failure, plus a
 * Google unregister, each giving the registration id or the exception.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.PushNotification
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.PushNotification.PushNotificationUnityMessageHandler")]
	public interface IPushNotificationCallback
	{
		void OnGooglePushRegister(string registrationId);
		void OnGooglePushRegistrationFail(PushRegistrationException e);
		void OnGooglePushUnregister(string registrationId);
		void OnPushRegister(string registrationId);
		void OnPushRegistrationFail(PushRegistrationException e);
	}
}
