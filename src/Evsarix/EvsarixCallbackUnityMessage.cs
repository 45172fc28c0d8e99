/*
 * Wraps a message Hashtable and exposes its "method", "objectGroupId", "params", "handler" and
 * "interface" entries as typed properties. Each getter returns null when the table is null, when
 * the key is absent, or when the value has the wrong type, because the as cast yields null instead
 * of throwing.
 */
using System.Collections;
namespace Evsarix {
	public class EvsarixCallbackUnityMessage {
		
		public EvsarixCallbackUnityMessage(Hashtable msgHash){
			MsgHashtable = msgHash;
		}
		
		public Hashtable MsgHashtable
		{	
			get;
			private set;
		}
		
		public string Method
		{
			get{
				if(MsgHashtable != null && MsgHashtable.ContainsKey("method")){
					return MsgHashtable["method"] as string;
				}else{
					return null;
				}
			}
		}
		
		public string ObjectGroupId
		{
			get{
				if(MsgHashtable != null && MsgHashtable.ContainsKey("objectGroupId")){
					return MsgHashtable["objectGroupId"] as string;
				}else{
					return null;
				}
			}
		}
		
		public Hashtable Params
		{
			get{
				if(MsgHashtable != null && MsgHashtable.ContainsKey("params")){
					// The value must itself be a Hashtable; a nested value of any other type reads
					// as null.
					return MsgHashtable["params"] as Hashtable;
				}else{
					return null;
				}
			}
		}
		
		public string HandlerClassName
		{
			get{
				if(MsgHashtable != null && MsgHashtable.ContainsKey("handler")){
					return MsgHashtable["handler"] as string;
				}else{
					return null;
				}
			}
		}

        public string Interface 
        {
            get {
                if (MsgHashtable != null && MsgHashtable.ContainsKey("interface")) {
                    return MsgHashtable["interface"] as string;
                }else {
                    return null;
                }
            }
        }
		
		public override string ToString ()
		{
			// Params and the raw table are left out of the string.
			return string.Format ("[EvsarixUnityMessage: Method={0}, ObjectGroupId={1}, HandlerClassName={2}, Interface={3}]", Method, ObjectGroupId, HandlerClassName, Interface);
		}
	}
}
