using System;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace TeamServer.Data
{
	/// <summary>
	/// What the given SQL needs of SQLite (Mono.Data.Sqlite): the T-SQL functions getDate() and
	/// LEN(), Jet's Now() and DateAdd(), and one shared cache for all connections of the process. The data layer opens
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
			SqliteFunction.RegisterFunction(typeof(JetNow));
			SqliteFunction.RegisterFunction(typeof(DateAdd));
		}

		[SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
		internal class GetDate : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return DateTime.Now;
			}
		}

		[SqliteFunction(Name = "now", Arguments = 0, FuncType = FunctionType.Scalar)]
		internal class JetNow : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return DateTime.Now;
			}
		}

		/// <summary>
		/// Jet's DateAdd(interval, number, date): yyyy years, q quarters, m months, y/d/w days,
		/// ww weeks, h hours, n minutes, s seconds.
		/// </summary>
		[SqliteFunction(Name = "dateadd", Arguments = 3, FuncType = FunctionType.Scalar)]
		internal class DateAdd : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				DateTime date = Convert.ToDateTime(args[2]);
				int n = Convert.ToInt32(args[1]);
				switch (Convert.ToString(args[0]).ToLower())
				{
					case "yyyy": return date.AddYears(n);
					case "q": return date.AddMonths(3 * n);
					case "m": return date.AddMonths(n);
					case "ww": return date.AddDays(7 * n);
					case "h": return date.AddHours(n);
					case "n": return date.AddMinutes(n);
					case "s": return date.AddSeconds(n);
					default: return date.AddDays(n);
				}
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
