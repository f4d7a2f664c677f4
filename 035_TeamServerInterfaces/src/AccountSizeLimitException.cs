using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// The service account has reached its size limit; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class AccountSizeLimitException : Exception {
		public AccountSizeLimitException(string message) : base(message) { }

		public AccountSizeLimitException(string message, Exception innerException) : base(message, innerException) { }

		public AccountSizeLimitException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public AccountSizeLimitException() { }
	}
}
