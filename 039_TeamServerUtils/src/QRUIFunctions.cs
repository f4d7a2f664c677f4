using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using TeamServer.Utils;
using TeamServer.Configuration;

namespace TeamServer.Utils
{
    public class ListViewItemComparer : System.Collections.IComparer{
        private int column;
        private SortOrder order;
        public ListViewItemComparer() {
            column = 0;
            order = SortOrder.Ascending;
        }
        public ListViewItemComparer(int column, SortOrder order) {
            this.column = column;
            this.order = order;
        }
        /// <summary>
        /// Default compare function.
        /// Compares content of lv item and collumn of given index
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public virtual int Compare(object x, object y) {
            int returnVal = -1;            
            // Items lacking the column compare as equal to anything, which can make the sort order
            // inconsistent when lengths differ.
            if (column >= ((ListViewItem)x).SubItems.Count) {
                return 0;
            }
            if (column >= ((ListViewItem)y).SubItems.Count) {
                return 0;
            }
            // A plain culture-aware text compare, so numbers sort as text: "10" comes before "9".
            returnVal = String.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text);

            if (order == SortOrder.Descending) {
                returnVal *= -1;
            }

            return returnVal;
        }
        /// <summary>
        /// Generic function for sorting list view. 
        /// Opens up to 2 orders for each column: Desc and Asc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ColumnClickSort(Object sender, ColumnClickEventArgs e) { 
            ListView lv = (ListView)sender;
            SortOrder so = SortOrder.Ascending;
            int column = 0;
            
            if (e != null) {
                column = e.Column;
            }
            object[] prevSelect = null;
            // lv.Tag holds the last sort state as { SortOrder, column }; any other object in Tag
            // makes these casts throw.
            if (lv.Tag != null) {
                prevSelect = (object[])lv.Tag;
                so = (SortOrder)prevSelect[0];
                // A null event re-applies the stored sort, e.g. after the list is refilled.
                if (e == null) {
                    column = (int)prevSelect[1];
                }
                else if (column == (int)prevSelect[1]) {
                    // Clicking the same column again flips the order; a new column keeps the
                    // previous order rather than resetting to ascending.
                    if (so == SortOrder.Ascending) {
                        so = SortOrder.Descending;
                    }
                    else {
                        so = SortOrder.Ascending;
                    }
                }
            }
            lv.ListViewItemSorter = new ListViewItemComparer(column, so);
            // This overwrites lv.Tag, so the list view's Tag cannot be used for anything else.
            lv.Tag = new object[] { so, column };
            lv.Sort();
        }
    }
    /// <summary>
    /// It finally has skillz.
    /// This class allows user to pass an array list of object types in order. 
    /// This way, in ClickSort function, you can specify the order in which the items in your list will be organized.
    /// </summary>
    public class ListViewItemTypeComparer : ListViewItemComparer{

        /// <summary>
        /// Maps a type's full name to its weight; a lower weight sorts first.
        /// </summary>
        private Hashtable typesHash;
        /// <summary>
        /// Pass an ArrayList of System.Type objects in the order that you wish them to appear
        /// in your list view.
        /// </summary>
        /// <param name="types"></param>
        public ListViewItemTypeComparer(ArrayList types)
        {
            initTypesOrder(types);
        }
        public ListViewItemTypeComparer(int column, SortOrder order, ArrayList types):base(column, order)
        {
            initTypesOrder(types);
        }
        /// <summary>
        /// initialize the stupid types array.
        /// </summary>
        /// <param name="types"></param>
        private void initTypesOrder(ArrayList types)
        {
            typesHash = new Hashtable();
            if (types == null){
                return;
            }
            int weight = 0;
            foreach (object typeObj in types)
            {
                // A nested object[] groups several types under one weight, so they sort together
                // and are then ordered by column text.
                if (typeObj is object[])
                {
                    foreach (Type t in (object[])typeObj)
                    {
                        AddWeight(t, weight);
                    }
                    weight++;
                }
                else
                {
                    AddWeight((Type)typeObj, weight++);
                }
            }
        }
        private void AddWeight(Type type, int weight)
        {
            string typeName = type.ToString();
            // The first weight given to a type is kept; later duplicates are ignored.
            if (!typesHash.ContainsKey(typeName))
            {
                typesHash.Add(typeName, weight);
            }
        }
        /// <summary>
        /// This wonderful function first tests the type of the ListViewItem's Tag object,
        /// then, if they are the same types, will call the secondary compare function
        /// with the ListViewItem object. Since the ListViewItem object is passed
        /// into this function as an object, we cast it so we have nice things.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override int Compare(object x, object y)
        {
            int comparison = CompareTypes(x, y);
            if (comparison == 0)
            {
                return base.Compare(x, y);
            }
            else
            {
                return comparison;
            }
        }
        /// <summary>
        /// Used to compare the types in our ListViewItems.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int CompareTypes(object x, object y)
        {
            ListViewItem lvX = (ListViewItem)x;
            ListViewItem lvY = (ListViewItem)y;

            // Items whose Tag is null or of an unlisted type get weight 0, so they sort with the
            // first listed group.
            int xWeight = 0;
            if (lvX.Tag != null)
            {
                string xType = lvX.Tag.GetType().ToString();
                if (typesHash.ContainsKey(xType))
                {
                    xWeight = Convert.ToInt32(typesHash[xType]);
                }
            }

            int yWeight = 0;
            if (lvY.Tag != null)
            {
                string yType = lvY.Tag.GetType().ToString();
                if (typesHash.ContainsKey(yType))
                {
                    yWeight = Convert.ToInt32(typesHash[yType]);
                }
            }

            // The type order ignores SortOrder; descending only reverses the text order within
            // each group.
            if (xWeight < yWeight)
            {
                return -1;
            }
            else if (xWeight == yWeight)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Generic function for sorting list view by an arbitrary type.
        /// Opens up to 2 orders for each column: Desc and Asc.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ColumnClickSort(Object sender, ColumnClickEventArgs e, ArrayList types)
        {
            ListView lv = (ListView)sender;
            SortOrder so = SortOrder.Ascending;
            int column = 0;

            if (e != null)
            {
                column = e.Column;
            }
            object[] prevSelect = null;
            if (lv.Tag != null)
            {
                prevSelect = (object[])lv.Tag;
                so = (SortOrder)prevSelect[0];
                if (e == null)
                {
                    column = (int)prevSelect[1];
                }
                else if (column == (int)prevSelect[1])
                {
                    if (so == SortOrder.Ascending)
                    {
                        so = SortOrder.Descending;
                    }
                    else
                    {
                        so = SortOrder.Ascending;
                    }
                }
            }
            lv.ListViewItemSorter = new ListViewItemTypeComparer(column, so, types);
            lv.Tag = new object[] { so, column };
            lv.Sort(); // this will call our compareTo method.
        }
    }

}
