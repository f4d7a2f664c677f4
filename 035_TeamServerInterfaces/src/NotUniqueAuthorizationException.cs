using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// More than one user matches the given authentication data; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class NotUniqueAuthorizationException : AuthorizationException {
		public NotUniqueAuthorizationException(string message) : base(message) { }

		public NotUniqueAuthorizationException(string message, Exception innerException) : base(message, innerException) { }

		public NotUniqueAuthorizationException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public NotUniqueAuthorizationException() { }
	}
}
