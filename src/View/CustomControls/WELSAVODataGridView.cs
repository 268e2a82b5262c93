/*
 * A read-only, virtual-mode grid for worksheet views that keeps its look in DefaultCellStyle and
 * can export its contents. Header clicks cycle a sort column and direction and pass them to an
 * overridable Sort. Style changes flow through ForeColor, BackColor and SelectionColor, which also
 * set the selection colours. SaveParams turns colours, font and column layout into string pairs
 * and back. Save picks CSV, HTML or fixed-width text from the file extension and writes each line
 * to the stream as ASCII as soon as it is built, and row heights are fitted while painting until
 * the first scroll.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using FenneDor.Controller;
using FenneDor.Data.Ui;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;

using WeifenLuo.WinFormsUI.Docking;
using FenneDor.Globals;

using System.Collections.Generic;
using System.IO;

namespace FenneDor.View.CustomControls
{
    public class WELSAVODataGridView : DataGridView, IFISWorksheetView
    {
        #region Fields
        /// <summary>
        /// Style sheet written into the HEAD of the HTML export; its contentMainTable class matches
        /// the class on the table tag that SaveAsHTML writes, and th styles the header cells.
        /// </summary>
        private const string cssString = @".contentMainTable{
width: 100%;
border-color:gray;
border-collapse:collapse;
margin-top: 0px;
font-weight: normal;
font-size: 11px;
font-family: 'X', Verdana, Arial, X;
}
th{
background-color: #cccccc;
color:#000000;
font-weight: bold;
font-size: 12px;
font-family: 'X', Verdana, Arial, X;
}
";
        /// <summary>
        /// Taken from WELSAVOUiController.GetUniqueID in the main constructor and exposed as
        /// UniqueViewID; the parameterless constructor leaves it 0.
        /// </summary>
        protected int uniqueViewID;
        protected WELSAVOWorksheetBasePanel worksheetBasePanel;
        protected WELSAVOWorksheetViewContainer worksheetViewContainer;
        protected string uri;

        /// <summary>
        /// When true the header click handler returns at once, so neither the glyphs nor the sort
        /// state change.
        /// </summary>
        protected bool lockSorting = false;
        /// <summary>
        /// Index of the column whose header carries the sort glyph, or -1 before any header has
        /// been clicked.
        /// </summary>
        protected int sortByColumn = -1;
        protected SortOrder rowsSortOrder = SortOrder.None;
        public SortOrder SortOrder
        {
            get { return rowsSortOrder; }
        }
        #endregion

        #region Object Constructors
        /// <summary>
        /// Creates a bare grid: none of the handlers, virtual mode or style set up by the other
        /// constructor are applied.
        /// </summary>
        public WELSAVODataGridView() { }
        public WELSAVODataGridView(string uri, WELSAVOWorksheetViewContainer vc)
        {
            this.uri = uri;
            this.uniqueViewID = WELSAVOUiController.GetUniqueID();
            this.worksheetViewContainer = vc;
            // In virtual mode the grid does not keep cell values itself but asks for them through
            // its virtual-mode events; with ReadOnly the user cannot edit them.
            VirtualMode = true;
            ReadOnly = true;
            this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(WELSAVODataGridView_ColumnHeaderMouseClick);
            // A double-click is routed to the same handler, so it also toggles the sort.
            this.ColumnHeaderMouseDoubleClick += new DataGridViewCellMouseEventHandler(WELSAVODataGridView_ColumnHeaderMouseClick);
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // This goes through the WELSAVOViewStyle setter, which applies ForeColor before
            // SelectionColor. That order decides the selection colours (see SelectionColor).
            WELSAVOGridViewStyle = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle;
            AllowUserToOrderColumns = true;
            AllowUserToResizeRows = false;
            MultiSelect = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            this.KeyDown += new KeyEventHandler(WELSAVODataGridView_KeyDown);
            this.VisibleChanged += new EventHandler(WELSAVODataGridView_VisibleChanged);
            this.RowPrePaint += new DataGridViewRowPrePaintEventHandler(WELSAVODataGridView_RowPrePaint);
            this.Scroll += new ScrollEventHandler(WELSAVODataGridView_Scroll);
        }

        /// <summary>
        /// Stays true until the first Scroll event and is never set back, so sizing rows on paint
        /// happens only before the first scroll.
        /// </summary>
        private bool firstTimeLoad = true;

        /// <summary>
        /// On the first scroll every row is fitted to its content once, and clearing the flag stops
        /// the per-row sizing in RowPrePaint from then on.
        /// </summary>
        private void WELSAVODataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            if (firstTimeLoad)
            {
                AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                firstTimeLoad = false;
            }
        }

        private void WELSAVODataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Before any scroll, each row is fitted to its cells just before it is painted, so
            // only rows that come into view pay for sizing.
            if (firstTimeLoad) AutoResizeRow(e.RowIndex);
        }
        #endregion
        #region Data Member
        private void WELSAVODataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 fits column widths to the cells currently on screen; F5 forces the control to
            // repaint at once.
            if (e.KeyCode == Keys.F2)
            {
                AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            else if (e.KeyCode == Keys.F5)
            {
                this.Refresh();
            }
        }

        protected int selectedRowIndex = -1;
        #endregion

        private void WELSAVODataGridView_VisibleChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A new column starts Descending and the previous column's glyph is cleared; clicking the
        /// same column again flips between Descending and Ascending. For example, clicking column 2
        /// gives Descending, clicking it again gives Ascending, and then clicking column 4 clears
        /// column 2 and shows Descending on 4. The glyph and rowsSortOrder are set in one chained
        /// assignment, so they always match.
        /// </summary>
        private void WELSAVODataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (lockSorting) return;
            if (this.sortByColumn == e.ColumnIndex)
            {
                if (rowsSortOrder == SortOrder.Ascending)
                {
                    Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = rowsSortOrder = SortOrder.Descending;
                }
                else if (rowsSortOrder == SortOrder.Descending)
                {
                    Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = rowsSortOrder = SortOrder.Ascending;
                }
            }
            else
            {
                if (this.sortByColumn != -1)
                {
                    Columns[this.sortByColumn].HeaderCell.SortGlyphDirection = SortOrder.None;
                }
                Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = rowsSortOrder = SortOrder.Descending;
            }
            // Stored only after the glyph update, because the else branch still needs the old
            // column index to clear its glyph.
            this.sortByColumn = e.ColumnIndex;
            // The grid reorders nothing itself here; Sort receives the column and direction and is
            // where any reordering happens.
            Sort(sortByColumn, rowsSortOrder);
        }

        /// <summary>
        /// Does nothing in this class; an override gets the clicked column index and the new
        /// direction after every header click that is not locked out.
        /// </summary>
        protected virtual void Sort(int columnIndex, SortOrder sortOrder)
        { }

        #region IFISWorksheetView Members
        public int UniqueViewID
        {
            get { return this.uniqueViewID; }
        }
        public string Uri
        {
            get { return uri; }
        }
        /// <summary>
        /// Keys are BackColor, BackColor2, ForeColor, GridColor and SelectionColor as ARGB
        /// integers, FontFamily, FontSize and FontStyle, plus ColIndexN and ColWidthN for each
        /// column, where N is the column's collection index and the values are its DisplayIndex and
        /// width.
        /// </summary>
        public virtual Dictionary<string, string> SaveParams
        {
            get
            {
                Dictionary<string, string> viewSettings = new Dictionary<string, string>();
                // If any step throws, the error is logged and the pairs added so far are returned.
                try
                {
                    viewSettings.Add("BackColor", BackColor.ToArgb().ToString());
                    viewSettings.Add("BackColor2", BackColor2.ToArgb().ToString());
                    viewSettings.Add("ForeColor", ForeColor.ToArgb().ToString());
                    viewSettings.Add("GridColor", GridColor.ToArgb().ToString());
                    viewSettings.Add("SelectionColor", SelectionColor.ToArgb().ToString());
                    viewSettings.Add("FontFamily", Font.FontFamily.Name);
                    viewSettings.Add("FontSize", Font.Size.ToString());
                    viewSettings.Add("FontStyle", Font.Style.ToString());
                    foreach (DataGridViewColumn col in Columns)
                    {
                        viewSettings.Add("ColIndex" + col.Index, col.DisplayIndex.ToString());
                        viewSettings.Add("ColWidth" + col.Index, col.Width.ToString());
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return viewSettings;
            }
            set
            {
                try
                {
                    // A null dictionary changes nothing. All work sits in one try, so a value that
                    // fails to parse is logged and every key after it is skipped, while the ones
                    // already applied stay.
                    Dictionary<string, string> dict = value;
                    if (dict != null)
                    {
                        foreach (string key in dict.Keys)
                        {
                            if (key.StartsWith("ColIndex"))
                            {
                                // "ColIndex3" gives column 3; a number outside the current column
                                // range is ignored. Display indexes are applied in the
                                // dictionary's enumeration order.
                                int i = int.Parse(key.Replace("ColIndex", ""));
                                int j = int.Parse(dict[key]);
                                if (i >= 0 && i < Columns.Count) Columns[i].DisplayIndex = j;
                            }
                            else if (key.StartsWith("ColWidth"))
                            {
                                int i = int.Parse(key.Replace("ColWidth", ""));
                                int j = int.Parse(dict[key]);
                                if (i >= 0 && i < Columns.Count) Columns[i].Width = j;
                            }
                        }
                        // Colours are applied in the same order as the WELSAVOViewStyle setter, so
                        // SelectionColor, set last, decides the final selection colours.
                        if (dict.ContainsKey("BackColor"))
                        {
                            BackColor = Color.FromArgb(int.Parse(dict["BackColor"]));
                        }
                        if (dict.ContainsKey("BackColor2"))
                        {
                            BackColor2 = Color.FromArgb(int.Parse(dict["BackColor2"]));
                        }
                        if (dict.ContainsKey("ForeColor"))
                        {
                            ForeColor = Color.FromArgb(int.Parse(dict["ForeColor"]));
                        }
                        if (dict.ContainsKey("GridColor"))
                        {
                            GridColor = Color.FromArgb(int.Parse(dict["GridColor"]));
                        }
                        if (dict.ContainsKey("SelectionColor"))
                        {
                            SelectionColor = Color.FromArgb(int.Parse(dict["SelectionColor"]));
                        }
                        else
                        {
                            // Without a saved SelectionColor the default grid style's value is
                            // used, which also resets the selected text to the current ForeColor.
                            SelectionColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.SelectionColor;
                        }
                        // The font is rebuilt only when all three parts are present; FontStyle is
                        // parsed from its enum name as the getter writes it, such as "Bold,
                        // Italic".
                        if (dict.ContainsKey("FontFamily") && dict.ContainsKey("FontSize") && dict.ContainsKey("FontStyle"))
                        {
                            string fontFamily = dict["FontFamily"];
                            float fontSize = float.Parse(dict["FontSize"]);
                            FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), dict["FontStyle"]);
                            Font = new Font(fontFamily, fontSize, fontStyle);
                            // Row heights are recomputed because the new font changes the height
                            // each row needs.
                            AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }
        /// <summary>
        /// Returns the text unchanged unless it holds a comma, quote or line break; then it wraps
        /// it in quotes and doubles each inner quote, so a,b becomes "a,b".
        /// </summary>
        private static string CsvField(string text)
        {
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
        private static string HtmlText(string text)
        {
            // The ampersand is replaced first; doing it later would turn the &lt; produced for <
            // into &amp;lt;. For example a<b & c becomes a&lt;b &amp; c.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }
        /// <summary>
        /// Columns are visited in collection order, not DisplayIndex order, and every visible
        /// column adds a comma, so each line ends with a trailing comma. A null cell writes only
        /// its comma, so later fields keep their positions. Encoding.ASCII turns any non-ASCII
        /// character into '?'. The stream is left open here; Save closes it.
        /// </summary>
        public void SaveAsCSV(FileStream fs)
        {
            byte[] buffer;
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Visible)
                {
                    sb.Append(CsvField(col.HeaderText));
                    sb.Append(",");
                }
            }
            sb.Append("\r\n");
            buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
            fs.Write(buffer, 0, buffer.Length);
            foreach (DataGridViewRow row in Rows)
            {
                sb = new StringBuilder();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Visible)
                    {
                        if (cell.Value != null) sb.Append(CsvField(cell.FormattedValue.ToString()));
                        sb.Append(",");
                    }
                }
                sb.Append("\r\n");
                buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
                fs.Write(buffer, 0, buffer.Length);
            }
        }
        public void SaveAsText(FileStream fs)
        {
            if (Rows.Count < 1) return;//just header row is no use.
            byte[] buffer;
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Visible)
                {
                    // Character width is the pixel width divided by the cell font's point size,
                    // truncated: a 100-pixel column with an 8.25-point font gives 12 characters.
                    int maxLength = (int)(col.Width / DefaultCellStyle.Font.SizeInPoints);
                    // Header alignment follows the type of the first row's value in that column:
                    // exactly int, long, float or double aligns right, anything else, null
                    // included, aligns left.
                    object firstRowValue = Rows[0].Cells[col.Index].Value;
                    if (firstRowValue != null && (firstRowValue.GetType() == typeof(int)
                        || firstRowValue.GetType() == typeof(long)
                        || firstRowValue.GetType() == typeof(float)
                        || firstRowValue.GetType() == typeof(double)))
                    {
                        sb.Append(col.HeaderText.GetFixedWidthString(maxLength, Alignment.Right));
                    }
                    else
                    {
                        sb.Append(col.HeaderText.GetFixedWidthString(maxLength, Alignment.Left));
                    }
                    sb.Append(" ");
                }
            }
            sb.Append("\r\n");
            buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
            fs.Write(buffer, 0, buffer.Length);
            foreach (DataGridViewRow row in Rows)
            {
                sb = new StringBuilder();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Visible)
                    {
                        if (cell.Value != null)
                        {
                            int maxLength = (int)(Columns[cell.ColumnIndex].Width / DefaultCellStyle.Font.SizeInPoints);
                            // The same exact-type test is made per cell, so a decimal or short
                            // value is written left-aligned.
                            if (cell.Value.GetType() == typeof(int)
                            || cell.Value.GetType() == typeof(long)
                            || cell.Value.GetType() == typeof(float)
                            || cell.Value.GetType() == typeof(double))
                            {
                                sb.Append(cell.FormattedValue.ToString().GetFixedWidthString(maxLength, Alignment.Right));
                            }
                            else
                            {
                                sb.Append(cell.FormattedValue.ToString().GetFixedWidthString(maxLength, Alignment.Left));
                            }
                        }
                        else
                        {
                            // A null cell still passes an empty string through GetFixedWidthString
                            // at the column's width, so a slot for this column is still produced.
                            sb.Append(string.Empty.GetFixedWidthString((int)(Columns[cell.ColumnIndex].Width / DefaultCellStyle.Font.SizeInPoints), Alignment.Left));
                        }
                        sb.Append(" ");
                    }
                }
                sb.Append("\r\n");
                buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
                fs.Write(buffer, 0, buffer.Length);
            }
        }
        /// <summary>
        /// Builds one HTML table: a head with title and inline CSS, then one TR per row, each
        /// flushed to the stream as soon as it is built, then the closing tags.
        /// </summary>
        public void SaveAsHTML(FileStream fs)
        {
            byte[] buffer;
            StringBuilder sb = new StringBuilder();
            sb.Append("<HTML>");
            sb.Append("<HEAD>");
            // Reads WorksheetViewContainer.Title, so a container must be set before exporting to
            // HTML.
            sb.Append("<TITLE>PELVOVEX Financial Information System -- " + WorksheetViewContainer.Title + "</TITLE>");
            sb.Append("<STYLE type='text/css'>" + cssString + "</STYLE>");
            sb.Append("</HEAD>");
            sb.Append("<BODY>");
            sb.Append("<TABLE border='1' cellpadding='4' class='contentMainTable'>");
            sb.Append("<TR>");
            foreach (DataGridViewColumn col in Columns)
            {
                if (col.Visible)
                {
                    sb.Append("<TH>");
                    sb.Append(HtmlText(col.HeaderText));
                    sb.Append("</TH>");
                }
            }
            sb.Append("</TR>");
            sb.Append("\r\n");
            buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
            fs.Write(buffer, 0, buffer.Length);
            foreach (DataGridViewRow row in Rows)
            {
                if (row.IsNewRow) continue;
                sb = new StringBuilder();
                sb.Append("<TR>");
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Visible)
                    {
                        // A null cell gets an empty TD so later cells stay under their headers;
                        // numeric values are right-aligned by the same exact-type test as the text
                        // export.
                        if (cell.Value == null) { sb.Append("<TD></TD>"); continue; }
                        if (cell.Value.GetType() == typeof(int)
                            || cell.Value.GetType() == typeof(long)
                            || cell.Value.GetType() == typeof(float)
                            || cell.Value.GetType() == typeof(double))
                        {
                            sb.Append("<TD align='right'>");
                        }
                        else
                        {
                            sb.Append("<TD>");
                        }
                        if (cell.Value != null) sb.Append(HtmlText(cell.FormattedValue.ToString()));
                        sb.Append("</TD>");
                    }
                }
                sb.Append("</TR>");
                sb.Append("\r\n");
                buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
                fs.Write(buffer, 0, buffer.Length);
            }
            sb = new StringBuilder();
            sb.Append("</TABLE>");
            sb.Append("</BODY>");
            sb.Append("</HTML>");
            buffer = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
            fs.Write(buffer, 0, buffer.Length);
        }
        /// <summary>
        /// The extension test trims and lowercases the name, so "Report.CSV" gives CSV and ".htm"
        /// or ".html" gives HTML; any other name, with or without an extension, gets fixed-width
        /// text. FileMode.Create replaces an existing file.
        /// </summary>
        public void Save(string fileName)
        {
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Create);
                if (fileName.Trim().ToLower().EndsWith(".csv"))
                {
                    SaveAsCSV(fs);
                }
                else if (fileName.Trim().ToLower().EndsWith(".htm") || fileName.Trim().ToLower().EndsWith(".html"))
                {
                    SaveAsHTML(fs);
                }
                else
                {
                    SaveAsText(fs);
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                // The user is told, as the chart view does when its save fails.
                WELSAVOExceptions.LogToConsole(ex);
                MessageBox.Show("Couldn't save the view");
            }
        }
        public void Load(string fileName)
        {
            //do nothing
        }
        /// <summary>
        /// Adds one point to the cell font, e.g. 8.25 to 9.25, then refits row heights (headers
        /// excluded) and the widths of displayed columns. Headers keep their font because only
        /// DefaultCellStyle changes.
        /// </summary>
        public virtual void ZoomIn()
        {
            try
            {
                Font f = DefaultCellStyle.Font;
                DefaultCellStyle.Font = new Font(f.FontFamily.Name, f.Size + 1, f.Style);
                AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
                AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        public virtual void ZoomOut()
        {
            try
            {
                Font f = DefaultCellStyle.Font;
                // The Font constructor rejects a size of zero or less, so zooming out from 1 point
                // throws; the catch logs it and the font is left as it was.
                DefaultCellStyle.Font = new Font(f.FontFamily.Name, f.Size - 1, f.Style);
                AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
                AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        public void ResetZoom()
        {
            try
            {
                // Reset reads the font of DefaultViewStyle, not DefaultGridViewStyle which the
                // constructor applies, and copies its family, size and style.
                Font f = WELSAVOGlobals.uiConfigCache.DefaultViewStyle.Font;
                DefaultCellStyle.Font = new Font(f.FontFamily.Name, f.Size, f.Style);
                AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
                AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Overrides the control colour to mean the cell text colour and also makes it the
        /// selection background, so selected rows show inverted colours until SelectionColor is
        /// set.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return DefaultCellStyle.ForeColor;
            }
            set
            {
                try
                {
                    DefaultCellStyle.ForeColor = value;
                    DefaultCellStyle.SelectionBackColor = value;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        /// <summary>
        /// The cell background also becomes the selected text colour; a later SelectionColor set
        /// replaces that with ForeColor.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return DefaultCellStyle.BackColor;
            }
            set
            {
                try
                {
                    DefaultCellStyle.BackColor = value;
                    DefaultCellStyle.SelectionForeColor = value;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        /// <summary>
        /// Background of every other row, kept in AlternatingRowsDefaultCellStyle.
        /// </summary>
        public Color BackColor2
        {
            get
            {
                return AlternatingRowsDefaultCellStyle.BackColor;
            }
            set
            {
                try
                {
                    AlternatingRowsDefaultCellStyle.BackColor = value;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        /// <summary>
        /// Hides the base property only to forward to it; reading and writing give the same value
        /// as base.GridColor.
        /// </summary>
        public new Color GridColor
        {
            get
            {
                return base.GridColor;
            }
            set
            {
                base.GridColor = value;
            }
        }

        public override Font Font
        {
            get
            {
                // Font means the cell font. The header font is not changed by this property.
                // Mono's DataGridView constructor reads Font before DefaultCellStyle exists.
                return DefaultCellStyle == null ? base.Font : DefaultCellStyle.Font;
            }
            // Only the cell font changes and rows are not resized here; SaveParams resizes them
            // itself after setting a font.
            set
            {
                DefaultCellStyle.Font = value;
            }
        }

        public WELSAVOViewStyle WELSAVOViewStyle
        {
            get
            {
                // Each read builds a new WELSAVOGridViewStyle snapshot, so changing it does not
                // change the grid until it is assigned back. UpColor, DownColor and UnchColor are
                // not held by the grid and are always copied from the default grid style.
                WELSAVOViewStyle viewStyle = new WELSAVOGridViewStyle();
                try
                {
                    viewStyle.Font = Font;
                    viewStyle.BackColor = BackColor;
                    viewStyle.BackColor2 = BackColor2;
                    viewStyle.ForeColor = ForeColor;
                    viewStyle.GridColor = GridColor;
                    viewStyle.SelectionColor = SelectionColor;

                    viewStyle.UpColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                    viewStyle.DownColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                    viewStyle.UnchColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return viewStyle;
            }
            set
            {
                // A null style is ignored.
                if (value != null)
                {
                    this.Font = value.Font;
                    this.BackColor = value.BackColor;
                    this.BackColor2 = value.BackColor2;
                    this.ForeColor = value.ForeColor;
                    this.GridColor = value.GridColor;
                    this.SelectionColor = value.SelectionColor;
                }
            }
        }

        public WELSAVOGridViewStyle WELSAVOGridViewStyle
        {
            get
            {
                // The cast holds because the getter above always creates a WELSAVOGridViewStyle.
                return (WELSAVOGridViewStyle)WELSAVOViewStyle;
            }
            set
            {
                // Goes through the base-style setter, so only the font and the five colours are
                // applied.
                WELSAVOViewStyle = value;
            }
        }

        public WELSAVOWorksheetBasePanel WorksheetBasePanel
        {
            get
            {
                return this.worksheetBasePanel;
            }
            set
            {
                this.worksheetBasePanel = value;
            }
        }

        public WELSAVOWorksheetViewContainer WorksheetViewContainer
        {
            get
            {
                return this.worksheetViewContainer;
            }
            set
            {
                this.worksheetViewContainer = value;
            }
        }

        /// <summary>
        /// SelectionColor is the selected background; the setter also makes the selected text the
        /// current ForeColor. Example: after ForeColor black, BackColor white and SelectionColor
        /// blue, selected cells show black text on blue, where without the last step they would
        /// show white text on black.
        /// </summary>
        public Color SelectionColor
        {
            get { return DefaultCellStyle.SelectionBackColor; }
            set
            {
                DefaultCellStyle.SelectionForeColor = ForeColor;
                DefaultCellStyle.SelectionBackColor = value;
            }
        }
        #endregion
    }
}
