/*
 * A push-specific Message that adds no fields: it passes everything to the base and only prefixes
 * ToString.
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.PushNotification {
	/// <summary>
	/// Push message.
	/// </summary>
	public class PushMessage : Message {
		public PushMessage(string objectId, string source, Hashtable cargo, Attachment attachment) : base(objectId, source, cargo, attachment) 
		{
		}

		public override string ToString()
		{
			return "[PushMessage] [base]" + base.ToString();
		}

	}
}
