using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// A user tried to disable his own account where that is not allowed; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class SelfDisableException : Exception {
		public SelfDisableException(string message) : base(message) { }

		public SelfDisableException(string message, Exception innerException) : base(message, innerException) { }

		public SelfDisableException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public SelfDisableException() { }
	}
}
