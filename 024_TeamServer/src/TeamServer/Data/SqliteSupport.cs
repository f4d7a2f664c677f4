using System;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace TeamServer.Data
{
	/// <summary>
	/// What the given SQL needs of SQLite (Mono.Data.Sqlite): the T-SQL functions getDate() and
	/// LEN(), and one shared cache for all connections of the process. The data layer opens
	/// second connections to the same file (new IDs, see GetNewID) while its own connection holds
	/// a read transaction, as Jet allowed; with the shared cache their commits need only table
	/// locks instead of the whole file.
	/// </summary>
	internal static class SqliteSupport
	{
		[DllImport("sqlite3")]
		private static extern int sqlite3_enable_shared_cache(int enable);

		private static bool prepared;

		/// <summary>
		/// Runs once, before the first SQLite connection opens; functions are bound at each open.
		/// </summary>
		internal static void Prepare()
		{
			if (prepared)
				return;
			prepared = true;
			sqlite3_enable_shared_cache(1);
			SqliteFunction.RegisterFunction(typeof(GetDate));
			SqliteFunction.RegisterFunction(typeof(Len));
		}

		[SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
		internal class GetDate : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return DateTime.Now;
			}
		}

		/// <summary>
		/// Length of the text without trailing blanks; NULL stays NULL.
		/// </summary>
		[SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
		internal class Len : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				if (args[0] == null || args[0] is DBNull)
					return null;
				return Convert.ToString(args[0]).TrimEnd(' ').Length;
			}
		}
	}
}
