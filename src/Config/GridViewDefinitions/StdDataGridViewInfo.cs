/*
 * Holds the configuration of a data grid view: a top-level definition with market, segment, sort,
 * filter and row-limit settings, plus a list of columns and a list of named modes. Each mode
 * carries its own name, shortcut and column list. Both types start with empty lists, which callers
 * then fill through the lists returned by Modes and Columns, since those lists cannot be replaced.
 * Clone on each type builds a new object and fills its lists with each item's Clone, so the copy
 * gets its own lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenneDor.Config.GridViewDefinitions
{
    /// <summary>
    /// Represents a market feature view mode
    /// </summary>
    public class StdDataGridViewModeInfo
    {
        private string name;
        private string shortcut;
        /// <summary>
        /// Created once in the constructor and never replaced; Columns hands out this same list, so
        /// columns that callers add go straight into the mode.
        /// </summary>
        private List<StdDataGridViewColumnInfo> columns;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public StdDataGridViewModeInfo(string name, string shortcut)
        {
            this.name = name;
            this.shortcut = shortcut;
            columns = new List<StdDataGridViewColumnInfo>();
        }


        /// <summary>
        /// Clone configuration
        /// </summary>
        public StdDataGridViewModeInfo Clone
        {
            get
            {
                // Each read of Clone builds a new object, so reading it twice gives two distinct
                // copies; name and shortcut carry over, and the column list starts empty.
                StdDataGridViewModeInfo clone = new StdDataGridViewModeInfo(Name, Shortcut);
                foreach (StdDataGridViewColumnInfo c in this.Columns)
                {
                    // Adds each column's own Clone rather than the original, keeping column order,
                    // so the copy's list is a different list from this mode's.
                    clone.Columns.Add(c.Clone);
                }
                return clone;
            }
        }

        /// <summary>
        /// Mode name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; }
        }

        public List<StdDataGridViewColumnInfo> Columns
        {
            get { return columns; }
        }
    }

    public class StdDataGridViewInfo
    {
        private Version version;
        private string name;
        private string uri;
        private int marketID;
        private int marketSegmentID;
        private int sortByFID;
        private SortOrder sortOrder;
        private List<StdDataGridViewModeInfo> modes;
        private List<StdDataGridViewColumnInfo> columns;
        /// <summary>
        /// The constructor assigns every one of these fields, so these initial values are always
        /// replaced on construction.
        /// </summary>
        private int filterID = 0;
        private int rowsLimit = -1;
        private bool lockSorting = false;
        private bool modesEnabled = false;
        private string shortcut = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public StdDataGridViewInfo(Version version, string name, string uri, int marketID, int marketSegmentID, bool modesEnabled,
            int sortByFID, SortOrder sortOrder, int filterID, bool lockSorting, int rowsLimit, string shortcut)
        {
            this.version = version;
            this.filterID = filterID;
            this.lockSorting = lockSorting;
            this.name = name;
            this.uri = uri;
            this.marketID = marketID;
            this.marketSegmentID = marketSegmentID;
            this.modesEnabled = modesEnabled;
            this.sortByFID = sortByFID;
            this.sortOrder = sortOrder;
            this.rowsLimit = rowsLimit;
            // Both lists start empty; Modes and Columns have no setters, so callers fill these
            // same lists after construction.
            modes = new List<StdDataGridViewModeInfo>();
            columns = new List<StdDataGridViewColumnInfo>();
            this.shortcut = shortcut;
        }

        /// <summary>
        /// Clone configuration
        /// </summary>
        public StdDataGridViewInfo Clone
        {
            get
            {
                // Scalar settings pass through the constructor, which gives the copy fresh, empty
                // mode and column lists; both are then filled with copies.
                StdDataGridViewInfo clone = new StdDataGridViewInfo(Version, Name, Uri, MarketID, MarketSegmentID, ModesEnabled, SortByFID, SortOrder, FilterID, LockSorting, RowsLimit, Shortcut);
                foreach (StdDataGridViewModeInfo m in this.Modes)
                {
                    // Modes are copied before columns, each in its original order, and each mode's
                    // Clone also copies that mode's own columns.
                    clone.Modes.Add(m.Clone);
                }
                foreach (StdDataGridViewColumnInfo c in this.Columns)
                {
                    clone.Columns.Add(c.Clone);
                }
                return clone;
            }
        }

        public Version Version
        {
            get { return version; }
        }

        public string Name
        {
            get { return name; }
        }

        public string Uri
        {
            get { return uri; }
        }
 
        public int MarketID
        {
            get { return marketID; }
        }

        public int MarketSegmentID
        {
            get { return marketSegmentID; }
        }
        
        public int SortByFID
        {
            get { return sortByFID; }
        }

        public SortOrder SortOrder
        {
            get { return sortOrder; }
        }
                
        public int FilterID
        {
            get { return filterID; }
        }

        public bool ModesEnabled
        {
            get { return modesEnabled; }
        }

        public bool LockSorting
        {
            get { return lockSorting; }
        }

        /// <summary>
        /// RowsLimit and Shortcut are the only settings that can change after construction; every
        /// other scalar stays as the constructor set it.
        /// </summary>
        public int RowsLimit
        {
            get { return rowsLimit; }
            set { rowsLimit = value; }
        }

        public string Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; }
        }

        public List<StdDataGridViewModeInfo> Modes
        {
            get { return modes; }
        }

        public List<StdDataGridViewColumnInfo> Columns
        {
            get { return columns; }
        }
    }

}
