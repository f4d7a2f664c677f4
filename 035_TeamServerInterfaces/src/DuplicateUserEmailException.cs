/*
 * Exception derived from DataException, so handlers that catch DataException also catch it; its
 * four constructors only pass their arguments to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Data;

namespace TeamServer.Interfaces {
	[Serializable]
	public class DuplicateUserEmailException : DataException {
		public DuplicateUserEmailException(string message) : base(message) { }

		public DuplicateUserEmailException(string message, Exception innerException) : base(message, innerException) { }

		public DuplicateUserEmailException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public DuplicateUserEmailException() { }
	}
}
