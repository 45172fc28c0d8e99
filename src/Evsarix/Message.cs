/*
 * Android-backed message that carries a source, a cargo table and an Attachment, all fixed at
 * construction. ObjectId lives in the BridgedObject base, which releases the Android object when
 * this one is collected.
 */
using System.Collections;

namespace Evsarix
{
	public class Message : BridgedObject
	{
		public Message (string objectId, string source, Hashtable cargo, Attachment attachment) :  base(objectId)
		{
			Source = source;
			Cargo = cargo;
			Attachment = attachment;
		}

		public string Source { get; private set; }
		public Hashtable Cargo { get; private set; }
		public Attachment Attachment { get; private set; }


		public override string ToString ()
		{
			string format = "[Message: Source={0}, Cargo={1}, Attachment={2}]";
			return string.Format (format, Source, Cargo, this.Attachment);
		}


	}
}
