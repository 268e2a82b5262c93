/*
 * Drives the application's main window the way a user does, to check worksheets, their split
 * cells, the views inside them and the docked explorers. WorksheetUi finds menus, title bars and
 * buttons, and sends drops and keys. Each test in WorksheetTests builds its own worksheets and
 * closes them in a finally block. The caches in WELSAVOGlobals and the window itself outlive a
 * single test, so tests put back what they change: the title bar setting, favorites collections,
 * feature IDs, explorer visibility and dock state. Each test expects a logged-in session and an
 * open main window, which the constructor sets up through the shared ProgramFixture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Data.Ui;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.View;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dock.DockViews;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>
    /// The main window as Program.Main opens it after the login, and ways to drive it as the
    /// user does: its worksheets, menu commands, keys and the controls of its views (Drive
    /// raises control events and answers dialogs).
    /// </summary>
    internal static class WorksheetUi
    {
        /// <summary>
        /// The URI passed to window.NewView to open the quotes grid; tests also compare a grid's
        /// Uri with it to tell which node opened it.
        /// </summary>
        public const string QuotesUri = "fisview:///stddatagrid/ctp1b/quotes";

        /// <summary>
        /// Login is ensured before the main window is asked for, so the window always belongs to a
        /// logged-in session.
        /// </summary>
        public static WELSAVOMainWindow Window(ProgramFixture program)
        {
            program.EnsureLoggedIn();
            return program.EnsureMainWindow(true);
        }

        /// <summary>A new worksheet through File → New Worksheet; its cell.</summary>
        public static WELSAVOWorksheetBasePanel NewWorksheet(WELSAVOMainWindow window)
        {
            // DoEvents runs the queued window messages so the new worksheet is the active dock
            // document before it is read. The cast assumes that document is a WELSAVODockableForm
            // whose ChildControl is the worksheet's root cell.
            Menu(window, "&File", "&New Worksheet").PerformClick();
            Application.DoEvents();
            return (WELSAVOWorksheetBasePanel)((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl;
        }

        /// <summary>Closes the worksheet (or other form) the control is in.</summary>
        public static void CloseWorksheet(Control inWorksheet)
        {
            // FindForm returns null when the control sits on no form, for example once it has been
            // taken out of its worksheet; then nothing is closed, but queued messages still run.
            Form worksheet = inWorksheet.FindForm();
            if (worksheet != null)
            {
                worksheet.Close();
            }
            Application.DoEvents();
        }

        public static ToolStripMenuItem Menu(WELSAVOMainWindow window, string menu, string item)
        {
            // Texts are matched exactly, ampersand mnemonics included, so callers pass "&File" and
            // not "File". First throws InvalidOperationException when no item matches; separators
            // and other non-menu items are skipped by OfType.
            ToolStripMenuItem top = window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == menu);
            return top.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == item);
        }

        /// <summary>The view in the cell's container.</summary>
        public static T View<T>(WELSAVOWorksheetBasePanel cell) where T : Control
        {
            // Only works on a cell that holds a single view: the cell's ChildControl must be a
            // view container. A split or empty cell makes the cast fail.
            return (T)((WELSAVOWorksheetViewContainer)cell.ChildControl).ChildControl;
        }

        public static DragEventArgs Drop(object data)
        {
            // Key state and coordinates are all zero; only targets that ignore the drop position
            // can use this. The favorites tree test builds its own arguments with a real screen
            // point.
            return new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        }

        /// <summary>
        /// A key with its modifiers as the message loop hands a WM_KEYDOWN to the focused control
        /// (Control.PreProcessMessage reads the modifiers from the keyboard, so they are given here).
        /// </summary>
        public static void Press(Control focused, Keys keyData)
        {
            // Only the key code bits go into wParam, for example Keys.Control | Keys.N gives N.
            // The full keyData, modifiers included, goes to ProcessCmdKey. That method is
            // protected, so reflection calls it on the focused control. Control.ProcessCmdKey
            // hands unhandled keys to its parent, so a menu shortcut of the main window can be
            // reached from a cell deep inside it. Reading Handle creates the control's window
            // handle if it has none yet.
            Message msg = Message.Create(focused.Handle, 0x100, (IntPtr)(keyData & Keys.KeyCode), IntPtr.Zero);
            typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(focused, new object[] { msg, keyData });
            Application.DoEvents();
        }

        /// <summary>The title bar of a view container (its ToolStrip).</summary>
        public static ToolStrip TitleBar(WELSAVOWorksheetViewContainer container)
        {
            // The title ToolStrip is taken to be the first control in the container's top
            // ToolStripPanel.
            return (ToolStrip)container.TopToolStripPanel.Controls[0];
        }

        public static ToolStripItem Option(WELSAVOWorksheetViewContainer container, string text)
        {
            // The options menu is the first drop-down button on the title bar; the item is matched
            // by its exact text.
            return TitleBar(container).Items.OfType<ToolStripDropDownButton>().First().DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        public static void Click(Control parent, string text)
        {
            // Takes the first button, depth first, whose text matches exactly, so "&Apply" must
            // carry its ampersand.
            All<Button>(parent).First(b => b.Text == text).PerformClick();
        }

        /// <summary>The controls of type T under parent, at any depth.</summary>
        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            // Walks depth first in pre-order: each child is yielded before its own children. A
            // matching control is still searched below, and parent itself is never yielded.
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                {
                    yield return (T)c;
                }
                foreach (T t in All<T>(c))
                {
                    yield return t;
                }
            }
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one at a time and passes them the collection's
    /// ProgramFixture, so every test here works on the same program state.
    /// </summary>
    [Collection("Program")]
    public class WorksheetTests
    {
        private readonly ProgramFixture program;
        private readonly WELSAVOMainWindow window;

        public WorksheetTests(ProgramFixture program)
        {
            this.program = program;
            // xUnit makes a new instance for each test, so the login and window check runs before
            // every test.
            window = WorksheetUi.Window(program);
        }

        [Fact]
        public void CellsSplitAreWalkedAndDeleted()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            try
            {
                // The quotes view goes into the root cell, which is still unsplit.
                Control quotes = window.NewView(root, "Quotes", WorksheetUi.QuotesUri);
                // The Worksheet menu commands act on the selected cell, so the root is selected
                // before the split.
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(root);
                // "Split Horizontally" is expected to give a split with Orientation.Vertical, two
                // panes side by side. The existing view moves into the first pane and the second
                // pane is left empty.
                WorksheetUi.Menu(window, "&Worksheet", "Split &Horizontally").PerformClick();

                WELSAVOWorksheetSplitViewContainer split = (WELSAVOWorksheetSplitViewContainer)root.ChildControl;
                Assert.Equal(Orientation.Vertical, split.Orientation);
                Assert.Same(quotes, WorksheetUi.View<Control>(split.WorksheetBasePanel1));
                Assert.Null(split.WorksheetBasePanel2.ChildControl);

                // Next cell goes from the first pane to the second; the empty pane splits too.
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(split.WorksheetBasePanel1);
                // Next Cell moves the selection from pane 1 to pane 2 of the same split.
                WorksheetUi.Menu(window, "&Worksheet", "Next &Cell").PerformClick();
                Assert.Same(split.WorksheetBasePanel2, WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel);
                // Splitting the empty pane vertically nests a second split with
                // Orientation.Horizontal inside pane 2.
                WorksheetUi.Menu(window, "&Worksheet", "Split &Vertically").PerformClick();
                Assert.Equal(Orientation.Horizontal, ((WELSAVOWorksheetSplitViewContainer)split.WorksheetBasePanel2.ChildControl).Orientation);

                // Deleting the second pane moves the quotes back into the root cell.
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(split.WorksheetBasePanel2);
                // Deleting the selected pane 2, which now holds a nested split, removes the whole
                // outer split. The split is disposed, and the quotes container returns to the root
                // cell with its WorksheetBasePanel pointing back at the root.
                WorksheetUi.Menu(window, "&Worksheet", "&Delete View").PerformClick();
                Assert.True(split.IsDisposed);
                Assert.Same(root, ((WELSAVOWorksheetViewContainer)root.ChildControl).WorksheetBasePanel);
                Assert.Same(quotes, WorksheetUi.View<Control>(root));
            }
            finally
            {
                // Closing the worksheet's form also removes the views left in it, whichever
                // assertion failed.
                WorksheetUi.CloseWorksheet(root);
            }
        }

        [Fact]
        public void DroppedNodesOpenTheirViewsAndViewsPassOtherDropsToTheirCell()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            // Made before try so the finally block can remove it by name even when a step fails.
            WELSAVOGlobals.userDataCache.NewFavoriteCollection("Drop list");
            try
            {
                // Splitting by the panel's own method skips the menu and the selection; pane 2 is
                // left empty for the drop.
                root.SplitHorizontally();
                WELSAVOWorksheetBasePanel cell = ((WELSAVOWorksheetSplitViewContainer)root.ChildControl).WorksheetBasePanel2;
                // A market feature node dropped on an empty cell opens the view for its URI. Here
                // the queue prices URI gives a WELSAVOQueuePricesDataGridView.
                Drive.Raise(cell, "OnDragDrop", WorksheetUi.Drop(new MarketFeatureTreeNode("fisview:///queueprices/default", "Queue Prices")));
                Assert.IsType<WELSAVOQueuePricesDataGridView>(WorksheetUi.View<Control>(cell));

                // The queue prices grid, made in a cell that was split since, hands a favorites
                // collection on to the cell it is in now.
                Drive.Raise(WorksheetUi.View<Control>(cell), "OnDragDrop", WorksheetUi.Drop(new FavoritesCollectionNode(WELSAVOGlobals.userDataCache.GetFavoriteCollection("Drop list"))));
                // The favorites drop lands on the grid, yet a favorites grid takes the grid's
                // place in the same cell.
                Assert.IsType<WELSAVOFavoritesDataGridView>(WorksheetUi.View<Control>(cell));
                // The container's title joins the collection's name and "Price" with " -- ".
                Assert.Equal("Drop list -- Price", ((WELSAVOWorksheetViewContainer)cell.ChildControl).Title);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(root);
                // The collection is removed after the worksheet is closed, so no open view still
                // shows it.
                WELSAVOGlobals.userDataCache.RemoveFavoriteCollection("Drop list");
            }
        }

        [Fact]
        public void KeySequencesOpenTheirViewInTheCellOrReplaceTheView()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            try
            {
                // Instrument code "1001" in market 1 is looked up; the test expects that pair to
                // exist in the market data.
                Instrument instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1001");
                // The key sequence on the cell opens a view for the selected instrument, so that
                // instrument is set first.
                WELSAVOGlobals.userDataCache.SelectedInstrument = instr;
                Drive.Key(root, 'q');
                WELSAVOQueuePricesDataGridView queue = WorksheetUi.View<WELSAVOQueuePricesDataGridView>(root);
                // The opened view records its instrument as instr.Stringize under "Instrument" in
                // SaveParams.
                Assert.Equal(instr.Stringize, queue.SaveParams["Instrument"]);

                // A grid shortcut typed on the view replaces it in its container.
                Drive.Key(queue, 'o');
                // WaitFor keeps checking until the quotes grid has taken the queue grid's place,
                // so a replacement that lands a few message-loop turns later still passes.
                Assert.True(Drive.WaitFor(() => WorksheetUi.View<Control>(root) is WELSAVOBlinkableStandardDataGridView));
                // The replacement grid's container shows the view's name, "Quotes".
                Assert.Equal("Quotes", ((WELSAVOWorksheetViewContainer)root.ChildControl).Title);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(root);
            }
        }

        [Fact]
        public void TitleBarClosesTheViewAndFollowsTheVisibilitySetting()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            WELSAVOUiConfigCache config = WELSAVOGlobals.uiConfigCache;
            // The setting is global, so its value is kept here and written back in the finally
            // block.
            WELSAVOWorksheetViewTitlebarVisibility before = config.WELSAVOWorksheetViewTitlebarVisibility;
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = (WELSAVOBlinkableStandardDataGridView)window.NewView(root, "Quotes", WorksheetUi.QuotesUri);
                WELSAVOWorksheetViewContainer container = (WELSAVOWorksheetViewContainer)root.ChildControl;

                // Changing the setting shows or hides an existing title bar at once; no DoEvents
                // runs between the change and the check.
                config.WELSAVOWorksheetViewTitlebarVisibility = WELSAVOWorksheetViewTitlebarVisibility.AlwaysHidden;
                Assert.False(WorksheetUi.TitleBar(container).Visible);
                config.WELSAVOWorksheetViewTitlebarVisibility = WELSAVOWorksheetViewTitlebarVisibility.AlwaysVisible;
                Assert.True(WorksheetUi.TitleBar(container).Visible);

                // Close empties the cell and disposes the grid with its blink timer.
                WorksheetUi.TitleBar(container).Items.OfType<ToolStripButton>().First(b => b.Text == "Close").PerformClick();
                // After Close the cell holds no container, and the grid is disposed.
                Assert.Null(root.ChildControl);
                Assert.True(quotes.IsDisposed);
                // The data provider no longer holds an entry under the grid's UniqueViewID.
                Assert.False(WELSAVOGlobals.stdGridViewDataProvider.StdGridViewInfoList.ContainsKey(quotes.UniqueViewID));

                // A view opened in a cell narrower than its title shows the title, shortened, and
                // all of it once the cell is widened.
                root.SplitHorizontally();
                WELSAVOWorksheetSplitViewContainer split = (WELSAVOWorksheetSplitViewContainer)root.ChildControl;
                // A splitter distance of 120 leaves pane 1 narrower than the title "Top 20 Most
                // Active".
                split.SplitterDistance = 120;
                window.NewView(split.WorksheetBasePanel1, "Top 20 Most Active", "fisview:///stddatagrid/ctp1b/mostactive20");
                ToolStrip bar = WorksheetUi.TitleBar((WELSAVOWorksheetViewContainer)split.WorksheetBasePanel1.ChildControl);
                ToolStripItem title = bar.Items[0];
                // The title item keeps the Main placement, and no item goes to the overflow: a
                // narrow title bar shortens the title rather than hiding it.
                Assert.Equal(ToolStripItemPlacement.Main, title.Placement);
                Assert.DoesNotContain(bar.Items.Cast<ToolStripItem>(), i => i.Placement == ToolStripItemPlacement.Overflow);
                split.SplitterDistance = split.Width - 30;
                // Once pane 1 is widened to the split's width minus 30, the title item is exactly
                // as wide as its full text measures in its font.
                Assert.Equal(TextRenderer.MeasureText(title.Text, title.Font).Width, title.Width);
            }
            finally
            {
                config.WELSAVOWorksheetViewTitlebarVisibility = before;
                WorksheetUi.CloseWorksheet(root);
            }
        }

        [Fact]
        public void OptionsSaveExportZoomAndAppearance()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            // A unique base name with no extension; each save adds its own, and the finally block
            // deletes all three.
            string file = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            try
            {
                WELSAVOBlinkableStandardDataGridView quotes = (WELSAVOBlinkableStandardDataGridView)window.NewView(root, "Quotes", WorksheetUi.QuotesUri);
                WELSAVOWorksheetViewContainer container = (WELSAVOWorksheetViewContainer)root.ChildControl;
                // The first row's instrument supplies the value expected in the saved files.
                Instrument first = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(quotes, 0);
                // Field 602 of that instrument, trimmed, is expected as the first cell of the
                // first data row in each format.
                string symbol = first.Fields[602].ToString().Trim();

                // Save by extension, as Options → Save does with the chosen file.
                quotes.Save(file + ".csv");
                string[] csv = File.ReadAllLines(file + ".csv");
                // The CSV header row starts with Symbol, Code and Last; the next line starts with
                // the symbol.
                Assert.StartsWith("Symbol,Code,Last,", csv[0]);
                Assert.StartsWith(symbol + ",", csv[1]);
                // The ".htm" extension gives an HTML table, with the symbol in its own TD cell.
                quotes.Save(file + ".htm");
                Assert.Contains("<TD>" + symbol + "</TD>", File.ReadAllText(file + ".htm"));
                // The ".txt" extension gives text whose first line starts with the column name.
                quotes.Save(file + ".txt");
                Assert.StartsWith("Symbol", File.ReadAllLines(file + ".txt")[0]);
                // A save that fails says so.
                List<string> messages = SettingsTests.AnswerMessageBoxes();
                // No directory of that name is ever made (the base name only gets extensions
                // added), so the save fails and one message box with that text is expected.
                quotes.Save(Path.Combine(file, "grid.csv"));
                Assert.Equal(new[] { "Couldn't save the view" }, messages);

                // Available, not Visible, is checked: the item is counted as offered even while
                // its menu is closed.
                Assert.True(WorksheetUi.Option(container, "Export DDE Formulae").Available);
                // The second line of the formula text holds, for the first row, the formula for
                // field 602 under the instrument's Key; for a Key of K that reads
                // =welsavo|'1&1&K'!'602'.
                Assert.Contains("=welsavo|'1&1&" + first.Key + "'!'602'", quotes.GetDDEFormulaeForAllCells().Split('\n')[1]);

                // Zoom In adds one point, for example 9 to 10, and Reset Zoom returns the size to
                // that of the configured default view style, not to the size read here.
                float size = quotes.DefaultCellStyle.Font.Size;
                WorksheetUi.Option(container, "Zoom In").PerformClick();
                Assert.Equal(size + 1, quotes.DefaultCellStyle.Font.Size);
                WorksheetUi.Option(container, "Reset Zoom").PerformClick();
                Assert.Equal(WELSAVOGlobals.uiConfigCache.DefaultViewStyle.Font.Size, quotes.DefaultCellStyle.Font.Size);

                // Apply copies the dialog's values (the view's look when it opened) to the view.
                Color back2 = quotes.BackColor2;
                // WhenShown runs the callback once the Appearance dialog appears. The option's
                // click opens the dialog as a modal window, so the callback runs while
                // PerformClick is still under way.
                Drive.WhenShown(form => form is WELSAVODialog, dialog =>
                {
                    // The dialog already holds the values it read on opening, so this change is
                    // made after them and Apply should undo it.
                    quotes.BackColor2 = Color.Olive;
                    WorksheetUi.Click(dialog, "&Apply");
                });
                WorksheetUi.Option(container, "Appearance").PerformClick();
                // Colors are compared by ToArgb because Color equality also compares whether the
                // color is a named one, so Olive and the same ARGB value would differ.
                Assert.Equal(back2.ToArgb(), quotes.BackColor2.ToArgb());
            }
            finally
            {
                WorksheetUi.CloseWorksheet(root);
                foreach (string ext in new[] { ".csv", ".htm", ".txt" })
                {
                    // File.Delete does not throw for a file that was never written, so every
                    // extension is deleted even after an early failure.
                    File.Delete(file + ext);
                }
            }
        }

        [Fact]
        public void InstrumentDroppedOnDetailsViewIsShown()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            try
            {
                // Opens a details view in the root cell.
                window.NewView(root, "Details", "fisview:///detailshtml/ctp1b");
                WELSAVOWorksheetViewContainer container = (WELSAVOWorksheetViewContainer)root.ChildControl;
                Instrument instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1001");
                // The instrument is dropped on the container, not on the view inside it, and the
                // title is expected to become "Details -- " followed by the instrument's text.
                Drive.Raise(container, "OnDragDrop", WorksheetUi.Drop(instr));
                Assert.Equal("Details -- " + instr, container.Title);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(root);
            }
        }

        [Fact]
        public void TemplateSavedAndLoadedRebuildsTheWorksheet()
        {
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            // An empty second worksheet that the template is loaded into.
            WELSAVOWorksheetBasePanel copy = WorksheetUi.NewWorksheet(window);
            string file = Path.Combine(Path.GetTempPath(), "template-" + Guid.NewGuid().ToString("N") + ".fwt");
            try
            {
                window.NewView(root, "Quotes", WorksheetUi.QuotesUri);
                // The key given to the quotes view changes its state; after saving and loading,
                // its title is expected to read "Quotes -- Depth", so that state is part of the
                // template.
                Drive.Key(WorksheetUi.View<Control>(root), '2');
                // SplitVertically gives a split with Orientation.Horizontal, the same mapping as
                // the menu command.
                root.SplitVertically();
                window.NewView(((WELSAVOWorksheetSplitViewContainer)root.ChildControl).WorksheetBasePanel2, "Queue Prices", "fisview:///queueprices/default");

                // Save returns true on success; Load returns the name given when the template was
                // saved.
                Assert.True(WELSAVOUiController.SaveWorksheetTemplate(root, file, "Two views"));
                Assert.Equal("Two views", WELSAVOUiController.LoadWorksheetTemplate(copy, file));

                WELSAVOWorksheetSplitViewContainer split = (WELSAVOWorksheetSplitViewContainer)copy.ChildControl;
                // The loaded worksheet rebuilds the same split, with each view in its own pane.
                Assert.Equal(Orientation.Horizontal, split.Orientation);
                Assert.Equal("Quotes -- Depth", ((WELSAVOWorksheetViewContainer)split.WorksheetBasePanel1.ChildControl).Title);
                Assert.IsType<WELSAVOQueuePricesDataGridView>(WorksheetUi.View<Control>(split.WorksheetBasePanel2));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(root);
                WorksheetUi.CloseWorksheet(copy);
                // Deleted after both worksheets are closed.
                File.Delete(file);
            }
        }

        [Fact]
        public void NextAndPreviousWorksheet()
        {
            WELSAVOWorksheetBasePanel first = WorksheetUi.NewWorksheet(window);
            WELSAVOWorksheetBasePanel second = WorksheetUi.NewWorksheet(window);
            try
            {
                // The newest worksheet is active, so Previous is expected to go back to the first.
                WorksheetUi.Menu(window, "&Worksheet", "&Previous Worksheet").PerformClick();
                Assert.Same(first, ((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl);
                WorksheetUi.Menu(window, "&Worksheet", "Ne&xt Worksheet").PerformClick();
                Assert.Same(second, ((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(first);
                WorksheetUi.CloseWorksheet(second);
            }
        }

        [Fact]
        public void MenuShortcutKeysRunTheirCommands()
        {
            WELSAVOWorksheetBasePanel first = WorksheetUi.NewWorksheet(window);
            // Left null so the finally block can tell whether Ctrl+N made a worksheet.
            WELSAVOWorksheetBasePanel second = null;
            try
            {
                // Ctrl+N is sent to a cell and must reach the window's New Worksheet shortcut,
                // which makes and activates a new worksheet.
                WorksheetUi.Press(first, Keys.Control | Keys.N);
                second = (WELSAVOWorksheetBasePanel)((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl;
                Assert.NotSame(first, second);
                // Ctrl+PageUp moves to the previous worksheet and Ctrl+PageDown to the next.
                WorksheetUi.Press(second, Keys.Control | Keys.PageUp);
                Assert.Same(first, ((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl);
                WorksheetUi.Press(first, Keys.Control | Keys.PageDown);
                Assert.Same(second, ((WELSAVODockableForm)DockUtils.GetActiveDocument(window.CentralDockManager)).ChildControl);

                second.SplitHorizontally();
                WELSAVOWorksheetSplitViewContainer split = (WELSAVOWorksheetSplitViewContainer)second.ChildControl;
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(split.WorksheetBasePanel1);
                // F6 moves the cell selection from pane 1 to pane 2, as Next Cell does.
                WorksheetUi.Press(split.WorksheetBasePanel1, Keys.F6);
                Assert.Same(split.WorksheetBasePanel2, WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel);

                // Ctrl+W sent to a pane closes the whole worksheet and disposes its root cell, not
                // only that pane.
                WorksheetUi.Press(split.WorksheetBasePanel2, Keys.Control | Keys.W);
                Assert.True(second.IsDisposed);
            }
            finally
            {
                WorksheetUi.CloseWorksheet(first);
                // A worksheet already closed by Ctrl+W is not closed a second time.
                if (second != null && !second.IsDisposed)
                {
                    WorksheetUi.CloseWorksheet(second);
                }
            }
        }

        /// <summary>
        /// Yields every node under the collection in pre-order, each node before its children.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        private WELSAVODockableForm Docked<T>() where T : Control
        {
            // Matches the child's exact type, so a subclass of T does not match; First throws if
            // no docked form holds one.
            return window.CentralDockManager.Contents.OfType<WELSAVODockableForm>().First(f => f.ChildControl.GetType() == typeof(T));
        }

        [Fact]
        public void MarketFeaturesTreeIsPrunedOpensViewsAndEscapeHidesIt()
        {
            // Feature 101 is dropped only while the new explorer is built and then added back.
            // List.Add appends it at the end, so the list's order can change.
            List<int> features = WELSAVOGlobals.session.FeatureIDList;
            features.Remove(101);
            WELSAVOMarketFeaturesExplorer pruned = new WELSAVOMarketFeaturesExplorer();
            features.Add(101);
            // That explorer is expected to have no Quotes node; the window's own explorer, used
            // next, still has one.
            Assert.DoesNotContain(Nodes(pruned.Controls.OfType<TreeView>().First().Nodes), n => n.Text == "Quotes");

            WELSAVODockableForm form = window.marketFeaturesExplorerDockableForm;
            TreeView tree = form.ChildControl.Controls.OfType<TreeView>().First();
            MarketFeatureTreeNode quotes = (MarketFeatureTreeNode)Nodes(tree.Nodes).First(n => n.Text == "Quotes");
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                // A left click on the Quotes node opens the quotes grid in the active cell, the
                // worksheet just made.
                Drive.Raise(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(quotes, MouseButtons.Left, 1, 40, 0));
                Assert.Equal(WorksheetUi.QuotesUri, WorksheetUi.View<WELSAVOBlinkableStandardDataGridView>(cell).Uri);

                // Escape on the tree hides the explorer's dock panel; the finally block shows it
                // again for later tests.
                Drive.Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.True(form.IsHidden);
            }
            finally
            {
                form.Show();
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        [Fact]
        public void NewsExplorerEscapeHidesItsOwnPanel()
        {
            WELSAVODockableForm news = Docked<WELSAVONewsExplorer>();
            try
            {
                // Escape on the news tree hides its own dock panel.
                Drive.Raise(news.ChildControl.Controls.OfType<TreeView>().First(), "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.True(news.IsHidden);
                // The market features explorer has to stay visible, so Escape affects only the
                // panel that holds the tree.
                Assert.False(window.marketFeaturesExplorerDockableForm.IsHidden);
            }
            finally
            {
                news.Show();
            }
        }

        [Fact]
        public void FavoritesExplorerAddsRenamesTakesDropsOpensAndDeletes()
        {
            WELSAVOFavoritesExplorer explorer = (WELSAVOFavoritesExplorer)window.favoritesExplorerDockableForm.ChildControl;
            TreeView tree = explorer.Controls.OfType<TreeView>().First();
            // The buttons are sorted by TabIndex, and the test uses them as add, rename and delete
            // in that order.
            Button[] buttons = WorksheetUi.All<Button>(explorer).OrderBy(b => b.TabIndex).ToArray();
            Instrument instr = WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Values.First();
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                // Add selects a new node; ending its label edit with "Explorer list" makes a
                // collection of that name.
                buttons[0].PerformClick();
                TreeNode node = tree.SelectedNode;
                Drive.Raise(tree, "OnAfterLabelEdit", new NodeLabelEditEventArgs(node, "Explorer list"));
                Assert.NotNull(WELSAVOGlobals.userDataCache.GetFavoriteCollection("Explorer list"));

                buttons[1].PerformClick();
                // Rename reuses the same node; the old name must then be gone from the cache.
                Drive.Raise(tree, "OnAfterLabelEdit", new NodeLabelEditEventArgs(node, "Renamed list"));
                Assert.Null(WELSAVOGlobals.userDataCache.GetFavoriteCollection("Explorer list"));

                Rectangle bounds = node.Bounds;
                // Drop points are screen coordinates. A node at bounds (20, 30, 80, 16) gives
                // client point (25, 38), then PointToScreen maps it onto the screen, so the drop
                // hits that node.
                Point drop = tree.PointToScreen(new Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
                Drive.Raise(tree, "OnDragDrop", new DragEventArgs(new DataObject(instr), 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                // The collection now holds just the dropped instrument, and the node gets one
                // InstrumentNode child for it.
                Assert.Equal(new[] { instr }, WELSAVOGlobals.userDataCache.GetFavoriteCollection("Renamed list").Instruments);
                Assert.Same(instr, ((InstrumentNode)node.Nodes[0]).Instrument);

                // Clicking the collection node opens a favorites grid in the active cell; a row
                // count of 2 is expected.
                Drive.Raise(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 40, 0));
                Assert.Equal(2, WorksheetUi.View<WELSAVOFavoritesDataGridView>(cell).RowCount);

                tree.SelectedNode = node.Nodes[0];
                // With the instrument node selected, delete removes only that instrument from the
                // collection.
                buttons[2].PerformClick();
                Assert.Empty(WELSAVOGlobals.userDataCache.GetFavoriteCollection("Renamed list").Instruments);
                tree.SelectedNode = node;
                // Deleting a whole collection asks first; the callback answers the message box by
                // clicking "Yes".
                Drive.WhenShown(form => form.GetType().Name == "MessageBoxForm", message => WorksheetUi.Click(message, "Yes"));
                buttons[2].PerformClick();
                Assert.Null(WELSAVOGlobals.userDataCache.GetFavoriteCollection("Renamed list"));
                // Both the collection and its tree node are gone.
                Assert.DoesNotContain(node, tree.Nodes.Cast<TreeNode>());
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        [Fact]
        public void SymbolsExplorerListsThePackagesInstrumentsAndOpensTheirDetails()
        {
            TreeView tree = Docked<WELSAVOSymbolsExplorer>().ChildControl.Controls.OfType<TreeView>().First();
            // The tree has one top node for each market in the package-filtered list.
            Assert.Equal(WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage.Count, tree.Nodes.Count);
            WELSAVOWorksheetBasePanel cell = WorksheetUi.NewWorksheet(window);
            try
            {
                // The first market is expanded before its first child is read as an instrument
                // node.
                tree.Nodes[0].Expand();
                InstrumentNode node = (InstrumentNode)tree.Nodes[0].Nodes[0];
                tree.SelectedNode = node;
                // Return on a selected instrument makes it the selected instrument and opens its
                // details view in the active cell.
                Drive.Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Return));
                Assert.Same(node.Instrument, WELSAVOGlobals.userDataCache.SelectedInstrument);
                Assert.IsType<WELSAVODetailsHTMLView>(WorksheetUi.View<Control>(cell));
            }
            finally
            {
                WorksheetUi.CloseWorksheet(cell);
            }
        }

        /// <summary>
        /// Closing the window saves the worksheets and the dock layout; the next window opens them
        /// again, with the explorers where they were.
        /// </summary>
        [Fact]
        public void WorksheetsAndLayoutAreRestoredAtTheNextStart()
        {
            // Every open document is closed first, so only the two worksheets made here are saved.
            foreach (IDockContent document in window.CentralDockManager.DocumentsToArray())
            {
                ((Form)document).Close();
            }
            WELSAVOWorksheetBasePanel root = WorksheetUi.NewWorksheet(window);
            Control quotes = window.NewView(root, "Quotes", WorksheetUi.QuotesUri);
            // More than 500 rows are expected, so the grid holds market data before the window
            // closes.
            Assert.True(((DataGridView)quotes).RowCount > 500);
            ((WELSAVODockableForm)root.Parent).TabText = "Saved sheet";
            // The second worksheet is made last, so it is the active document when the window
            // closes.
            WorksheetUi.NewWorksheet(window);
            window.marketFeaturesExplorerDockableForm.DockState = DockState.DockRight;

            // Closing saves the worksheets and layout; Window is then called again for the next
            // main window.
            window.Close();
            WELSAVOMainWindow next = WorksheetUi.Window(program);

            WELSAVODockableForm[] sheets = next.CentralDockManager.DocumentsToArray().Cast<WELSAVODockableForm>().ToArray();
            // Both worksheets come back in the order they were made, the first with its tab text
            // and quotes grid.
            Assert.Equal(2, sheets.Length);
            Assert.Equal("Saved sheet", sheets[0].TabText);
            Assert.IsType<WELSAVOBlinkableStandardDataGridView>(WorksheetUi.View<Control>((WELSAVOWorksheetBasePanel)sheets[0].ChildControl));
            // The worksheet that was active at closing is active again.
            Assert.Same(sheets[1], DockUtils.GetActiveDocument(next.CentralDockManager));
            Assert.Equal(DockState.DockRight, next.marketFeaturesExplorerDockableForm.DockState);
            // The explorer is docked left again once the restored position has been checked.
            next.marketFeaturesExplorerDockableForm.DockState = DockState.DockLeft;
        }
    }
}
