/*
 * Connects server-side synchronization callbacks to SDK events, either for a whole items list or
 * for a single item or person. Subscribing to any of the three public events registers this object
 * in DataSynchronization.Synchronizer.events under a parent ID. Unsubscribing or calling
 * ReleaseEvents removes that registration. The overridden Invoke methods build fresh SDK objects
 * from copied server datasets, keep the cached list in step and then raise the matching private
 * delegate.
 */
using System;

namespace TeamServer.Client.SDK
{
    /// <summary>
    /// Summary description for SynchItemEvents.
    /// </summary>
    public class SynchItemEvents : DataSynchronization.ISynchEvents
    {
        /// <summary>
        /// The constructors set exactly one of list or item, and every registration and lookup
        /// branches on whether list is null.
        /// </summary>
        private SyncItemsList list = null;
        private SyncItem item = null;

        public SynchItemEvents(TSItemsList list)
        {
            // The registration key for a list is the ID of its parent folder, read through
            // list.ParentList.Parent.ID.
            this.list = new SyncItemsList(list);
        }

        public SynchItemEvents(TSItem item, int parentID)
        {
            this.item = new SyncItem(item, parentID);
        }

        public SynchItemEvents(TSPerson item, int parentID)
        {
            this.item = new SyncItem(item, parentID);
        }

        /// <summary>
        /// True when no handler is attached to any of the three backing delegates, for example
        /// after ReleaseEvents.
        /// </summary>
        public override bool IsEmpty()
        {
            return (_OnItemAdded == null && _OnItemDeleted == null && _OnItemModified == null);
        }

        /// <summary>
        /// Handlers are cleared before the registration is removed, and the Invoke methods raise
        /// only non-null delegates, so nothing is raised through this object afterwards.
        /// </summary>
        internal void ReleaseEvents()
        {
            _OnItemModified = null;
            _OnItemDeleted = null;
            _OnItemAdded = null;

            if (list != null)
                DataSynchronization.Synchronizer.events.Remove(list.ParentList.Parent.ID, list);
            else
                DataSynchronization.Synchronizer.events.Remove(item.ParentItem_ParentID, item);
        }

        #region ISynchEvents Members

        private event SynchItemsEvent _OnItemModified;
        private event SynchItemEvent _OnItemDeleted;
        private event SynchItemEvent _OnItemAdded;

		/// <summary>
		/// Fired if some of the items contained in the list has been modified.
		/// </summary>
        public event SynchItemsEvent OnModified
        {
            // The same synchronizer Add call runs before the handler is attached, on every
            // subscription to any of the three events.
            add
            {
                if (list != null)
                    DataSynchronization.Synchronizer.events.Add(list.ParentList.Parent.ID, list, this);
                else
                    DataSynchronization.Synchronizer.events.Add(item.ParentItem_ParentID, item, this);
                _OnItemModified += value;
            }
            // Drops the synchronizer registration on each unsubscription, then detaches the
            // handler.
            remove
            {
                if (list != null)
                    DataSynchronization.Synchronizer.events.Remove(list.ParentList.Parent.ID, list);
                else
                    DataSynchronization.Synchronizer.events.Remove(item.ParentItem_ParentID, item);
                _OnItemModified -= value;
            }
        }

		/// <summary>
		/// Fired if some items are deleted from the list.
		/// </summary>
        public event SynchItemEvent OnDeleted
        {
            add
            {
                if (list != null)
                    DataSynchronization.Synchronizer.events.Add(list.ParentList.Parent.ID, list, this);
                else
                    DataSynchronization.Synchronizer.events.Add(item.ParentItem_ParentID, item, this);
                _OnItemDeleted += value;
            }
            remove
            {
                if (list != null)
                    DataSynchronization.Synchronizer.events.Remove(list.ParentList.Parent.ID, list);
                else
                    DataSynchronization.Synchronizer.events.Remove(item.ParentItem_ParentID, item);
                _OnItemDeleted -= value;
            }
        }

		/// <summary>
		/// Fired if an items is added into the list.
		/// </summary>
        public event SynchItemEvent OnAdded
        {
            add
            {
                if (list != null)
                    DataSynchronization.Synchronizer.events.Add(list.ParentList.Parent.ID, list, this);
                else
                    DataSynchronization.Synchronizer.events.Add(item.ParentItem_ParentID, item, this);
                _OnItemAdded += value;
            }
            remove
            {
                // Unlike the other two remove accessors, this one detaches the handler first and
                // unregisters afterwards.
                _OnItemAdded -= value;
                if (list != null)
                    DataSynchronization.Synchronizer.events.Remove(list.ParentList.Parent.ID, list);
                else
                    DataSynchronization.Synchronizer.events.Remove(item.ParentItem_ParentID, item);
            }
        }

        #endregion

        #region ISynchEvents Members

        /// <summary>
        /// Works only when a handler is attached. The header is added to the cached parent list
        /// before the event fires, so handlers already find it there.
        /// </summary>
        protected override void InvokeItemAdded(TeamServer.Classes.TSItem item)
        {
            if (_OnItemAdded != null)
            {
				TSItem sdkItem = TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy());
				list.ParentList.Add(sdkItem.Header);
				_OnItemAdded(sdkItem);
            }
        }

        protected override void InvokeItemDeleted(int item)
        {
            if (_OnItemDeleted != null)
            {
                // Looks up the header by server item ID; an ID that is not in the list raises
                // nothing.
                TSItemHeader sdkItem = (TSItemHeader)list.Contains(item);
                if (sdkItem != null)
                {
                    // Fires before removal, so handlers still see the header in the list and can
                    // read its Item.
                    _OnItemDeleted(sdkItem.Item);
                    list.ParentList.Remove(sdkItem);
                }
            }
        }

        /// <summary>
        /// Copies the server-assigned ID onto a header and onto its loaded item, if there is one;
        /// other object types are left untouched.
        /// </summary>
        protected override void InvokeItemIDModified(object sdkItem, TeamServer.Classes.TSItem item, System.Data.DataSet resDS)
        {
            try
            {
                if (sdkItem is TSItemHeader)
                {
                    ((TSItemHeader)sdkItem).ID = item.ItemID;

                    TSItem i = ((TSItemHeader)sdkItem).Item;
                    if (i != null)
                    {
                        // With resDS, identifiers are mapped in through ApplyIdentifiers. Without
                        // it, only ItemID in the first row of the first table is set.
                        if (resDS != null)
                        {
                            TeamServer.Classes.TSBasic.ApplyIdentifiers(i.GenItem.DataSet, resDS);
                        }
                        else
                        {
                            // Set the ID in the regular dataset too.
                            ((TSItemHeader)sdkItem).Item.GenItem.DataSet.Tables[0].Rows[0]["ItemID"] = item.ItemID;
                        }
                        // Refresh the item because the dataset may be changed in ApplyIdentifiers.
                        ((TSItemHeader)sdkItem).Item.Refresh();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For headers, handlers receive the current item and a new SDK item built from a dataset
        /// copy, so the two can be compared.
        /// </summary>
        protected override void InvokeItemModified(object sdkItem, TeamServer.Classes.TSItem item, System.Data.DataSet changes)
        {
            if (sdkItem is TSItemHeader)
            {
                if (_OnItemModified != null)
                {
                    TSItem old = ((TSItemHeader)sdkItem).Item;
					TSItem newSDK = TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy());
					_OnItemModified(old, newSDK, changes);
                    // Runs only after the handlers, so during the event old still holds its
                    // previous values.
                    old.Update(item);
                }
            }
            else if (sdkItem is TSGenericObject)
            {
                // Stays null when sdkItem is neither a TSItem nor a TSPerson, and the event is
                // still raised with that null.
                TSGenericObject newSDK = null;
                if (sdkItem is TSItem)
                    newSDK = TSItemHeader.CreateItem(item.ClassID, item.DataSet.Copy());
                else
                    if (sdkItem is TSPerson)
						newSDK = new TSPerson(item.DataSet.Copy());
                if (_OnItemModified != null)
                    _OnItemModified((TSGenericObject)sdkItem, newSDK, changes);	
            }
        }

        #endregion
    }
}
