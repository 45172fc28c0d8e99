/*
 * Receives a Facebook dialog's outcome: cancelled, a response table or a failure, each with the
 * cargo table.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.Facebook
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.Facebook.FacebookUnityMessageHandler")]
	public interface IFacebookDialogCallback
	{
		void OnFacebookDialogCancel(Hashtable cargo);
		void OnFacebookDialogDialogResponse(Hashtable response, Hashtable cargo);
		void OnFacebookDialogFail(Exception exception, Hashtable cargo);
	}
}
