/*
 * Hosts the trading workstation's main window. Worksheets are document tabs of a central dock
 * panel, and explorer panels dock around them. Construction builds the explorers and tool windows
 * but does not place them; OnLoad then restores settings, the saved dock layout and the
 * worksheets. Explorer requests and menu commands both go through NewView, which picks or creates
 * the worksheet cell that gets a new view. Feed events and notices can arrive on other threads, so
 * RunOnWindowThread queues that work onto the window's thread. The package switches set flags that
 * RestoreDockLayout and GetContentFromPersistString read, so they must be set before OnLoad to
 * shape the restored layout.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using FenneDor.Globals;
using FenneDor.Controller;
using FenneDor.Plugins;
using FenneDor.Utils;
using FenneDor.Commons.Exceptions;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.View.CustomControls.Dock.DockViews;

namespace FenneDor.View
{
    /// <summary>
    /// The application window: worksheets as documents of the central dock panel, the explorers
    /// docked around them, menu, tool bar, quotes ticker and status bar. The package manager
    /// switches the paid commands on through the Enable* methods. The notice methods
    /// (NewFlashNews, ShowFlashNewsWindow, ShowMessage, RefreshServerDateTime) are called from the
    /// feed threads and pass their work to the window's thread.
    /// </summary>
    public partial class WELSAVOMainWindow : Form
    {
        #region Members

        public WELSAVOQuotesTicker quotesTicker;
        public WELSAVODockableForm marketFeaturesExplorerDockableForm;
        public WELSAVODockableForm favoritesExplorerDockableForm;
        public WELSAVOAlertsSummary alertSummary;

        private WELSAVODockableForm newsExplorerDockableForm;
        private WELSAVODockableForm symbolsExplorerDockableForm;
        private WELSAVODockableForm alertsSummaryDockableForm;
        private WELSAVODockableForm bcfStatusDockableForm;
        private WELSAVOFavoritesExplorer favoritesExplorer;
        private WELSAVOMarketFeaturesExplorer marketFeaturesExplorer;

        private WELSAVOFlashNewsWindow flashNewsWindow = new WELSAVOFlashNewsWindow();

        /// <summary>
        /// DateTime.MinValue until a feed notice sets it through ServerDateTime; the status bar
        /// shows it only after RefreshServerDateTime is called.
        /// </summary>
        private DateTime serverDateTime = DateTime.MinValue;
        private bool fullScreenMode = false;
        /// <summary>
        /// Saved when full screen is switched on and put back when it is switched off; Maximized is
        /// only the value before the first switch.
        /// </summary>
        private FormWindowState windowStateBeforeFullScreen = FormWindowState.Maximized;
        /// <summary>
        /// The three bar flags hold the user's choice, because a control's Visible getter also
        /// reads false while its parent is not shown.
        /// </summary>
        private bool menubarVisible = true;
        private bool toolbarVisible = true;
        private bool statusbarVisible = true;
        /// <summary>
        /// Only NextWorksheetName advances this counter, so numbers are never reused after a
        /// worksheet closes. Names of worksheets restored by LoadWorksheets do not move it.
        /// </summary>
        private int worksheetNumber = 0;

        // Package switches for the panels that are shown at load time
        private bool quickCounterSearchEnabled = false;
        /// <summary>
        /// Both flags start false and change only through EnableQuickCounterSearch and EnableAlert.
        /// While a flag is false, its panel is left out of both the default and the restored
        /// layout.
        /// </summary>
        private bool alertEnabled = false;

        #endregion

        #region Construction

        public WELSAVOMainWindow()
        {
            InitializeComponent();

            // Reads the login name, version and session from WELSAVOGlobals, so these must be set
            // before the window is constructed.
            this.Text = "PELVOVEX WELSAVO v" + WELSAVOGlobals.version.ToString() + " - " + WELSAVOGlobals.userLoginName;
            this.userStatusLabel.Text = "User: " + WELSAVOGlobals.userLoginName + "    Client ID: " + WELSAVOGlobals.session.ClientID;

            // DockPanel Suite shows nothing with its built-in default theme.
            this.centralDockManager.Theme = new FenneDor.Stubs.DockTheme.PlainDockTheme();

            // The quotes ticker sits between the tool bar and the dock panel (or above the
            // status bar), shown as the user left it.
            quotesTicker = new WELSAVOQuotesTicker();
            quotesTicker.Visible = WELSAVOGlobals.userDataCache.QuotesTickerVisible;
            this.Controls.Add(quotesTicker);
            // The child index sets the z-order, and WinForms docks controls in reverse z-order, so
            // this index decides where the ticker lands among the docked bars.
            this.Controls.SetChildIndex(quotesTicker, 1);

            // The explorers, docked at load time
            marketFeaturesExplorer = new WELSAVOMarketFeaturesExplorer();
            // The market features, news and symbols explorers send their view requests to
            // explorer_NewView. The favorites explorer is not subscribed here.
            marketFeaturesExplorer.NewView += new EventHandler(explorer_NewView);
            // Each tool window is created here but not shown; OnLoad places it through
            // RestoreDockLayout.
            marketFeaturesExplorerDockableForm = CreateToolWindow(marketFeaturesExplorer, "Market Features", FenneDor.Properties.Resources.market_explorer1);

            WELSAVONewsExplorer newsExplorer = new WELSAVONewsExplorer();
            newsExplorer.NewView += new EventHandler(explorer_NewView);
            newsExplorerDockableForm = CreateToolWindow(newsExplorer, "News", FenneDor.Properties.Resources.news1);

            favoritesExplorer = new WELSAVOFavoritesExplorer();
            favoritesExplorerDockableForm = CreateToolWindow(favoritesExplorer, "Favorites", FenneDor.Properties.Resources.fav);

            WELSAVOSymbolsExplorer symbolsExplorer = new WELSAVOSymbolsExplorer();
            symbolsExplorer.NewView += new EventHandler(explorer_NewView);
            symbolsExplorerDockableForm = CreateToolWindow(symbolsExplorer, "Symbols", FenneDor.Properties.Resources.fisicon_32x32);

            alertSummary = new WELSAVOAlertsSummary();
            alertsSummaryDockableForm = CreateToolWindow(alertSummary, "Alerts", FenneDor.Properties.Resources.alarm);

            bcfStatusDockableForm = CreateToolWindow(new FISBCFStatusView(), "Feed Status", FenneDor.Properties.Resources.connectivity1);

            // These events may be raised on a feed thread; the handler moves the label update to
            // the window thread.
            WELSAVOGlobals.bcfHandler.Connected += new EventHandler(bcfHandler_StatusChanged);
            WELSAVOGlobals.bcfHandler.Stopped += new EventHandler(bcfHandler_StatusChanged);

            // The feed threads may call in before the window is shown; with the handle made now
            // their calls are queued until the message loop runs.
            IntPtr handle = this.Handle;
        }

        /// <summary>
        /// Wraps an explorer in a dock form. Because HideOnClose is true, closing the form only
        /// hides it, so the same instance stays valid for ShowToolWindow and the layout loader.
        /// Leaving Document out of DockAreas keeps explorers out of the worksheet tabs.
        /// </summary>
        private WELSAVODockableForm CreateToolWindow(Control explorer, string title, Icon icon)
        {
            WELSAVODockableForm form = new WELSAVODockableForm(explorer);
            form.Text = title;
            form.TabText = title;
            form.Icon = icon;
            form.HideOnClose = true;
            form.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
            return form;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gives other classes the dock panel that holds the worksheets and explorers.
        /// </summary>
        public DockPanel CentralDockManager
        {
            get { return centralDockManager; }
        }

        /// <summary>
        /// Server time from the feed's time notices.
        /// </summary>
        public DateTime ServerDateTime
        {
            get { return serverDateTime; }
            set { serverDateTime = value; }
        }

        /// <summary>
        /// Borderless and maximized over the whole screen.
        /// </summary>
        public bool FullScreenMode
        {
            get { return fullScreenMode; }
            set
            {
                // Returning early keeps a repeated "on" from overwriting
                // windowStateBeforeFullScreen with Maximized.
                if (value == fullScreenMode)
                {
                    return;
                }
                fullScreenMode = value;
                if (value)
                {
                    // For example, a Normal window goes borderless and maximized on F11. On the
                    // second F11 it gets a sizable border back and returns to Normal.
                    windowStateBeforeFullScreen = this.WindowState;
                    this.FormBorderStyle = FormBorderStyle.None;
                    // Going through Normal makes the maximized window cover the task bar too.
                    this.WindowState = FormWindowState.Normal;
                    this.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.WindowState = windowStateBeforeFullScreen;
                }
            }
        }

        /// <summary>
        /// Each bar setter keeps its field and its strip together, so the View menu check marks and
        /// the shortcut keys read the same state.
        /// </summary>
        public bool MenubarVisible
        {
            get { return menubarVisible; }
            set
            {
                menubarVisible = value;
                menuStrip.Visible = value;
            }
        }

        public bool ToolbarVisible
        {
            get { return toolbarVisible; }
            set
            {
                toolbarVisible = value;
                toolStrip.Visible = value;
            }
        }

        public bool StatusbarVisible
        {
            get { return statusbarVisible; }
            set
            {
                statusbarVisible = value;
                statusStrip.Visible = value;
            }
        }

        #endregion

        #region Load and close

        /// <summary>
        /// Restores the user's window settings, dock layout and worksheets. This runs here and not
        /// in the constructor because the loaders reach the window through WELSAVOGlobals.mainWindow.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Runs first, so Load event handlers run before the settings and layout are restored.
            base.OnLoad(e);
            // An exception from any step is logged and skips every later step. For example, if
            // LoadWorksheets throws, no fallback worksheet is made, DDE is not started and the
            // feed label keeps its designer text.
            try
            {
                WELSAVOGlobals.userDataCache.LoadGlobalSettings();

                // Runs before LoadWorksheets, so the explorers are already docked when the
                // worksheets are added as documents.
                RestoreDockLayout();

                WELSAVOUiController.LoadWorksheets(WELSAVOConstants.Paths.WELSAVO_OPEN_WORKSHEETS_METAINFO, true);
                // If nothing was restored, one empty worksheet is created, and it is named
                // "Worksheet 1" because the counter starts at 0.
                if (GetWorksheets().Length == 0)
                {
                    CreateWorksheet(NextWorksheetName());
                }

                // The DDE server checks the package itself.
                if (WELSAVOGlobals.uiConfigCache.DDEEnabled)
                {
                    WELSAVOGlobals.ddeServer.Start();
                }

                // Shows the status the feed already has, since Connected or Stopped events raised
                // before this point did nothing visible.
                UpdateFeedStatus();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Puts the explorers back where the user left them (LastClosingDockLayout.xml, written
        /// with the worksheets on close). Explorers missing from it, or all of them on a first
        /// start, go to their default places.
        /// </summary>
        private void RestoreDockLayout()
        {
            string layoutPath = WELSAVOConstants.Paths.GetUserSettingPath(WELSAVOConstants.Paths.WELSAVO_LAST_CLOSING_LAYOUT_FILE);
            bool restored = false;
            if (File.Exists(layoutPath))
            {
                try
                {
                    // The loader calls GetContentFromPersistString for each saved entry and skips
                    // entries that map to null. If it throws, restored stays false and the default
                    // placement below is used.
                    centralDockManager.LoadFromXml(layoutPath, new DeserializeDockContent(GetContentFromPersistString));
                    restored = true;
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            if (!restored)
            {
                // Explorers stacked on the left, feed status and alerts side by side at the
                // bottom, symbols on the right.
                marketFeaturesExplorerDockableForm.Show(centralDockManager, DockState.DockLeft);
                // Each 0.5 split halves the pane below it: market features keeps half the left
                // side, and news and favorites get a quarter each.
                newsExplorerDockableForm.Show(marketFeaturesExplorerDockableForm.Pane, DockAlignment.Bottom, 0.5);
                favoritesExplorerDockableForm.Show(newsExplorerDockableForm.Pane, DockAlignment.Bottom, 0.5);
                bcfStatusDockableForm.Show(centralDockManager, DockState.DockBottom);
                if (alertEnabled)
                {
                    // The alerts take the right 65% of the bottom pane, which leaves 35% for feed
                    // status.
                    alertsSummaryDockableForm.Show(bcfStatusDockableForm.Pane, DockAlignment.Right, 0.65);
                }
                if (quickCounterSearchEnabled)
                {
                    symbolsExplorerDockableForm.Show(centralDockManager, DockState.DockRight);
                }
                // Skips the pass below, which only places panels the layout file did not cover.
                return;
            }

            // Panels the saved layout does not hold yet
            ShowToolWindow(marketFeaturesExplorerDockableForm, DockState.DockLeft, false);
            ShowToolWindow(newsExplorerDockableForm, DockState.DockLeft, false);
            ShowToolWindow(favoritesExplorerDockableForm, DockState.DockLeft, false);
            ShowToolWindow(bcfStatusDockableForm, DockState.DockBottom, false);
            if (alertEnabled)
            {
                ShowToolWindow(alertsSummaryDockableForm, DockState.DockBottom, false);
            }
            if (quickCounterSearchEnabled)
            {
                ShowToolWindow(symbolsExplorerDockableForm, DockState.DockRight, false);
            }
        }

        /// <summary>
        /// Maps the persist strings of the saved layout (WELSAVODockableForm) to the explorers.
        /// Worksheets are left to LoadWorksheets, which rebuilds them from their templates, and
        /// panels outside the package are left out.
        /// </summary>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            // Each case must match the persist string the dock form wrote to the layout file. An
            // unmatched name returns null, the saved entry is dropped, and the panel then goes to
            // its default place.
            switch (persistString)
            {
                case "WELSAVOMarketFeaturesExplorer":
                    return marketFeaturesExplorerDockableForm;
                case "WELSAVONewsExplorer":
                    return newsExplorerDockableForm;
                case "WELSAVOFavoritesExplorer":
                    return favoritesExplorerDockableForm;
                case "FISBCFStatusView":
                    return bcfStatusDockableForm;
                case "WELSAVOSymbolsExplorer":
                    // Outside the package, the saved entry is dropped, and the flag check in
                    // RestoreDockLayout also keeps the panel from being placed by default.
                    return quickCounterSearchEnabled ? symbolsExplorerDockableForm : null;
                case "WELSAVOAlertsSummary":
                    return alertEnabled ? alertsSummaryDockableForm : null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Saves the user settings (worksheets and dock layout among them) and stops the feed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The base call raises FormClosing, and a handler may set Cancel there. Checking
            // afterwards means a cancelled close saves nothing and leaves the feed running.
            base.OnFormClosing(e);
            if (e.Cancel)
            {
                return;
            }
            try
            {
                // A failed save is logged, and the feed is still stopped below.
                WELSAVOGlobals.userDataCache.SaveUserSettings();
                WELSAVOGlobals.userDataCache.SaveUserGridViewStyle();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            WELSAVOGlobals.StopBCFHandler();
        }

        #endregion

        #region Worksheets and views

        /// <summary>
        /// Opens a new, empty worksheet document.
        /// </summary>
        public void newWorksheet(string name)
        {
            // Uses the caller's name and does not advance the worksheet counter.
            CreateWorksheet(name);
        }

        private WELSAVODockableForm CreateWorksheet(string name)
        {
            WELSAVODockableForm worksheet = new WELSAVODockableForm(new WELSAVOWorksheetBasePanel());
            worksheet.Text = name;
            worksheet.TabText = name;
            // Worksheets can only sit in the document area or float; they cannot dock beside the
            // explorers.
            worksheet.DockAreas = DockAreas.Document | DockAreas.Float;
            worksheet.Show(centralDockManager, DockState.Document);
            return worksheet;
        }

        private string NextWorksheetName()
        {
            // Pre-increment, so the first call gives "Worksheet 1" and the next gives "Worksheet
            // 2".
            return "Worksheet " + (++worksheetNumber);
        }

        private WELSAVODockableForm[] GetWorksheets()
        {
            // Keeps only documents whose child is a worksheet base panel, in the dock panel's
            // document order. With no worksheets the array is empty, never null.
            System.Collections.Generic.List<WELSAVODockableForm> worksheets = new System.Collections.Generic.List<WELSAVODockableForm>();
            foreach (IDockContent content in centralDockManager.DocumentsToArray())
            {
                WELSAVODockableForm form = content as WELSAVODockableForm;
                if (form != null && form.ChildControl is WELSAVOWorksheetBasePanel)
                {
                    worksheets.Add(form);
                }
            }
            return worksheets.ToArray();
        }

        /// <summary>
        /// The worksheet being worked on: the active document, else the first worksheet.
        /// </summary>
        private WELSAVODockableForm GetActiveWorksheet()
        {
            // If the active document is not a worksheet, or nothing is active, the first worksheet
            // is used. Null comes back only when no worksheet is open.
            WELSAVODockableForm active = DockUtils.GetActiveDocument(centralDockManager) as WELSAVODockableForm;
            if (active != null && active.ChildControl is WELSAVOWorksheetBasePanel)
            {
                return active;
            }
            WELSAVODockableForm[] worksheets = GetWorksheets();
            return worksheets.Length > 0 ? worksheets[0] : null;
        }

        /// <summary>
        /// Opens the view at uri titled viewName in panel, or, with no panel, in the selected
        /// empty cell of the active worksheet or in that worksheet if it is still empty, else in a
        /// new worksheet. Without the multiple
        /// worksheets feature the one worksheet is reused: the view goes into its selected cell,
        /// or fills it. Returns the view control, null when the view is not available.
        /// </summary>
        public Control NewView(WELSAVOWorksheetBasePanel panel, string viewName, string uri)
        {
            try
            {
                WELSAVODockableForm newWorksheetForm = null;
                if (panel == null)
                {
                    // With no target panel given, the checks below run in order.
                    WELSAVODockableForm worksheet = GetActiveWorksheet();
                    WELSAVOWorksheetBasePanel selected = WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel;
                    // The selected panel is held statically, so it can belong to a disposed cell
                    // or to another worksheet. It is used only if it is alive and inside this
                    // worksheet.
                    bool selectedInWorksheet = worksheet != null && selected != null && !selected.IsDisposed && worksheet.Contains(selected);

                    // First choice is the selected cell, if it has no view yet.
                    if (selectedInWorksheet && selected.ChildControl == null)
                    {
                        panel = selected;
                    }
                    else if (worksheet != null && ((WELSAVOWorksheetBasePanel)worksheet.ChildControl).ChildControl == null)
                    {
                        // A worksheet with nothing in it yet takes the view.
                        panel = (WELSAVOWorksheetBasePanel)worksheet.ChildControl;
                    }
                    else if (worksheet == null || WELSAVOGlobals.packageManager.WorksheetMultipleEnabled)
                    {
                        newWorksheetForm = CreateWorksheet(viewName);
                        panel = (WELSAVOWorksheetBasePanel)newWorksheetForm.ChildControl;
                    }
                    else
                    {
                        // Single-worksheet case: the view goes into the selected cell, or into the
                        // root panel, and takes the place of the view already there. Activate
                        // brings the worksheet forward, since it may have been picked only as the
                        // first one.
                        panel = selectedInWorksheet ? selected : (WELSAVOWorksheetBasePanel)worksheet.ChildControl;
                        worksheet.Activate();
                    }
                }

                // Same order as the worksheet templates: the container goes into the panel, then
                // the view is made for it.
                WELSAVOWorksheetViewContainer viewContainer = new WELSAVOWorksheetViewContainer(panel, viewName, null);
                // Returns null when the view is not available.
                Control view = WELSAVOUiController.GetViewControl(uri, viewName, viewContainer);
                viewContainer.ChildControl = view;

                if (view == null)
                {
                    // On failure, a worksheet made for this call is closed again. A reused cell is
                    // cleared, so it is left empty.
                    if (newWorksheetForm != null)
                    {
                        newWorksheetForm.Close();
                    }
                    else
                    {
                        panel.SetChildControlDisposeOld(null);
                    }
                    MessageBox.Show(this, "\"" + viewName + "\" is not available with your subscription package.", "WELSAVO", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                // Selecting the panel makes later split, delete and save-view commands act on the
                // new view.
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(panel);
                view.Focus();
                return view;
            }
            catch (Exception ex)
            {
                // An exception is only logged, and the caller gets null as for an unavailable
                // view, but with no message box.
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        void explorer_NewView(object sender, EventArgs e)
        {
            // The cast requires every subscribed explorer to raise NewView with NewViewEventArgs;
            // any other EventArgs throws InvalidCastException here. The view goes through the
            // panel choice in NewView.
            NewViewEventArgs args = (NewViewEventArgs)e;
            NewView(null, args.Text, args.Uri);
        }

        #endregion

        #region Notices from the feed

        /// <summary>
        /// Shows ServerDateTime in the status bar.
        /// </summary>
        public void RefreshServerDateTime()
        {
            // From another thread the call is queued and returns; the queued call comes back in
            // here on the window thread and sets the label. Shows day, month, four-digit year and
            // 24-hour time.
            if (!RunOnWindowThread(new MethodInvoker(RefreshServerDateTime)))
            {
                return;
            }
            serverTimeStatusLabel.Text = "Server time: " + serverDateTime.ToString("dd/MM/yyyy HH:mm:ss");
        }

        /// <summary>
        /// Adds a notice to the flash news window.
        /// </summary>
        public void NewFlashNews(string news)
        {
            // The timestamp is taken when the queued call runs on the window thread, not when the
            // notice arrived.
            if (!RunOnWindowThread(new Action<string>(NewFlashNews), news))
            {
                return;
            }
            flashNewsWindow.AddNews(DateTime.Now, news);
        }

        /// <summary>
        /// Places the flash news window on its first showing and later only brings it forward. Any
        /// thread may call this; the work is queued to the window thread.
        /// </summary>
        public void ShowFlashNewsWindow()
        {
            if (!RunOnWindowThread(new MethodInvoker(ShowFlashNewsWindow)))
            {
                return;
            }
            if (!flashNewsWindow.Visible)
            {
                // Bottom right corner of the window, above the status bar
                Rectangle area = this.RectangleToScreen(this.ClientRectangle);
                // For example, with a client area whose screen right edge is 1920 and bottom is
                // 1040, a 300x150 window and a 22-pixel status strip: x = 1920-300-10 = 1610 and y
                // = 1040-150-22-10 = 858. The strip height is subtracted even while the status bar
                // is hidden.
                flashNewsWindow.Location = new Point(area.Right - flashNewsWindow.Width - 10, area.Bottom - flashNewsWindow.Height - statusStrip.Height - 10);
                // Shown with this window as owner.
                flashNewsWindow.Show(this);
            }
            else
            {
                flashNewsWindow.BringToFront();
            }
        }

        /// <summary>
        /// Shows a message box; the caller goes on without waiting for it.
        /// </summary>
        public void ShowMessage(string message)
        {
            if (!RunOnWindowThread(new Action<string>(ShowMessage), message))
            {
                return;
            }
            // Called on the window thread itself, the box is modal, and this call returns only
            // after it is closed.
            MessageBox.Show(this, message, "WELSAVO Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// True when the caller is on the window's thread and should do the work itself; from any
        /// other thread the call is queued for the window's thread and false is returned. A
        /// closed window drops it.
        /// </summary>
        private bool RunOnWindowThread(Delegate method, params object[] args)
        {
            // Each public notice method passes itself as the delegate, so the queued call
            // re-enters it on the window thread and gets true. On the window thread, a disposed
            // window gets false and the caller does nothing.
            if (!InvokeRequired)
            {
                return !IsDisposed;
            }
            try
            {
                if (!IsDisposed && !Disposing)
                {
                    // BeginInvoke returns without waiting. The window can still close between the
                    // check and the call; the exception that follows is logged and the work is
                    // dropped.
                    BeginInvoke(method, args);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return false;
        }

        void bcfHandler_StatusChanged(object sender, EventArgs e)
        {
            // On the window thread it updates directly; from a feed thread RunOnWindowThread
            // queues UpdateFeedStatus itself.
            if (RunOnWindowThread(new MethodInvoker(UpdateFeedStatus)))
            {
                UpdateFeedStatus();
            }
        }

        /// <summary>
        /// Touches status bar controls, so it must run on the window thread. Stopped and any other
        /// status not listed show the red "Disconnected" state.
        /// </summary>
        private void UpdateFeedStatus()
        {
            switch (WELSAVOGlobals.bcfHandler.Status)
            {
                case FISBCFHandler.BCFHandlerStatus.Running:
                    feedStatusLabel.Image = FenneDor.Properties.Resources.greenled;
                    feedStatusLabel.Text = "Connected";
                    break;
                case FISBCFHandler.BCFHandlerStatus.Connecting:
                    feedStatusLabel.Image = FenneDor.Properties.Resources.yellowled;
                    feedStatusLabel.Text = "Connecting";
                    break;
                default:
                    feedStatusLabel.Image = FenneDor.Properties.Resources.redled;
                    feedStatusLabel.Text = "Disconnected";
                    break;
            }
        }

        #endregion

        #region Package switches

        /// <summary>
        /// This only greys out the commands. NewView asks the package manager separately.
        /// </summary>
        public void EnableMultipleWorksheets(bool enable)
        {
            newWorksheetToolStripMenuItem.Enabled = enable;
            newWorksheetToolStripButton.Enabled = enable;
        }

        public void EnableMultipleScreenSplits(bool enable)
        {
            splitHorizontallyToolStripMenuItem.Enabled = enable;
            splitVerticallyToolStripMenuItem.Enabled = enable;
            deleteViewToolStripMenuItem.Enabled = enable;
        }

        public void EnableSaveWELSAVOViewContent(bool enable)
        {
            saveViewToolStripMenuItem.Enabled = enable;
        }

        /// <summary>
        /// The quick counter search is the symbols explorer.
        /// </summary>
        public void EnableQuickCounterSearch(bool enable)
        {
            // The flag also decides whether the layout loader and the default placement include
            // the symbols panel. A panel that is already placed is hidden, which HideOnClose keeps
            // reusable; a panel never placed has a null DockPanel and is left alone.
            quickCounterSearchEnabled = enable;
            symbolsToolStripMenuItem.Enabled = enable;
            symbolsToolStripButton.Enabled = enable;
            if (!enable && symbolsExplorerDockableForm.DockPanel != null)
            {
                symbolsExplorerDockableForm.Hide();
            }
        }

        public void EnableCustomizeAppearance(bool enable)
        {
            appearanceToolStripMenuItem.Enabled = enable;
        }

        public void EnableWELSAVODownloader(bool enable)
        {
            downloaderToolStripMenuItem.Enabled = enable;
            downloaderToolStripButton.Enabled = enable;
        }

        public void EnableDDE(bool enable)
        {
            ddeToolStripMenuItem.Enabled = enable;
        }

        public void EnableAlert(bool enable)
        {
            // Same pattern as EnableQuickCounterSearch, for the alerts summary panel.
            alertEnabled = enable;
            alertsToolStripMenuItem.Enabled = enable;
            alertsToolStripButton.Enabled = enable;
            if (!enable && alertsSummaryDockableForm.DockPanel != null)
            {
                alertsSummaryDockableForm.Hide();
            }
        }

        public void EnablePortfolioManager(bool enable)
        {
            portfolioToolStripMenuItem.Enabled = enable;
            portfolioToolStripButton.Enabled = enable;
        }

        #endregion

        #region Keys

        /// <summary>
        /// Full screen and the bars answer their keys even while the menu bar is hidden.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Runs before the focused control sees the key, so these keys work while the menu bar
            // is hidden. Returning true marks the key handled, so the focused control never gets
            // these combinations.
            switch (keyData)
            {
                case Keys.F11:
                    FullScreenMode = !FullScreenMode;
                    return true;
                case Keys.Control | Keys.Shift | Keys.M:
                    MenubarVisible = !MenubarVisible;
                    return true;
                case Keys.Control | Keys.Shift | Keys.T:
                    ToolbarVisible = !ToolbarVisible;
                    return true;
                case Keys.Control | Keys.Shift | Keys.S:
                    StatusbarVisible = !StatusbarVisible;
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Menu commands

        /// <summary>
        /// Shows a docked panel; the first time at its default place.
        /// </summary>
        private void ShowToolWindow(WELSAVODockableForm form, DockState defaultState, bool activate)
        {
            // A null DockPanel means the form has never been placed, so it goes to defaultState. A
            // placed but hidden form comes back to its last place only when activate is true. With
            // activate false, a placed form is left unchanged.
            if (form.DockPanel == null)
            {
                form.Show(centralDockManager, defaultState);
            }
            else if (activate)
            {
                form.Show();
            }
            if (activate)
            {
                form.Activate();
            }
        }

        void newWorksheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the next numbered name, for example "Worksheet 3" after two earlier calls.
            CreateWorksheet(NextWorksheetName());
        }

        /// <summary>
        /// Loads a template into the active worksheet, which takes the template's name.
        /// </summary>
        void loadTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no worksheet open, a new numbered one receives the template.
            WELSAVODockableForm worksheet = GetActiveWorksheet();
            if (worksheet == null)
            {
                worksheet = CreateWorksheet(NextWorksheetName());
            }
            string name = WELSAVOUiController.LoadWorksheetTemplate((WELSAVOWorksheetBasePanel)worksheet.ChildControl);
            // An empty returned name leaves the worksheet title as it was.
            if (name != "")
            {
                worksheet.Text = name;
                worksheet.TabText = name;
            }
        }

        void saveTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVODockableForm worksheet = GetActiveWorksheet();
            if (worksheet != null)
            {
                // The template is saved under the worksheet's tab title.
                WELSAVOUiController.SaveWorksheetTemplate((WELSAVOWorksheetBasePanel)worksheet.ChildControl, worksheet.TabText);
            }
        }

        /// <summary>
        /// Saves the content of the view in the selected cell to a file.
        /// </summary>
        void saveViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                WELSAVOWorksheetBasePanel selected = WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel;
                // Walks from the selected cell to its container to its view. A missing or disposed
                // cell, an empty cell, or a view that is not an IFISWorksheetView all end in the
                // prompt.
                WELSAVOWorksheetViewContainer container = (selected == null || selected.IsDisposed) ? null : selected.ChildControl as WELSAVOWorksheetViewContainer;
                IFISWorksheetView view = (container == null) ? null : container.ChildControl as IFISWorksheetView;
                if (view == null)
                {
                    MessageBox.Show(this, "Please select a view first.", "Save View Content");
                    return;
                }
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Text files (*.txt)|*.txt|CSV files (*.csv)|*.csv|HTML files (*.htm)|*.htm|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the file name is passed on; the chosen filter index is not.
                    view.Save(dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The check marks are refreshed each time the menu opens, because the shortcut keys
            // change the same states without touching these items.
            quotesTickerToolStripMenuItem.Checked = quotesTicker.Visible;
            menubarToolStripMenuItem.Checked = MenubarVisible;
            toolbarToolStripMenuItem.Checked = ToolbarVisible;
            statusbarToolStripMenuItem.Checked = StatusbarVisible;
            fullScreenToolStripMenuItem.Checked = FullScreenMode;
        }

        void marketFeaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowToolWindow(marketFeaturesExplorerDockableForm, DockState.DockLeft, true);
        }

        void newsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowToolWindow(newsExplorerDockableForm, DockState.DockLeft, true);
        }

        void favoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowToolWindow(favoritesExplorerDockableForm, DockState.DockLeft, true);
            favoritesExplorer.DoFocus();
        }

        void symbolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowToolWindow(symbolsExplorerDockableForm, DockState.DockRight, true);
        }

        void alertsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowToolWindow(alertsSummaryDockableForm, DockState.DockBottom, true);
        }

        void feedStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowToolWindow(bcfStatusDockableForm, DockState.DockBottom, true);
        }

        void flashNewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFlashNewsWindow();
        }

        void quotesTickerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            quotesTicker.Visible = !quotesTicker.Visible;
            WELSAVOGlobals.userDataCache.QuotesTickerVisible = quotesTicker.Visible;
        }

        void menubarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MenubarVisible = !MenubarVisible;
        }

        void toolbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolbarVisible = !ToolbarVisible;
        }

        void statusbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StatusbarVisible = !StatusbarVisible;
        }

        void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FullScreenMode = !FullScreenMode;
        }

        /// <summary>
        /// Lists the open worksheets below the commands, the active one checked, so any of them
        /// can be brought forward.
        /// </summary>
        void worksheetToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripItemCollection items = worksheetToolStripMenuItem.DropDownItems;
            // Removes everything after the separator left by the previous opening. For example,
            // with the separator at index 5 and three worksheets listed, Count 9 drops to 6. The
            // separator must stay in the drop-down; otherwise IndexOf returns -1 and every item is
            // removed.
            while (items.Count > items.IndexOf(worksheetListSeparator) + 1)
            {
                items.RemoveAt(items.Count - 1);
            }
            WELSAVODockableForm active = GetActiveWorksheet();
            foreach (WELSAVODockableForm worksheet in GetWorksheets())
            {
                // Tag holds the form, so the click handler can activate it directly.
                ToolStripMenuItem item = new ToolStripMenuItem(worksheet.TabText, null, new EventHandler(worksheetListItem_Click));
                item.Tag = worksheet;
                item.Checked = (worksheet == active);
                items.Add(item);
            }
        }

        /// <summary>
        /// Brings forward the worksheet stored in the clicked item's Tag.
        /// </summary>
        void worksheetListItem_Click(object sender, EventArgs e)
        {
            ((WELSAVODockableForm)((ToolStripMenuItem)sender).Tag).Activate();
        }

        void closeWorksheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closes the active worksheet, or the first one when the active document is not a
            // worksheet.
            WELSAVODockableForm worksheet = GetActiveWorksheet();
            if (worksheet != null)
            {
                worksheet.Close();
            }
        }

        void nextWorksheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DockUtils.ActivateNextDocument();
        }

        void previousWorksheetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DockUtils.ActivatePreviousDocument();
        }

        void nextCellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOWorksheetUtils.FocusNextWorksheetView();
        }

        void splitHorizontallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOWorksheetBasePanel.SplitHorizontallySelected();
        }

        void splitVerticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOWorksheetBasePanel.SplitVerticallySelected();
        }

        void deleteViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOWorksheetBasePanel.DeleteViewSelected();
        }

        void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Checked only when the user setting and the package both allow DDE.
            ddeToolStripMenuItem.Checked = WELSAVOGlobals.uiConfigCache.DDEEnabled && WELSAVOGlobals.packageManager.DDEEnabled;
            FISBCFHandler.BCFHandlerStatus status = WELSAVOGlobals.bcfHandler.Status;
            // Start is offered only from Stopped; Stop is offered in every other state, Connecting
            // included.
            startFeedToolStripMenuItem.Enabled = (status == FISBCFHandler.BCFHandlerStatus.Stopped);
            stopFeedToolStripMenuItem.Enabled = (status != FISBCFHandler.BCFHandlerStatus.Stopped);
        }

        void portfolioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through NewView's panel choice and shows the package message if the view is
            // unavailable.
            NewView(null, "Portfolio", "fisview:///portfolio/manager");
        }

        void downloaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The downloader opens with the user's default market.
            new WELSAVODialog(new WELSAVODownloader(WELSAVOGlobals.userDataCache.DefaultMarketID), "Downloader").ShowDialog(this);
        }

        void instrumentConverterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new WELSAVODialog(new WELSAVOInstrumentConverter(), "Instrument Converter").ShowDialog(this);
        }

        /// <summary>
        /// Switches the DDE server on or off; the choice is kept with the global settings.
        /// </summary>
        void ddeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles on the user setting alone. Without the package, EnableDDE has already greyed
            // out this item.
            if (WELSAVOGlobals.uiConfigCache.DDEEnabled)
            {
                WELSAVOGlobals.ddeServer.Stop();
                WELSAVOGlobals.uiConfigCache.DDEEnabled = false;
            }
            else
            {
                WELSAVOGlobals.ddeServer.Start();
                WELSAVOGlobals.uiConfigCache.DDEEnabled = true;
            }
        }

        void startFeedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WELSAVOGlobals.StartBCFHandler();
            // Shows the status right after the start call; the Connected event updates the label
            // again later.
            UpdateFeedStatus();
        }

        void stopFeedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the wait cursor while StopBCFHandler runs. The label is updated by the Stopped
            // event, not here.
            Cursor = Cursors.WaitCursor;
            WELSAVOGlobals.StopBCFHandler();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Edits the default look of new views, which the explorers share.
        /// </summary>
        void appearanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Data.Ui.WELSAVOGridViewStyle style = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle;
            // The dialog starts from the shared default style's current values.
            AppearanceSettings appearanceSettings = new AppearanceSettings(style.Font, style.BackColor, style.BackColor2, style.ForeColor, style.GridColor, style.SelectionColor);
            appearanceSettings.Apply += new EventHandler(appearanceSettings_Apply);
            new WELSAVODialog(appearanceSettings, "Default Appearance").ShowDialog(this);
        }

        void appearanceSettings_Apply(object sender, EventArgs e)
        {
            AppearanceSettings appearanceSettings = (AppearanceSettings)sender;
            // Writes into the same style object the cache holds, so views created later pick up
            // the new defaults. The explorers then reapply it, and the settings control's parent
            // is disposed.
            Data.Ui.WELSAVOGridViewStyle style = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle;
            style.Font = appearanceSettings.Font;
            style.BackColor = appearanceSettings.BackColor;
            style.BackColor2 = appearanceSettings.BackColor2;
            style.ForeColor = appearanceSettings.ForeColor;
            style.GridColor = appearanceSettings.GridColor;
            style.SelectionColor = appearanceSettings.SelectionColor;
            marketFeaturesExplorer.ReapplyStyle();
            ((WELSAVOMarketFeaturesExplorer)newsExplorerDockableForm.ChildControl).ReapplyStyle();
            favoritesExplorer.ReapplyStyle();
            appearanceSettings.Parent.Dispose();
        }

        void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new WELSAVODialog(new WELSAVOSettings(), "Settings").ShowDialog(this);
        }

        void restoreFactorySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a Yes answer restores the factory settings.
            if (MessageBox.Show(this, "Restore the factory settings of all grids?", "Restore Factory Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                WELSAVOGlobals.RestoreFactorySettings();
            }
        }

        void registerChartingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks the globals to register the charting component with true passed as given.
            WELSAVOGlobals.RegisterStockChartX(true);
        }

        #endregion
    }
}
