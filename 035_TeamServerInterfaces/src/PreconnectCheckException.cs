using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// A check before connecting to the server failed; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class PreconnectCheckException : Exception {
		public PreconnectCheckException(string message) : base(message) { }

		public PreconnectCheckException(string message, Exception innerException) : base(message, innerException) { }

		public PreconnectCheckException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public PreconnectCheckException() { }
	}
}
