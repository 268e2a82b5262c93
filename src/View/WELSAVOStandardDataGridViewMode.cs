/*
 * Holds one grid display mode: a name and a shortcut string fixed at construction, plus a column
 * list that starts empty and is filled by callers.
 */
using System.Collections.Generic;
using FenneDor.Globals;

using FenneDor.Commons.Exceptions;
using FenneDor.View.CustomControls;

namespace FenneDor.View
{
    public class WELSAVOStandardDataGridViewMode
    {
        #region Attributes

        private string name;
        private string shortcut;
        private List<WELSAVODataGridViewTextBoxColumn> columns;

        #endregion

        #region Contructors

        public WELSAVOStandardDataGridViewMode(string name, string shortcut)
        {
            this.name = name;
            this.shortcut = shortcut;
            columns = new List<WELSAVODataGridViewTextBoxColumn>();
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return name; }
        }

        public string Shortcut
        {
            get { return shortcut; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers add or remove this mode's columns
        /// directly.
        /// </summary>
        public List<WELSAVODataGridViewTextBoxColumn> Columns
        {
            get { return columns; }
        }

        #endregion
    }
}
