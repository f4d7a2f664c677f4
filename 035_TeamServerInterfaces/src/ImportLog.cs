/*
 * Serializable result of an import, with flags, a table name and per-row ID logs.
 */
using System;

namespace TeamServer.Interfaces
{
	[Serializable]
	public class ImportLog
	{
		public bool		ConvertOK;
		public bool		AcceptLog;
		public string	TableName;
		public IDPairLog[] IDs;

		public ImportLog()
		{
		}
	}
}
