using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using GenericClasses = TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Base class for all TeamServer objects.
	/// </summary>
	/// <example>This example cannot be run because this class is abstract and cannot be instantiated.</example>
	[Serializable]
	public abstract class TSGenericObject: System.Runtime.Serialization.ISerializable
	{
        /// <summary>
        /// Locks or unlocks object.
        /// </summary>
        /// <param name="flag">If true, lock the object. Otherwise unlock the object.</param>
        /// <returns>True if operation was successfull, false otherwise.</returns>
		public virtual bool Lock(bool flag)
		{
			// Connection failures propagate so the caller can tell an unreachable server from a
			// refused lock; every other error becomes false.
			GenericClasses.TSItem item = this.GenericObject;
			if(item == null)
			{
				throw new Exception("Object is not initialized.");
			}
			try
			{
				return item.Lock(flag);
			}
			catch(ConnectionException cex)
			{
				throw cex;
			}
			catch(Exception ex)
			{
			    return false;
			}
		}

		/// <summary>
		/// Checkout object.
		/// </summary>
		/// <returns>True if checkout operation was successfull, false otherwise.</returns>
		public virtual bool CheckOut()
		{
			GenericClasses.TSItem item = this.GenericObject;
			if(item == null)
			{
				throw new Exception("Item is not initialized.");
			}
			try
			{
				return item.CheckOut();
			}
			catch(ConnectionException cex)
			{
				throw cex;
			}
			catch(Exception ex)
			{
				return false;
			}
		}

		/// <summary>
		/// Checkin object.
		/// </summary>
		/// <returns>True if checkin operation was successfull, false otherwise.</returns>
		public virtual bool CheckIn()
		{
			GenericClasses.TSItem item =this.GenericObject;
			if(item == null)
			{
				throw new Exception("Item is not initialized.");
			}

			try
			{
				item.CheckIn();
			}
			catch(ConnectionException cex)
			{
				throw cex;
			}
			catch(Exception ex)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The revision comment applies only to TSGenericClass items; failures to set it are
		/// ignored so the check-in still runs.
		/// </summary>
		public virtual bool CheckIn(string revisionComment)
		{
			GenericClasses.TSItem item =this.GenericObject;
			if(item == null)
			{
				throw new Exception("Item is not initialized.");
			}

			// no revison comment for dictionaries but there is an exception
			if(item is TSGenericClass)
			{
				try
				{
					((TSGenericClass)item).RevisionComment = revisionComment;
				}
				catch
				{}
			}
			
			try
			{
				item.CheckIn();
			}
			catch(ConnectionException cex)
			{
				throw cex;
			}
			catch(Exception ex)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Saves changes permanently.
		/// </summary>
		public virtual void Save()
		{
			GenericClasses.TSItem item=GenericObject;
			if(item==null)
				throw new Exception("Item is not initialized.");
			item.Save();
		}
		/// <summary>
		/// Deletes item.
		/// </summary>
		public virtual void Delete()
		{
			GenericClasses.TSItem item=GenericObject;
			if(item==null)
				throw new Exception("Item is not initialized.");
			// The generic item only marks its rows deleted; the server deletes the item by its ID.
			int itemID = item.ItemID;
			item.Delete();
			GenericClasses.TSItem.DeleteItem(itemID);
		}
		public static void DeleteItem(int itemID)
		{
			GenericClasses.TSItem.DeleteItem(itemID);
		}

        /// <summary>
        /// Saves changes permanently and appends revision comment.
        /// </summary>
		public virtual void Save(string revisionComment)
		{
			GenericClasses.TSItem item=GenericObject;
			if(item==null)
				throw new Exception("Item is not initialized.");
			// no revison comment for dictionaries but there is an exception
			if(item is TSGenericClass)
			{
				try
				{
					((TSGenericClass)item).RevisionComment = revisionComment;
				}
				catch
				{}
			}
			item.Save();
		}
		public virtual bool RejectChanges()
		{
			GenericClasses.TSItem item=GenericObject;
			if(item==null)
				throw new Exception("Item is not initialized.");
			return item.RejectChanges();
		}

		/// <summary>
		/// Refreshes all properties taking new values from database.
		/// </summary>
		public virtual void Refresh()
		{
			GenericClasses.TSItem item=GenericObject;
			if(item==null)
				throw new Exception("Item is not initialized.");
			item.Refresh();
		}

		/// <summary>
		/// Sets name to given value without making object dirty.
		/// </summary>
		/// <remarks>This method updates name immediately and does not wait until changes are saved with <see cref="TeamServer.Client.SDK.TSGenericObject.Save()">Save</see> command.</remarks>
		public virtual void UpdateName(string newName)
		{
			GenericClasses.TSItem item=GenericObject;
			if(item==null)
				throw new Exception("Item is not initialized.");
			item.UpdateName(newName);
		}

        /// <summary>
        /// Gets information whether TSGenericObject is disposed.
        /// </summary>
        public virtual bool IsDropped
		{
            get 
			{
                return dropped;
            }
        }

		/// <summary>
		/// Releases all resources used by this <see cref="TSGenericObject"/>.
		/// </summary>
		/// <remarks>If IDisposable object is dropped, it cannot be used anymore and will return an error if any dropped object's method or property is accessed.</remarks>
		public virtual void Dispose()
		{
			// The flag is set before the item is dropped, so IsDropped reports true even if
			// DropItem throws.
			this.dropped = true;
			this.GenericObject.DropItem();
		}

		protected abstract GenericClasses.TSItem GenericObject
		{
			get;
		}
        private bool dropped = false;
	
		internal TSGenericObject()
		{
		}


		/// <summary>
		/// Nothing is restored from SerializationInfo, and GetObjectData writes nothing.
		/// </summary>
		protected TSGenericObject(SerializationInfo si, StreamingContext context)
		{
		}


		[SecurityPermissionAttribute(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo si, StreamingContext context)
		{
		}
	}
}
