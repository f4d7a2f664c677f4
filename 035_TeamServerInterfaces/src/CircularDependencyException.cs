/*
 * Exception derived from DataException, so handlers that catch DataException also catch it; its
 * four constructors only pass their arguments to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Data;

namespace TeamServer.Interfaces {
	[Serializable]
	public class CircularDependencyException : DataException {
		public CircularDependencyException(string message) : base(message) { }

		public CircularDependencyException(string message, Exception innerException) : base(message, innerException) { }

		public CircularDependencyException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public CircularDependencyException() { }
	}
}
