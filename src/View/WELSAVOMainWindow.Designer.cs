namespace FenneDor.View
{
    partial class WELSAVOMainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private System.Windows.Forms.ToolStripMenuItem AddMenuItem(System.Windows.Forms.ToolStripMenuItem menu, string text, System.EventHandler click, System.Windows.Forms.Keys shortcutKeys = System.Windows.Forms.Keys.None)
        {
            System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem(text);
            item.Click += click;
            // Mono's menus take the shortcut keys of an item only when it is added with them.
            item.ShortcutKeys = shortcutKeys;
            menu.DropDownItems.Add(item);
            return item;
        }

        private System.Windows.Forms.ToolStripButton AddToolButton(string text, string toolTip, System.Drawing.Image image, System.EventHandler click)
        {
            System.Windows.Forms.ToolStripButton button = new System.Windows.Forms.ToolStripButton(text, image, click);
            button.ToolTipText = toolTip;
            button.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.toolStrip.Items.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.centralDockManager = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.feedStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.userStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.serverTimeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&File");
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&View");
            this.worksheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Worksheet");
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Tools");
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileToolStripMenuItem
            // 
            this.newWorksheetToolStripMenuItem = AddMenuItem(this.fileToolStripMenuItem, "&New Worksheet", new System.EventHandler(this.newWorksheetToolStripMenuItem_Click), System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.newWorksheetToolStripMenuItem.Image = FenneDor.Properties.Resources.filenew;
            this.loadTemplateToolStripMenuItem = AddMenuItem(this.fileToolStripMenuItem, "&Load Worksheet Template...", new System.EventHandler(this.loadTemplateToolStripMenuItem_Click));
            this.loadTemplateToolStripMenuItem.Image = FenneDor.Properties.Resources.fileopen;
            this.saveTemplateToolStripMenuItem = AddMenuItem(this.fileToolStripMenuItem, "&Save Worksheet Template...", new System.EventHandler(this.saveTemplateToolStripMenuItem_Click));
            this.saveTemplateToolStripMenuItem.Image = FenneDor.Properties.Resources.filesave;
            this.saveViewToolStripMenuItem = AddMenuItem(this.fileToolStripMenuItem, "Save &View Content...", new System.EventHandler(this.saveViewToolStripMenuItem_Click));
            this.saveViewToolStripMenuItem.Image = FenneDor.Properties.Resources.save_all;
            this.fileToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.exitToolStripMenuItem = AddMenuItem(this.fileToolStripMenuItem, "E&xit", new System.EventHandler(this.exitToolStripMenuItem_Click));
            this.exitToolStripMenuItem.Image = FenneDor.Properties.Resources.exit;
            // 
            // viewToolStripMenuItem
            // 
            this.marketFeaturesToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "&Market Features", new System.EventHandler(this.marketFeaturesToolStripMenuItem_Click));
            this.marketFeaturesToolStripMenuItem.Image = FenneDor.Properties.Resources.market_explorer;
            this.newsToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "&News", new System.EventHandler(this.newsToolStripMenuItem_Click));
            this.newsToolStripMenuItem.Image = FenneDor.Properties.Resources.news;
            this.favoritesToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "&Favorites", new System.EventHandler(this.favoritesToolStripMenuItem_Click));
            this.favoritesToolStripMenuItem.Image = FenneDor.Properties.Resources.favorite;
            this.symbolsToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "&Symbols", new System.EventHandler(this.symbolsToolStripMenuItem_Click));
            this.symbolsToolStripMenuItem.Image = FenneDor.Properties.Resources.filefind;
            this.alertsToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "&Alerts", new System.EventHandler(this.alertsToolStripMenuItem_Click));
            this.alertsToolStripMenuItem.Image = FenneDor.Properties.Resources.alarmd;
            this.feedStatusToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "Feed S&tatus", new System.EventHandler(this.feedStatusToolStripMenuItem_Click));
            this.feedStatusToolStripMenuItem.Image = FenneDor.Properties.Resources.connectivity;
            this.flashNewsToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "Flash N&ews", new System.EventHandler(this.flashNewsToolStripMenuItem_Click));
            this.flashNewsToolStripMenuItem.Image = FenneDor.Properties.Resources.announcements;
            this.quotesTickerToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "&Quotes Ticker", new System.EventHandler(this.quotesTickerToolStripMenuItem_Click));
            this.quotesTickerToolStripMenuItem.Image = FenneDor.Properties.Resources.Quotes;
            this.viewToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.menubarToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "Menu Bar", new System.EventHandler(this.menubarToolStripMenuItem_Click));
            this.menubarToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+M";
            this.toolbarToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "Tool Bar", new System.EventHandler(this.toolbarToolStripMenuItem_Click));
            this.toolbarToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+T";
            this.statusbarToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "Status Bar", new System.EventHandler(this.statusbarToolStripMenuItem_Click));
            this.statusbarToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+S";
            this.fullScreenToolStripMenuItem = AddMenuItem(this.viewToolStripMenuItem, "F&ull Screen", new System.EventHandler(this.fullScreenToolStripMenuItem_Click));
            this.fullScreenToolStripMenuItem.ShortcutKeyDisplayString = "F11";
            this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewToolStripMenuItem_DropDownOpening);
            // 
            // worksheetToolStripMenuItem
            // 
            this.closeWorksheetToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "C&lose Worksheet", new System.EventHandler(this.closeWorksheetToolStripMenuItem_Click), System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W);
            this.closeWorksheetToolStripMenuItem.Image = FenneDor.Properties.Resources.tab_remove;
            this.worksheetToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.nextWorksheetToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "Ne&xt Worksheet", new System.EventHandler(this.nextWorksheetToolStripMenuItem_Click), System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.PageDown);
            this.nextWorksheetToolStripMenuItem.Image = FenneDor.Properties.Resources.forward;
            this.previousWorksheetToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "&Previous Worksheet", new System.EventHandler(this.previousWorksheetToolStripMenuItem_Click), System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.PageUp);
            this.previousWorksheetToolStripMenuItem.Image = FenneDor.Properties.Resources.back;
            this.nextCellToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "Next &Cell", new System.EventHandler(this.nextCellToolStripMenuItem_Click), System.Windows.Forms.Keys.F6);
            this.worksheetToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.splitHorizontallyToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "Split &Horizontally", new System.EventHandler(this.splitHorizontallyToolStripMenuItem_Click));
            this.splitHorizontallyToolStripMenuItem.Image = FenneDor.Properties.Resources.view_right;
            this.splitVerticallyToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "Split &Vertically", new System.EventHandler(this.splitVerticallyToolStripMenuItem_Click));
            this.splitVerticallyToolStripMenuItem.Image = FenneDor.Properties.Resources.view_top_bottom;
            this.deleteViewToolStripMenuItem = AddMenuItem(this.worksheetToolStripMenuItem, "&Delete View", new System.EventHandler(this.deleteViewToolStripMenuItem_Click));
            this.deleteViewToolStripMenuItem.Image = FenneDor.Properties.Resources.view_remove;
            this.worksheetListSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.worksheetToolStripMenuItem.DropDownItems.Add(this.worksheetListSeparator);
            this.worksheetToolStripMenuItem.DropDownOpening += new System.EventHandler(this.worksheetToolStripMenuItem_DropDownOpening);
            // 
            // toolsToolStripMenuItem
            // 
            this.portfolioToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "&Portfolio", new System.EventHandler(this.portfolioToolStripMenuItem_Click));
            this.portfolioToolStripMenuItem.Image = FenneDor.Properties.Resources.portfolio;
            this.downloaderToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "&Downloader...", new System.EventHandler(this.downloaderToolStripMenuItem_Click));
            this.downloaderToolStripMenuItem.Image = FenneDor.Properties.Resources.download;
            this.instrumentConverterToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "&Instrument Converter...", new System.EventHandler(this.instrumentConverterToolStripMenuItem_Click));
            this.instrumentConverterToolStripMenuItem.Image = FenneDor.Properties.Resources.rotate;
            this.ddeToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "DD&E Server", new System.EventHandler(this.ddeToolStripMenuItem_Click));
            this.toolsToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.startFeedToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "&Start Feed", new System.EventHandler(this.startFeedToolStripMenuItem_Click));
            this.startFeedToolStripMenuItem.Image = FenneDor.Properties.Resources.player_play;
            this.stopFeedToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "S&top Feed", new System.EventHandler(this.stopFeedToolStripMenuItem_Click));
            this.stopFeedToolStripMenuItem.Image = FenneDor.Properties.Resources.player_stop;
            this.toolsToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
            this.appearanceToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "Default &Appearance...", new System.EventHandler(this.appearanceToolStripMenuItem_Click));
            this.settingsToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "S&ettings...", new System.EventHandler(this.settingsToolStripMenuItem_Click));
            this.settingsToolStripMenuItem.Image = FenneDor.Properties.Resources.settings;
            this.restoreFactorySettingsToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "&Restore Factory Settings...", new System.EventHandler(this.restoreFactorySettingsToolStripMenuItem_Click));
            this.registerChartingToolStripMenuItem = AddMenuItem(this.toolsToolStripMenuItem, "Register &Charting Module", new System.EventHandler(this.registerChartingToolStripMenuItem_Click));
            this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpening);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.worksheetToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.TabIndex = 0;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.TabIndex = 1;
            this.newWorksheetToolStripButton = AddToolButton("New", "New Worksheet", FenneDor.Properties.Resources.filenew, new System.EventHandler(this.newWorksheetToolStripMenuItem_Click));
            AddToolButton("Open", "Load Worksheet Template", FenneDor.Properties.Resources.fileopen, new System.EventHandler(this.loadTemplateToolStripMenuItem_Click));
            AddToolButton("Save", "Save Worksheet Template", FenneDor.Properties.Resources.filesave, new System.EventHandler(this.saveTemplateToolStripMenuItem_Click));
            this.toolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            AddToolButton("Markets", "Market Features", FenneDor.Properties.Resources.market_explorer, new System.EventHandler(this.marketFeaturesToolStripMenuItem_Click));
            AddToolButton("News", "News", FenneDor.Properties.Resources.news, new System.EventHandler(this.newsToolStripMenuItem_Click));
            AddToolButton("Favorites", "Favorites", FenneDor.Properties.Resources.favorite, new System.EventHandler(this.favoritesToolStripMenuItem_Click));
            this.symbolsToolStripButton = AddToolButton("Symbols", "Symbols", FenneDor.Properties.Resources.filefind, new System.EventHandler(this.symbolsToolStripMenuItem_Click));
            this.toolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            this.portfolioToolStripButton = AddToolButton("Portfolio", "Portfolio", FenneDor.Properties.Resources.portfolio, new System.EventHandler(this.portfolioToolStripMenuItem_Click));
            this.alertsToolStripButton = AddToolButton("Alerts", "Alerts", FenneDor.Properties.Resources.alarmd, new System.EventHandler(this.alertsToolStripMenuItem_Click));
            this.downloaderToolStripButton = AddToolButton("Downloader", "Downloader", FenneDor.Properties.Resources.download, new System.EventHandler(this.downloaderToolStripMenuItem_Click));
            this.toolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            AddToolButton("Settings", "Settings", FenneDor.Properties.Resources.settings, new System.EventHandler(this.settingsToolStripMenuItem_Click));
            AddToolButton("Exit", "Exit", FenneDor.Properties.Resources.exit, new System.EventHandler(this.exitToolStripMenuItem_Click));
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.feedStatusLabel,
            this.userStatusLabel,
            this.serverTimeStatusLabel});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 3;
            // 
            // feedStatusLabel
            // 
            this.feedStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.feedStatusLabel.Name = "feedStatusLabel";
            this.feedStatusLabel.Image = FenneDor.Properties.Resources.yellowled;
            this.feedStatusLabel.Text = "Connecting";
            this.feedStatusLabel.DoubleClick += new System.EventHandler(this.feedStatusToolStripMenuItem_Click);
            // 
            // userStatusLabel
            // 
            this.userStatusLabel.Name = "userStatusLabel";
            this.userStatusLabel.Spring = true;
            this.userStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // serverTimeStatusLabel
            // 
            this.serverTimeStatusLabel.Name = "serverTimeStatusLabel";
            this.serverTimeStatusLabel.Image = FenneDor.Properties.Resources.watch;
            this.serverTimeStatusLabel.Text = "Server time: --";
            // 
            // centralDockManager
            // 
            this.centralDockManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centralDockManager.DockLeftPortion = 0.2D;
            this.centralDockManager.DockRightPortion = 0.2D;
            this.centralDockManager.DockBottomPortion = 0.2D;
            this.centralDockManager.Name = "centralDockManager";
            this.centralDockManager.TabIndex = 2;
            // 
            // WELSAVOMainWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.centralDockManager);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = FenneDor.Properties.Resources.fisicon_32x32;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "WELSAVOMainWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The central dock panel. DockUtils reads this field; the rest of src uses the property.
        /// </summary>
        public WeifenLuo.WinFormsUI.Docking.DockPanel centralDockManager;

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel feedStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel userStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel serverTimeStatusLabel;

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newWorksheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem marketFeaturesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem favoritesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem symbolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alertsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem feedStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flashNewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quotesTickerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menubarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fullScreenToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem worksheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeWorksheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextWorksheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previousWorksheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nextCellToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitHorizontallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitVerticallyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator worksheetListSeparator;

        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem portfolioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem instrumentConverterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ddeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startFeedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopFeedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appearanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreFactorySettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerChartingToolStripMenuItem;

        private System.Windows.Forms.ToolStripButton newWorksheetToolStripButton;
        private System.Windows.Forms.ToolStripButton symbolsToolStripButton;
        private System.Windows.Forms.ToolStripButton portfolioToolStripButton;
        private System.Windows.Forms.ToolStripButton alertsToolStripButton;
        private System.Windows.Forms.ToolStripButton downloaderToolStripButton;
    }
}
