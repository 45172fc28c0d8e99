/*
 * Turns native push callback messages into calls on IPushNotificationCallback and
 * IPushMessageCallback, checking each interface independently. Registration events carry either a
 * registration id or an exception string. A received push carries a nested "pushMessage" table
 * that is unpacked into a PushMessage, along with its optional attachment. Method names not listed
 * are ignored.
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.PushNotification {
	/// <summary>
	/// Push notification unity message handler.
	/// </summary>
	public class PushNotificationUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {
		
		public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback) {
			//push notification
			if (evsarixCallback is IPushNotificationCallback) {
				IPushNotificationCallback callback = evsarixCallback as IPushNotificationCallback;
				switch (evsarixUnityMessage.Method) {
				case "onGooglePushRegister":
					string registrationId = evsarixUnityMessage.Params.OptString("registrationId");
					callback.OnGooglePushRegister(registrationId);
					break;
				case "onGooglePushUnregister":
					// registrationId and exception are declared in earlier case labels. All switch
					// sections share one scope in C#, so later cases reassign these variables
					// instead of redeclaring them.
					registrationId = evsarixUnityMessage.Params.OptString("registrationId");
					callback.OnGooglePushUnregister(registrationId);
					break;
				case "onGooglePushRegistrationFail":
					// Only the message text is kept, wrapped as PushRegistrationException, an
					// EvsarixException subtype.
					PushRegistrationException exception = new PushRegistrationException(evsarixUnityMessage.Params.OptString("exception"));
					callback.OnGooglePushRegistrationFail(exception);
					break;
				case "onPushRegister":
					registrationId = evsarixUnityMessage.Params.OptString("registrationId");
					callback.OnPushRegister(registrationId);
					break;
				case "onPushRegistrationFail":
					exception = new PushRegistrationException(evsarixUnityMessage.Params.OptString("exception"));
					callback.OnPushRegistrationFail(exception);
					break;
				}
			}
			
			//push message
			if (evsarixCallback is IPushMessageCallback) {
				IPushMessageCallback callback = evsarixCallback as IPushMessageCallback;
				switch (evsarixUnityMessage.Method) {
				case "onPushMessageReceive":
					Hashtable pushMsgMap = evsarixUnityMessage.Params.OptTable("pushMessage");
					string objectId = pushMsgMap.OptString("objectId");
					string source = pushMsgMap.OptString("source");
					Hashtable cargo = pushMsgMap.OptTable("cargo");
					
					// The attachment fields are read from this table; a push without an attachment
					// table has no attachment.
					Hashtable attachmentMap = pushMsgMap.OptTable("attachment");
					// The attachment has its own "cargo" table, separate from the message cargo
					// read above.
					Attachment attachment = attachmentMap == null ? null : new Attachment(attachmentMap.OptString("url"), attachmentMap.OptString("checksum"), attachmentMap.OptString("fileName"), attachmentMap.OptTable("cargo"));
					
					PushMessage pushMessage = new PushMessage(objectId, source, cargo, attachment);
					callback.OnPushMessageReceive(pushMessage);
					break;
				}
			}
		}
	}
}
