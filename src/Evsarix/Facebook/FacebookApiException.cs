using Evsarix;

namespace Evsarix.Facebook {

	/// <summary>
	/// Exception thrown when making an API request to Facebook.
	/// </summary>
	public class FacebookApiException : System.Exception {
		
		/**
		 * Constructor invoked from native Java to construct
		 * this exception to be sent back to the application.
		 */
		public FacebookApiException(string message, int? requestStatusCode, string errorMessage, string errorType, int? errorCode): base(message) {
			// Each field is copied as given; the nullable codes stay null when the native side
			// sent none, so callers must check HasValue before use.
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
			ErrorType = errorType;
			// The message passed to the base constructor is the outer summary text, kept apart
			// from Facebook's own ErrorMessage.
			RequestStatusCode = requestStatusCode;
		}
		
		/// <summary>
		/// HTTP error code of the respoonse.
		/// </summary>
		/// <value>The HTTP error code of the response.</value>
		public int? RequestStatusCode { get; private set; }

		/// <summary>
		/// Error message.
		/// </summary>
		/// <value>The error message from Facebook.</value>
		public string ErrorMessage { get; private set; }
		
		/// <summary>
		/// Error type.
		/// </summary>
		/// <value>The error type from Facebook.</value>
		public string ErrorType { get; private set; }
		
		/// <summary>
		/// Error code.
		/// </summary>
		/// <value>The error code from Facebook.</value>
		public int? ErrorCode { get; private set; }
	}
}
