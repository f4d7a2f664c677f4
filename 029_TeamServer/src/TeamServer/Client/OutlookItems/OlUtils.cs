/*
 * Static helpers read one element from each Outlook provider collection by index; only the folder
 * lookup logs a failure before rethrowing.
 */
namespace TeamServer.Client.OutlookItems
{
    using TeamServer.Logger;
    using OutlookProvider;
    using System;

    public static class OlUtils
    {
        public static MAPIFolder GetItem(Folders folders, object index)
        {
            try
            {
                return folders[index];
            }
            catch (System.Exception ex)
            {
                // The failing index is appended to the message so the log shows which lookup
                // failed; the exception is then rethrown to the caller.
                TSLogger.LogError("OutShareAddin.OlUtils->GetItem(OutlookProvider.Folders):: Could not get folder by " + index, ex);
                throw ex;
            }
        }

        /// <summary>
        /// This overload and the ones after it log nothing, so their indexer failures reach callers
        /// unrecorded.
        /// </summary>
        public static object GetItem(Items items, object index)
        {
            return items[index];
        }

        public static OutlookProvider.Attachment GetItem(Attachments atts, object index)
        {
            return atts[index];
        }

        public static OutlookProvider.Exception GetItem(Exceptions exs, object index)
        {
            return exs[index];
        }

        public static OutlookProvider.Link GetItem(Links links, object index)
        {
            return links[index];
        }
    }
}
