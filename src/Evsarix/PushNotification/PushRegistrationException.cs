namespace Evsarix.PushNotification {
	/// <summary>
	/// Push registration exception.
	/// </summary>
	public class PushRegistrationException : EvsarixException {
		/// <summary>
		/// Carries only the message text sent by the native side.
		/// </summary>
		public PushRegistrationException(string msg) : base (msg) {}
	}
}
