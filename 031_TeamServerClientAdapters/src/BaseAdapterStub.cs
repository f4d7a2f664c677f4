/*
 * Routes each adapter call to a remote server adapter, a local data adapter, or both. The choice
 * is made from attributes on the called interface method and from ClassFactory's UseLocalData,
 * Online and OnlineSubmit flags. The protected Invoke overloads resolve a MethodInfo from the
 * argument types and hand it to InvokeMethod, which runs InvokeServer first and InvokeLocal second
 * when both apply. A submit copies server-returned values into the caller's data, remaps IDs
 * listed in a tsItems table and flags rows with a "_SC" column that the local pass strips again.
 * Server failures raise the shared static events, and some failures make the call retry in a loop.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Data;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;

namespace TeamServer.ClientAdapters
{
	public abstract class BaseAdapterStub
	{
		/// <summary>
		/// Static handler lists shared by every stub instance; InvokeServer raises them when a
		/// server call fails.
		/// </summary>
		private static EventHandler	onConectionFault;
		private static EventHandler	onLoginFailed;
		private static SessionExpiredEventHandler	onSessionExpired;
		protected int		classID;
		/// <summary>
		/// Name of the bool column that SetAsSumbitted adds to each table of a submitted DataSet
		/// and RemoveSubmitted drops again after the local pass.
		/// </summary>
		private string		SUBMIT = "_SC";

		public static event EventHandler OnServerConectionFault
		{
			// Synchronized accessors of a static event lock on the type, so concurrent subscribe
			// and unsubscribe calls from several threads are serialized.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onConectionFault += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onConectionFault -= value;
			}
		}
		public static event EventHandler OnLicenseVerificationFailed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onLoginFailed += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onLoginFailed -= value;
			}
		}
		/// <summary>
		/// Handlers return a bool; InvokeServer repeats the failed call when a handler returns
		/// true.
		/// </summary>
		public static event SessionExpiredEventHandler OnSessionExpired
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onSessionExpired += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onSessionExpired -= value;
			}
		}
		public BaseAdapterStub(int classID)
		{
			this.classID = classID;
		}
		
		#region	private methods
		/// <summary>
		/// Resolves the (int, string) overload of methodName on the interface type and sends it
		/// through the same routing as every other call.
		/// </summary>
		protected object Invoke(Type type, string methodName, int iparameter, string sparameter)
		{
			return this.InvokeMethod(type, type.GetMethod(methodName, new Type[]{typeof(int), typeof(string)}), new object[]{iparameter, sparameter});
		}
		protected object Invoke(Type type, string methodName, int parameter)
		{
			return this.InvokeMethod(type, type.GetMethod(methodName, new Type[]{typeof(int)}), new object[]{parameter});
		}
		/// <summary>
		/// Picks the overload from each argument's runtime type, so every argument must be
		/// non-null; calls with by-ref or possibly null parameters resolve the MethodInfo
		/// themselves and call InvokeMethod directly.
		/// </summary>
		protected object Invoke(Type type, string methodName, params object[] parameters)
		{
			Type[]	parameterTypes = new Type[parameters.Length];
			for (int c=0; c<parameters.Length; c++)
				parameterTypes[c] = parameters[c].GetType();

			return this.InvokeMethod(type, type.GetMethod(methodName, parameterTypes), parameters);
		}

		protected virtual IGenericAdapter LoadAdapter(int classID)
		{
			return ClassFactory.GetRemoteDataAdapter(ClassFactory.GetClassInfo(classID));
		}
		/// <summary>
		/// When the class has no local adapter, tries ci.BaseClasses in their listed order and
		/// takes the first one found; returns null when none has one.
		/// </summary>
		internal virtual IGenericAdapter LoadLocalAdapter(int classID)
		{
			ClassInfo		ci = ClassFactory.GetClassInfo(classID);
			IGenericAdapter	adapter = ClassFactory.GetLocalDataAdapter(ci);

			if (adapter == null)
			{
				foreach (ClassInfo bci in ci.BaseClasses)
				{
					adapter = ClassFactory.GetLocalDataAdapter(bci);
					if (adapter != null)
						break;
				}
			}
			return adapter;
		}
		/// <summary>
		/// Repeats the whole server call after some failures; the loop ends at the break once a
		/// call returns, or when localCall lets a failure pass so the local adapter can still run,
		/// in which case returnObj is null if the server call itself threw.
		/// </summary>
		protected object InvokeServer(Type type, MemberInfo method, object[] parameters, int classID, bool submit, bool localCall)
		{
			object		returnObj = null;
			IGenericAdapter	adapter = this.LoadAdapter(classID);

			while(true)
			{
				try
				{
					// Invokes through the interface type against the remote adapter; by-ref
					// results are written back into the parameters array.
					returnObj = type.InvokeMember(method.Name, BindingFlags.InvokeMethod, null, adapter, parameters);
					if (submit)
					{
						// parameters[0] is the caller's data; non-null values the server returned
						// are copied into its matching rows before the rows are flagged.
						this.ApplyIdentifiers(parameters[0], returnObj);
						if (returnObj is DataSet && ((DataSet)returnObj).Tables.Contains("tsItems"))
						{
							DataTable	items = ((DataSet)returnObj).Tables["tsItems"];
							if (items.Columns.Contains("ItemID"))
							{
								// Each tsItems row with both a non-null ID and a non-null ItemID
								// is passed to ClassFactory.UpdateID with the returned DataSet,
								// e.g. ID 7 and ItemID 42 call UpdateID(7, 42, result).
								foreach (DataRow row in items.Rows)
								{
									if (row["ItemID"]!= DBNull.Value && row["ID"]!= DBNull.Value)
									{
										ClassFactory.UpdateID(Convert.ToInt32(row["ID"]), Convert.ToInt32(row["ItemID"]), (DataSet)returnObj);
									}
								}
							}
						}
						// Both the argument and the result get the _SC flag, so a following local
						// pass receives rows already marked as submitted.
						this.SetAsSumbitted(parameters[0]);
						this.SetAsSumbitted(returnObj);
					}
				}
				catch(Exception e)
				{
					// InvokeMember wraps the adapter's exception, so one level is unwrapped before
					// the type checks below.
					if (e.InnerException != null)
						e = e.InnerException;

					if (e is LoginFailedException)
					{
						onConectionFault(this, null);
						// Retries for as long as ClassFactory.Online is still true after the
						// handlers have run.
						if (ClassFactory.Online)
							continue;
						else
							throw e;
					}
					else if (e is SessionExpiredException)
					{
						// Retries only when a handler exists and returns true; otherwise the
						// exception is rethrown, unless the call also runs locally.
						if (onSessionExpired != null)
							if (onSessionExpired())
								continue;
						// With localCall the failure is dropped and InvokeMethod goes on to the
						// local adapter.
						if (!localCall)
							throw e;
					}
					else if (e is LicenseVerificationFailedException)
					{
						if (onLoginFailed != null)
							onLoginFailed(e, null);
						if (!localCall)
							throw e;
					}
					else if(e is ConnectionException || e is System.UnauthorizedAccessException)
					{
						if (onConectionFault != null)
							onConectionFault(this, null);
						// Online, the call is retried; offline, the error is rethrown only when no
						// local call follows.
						if (ClassFactory.Online)
							continue;
						else
							if (!localCall)
							throw e;
					}
					else
						throw e;
				}
				break;
			}
			return returnObj;
		}
		/// <summary>
		/// Loads a local adapter for the class on each call, invokes the method on the adapter's
		/// own type, and disposes that adapter before returning.
		/// </summary>
		internal object InvokeLocal(Type type, MemberInfo method, object[] parameters, int classID, bool submit)
		{
			object returnObj = null;

			IGenericAdapter	adapter = this.LoadLocalAdapter(classID);
			try
			{
				returnObj = adapter.GetType().InvokeMember(method.Name, BindingFlags.InvokeMethod, null, adapter, parameters);
			}
			catch(Exception e)
			{
				if (e.InnerException != null)
					e = e.InnerException;
				throw e;
			}
			finally
			{
				// Runs even when the call throws, so the _SC column is removed from the result and
				// from every DataSet argument either way.
				if (submit)
				{
					this.RemoveSubmitted(returnObj);
					try
					{
						foreach (object o in parameters)
							this.RemoveSubmitted(o);
					}
					catch
					{
						throw;
					}
				}

				if (adapter != null)
					adapter.Dispose();
			}
			return returnObj;
		}
		private void RemoveSubmitted(object ds)
		{
			if (ds == null || !(ds is DataSet))
				return;

			DataSet		localDs = (DataSet)ds;
			foreach (DataTable table in localDs.Tables)
			{
				if (table.Columns.Contains(this.SUBMIT))
					table.Columns.Remove(this.SUBMIT);
			}
		}
		/// <summary>
		/// TSServer forces a server call; TSGet goes local when UseLocalData is set, otherwise to
		/// the server. TSSubmit marks a submit, adds a local pass whenever UseLocalData is set, and
		/// adds a server pass when online and either local data is off or OnlineSubmit is on. A
		/// method with none of these runs nowhere and returns null. Example: UseLocalData true,
		/// Online true, OnlineSubmit false gives a local-only submit.
		/// </summary>
		protected virtual object InvokeMethod(System.Type type, MemberInfo method, object[] parameters)
		{
			bool	localCall = false, globalCall = false, submit = false;
			object	returnObj = null;

			if (Attribute.IsDefined(method, typeof(TSServerAttribute), true))
				globalCall = true;
			else
				if (Attribute.IsDefined(method, typeof(TSGetAttribute), true))
				if (ClassFactory.UseLocalData)
					localCall = true;
				else
					globalCall = true;

			if (Attribute.IsDefined(method, typeof(TSSubmitAttribute), true))
			{
				submit = true;
				if (!globalCall)
				{
					// Reads Online and OnlineSubmit together while holding
					// ClassFactory.OnlineSubmitLock.
					lock(ClassFactory.OnlineSubmitLock)
					{
						globalCall = (ClassFactory.Online && (!ClassFactory.UseLocalData || ClassFactory.OnlineSubmit));
					}
				}
				localCall = ClassFactory.UseLocalData;
			}

			// The server goes first so returned identifiers and _SC flags are already on the
			// arguments when the local adapter receives them.
			if (globalCall)
				returnObj = this.InvokeServer(type, method, parameters, this.classID, submit, localCall);

			if (localCall)
			{
				object proxyReturn = returnObj;
				returnObj = this.InvokeLocal(type, method, parameters, this.classID, submit);
				// When a submit went to both sides, the caller gets the server's result, not the
				// local one.
				if (globalCall && submit)
				{
					returnObj = proxyReturn;
				}
			}

			return returnObj;
		}
		#endregion
		/// <summary>
		/// Copies, into every row of table whose first primary key column equals a result row's ID,
		/// each non-null result column that table also has; table must have a primary key. Example:
		/// a result row with ID 5 and Revision 3 sets Revision to 3 on the local row keyed 5.
		/// </summary>
		public static void ApplyIdentifiers(DataTable table, DataTable resTBL)
		{
			string revisionField = "Revision";
			if (!table.Columns.Contains(revisionField))
			{
				revisionField = "RevisionFrom";
				table.Columns.Contains(revisionField);
			}
			DataColumn	idColumn = table.PrimaryKey[0];

			foreach (DataRow row in resTBL.Rows)
			{
				DataRow[] rows = table.Select(idColumn.ColumnName + " = " + row["ID"]);

				if (rows != null)
					foreach (DataRow childRow in rows)
					{
						foreach (DataColumn c in resTBL.Columns)
						{
							if (row[c] != DBNull.Value)
								if (table.Columns.Contains(c.ColumnName))
									childRow[c.ColumnName] = row[c.ColumnName];
						}
					}
			}
		}

		/// <summary>
		/// Pairs tables by name; result tables with no same-named table in dataSet are skipped.
		/// </summary>
		public static void ApplyIdentifiers(DataSet dataSet, DataSet resDS)
		{
			foreach (DataTable resTable in resDS.Tables)
			{
				DataTable	table = dataSet.Tables[resTable.TableName];
				if (table != null)
					BaseAdapterStub.ApplyIdentifiers(table, resTable);
			}
		}
		/// <summary>
		/// Adds the bool _SC column where it is missing and sets it true on every row of every
		/// table.
		/// </summary>
		private void SetAsSumbitted(object ds)
		{
			if (!(ds is DataSet))
				return;

			DataSet		localDs = (DataSet)ds;

			foreach (DataTable table in localDs.Tables) 
			{
				if (!table.Columns.Contains(this.SUBMIT))
					table.Columns.Add(this.SUBMIT, typeof(bool));

				foreach (DataRow r in table.Rows)
					r[this.SUBMIT] = true;
			}
		}
		/// <summary>
		/// Dispatches to the table or DataSet overload; any other mix of types, including null,
		/// does nothing.
		/// </summary>
		public virtual void ApplyIdentifiers(object ds, object res)
		{
			if (ds is DataTable && res is DataTable)
			{
				BaseAdapterStub.ApplyIdentifiers((DataTable)ds, (DataTable) res);
				return;
			}

			if (!(ds is DataSet) || !(res is DataSet))
				return;

			DataSet localDs = (DataSet)ds, resDS = (DataSet)res;
			BaseAdapterStub.ApplyIdentifiers(localDs, resDS);
		}
	}
}
