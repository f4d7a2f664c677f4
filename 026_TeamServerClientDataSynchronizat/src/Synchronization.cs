/*
 * Keeps one tree synchronization per parent ID in a shared static dictionary and passes its folder
 * updates on to subscribed delegates. Registering the first handler for an ID creates, hooks and
 * starts the synchronization. Removing the last handler under a key stops it and drops the entry.
 * On an update, the callback finds the entry by the event's ID and hands the created items to the
 * handlers stored under the added key.
 */
namespace TeamServer.Client.DataSynchronization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Remoting.Metadata;
    using System.Runtime.Serialization.Formatters;
    using TeamServer.Configuration;

    public class Synchronization : object
    {
        class EventData
        {
            public EventHandlerList handlers;
            public TSSynchronization synchronization;
        }
        /// <summary>
        /// Identity-only keys that select a handler slot within each entry's EventHandlerList.
        /// </summary>
        static readonly object added = new object();
        static readonly object modified = new object();
        static readonly object renoved = new object();
        static Dictionary<int, EventData> ItemEvents = new Dictionary<int, EventData>();
        public static void MonitorNewItems(bool register, int parentID, Delegate handler)
        {
            if(register)
                registerEvent(parentID, added, handler);
            else
                unregisterEvent(parentID, added, handler);
        }


        static void registerEvent(int id, object key, Delegate handler)
        {
            EventData e;
            ItemEvents.TryGetValue(id, out e);
            if (e == null)
            {
                e = new EventData();
                e.handlers = new EventHandlerList();
                e.synchronization = new TSTreeSynchronization(id);
                ((TSTreeSynchronization)e.synchronization).FolderUpdatedEvent += new EventHandler(synchronization_SyncnronizingEvent);
                ItemEvents.Add(id, e);
                e.synchronization.Start();
            }
            // Delegate.Combine appends to whatever the slot already holds, so registering the same
            // delegate twice keeps two copies.
            e.handlers[key] = Delegate.Combine(e.handlers[key], handler);
        }

        static void unregisterEvent(int id, object key, Delegate handler)
        {
            EventData e;
            ItemEvents.TryGetValue(id, out e);
            if (e == null)
                return;
            e.handlers[key] = Delegate.Remove(e.handlers[key], handler);
            // Only the slot for this key is checked, so the synchronization stops as soon as that
            // slot empties.
            if (e.handlers[key] == null)
            {
                e.synchronization.Stop();
                ItemEvents.Remove(id);
            }
        }

        static void synchronization_SyncnronizingEvent(object sender, EventArgs e)
        {
            // The cast throws if the event carries any other EventArgs type.
            SynchTreeEventArgs a = (SynchTreeEventArgs) e;
            EventData d;
            ItemEvents.TryGetValue(a.ID, out d);
            if (d == null)
                return;
            // Each invocation passes two arguments: the delegate's own target, then the created
            // items array.
            if (a.Created.Length > 0)
                d.handlers[added].DynamicInvoke(new object[] { d.handlers[added].Target, a.Created });
        }
    }
}
