using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// The server refused the login; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class LoginFailedException : Exception {
		public LoginFailedException(string message) : base(message) { }

		public LoginFailedException(string message, Exception innerException) : base(message, innerException) { }

		public LoginFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public LoginFailedException() { }
	}
}
