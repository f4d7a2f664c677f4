using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// The server cannot be reached or the connection to it was lost; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class ConnectionException : Exception {
		public ConnectionException(string message) : base(message) { }

		public ConnectionException(string message, Exception innerException) : base(message, innerException) { }

		public ConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public ConnectionException() { }
	}
}
