using System;
using System.Data;

using TeamServer.Data;
using TeamServer.Classes;        
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// Resolves a clash between a local item and its server or duplicate copy. Every public resolve
	/// path opens and closes the shared connection itself, so callers must not hold it open in a
	/// transaction of their own.
	/// </summary>
	public class ConflictAdapter : IDisposable
	{
		/// <summary>
		/// Also used as the ReferenceType value for conflict links in tsReferences, not only as a
		/// folder ID.
		/// </summary>
		public const int ConflictsFolderID = 505;
		/// <summary>
		/// Also used as the ReferenceType value for duplicate links in tsReferences.
		/// </summary>
		public const int DuplicateFolderID = 504;
		/// <summary>
		/// Name of the Boolean column that SetAsSubmitted adds to every table of an item's DataSet.
		/// </summary>
		public const string SUBMIT = "_SC";

		DBConnection conn;
		DbDataAdapterHelper dataAdapterHelper;
		SynchronizationAdapter sAdapter;
		UpdatedItemsTrigger updatedItemsTrigger;

		#region Common Data Access properties
		DBConnection Connection
		{
			get
			{
				if (conn == null)
					conn = DBConnection.GetConnection();
				return conn;
			}
		}

		DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if (dataAdapterHelper == null)
					dataAdapterHelper = new DbDataAdapterHelper();
				return dataAdapterHelper;
			}
		}

		SynchronizationAdapter SAdapter
		{
			get
			{
				if (sAdapter == null)
					sAdapter  = new SynchronizationAdapter();
				// The connection is reassigned on every get, so the adapter always follows
				// whatever Connection currently returns.
				sAdapter.Connection = Connection;
				return sAdapter;
			}
		}

		UpdatedItemsTrigger UpdatedItemsTrigger
		{
			get
			{
				if (updatedItemsTrigger == null)
					updatedItemsTrigger = new UpdatedItemsTrigger(0, "tsUpdatedItems");
				// The connection is reassigned on every get, in the same way as SAdapter.
				updatedItemsTrigger.Connection = Connection;
				return updatedItemsTrigger;
			}
		}
		#endregion

		public ConflictAdapter(DBConnection conn)
		{
			this.conn = conn;
		}

		public void Dispose()
		{
			// do nothing
		}

		public void ReplaceLocal(int localID, TSItem serverItem)
		{
			// get item from database
			TSItem _itemLocal = getItem(localID, serverItem.ClassID);
			ReplaceLocal(_itemLocal, serverItem);
		}

		/// <summary>
		/// Replaces a local item with another one verson
		/// </summary>
		/// <param name="itemLocal"></param>
		/// <param name="itemServer"></param>
		public void ReplaceLocal(TSItem itemLocal, TSItem itemServer)
		{
			ReplaceLocal(itemLocal, itemServer, true);
		}

		private void ReplaceLocal(TSItem itemLocal, TSItem itemServer, bool ownTransaction)
		{
			// if the items are the same 
			if (itemLocal.ItemID == itemServer.ItemID)
				return;

			// create item adatper
			ItemAdapter itemAdapter = new ItemAdapter(Connection);
			// A negative server ID means the server copy was never saved under a real ID. In that
			// case the local ID is kept instead.
			int _itemID = 0;
			// This is kept so the local item can get its own DataSet back if any step fails.
			DataSet _tempDataSet = itemLocal.DataSet;

			try
			{                                      
				if (ownTransaction)
				{
					Connection.Open(this);
					Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				}
			
				// Set the dataset of the local item as resolved 
				itemLocal.SetAsSubmitted();
				
				// first delete the reference between the two
				//
				DeleteReference(itemServer.ItemID);

                //mark the local item so that it won't be synchronized
                //
                SAdapter.StopSynchronize(itemLocal.ItemID);

				// The server copy takes over the local ID, so links and the tree still point at
				// the same row.
				if (itemServer.ItemID < 0)
				{
					// update ID to its server's ID
                    SAdapter.UpdateID(itemServer.ItemID, itemLocal.ItemID, itemLocal.ClassID, null);
		
					// update the ID in dataset
					_itemID = itemLocal.ItemID;
					
					// edit the serveritem dataset (set back the local ID and parent ID)
					itemServer.DataSet.Tables["tsItems"].Rows[0]["ItemID"] = itemLocal.ItemID;
				}
				else _itemID = itemServer.ItemID;

				// just move the item
				itemServer.DataSet.Tables["tsItems"].Rows[0]["ParentID"] = itemLocal.ParentID;
				// set the local DataSet to the serverItems dataset
				itemLocal.DataSet = itemServer.DataSet;
				// The move runs after the DataSet swap, so the item ends up in the local item's
				// folder.
				itemAdapter.Move(_itemID, itemLocal.ParentID);

				if (ownTransaction)
				{
					Connection.Commit(this);
					Connection.Close(this);
				}
			}
			catch (Exception)
			{
				if (ownTransaction)
				{
					Connection.Rollback(this);
					Connection.Close(this);
				}
				// The error is passed on to the caller. Only the in-memory DataSet is restored
				// here, because the rollback covers the database.
				itemLocal.DataSet = _tempDataSet;
				throw;
			}
			finally
			{
				itemAdapter = null;
			}
		}

		/// <summary>
		/// Chooses local version and replaces the selected item as local version
		/// </summary>
		public void LeaveLocal(int itemID, int classID)
		{
			TSItem _originalItem = getItem(itemID, classID);

			// reference with this items original ID
			int _itemID = GetItemByReference(itemID, _originalItem.ParentID);

			// call leave local overload method
			LeaveLocal(_originalItem, _itemID);
			
			// drop the item
			_originalItem.DropItem();
			// Dropping happens after the overload has committed, so the original is discarded only
			// once the decision is saved.
			_originalItem = null;
		}

		/// <summary>
		/// Chooses local version and replaces the selected item as local version
		/// </summary>
		public void LeaveLocal(TSItem item, int origID)
		{	
			// original item ID
			int _origItemID = origID;

			// get the data adapter for the item
			item.DataAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(item.ClassID); 
			((ItemAdapter) item.DataAdapter).Connection = Connection;

			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				// if the origID item does not exist locally, remove duplicate item and reference
				if (item.DataAdapter.Exists(origID) == 0)
				{
					item.DataAdapter.Delete(item.ItemID);
					DeleteReference(_origItemID);
					Connection.Commit(this);
					Connection.Close(this);
					return;
				}

				// get the original item from database
				TSItem _originalItem = getItem(origID, item.ClassID);
				
				// if this was new item added and its changed after that
				// update the original item from the duplicate one
				if (origID < 0 && item.ItemID > 0)
				{
					if (item.DataAdapter.Exists(item.ItemID) != 0)
						// delete the old item
						item.DataAdapter.Delete(item.ItemID);

					// update the original item to this
					SAdapter.UpdateID(origID, item.ItemID, item.ClassID, null);
					// From here on origID holds the new ID, but _origItemID still holds the one
					// passed in. The trigger flag below tests the passed-in ID.
					origID = item.ItemID;
				}
				else
				{
					// transfer changes to the original item so that it will leave this time in local
					_originalItem.DataSet.Tables["tsItems"].Rows[0]["Revision"] = item.Revision;
					
					// do proper lock operations
					try
					{
						if (_originalItem.Lock(true))
						{
							// Marking the rows as submitted before the save keeps the row from
							// being shown to the user as a conflict again.
							SetAsSubmitted(_originalItem.DataSet);			// by this way it won't appear to user
							try
							{
								_originalItem.Save();
							}
							finally
							{_originalItem.Lock(false);}
						}
					}
					catch (PermissionException)
					{
                        // If the lock is refused, the server version wins instead of the local
                        // one. This runs ReplaceLocal inside the transaction that is already open.
                        ReplaceLocal(_originalItem, item, false);
					}
				}
			
				// save the updated of original item (because of revision number)
				if (_origItemID > 0)
					UpdatedItemsTrigger.SetUpdated(origID, _originalItem.ParentID, 2);
				else
					UpdatedItemsTrigger.SetUpdated(origID, _originalItem.ParentID, 0);

				Connection.Commit(this);
				Connection.Close(this);

				// delete reference(s) if exist
				try
				{
					// Link cleanup runs after the commit and its errors are ignored, so a failure
					// here never undoes the resolution.
					int _itemID = item.ItemID;
					DeleteReference(_origItemID);
					DeleteReference(_itemID);
					// delete saved as duplicate item inside the service
					if (_origItemID > 0 && _origItemID != _itemID)
						item.DataAdapter.Delete(item.ItemID);
				}
				catch{}
			}
			catch (Exception)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw;
			}
		}
		
		/// <summary>
		/// This does the same as LeaveLocal(TSItem, int) but takes the local item already read. The
		/// adapter is set up inside the transaction here.
		/// </summary>
		public void LeaveLocal(TSItem item, TSItem locItem)
		{
			// original item ID
			int _origItemID = locItem.ItemID;
			int _itemID = locItem.ItemID;

			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				// get the data adapter for the item
				item.DataAdapter = (IItemAdapter)ClassFactory.GetLocalDataAdapter(item.ClassID); 
				((ItemAdapter) item.DataAdapter).Connection = Connection;

				// if the origID item does not exist locally, remove duplicate item and reference
				if (item.DataAdapter.Exists(_origItemID) == 0)
				{
					item.DataAdapter.Delete(item.ItemID);
					DeleteReference(_itemID);
					Connection.Commit(this);
					Connection.Close(this);
					return;
				}

				// if this was new item added and its changed after that
				// update the original item from the duplicate one
				if (_origItemID < 0 && item.ItemID > 0)
				{
					if (item.DataAdapter.Exists(item.ItemID) != 0)
						// delete the old item
						item.DataAdapter.Delete(item.ItemID);

					// update the original item to this
					SAdapter.UpdateID(_origItemID, item.ItemID, item.ClassID, null);
					// _itemID keeps the ID passed in for the trigger flag and for the link cleanup
					// below.
					_origItemID = item.ItemID;
				}
				else
				{
					// transfer changes to the original item so that it will leave this time in local
					locItem.DataSet.Tables["tsItems"].Rows[0]["Revision"] = item.Revision;
					
					// do proper lock operations
					try
					{
						if (locItem.Lock(true))
						{
							SetAsSubmitted(locItem.DataSet);	// by this way it won't appear to user
							try{locItem.Save();}
							finally{locItem.Lock(false);}
						}
					}
					catch (PermissionException)
					{
                        ReplaceLocal(locItem, item, false);
					}
				}
			
				// save the updated of original item (because of revision number)
				if (_itemID > 0)
					UpdatedItemsTrigger.SetUpdated(_origItemID, locItem.ParentID, 2);
				else
					UpdatedItemsTrigger.SetUpdated(_origItemID, locItem.ParentID, 0);

				Connection.Commit(this);
				Connection.Close(this);


				// delete reference(s) if exist
				try
				{
					int _localID = item.ItemID;
					DeleteReference(_itemID);
					DeleteReference(_localID);
					// delete saved as duplicate item inside the service
					if (_itemID > 0 && _itemID != _localID)
						item.DataAdapter.Delete(item.ItemID);
				}
				catch{}
			}
			catch (Exception)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw;
			}
		}

		/// <summary>
		/// This deletes every link row where the item is the ItemID side, of any reference type.
		/// Failures are ignored so that it can run when no link exists.
		/// </summary>
		private void DeleteReference(int itemID)
		{
			// itemID is an int, so building the SQL by string concatenation cannot inject text.
			DBCommand _dbCommand = Connection.CreateDBCommand(
				"DELETE FROM tsReferences WHERE ItemID = " + itemID);

			try
			{
				_dbCommand.ExecuteNonQuery();
			}
			catch
			{
			}
			finally
			{
				_dbCommand.Dispose();
				_dbCommand = null;
			}
		}

		/// <summary>
		/// Saves the item as external item dataset so that it can not be synchronized
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="classID"></param>
		public void SaveAsCopy(int itemID, int classID)
		{
			// get item from local database
			TSItem _originalItem = getItem(itemID, classID);

			// save the duplicate item to local database
			int _duplicateItemID = GetItemByReference(itemID, DuplicateFolderID);
			
			SaveAsCopy(_originalItem, _duplicateItemID);
		}

		/// <summary>
		/// Saves the item as external item dataset so that it can not be synchronized
		/// </summary>
		/// <param name="item"></param>
		/// <param name="dupID"></param>
		public void SaveAsCopy(TSItem item, int dupID)
		{
			// A duplicate that is the same as the item itself is a conflict entry, so there is no
			// separate copy to save.
			if (dupID == item.ItemID)
                throw new Exception("Can not perform saving as copy for conflict items");

            TSItem _item = getItem(dupID, item.ClassID);

			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				
				// get the remote class data adapter first
				_item.DataAdapter = (IItemAdapter)ClassFactory.GetRemoteDataAdapter(_item.ClassID);

				// get the data adapter for the item
				ItemAdapter _dataAdapter = (ItemAdapter)ClassFactory.GetLocalDataAdapter(_item.ClassID); 
				_dataAdapter.Connection = Connection;
				_item.DataAdapter = _dataAdapter;
				
				// set all values to modified to save whole values
				_item.SetModified();
				
                // save the item 
				_item.Save();
				
				// move the original one to new position
				item.DataAdapter = _item.DataAdapter;
				item.Move(_item.ParentID);

				// imagine that our _item download newly from server
				UpdatedItemsTrigger.SetUpdated(item.ItemID, _item.ParentID, 0);
				UpdatedItemsTrigger.SetUpdated(_item.ItemID, _item.ParentID, 2);

				// delete the reference to new duplicate item
				DeleteReference(_item.ItemID);
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw;
			}
		}

		/// <summary>
		/// Saves the most revised item in local database
		/// </summary>
		public bool SaveLatest(int serverItemID, int classID)
		{
			// get item from database
			TSItem _duplicateItem = getItem(serverItemID, classID);

			// save the duplicate item to local database
			int _origID = GetItemByReference(serverItemID, ConflictsFolderID);

			return SaveLatest(_duplicateItem, _origID);
		}

		/// <summary>
		/// Saves the most revised item in local database
		/// </summary>
		public bool SaveLatest(TSItem duplicateItem, int origID)
		{
			// get the original item from database
			TSItem _originalItem = getItem(origID, duplicateItem.ClassID);

			// if the duplicate item is more recent, replace the original
			// and delete duplicate
			if (duplicateItem.DateModified > _originalItem.DateModified)
			{
				// overwrite original item
				ReplaceLocal(_originalItem, duplicateItem);
				return true;
			}
			
			// call leave local overload method
			LeaveLocal(duplicateItem, _originalItem);
			return false;
		}

		private TSItem getItem(int itemID, int classID)
		{
			TSItem _item = (TSItem)ClassFactory.CreateClass(classID);
			_item.DataAdapter = new ItemAdapter(Connection);
			_item.Read(itemID);
			return _item;
		}

		/// <summary>
		/// Sets the reference to item
		/// </summary>
		/// <param name="itemID"></param>
		/// <param name="dupID"></param>
		public void SetReference(int itemID, int dupID, int type)
		{
			// This uses the conn field directly, so it fails if the adapter was built with a null
			// connection. The property would have created one instead.
			DBCommand _dbCommand = conn.CreateDBCommand(
				"INSERT INTO tsReferences (ItemID, ReferenceID, ReferenceType) VALUES (?,?,?)");
			_dbCommand.AddParameter("ItemID", itemID);
			_dbCommand.AddParameter("ReferenceID", dupID);
			_dbCommand.AddParameter("Type", type);
			_dbCommand.ExecuteNonQuery();
		}

		public int GetDuplicate(int itemID)
		{
			return GetItemByReference(itemID, DuplicateFolderID);
		}

		/// <summary>
		/// The lookup goes from ReferenceID back to ItemID. If there is no match, ExecuteScalar
		/// gives null, and Convert turns that into 0.
		/// </summary>
		public int GetItemByReference(int referenceID, int type)
		{
			DBCommand _dbCommand = conn.CreateDBCommand(
				"SELECT ItemID FROM tsReferences WHERE ReferenceID = ? AND ReferenceType = ?");
			_dbCommand.AddParameter("ItemID", referenceID);
			_dbCommand.AddParameter("Type", type);
			int _itemID = Convert.ToInt32(_dbCommand.ExecuteScalar());
			_dbCommand.Dispose();
			_dbCommand = null;
			return _itemID;
		}

		/// <summary>
		/// The lookup goes from ItemID to ReferenceID and returns 0 if there is no match.
		/// </summary>
		public int GetReference(int itemID, int type)
		{
			DBCommand _dbCommand = conn.CreateDBCommand(
				"SELECT ReferenceID FROM tsReferences WHERE ItemID = ? AND ReferenceType = ?");
			_dbCommand.AddParameter("ItemID", itemID);
			_dbCommand.AddParameter("Type", type);
			int _itemID = Convert.ToInt32(_dbCommand.ExecuteScalar());
			return _itemID;
		}

		public int GetConflict(int itemID)
		{
			return GetReference(itemID, ConflictsFolderID);
		}

		#region Dataset manipulation methods
		internal void SetAsSubmitted(object ds)
		{
			if (!(ds is DataSet))
				return;

			DataSet _dataSet = (DataSet)ds;

			foreach (DataTable _dataTable in _dataSet.Tables)
			{
				// add submit column if not exists
				if (!_dataTable.Columns.Contains(SUBMIT))
					_dataTable.Columns.Add(SUBMIT, typeof(System.Boolean));

				// set all value as true
				foreach (DataRow _dataRow in _dataTable.Rows)
				{
					// Deleted rows throw if written, so they are skipped.
					if (_dataRow.RowState != DataRowState.Deleted)
						_dataRow[SUBMIT] = true;
				}
			}
		}
		#endregion

		public int IsReferenced(int itemID, int type)
		{
			DBCommand _dbCommand = null;
			try
			{
				_dbCommand = conn.CreateDBCommand(
					"SELECT ReferenceID FROM tsReferences WHERE ItemID = ? AND ReferenceType = ?");
				_dbCommand.AddParameter("ItemID", itemID);
				_dbCommand.AddParameter("Type", type);
				int _itemID = Convert.ToInt32(_dbCommand.ExecuteScalar());
				return _itemID;
			}
			finally
			{
				_dbCommand.Dispose();
				_dbCommand = null;
			}
		}

		public string GetReferencedPath(int itemID, int type)
		{
			// get the dup item ID
			int _refID = GetItemByReference(itemID, type);

			// create the command
			// get name for the item
			string _sqlString = @"SELECT I.ItemID, I.Name FROM tsItems I, tsTree T WHERE 
                           T.AncestorID = I.ItemID AND T.ItemID = ? AND T.AncestorLevel >= 3 order by T.AncestorLevel";

			// get the command text
			DBCommand _dbCommand = conn.CreateDBCommand(_sqlString);
			_dbCommand.AddParameter("ItemID", _refID);

			DataTable _dataTable = new DataTable();
			DataAdapterHelper.FillDataTable(_dataTable, _dbCommand, conn);
			_dbCommand.Dispose();
			_dbCommand = null;
			string _pathString = "";
			foreach (DataRow _dataRow in _dataTable.Rows)
			{
				// The item's own name is left out, so only its folders form the path.
				if (Convert.ToInt32(_dataRow[0]) == _refID)
					continue;
				if (_pathString.Length > 0)
					_pathString += @"\";
				_pathString += _dataRow[1];
			}
			return _pathString;
		}
	}
}
