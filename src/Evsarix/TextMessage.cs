/*
 * Wraps a Message whose text lives on the Java side; the text is fetched on each call through a
 * static method of the nested bridge class, keyed by this object's ObjectId.
 */
using System.Collections;

namespace Evsarix
{
	public class TextMessage : Message
	{
		private const string TextMessageBridgeClass = 
			"evsarix.unity.androidbridge.core.EvsarixBridge$TextMessage";

		public TextMessage (string objectId, string source, Hashtable cargo, Attachment attachment) :
				base (objectId, source, cargo, attachment)
		{
		}

		/// <summary>
		/// Nothing is cached here, and the default string is handed to the Java getText call along
		/// with the ObjectId.
		/// </summary>
		public string GetText(string defaultString){
			UnityEngine.AndroidJavaClass javaClass = ReferenceManager.INSTANCE.GetAndroidJavaClass(TextMessageBridgeClass);
			return javaClass.CallStatic<string>("getText", ObjectId, defaultString);
		}

		public override string ToString ()
		{
			// Prefixes the base text so that logs show the subtype.
			return "[TextMessage] [base]" + base.ToString ();
		}
	}
}
