/*
 * Ordered collection of TSHistoryItem revisions, filled only from inside the SDK; items are
 * matched by revision number, not by reference.
 */
using System;
using System.Collections;
namespace TeamServer.Client.SDK
{
	public class TSHistoryList:CollectionBase
	{
        internal TSHistoryList()
        {
        }

        public TSHistoryItem this[int index]
        {
            get
            {
                return (TSHistoryItem)List[index];
            }
            internal set
            {
                // Null items are rejected, so every stored item can be read for its RevNumber.
                if (value != null)
                {
                    List[index] = value;
                }
                else
                {
                    throw new Exception("Object of unsupported type.");
                }
            }
        }

        /// <summary>
        /// Returns the first position whose RevNumber equals the argument's, or -1.
        /// </summary>
        public int IndexOf(TSHistoryItem item)
        {
            TSHistoryItem historyItem=null;
            for (int i = 0; i < List.Count; i++)
            {
                historyItem = this[i];
                if(historyItem.RevNumber==item.RevNumber)
                    return i;
            }
            return -1;
        }

        internal TSHistoryItem Add(TSHistoryItem item)
        {
            List.Add(item);
            return item;
        }

        /// <summary>
        /// Removes by revision number; an item that is not present is ignored.
        /// </summary>
        internal void Remove(TSHistoryItem item)
        {
            int index=IndexOf(item);
            if(index>=0 && index<List.Count)
            {
                List.RemoveAt(index);
            }
        }
	}
}
