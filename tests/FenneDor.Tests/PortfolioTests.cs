/*
 * Tests the portfolio manager as a user reaches it from the main window's menu, with its modal
 * dialogs and message boxes answered by Drive while they are open. The tests cover the live
 * figures and paint colours, how pages and holdings are created, edited and deleted, column sets,
 * zoom and colours kept through a worksheet template, and Portfolio.xml round trips. They also
 * check the portfolio classes' arithmetic on hand-built trades. Each test makes its own page and
 * deletes it, or puts the previous page list back, in a finally block, because all of them share
 * one program and its user data cache. Drive runs through reflection: it finds private fields and
 * methods by name along the type chain, raises events through On... methods, and answers modal
 * forms from a polling timer whose answer runs as a message of the form's own loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Data.User.Portfolio;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using Xunit;
using static FenneDor.Tests.Drive;

namespace FenneDor.Tests
{
    /// <summary>
    /// The portfolio manager as the main window opens it (Tools → Portfolio, feature 50), its
    /// dialogs answered while they are open, the figures of the portfolio classes, and
    /// Portfolio.xml. Holdings are in HIKMAH (1818), a share no other test trades.
    /// </summary>
    [Collection("Program")]
    public class PortfolioTests
    {
        /// <summary>
        /// The share code looked up in market 1 for every holding made here.
        /// </summary>
        private const string Code = "1818";

        private readonly ProgramFixture program;
        private readonly WELSAVOMainWindow window;

        public PortfolioTests(ProgramFixture program)
        {
            this.program = program;
            program.EnsureLoggedIn();
            // Every test opens the manager from this window's Tools menu.
            window = program.EnsureMainWindow(true);
        }

        [Fact]
        public void ManagerFollowsLivePricesAndLetsGoWhenClosed()
        {
            EnsureFeedRunning();
            PortfolioPageSummary page = WELSAVOGlobals.userDataCache.CreateNewPortfolioPageSummary("Live");
            // One holding: 2 lots bought at 1.0 for a margin of 200 with no commission, which
            // gives the figures checked below.
            page.AddNewPortfolioInstrument(Holding(Trade(2, 1.0f, 200, 0)));
            WELSAVOPortfolioManager manager = OpenManager();
            try
            {
                DataGridView summary = Field<DataGridView>(manager, "portfolioSummaryGridVew");
                DataGridView holdings = Field<DataGridView>(manager, "portfolioInstrumentsGridView");
                int row = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.IndexOf(page);
                // Selecting the page's summary row loads its holdings into the lower grid.
                summary.CurrentCell = summary.Rows[row].Cells[0];

                object before = holdings.Rows[0].Cells["last"].Value;
                // Sends a price that differs from the one shown: 4.60 if the cell holds 4.5,
                // otherwise 4.50, so the cell is sure to change.
                FeedTrade(program.Server, Code, 4.5.Equals(before) ? "4.60" : "4.50");
                // Lets the grids handle the value-change notification before they are read.
                Application.DoEvents();
                double last = (double)holdings.Rows[0].Cells["last"].Value;
                Assert.NotEqual(before, last);
                // The holding stands for 2 lots × 100 = 200 units bought at 1.0. At a last price
                // of 4.50, Change is 700.00 and Value is 900.00.
                Assert.Equal(Math.Round((last - 1.0) * 200, 2), summary.Rows[row].Cells["change"].Value);
                Assert.Equal(Math.Round(last * 200, 2), summary.Rows[row].Cells["value"].Value);

                // The up colour goes to Change and %Change, not to Total and NetCost.
                Color up = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                // Calls the manager's private paint-colour method for a summary cell, which gives
                // the colour the grid would paint without drawing it.
                Assert.Equal(up, PaintColor(manager, row, summary.Columns["change"].Index));
                Assert.Equal(up, PaintColor(manager, row, summary.Columns["pctchange"].Index));
                Assert.Equal(summary.DefaultCellStyle.ForeColor, PaintColor(manager, row, summary.Columns["total"].Index));
                Assert.Equal(summary.DefaultCellStyle.ForeColor, PaintColor(manager, row, summary.Columns["ntcost"].Index));
            }
            finally
            {
                // Closed in finally so a failed assertion does not leave the worksheet open for
                // the next test.
                WorksheetUi.CloseWorksheet(manager);
                DeletePage(page);
            }
            // The closed manager listens to neither the page nor the cache.
            Assert.Empty(Handlers(page, "InstrumentValueChange"));
            // Other objects may still listen to the cache; the check is only that the closed
            // manager is not among them.
            Assert.DoesNotContain(Handlers(WELSAVOGlobals.userDataCache, "PortfolioPageSummaryListChanged"), d => d.Target == manager);
        }

        [Fact]
        public void PagesAreCreatedRenamedAndDeleted()
        {
            WELSAVOPortfolioManager manager = OpenManager();
            PortfolioPageSummary page = null;
            try
            {
                // An empty name is refused; a cancelled dialog creates nothing.
                string refused = null;
                int pages = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count;
                // Registered before the click, because the click opens the dialog modally and
                // returns only after the answer has closed it.
                WhenShown("Create Portfolio", dlg =>
                {
                    // Registered inside the answer, just before OK brings up the refusal message
                    // box; once that box is closed, OK has returned and the text can be checked.
                    WhenMessage(text => refused = text);
                    Click(dlg, "okButton");
                    Assert.NotNull(refused);
                    Click(dlg, "cancelButton");
                });
                Click(manager, "addPortfolioButton");
                Assert.Equal("Please enter Portfolio name", refused);
                // Neither the refused OK nor Cancel added a page.
                Assert.Equal(pages, WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count);

                WhenShown("Create Portfolio", dlg =>
                {
                    PortfolioNameAndCashEdit edit = Content<PortfolioNameAndCashEdit>(dlg);
                    edit.PortfolioName = "Growth";
                    edit.InitialCash = 5000;
                    Click(dlg, "okButton");
                });
                Click(manager, "addPortfolioButton");
                // The new page is appended at the end of the cache's list.
                page = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Last();
                Assert.Equal("Growth", page.Name);
                Assert.Equal(5000f, page.InitialCash);
                // The new page sits in the selected row and takes the holdings at once.
                Assert.Same(page, Field<PortfolioPageSummary>(manager, "selectedPortfolioPageSummary"));

                DataGridView summary = Field<DataGridView>(manager, "portfolioSummaryGridVew");
                int row = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.IndexOf(page);
                // Rename acts on the selected summary row, so that row is made current first.
                summary.CurrentCell = summary.Rows[row].Cells[0];
                WhenShown("Rename Portfolio", dlg =>
                {
                    PortfolioNameAndCashEdit edit = Content<PortfolioNameAndCashEdit>(dlg);
                    Assert.Equal("Growth", edit.PortfolioName);
                    edit.PortfolioName = "Value";
                    edit.InitialCash = 7000;
                    Click(dlg, "okButton");
                });
                Click(manager, "editPortfolioButton");
                Assert.Equal("Value", summary.Rows[row].Cells["name"].Value);
                // The grid shows the cash as a double even though InitialCash is a float.
                Assert.Equal(7000.0, summary.Rows[row].Cells["cash"].Value);

                // The current cell is set again so that Delete acts on this row.
                summary.CurrentCell = summary.Rows[row].Cells[0];
                Click(manager, "deletePortfolioButton");
                Assert.DoesNotContain(page, WELSAVOGlobals.userDataCache.PortfolioPageSummaryList);
                // The summary grid keeps one row more than there are pages.
                Assert.Equal(WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Count + 1, summary.RowCount);
                Assert.Null(Field<PortfolioPageSummary>(manager, "selectedPortfolioPageSummary"));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(manager);
                // Safe to call when page is still null or already deleted, because IndexOf then
                // returns -1 and nothing is removed.
                DeletePage(page);
            }
        }

        [Fact]
        public void HoldingIsAddedEditedAndDeleted()
        {
            PortfolioPageSummary page = WELSAVOGlobals.userDataCache.CreateNewPortfolioPageSummary("Trades");
            // Cash is set so the trades entered below have funds to draw on.
            page.InitialCash = 10000;
            WELSAVOPortfolioManager manager = OpenManager();
            try
            {
                DataGridView summary = Field<DataGridView>(manager, "portfolioSummaryGridVew");
                DataGridView holdings = Field<DataGridView>(manager, "portfolioInstrumentsGridView");
                int row = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.IndexOf(page);
                summary.CurrentCell = summary.Rows[row].Cells[0];

                string refused = null;
                string realized = null;
                WhenShown("Add Transactions", dlg =>
                {
                    WELSAVOPortfolioEdit edit = Content<WELSAVOPortfolioEdit>(dlg);
                    // The symbol combo box holds strings, so the share is chosen by its ToString
                    // text.
                    Field<ComboBox>(edit, "symbolComboBox").SelectedItem = Share().ToString();
                    // OK with no trade is refused.
                    WhenMessage(text => refused = text);
                    Click(edit, "okButton");
                    Assert.NotNull(refused);

                    // The price comes from the live last price, the margin from lots × price × 100.
                    EnterTrade(edit, "2", null, "5");
                    Assert.Equal(WELSAVOGlobals.definitions.GetFieldValue(1, Share()).ToString(), Field<TextBox>(edit, "tradingPriceTextBox").Text);
                    // Buy 2 lots at 4.00 with a commission of 5; the margin box fills with 2 ×
                    // 4.00 × 100 = 800.
                    EnterTrade(edit, "2", "4.00", "5");
                    // Sell 1 lot at 4.50 with a commission of 3; the margin is −1 × 4.50 × 100 =
                    // −450.
                    EnterTrade(edit, "-1", "4.50", "3");
                    DataGridView trades = Field<DataGridView>(edit, "dataGridView");
                    Assert.Equal(800f, trades.Rows[0].Cells[3].Value);
                    Assert.Equal(-450f, trades.Rows[1].Cells[3].Value);
                    // Read before OK while the dialog is still open. Selling 1 lot at 4.50 against
                    // a cost of 4.00 realizes (4.50 − 4.00) × 100 = 50.
                    realized = Field<TextBox>(edit, "totalRealizedProfitLossTextBox").Text;
                    Click(edit, "okButton");
                });
                Click(manager, "addInstrumentButton");
                Assert.Equal("Please add some transaction data", refused);
                // Formatted with the current culture's F2, as the dialog formats it.
                Assert.Equal(50.0.ToString("F2"), realized);

                PortfolioInstrument holding = page.PortfolioInstrumentList.Single();
                Assert.Same(Share(), holding.Instrument);
                // The buy realizes nothing; the sell carries the 50.
                Assert.Equal(new[] { 0f, 50f }, holding.InstrumentTransactionList.Select(t => t.RealizedProfitLoss));
                // 2 bought minus 1 sold leaves 1 lot.
                Assert.Equal(1.0, holdings.Rows[0].Cells["lots"].Value);
                Assert.Equal(1, summary.Rows[row].Cells["instrumentcount"].Value);

                // Editing starts on the last trade; deleting the sell leaves the buy.
                string selectedLots = null;
                // Edit acts on the selected holding row.
                holdings.CurrentCell = holdings.Rows[0].Cells[0];
                WhenShown("Edit Transactions", dlg =>
                {
                    WELSAVOPortfolioEdit edit = Content<WELSAVOPortfolioEdit>(dlg);
                    selectedLots = Field<TextBox>(edit, "lotsBoughtSoldTextBox").Text;
                    Click(edit, "deleteButton");
                    Click(edit, "okButton");
                });
                Click(manager, "editInstrumentButton");
                // The edit dialog opens on the last trade, the sell of −1 lot, so Delete removes
                // that trade.
                Assert.Equal("-1", selectedLots);
                Assert.Single(holding.InstrumentTransactionList);
                // With the sell gone, the 2 bought lots are held again.
                Assert.Equal(2.0, holdings.Rows[0].Cells["lots"].Value);

                holdings.CurrentCell = holdings.Rows[0].Cells[0];
                // The holding row is made current again so that Delete acts on it.
                Click(manager, "deleteInstrumentButton");
                Assert.Empty(page.PortfolioInstrumentList);
                Assert.Equal(0, summary.Rows[row].Cells["instrumentcount"].Value);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(manager);
                DeletePage(page);
            }
        }

        [Fact]
        public void ColumnSetsZoomAndColoursGoThroughATemplate()
        {
            PortfolioPageSummary page = WELSAVOGlobals.userDataCache.CreateNewPortfolioPageSummary("Template");
            // 3 lots at 4.0 for a margin of 1200, which is 3 × 4.0 × 100.
            page.AddNewPortfolioInstrument(Holding(Trade(3, 4.0f, 1200, 0)));
            WELSAVOPortfolioManager manager = OpenManager();
            WELSAVOPortfolioManager loaded = null;
            string dir = Path.Combine(program.UserBase, "portfolio-template");
            Directory.CreateDirectory(dir);
            try
            {
                DataGridView holdings = Field<DataGridView>(manager, "portfolioInstrumentsGridView");
                // The number keys switch the holdings grid between column sets: 2 shows the bought
                // columns, 3 shows the margin columns, and 1 goes back to the set with lots.
                Key(holdings, '2');
                Assert.True(holdings.Columns["bought"].Visible);
                Assert.False(holdings.Columns["lots"].Visible);
                Key(holdings, '3');
                Assert.True(holdings.Columns["marjbuy"].Visible);
                Assert.False(holdings.Columns["grosscost"].Visible);
                Key(holdings, '1');
                Assert.True(holdings.Columns["lots"].Visible);

                float size = holdings.Font.Size;
                manager.ZoomIn();
                Assert.True(holdings.Font.Size > size);
                ((IFISWorksheetView)manager).BackColor = Color.Navy;
                // Compared by ARGB because Color equality also compares whether the colour is a
                // named one, and a colour read back from a cell style may not be.
                Assert.Equal(Color.Navy.ToArgb(), Field<DataGridView>(manager, "portfolioSummaryGridVew").DefaultCellStyle.BackColor.ToArgb());

                // The holdings grid is what the view saves.
                string text = Path.Combine(dir, "holdings.txt");
                // Saving the view writes the holdings grid, so the share's text appears in the
                // file.
                manager.Save(text);
                Assert.Contains(Share().ToString(), File.ReadAllText(text));

                // A template keeps the zoom and colours of both grids.
                string template = Path.Combine(dir, "portfolio.fwt");
                Assert.True(WELSAVOUiController.SaveWorksheetTemplate(manager.WorksheetViewContainer.WorksheetBasePanel, template, "Portfolio"));
                // A fresh, empty worksheet from the main window, ready to take the template.
                WELSAVOWorksheetBasePanel panel = WorksheetUi.NewWorksheet(window);
                Assert.Null(panel.ChildControl);
                WELSAVOUiController.LoadWorksheetTemplate(panel, template);
                // The loaded template puts a container in the panel, and the new manager sits
                // inside that container.
                loaded = (WELSAVOPortfolioManager)((WELSAVOWorksheetViewContainer)panel.ChildControl).ChildControl;
                Assert.Equal(holdings.Font.Size, Field<DataGridView>(loaded, "portfolioInstrumentsGridView").Font.Size);
                Assert.Equal(Color.Navy.ToArgb(), Field<DataGridView>(loaded, "portfolioSummaryGridVew").DefaultCellStyle.BackColor.ToArgb());
                Assert.Equal(Color.Navy.ToArgb(), Field<DataGridView>(loaded, "portfolioInstrumentsGridView").DefaultCellStyle.BackColor.ToArgb());
            }
            finally
            {
                WorksheetUi.CloseWorksheet(manager);
                if (loaded != null)
                {
                    // Null when the test failed before the template was loaded, so there is no
                    // second manager to close.
                    WorksheetUi.CloseWorksheet(loaded);
                }
                DeletePage(page);
            }
        }

        [Fact]
        public void PortfolioXmlIsSavedAndLoadedWithUnknownInstrumentsKept()
        {
            // A copy of the page list, put back in finally because the test clears the cache's
            // list.
            List<PortfolioPageSummary> before = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.ToList();
            PortfolioPageSummary page = WELSAVOGlobals.userDataCache.CreateNewPortfolioPageSummary("Saved");
            page.InitialCash = 1234.5f;
            page.AddNewPortfolioInstrument(Holding(Trade(2, 4.0f, 800, 5), Trade(-1, 4.5f, -450, 3)));
            try
            {
                // Writes the cache's pages to Portfolio.xml through the private save method.
                Reflect(WELSAVOGlobals.userDataCache, "SavePortfolio");
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Portfolio.xml");
                XmlDocument xml = new XmlDocument();
                xml.Load(path);
                XmlElement unknown = xml.CreateElement("PortfolioInstrument");
                unknown.SetAttribute("MarketID", "1");
                unknown.SetAttribute("MarketSegmentID", "1");
                // Adds a holding whose key the market does not list, to see how loading deals with
                // it.
                unknown.SetAttribute("InstrKey", "MYN9876-----");
                ((XmlElement)xml.SelectSingleNode("/Portfolio/PortfolioPage[@Name='Saved']")).AppendChild(unknown);
                xml.Save(path);

                WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Clear();
                // Clearing first makes sure every page read back comes from the file.
                Reflect(WELSAVOGlobals.userDataCache, "LoadPortfolio");

                PortfolioPageSummary loaded = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Single(p => p.Name == "Saved");
                Assert.Equal(1234.5f, loaded.InitialCash);
                // Two lines: the saved holding and the unknown one added to the XML.
                Assert.Equal(2, loaded.NumberOfLines);
                PortfolioInstrument holding = loaded.PortfolioInstrumentList[0];
                Assert.Same(Share(), holding.Instrument);
                Assert.False(holding.IsEmpty);
                Assert.Equal(new[] { 2f, -1f }, holding.InstrumentTransactionList.Select(t => t.LotsBoughtSold));
                Assert.Equal(new[] { 5f, 3f }, holding.InstrumentTransactionList.Select(t => t.CommissionAndFees));
                // The realized P/L is not stored; it is worked out again.
                Assert.Equal(50f, holding.InstrumentTransactionList[1].RealizedProfitLoss);
                // An instrument the market no longer lists comes back as a placeholder.
                Instrument placeholder = loaded.PortfolioInstrumentList[1].Instrument;
                Assert.Equal("MYN9876-----", placeholder.Key);
                // The placeholder is registered in the market data cache, so a lookup by the same
                // key returns that same object.
                Assert.Same(placeholder, WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(1, 1, "MYN9876-----"));
            }
            finally
            {
                // Clear and AddRange restore the original list in place, so anything that holds a
                // reference to it still sees the right pages.
                WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.Clear();
                WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.AddRange(before);
            }
        }

        [Fact]
        public void FiguresFollowTheTradesAndTheLastPrice()
        {
            // A share built by hand in market 1 segment 1 with a last price of 5.0, so the figures
            // do not depend on the feed.
            Instrument instr = new Instrument(WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1], "MYNPORTFOLIO");
            instr.Fields[1] = 5.0f;
            PortfolioInstrument pi = new PortfolioInstrument();
            pi.Instrument = instr;
            PortfolioInstrumentTransaction sell = Trade(-1, 6.0f, -600, 5);
            // Realized profit on the sell is set directly here.
            sell.RealizedProfitLoss = 150;
            // Buy 2 lots at 4.0 (margin 800, commission 10), buy 2 lots at 5.0 (margin 1000,
            // commission 10), then sell 1 lot at 6.0 (margin −600, commission 5).
            pi.InstrumentTransactionList.AddRange(new[] { Trade(2, 4.0f, 800, 10), Trade(2, 5.0f, 1000, 10), sell });
            PortfolioPageSummary page = new PortfolioPageSummary();
            page.InitialCash = 10000;
            page.AddNewPortfolioInstrument(pi);

            // 3 lots held at an average cost of 4.50, last 5.00
            Assert.Equal(3, pi.Lots, 6);
            // The average is weighted by lots: (2 × 4.0 + 2 × 5.0) / 4 = 4.5. Net cost is 3 × 4.5
            // × 100 = 1350, value is 3 × 5.0 × 100 = 1500, and the change is 150, which is 11.111%
            // of 1350.
            Assert.Equal(4.5, pi.AveragePrice, 6);
            Assert.Equal(1350, pi.NetCost, 6);
            Assert.Equal(1500, pi.CurrentValue, 6);
            Assert.Equal(150, pi.AmountChange, 6);
            Assert.Equal(11.111, pi.AveragePercentChange, 3);
            Assert.Equal(150, pi.RealizedProfitLoss, 6);
            Assert.Equal(new double[] { 4, 4.5, 1800, 20 }, Round(pi.Bought, pi.AverageBuy, pi.NetBuy, pi.CommissionBuy));
            Assert.Equal(new double[] { 1, 6, 600, 5 }, Round(pi.Sold, pi.AverageSell, pi.NetSell, pi.CommissionSell));
            // Gross cost is the buy margins of 1800 less the sell margin of 600, plus commissions
            // of 20 + 5: 1225. Net profit is 1500 − 1225 = 275.
            Assert.Equal(1225, pi.GrossCost, 6);
            Assert.Equal(275, pi.NetProfit, 6);
            Assert.Equal(0.917, pi.CLevel, 3);
            // Total margin is 1800 − 600 = 1200. Spread over 3 lots of 100 that is an average of
            // 4; the current price is 5, which is 25% above it.
            Assert.Equal(new double[] { 1800, 600, 1200, 4, 5, 25 }, Round(pi.MarginBuy, pi.MarginSell, pi.TotalMargin, pi.AverageMargin, pi.NowMargin, pi.MarginPercentChange));

            // Cash is what the margins and commissions left of the initial cash.
            Assert.Equal(8775, page.Cash, 6);
            Assert.Equal(10275, page.Total, 6);
            Assert.Equal(new double[] { 1500, 1350, 150, 150 }, Round(page.Value, page.NetCost, page.Change, page.RealizedProfitLoss));
            Assert.Equal(11.111, page.PercentChange, 3);

            // A new last price moves the page and tells its listeners; other fields do not.
            int changes = 0;
            page.InstrumentValueChange += (s, e) => changes++;
            // Set directly first, so the UpdateField call that follows changes field 2 from an
            // existing value.
            instr.Fields[2] = 100;
            instr.UpdateField(2, 200);
            instr.UpdateField(1, 6.0f);
            // Only the update of field 1 raised InstrumentValueChange.
            Assert.Equal(1, changes);
            Assert.Equal(1800, page.Value, 6);
            // At 6.0 the value is 3 × 6.0 × 100 = 1800, and the change is 1800 − 1350 = 450.
            Assert.Equal(450, page.Change, 6);
        }

        #region The program's parts, as the user reaches them

        private static Instrument Share()
        {
            // Looks up the share by its code in market 1.
            return WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, Code);
        }

        private static PortfolioInstrumentTransaction Trade(float lots, float price, float margin, float commission)
        {
            PortfolioInstrumentTransaction t = new PortfolioInstrumentTransaction();
            // Stamped with the current time in day-month-year form.
            t.DateTime = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
            t.LotsBoughtSold = lots;
            t.TradePrice = price;
            t.MarginPaidReceived = margin;
            t.CommissionAndFees = commission;
            return t;
        }

        private static PortfolioInstrument Holding(params PortfolioInstrumentTransaction[] trades)
        {
            PortfolioInstrument pi = new PortfolioInstrument();
            pi.Instrument = Share();
            pi.InstrumentTransactionList.AddRange(trades);
            // Marked as not empty so the page treats it as a real holding.
            pi.IsEmpty = false;
            return pi;
        }

        /// <summary>Tools → Portfolio, as the main window opens it.</summary>
        private WELSAVOPortfolioManager OpenManager()
        {
            // Clicks the menu item as the user does; DoEvents lets the manager be placed before it
            // is looked up.
            Field<ToolStripMenuItem>(window, "portfolioToolStripMenuItem").PerformClick();
            Application.DoEvents();
            // The manager sits in a container, and the container is the child of the worksheet
            // panel that is selected after the click.
            WELSAVOWorksheetBasePanel cell = WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel;
            return (WELSAVOPortfolioManager)((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl;
        }

        private static void DeletePage(PortfolioPageSummary page)
        {
            int index = WELSAVOGlobals.userDataCache.PortfolioPageSummaryList.IndexOf(page);
            if (index >= 0)
            {
                // Removes the page through the cache, by index, as the manager's own delete does.
                WELSAVOGlobals.userDataCache.DeletePortfolioPageSummary(index);
            }
        }

        /// <summary>Types a trade into the transaction dialog and adds it; a null price is filled in on entering the box.</summary>
        private static void EnterTrade(WELSAVOPortfolioEdit edit, string lots, string price, string commission)
        {
            Field<TextBox>(edit, "lotsBoughtSoldTextBox").Text = lots;
            TextBox priceBox = Field<TextBox>(edit, "tradingPriceTextBox");
            // The box is emptied before entering it, so the dialog's enter handler fills in the
            // last price.
            priceBox.Text = "";
            Raise(priceBox, "OnEnter");
            if (price == null)
            {
                // With no price the trade is left unadded, so the test can read the price that was
                // filled in.
                return;
            }
            priceBox.Text = price;
            TextBox margin = Field<TextBox>(edit, "marginPaidRecdTextBox");
            // Emptied and entered the same way, so the margin is worked out from lots and price.
            margin.Text = "";
            Raise(margin, "OnEnter");
            Field<TextBox>(edit, "commissionAndFeesTextBox").Text = commission;
            Click(edit, "addButton");
        }

        private static Color PaintColor(WELSAVOPortfolioManager manager, int row, int column)
        {
            return (Color)Reflect(manager, "GetPortfolioSummaryGridViewPaintColor", row, column);
        }

        private static double[] Round(params double[] values)
        {
            // Rounded to 6 decimals so float noise does not break exact array comparisons.
            return values.Select(v => Math.Round(v, 6)).ToArray();
        }

        #endregion
    }

    /// <summary>
    /// Drives the program's controls the way a user does: private controls and handlers reached by
    /// name, events raised through their On... methods, modal dialogs and message boxes answered
    /// while they are open.
    /// </summary>
    internal static class Drive
    {
        /// <summary>
        /// Public and non-public instance members; the lookups below add DeclaredOnly and walk the
        /// base types themselves.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        internal static void Key(Control control, char c)
        {
            // A key press goes through OnKeyPress, the way typed input reaches the control's
            // handlers.
            Raise(control, "OnKeyPress", new KeyPressEventArgs(c));
        }

        internal static void EnsureFeedRunning()
        {
            if (WELSAVOGlobals.bcfHandler.Status == FISBCFHandler.BCFHandlerStatus.Stopped)
            {
                WELSAVOGlobals.bcfHandler.Start();
            }
            // Start may return before the handler is running, so the status is polled until it
            // reports Running.
            Assert.True(WaitFor(() => WELSAVOGlobals.bcfHandler.Status == FISBCFHandler.BCFHandlerStatus.Running));
        }

        internal static T Field<T>(object owner, string name)
        {
            // GetField does not return private fields declared on base classes, so each type up
            // the chain is searched in turn and the most derived declaration wins.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            // Failing with the type and the name makes a renamed control show up clearly.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        internal static Delegate[] Handlers(object owner, string eventName)
        {
            // A field-like event is stored in a delegate field of the same name; that field is
            // null when the event has no subscribers.
            Delegate handlers = Field<Delegate>(owner, eventName);
            return handlers == null ? new Delegate[0] : handlers.GetInvocationList();
        }

        internal static object Reflect(object owner, string method, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                // Found by name alone; an overloaded name makes GetMethod throw
                // AmbiguousMatchException.
                MethodInfo m = type.GetMethod(method, Any | BindingFlags.DeclaredOnly);
                if (m != null)
                {
                    // Exceptions thrown by the method come back wrapped in
                    // TargetInvocationException.
                    return m.Invoke(owner, args);
                }
            }
            throw new MissingMethodException(owner.GetType().Name, method);
        }

        /// <summary>Raises an event of a control (or timer) through its On... method, as its own input does.</summary>
        internal static void Raise(object target, string onMethod, EventArgs e = null)
        {
            // EventArgs.Empty stands in for no arguments, so On... methods that take EventArgs can
            // still be called.
            Reflect(target, onMethod, e ?? EventArgs.Empty);
            // Pumps messages so that anything the event queued has run before the caller goes on.
            Application.DoEvents();
        }

        /// <summary>Clicks the named button of a control (or of a dialog's content).</summary>
        internal static void Click(Control owner, string button)
        {
            if (owner is WELSAVODialog)
            {
                // A dialog hosts its content as its first control, and the named buttons belong to
                // that content.
                owner = owner.Controls[0];
            }
            // PerformClick goes through the button's click logic and so raises its Click event.
            Field<Button>(owner, button).PerformClick();
        }

        internal static T Content<T>(Form dialog) where T : Control
        {
            // The first control of that type on the dialog's surface; First throws when there is
            // none.
            return dialog.Controls.OfType<T>().First();
        }

        /// <summary>Runs answer on the dialog with this title once it shows (inside its modal loop).</summary>
        internal static void WhenShown(string title, Action<Form> answer)
        {
            WhenShown(f => f is WELSAVODialog && f.Text == title, answer);
        }

        /// <summary>Reads and closes the next message box.</summary>
        internal static void WhenMessage(Action<string> read)
        {
            // The message box form is matched by type name, and its text is read from that form's
            // private field.
            WhenShown(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                read(Field<string>(f, "msgbox_text"));
                f.Close();
            });
        }

        /// <summary>
        /// Polls every 50 ms for the first visible open form that matches. Ticks come only while
        /// messages are pumped, such as in a dialog's modal loop or in DoEvents, so this must be
        /// set up before the call that shows the form.
        /// </summary>
        internal static void WhenShown(Func<Form, bool> which, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form != null)
                {
                    // Disposing the timer stops it, so each registration answers only one form.
                    timer.Dispose();
                    // Arms the 15-second watchdog before answering, so a stuck answer still lets
                    // the modal loop end.
                    CloseIfStillOpen(form);
                    // Answered as a message of the dialog's own loop (a timer tick is not one), so
                    // the loop sees the dialog close as it does after a real click.
                    form.BeginInvoke(new MethodInvoker(delegate
                    {
                        try
                        {
                            answer(form);
                        }
                        catch (Exception ex)
                        {
                            // A failed answer closes the dialog, so the test goes on to fail.
                            Console.WriteLine(ex);
                            // The answer may already have closed and disposed the form before it
                            // failed.
                            if (!form.IsDisposed)
                            {
                                form.Close();
                            }
                        }
                    }));
                }
            };
            timer.Start();
        }

        /// <summary>Answers the file dialog (Mono's own form) titled title with path.</summary>
        internal static void OnFileDialog(string title, string path)
        {
            WhenShown(f => f.Text == title, d =>
            {
                // The file name is typed into the dialog's editable combo box, the one with the
                // DropDown style.
                WorksheetUi.All<ComboBox>(d).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                // The button is found by its text with '&' mnemonics removed, whether it reads
                // Save or Open.
                WorksheetUi.All<Button>(d).First(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open").PerformClick();
            });
        }

        /// <summary>A dialog a failed test leaves open is closed after a while, so the test fails instead of hanging.</summary>
        private static void CloseIfStillOpen(Form form)
        {
            System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer();
            // 15 seconds, far longer than any answer in these tests should take.
            watchdog.Interval = 15000;
            watchdog.Tick += delegate
            {
                watchdog.Dispose();
                // Closes only a form that is still open; one that was answered in time is left
                // alone.
                if (!form.IsDisposed && form.Visible)
                {
                    form.Close();
                }
            };
            watchdog.Start();
        }

        /// <summary>
        /// A trade of a market 1 share at price through the stand-in feed, waited for until the
        /// share shows it. Sent again if a just started feed connection missed it.
        /// </summary>
        internal static void FeedTrade(StandInServer server, string code, string price)
        {
            Instrument instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, code);
            // Parsed with the invariant culture, so "4.50" reads the same under any locale.
            float last = float.Parse(price, System.Globalization.CultureInfo.InvariantCulture);
            // Up to 5 sends, each followed by 40 checks 50 ms apart, roughly 10 seconds in all.
            for (int i = 0; i < 5; i++)
            {
                server.Send("price 1/1 " + code + " " + price);
                // float.Equals(object) is true only for a boxed float of the same value, so a
                // field held as another type never matches.
                if (WaitFor(() => last.Equals(instr.Fields[1]), 40))
                {
                    return;
                }
            }
            // Reached only after every send has gone unseen; it fails and shows the expected and
            // actual values.
            Assert.Equal(last, instr.Fields[1]);
        }

        internal static bool WaitFor(Func<bool> condition, int tries = 200)
        {
            // Pumps messages and sleeps 50 ms between checks; the default of 200 tries gives about
            // 10 seconds.
            for (int i = 0; i < tries && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checked once more after the loop, so a condition that turns true on the last try
            // still counts.
            return condition();
        }
    }
}
