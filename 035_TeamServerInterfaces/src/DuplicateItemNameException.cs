using System;
using System.Runtime.Serialization;
using System.Data;

namespace TeamServer.Interfaces {
	/// <summary>
	/// Data-layer error for an item whose name is already taken in its folder; DuplicateID is the
	/// item that holds the name. Serializable so it can be passed between server and client.
	/// </summary>
	[Serializable]
	public class DuplicateItemNameException : DataException {
		private int duplicateID;

		public DuplicateItemNameException(string message, int duplicateID) : base(message) {
			this.duplicateID = duplicateID;
		}

		public DuplicateItemNameException(SerializationInfo info, StreamingContext context) : base(info, context) {
			duplicateID = info.GetInt32("DuplicateID");
		}

		public DuplicateItemNameException() { }

		public int DuplicateID {
			get { return duplicateID; }
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("DuplicateID", duplicateID);
		}
	}
}
