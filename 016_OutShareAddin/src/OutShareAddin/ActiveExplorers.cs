/*
 * Tracks the Outlook explorer windows the add-in wraps, keyed by each wrapper's ID in a sorted
 * list, and keeps the toolbar position between sessions. Add reads the last saved toolbar
 * placement from the current user's registry and passes it to a new XExplorer wrapper, then
 * subscribes to that wrapper's closed event. When a wrapper reports closing, it is dropped from
 * the list and its current toolbar placement is written back. The placement of the most recently
 * closed explorer is therefore what the next Add sees. Enumeration yields DictionaryEntry items
 * that the indexer accepts directly.
 */
using System;
using System.Collections;
using TSLogger = TeamServer.Logger.TSLogger;
using Microsoft.Win32;

namespace OutShareAddin
{
    public class ActiveExplorers : IEnumerable
    {
        /// <summary>
        /// Registry value names for the four toolbar placement numbers; load and save use the same
        /// names, so stored values round-trip.
        /// </summary>
        private const				string				ToolbarLeft         = "ExplorerToolBar.Left";
        private const				string				ToolbarRowIndex     = "ExplorerToolBar.RowIndex";
        private const				string				ToolbarTop          = "ExplorerToolBar.Top";
        private const				string				ToolbarPosition     = "ExplorerToolBar.Position";
        /// <summary>
        /// Maps each XExplorer's ID to the wrapper; SortedList keeps entries ordered by ID and
        /// rejects duplicate keys.
        /// </summary>
        private						SortedList			myActiveExplorers;

        public ActiveExplorers()
        {
            TSLogger.LogDebug("AddIn.ActiveExplorers::ActiveExplorers", "Start Sub");
            try
            {
                // 25 is only the initial capacity; the list grows as more explorers are added.
                myActiveExplorers = new SortedList(25);
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.ActiveExplorers::ActiveExplorers", ex);
            }
            TSLogger.LogDebug("AddIn.ActiveExplorers::ActiveExplorers", "End Sub");
        }

        public int ExplorersCount
        {
            get
            {
                return myActiveExplorers.Count;
            }
        }

        /// <summary>
        /// Property for access elements from collection.
        /// </summary>
        public XExplorer this[object key]
        {
            // The key must be a DictionaryEntry such as the enumerator yields; its Value is cast
            // back to XExplorer, so no lookup by ID happens here.
            get
            {
                return (XExplorer)((DictionaryEntry)key).Value;
            }
        }


        public void Add(Microsoft.Office.Interop.Outlook.Explorer explorer)
        {
            TSLogger.LogDebug("AddIn.ActiveExplorers::Add", "Start Sub");
            try
            {
                if(explorer == null)
                {
                    TSLogger.LogDebug("AddIn.ActiveExplorers::Add", "End Sub (explorer == null)");
                    return;
                }

                // Defaults are used when nothing is stored yet: -1 for the coordinates and row
                // index, 1 for position; LoadCommandBarPosition overwrites them only when it reads
                // values.
                int left = -1;
                int rowIndex = -1;
                int top = -1;
                int position = 1;

                LoadCommandBarPosition(ref left, ref rowIndex, ref top, ref position);

                TSLogger.LogDebug("AddIn.ActiveExplorers::Add", "new XExplorer");
                XExplorer myExplorer = new XExplorer(explorer, left, rowIndex, top, position);

                TSLogger.LogDebug("AddIn.ActiveExplorers::Add", "Explorer_Closed +=");
                // Subscribing lets this collection remove the wrapper and save its toolbar
                // placement when that window closes.
                myExplorer.Explorer_Closed+=new EventHandler(myExplorer_Explorer_Closed);

                // SortedList.Add throws on an ID already present; the catch below logs it and the
                // wrapper is not tracked.
                myActiveExplorers.Add(myExplorer.ID, myExplorer);
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.ActiveExplorers::Add", ex);
            }
            TSLogger.LogDebug("AddIn.ActiveExplorers::Add", "End Sub");
        }

        private void myExplorer_Explorer_Closed(object sender, EventArgs e)
        {
            TSLogger.LogDebug("AddIn.ActiveExplorers::myExplorer_Explorer_Closed", "Start Sub");
            try
            {
                XExplorer myExplorer = (XExplorer)sender;
                // Remove does not throw if the ID is absent, so a repeated close notification
                // still reaches the save below.
                myActiveExplorers.Remove(myExplorer.ID);
                // This runs on every close, so with several explorers open, the last one to close
                // decides the stored placement.
                SaveCommandBarPosition(myExplorer.Left, myExplorer.RowIndex, myExplorer.Top, myExplorer.Position);
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.ActiveExplorers::myExplorer_Explorer_Closed", ex);
            }
            TSLogger.LogDebug("AddIn.ActiveExplorers::myExplorer_Explorer_Closed", "End Sub");
        }

        ~ActiveExplorers()
        {
            TSLogger.LogDebug("AddIn.ActiveExplorers::~ActiveExplorers", "Start Sub");
            try
            {
                if(myActiveExplorers != null)
                {
                    TSLogger.LogData("AddIn.ActiveExplorers::~ActiveExplorers", "myActiveExplorers != null");
                    foreach(DictionaryEntry obj in myActiveExplorers)
                    {
                        // Each entry has its own try, so one failing explorer does not stop the
                        // loop from reaching the others.
                        try
                        {
                            Microsoft.Office.Interop.Outlook.Explorer outlookExplorer = 
                                (Microsoft.Office.Interop.Outlook.Explorer)myActiveExplorers[obj];
                            TSLogger.LogData("AddIn.ActiveExplorers::~ActiveExplorers", "Close()");
                            outlookExplorer.Close();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookExplorer);
                            outlookExplorer = null;
                        }
                        catch(Exception ex)
                        {
                            TSLogger.LogError(
                                String.Format(
                                "AddIn.ActiveExplorers::~ActiveExplorers: Disposing explorer: {0}", obj),ex);
                        }
                    }
                    myActiveExplorers.Clear();
                    myActiveExplorers = null;
                }
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.ActiveExplorers::~ActiveExplorers", ex);
            }
            TSLogger.LogDebug("AddIn.ActiveExplorers::~ActiveExplorers", "End Sub");
        }

        private void SaveCommandBarPosition(int left, int rowIndex, int top, int position)
        {
            TSLogger.LogDebug("AddIn.ActiveExplorers::SaveCommandBarPosition", "Start Sub");
            try
            {
                // CreateSubKey opens the key under HKEY_CURRENT_USER with write access, creating
                // it first if it does not exist.
                RegistryKey curUserKey = 
                    Registry.CurrentUser.CreateSubKey("Software\\braveBex\\braveBex OutShare");
                // Ints are stored as DWORD values; LoadCommandBarPosition reads them back through
                // ToString and int.Parse.
                curUserKey.SetValue(ToolbarLeft, left);
                curUserKey.SetValue(ToolbarRowIndex, rowIndex);
                curUserKey.SetValue(ToolbarTop, top);
                curUserKey.SetValue(ToolbarPosition, position);
                curUserKey.Close();
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.ActiveExplorers::SaveCommandBarPosition", ex);
            }
            TSLogger.LogDebug("AddIn.ActiveExplorers::SaveCommandBarPosition", "End Sub");
        }

        private void LoadCommandBarPosition(ref int left, ref int rowIndex, ref int top, ref int position)
        {
            TSLogger.LogDebug("AddIn.ActiveExplorers::LoadCommandBarPosition", "Start Sub");
            RegistryKey curUserKey = null;
            try
            {
                curUserKey = 
                    Registry.CurrentUser.CreateSubKey("Software\\braveBex\\braveBex OutShare");
                // GetValue returns null for a missing value, so ToString throws. Because all four
                // reads happen before any parse, the catch then leaves every caller default
                // unchanged.
                string sLeft = curUserKey.GetValue(ToolbarLeft).ToString();
                string sRowIndex = curUserKey.GetValue(ToolbarRowIndex).ToString();
                string sTop = curUserKey.GetValue(ToolbarTop).ToString();
                string sPosition = curUserKey.GetValue(ToolbarPosition).ToString();

                // A parse failure stops at that field. For example, if rowIndex is unreadable,
                // left keeps its loaded value while rowIndex, top and position keep their
                // defaults.
                left = int.Parse(sLeft);
                rowIndex = int.Parse(sRowIndex);
                top = int.Parse(sTop);
                position = int.Parse(sPosition);
            }
            catch(Exception ex)
            {
                TSLogger.LogError("AddIn.ActiveExplorers::LoadCommandBarPosition", ex);
            }
            finally
            {
                // Closing in finally releases the key handle whether the reads succeed or throw.
                if(curUserKey != null)
                    curUserKey.Close();
                curUserKey = null;
            }
            TSLogger.LogDebug("AddIn.ActiveExplorers::LoadCommandBarPosition", "End Sub");
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Yields DictionaryEntry pairs in ascending ID order, with IDs as keys and XExplorer
            // wrappers as values.
            return myActiveExplorers.GetEnumerator();
        }

        #endregion
    }
}
