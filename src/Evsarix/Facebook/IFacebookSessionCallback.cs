/*
 * Receives Facebook session changes: login, logout, a cancelled login, or a failure with its
 * exception.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.Facebook
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.Facebook.FacebookUnityMessageHandler")]
	public interface IFacebookSessionCallback
	{
		void OnFacebookCancelLogin();
		void OnFacebookLogin();
		void OnFacebookLogout();
		void OnFacebookSessionFail(Exception exception);
	}
}
