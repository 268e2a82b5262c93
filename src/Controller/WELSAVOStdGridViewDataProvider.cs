/*
 * Supplies grid views with their rows: for each registered grid it keeps a record holding the
 * grid, its source instruments, the ordered row list and an instrument-to-row index. A standard
 * grid takes its instruments from the market data cache for the grid's market and segment and
 * filters them. A favorites grid takes its instruments from a user favorites collection and
 * rebuilds when that collection changes. Blinkable grids and favorites grids subscribe to each
 * row's blink and value-change events, so a change to the sort field moves one row by a partial
 * resort, and blinks reach the cells showing the changed field or its dependents. The grid calls
 * back by its view ID for cell values, instruments, row counts, colours and sorting.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.Data.Market;
using FenneDor.Data.User.Favorites;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;
using FenneDor.Commons.Events;

namespace FenneDor.Controller
{
    /// <summary>
    /// Keys the per-grid records by each grid's UniqueViewID, which every lookup below uses, so a
    /// grid must be registered before it asks for cells, rows or colours.
    /// </summary>
    class WELSAVOStdGridViewDataProvider
    {
        #region Inner Types

        /// <summary>
        /// Holds one grid's rows and acts as their sort comparer; Compare reads sortOrder and
        /// sortByField, which UserSort copies from the grid before each full sort.
        /// </summary>
        public class StandardGridViewInfo : IComparer<Instrument>
        {
            protected WELSAVOStandardDataGridView stdGridView;
            /// <summary>
            /// The source dictionary is assigned from outside and only read here; rows is the
            /// filtered, ordered subset actually shown.
            /// </summary>
            protected Dictionary<string, Instrument> instruments;
            protected List<Instrument> rows = new List<Instrument>();
            /// <summary>
            /// Maps each row's instrument to its current position in rows; the event handlers find
            /// a row through it, so it must be refreshed after every reorder.
            /// </summary>
            protected Dictionary<Instrument, int> rowIndicesList = new Dictionary<Instrument, int>();

            /// <summary>
            /// Holds 1 for ascending and -1 for descending and multiplies every comparison result;
            /// until UserSort runs it stays 0 and sortByField stays null, so Compare returns 0 for
            /// normal instruments.
            /// </summary>
            private int sortOrder = 0;
            private FieldInfo sortByField;

            public WELSAVOStandardDataGridView StdGridView
            {
                get
                {
                    return stdGridView;
                }
                set
                {
                    stdGridView = value;
                }
            }

            public Dictionary<string, Instrument> Instruments
            {
                get
                {
                    return instruments;
                }
                set
                {
                    instruments = value;
                }
            }

            public List<Instrument> Rows
            {
                get
                {
                    return rows;
                }
            }

            /// <summary>
            /// Rebuilds rows from the source dictionary, keeping instruments that pass the grid's
            /// filter, then sizes the grid and reindexes. Row count example: with 5 kept rows and
            /// RowsLimit -1 the grid gets 6 rows; with RowsLimit 3 it gets 3; with RowsLimit 10 it
            /// gets 6.
            /// </summary>
            public virtual void GenerateRows()
            {
                FreeRows();

                //first acquire the list of rows
                if (instruments != null)
                {
                    foreach (Instrument instr in instruments.Values)
                    {
                        // Filter ID 0 keeps every instrument; any other ID is evaluated per
                        // instrument against the grid's market definitions.
                        if (stdGridView.FilterID == 0 //no filter
                            || WELSAVOGlobals.definitions.GetFieldFilterResult(stdGridView.MarketID, stdGridView.FilterID, instr)) //a filter
                        {
                            rows.Add(instr);

                            // Only blinkable grids, or their subclasses, subscribe to blink and
                            // value-change events. FreeRows above removed the previous rows'
                            // subscriptions, so each instrument is subscribed once.
                            if (stdGridView.GetType() == typeof(WELSAVOBlinkableStandardDataGridView)
                                || stdGridView.GetType().IsSubclassOf(typeof(WELSAVOBlinkableStandardDataGridView)))
                            {
                                instr.BlinkCell += new EventHandler(instr_Blink);
                                instr.ValueChange += new EventHandler(instr_ValueChange);
                            }
                        }
                    }
                }

                //Set the row size of the gridview accordingly
                if (stdGridView.RowsLimit == -1) stdGridView.RowCount = rows.Count + 1;
                else stdGridView.RowCount =
                    (rows.Count < stdGridView.RowsLimit ? rows.Count + 1 : stdGridView.RowsLimit);

                //second indicize the rows with respect to instrument index
                GenerateRowIndicesList();
            }

            /// <summary>
            /// Writes each row's position into the index; instruments with no fields get no entry,
            /// and keys from earlier rows are overwritten but never removed.
            /// </summary>
            public void GenerateRowIndicesList()
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    Instrument instr = rows[i];
                    if (instr.Fields.Count > 0)
                    {
                        rowIndicesList[instr] = i;
                    }
                }
            }

            /// <summary>
            /// Reindexes only positions fromPos to toPos inclusive, clamped to the row count, which
            /// is enough after ReSort moves one row because only rows in that span shift.
            /// </summary>
            public void GenerateRowIndicesList(int fromPos, int toPos)
            {
                for (int i = fromPos; i <= toPos && i < rows.Count; i++)
                {
                    Instrument instr = rows[i];
                    if (instr.Fields.Count > 0)
                    {
                        rowIndicesList[instr] = i;
                    }
                }
            }

            /// <summary>
            /// Detaches the handlers from every current row before clearing; delegates to the same
            /// method on the same target compare equal, so removal works, and removing a handler
            /// that was never added has no effect.
            /// </summary>
            public virtual void FreeRows()
            {
                foreach (Instrument instr in rows)
                {
                    instr.BlinkCell -= new EventHandler(instr_Blink);
                    instr.ValueChange -= new EventHandler(instr_ValueChange);
                }
                rows.Clear();
            }

            /// <summary>
            /// Resorts the changed instrument's row when the changed field is the sort field itself
            /// or a field the sort field depends on in the market's feed definitions.
            /// </summary>
            protected void instr_ValueChange(object sender, EventArgs e)
            {
                BlinkCellEventArgs arg = (BlinkCellEventArgs)e;
                Instrument instr = (Instrument)sender;

                try
                {
                    int fieldID = arg.FID;
                    // The two tests are independent, so a field that matches both triggers two
                    // resorts of the same row.
                    if (stdGridView.SortByField != null && stdGridView.SortByField.FID == fieldID)
                    {
                        // An instrument without an index entry throws KeyNotFoundException here,
                        // which the catch below prints and ignores.
                        int rowIndex = rowIndicesList[instr];
                        ReSort(rowIndex);
                    }
                    if (stdGridView.SortByField != null
                        && WELSAVOGlobals.definitions.FeedFieldsInfoList[instr.MarketID].Fields.ContainsKey(stdGridView.SortByField.FID)
                        && WELSAVOGlobals.definitions.FeedFieldsInfoList[instr.MarketID].Fields[stdGridView.SortByField.FID].DependsOnFIDList.Contains(fieldID))
                    {
                        int rowIndex = rowIndicesList[instr];
                        ReSort(rowIndex);
                    }
                }
                catch (Exception excp)
                {
                    Console.WriteLine(excp.Message + "\n" + excp.StackTrace);
                }
            }

            /// <summary>
            /// Flashes every column that shows the changed field, then every column that shows a
            /// field listed as dependent on it, all in the instrument's current row.
            /// </summary>
            protected void instr_Blink(object sender, EventArgs e)
            {
                BlinkCellEventArgs arg = (BlinkCellEventArgs)e;
                Instrument instr = (Instrument)sender;

                try
                {
                    int fieldID = arg.FID;

                    int rowIndex = rowIndicesList[instr];

                    // ColIndices maps a field ID to the list of column indices that display it,
                    // since one field may appear in several columns.
                    if (((WELSAVOBlinkableStandardDataGridView)stdGridView).ColIndices.ContainsKey(fieldID))
                    {
                        foreach (int colIndex in ((WELSAVOBlinkableStandardDataGridView)stdGridView).ColIndices[fieldID])
                        {
                            ((WELSAVOBlinkableStandardDataGridView)stdGridView).Blink(rowIndex, colIndex);
                        }
                    }

                    if (WELSAVOGlobals.definitions.FeedFieldsInfoList[instr.MarketID].Fields.ContainsKey(fieldID))
                    {
                        foreach (int dependentFID in WELSAVOGlobals.definitions.FeedFieldsInfoList[instr.MarketID].Fields[fieldID].DependentFIDList)
                        {
                            if (((WELSAVOBlinkableStandardDataGridView)stdGridView).ColIndices.ContainsKey(dependentFID))
                            {
                                foreach (int colIndex in ((WELSAVOBlinkableStandardDataGridView)stdGridView).ColIndices[dependentFID])
                                {
                                    ((WELSAVOBlinkableStandardDataGridView)stdGridView).Blink(rowIndex, colIndex);
                                }
                            }
                        }
                    }
                }
                catch (Exception excp)
                {
                    Console.WriteLine(excp.Message + "\n" + excp.StackTrace);
                }
            }

            /// <summary>
            /// Performs a full sort on the grid's current sort field and direction, rebuilding rows
            /// first when the row count no longer matches the source size.
            /// </summary>
            public void UserSort()
            {
                if (instruments != null && instruments.Count != rows.Count)
                {
                    GenerateRows();
                }
                // With no sort field or no direction the rows keep their current order.
                if (stdGridView.SortByField == null || stdGridView.SortOrder == System.Windows.Forms.SortOrder.None)
                {
                    return;
                }

                sortOrder = (stdGridView.SortOrder == System.Windows.Forms.SortOrder.Ascending ? 1 : -1);
                sortByField = stdGridView.SortByField;

                try
                {
                    // List.Sort uses the explicit IComparer implementation below; the index must
                    // then be rebuilt because every row may have moved.
                    Rows.Sort(this);
                    GenerateRowIndicesList();
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }

            /// <summary>
            /// Moves the row at changePos to its sorted place, reindexes and repaints only the span
            /// it crossed. Example: a row moving from 2 to 7 reindexes and invalidates rows 2 to 7;
            /// moving from 7 to 2 gives the same span.
            /// </summary>
            public void ReSort(int changePos)
            {
                // A position beyond the rows has nothing to move.
                if (changePos >= rows.Count) return;

                // The returned value is taken as the position the row now occupies.
                int newPos = ListUtils<Instrument>.ReSort(rows, changePos, this);

                int fromPos;
                int toPos;
                if (changePos < newPos)
                {
                    fromPos = changePos;
                    toPos = newPos;
                }
                else
                {
                    fromPos = newPos;
                    toPos = changePos;
                }
                GenerateRowIndicesList(fromPos, toPos);

                // Called on the feed's thread: the row moves here, the grid is redrawn on its own.
                if (stdGridView.InvokeRequired)
                {
                    // BeginInvoke queues the repaint on the grid's thread without waiting; fromPos
                    // and toPos are captured by the anonymous delegate.
                    stdGridView.BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate { stdGridView.InvalidateRows(fromPos, toPos); }));
                }
                else
                {
                    stdGridView.InvalidateRows(fromPos, toPos);
                }
            }

            #region IComparer Members

            /// <summary>
            /// Orders by the sort field's value with nulls first when ascending and last when
            /// descending; exceptions are logged and treated as equal.
            /// </summary>
            int IComparer<Instrument>.Compare(Instrument x, Instrument y)
            {
                try
                {
                    // Only both-null is handled here; a single null reaches the catch below and
                    // compares as 0.
                    if (x == null && y == null) return 0;
                    // Special instruments always sort after normal ones, whatever the direction.
                    // Two special ones count as equal.
                    if (x.IsSpecial) return y.IsSpecial ? 0 : 1;
                    if (y.IsSpecial) return -1;
                    if (sortByField == null) return 0;

                    object valueX;
                    object valueY;
                    valueX = sortByField.GetValue(x);
                    valueY = sortByField.GetValue(y);

                    // == on object compares references, so equal values held in separate objects
                    // go on to Comparer.Default.
                    if (valueX == valueY || x == y)
                    {
                        return 0;
                    }
                    else if (valueX == null && valueY != null)
                    {
                        // Example: ascending (1) gives -1, so a null value sorts first; descending
                        // (-1) gives 1, so it sorts last.
                        return (-1 * sortOrder);
                    }
                    else if (valueY == null && valueX != null)
                    {
                        return (sortOrder);
                    }
                    else
                    {
                        // Values of different types cannot be compared by Comparer.Default, so
                        // they count as equal.
                        if (valueX.GetType() != valueY.GetType())
                        {
                            return 0;
                        }

                        // Comparer.Default needs IComparable values; otherwise it throws
                        // ArgumentException, which the catch turns into 0.
                        int result = Comparer.Default.Compare(valueX, valueY) * sortOrder;

                        return result;
                    }
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
                return 0;
            }

            #endregion
        }

        /// <summary>
        /// Row source for a favorites grid: rows follow a user favorites collection instead of a
        /// market segment, with no filter and no row limit.
        /// </summary>
        private class FavoritesGridViewInfo : StandardGridViewInfo
        {
            private FavoritesCollection favoritesCollection;

            public FavoritesCollection FavoritesCollection
            {
                get
                {
                    return favoritesCollection;
                }
                set
                {
                    // Subscribes to the new collection's change and rename events; a previously
                    // assigned collection keeps its subscriptions until Unregister is called while
                    // it is still assigned.
                    favoritesCollection = value;
                    if (favoritesCollection != null)
                    {
                        favoritesCollection.CollectionChange += new EventHandler(favoritesCollection_CollectionChange);
                        favoritesCollection.Rename += new EventHandler(favoritesCollection_Rename);
                    }
                }
            }

            void favoritesCollection_Rename(object sender, EventArgs e)
            {
                ((WELSAVOFavoritesDataGridView)stdGridView).Name = favoritesCollection.Name;
            }

            /// <summary>
            /// Detaches this record from the collection's events; rows and their instrument
            /// handlers are left in place.
            /// </summary>
            public void Unregister()
            {
                if (favoritesCollection != null)
                {
                    favoritesCollection.CollectionChange -= new EventHandler(favoritesCollection_CollectionChange);
                    favoritesCollection.Rename -= new EventHandler(favoritesCollection_Rename);
                }
            }

            /// <summary>
            /// Any change to the collection rebuilds all rows and redraws the grid.
            /// </summary>
            void favoritesCollection_CollectionChange(object sender, EventArgs e)
            {
                GenerateRows();
                stdGridView.Refresh();
            }

            /// <summary>
            /// Rebuilds rows in collection order, subscribing to instrument events only when the
            /// grid's type is exactly the favorites grid, and sizes the grid at one more than the
            /// row count.
            /// </summary>
            public override void GenerateRows()
            {
                FreeRows();

                //first acquire the list of rows
                if (favoritesCollection != null && favoritesCollection.Instruments != null)
                {
                    foreach (Instrument instr in favoritesCollection.Instruments)
                    {
                        rows.Add(instr);

                        if (stdGridView.GetType() == typeof(WELSAVOFavoritesDataGridView))
                        {
                            instr.BlinkCell += new EventHandler(instr_Blink);
                            instr.ValueChange += new EventHandler(instr_ValueChange);
                        }
                    }
                }

                //Set the row size of the gridview accordingly
                stdGridView.RowCount = rows.Count + 1;

                //second indicize the rows with respect to instrument index
                GenerateRowIndicesList();
            }
        }

        #endregion Inner Types

        public Dictionary<int, StandardGridViewInfo> StdGridViewInfoList
        {
            get
            {
                return stdGridViewInfoList;
            }
            set
            {
                stdGridViewInfoList = value;
            }
        }

        /// <summary>
        /// Keyed by UniqueViewID; populated by the two Register methods.
        /// </summary>
        private Dictionary<int, StandardGridViewInfo> stdGridViewInfoList = new Dictionary<int, StandardGridViewInfo>();

        /// <summary>
        /// Builds and stores the record for a standard grid, generating rows only when the segment
        /// has instruments.
        /// </summary>
        public void RegisterStandardGridView(WELSAVOStandardDataGridView stdGridView)
        {
            StandardGridViewInfo info = new StandardGridViewInfo();
            info.StdGridView = stdGridView;
            try
            {
                // A missing market or segment throws KeyNotFoundException; it is printed and the
                // record is still stored without instruments.
                info.Instruments = WELSAVOGlobals.marketDataCache.Markets[stdGridView.MarketID].MarketSegments[stdGridView.MarketSegmentID].Instruments;

                if (info.Instruments.Count > 0)
                {
                    // GenerateRows below sets RowCount again with its own formula, which overrides
                    // this value.
                    if (stdGridView.RowsLimit == -1) stdGridView.RowCount = info.Instruments.Count;
                    else stdGridView.RowCount = (info.Instruments.Count < stdGridView.RowsLimit ? info.Instruments.Count : stdGridView.RowsLimit);

                    info.GenerateRows();
                }
            }
            catch (KeyNotFoundException e)
            {
                Console.WriteLine(e.Message + "\n" + e.StackTrace);
            }
            // Dictionary.Add throws ArgumentException when the view ID is already registered, and
            // this call is outside the try.
            stdGridViewInfoList.Add(stdGridView.UniqueViewID, info);
        }

        /// <summary>
        /// Builds and stores the record for a favorites grid, linking the grid and the record to
        /// the user's collection of the same name.
        /// </summary>
        public void RegisterFavoritesGridView(WELSAVOFavoritesDataGridView gridView)
        {
            FavoritesGridViewInfo info = new FavoritesGridViewInfo();
            info.StdGridView = gridView;

            try
            {
                // The grid's name selects the favorites collection, and a rename event later
                // writes the collection's name back to the grid.
                FavoritesCollection favoritesCollection = WELSAVOGlobals.userDataCache.GetFavoriteCollection(gridView.Name);
                info.FavoritesCollection = favoritesCollection;
                gridView.FavoritesCollection = favoritesCollection;
                if (favoritesCollection != null && favoritesCollection.Instruments.Count > 0)
                {
                    gridView.RowCount = gridView.FavoritesCollection.Instruments.Count;

                    info.GenerateRows();
                    info.GenerateRowIndicesList();
                }
            }
            catch (KeyNotFoundException e)
            {
                Console.WriteLine(e.Message + "\n" + e.StackTrace);
                // On a failed lookup the record gets an empty source dictionary so later count
                // checks see zero.
                info.Instruments = new Dictionary<string, Instrument>();
            }

            stdGridViewInfoList.Add(gridView.UniqueViewID, info);
        }


        /// <summary>
        /// Only the collection's events are detached; the record stays registered, and lookup
        /// failures are logged.
        /// </summary>
        public void UnregisterFavoritesGridView(WELSAVOFavoritesDataGridView gridView)
        {
            try
            {
                FavoritesGridViewInfo info = (FavoritesGridViewInfo)stdGridViewInfoList[gridView.UniqueViewID];
                info.Unregister();
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Detaches instrument handlers through FreeRows before dropping the record; an unknown
        /// view ID is logged.
        /// </summary>
        public void UnregisterStandardGridView(WELSAVOStandardDataGridView gridView)
        {
            try
            {
                stdGridViewInfoList[gridView.UniqueViewID].FreeRows();
                stdGridViewInfoList.Remove(gridView.UniqueViewID);
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Returns the display value for a row and field, or null when the row is past the end or
        /// the grid's type is not one of the three exact types tested.
        /// </summary>
        public object GetCellValue(WELSAVOStandardDataGridView gridView, int rowIndex, FieldInfo fieldInfo)
        {
            StandardGridViewInfo info;
            Instrument instr;
            if (gridView.GetType() == typeof(WELSAVOStandardDataGridView) || gridView.GetType() == typeof(WELSAVOBlinkableStandardDataGridView))
            {
                info = stdGridViewInfoList[gridView.UniqueViewID];

                if (rowIndex < info.Rows.Count)
                {
                    instr = info.Rows[rowIndex];
                    return fieldInfo.GetDisplayValue(instr);
                }
            }
            else if (gridView.GetType() == typeof(WELSAVOFavoritesDataGridView))
            {
                info = stdGridViewInfoList[((WELSAVOFavoritesDataGridView)gridView).UniqueViewID];
                if (rowIndex < info.Rows.Count)
                {
                    instr = info.Rows[rowIndex];
                    return fieldInfo.GetDisplayValue(instr);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the instrument shown in a row, or null past the end; an unregistered grid throws
        /// KeyNotFoundException.
        /// </summary>
        public Instrument GetInstrumentAt(WELSAVOStandardDataGridView gridView, int rowIndex)
        {
            StandardGridViewInfo info;
            Instrument result = null;

            info = stdGridViewInfoList[gridView.UniqueViewID];
            if (rowIndex < info.Rows.Count)
            {
                return info.Rows[rowIndex];
            }
            return result;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any grid that is not a standard grid or a
        /// subclass of one.
        /// </summary>
        public void UserSort(WELSAVODataGridView gridView)
        {
            WELSAVOStandardDataGridView stdGridView = (WELSAVOStandardDataGridView)gridView;
            stdGridViewInfoList[stdGridView.UniqueViewID].UserSort();
        }

        /// <summary>
        /// Counts the shown rows, not the grid's RowCount, which may include an extra row or be
        /// capped by RowsLimit.
        /// </summary>
        public int GetRowsCount(WELSAVODataGridView gridView)
        {
            return stdGridViewInfoList[gridView.UniqueViewID].Rows.Count;
        }

        /// <summary>
        /// Colours the listed fields by comparison with the previous close, and everything else
        /// with the grid's foreground colour.
        /// </summary>
        internal System.Drawing.Color GetColor(WELSAVOBlinkableStandardDataGridView gridView, int row, FieldInfo fieldInfo)
        {
            int fieldID = fieldInfo.FID;

            // Field 9 is coloured as if it were field 1.
            if (fieldID == 9) fieldID = 1;

            // Only IDs 1 to 6, 11, 14 to 17 and 25 to 32 are compared; other fields, and rows past
            // the end, fall through to the foreground colour.
            if ((fieldID > 0 && fieldID < 7)
                || (fieldID >= 14 && fieldID <= 17)
                || (fieldID >= 25 && fieldID <= 32)
                || fieldID == 11)
            {
                StandardGridViewInfo info;
                info = stdGridViewInfoList[gridView.UniqueViewID];

                if (row < info.Rows.Count)
                {
                    Instrument instr = info.Rows[row];
                    // A positive result selects the up colour, a negative result the down colour,
                    // and zero the unchanged colour.
                    int compare = WELSAVODataUtils.GetPriceComparisonWithPrevClose(instr, fieldID);
                    if (compare > 0)
                    {
                        return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                    }
                    else if (compare < 0)
                    {
                        return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                    }
                    else
                    {
                        return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                    }
                }
            }
            return ((IFISWorksheetView)gridView).ForeColor;
        }
    }
}
