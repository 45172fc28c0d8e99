/*
 * Routes a native callback message to whichever Facebook callback interfaces the target object
 * implements: session, dialog and API. The three checks are independent, so an object implementing
 * several interfaces is tested against each, though each method name appears in only one switch.
 * Method names not listed are ignored. Params are read with the Opt accessors, and failures are
 * rebuilt as exceptions from the string or table that the message carries.
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.Facebook {

	/// <summary>
	/// Facebook unity message handler.
	/// </summary>
	public class FacebookUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {
		
		public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback) {
			//session
			if (evsarixCallback is IFacebookSessionCallback) {
				IFacebookSessionCallback callback = evsarixCallback as IFacebookSessionCallback;
				switch (evsarixUnityMessage.Method) {
				case "onFacebookLogin":
					callback.OnFacebookLogin();
					break;
				case "onFacebookLogout":
					callback.OnFacebookLogout();
					break;
				case "onFacebookCancelLogin":
					callback.OnFacebookCancelLogin();
					break;
				case "onFacebookSessionFail":
					// Only the "exception" string is read, so the rebuilt exception holds that
					// text and nothing of the original error's type or stack.
					System.Exception exception = new System.Exception(evsarixUnityMessage.Params.OptString("exception"));
					callback.OnFacebookSessionFail(exception);
					break;
				}
			}

			//dialog
			if (evsarixCallback is IFacebookDialogCallback) {
				IFacebookDialogCallback callback = evsarixCallback as IFacebookDialogCallback;
				// Cargo is read before the switch so that every dialog case hands the same table
				// back to the callback.
				Hashtable cargo = evsarixUnityMessage.Params.OptTable("cargo");
				switch (evsarixUnityMessage.Method) {
				case "onFacebookDialogResponse":
					Hashtable response = evsarixUnityMessage.Params.OptTable("value");
					callback.OnFacebookDialogDialogResponse(response, cargo);
					break;
				case "onFacebookDialogFail":
					System.Exception exception = new System.Exception(evsarixUnityMessage.Params.OptString("exception"));
					callback.OnFacebookDialogFail(exception, cargo);
					break;
				case "onFacebookDialogCancel":
					callback.OnFacebookDialogCancel(cargo);
					break;
				}
			}
			
			//api
			if (evsarixCallback is IFacebookApiCallback) {
				IFacebookApiCallback callback = evsarixCallback as IFacebookApiCallback;
				Hashtable cargo = evsarixUnityMessage.Params.OptTable("cargo");
				switch (evsarixUnityMessage.Method) {
				case "onFacebookApiResponse":
					Hashtable graphObject = evsarixUnityMessage.Params.OptTable("graphObject");
					callback.OnFacebookApiResponse(graphObject, cargo);
					break;
				case "onFacebookApiFail":
					// API failures arrive as a table rather than a string, and its fields are
					// unpacked into a FacebookApiException. Null is passed as the default for the
					// two codes, which is why they are nullable there.
					Hashtable fbApiException = evsarixUnityMessage.Params.OptTable("exception");
					string message = fbApiException.OptString("message");
					int? requestStatusCode = fbApiException.OptInt("requestStatusCode", null);
					string errorMessage = fbApiException.OptString("errorMessage");
					int? errorCode = fbApiException.OptInt("errorCode", null);
					string errorType = fbApiException.OptString("errorType");
					FacebookApiException exception = new FacebookApiException(message, requestStatusCode, errorMessage, errorType, errorCode);
					callback.OnFacebookApiFail(exception, cargo);
					break;
				}
			}
		}
	}
}
