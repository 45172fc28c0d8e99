/*
 * Wraps a decoded message table and gives typed reads of its "apiMethod", "method", "apiPayload"
 * and "exceptions" entries. Each getter returns null when the table is null, the key is missing or
 * the value has another type. Exceptions builds a new list of EvsarixException objects on every
 * read.
 */
using System.Collections;

namespace Evsarix
{
	public class EvsarixApiUnityMessage
	{
		public EvsarixApiUnityMessage (Hashtable msgDict)
		{
			MsgDict = msgDict;
		}

		public Hashtable MsgDict { get; private set; }

		public string ApiMethod {
			get {
				if (null != MsgDict && MsgDict.ContainsKey ("apiMethod")) {
					// The as cast yields null when the value is not a string, instead of throwing.
					return MsgDict ["apiMethod"] as string;
				}
				return null;
			}
		}

		public string Method {
			get {
				if (null != MsgDict && MsgDict.ContainsKey ("method")) {
					return MsgDict ["method"] as string;
				}
				return null;
			}
		}

		public Hashtable ApiPayload {
			get {
				if (null != MsgDict && MsgDict.ContainsKey ("apiPayload")) {
					return MsgDict ["apiPayload"] as Hashtable;
				}
				return null;
			}
		}


		public ArrayList Exceptions {
			get {
				// A missing key makes the Hashtable indexer return null, which fails the is test,
				// so no ContainsKey check is needed here.
				if (null != MsgDict && MsgDict ["exceptions"] is ArrayList) {
					ArrayList exceptionList = new ArrayList ();
					ArrayList exceptionObjsDictList = MsgDict ["exceptions"] as ArrayList;
					// Each entry becomes the message of a new EvsarixException. An entry that is
					// not a string gives a null message.
					foreach(object e in exceptionObjsDictList){
						string name = e as string;
						exceptionList.Add(new EvsarixException(name));
					}
					return exceptionList;
				}
				return null;
			}
		}
	}
}
