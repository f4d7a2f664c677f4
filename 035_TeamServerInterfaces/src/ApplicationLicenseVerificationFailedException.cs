using System;
using System.Runtime.Serialization;

namespace TeamServer.Interfaces {
	/// <summary>
	/// The server's licences do not allow the users of the account (033 UserTriggers.CheckUsersLicenses): a
	/// licence verification failure, as the clients catch it (their import fills the "{0}" of its message);
	/// serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class ApplicationLicenseVerificationFailedException : LicenseVerificationFailedException {
		public ApplicationLicenseVerificationFailedException(string message) : base(message) { }

		public ApplicationLicenseVerificationFailedException(string message, Exception innerException) : base(message, innerException) { }

		public ApplicationLicenseVerificationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public ApplicationLicenseVerificationFailedException() { }
	}
}
