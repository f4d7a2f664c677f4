/*
 * Reads and saves the address, e-mail and phone rows of one item, selecting each table by ItemID.
 * The Fill methods load rows, the New methods load only the table layout, and Update or
 * SubmitChanges write edited tables back. UpdateTable first sets each row to Added or Modified
 * according to what already exists in the database. It then gives added rows new EntryIDs and
 * returns a table that maps each row's old EntryID to the stored one, so callers can relink their
 * copies.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using TeamServer.Data;
using TeamServer.Configuration;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// Reads and writes the addresses, e-mails and phones of an item.
	/// </summary>
	public class ItemInfoAdapter
	{
		public const string ENTRY = "EntryID";
		public const string ITEM = "ItemID";
		public const string ADDR_TYPE = "AddrTypeID";
		public const string ADDR_COUNTRY = "CountryID";
		public const string ADDR_STATE = "StateID";
		public const string ADDR_CITY = "City";
		public const string ADDR_STREET = "Street";
		public const string ADDR_ZIP = "PostalCode";
		public const string ADDR_POBOX = "PoBox";
		public const string ADDR_WEB = "HomePage";
		public const string EMAIL_ADDRESS = "EAddress";
		public const string EMAIL_TYPE = "AddrType";
		public const string EMAIL_DISPLAYAS = "DisplayAs";
		public const string EMAIL_DEFAULT = "Active";
		public const string PHONE_NUMBER = "Phone";
		public const string PHONE_TYPE = "PhoneType";
		public const string PHONE_SEPARATOR = ";";

		private DBConnection conn;
		/// <summary>
		/// A connection is fetched on first use when none was given, so the constructor still works
		/// when passed null.
		/// </summary>
		internal DBConnection Connection
		{
			get 
			{
				if (conn == null)
					conn = DBConnection.GetConnection();
				return conn;
			}
			set
			{
				conn = value;
			}
		}
		private DbDataAdapterHelper dataAdapterHelper;
		private DbDataAdapterHelper DataAdapterHelper
		{
			get 
			{
				if (dataAdapterHelper == null)
					dataAdapterHelper = new DbDataAdapterHelper(); 
	
				return dataAdapterHelper;
			}
		}

		private string tblPhones = "tsPhones";
		private string tblEmails = "tsMailAddresses";
		private string tblAddress = "tsAddresses";

		private string sqlSelectAddresses = "SELECT EntryID, AddrTypeID, CountryID, StateID, City, Street, PostalCode, POBox, HomePage, ItemID FROM tsAddresses WHERE ItemID = ?";
		private string sqlSelectPhones = "SELECT EntryID, ItemID, Phone, PhoneType FROM tsPhones WHERE ItemID = ?";
		private string sqlSelectEMails = "SELECT EntryID, ItemID, EAddress, DisplayAs, AddrType, Active FROM tsMailAddresses WHERE ItemID = ?";

		public ItemInfoAdapter()
		{
			conn = DBConnection.GetConnection();
		}

		public ItemInfoAdapter(DBConnection conn)
		{
			this.conn = conn;
		}

		private DBCommand GetSelectCommand(string commandText, int itemID)
		{
			commandText = Connection.GetNormalizedCommandText(commandText, "@ItemID");
			DBCommand command = Connection.CreateDBCommand(commandText);
			command.AddParameter("@ItemID", itemID);

			return command;
		}

		public DataTable FillAddresses(int itemID)
		{
			DataTable tblAddress = new DataTable(this.tblAddress);
			FillDataTable(this.sqlSelectAddresses, itemID, tblAddress);
			return tblAddress;
		}
		
		public DataTable FillEMails(int itemID)
		{
			DataTable tblEmails = new DataTable(this.tblEmails);
			FillDataTable(this.sqlSelectEMails, itemID, tblEmails);
			return tblEmails;
		}

		public DataTable FillPhones(int itemID)
		{
			DataTable tblPhones = new DataTable(this.tblPhones);
			FillDataTable(this.sqlSelectPhones, itemID, tblPhones);
			return tblPhones;
		}

		/// <summary>
		/// Merge copies each table into the new set, which ends up with tsAddresses,
		/// tsMailAddresses and tsPhones.
		/// </summary>
		public DataSet FillAll(int itemID)
		{
			DataSet ds = new DataSet();

			ds.Merge(FillAddresses(itemID));
			ds.Merge(FillEMails(itemID));
			ds.Merge(FillPhones(itemID));

			return ds;
		}

		public DataTable NewAddress()
		{
			DataTable tblAddress = new DataTable(this.tblAddress);
			// Replacing ? with 0 makes the select self-contained, with no parameter to bind, so
			// only its column layout is loaded.
			DataAdapterHelper.FillDataTableSchema(tblAddress, this.sqlSelectAddresses.Replace("?", "0"), Connection);

			return tblAddress;
		}

		public DataTable NewEMail()
		{
			DataTable tblEmails = new DataTable(this.tblEmails);
			DataAdapterHelper.FillDataTableSchema(tblEmails, this.sqlSelectEMails.Replace("?", "0"), Connection);

			return tblEmails;
		}
		
		public DataTable NewPhone()
		{
			DataTable tblPhones = new DataTable(this.tblPhones);
			DataAdapterHelper.FillDataTableSchema(tblPhones, this.sqlSelectPhones.Replace("?", "0"), Connection);

			return tblPhones;
		}

		/// <summary>
		/// Only tables present under their database name are saved, in the order phones, addresses,
		/// e-mails. The result holds one EntryID mapping table for each table saved.
		/// </summary>
		public DataSet Update(DataSet ds)
		{
			DataSet result = new DataSet();
			DataTable tbl = null;

			if (ds.Tables.Contains(tblPhones))
			{
				tbl = this.UpdatePhones(ds.Tables[tblPhones]);
				if (tbl != null)
					result.Tables.Add(tbl);
			}
			if (ds.Tables.Contains(tblAddress))
			{
				tbl = this.UpdateAddresses(ds.Tables[tblAddress]);
				if (tbl != null)
					result.Tables.Add(tbl);
			}
				
			if (ds.Tables.Contains(tblEmails))
			{
				tbl = this.UpdateEMails(ds.Tables[tblEmails]);
				if (tbl != null)
					result.Tables.Add(tbl);
			}
			return result;
		}

		public DataTable UpdateAddresses(DataTable table)
		{
			return UpdateTable(table, this.tblAddress, this.sqlSelectAddresses);
		}

		public DataTable UpdateEMails(DataTable table)
		{
			return UpdateTable(table, this.tblEmails, this.sqlSelectEMails);
		}

		public DataTable UpdatePhones(DataTable table)
		{
			return UpdateTable(table, this.tblPhones, this.sqlSelectPhones);
		}

		/// <summary>
		/// A null table returns null. The returned tblTemp has one row per added row: its ID column
		/// keeps the row's previous EntryID and its EntryID column holds the value written to the
		/// database.
		/// </summary>
		private DataTable UpdateTable(DataTable table, string dbTableName, string selectCommandText)
		{
			if (table == null)
				return null;

			int _entry;

			DataTable tblTemp = new DataTable(table.TableName);
			tblTemp.Columns.Add("ID", typeof(int));
			tblTemp.Columns.Add(ENTRY, typeof(int));

			ItemAdapter ia = new ItemAdapter(this.Connection);
			Hashtable ht = ia.Exists(dbTableName, table, ENTRY);
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState != DataRowState.Deleted)
				{
					_entry = System.Convert.ToInt32(row[ENTRY]);
					// AcceptChanges must come first, because SetModified and SetAdded only work on
					// an Unchanged row. Rows that Exists marks ACTION_MODIFY become Modified, and
					// all others become Added.
					row.AcceptChanges();
					if ((ItemActionsEnums)ht[_entry] == ItemActionsEnums.ACTION_MODIFY)
					{
						row.SetModified();
					}
					else
					{
						row.SetAdded();
					}
				}
			}
			
			DataRow r; 
			int[] newEntries;
			
			// On the adapter's own connection: a second connection to the database file waits for
			// the write lock of the transaction this update runs in.
			newEntries = Connection.GetNewID(dbTableName, table, ENTRY, table.Rows.Count);
			
			// i advances only when a fresh ID is taken, so fresh IDs go to added rows in table
			// order. Example: with rows A (IsFromServer true), B and C (false) and newEntries
			// [501, 502, …], A keeps its entry, B gets 501 and C gets 502.
			int i = 0;
			foreach (DataRow row in table.Rows)
			{
				if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached) 
				{
					if (row.RowState == DataRowState.Added)
					{
						r = tblTemp.NewRow();
						r["ID"] = row[ENTRY];
						if (DBConnection.IsFromServer(row[ENTRY]))
						{
							_entry = System.Convert.ToInt32(row[ENTRY]);
						}
						else
						{
							_entry = newEntries[i++];
						}

						// A zero identifier means GetNewID could not supply one, and the method
						// throws before the adapter update below runs.
						if (_entry == 0)
							throw new Exception("Server is too busy to handle your request. Please, try again later <Cannot get the identifier for " + table.TableName + " table>");

						r[ENTRY] = _entry;
						row[ENTRY] = _entry;
						tblTemp.Rows.Add(r);
					}
				}
			}

			// A fresh adapter, built from the select text, writes the rows in their new states and
			// is then disposed.
			DbDataAdapter adapter = Connection.CreateDataAdapter();
			Connection.SetAdapterCommandsFromCommand(adapter, selectCommandText);
			DataAdapterHelper.UpdateDataTable(table, adapter, Connection);
			adapter.Dispose();
			adapter = null;
			return tblTemp;
		}

		/// <summary>
		/// An EntryID above zero is treated as stored (Modified), otherwise as new (Added). Both
		/// calls need every row to be Unchanged, or they throw.
		/// </summary>
		private void setModified(DataTable table)
		{
			foreach (DataRow r in table.Rows)
			{
				if (System.Convert.ToInt32(r[ENTRY]) > 0)
					r.SetModified();
				else
					r.SetAdded();
			}
		}

		/// <summary>
		/// Dispatches by table name to the matching update. An unrecognised name returns null and
		/// writes nothing.
		/// </summary>
		internal DataTable SubmitChanges(DataTable table)
		{
			if (table.TableName == this.tblPhones)
			{
				setModified(table); 
				return UpdatePhones(table);
			}
			else if (table.TableName == this.tblAddress)
			{
				setModified(table); 
				return UpdateAddresses(table);
			}
			else if (table.TableName == this.tblEmails)
			{
				setModified(table); 
				return UpdateEMails(table);
			}
			return null;
		}

		/// <summary>
		/// Returns the helper's fill result and disposes the command afterwards.
		/// </summary>
		private int FillDataTable(string commandText, int itemID, DataTable dataTable)
		{
			DBCommand cmd = GetSelectCommand(commandText, itemID);
			int res = DataAdapterHelper.FillDataTable(dataTable, cmd, Connection);
			cmd.Dispose();
			cmd = null;
			return res;
		}
	}
}
