/*
 * Converts native takeover messages into ITakeoverCallback calls. Each call gets a TakeoverEvent
 * rebuilt from the message's "takeoverEvent" table, and a failure also gets an EvsarixException
 * built from the exception text.
 */
using System.Collections;

namespace Evsarix.Takeover {
	/// <summary>
	/// Takeover unity message handler.
	/// </summary>
	public class TakeoverUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {
		
		public void HandleMessage(EvsarixCallbackUnityMessage evsarixCallbackUnityMessage, IEvsarixCallback evsarixCallback) {
			
			//takeover
			if (evsarixCallback is ITakeoverCallback) {
				ITakeoverCallback callback = evsarixCallback as ITakeoverCallback;
				switch (evsarixCallbackUnityMessage.Method) {
				case "onTakeoverRequestStart":
					callback.OnTakeoverRequestStart(extractTakeoverEvent(evsarixCallbackUnityMessage));
					break;
				case "onTakeoverLoad":
					callback.OnTakeoverLoaded(extractTakeoverEvent(evsarixCallbackUnityMessage));
					break;
				case "onTakeoverDismiss":
					callback.OnTakeoverDismiss(extractTakeoverEvent(evsarixCallbackUnityMessage));
					break;
				case "onTakeoverFail":
					// The exception text is read by indexing Params and casting with "as" rather
					// than through OptString, so a value that is not a string becomes a null
					// message.
					callback.OnTakeoverFail(extractTakeoverEvent(evsarixCallbackUnityMessage), new EvsarixException(evsarixCallbackUnityMessage.Params["exception"] as string));
					break;
				case "onTakeoverRequestEnd":
					callback.OnTakeoveRequestEnd(extractTakeoverEvent(evsarixCallbackUnityMessage));
					break;
				}
			}
		}
		
		/// <summary>
		/// isFirst and isLast default to null, so a missing flag stays unknown instead of false.
		/// The parameterless TakeoverEvent constructor, which sets them to false, is not used here.
		/// </summary>
		private TakeoverEvent extractTakeoverEvent(EvsarixCallbackUnityMessage evsarixCallbackUnityMessage) {
			Hashtable map = evsarixCallbackUnityMessage.Params.OptTable("takeoverEvent");
			bool? isFirst = map.OptBool("isFirst", null);
			bool? isLast = map.OptBool("isLast", null);
			string e = map.OptString("event");
			Hashtable cargo = map.OptTable("cargo");
			return new TakeoverEvent(isFirst, isLast, cargo, e);
		}
	}
}
