/*
 * Serializable pairing of a table name with an IDPair array.
 */
using System;

namespace TeamServer.Interfaces
{
	[Serializable]
	public struct Identifiers
	{
		public string TableName;
		public IDPair [] IDs;
	}
}
