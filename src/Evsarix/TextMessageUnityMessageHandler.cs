/*
 * Decodes an onTextMessageReceive message into a TextMessage with its attachment and passes it to
 * an ITextMessageCallback; other callbacks and method names are ignored.
 */
using System.Collections;

namespace Evsarix {
	public class TextMessageUnityMessageHandler : IEvsarixCallbackUnityMessageHandler {

		public void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback) {
			if (evsarixCallback is ITextMessageCallback) {
				switch (evsarixUnityMessage.Method) {
				case "onTextMessageReceive":
					Hashtable map = evsarixUnityMessage.Params.OptTable("textMessage");
					Hashtable attachmentMap = map.OptTable("attachment");
					// The message's cargo and the attachment's cargo are read from separate
					// tables.
					Attachment attachment = new Attachment(attachmentMap.OptString("url"), attachmentMap.OptString("checksum"), attachmentMap.OptString("fileName"), attachmentMap.OptTable("cargo"));
					((ITextMessageCallback)evsarixCallback).OnTextMessageReceive(new TextMessage(map.OptString("objectId"), map.OptString("source"), map.OptTable("cargo"), attachment));
					break;
				}
			}
		}
	}
}
