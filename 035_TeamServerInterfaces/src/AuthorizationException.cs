using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// A user could not be authenticated or lacks the rights for an account operation; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class AuthorizationException : Exception {
		public AuthorizationException(string message) : base(message) { }

		public AuthorizationException(string message, Exception innerException) : base(message, innerException) { }

		public AuthorizationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public AuthorizationException() { }
	}
}
