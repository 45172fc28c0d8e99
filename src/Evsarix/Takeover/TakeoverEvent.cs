using System.Collections;

namespace Evsarix.Takeover {
	/// <summary>
	/// Takeover event information.
	/// </summary>
	public class TakeoverEvent {
		
		/// <summary>
		/// The default event starts with both flags false rather than null, unlike events built
		/// from native data.
		/// </summary>
		public TakeoverEvent() {
			IsFirst = false;
			IsLast = false;
		}
		
		/// <summary>
		/// The flags are nullable so that a flag the native side did not send stays distinct from
		/// false.
		/// </summary>
		public TakeoverEvent(bool? isFirst, bool? isLast, Hashtable cargo, string e) {
			IsFirst = isFirst;
			IsLast = isLast;
			Cargo = cargo;
			Event = e;
		}
		
		
		/// <summary>
		/// Whether this is the first takeover.
		/// </summary>
		/// <value><c>true</c> if this is the first takeover; otherwise, <c>false</c>.</value>
		public bool? IsFirst { get; set; }
		
		/// <summary>
		/// Whether this is the last takeover.
		/// </summary>
		/// <value><c>true</c> if this is the last takeover; otherwise, <c>false</c>.</value>
		public bool? IsLast { get; set; }
		
		/// <summary>
		/// Custom cargo.
		/// </summary>
		/// <value>The cargo.</value>
		public Hashtable Cargo { get; set; }
		
		/// <summary>
		/// Takeover event name, containing the takeover type, feature, action, and takeover point event.
		/// </summary>
		/// <value>The takeover event name.</value>
		public string Event { get; set; }
		
		/// <summary>
		/// Hashtable cargo prints as its type name, not its contents.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[TakeoverEvent: IsFirst={0}, IsLast={1}, Cargo={2}, Event={3}]", IsFirst, IsLast, Cargo, Event);
		}
	}
}
