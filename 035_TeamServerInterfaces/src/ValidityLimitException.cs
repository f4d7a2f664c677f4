using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// A validity period exceeds what the service account allows; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class ValidityLimitException : Exception {
		public ValidityLimitException(string message) : base(message) { }

		public ValidityLimitException(string message, Exception innerException) : base(message, innerException) { }

		public ValidityLimitException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public ValidityLimitException() { }
	}
}
