using System;
using System.Runtime.Serialization;
using System.Data;

namespace TeamServer.Interfaces {
	/// <summary>
	/// Data-layer error for an item that cannot be saved; serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class ItemSaveException : DataException {
		public ItemSaveException(string message) : base(message) { }

		public ItemSaveException(string message, Exception innerException) : base(message, innerException) { }

		public ItemSaveException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public ItemSaveException() { }
	}
}
