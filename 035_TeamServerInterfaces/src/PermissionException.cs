using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// The current user lacks the permission an operation needs; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class PermissionException : Exception {
		public PermissionException(string message) : base(message) { }

		public PermissionException(string message, Exception innerException) : base(message, innerException) { }

		public PermissionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public PermissionException() { }
	}
}
