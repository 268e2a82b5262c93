/*
 * Drives the downloader dialog and the quotes ticker through their private controls and handlers,
 * using the Drive helpers and the SettingsTests login and message-box helpers. One test builds a
 * fixed-width export with headers, a descending sort and a shell post-download script, then checks
 * the written file against the market data cache. A second saves a profile, restarts the program
 * and reopens it to check the stored values and the field selection on each row. The third adds a
 * grid row's instrument to the ticker, pushes prices through program.Server and checks the
 * ticker's values, colours and movement by counting drawn pixels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Data.User.Downloader;
using FenneDor.Data.User.QuotesTicker;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.View;
using FenneDor.View.CustomControls;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The downloader (export of market 1's instruments by profile) and the quotes ticker.</summary>
    [Collection("Program")]
    public class DownloaderTests
    {
        /// <summary>
        /// The shared program; each test reads its UserBase folder and Server connection from it.
        /// </summary>
        private readonly ProgramFixture program;

        public DownloaderTests(ProgramFixture program)
        {
            this.program = program;
            // Every test here needs a logged-in program, so the constructor logs in before each
            // test runs.
            SettingsTests.LogIn(program);
        }

        /// <summary>
        /// Field definitions come from feed 1's list, so the tests pick the same FieldInfo objects
        /// the combo box holds, which later lets Assert.Same compare them.
        /// </summary>
        private static FieldInfo Field(int fid)
        {
            return WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[fid];
        }

        /// <summary>Opens the downloader as the main window's command does and selects a profile.</summary>
        private static WELSAVODownloader Open(string profile)
        {
            // The dialog is built for the user's default market id, the same one the main window's
            // command passes in.
            WELSAVODownloader downloader = new WELSAVODownloader(WELSAVOGlobals.userDataCache.DefaultMarketID);
            new WELSAVODialog(downloader, "Downloader").Show();
            // Selecting the profile through the private combo box fires its selection handler,
            // which loads that profile into the dialog.
            Drive.Field<ComboBox>(downloader, "profileComboBox").SelectedItem = WELSAVOGlobals.userDataCache.DownloaderProfileList[profile];
            return downloader;
        }

        private static void AddField(WELSAVODownloader downloader, int fid, int width, int spaces)
        {
            // Sets the field, its width and the trailing spaces in the dialog's own inputs, then
            // runs the add handler, which appends a row built from those three values.
            Drive.Field<ComboBox>(downloader, "fieldComboBox").SelectedItem = Field(fid);
            Drive.Field<NumericUpDown>(downloader, "fieldWidthNumericUpDown").Value = width;
            Drive.Field<NumericUpDown>(downloader, "spacesWidthNumericUpDown").Value = spaces;
            Reflect.Click(downloader, "addButton_Click");
        }

        [Fact]
        public void DownloadWritesTheInstrumentsAsTheProfileSaysThroughThePostDownloadProgram()
        {
            // Still prices, so the file can be compared with the cache.
            if (WELSAVOGlobals.bcfHandler.Status != FISBCFHandler.BCFHandlerStatus.Stopped)
            {
                WELSAVOGlobals.bcfHandler.Stop();
            }
            // Stop may return before the status changes, so the test polls until the handler
            // reports Stopped.
            Assert.True(Drive.WaitFor(() => WELSAVOGlobals.bcfHandler.Status == FISBCFHandler.BCFHandlerStatus.Stopped));
            // A fresh folder for each run, so files from an earlier run cannot satisfy the checks.
            string dir = Path.Combine(program.UserBase, "download-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "mark.sh");
            // The post-download script reads the file named by its first argument and writes every
            // line, prefixed with '>', to its second; the leading '>' in each expected line comes
            // from it.
            File.WriteAllText(script, "#!/bin/sh\nsed 's/^/>/' \"$1\" > \"$2\"\n");
            // The script must be executable, or starting it fails; WaitForExit makes sure chmod
            // has finished first.
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string output = Path.Combine(dir, "quotes.txt");

            // Two columns: field 602 at width 10 followed by one space, then field 1 at width 8
            // with no spaces; '|' is the separator and the file is sorted by field 1, highest
            // first.
            WELSAVODownloader downloader = Open("Profile 3");
            AddField(downloader, 602, 10, 1);
            AddField(downloader, 1, 8, 0);
            downloader.DownloadType = DownloadType.Fixed;
            downloader.Separator = "|";
            downloader.IncludeHeaders = true;
            downloader.SortByFID = 1;
            downloader.SortOrder = SortOrder.Descending;
            downloader.PostDownloadScript = script;
            // Registered before the click, because the download handler opens the Save As dialog
            // modally and returns only once it has been answered.
            Drive.OnFileDialog("Save As", output);
            List<string> messages = SettingsTests.AnswerMessageBoxes();
            Reflect.Click(downloader, "downloadButton_Click");

            // Exactly one message box with this text, so no error box showed during the download.
            Assert.Equal(new[] { "Data Downloaded Successfully." }, messages);
            string[] lines = File.ReadAllLines(output);
            // Header line: the first header is padded to 10 and cut to 10, then one space and '|',
            // then the second header padded to 8 and '|'. A header "Symbol" gives ">Symbol     |"
            // and then the second header.
            Assert.Equal(">" + Field(602).DefaultHeaderText.PadRight(10).Substring(0, 10) + " |" + Field(1).DefaultHeaderText.PadRight(8) + "|", lines[0]);
            List<string> expected = new List<string>();
            // Only instruments that carry field 601 are expected in the file.
            foreach (Instrument instr in WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values.Where(i => i.Fields.ContainsKey(601)))
            {
                string symbol = Convert.ToString(WELSAVOGlobals.definitions.GetFieldDisplayValue(602, instr)).Trim();
                string last = string.Format("{0:F3}", WELSAVOGlobals.definitions.GetFieldDisplayValue(1, instr));
                // Example: symbol "ABC" and last 4.5 give ">ABC        |   4.500|", with the
                // symbol left-aligned in 10 and the price right-aligned in 8 using three decimals.
                expected.Add(">" + (symbol.Length > 10 ? symbol.Substring(0, 10) : symbol.PadRight(10)) + " |" + last.PadLeft(8) + "|");
            }
            // Both sides are compared in sorted order, because rows with equal prices may come in
            // any order; the sort itself is checked next.
            Assert.Equal(expected.OrderBy(l => l), lines.Skip(1).OrderBy(l => l));
            // Characters 0 to 12 are '>', the 10-character symbol, one space and '|', so the
            // 8-character price starts at index 13.
            float[] prices = lines.Skip(1).Select(l => float.Parse(l.Substring(13, 8))).ToArray();
            // Each price must be at least the next one, which is the descending order on field 1.
            Assert.True(prices.Zip(prices.Skip(1), (a, b) => a >= b).All(x => x));
            // After the post-download script has run, the download leaves no files with these
            // names in the current directory.
            Assert.False(File.Exists(Path.Combine(Environment.CurrentDirectory, "fistmpin")));
            Assert.False(File.Exists(Path.Combine(Environment.CurrentDirectory, "fistmpout")));
            Reflect.Click(downloader, "closeButton_Click");
        }

        [Fact]
        public void ProfilesComeBackFromDownloaderXmlAndSelectingARowSelectsItsField()
        {
            // Profile 6 gets field 601 (width 6, 2 spaces) and field 9 (width 7), a variable
            // layout, a ';' separator, two sort keys with the second descending, and a
            // post-download program.
            WELSAVODownloader downloader = Open("Profile 6");
            AddField(downloader, 601, 6, 2);
            AddField(downloader, 9, 7, 0);
            downloader.DownloadType = DownloadType.Variable;
            downloader.Separator = ";";
            downloader.SortByFID = 601;
            downloader.SortByFID2 = 9;
            downloader.SortOrder2 = SortOrder.Descending;
            downloader.PostDownloadScript = "/bin/true";
            List<string> messages = SettingsTests.AnswerMessageBoxes();
            // Saving shows one message box; the list filled by AnswerMessageBoxes collects it and
            // is checked after the dialog closes.
            Reflect.Click(downloader, "saveProfileButton_Click");
            Reflect.Click(downloader, "closeButton_Click");
            Assert.Equal(new[] { "Downloader profile Saved Successfully." }, messages);

            // The lambda runs after the settings are saved and the program has started again, so
            // every value it reads was loaded back from disk.
            SettingsTests.SaveAndStartAgain(program, () =>
            {
                DownloaderProfile profile = WELSAVOGlobals.userDataCache.DownloaderProfileList["Profile 6"];
                // The fields must come back in the order they were added, not sorted by FID.
                Assert.Equal(new[] { 601, 9 }, profile.DownloaderFieldList.Select(f => f.FieldInfo.FID));
                Assert.Equal(DownloadType.Variable, profile.DownloadType);
                Assert.Equal(";", profile.Separator);
                Assert.Equal(9, profile.SortByFID2);
                Assert.Equal(SortOrder.Descending, profile.SortOrder2);
                Assert.Equal("/bin/true", profile.PostDownloadScript);

                WELSAVODownloader reopened = Open("Profile 6");
                DataGridView grid = Drive.Field<DataGridView>(reopened, "fieldsDataGridView");
                // Moving the current cell to a row makes the dialog select that row's field in the
                // field combo box; the width and spaces boxes are filled from the row as well.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.Same(Field(9), Drive.Field<ComboBox>(reopened, "fieldComboBox").SelectedItem);
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.Same(Field(601), Drive.Field<ComboBox>(reopened, "fieldComboBox").SelectedItem);
                Assert.Equal(6, Drive.Field<NumericUpDown>(reopened, "fieldWidthNumericUpDown").Value);
                Assert.Equal(2, Drive.Field<NumericUpDown>(reopened, "spacesWidthNumericUpDown").Value);
                Reflect.Click(reopened, "closeButton_Click");
            });
        }

        /// <summary>Counts the pixels of a colour in what the ticker draws.</summary>
        private static int Pixels(Control ticker, Color color)
        {
            // Renders the control into an off-screen bitmap of its own size, so counting pixels
            // does not depend on whether the window is on screen.
            using (Bitmap bitmap = new Bitmap(ticker.Width, ticker.Height))
            {
                ticker.DrawToBitmap(bitmap, new Rectangle(Point.Empty, ticker.Size));
                int n = 0;
                for (int x = 0; x < bitmap.Width; x++)
                {
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        // Colours are compared by ARGB value, so only exact matches count;
                        // anti-aliased edges in a blended shade are not counted.
                        n += bitmap.GetPixel(x, y).ToArgb() == color.ToArgb() ? 1 : 0;
                    }
                }
                return n;
            }
        }

        [Fact]
        public void TheTickerScrollsAGridRowsInstrumentWithLastAndChangeFollowingTheFeed()
        {
            // The ticker's prices arrive through the feed, so the feed has to be running before
            // any price is sent.
            Drive.EnsureFeedRunning();
            // Emptied first so that Single below finds only the instrument this test adds.
            WELSAVOGlobals.userDataCache.ClearQuotesTickerInstrList();
            Form host = new Form();
            host.Size = new Size(900, 600);
            WELSAVOWorksheetBasePanel panel = new WELSAVOWorksheetBasePanel();
            host.Controls.Add(panel);
            WELSAVOStandardDataGridView grid = null;
            WELSAVOQuotesTicker ticker = new WELSAVOQuotesTicker();
            ticker.Dock = DockStyle.Top;
            host.Controls.Add(ticker);
            // The form must be shown so that the ticker gets a size and its frames are drawn.
            host.Show();
            // Slow enough for the entry to stay in sight while the prices arrive
            ticker.Speed = 1;
            try
            {
                // The grid is made through the UI controller from its view address, and its
                // container is hung on a worksheet panel, as a worksheet is set up.
                WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(panel, "Quotes", null);
                grid = (WELSAVOStandardDataGridView)WELSAVOUiController.GetViewControl("fisview:///stddatagrid/ctp1b/quotes", "Quotes", container);
                container.ChildControl = grid;
                Instrument instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1015");
                // Finds the grid row that shows instrument 1015; First throws if the quotes view
                // does not list it.
                int row = Enumerable.Range(0, grid.RowCount).First(r => WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(grid, r) == instr);

                // The row's context menu, as a right click on the row opens it
                DataGridViewRowContextMenuStripNeededEventArgs e = new DataGridViewRowContextMenuStripNeededEventArgs(row);
                // Calls the grid's private handler directly, and the handler puts the row's menu
                // into e.ContextMenuStrip.
                Drive.Reflect(grid, "WELSAVODataGridView_RowContextMenuStripNeeded", grid, e);
                e.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "Add to Ticker").PerformClick();
                QuotesTickerDataUnit unit = WELSAVOGlobals.userDataCache.QuotesTickerInstrList.Single();
                Assert.Same(instr, unit.Instrument);

                // Field 8 is taken as the reference price. The test expects Change to be positive
                // once the last price is 20% above it and negative at 20% below.
                float reference = (float)instr.Fields[8];
                // Invariant culture keeps a '.' decimal point in the message whatever the
                // machine's locale; a reference of 10.00 sends "price 1015 12.00".
                program.Server.Send("price 1015 " + (reference * 1.2).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                Assert.True(Drive.WaitFor(() => unit.Change > 0));
                Assert.Equal((float)WELSAVOGlobals.definitions.GetFieldValue(1, instr), unit.Last);
                // A rise is drawn in lime.
                Assert.True(Pixels(ticker, Color.Lime) > 0);
                program.Server.Send("price 1015 " + (reference * 0.8).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                Assert.True(Drive.WaitFor(() => unit.Change < 0));
                Assert.True(Pixels(ticker, Color.Red) > 0);
                // After the fall the entry is red, and no lime from the earlier rise remains.
                Assert.Equal(0, Pixels(ticker, Color.Lime));

                // It moves by its speed on every frame.
                using (Bitmap before = new Bitmap(ticker.Width, ticker.Height))
                {
                    ticker.DrawToBitmap(before, new Rectangle(Point.Empty, ticker.Size));
                    // WaitFor pumps messages between its checks, so the ticker keeps moving during
                    // these 300 ms instead of being blocked by a plain sleep.
                    DateTime until = DateTime.Now.AddMilliseconds(300);
                    Assert.True(Drive.WaitFor(() => DateTime.Now > until));
                    using (Bitmap after = new Bitmap(ticker.Width, ticker.Height))
                    {
                        ticker.DrawToBitmap(after, new Rectangle(Point.Empty, ticker.Size));
                        // Compares one row of pixels across the middle; any column that changed
                        // shows the text has moved.
                        Assert.Contains(Enumerable.Range(0, ticker.Width), x => before.GetPixel(x, ticker.Height / 2) != after.GetPixel(x, ticker.Height / 2));
                    }
                }
            }
            finally
            {
                // A grid closed with a row selected throws from its SelectionChanged handler on Mono.
                if (grid != null)
                {
                    grid.ClearSelection();
                }
                host.Close();
                // Sets speed 5 and empties the ticker list again for the tests that share this
                // program.
                ticker.Speed = 5;
                WELSAVOGlobals.userDataCache.ClearQuotesTickerInstrList();
            }
        }
    }
}
