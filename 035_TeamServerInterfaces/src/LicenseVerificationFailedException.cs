using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// No valid licence allows the operation; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class LicenseVerificationFailedException : Exception {
		public LicenseVerificationFailedException(string message) : base(message) { }

		public LicenseVerificationFailedException(string message, Exception innerException) : base(message, innerException) { }

		public LicenseVerificationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public LicenseVerificationFailedException() { }
	}
}
