using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// An operation would leave the service account without an administrator; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class LastAdminException : Exception {
		public LastAdminException(string message) : base(message) { }

		public LastAdminException(string message, Exception innerException) : base(message, innerException) { }

		public LastAdminException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public LastAdminException() { }
	}
}
