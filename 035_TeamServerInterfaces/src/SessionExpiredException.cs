using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// The server no longer knows the client's session; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class SessionExpiredException : Exception {
		public SessionExpiredException(string message) : base(message) { }

		public SessionExpiredException(string message, Exception innerException) : base(message, innerException) { }

		public SessionExpiredException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public SessionExpiredException() { }
	}
}
