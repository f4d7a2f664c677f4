/*
 * Wraps DbDataAdapter fill, schema and update calls against a DBConnection with a bounded retry
 * loop. Each fill or update method opens the connection and makes up to tryCount attempts with a
 * delayTime-millisecond sleep after each retryable failure. After generic or invalid-operation
 * failures it also reopens the connection and reattaches the adapter's commands to the connection
 * and its transaction. The connection is closed in a finally block. A SqlException ends the loop
 * at once, an OleDbException only waits before the next attempt, and the last captured exception
 * is thrown once attempts run out. The three update methods also hold DBConnection.LockObject, so
 * updates through this class run one at a time across threads sharing that object; the fills do
 * not take it.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;

namespace TeamServer.Data
{	
	/// <summary>
	/// The following methods encapsulate some of the more common database operations.
	/// </summary>
	public class DbDataAdapterHelper
	{
		/// <summary>
		/// Upper bound on attempts per call; with the 100 ms delay, a call that keeps failing
		/// sleeps 10 × 100 = 1000 ms in total before throwing the last error, because the sleep
		/// also follows the tenth failure.
		/// </summary>
		private int tryCount = 10;
		/// <summary>
		/// Milliseconds passed to Thread.Sleep after each retryable failure; the calling thread is
		/// blocked for that time.
		/// </summary>
		private int delayTime = 100;

		/// <summary>
		/// Convenience overload that builds an adapter from the connection and points its
		/// SelectCommand at the wrapped command. It then delegates to the retrying overload and
		/// disposes the adapter once that returns.
		/// </summary>
		public int FillDataTable(DataTable dataTable, DBCommand command, DBConnection conn)
		{
			DbDataAdapter dataAdapter = conn.CreateDataAdapter();

			dataAdapter.SelectCommand = command.Command;
			int ret = FillDataTable(dataTable, dataAdapter, conn);
			dataAdapter.Dispose();
			dataAdapter = null;
			return ret;
		}

        /// <summary>
        /// Fills an existing table and returns Fill's count of rows added or refreshed on the
        /// successful attempt.
        /// </summary>
        public int FillDataTable(DataTable dataTable, DbDataAdapter dataAdapter, DBConnection conn)
		{	
			int result = 0;

			// With no columns the table has no schema yet, so the adapter is told to add every
			// column the query returns.
			if (dataTable.Columns.Count == 0)
				dataAdapter.MissingSchemaAction = MissingSchemaAction.Add;

			try
			{
				// Called with this helper as argument and paired with conn.Close(this) in the
				// finally block, so every exit, including a thrown error, reaches Close.
				conn.Open(this);
				// Holds the error of the latest failed attempt; it is cleared at the top of each
				// attempt, so a success on attempt 3 discards the failures of attempts 1 and 2.
				Exception exc = null; 

				for (int i = 0; i < tryCount; i++)
				{
					try
					{
						exc = null;
						result =dataAdapter.Fill(dataTable);
						break; // no exception - > break cycle
					}
					catch (InvalidOperationException e)
					{
						exc = e;
						// After the wait the connection is reopened. If the SelectCommand has lost
						// its connection, or lacks the transaction the DBConnection currently
						// holds, both are restored from conn; values already set are left as they
						// are.
						System.Threading.Thread.Sleep(delayTime);
						conn.Open(this);
						if (dataAdapter.SelectCommand.Connection == null)
							dataAdapter.SelectCommand.Connection = conn.Connection;
						if (dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
							dataAdapter.SelectCommand.Transaction = conn.Transaction;
					}
					catch (SqlException e)
					{
						// SQL Server errors are not retried: the loop stops after this first
						// failure and the exception is thrown below.
						exc = e;
						break; // no try again
					}
					catch (OleDbException e)
					{
						exc = e;
						// OLE DB errors are retried after the delay only; the connection is not
						// reopened and the command is not reattached.
						System.Threading.Thread.Sleep(delayTime);
					}
					catch (Exception e)
					{
						// Any other exception gets the same handling as InvalidOperationException.
						// The more specific catch clauses must stay above this one, because C#
						// rejects a catch that follows a catch for one of its base types.
						exc = e;
						System.Threading.Thread.Sleep(delayTime);
						conn.Open(this);
						if (dataAdapter.SelectCommand.Connection == null)
							dataAdapter.SelectCommand.Connection = conn.Connection;
						if (dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
							dataAdapter.SelectCommand.Transaction = conn.Transaction;
					}
				}
				// Non-null only when the loop ended on a failure, either a SqlException or the
				// tenth failed attempt in a row.
				if (exc != null)
					throw exc;
				return result;
			}
			finally
			{
				// Runs whether the fill succeeded or threw.
				conn.Close(this);
			}
		}


		
        /// <summary>
        /// Same retry loop as FillDataTable, but it fills a DataSet. MissingSchemaAction is not
        /// touched here, so the adapter's own setting applies.
        /// </summary>
        public int FillDataSet(DataSet dataSet, DbDataAdapter dataAdapter, DBConnection conn)
		{	
			int result = 0;
			try
			{
				conn.Open(this);
				Exception exc = null; 
				
				for (int i = 0; i < tryCount; i++)
				{
					try
					{
						exc = null;
						result =dataAdapter.Fill(dataSet);
						break; // no exception - > break cycle
					}
					catch (InvalidOperationException e)
					{
						exc = e;
						System.Threading.Thread.Sleep(delayTime);
						conn.Open(this);
						if (dataAdapter.SelectCommand.Connection == null)
							dataAdapter.SelectCommand.Connection = conn.Connection;
						if (dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
							dataAdapter.SelectCommand.Transaction = conn.Transaction;
					}
					catch (SqlException e)
					{
						exc = e;
						break; // no try again
					}
					catch (OleDbException e)
					{
						exc = e;
						System.Threading.Thread.Sleep(delayTime);
					}
					catch (Exception e)
					{
						exc = e;
						System.Threading.Thread.Sleep(delayTime);
						conn.Open(this);
						if (dataAdapter.SelectCommand.Connection == null)
							dataAdapter.SelectCommand.Connection = conn.Connection;
						if (dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
							dataAdapter.SelectCommand.Transaction = conn.Transaction;
					}
				}
				if (exc != null)
					throw exc;
				return result;
			}
			finally
			{
				conn.Close(this);
			}
		}



        /// <summary>
        /// Loads only the column schema of a query into dataTable. There is no retry loop and no
        /// conn.Open or conn.Close call; the command and adapter created here are disposed after
        /// FillSchema returns.
        /// </summary>
        public void FillDataTableSchema(DataTable dataTable, string selectCommandText, DBConnection conn)
		{
			DBCommand command = conn.CreateDBCommand(selectCommandText);
            DbDataAdapter dataAdapter = conn.CreateDataAdapter();			
			dataAdapter.SelectCommand = command.Command;
			// SchemaType.Source keeps column names as the query returns them and ignores any table
			// or column mappings on the adapter.
			dataAdapter.FillSchema(dataTable,SchemaType.Source);
			dataAdapter.Dispose();
			dataAdapter = null;
			command.Dispose();
			command = null;
		}


        /// <summary>
        /// Sends the added, modified and deleted rows of dataTable through the adapter's Insert,
        /// Update and Delete commands and returns the number of rows Update reports as changed. The
        /// whole open-retry-close sequence runs inside a lock on DBConnection.LockObject. A second
        /// thread entering any of the three update methods therefore waits until this one finishes,
        /// including its retry sleeps.
        /// </summary>
        public int UpdateDataTable(DataTable dataTable, DbDataAdapter dataAdapter, DBConnection conn)
		{			
			int result = 0;

			lock (DBConnection.LockObject)
			{
				try
				{
					conn.Open(this);
					Exception exc = null; 



					for (int i = 0; i < tryCount; i++)
					{
						try
						{
							exc = null;
							result =dataAdapter.Update(dataTable);
							break; // no exception - > break cycle
						}
						catch (InvalidOperationException e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
							conn.Open(this);
							// Unlike in the fill methods, each of the four adapter commands may be
							// unset, so each is checked for null. Every command that exists gets
							// its connection and transaction restored from conn.
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Connection == null)
								dataAdapter.SelectCommand.Connection = conn.Connection;
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.SelectCommand.Transaction = conn.Transaction;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Connection == null)
								dataAdapter.DeleteCommand.Connection = conn.Connection;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.DeleteCommand.Transaction = conn.Transaction;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Connection == null)
								dataAdapter.InsertCommand.Connection = conn.Connection;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.InsertCommand.Transaction = conn.Transaction;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Connection == null)
								dataAdapter.UpdateCommand.Connection = conn.Connection;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.UpdateCommand.Transaction = conn.Transaction;
						}
						catch (SqlException e)
						{
							exc = e;
							break; // no try again
						}
						catch (OleDbException e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
						}
						catch (Exception e)
						{
							// Same recovery as for InvalidOperationException above.
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
							conn.Open(this);
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Connection == null)
								dataAdapter.SelectCommand.Connection = conn.Connection;
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.SelectCommand.Transaction = conn.Transaction;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Connection == null)
								dataAdapter.DeleteCommand.Connection = conn.Connection;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.DeleteCommand.Transaction = conn.Transaction;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Connection == null)
								dataAdapter.InsertCommand.Connection = conn.Connection;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.InsertCommand.Transaction = conn.Transaction;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Connection == null)
								dataAdapter.UpdateCommand.Connection = conn.Connection;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.UpdateCommand.Transaction = conn.Transaction;
						}
					}
					// Thrown after the final failed attempt or a SqlException; Close runs in the
					// finally block before the lock is released.
					if (exc != null)
						throw exc;
					return result;
				}
				finally
				{
					conn.Close(this);
				}	
			}
		}

        /// <summary>
        /// Same locked, retrying update as UpdateDataTable, applied to dataSet through
        /// Update(DataSet).
        /// </summary>
        public int UpdateDataSet(DataSet dataSet, DbDataAdapter dataAdapter, DBConnection conn)
		{			
			int result = 0;

			lock (DBConnection.LockObject)
			{
				try
				{
					conn.Open(this);
					Exception exc = null; 

					for (int i = 0; i < tryCount; i++)
					{
						try
						{
							exc = null;
							result =dataAdapter.Update(dataSet);
							break; // no exception - > break cycle
						}
						catch (InvalidOperationException e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
							conn.Open(this);
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Connection == null)
								dataAdapter.SelectCommand.Connection = conn.Connection;
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.SelectCommand.Transaction = conn.Transaction;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Connection == null)
								dataAdapter.DeleteCommand.Connection = conn.Connection;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.DeleteCommand.Transaction = conn.Transaction;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Connection == null)
								dataAdapter.InsertCommand.Connection = conn.Connection;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.InsertCommand.Transaction = conn.Transaction;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Connection == null)
								dataAdapter.UpdateCommand.Connection = conn.Connection;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.UpdateCommand.Transaction = conn.Transaction;
						}
						catch (SqlException e)
						{
							exc = e;
							break; // no try again
						}
						catch (OleDbException e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
						}
						catch (Exception e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
							conn.Open(this);
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Connection == null)
								dataAdapter.SelectCommand.Connection = conn.Connection;
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.SelectCommand.Transaction = conn.Transaction;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Connection == null)
								dataAdapter.DeleteCommand.Connection = conn.Connection;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.DeleteCommand.Transaction = conn.Transaction;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Connection == null)
								dataAdapter.InsertCommand.Connection = conn.Connection;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.InsertCommand.Transaction = conn.Transaction;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Connection == null)
								dataAdapter.UpdateCommand.Connection = conn.Connection;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.UpdateCommand.Transaction = conn.Transaction;
						}
					}
					if (exc != null)
						throw exc;
					return result;
				}
				finally
				{
					conn.Close(this);
				}	
			}
		}

		/// <summary>
		/// Same locked, retrying update for an explicit array of rows. Update skips rows with no
		/// pending change, so an array of unchanged rows yields 0.
		/// </summary>
		public int UpdateDataRows(DataRow[] rows, DbDataAdapter dataAdapter, DBConnection conn)
		{
			int result = 0;

			lock (DBConnection.LockObject)
			{
				try
				{
					conn.Open(this);
					Exception exc = null; 

					for (int i = 0; i < tryCount; i++)
					{
						try
						{
							exc = null;
							result =dataAdapter.Update(rows);
							break; // no exception - > break cycle
						}
						catch (InvalidOperationException e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
							conn.Open(this);
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Connection == null)
								dataAdapter.SelectCommand.Connection = conn.Connection;
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.SelectCommand.Transaction = conn.Transaction;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Connection == null)
								dataAdapter.DeleteCommand.Connection = conn.Connection;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.DeleteCommand.Transaction = conn.Transaction;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Connection == null)
								dataAdapter.InsertCommand.Connection = conn.Connection;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.InsertCommand.Transaction = conn.Transaction;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Connection == null)
								dataAdapter.UpdateCommand.Connection = conn.Connection;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.UpdateCommand.Transaction = conn.Transaction;
						}
						catch (SqlException e)
						{
							exc = e;
							break; // no try again
						}
						catch (OleDbException e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
						}
						catch (Exception e)
						{
							exc = e;
							System.Threading.Thread.Sleep(delayTime);
							conn.Open(this);
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Connection == null)
								dataAdapter.SelectCommand.Connection = conn.Connection;
							if (dataAdapter.SelectCommand != null && dataAdapter.SelectCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.SelectCommand.Transaction = conn.Transaction;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Connection == null)
								dataAdapter.DeleteCommand.Connection = conn.Connection;
							if (dataAdapter.DeleteCommand != null && dataAdapter.DeleteCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.DeleteCommand.Transaction = conn.Transaction;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Connection == null)
								dataAdapter.InsertCommand.Connection = conn.Connection;
							if (dataAdapter.InsertCommand != null && dataAdapter.InsertCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.InsertCommand.Transaction = conn.Transaction;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Connection == null)
								dataAdapter.UpdateCommand.Connection = conn.Connection;
							if (dataAdapter.UpdateCommand != null && dataAdapter.UpdateCommand.Transaction == null && conn.Transaction != null)
								dataAdapter.UpdateCommand.Transaction = conn.Transaction;
						}
					}
					if (exc != null)
						throw exc;
					return result;
				}
				finally
				{
					conn.Close(this);
				}	
			}
		}
	}
}
