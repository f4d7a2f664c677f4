/*
 * Static helpers return one element from an Outlook interop collection, or from its
 * OutlookProvider counterpart, by passing the caller's index object straight to that collection's
 * indexer. The overloads come in pairs, one per collection kind: folders, items, attachments,
 * recurrence exceptions and links. Only the two folder lookups catch failures: they log the index
 * and rethrow. All other overloads let indexer errors reach the caller unlogged.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using TeamServer.Logger;

namespace TeamServer.Client.OutlookItems
{
    public static class OlUtils
    {
        /// <summary>
        /// The Interop Folders indexer takes a 1-based position or a folder name, so the index is
        /// appended to the log message as text before the exception is rethrown.
        /// </summary>
        public static MAPIFolder GetItem(Folders folders, Object index)
        {
            try
            {
                return folders[index];
            }
            catch(System.Exception e)
            {
                TSLogger.LogError("OutShareAddin.OlUtils->GetItem(Outlook.Folders):: Could not get folder by " + index, e);
                throw e;
            }
        }

        /// <summary>
        /// Works like the Interop overload, but the log message names OutlookProvider.Folders so
        /// the two lookup paths can be told apart in the log.
        /// </summary>
        public static OutlookProvider.MAPIFolder GetItem(OutlookProvider.Folders folders, Object index)
        {
            try
            {
                return folders[index];
            }
            catch(System.Exception e)
            {
                TSLogger.LogError("OutShareAddin.OlUtils->GetItem(OutlookProvider.Folders):: Could not get folder by " + index, e);
                throw e;
            }
        }

        /// <summary>
        /// From here down there is no try/catch, so any indexer failure goes to the caller without
        /// a log entry.
        /// </summary>
        public static Object GetItem(Items items, Object index)
        {
            return items[index];
        }

        public static Object GetItem(OutlookProvider.Items items, Object index)
        {
            return items[index];
        }

        public static Attachment GetItem(Attachments atts, Object index)
        {
            return atts[index];
        } 

        public static OutlookProvider.Attachment GetItem(OutlookProvider.Attachments atts, Object index)
        {
            return atts[index];
        }

        public static Microsoft.Office.Interop.Outlook.Exception GetItem(Exceptions exs, Object index)
        {
            return exs[index];
        }

        public static OutlookProvider.Exception GetItem(OutlookProvider.Exceptions exs, Object index)
        {
            return exs[index];
        }

        public static Link GetItem(Links links, Object index)
        {
            return links[index];
        }

        public static OutlookProvider.Link GetItem(OutlookProvider.Links links, Object index)
        {
            return links[index];
        }

        /// <summary>
        /// Selection has no OutlookProvider overload in this class, and the element comes back as a
        /// plain object for the caller to cast.
        /// </summary>
        public static object GetItem(Selection sel, Object index)
        {
            return sel[index];
        }
    }
}
