/*
 * Keeps, for each registered news view keyed by its UniqueViewID, a filtered and sorted list of
 * news instruments that the view's grid reads one cell at a time. Registration builds a
 * NewsViewInfo, which subscribes to the news market segment's NewInstrument event and to the
 * view's Disposed event, fills its rows from the segment's current instruments and then sorts
 * them. An instrument is kept when its field 1007 matches the view's SourceID and its field 1009
 * matches an entry of the view's CategoryID list, with 0 on the view side accepting anything. When
 * a filter instrument is set, the instrument's field 601 must also match the filter's. Later
 * arrivals pass the same test, are appended and re-sorted, and the view is told to refresh.
 * Sorting uses the view's current sort field and order, with NewsViewInfo acting as its own
 * comparer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using FenneDor.Config.FieldDefinitions;
using FenneDor.Data.Market;
using FenneDor.Commons.Events;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using FenneDor.Globals;

namespace FenneDor.Controller
{
    class WELSAVONewsRecentHeadlinesGridViewDataProvider
    {
        /// <summary>
        /// One NewsViewInfo per view, keyed by UniqueViewID. The public methods below index this
        /// dictionary directly, so for a view that was never registered they throw
        /// KeyNotFoundException.
        /// </summary>
        Dictionary<int, NewsViewInfo> newsViewInfoList = new Dictionary<int, NewsViewInfo>();

        /// <summary>
        /// NewsView is assigned first because GenerateRows reads the view's SourceID and CategoryID
        /// and writes its row count. Registering an ID that is already present replaces the stored
        /// entry instead of throwing.
        /// </summary>
        public void RegisterNewsView(WELSAVONewsView2 newsView, Instrument filterInstr)
        {
            NewsViewInfo newsViewInfo = new NewsViewInfo();
            newsViewInfo.NewsView = newsView;
            newsViewInfo.FilterInstrument = filterInstr;
            newsViewInfo.GenerateRows();
            newsViewInfo.UserSort();

            newsViewInfoList[newsView.UniqueViewID] = newsViewInfo;
        }

        /// <summary>
        /// Rebuilds the rows from scratch under the new filter and then re-sorts them; passing null
        /// removes the instrument filter.
        /// </summary>
        public void SetFilterInstrument(WELSAVONewsView2 newsView, Instrument instr)
        {
            NewsViewInfo newsViewInfo = newsViewInfoList[newsView.UniqueViewID];
            newsViewInfo.FilterInstrument = instr;
            newsViewInfo.GenerateRows();
            newsViewInfo.UserSort();
        }

        public object GetCellValue(WELSAVONewsView2 newsView, int rowIndex, FieldInfo fieldInfo)
        {
            NewsViewInfo newsViewInfo = newsViewInfoList[newsView.UniqueViewID];

            // A row index past the end of the list gives null, so the grid shows an empty cell.
            // For example, row 10 gives null when 8 headlines match.
            if (rowIndex < newsViewInfo.Rows.Count)
            {
                Instrument instr = newsViewInfo.Rows[rowIndex];
                return fieldInfo.GetDisplayValue(instr);
            }
            else
            return null;
        }

        public void UserSort(WELSAVONewsView2 newsView)
        {
            NewsViewInfo newsViewInfo = newsViewInfoList[newsView.UniqueViewID];
            newsViewInfo.UserSort();
        }

        /// <summary>
        /// Holds one view's rows and compares them itself, so the sort field and direction are
        /// stored in fields just before List.Sort runs.
        /// </summary>
        private class NewsViewInfo : IComparer<Instrument>
        {
            protected WELSAVONewsView2 newsView;
            
            protected List<Instrument> rows = new List<Instrument>();
            protected Dictionary<Instrument, int> rowIndicesList = new Dictionary<Instrument, int>();

            private Instrument filterInstrument = null;
            public Instrument FilterInstrument
            {
                get { return filterInstrument; }
                set { filterInstrument = value; }
            }


            

            public WELSAVONewsView2 NewsView
            {
                get
                {
                    return newsView;
                }

                set
                {
                    // Subscribes to the news segment's NewInstrument event and to the view's
                    // Disposed event. The Disposed handler undoes the first subscription, so the
                    // segment stops calling into a disposed view.
                    newsView = value;
                    WELSAVOGlobals.marketDataCache.NewsMarketSegment.NewInstrument += new EventHandler(NewsMarketSegment_NewInstrument);
                    newsView.Disposed += new EventHandler(newsView_Disposed);
                }
            }

            void newsView_Disposed(object sender, EventArgs e)
            {
                try
                {
                    // A new delegate for the same method on the same instance compares equal to
                    // the one that was added, so this removes the earlier subscription.
                    WELSAVOGlobals.marketDataCache.NewsMarketSegment.NewInstrument -= new EventHandler(NewsMarketSegment_NewInstrument);
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            private void NewsMarketSegment_NewInstrument(object sender, EventArgs e)
            {
                try
                {
                    // Events that arrive while the view is being disposed, or after it has been
                    // disposed, are ignored. The 'as' cast yields null for any other
                    // event-argument type, and the exception that follows is caught and logged.
                    if (newsView != null && !newsView.Disposing && !newsView.IsDisposed)
                    {
                        AddNewInstrument((e as NewInstrumentEventArgs).Key);
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            public List<Instrument> Rows
            {
                get { return rows; }
            }

            public void GenerateRows()
            {
                try
                {
                    string filterInstrDirCode = null;
                    // Field 601 is trimmed and upper-cased on both sides, so " abc " matches
                    // "ABC". If the filter instrument lacks field 601, this stays null, and then
                    // only instruments that also lack the field match.
                    if (filterInstrument != null && filterInstrument.Fields.ContainsKey(601) && filterInstrument.Fields[601] != null)
                    {
                        filterInstrDirCode = filterInstrument.Fields[601].ToString().Trim().ToUpper();
                    }

                    rows.Clear();

                    

                    // The array has one slot more than the number of values copied, so its last
                    // entry stays null and the null check below skips it.
                    Instrument[] instrs = new Instrument[WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments.Count + 1];
                    WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments.Values.CopyTo(instrs, 0);
                    foreach (Instrument instr in instrs)
                    {
                        // A failure on one instrument, such as a non-numeric field 1007 that makes
                        // int.Parse throw, is logged, and only that instrument is skipped.
                        try
                        {
                            if (instr == null)
                            {
                                continue;
                            }

                            // A missing or null source or category field counts as 0. Such an
                            // instrument then matches only views whose SourceID, or whose category
                            // entry, is 0.
                            int sourceID = 0;
                            int categoryID = 0;

                            if (instr.Fields.ContainsKey(1007) && instr.Fields[1007] != null)
                            {
                                sourceID = int.Parse(instr.Fields[1007].ToString());
                            }
                            if (instr.Fields.ContainsKey(1009) && instr.Fields[1009] != null)
                            {
                                categoryID = int.Parse(instr.Fields[1009].ToString());
                            }

                            string instrDirCode = null;
                            if (instr.Fields.ContainsKey(601) && instr.Fields[601] != null)
                            {
                                instrDirCode = instr.Fields[601].ToString().Trim().ToUpper();
                            }


                            // A view SourceID of 0 accepts any source. The category loop stops at
                            // the first entry that equals the instrument's category or equals 0,
                            // whether or not the filter check passes, so each instrument is added
                            // at most once. An empty CategoryID list admits nothing. Example:
                            // categories {3, 0} and instrument category 5 give 3 failing, then 0
                            // matching, so the instrument is added if the filter passes.
                            if (newsView.SourceID == sourceID || newsView.SourceID == 0)
                            {
                                foreach (int newsCatID in newsView.CategoryID)
                                {
                                    if (newsCatID == categoryID || newsCatID == 0)
                                    {
                                        if (filterInstrument == null || filterInstrDirCode == instrDirCode)
                                        {
                                            rows.Add(instr);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);
                        }
                    }

                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }

                // Runs even after a caught failure, so the view's count matches the rows that were
                // actually built.
                newsView.RecentHeadlinesRowCount = rows.Count;
            }


            /// <summary>
            /// Applies the same test as GenerateRows to one instrument looked up by key. A key that
            /// is absent from the segment, or that maps to null, is ignored.
            /// </summary>
            public void AddNewInstrument(string instrKey)
            {
                try
                {
                    Instrument instr = null;
                    bool needUpdateInfoBar = false;
                    bool needSort = false;
                    

                    string filterInstrDirCode = null;
                    if (filterInstrument != null && filterInstrument.Fields.ContainsKey(601) && filterInstrument.Fields[601] != null)
                    {
                        filterInstrDirCode = filterInstrument.Fields[601].ToString().Trim().ToUpper();
                    }

                    if (!WELSAVOGlobals.marketDataCache.NewsMarketSegment.Instruments.TryGetValue(instrKey, out instr) || instr == null)
                    {
                        return;
                    }

                    int sourceID = 0;
                    int categoryID = 0;

                    if (instr.Fields.ContainsKey(1007) && instr.Fields[1007] != null)
                    {
                        sourceID = int.Parse(instr.Fields[1007].ToString());
                    }
                    if (instr.Fields.ContainsKey(1009) && instr.Fields[1009] != null)
                    {
                        categoryID = int.Parse(instr.Fields[1009].ToString());
                    }

                    string instrDirCode = null;
                    if (instr.Fields.ContainsKey(601) && instr.Fields[601] != null)
                    {
                        instrDirCode = instr.Fields[601].ToString().Trim().ToUpper();
                    }


                    if (newsView.SourceID == sourceID || newsView.SourceID == 0)
                    {
                        foreach (int newsCatID in newsView.CategoryID)
                        {
                            if (newsCatID == categoryID || newsCatID == 0)
                            {
                                if (filterInstrument == null || filterInstrDirCode == instrDirCode)
                                {
                                    rows.Add(instr);
                                    needSort = true;
                                    needUpdateInfoBar = true;
                                }
                                break;
                            }
                        }
                    }

                    // The count is set before sorting, and the refresh comes last, so the view
                    // redraws the sorted list with the new count. A rejected instrument leaves the
                    // view untouched.
                    if (needUpdateInfoBar)
                    {
                        newsView.RecentHeadlinesRowCount = rows.Count;
                    }
                    
                    if (needSort)
                    {
                        UserSort();
                    }
                    if (needUpdateInfoBar)
                    {
                        newsView.RefreshRecentHeadlines();
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            /// <summary>
            /// Holds 1 for ascending or -1 for descending, and every comparison result is
            /// multiplied by it. Only UserSort sets it, just before sorting.
            /// </summary>
            int sortOrder = 0;

            /// <summary>
            /// With no sort field, or with SortOrder.None, the rows keep the order in which they
            /// were added.
            /// </summary>
            public void UserSort()
            {
                if (newsView.RecentHeadlinesGridViewSortByField == null || newsView.RecentHeadlinesGridViewSortOrder == SortOrder.None)
                {
                    return;
                }

                sortOrder = newsView.RecentHeadlinesGridViewSortOrder == SortOrder.Ascending ? 1 : -1;
                sortByField = newsView.RecentHeadlinesGridViewSortByField;
                try
                {
                    Rows.Sort(this);
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            FieldInfo sortByField;
            /// <summary>
            /// Special instruments go after all others whatever the direction. Field values that
            /// are the same reference compare equal. A null value sorts first when ascending and
            /// last when descending. Values of different types count as equal, and any exception,
            /// such as a value that is not IComparable, is logged and also counts as equal.
            /// Example: ascending with values 5 and 3 gives a positive result times 1, so x goes
            /// after y; descending flips the result to negative.
            /// </summary>
            int IComparer<Instrument>.Compare(Instrument x, Instrument y)
            {
                try
                {
                    if (x == null && y == null)
                    {
                        return 0;
                    }
                    if (x.IsSpecial)
                    {
                        return y.IsSpecial ? 0 : 1;
                    }
                    if (y.IsSpecial)
                    {
                        return -1;
                    }
                    object a = sortByField.GetValue(x);
                    object b = sortByField.GetValue(y);
                    if (a == b || (object)x == (object)y)
                    {
                        return 0;
                    }

                    if (a == null && b != null)
                    {
                        return (-1) * sortOrder;
                    }
                    if (b == null && a != null)
                    {
                        return sortOrder;
                    }

                    if (a.GetType() != b.GetType())
                    {
                        return 0;
                    }

                    int retVal = Comparer.Default.Compare(a, b) * sortOrder;
                    return retVal;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return 0;
            }
        }
    }
}
