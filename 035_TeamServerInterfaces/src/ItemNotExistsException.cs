using System;
using System.Runtime.Serialization;
using System.Data;

namespace TeamServer.Interfaces {
	/// <summary>
	/// Data-layer error for an item that does not exist; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class ItemNotExistsException : DataException {
		public ItemNotExistsException(string message) : base(message) { }

		public ItemNotExistsException(string message, Exception innerException) : base(message, innerException) { }

		public ItemNotExistsException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public ItemNotExistsException() { }
	}
}
