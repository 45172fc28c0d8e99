/*
 * Receives a Facebook API request's result, a graph object or an exception, each with its cargo
 * table.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.Facebook
{
	[EvsarixInterface(UnityHandlerClass = "Evsarix.Facebook.FacebookUnityMessageHandler")]
	public interface IFacebookApiCallback
	{
		void OnFacebookApiFail(FacebookApiException exception, Hashtable cargo);
		void OnFacebookApiResponse(Hashtable graphObject, Hashtable cargo);
	}
}
