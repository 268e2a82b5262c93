/*
 * Shows a list of portfolios in an upper grid and the holdings of the selected portfolio in a
 * lower grid, each with add, edit and delete buttons beneath it. Neither grid stores values: each
 * cell is read on demand from the shared user data cache or from the selected
 * PortfolioPageSummary, then painted by hand with a colour picked from the sign of the value.
 * selectedPortfolioPageSummary is the shared state that ties the grids together. Selection changes
 * move this control's event subscriptions from the old portfolio to the new one, and cache or
 * portfolio events resize and repaint the grids. The create and rename dialogs share one Accept
 * handler, steered by renameAction and selectedIndex.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;
using FenneDor.Data.User.Portfolio;
using FenneDor.Globals;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Implements IFISWorksheetView by passing zoom, colour, font, style and saved settings through
    /// to the two grids it hosts, so a host can handle it as one worksheet view.
    /// </summary>
    public class WELSAVOPortfolioManager : UserControl, IFISWorksheetView
    {
        private WELSAVOWorksheetBasePanel worksheetBasePanel;
        /// <summary>
        /// Set by the constructor and also handed to the holdings grid; the WorksheetViewContainer
        /// setter leaves it unchanged.
        /// </summary>
        private WELSAVOWorksheetViewContainer worksheetViewContainer;

        /// <summary>
        /// Created as field initializers, so both grids already exist when the constructor runs
        /// InitializeComponent and can be docked into the split panels right after it.
        /// </summary>
        private WELSAVOPortfolioSummaryGridView portfolioSummaryGridVew = new WELSAVOPortfolioSummaryGridView();
        private WELSAVOPortfolioInstrumentsGridView portfolioInstrumentsGridView = new WELSAVOPortfolioInstrumentsGridView();
        /// <summary>
        /// The name-and-cash edit control of the dialog now open; the create and rename paths each
        /// build a fresh one, and the Accept handler reads its name and cash.
        /// </summary>
        private PortfolioNameAndCashEdit portfolioNameUserInput;

        /// <summary>
        /// The portfolio whose holdings fill the lower grid, and the only portfolio whose change
        /// events this control listens to; while it is null the lower grid shows only blank rows.
        /// </summary>
        private PortfolioPageSummary selectedPortfolioPageSummary = null;

        private SplitContainer baseSplitContainer;
        private Panel panel1;
        private Panel panel2;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button deletePortfolioButton;
        private Button addPortfolioButton;
        private Button editPortfolioButton;
        private Button deleteInstrumentButton;
        private Button addInstrumentButton;
        private Button editInstrumentButton;

        /// <summary>
        /// Tells the shared Accept handler which job the open dialog is for: false after the add
        /// button, true after the edit button.
        /// </summary>
        private bool renameAction = false;
        /// <summary>
        /// Cache index of the portfolio being renamed; the edit button sets it just before its
        /// dialog opens, and the Accept handler reads it.
        /// </summary>
        private int selectedIndex = -1;

        /// <summary>
        /// Order matters here: InitializeComponent must run first so the split container and button
        /// panels exist, then the grids are docked in and handlers attached, and the row count is
        /// set before row 0 can be selected.
        /// </summary>
        public WELSAVOPortfolioManager(WELSAVOWorksheetViewContainer vc)
        {
            worksheetViewContainer = vc;
            InitializeComponent();

            portfolioSummaryGridVew.Dock = DockStyle.Fill;
            portfolioInstrumentsGridView.Dock = DockStyle.Fill;
            portfolioInstrumentsGridView.WorksheetViewContainer = vc;

            baseSplitContainer.Panel1.Controls.Add(portfolioSummaryGridVew);
            baseSplitContainer.Panel2.Controls.Add(portfolioInstrumentsGridView);

            // The grid asks for each cell's value through CellValueNeeded and the manager reads it
            // from the cache; CellPainting then draws it with its own colours.
            portfolioSummaryGridVew.CellValueNeeded += new DataGridViewCellValueEventHandler(portfolioSummaryGridVew_CellValueNeeded);
            portfolioSummaryGridVew.CellPainting += new DataGridViewCellPaintingEventHandler(portfolioSummaryGridVew_CellPainting);

            portfolioInstrumentsGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(portfolioInstrumentsGridView_CellValueNeeded);
            portfolioInstrumentsGridView.CellPainting += new DataGridViewCellPaintingEventHandler(portfolioInstrumentsGridView_CellPainting);

            // Key presses on the manager itself, not only on the grid, are routed to the holdings
            // grid handler.
            this.KeyPress +=new KeyPressEventHandler(portfolioInstrumentsGridView_KeyPress);
            
            // Subscribes to the shared cache, which outlives this control; Dispose removes this
            // handler again.
            WELSAVOGlobals.userDataCache.PortfolioPageSummaryListChanged += new EventHandler(userDataCache_PortfolioPageSummaryChanged);

            portfolioSummaryGridVew.SelectionChanged += new EventHandler(portfolioSummaryGridVew_SelectionChanged);

            // One row more than there are portfolios: the last row is a blank spare row that the
            // value and colour lookups leave empty. With 3 portfolios RowCount is 4 and row 3 is
            // blank.
            portfolioSummaryGridVew.RowCount = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count + 1;
            if (WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count > 1)
            {
                selectedPortfolioPageSummary = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList[0];
                selectedPortfolioPageSummary.PortfolioInstrumentListChange += new EventHandler(selectedPortfolioPageSummary_PortfolioInstrumentListChanged);
                portfolioSummaryGridVew.Rows[0].Selected = true;
            }

            // With no portfolio chosen, the holdings grid and its button strip are disabled until
            // a selection enables them.
            if(selectedPortfolioPageSummary==null)
            {
                portfolioInstrumentsGridView.Enabled = false;
                panel2.Enabled = false;
            }
            // The grids' own new-row feature is off, so the only spare row is the one added by the
            // +1 in RowCount.
            portfolioSummaryGridVew.AllowUserToAddRows = false;
            portfolioInstrumentsGridView.AllowUserToAddRows = false;
            // WinForms lays out docked controls from the back of the z-order forward. Sending each
            // button panel to the back makes it claim its Bottom strip first, and the Fill grid
            // gets the space left above it.
            portfolioSummaryGridVew.BringToFront();
            panel1.SendToBack();
            portfolioInstrumentsGridView.BringToFront();
            panel2.SendToBack();
        }

        /// <summary>
        /// Draws every data cell of the summary grid in full and sets Handled so the grid skips its
        /// own painting: first the background, then the bottom and right grid lines, then the text.
        /// </summary>
        private void portfolioSummaryGridVew_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Header cells have row index -1 and fail this test, so the grid paints them
                // itself and Handled stays false for them.
                if (e.RowIndex >= 0 && e.RowIndex < portfolioSummaryGridVew.RowCount)
                {
                    // The text colour depends only on row and column; selection changes just the
                    // background, so up and down colours stay visible on a selected row.
                    Color clr = GetPortfolioSummaryGridViewPaintColor(e.RowIndex, e.ColumnIndex);
                    Brush backBrush;
                    Brush foreBrush;
                    if (portfolioSummaryGridVew.Rows[e.RowIndex].Selected)
                    {
                        backBrush = new SolidBrush(portfolioSummaryGridVew.SelectionColor);
                        foreBrush = new SolidBrush(clr);
                    }
                    else
                    {
                        backBrush = new SolidBrush(e.CellStyle.BackColor);
                        foreBrush = new SolidBrush(clr);
                    }

                    Brush gridBrush = new SolidBrush(portfolioSummaryGridVew.GridColor);
                    Pen gridPen = new Pen(gridBrush);

                    // Lines are drawn one pixel inside the bottom and right edges, so each cell
                    // draws only its own bottom and right border and its neighbours supply the
                    // others.
                    e.Graphics.FillRectangle(backBrush, e.CellBounds);
                    e.Graphics.DrawLine(gridPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                    e.Graphics.DrawLine(gridPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                    if (e.Value != null)
                    {
                        // Any value is turned into text by concatenation; float and double values
                        // are then redrawn with three decimals, so a double 12.5 shows as 12.500
                        // even though CellValueNeeded rounded it to two places.
                        string strVal = e.Value + "";
                        if (e.Value.GetType() == typeof(float))
                        {
                            float val = (float)e.Value;
                            strVal = val.ToString("F3");
                        }
                        else if (e.Value.GetType() == typeof(double))
                        {
                            double val = (double)e.Value;
                            strVal = val.ToString("F3");
                        }

                        e.Graphics.DrawString(strVal, e.CellStyle.Font, foreBrush, e.CellBounds.X + 2, e.CellBounds.Y + 2, StringFormat.GenericDefault);
                    }
                    e.Handled = true;

                    // The brushes and pen wrap GDI+ handles, so each paint call disposes the ones
                    // it created.
                    backBrush.Dispose();
                    foreBrush.Dispose();
                    gridBrush.Dispose();
                    gridPen.Dispose();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picks the text colour for a summary cell. Columns 8 and 9 are chosen by position, not by
        /// name: they take the down, up or unchanged colour from the sign of Change and
        /// PercentChange after rounding to two decimals. Every other column, and the blank extra
        /// row, gets the grid's default fore colour.
        /// </summary>
        private Color GetPortfolioSummaryGridViewPaintColor(int rowIndex, int colIndex)
        {
            // White stays only if reading the grid's default fore colour throws; otherwise that
            // default is the fallback for every cell without a rule.
            Color clrRes = Color.White;
            
            try
            {
                clrRes = portfolioSummaryGridVew.DefaultCellStyle.ForeColor;

                if (rowIndex >= WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count)
                {
                    return clrRes;
                }

                PortfolioPageSummary portInstrumentSummary = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList[rowIndex];

                double percentComparison = 0;

                switch (colIndex)
                {
                    case 8:
                        // The value is rounded before the sign test, so the colour agrees with the
                        // shown text: a Change of -0.004 rounds to zero and is painted in the
                        // unchanged colour, not the down colour.
                        percentComparison = Math.Round(portInstrumentSummary.Change, 2);
                        if (percentComparison < 0)
                        {
                            return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                        }
                        else if (percentComparison > 0)
                        {
                            return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                        }
                        else
                        {
                            return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                        }
                    case 9:
                        percentComparison = Math.Round(portInstrumentSummary.PercentChange, 2);
                        if (percentComparison < 0)
                        {
                            return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                        }
                        else if (percentComparison > 0)
                        {
                            return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                        }
                        else
                        {
                            return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                        }
                }
            }
            catch
            {
            }
            return clrRes;
        }

        /// <summary>
        /// Paints the holdings grid exactly as the summary grid is painted; only the source of the
        /// text colour differs.
        /// </summary>
        private void portfolioInstrumentsGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.RowIndex < portfolioInstrumentsGridView.RowCount)
                {
                    Color clr = GetPortfolioInstrumentsGridViewPaintColor(e.RowIndex, e.ColumnIndex);
                    Brush backBrush;
                    Brush foreBrush;
                    if (portfolioInstrumentsGridView.Rows[e.RowIndex].Selected)
                    {
                        backBrush = new SolidBrush(portfolioInstrumentsGridView.SelectionColor);
                        foreBrush = new SolidBrush(clr);
                    }
                    else
                    {
                        backBrush = new SolidBrush(e.CellStyle.BackColor);
                        foreBrush = new SolidBrush(clr);
                    }

                    Brush gridBrush = new SolidBrush(portfolioInstrumentsGridView.GridColor);
                    Pen gridPen = new Pen(gridBrush);

                    e.Graphics.FillRectangle(backBrush, e.CellBounds);
                    e.Graphics.DrawLine(gridPen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
                    e.Graphics.DrawLine(gridPen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);
                    if (e.Value != null)
                    {
                        string strVal = e.Value + "";
                        if (e.Value.GetType() == typeof(float))
                        {
                            float val = (float)e.Value;
                            strVal = val.ToString("F3");
                        }
                        else if (e.Value.GetType() == typeof(double))
                        {
                            double val = (double)e.Value;
                            strVal = val.ToString("F3");
                        }

                        e.Graphics.DrawString(strVal, e.CellStyle.Font, foreBrush, e.CellBounds.X + 2, e.CellBounds.Y + 2, StringFormat.GenericDefault);
                    }
                    e.Handled = true;

                    backBrush.Dispose();
                    foreBrush.Dispose();
                    gridBrush.Dispose();
                    gridPen.Dispose();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Picks the text colour for a holdings cell by column name, unlike the summary grid, which
        /// goes by column position. The spare row, a null selection, an instrument marked IsEmpty
        /// and any column not named in the switch all keep the default fore colour.
        /// </summary>
        private Color GetPortfolioInstrumentsGridViewPaintColor(int rowIndex, int colIndex)
        {
            Color clrRes = Color.White;
            
            try
            {
                clrRes = portfolioInstrumentsGridView.DefaultCellStyle.ForeColor;

                if (selectedPortfolioPageSummary == null || rowIndex >= selectedPortfolioPageSummary.PortfolioInstrumentList.Count)
                {
                    return clrRes;
                }

                PortfolioInstrument portInstrument = selectedPortfolioPageSummary.PortfolioInstrumentList[rowIndex];

                if (portInstrument.IsEmpty)
                {
                    return clrRes;
                }

                double percentComparison = 0;
                string columnName = portfolioInstrumentsGridView.Columns[colIndex].Name;
                if (columnName != null)
                {
                    switch (columnName)
                    {
                        case "last":
                            // Only the sign of the comparison result picks the colour; its size is
                            // not used.
                            int pc = WELSAVODataUtils.GetPriceComparisonWithPrevClose(portInstrument.Instrument, 1);
                            if (pc < 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                            }
                            else if (pc > 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                            }
                            else
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                            }
                        case "avchange":
                            // Each rule rounds before testing the sign, so tiny values count as
                            // unchanged: an AverageChange of -0.0004 rounds to zero at three
                            // places and gets the unchanged colour.
                            percentComparison = Math.Round(portInstrument.AverageChange, 3);
                            if (percentComparison < 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                            }
                            else if (percentComparison > 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                            }
                            else
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                            }
                        case "avpctchange":
                            percentComparison = Math.Round(portInstrument.AveragePercentChange, 2);
                            if (percentComparison < 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                            }
                            else if (percentComparison > 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                            }
                            else
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                            }
                        case "change":
                            percentComparison = Math.Round(portInstrument.AmountChange, 2);
                            if (percentComparison < 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                            }
                            else if (percentComparison > 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                            }
                            else
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                            }
                        case "clevel":
                            percentComparison = Math.Round(portInstrument.CLevel, 3);
                            if (percentComparison < 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                            }
                            else if (percentComparison > 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                            }
                            else
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                            }
                        case "netprofit":
                            percentComparison = Math.Round(portInstrument.NetProfit, 3);
                            if (percentComparison < 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                            }
                            else if (percentComparison > 0)
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                            }
                            else
                            {
                                return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                            }
                    }

                }
            }
            catch
            {
            }
            return clrRes;
        }

        /// <summary>
        /// Each typed character is passed to the holdings grid's ActivateMode as a one-character
        /// string; an exception is logged and the key press is otherwise dropped.
        /// </summary>
        void portfolioInstrumentsGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                string s = "" + e.KeyChar;
                portfolioInstrumentsGridView.ActivateMode(s);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            
        }

        /// <summary>
        /// Raised by the shared user data cache whenever portfolios are added, deleted or renamed.
        /// The spare row is kept by adding one to the count. Dispose removes this handler.
        /// </summary>
        void userDataCache_PortfolioPageSummaryChanged(object sender, EventArgs e)
        {
            portfolioSummaryGridVew.RowCount = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count+1;
            portfolioSummaryGridVew.Refresh();
            // The selected row may now stand for another portfolio (one just created in the spare
            // row, or the next one after a delete) without the grid raising SelectionChanged.
            portfolioSummaryGridVew_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Supplies each holdings cell from the selected portfolio's instrument list by row. The
        /// spare row, a null selection and an instrument marked IsEmpty give null, so those rows
        /// draw blank. Numbers are rounded per column, most to two places and prices and averages
        /// to three. On an exception the error is logged and the cell gets null.
        /// </summary>
        void portfolioInstrumentsGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            object val = null;
            try
            {
                if (selectedPortfolioPageSummary==null || e.RowIndex >= selectedPortfolioPageSummary.PortfolioInstrumentList.Count)
                {
                    e.Value = null;
                    return;
                }

                PortfolioInstrument portInstrumentSummary = selectedPortfolioPageSummary.PortfolioInstrumentList[e.RowIndex];

                if (portInstrumentSummary.IsEmpty)
                {
                    e.Value = null;
                    return;
                }

                // Matching is by the column's Name, so a column whose name is not in this switch
                // stays blank.
                switch (portfolioInstrumentsGridView.Columns[e.ColumnIndex].Name)
                {
                    case "symbol":
                        val = portInstrumentSummary.Symbol;
                        break;
                    case "code":
                        val = portInstrumentSummary.Code;
                        break;
                    case "lots":
                        val = Math.Round(portInstrumentSummary.Lots, 2);
                        break;
                    case "avprice":
                        val = Math.Round(portInstrumentSummary.AveragePrice, 3);
                        break;
                    case "last":
                        val = Math.Round(portInstrumentSummary.Last, 3);
                        break;
                    case "avchange":
                        val = Math.Round(portInstrumentSummary.AverageChange, 3);
                        break;
                    case "avpctchange":
                        val = Math.Round(portInstrumentSummary.AveragePercentChange, 2);
                        break;
                    case "netcost":
                        val = Math.Round(portInstrumentSummary.NetCost, 2);
                        break;
                    case "curval":
                        val = Math.Round(portInstrumentSummary.CurrentValue, 2);
                        break;
                    case "change":
                        val = Math.Round(portInstrumentSummary.AmountChange, 2);
                        break;
                    case "clevel":
                        val = Math.Round(portInstrumentSummary.CLevel, 3);
                        break;
                    case "realizedprofitloss":
                        val = Math.Round(portInstrumentSummary.RealizedProfitLoss, 2);
                        break;
                    case "bought":
                        val = Math.Round(portInstrumentSummary.Bought, 2);
                        break;
                    case "avbuy":
                        val = Math.Round(portInstrumentSummary.AverageBuy, 3);
                        break;
                    case "avsell":
                        val = Math.Round(portInstrumentSummary.AverageSell, 3);
                        break;
                    case "sold":
                        val = Math.Round(portInstrumentSummary.Sold, 2);
                        break;
                    case "netbuy":
                        val = Math.Round(portInstrumentSummary.NetBuy, 2);
                        break;
                    case "combuy":
                        val = Math.Round(portInstrumentSummary.CommissionBuy, 2);
                        break;
                    case "netsell":
                        val = Math.Round(portInstrumentSummary.NetSell, 2);
                        break;
                    case "comsell":
                        val = Math.Round(portInstrumentSummary.CommissionSell, 3);
                        break;
                    case "grosscost":
                        val = Math.Round(portInstrumentSummary.GrossCost, 2);
                        break;
                    case "netprofit":
                        val = Math.Round(portInstrumentSummary.NetProfit, 2);
                        break;
                    case "marjbuy":
                        val = Math.Round(portInstrumentSummary.MarginBuy, 2);
                        break;
                    case "marjsell":
                        val = Math.Round(portInstrumentSummary.MarginSell, 2);
                        break;
                    case "totalmarj":
                        val = Math.Round(portInstrumentSummary.TotalMargin, 2);
                        break;
                    case "avmarj":
                        val = Math.Round(portInstrumentSummary.AverageMargin, 3);
                        break;
                    case "nowmarj":
                        val = Math.Round(portInstrumentSummary.NowMargin, 3);
                        break;
                    case "marjpctchange":
                        val = Math.Round(portInstrumentSummary.MarginPercentChange, 2);
                        break;
                }
            }
            catch(Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            e.Value = val;
        }

        /// <summary>
        /// Supplies summary cells from the cache's portfolio list by column name. The name and line
        /// count pass through unchanged, and money values are rounded to two places. The spare row
        /// and any unmatched column give null, and an exception is logged and leaves the cell null.
        /// </summary>
        void portfolioSummaryGridVew_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            object val = null;
            try
            {
                if (e.RowIndex >= WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count)
                {
                    e.Value = null;
                    return;
                }

                PortfolioPageSummary portInstrumentSummary = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList[e.RowIndex];
                switch (portfolioSummaryGridVew.Columns[e.ColumnIndex].Name)
                {
                    case "name":
                        val = portInstrumentSummary.Name;
                        break;
                    case "instrumentcount":
                        val = portInstrumentSummary.NumberOfLines;
                        break;
                    case "initialcash":
                        val = Math.Round(portInstrumentSummary.InitialCash, 2);
                        break;
                    case "cash":
                        val = Math.Round(portInstrumentSummary.Cash, 2);
                        break;
                    case "realizedprofitloss":
                        val = Math.Round(portInstrumentSummary.RealizedProfitLoss, 2);
                        break;
                    case "value":
                        val = Math.Round(portInstrumentSummary.Value, 2);
                        break;
                    case "total":
                        val = Math.Round(portInstrumentSummary.Total, 2);
                        break;
                    case "ntcost":
                        val = Math.Round(portInstrumentSummary.NetCost, 2);
                        break;
                    case "change":
                        val = Math.Round(portInstrumentSummary.Change, 2);
                        break;
                    case "pctchange":
                        val = Math.Round(portInstrumentSummary.PercentChange, 2);
                        break;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            e.Value = val;
        }

        /// <summary>
        /// Switches which portfolio drives the holdings grid, acting only when exactly one row is
        /// selected. It detaches from the old portfolio first, so a portfolio no longer shown stops
        /// refreshing the grid, then attaches to the new one.
        /// </summary>
        void portfolioSummaryGridVew_SelectionChanged(object sender, EventArgs e)
        {
            if (portfolioSummaryGridVew.SelectedRows.Count == 1 && portfolioSummaryGridVew.SelectedRows[0].IsNewRow==false)
            {
                if (selectedPortfolioPageSummary != null)
                {
                    // Removing with a newly built delegate works because delegates to the same
                    // method on the same instance compare equal.
                    selectedPortfolioPageSummary.PortfolioInstrumentListChange -= new EventHandler(selectedPortfolioPageSummary_PortfolioInstrumentListChanged);
                    selectedPortfolioPageSummary.InstrumentValueChange -= new EventHandler(selectedPortfolioPageSummary_InstrumentValueChange);
                }

                int newSummaryIndex = portfolioSummaryGridVew.SelectedRows[0].Index;

                // The spare row's index equals the list count, so selecting it takes the else
                // branch and clears the selection. With 3 portfolios, row 3 fails 3 > 3.
                if (WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count > newSummaryIndex)
                {
                    selectedPortfolioPageSummary = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList[newSummaryIndex];
                    // The row count is set before the refresh, so the first repaint already asks
                    // for the new portfolio's rows plus its spare row.
                    portfolioInstrumentsGridView.RowCount = selectedPortfolioPageSummary.PortfolioInstrumentList.Count + 1;
                    selectedPortfolioPageSummary.PortfolioInstrumentListChange += new EventHandler(selectedPortfolioPageSummary_PortfolioInstrumentListChanged);
                    selectedPortfolioPageSummary.InstrumentValueChange += new EventHandler(selectedPortfolioPageSummary_InstrumentValueChange);
                    portfolioInstrumentsGridView.Enabled = true;
                    portfolioInstrumentsGridView.Refresh();
                    panel2.Enabled = true;
                }
                else
                {
                    selectedPortfolioPageSummary = null;
                    portfolioInstrumentsGridView.Enabled = true;
                    panel2.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Instrument values can change while the list stays the same size, so a repaint is enough
        /// and the row count is left alone.
        /// </summary>
        void selectedPortfolioPageSummary_InstrumentValueChange(object sender, EventArgs e)
        {
            RefreshInstrumentGridView();
        }

        /// <summary>
        /// Repaints both grids; the summary grid is included because its totals come from the same
        /// instruments. Called off the UI thread, it queues itself onto the UI thread with
        /// BeginInvoke and returns at once, and the queued call takes the repaint branch. Errors
        /// are logged.
        /// </summary>
        private void RefreshInstrumentGridView()
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(RefreshInstrumentGridView));
                }
                else
                {
                    portfolioInstrumentsGridView.Refresh();
                    portfolioSummaryGridVew.Refresh();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void selectedPortfolioPageSummary_PortfolioInstrumentListChanged(object sender, EventArgs e)
        {
            // Adds the spare row to the new instrument count: a portfolio with 4 instruments gets
            // 5 rows.
            portfolioInstrumentsGridView.RowCount = selectedPortfolioPageSummary.PortfolioInstrumentList.Count + 1;
            portfolioInstrumentsGridView.Refresh();
            // The page's counter count and totals change with its holdings.
            portfolioSummaryGridVew.Refresh();
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// A fixed identifier for this kind of view, the same for every instance.
        /// </summary>
        public string Uri
        {
            get { return "fisview:///portfolio/manager"; }
        }

        /// <summary>
        /// Merges both grids' saved settings into one dictionary and tells them apart by prefix: a
        /// summary grid key k is stored as PS_k, and a holdings grid key as PI_k. If reading either
        /// grid throws, the error is logged and the entries gathered so far are returned.
        /// </summary>
        public Dictionary<string, string> SaveParams
        {
            get
            {
                Dictionary<string, string> ret = new Dictionary<string, string>();
                try
                {
                    Dictionary<string, string> summaryParams = portfolioSummaryGridVew.SaveParams;
                    Dictionary<string, string> holdingsParams = portfolioInstrumentsGridView.SaveParams;

                    foreach (String s in summaryParams.Keys)
                    {
                        ret["PS_" + s] = summaryParams[s];
                    }
                    foreach (String s in holdingsParams.Keys)
                    {
                        ret["PI_" + s] = holdingsParams[s];
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return ret;
            }
            // Splits a saved dictionary back by prefix and gives each grid only its own entries
            // with the prefix removed, so a stored PI_k reaches the holdings grid as k. Keys with
            // neither prefix are ignored.
            set
            {
                try
                {
                    Dictionary<string, string> loadParams = value;
                    Dictionary<string, string> summaryParams = new Dictionary<string, string>();
                    Dictionary<string, string> holdingsParams = new Dictionary<string, string>();

                    foreach (String s in loadParams.Keys)
                    {
                        if (s.StartsWith("PS_"))
                        {
                            summaryParams[s.Replace("PS_", "")] = loadParams[s];
                        }
                        if (s.StartsWith("PI_"))
                        {
                            holdingsParams[s.Replace("PI_", "")] = loadParams[s];
                        }
                    }

                    portfolioSummaryGridVew.SaveParams = summaryParams;
                    portfolioInstrumentsGridView.SaveParams = holdingsParams;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }

            }
        }

        /// <summary>
        /// Only the holdings grid writes to the file here; errors are logged rather than thrown.
        /// </summary>
        public void Save(string fileName)
        {
            try
            {
                portfolioInstrumentsGridView.Save(fileName);
            }
            catch(Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        public void Load(string fileName)
        {
        }

        /// <summary>
        /// Each grid zooms and then fits its columns and rows to the new size. The summary grid
        /// goes first, so if it throws, the holdings grid is left at its old zoom.
        /// </summary>
        public void ZoomIn()
        {
            try
            {
                portfolioSummaryGridVew.ZoomIn();
                portfolioSummaryGridVew.AutoResizeColumns();
                portfolioSummaryGridVew.AutoResizeRows();

                portfolioInstrumentsGridView.ZoomIn();
                portfolioInstrumentsGridView.AutoResizeColumns();
                portfolioInstrumentsGridView.AutoResizeRows();
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Same order and error handling as ZoomIn.
        /// </summary>
        public void ZoomOut()
        {
            try
            {
                portfolioSummaryGridVew.ZoomOut();
                portfolioSummaryGridVew.AutoResizeColumns();
                portfolioSummaryGridVew.AutoResizeRows();

                portfolioInstrumentsGridView.ZoomOut();
                portfolioInstrumentsGridView.AutoResizeColumns();
                portfolioInstrumentsGridView.AutoResizeRows();
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Same order and error handling as ZoomIn.
        /// </summary>
        public void ResetZoom()
        {
            try
            {
                portfolioSummaryGridVew.ResetZoom();
                portfolioSummaryGridVew.AutoResizeColumns();
                portfolioSummaryGridVew.AutoResizeRows();

                portfolioInstrumentsGridView.ResetZoom();
                portfolioInstrumentsGridView.AutoResizeColumns();
                portfolioInstrumentsGridView.AutoResizeRows();
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// The getter reports only the summary grid's value; the setter gives both grids the same
        /// value.
        /// </summary>
        public Color GridColor
        {
            get
            {
                return (portfolioSummaryGridVew as IFISWorksheetView).GridColor;
            }
            set
            {
                try
                {
                    (portfolioSummaryGridVew as IFISWorksheetView).GridColor = value;
                    (portfolioInstrumentsGridView as IFISWorksheetView).GridColor = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        /// <summary>
        /// Unlike the colour properties, the getter reads the holdings grid; the setter still
        /// styles both grids.
        /// </summary>
        public FenneDor.Data.Ui.WELSAVOViewStyle WELSAVOViewStyle
        {
            get
            {
                return portfolioInstrumentsGridView.WELSAVOViewStyle;
            }
            set
            {
                try
                {
                    portfolioSummaryGridVew.WELSAVOViewStyle = value;
                    portfolioInstrumentsGridView.WELSAVOViewStyle = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }

            }
        }

        /// <summary>
        /// Fills a new, empty instrument through a modal dialog. ShowDialog blocks until the dialog
        /// closes, so the IsEmpty test after it sees what the user entered, and an instrument that
        /// is still empty is dropped. Nothing happens while no portfolio is selected.
        /// </summary>
        private void addInstrumentButton_Click(object sender, EventArgs e)
        {
            if (selectedPortfolioPageSummary != null)
            {
                PortfolioInstrument instr = new PortfolioInstrument();
                WELSAVOPortfolioEdit pInstrEdit = new WELSAVOPortfolioEdit(instr);

                WELSAVODialog fd = new WELSAVODialog(pInstrEdit, "Add Transactions");
                // When the dialog is disposed, the holdings grid is repainted and given focus.
                fd.Disposed += new EventHandler(fd_Disposed);
                fd.ShowDialog();

                if (!instr.IsEmpty)
                {
                    selectedPortfolioPageSummary.AddNewPortfolioInstrument(instr);
                }
            }
        }

        /// <summary>
        /// Clearing renameAction makes the shared Accept handler create a portfolio instead of
        /// renaming one.
        /// </summary>
        private void addPortfolioButton_Click(object sender, EventArgs e)
        {
            portfolioNameUserInput = new PortfolioNameAndCashEdit();
            portfolioNameUserInput.Accept += new EventHandler(portfolioNameUserInput_Accept);
            renameAction = false;
            WELSAVODialog fd = new WELSAVODialog(portfolioNameUserInput, "Create Portfolio");
            fd.ShowDialog();
        }

        /// <summary>
        /// Runs when the user accepts the name dialog, for both create and rename. On a name clash
        /// it shows a message and leaves the control in place so another name can be tried. On
        /// success it sets the initial cash, disposes the control's Parent and repaints the summary
        /// grid.
        /// </summary>
        void portfolioNameUserInput_Accept(object sender, EventArgs e)
        {
            if (portfolioNameUserInput != null && portfolioNameUserInput.IsDisposed == false)
            {
                if (renameAction)
                {
                    if (!WELSAVOGlobals.userDataCache.RenamePortfolioPageSummary(selectedIndex, portfolioNameUserInput.PortfolioName))
                    {
                        MessageBox.Show("Portfolio with the given name already exists. Please choose a different name.");
                    }
                    else
                    {
                        // The index was taken when the dialog opened, so it is checked again
                        // against the current list before the cash is written.
                        if (selectedIndex < WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count)
                        {
                            WELSAVOGlobals.userDataCache.PortfolioPageSummaryList[selectedIndex].InitialCash = portfolioNameUserInput.InitialCash;
                        }

                        portfolioNameUserInput.Parent.Dispose();
                        portfolioSummaryGridVew.Refresh();
                    }
                }
                else
                {
                    // A null result is treated as a name that is already in use.
                    PortfolioPageSummary portPageSummary = WELSAVOGlobals.userDataCache.CreateNewPortfolioPageSummary(portfolioNameUserInput.PortfolioName);
                    if (portPageSummary == null)
                    {
                        MessageBox.Show("Portfolio with the given name already exists. Please choose a different name.");
                    }
                    else
                    {
                        portPageSummary.InitialCash = portfolioNameUserInput.InitialCash;
                        portfolioNameUserInput.Parent.Dispose();
                        portfolioSummaryGridVew.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Hands the selected row's index to the cache, which removes the portfolio. This handler
        /// does not resize the grid itself; that is left to the cache's list-changed handler.
        /// </summary>
        private void deletePortfolioButton_Click(object sender, EventArgs e)
        {
            if (portfolioSummaryGridVew.SelectedRows != null && portfolioSummaryGridVew.SelectedRows.Count == 1)
            {
                int indexToDelete = portfolioSummaryGridVew.SelectedRows[0].Index;

                if (indexToDelete <= (portfolioSummaryGridVew.RowCount-1))
                {
                    WELSAVOGlobals.userDataCache.DeletePortfolioPageSummary(indexToDelete);
                }
            }
        }

        /// <summary>
        /// Opens the rename dialog prefilled with the portfolio's name and initial cash. Both
        /// bounds exclude the spare row: with 3 portfolios RowCount is 4, so index 3 fails the
        /// first test. selectedIndex and renameAction are set before ShowDialog because the Accept
        /// handler reads them while the dialog is open.
        /// </summary>
        private void editPortfolioButton_Click(object sender, EventArgs e)
        {
            if (portfolioSummaryGridVew.SelectedRows != null && portfolioSummaryGridVew.SelectedRows.Count == 1)
            {
                int indexToEdit = portfolioSummaryGridVew.SelectedRows[0].Index;

                if (indexToEdit < portfolioSummaryGridVew.RowCount - 1 && indexToEdit < WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count)
                {
                    portfolioNameUserInput = new PortfolioNameAndCashEdit();
                    portfolioNameUserInput.Accept += new EventHandler(portfolioNameUserInput_Accept);

                    PortfolioPageSummary pageSummary = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList[indexToEdit];
                    portfolioNameUserInput.PortfolioName = pageSummary.Name;
                    portfolioNameUserInput.InitialCash = pageSummary.InitialCash;

                    selectedIndex = indexToEdit;
                    renameAction = true;
                    WELSAVODialog fd = new WELSAVODialog(portfolioNameUserInput, "Rename Portfolio");
                    fd.ShowDialog();
                }
            }
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Edits the selected instrument object in place through the dialog. No add or delete
        /// follows, so the change shows through the repaint done when the dialog is disposed.
        /// </summary>
        private void editInstrumentButton_Click(object sender, EventArgs e)
        {
            if (selectedPortfolioPageSummary != null && portfolioInstrumentsGridView.SelectedRows.Count == 1 && portfolioInstrumentsGridView.SelectedRows[0].IsNewRow==false)
            {
                int index = portfolioInstrumentsGridView.SelectedRows[0].Index;

                if (index >= 0 && index < selectedPortfolioPageSummary.PortfolioInstrumentList.Count)
                {
                    PortfolioInstrument instr = selectedPortfolioPageSummary.PortfolioInstrumentList[index];

                    WELSAVOPortfolioEdit pInstrEdit = new WELSAVOPortfolioEdit(instr);

                    WELSAVODialog fd = new WELSAVODialog(pInstrEdit, "Edit Transactions");
                    fd.Disposed += new EventHandler(fd_Disposed);
                    fd.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Shared by the add and edit instrument dialogs.
        /// </summary>
        void fd_Disposed(object sender, EventArgs e)
        {
            portfolioInstrumentsGridView.Refresh();
            portfolioInstrumentsGridView.Select();
            portfolioInstrumentsGridView.Focus();
        }

        /// <summary>
        /// Deletes from the selected portfolio by row index. The spare row is last, so the bound
        /// excludes it: with 2 instruments RowCount is 3 and index 2 is ignored.
        /// </summary>
        private void deleteInstrumentButton_Click(object sender, EventArgs e)
        {
            if (selectedPortfolioPageSummary != null && portfolioInstrumentsGridView.SelectedRows != null && portfolioInstrumentsGridView.SelectedRows.Count == 1)
            {
                int indexToDelete = portfolioInstrumentsGridView.SelectedRows[0].Index;

                if (indexToDelete < (portfolioInstrumentsGridView.RowCount - 1))
                {
                    selectedPortfolioPageSummary.DeletePortfolioInstrument(indexToDelete);
                }
            }
        }

        #region IFISWorksheetView Members


        public WELSAVOWorksheetBasePanel WorksheetBasePanel
        {
            get
            {
                return worksheetBasePanel;
            }
            set
            {
            }
        }

        public WELSAVOWorksheetViewContainer WorksheetViewContainer
        {
            get
            {
                return worksheetViewContainer;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same read-one, write-both pattern as GridColor.
        /// </summary>
        public Color SelectionColor
        {
            get
            {
                return (portfolioSummaryGridVew as IFISWorksheetView).SelectionColor;
            }
            set
            {
                try
                {
                    (portfolioSummaryGridVew as IFISWorksheetView).SelectionColor = value;
                    (portfolioInstrumentsGridView as IFISWorksheetView).SelectionColor = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        /// <summary>
        /// Same read-one, write-both pattern as GridColor.
        /// </summary>
        public Color BackColor2
        {
            get
            {
                return (portfolioSummaryGridVew as IFISWorksheetView).BackColor2;
            }
            set
            {
                try
                {
                    (portfolioSummaryGridVew as IFISWorksheetView).BackColor2 = value;
                    (portfolioInstrumentsGridView as IFISWorksheetView).BackColor2 = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        /// <summary>
        /// Declared without override, so it hides Control.ForeColor: the control's own fore colour
        /// is untouched, and only callers using this class or IFISWorksheetView reach the grids.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return (portfolioSummaryGridVew as IFISWorksheetView).ForeColor;
            }
            set
            {
                try
                {
                    (portfolioSummaryGridVew as IFISWorksheetView).ForeColor = value;
                    (portfolioInstrumentsGridView as IFISWorksheetView).ForeColor = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        /// <summary>
        /// Explicit implementation: a caller holding the manager as a Control gets the
        /// UserControl's BackColor, and only a reference typed as IFISWorksheetView reaches the
        /// grid colours.
        /// </summary>
        Color IFISWorksheetView.BackColor
        {
            get
            {
                return (portfolioSummaryGridVew as IFISWorksheetView).BackColor;
            }
            set
            {
                try
                {
                    (portfolioSummaryGridVew as IFISWorksheetView).BackColor = value;
                    (portfolioInstrumentsGridView as IFISWorksheetView).BackColor = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        /// <summary>
        /// Explicit for the same reason as BackColor: Control.Font on the manager is a separate
        /// property.
        /// </summary>
        Font IFISWorksheetView.Font
        {
            get
            {
                return (portfolioSummaryGridVew as IFISWorksheetView).Font;
            }
            set
            {
                try
                {
                    (portfolioSummaryGridVew as IFISWorksheetView).Font = value;
                    (portfolioInstrumentsGridView as IFISWorksheetView).Font = value;
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }
            }
        }

        #endregion
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A closed manager stops following the portfolio list and the selected portfolio.
                WELSAVOGlobals.userDataCache.PortfolioPageSummaryListChanged -= new EventHandler(userDataCache_PortfolioPageSummaryChanged);
                if (selectedPortfolioPageSummary != null)
                {
                    selectedPortfolioPageSummary.PortfolioInstrumentListChange -= new EventHandler(selectedPortfolioPageSummary_PortfolioInstrumentListChanged);
                    selectedPortfolioPageSummary.InstrumentValueChange -= new EventHandler(selectedPortfolioPageSummary_InstrumentValueChange);
                }
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: a horizontal split whose top half holds the portfolio button
        /// strip and whose bottom half holds the holdings button strip, each docked to the bottom
        /// of its half. The grids are added later by the constructor. Layout is suspended while
        /// controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.baseSplitContainer = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.deletePortfolioButton = new System.Windows.Forms.Button();
            this.addPortfolioButton = new System.Windows.Forms.Button();
            this.editPortfolioButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.deleteInstrumentButton = new System.Windows.Forms.Button();
            this.addInstrumentButton = new System.Windows.Forms.Button();
            this.editInstrumentButton = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.baseSplitContainer.Panel1.SuspendLayout();
            this.baseSplitContainer.Panel2.SuspendLayout();
            this.baseSplitContainer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // baseSplitContainer
            // 
            this.baseSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.baseSplitContainer.Name = "baseSplitContainer";
            this.baseSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // baseSplitContainer.Panel1
            // 
            this.baseSplitContainer.Panel1.Controls.Add(this.panel1);
            this.baseSplitContainer.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            // 
            // baseSplitContainer.Panel2
            // 
            this.baseSplitContainer.Panel2.Controls.Add(this.panel2);
            this.baseSplitContainer.Size = new System.Drawing.Size(490, 441);
            this.baseSplitContainer.SplitterDistance = 163;
            this.baseSplitContainer.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.deletePortfolioButton);
            this.panel1.Controls.Add(this.addPortfolioButton);
            this.panel1.Controls.Add(this.editPortfolioButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 132);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(490, 31);
            this.panel1.TabIndex = 0;
            // 
            // deletePortfolioButton
            // 
            this.deletePortfolioButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            this.deletePortfolioButton.Location = new System.Drawing.Point(38, 5);
            this.deletePortfolioButton.Name = "deletePortfolioButton";
            this.deletePortfolioButton.Size = new System.Drawing.Size(29, 23);
            this.deletePortfolioButton.TabIndex = 5;
            this.deletePortfolioButton.UseVisualStyleBackColor = true;
            this.deletePortfolioButton.Click += new System.EventHandler(this.deletePortfolioButton_Click);
            // 
            // addPortfolioButton
            // 
            this.addPortfolioButton.Image = global::FenneDor.Properties.Resources.edit_add;
            this.addPortfolioButton.Location = new System.Drawing.Point(3, 5);
            this.addPortfolioButton.Name = "addPortfolioButton";
            this.addPortfolioButton.Size = new System.Drawing.Size(29, 23);
            this.addPortfolioButton.TabIndex = 3;
            this.addPortfolioButton.UseVisualStyleBackColor = true;
            this.addPortfolioButton.Click += new System.EventHandler(this.addPortfolioButton_Click);
            // 
            // editPortfolioButton
            // 
            this.editPortfolioButton.Image = global::FenneDor.Properties.Resources.edit;
            this.editPortfolioButton.Location = new System.Drawing.Point(73, 5);
            this.editPortfolioButton.Name = "editPortfolioButton";
            this.editPortfolioButton.Size = new System.Drawing.Size(29, 23);
            this.editPortfolioButton.TabIndex = 4;
            this.editPortfolioButton.UseVisualStyleBackColor = true;
            this.editPortfolioButton.Click += new System.EventHandler(this.editPortfolioButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.deleteInstrumentButton);
            this.panel2.Controls.Add(this.addInstrumentButton);
            this.panel2.Controls.Add(this.editInstrumentButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 243);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(490, 31);
            this.panel2.TabIndex = 1;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // deleteInstrumentButton
            // 
            this.deleteInstrumentButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            this.deleteInstrumentButton.Location = new System.Drawing.Point(38, 5);
            this.deleteInstrumentButton.Name = "deleteInstrumentButton";
            this.deleteInstrumentButton.Size = new System.Drawing.Size(29, 23);
            this.deleteInstrumentButton.TabIndex = 8;
            this.deleteInstrumentButton.UseVisualStyleBackColor = true;
            this.deleteInstrumentButton.Click += new System.EventHandler(this.deleteInstrumentButton_Click);
            // 
            // addInstrumentButton
            // 
            this.addInstrumentButton.Image = global::FenneDor.Properties.Resources.edit_add;
            this.addInstrumentButton.Location = new System.Drawing.Point(3, 4);
            this.addInstrumentButton.Name = "addInstrumentButton";
            this.addInstrumentButton.Size = new System.Drawing.Size(29, 23);
            this.addInstrumentButton.TabIndex = 6;
            this.addInstrumentButton.UseVisualStyleBackColor = true;
            this.addInstrumentButton.Click += new System.EventHandler(this.addInstrumentButton_Click);
            // 
            // editInstrumentButton
            // 
            this.editInstrumentButton.Image = global::FenneDor.Properties.Resources.edit;
            this.editInstrumentButton.Location = new System.Drawing.Point(73, 5);
            this.editInstrumentButton.Name = "editInstrumentButton";
            this.editInstrumentButton.Size = new System.Drawing.Size(29, 23);
            this.editInstrumentButton.TabIndex = 7;
            this.editInstrumentButton.UseVisualStyleBackColor = true;
            this.editInstrumentButton.Click += new System.EventHandler(this.editInstrumentButton_Click);
            // 
            // WELSAVOPortfolioManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baseSplitContainer);
            this.Name = "WELSAVOPortfolioManager";
            this.Size = new System.Drawing.Size(490, 441);
            this.baseSplitContainer.Panel1.ResumeLayout(false);
            this.baseSplitContainer.Panel2.ResumeLayout(false);
            this.baseSplitContainer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
