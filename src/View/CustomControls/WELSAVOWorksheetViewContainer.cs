/*
 * Hosts one worksheet view inside a tool strip container and gives it a title bar with a title, a
 * busy image, a close button and an options menu. The menu items for load, save, DDE export,
 * appearance and zoom pass their work to the hosted view through IFISWorksheetView. Title bar
 * visibility follows a global UI setting. In auto-hide mode, mouse enter and leave events on the
 * container, the title bar and the view drive a timer that hides the bar. Drags go to a details
 * view when it is hosted and to the base panel otherwise, and clicks select that base panel. The
 * protected constructor builds the controls first; the public one then attaches the panel, title
 * and child and wires the handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using FenneDor.Commons.Exceptions;
using FenneDor.Globals;
using FenneDor.View.CustomControls.Worksheet;
using FenneDor.Data.Ui;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;

namespace FenneDor.View.CustomControls
{
    public class WELSAVOWorksheetViewContainer : ToolStripContainer, IFISWorksheetViewContainer
    {
        /// <summary>
        /// Whenever this property is set, the current child also gets the new panel if it is a
        /// worksheet view, so container and child hold the same panel. The ChildControl setter
        /// passes it on the same way to a newly set child.
        /// </summary>
        public WELSAVOWorksheetBasePanel WorksheetBasePanel
        {
            get
            {
                return worksheetBasePanel;
            }
            set
            {
                worksheetBasePanel = value;
                // The view forwards the drops it does not take to the panel the container is in.
                if (childControl is IFISWorksheetView)
                    ((IFISWorksheetView)childControl).WorksheetBasePanel = value;
            }
        }
        
        /// <summary>
        /// The drag handlers send any event they do not take to this panel, and the click handlers
        /// select it. While it is null, those handlers throw and the error is only logged.
        /// </summary>
        private WELSAVOWorksheetBasePanel worksheetBasePanel;
        
        private Control childControl;
        
        /// <summary>
        /// Busy is nothing more than whether the wait image in the title bar is visible.
        /// </summary>
        public bool Busy
        {
            get
            {
                return busyToolStripLabel.Visible;
            }
            set
            {
                busyToolStripLabel.Visible = value;
            }
        }

        bool titleBarEnabled;
        /// <summary>
        /// The flag gates the auto-hide path: the mouse handlers and the timer tick act only while
        /// it is true. The public constructor writes the field directly, so the setter, which also
        /// hides the bar, does not run there.
        /// </summary>
        public bool TitleBarEnabled
        {
            get
            {
                return titleBarEnabled;
            }
            set
            {
                titleBarEnabled = value;
                titleBar.Visible = false;
            }
        }

        /// <summary>
        /// Swaps the hosted view. The old view is removed from the content panel. The new one is
        /// docked to fill it, given the base panel and wired for keys, mouse and title bar setting
        /// changes. The menu items then follow whether a child is present.
        /// </summary>
        public Control ChildControl
        {
            get
            {
                return childControl;
            }
            set
            {
                try
                {
                    if (childControl != null)
                    {
                        // Mono's grids select their first row again when they leave the cell, which
                        // would change the selected instrument the new view is opened for.
                        Data.Market.Instrument selected = WELSAVOGlobals.userDataCache.SelectedInstrument;
                        ContentPanel.Controls.Remove(childControl);
                        WELSAVOGlobals.userDataCache.SelectedInstrument = selected;
                    }
                    childControl = value;
                    if (value != null)
                    {
                        // If the child is not an IFISWorksheetView, this cast throws after the
                        // field has already been set. The rest of the setup is skipped and the
                        // exception is only logged.
                        IFISWorksheetView childView = (IFISWorksheetView)childControl;
                        childView.WorksheetBasePanel = worksheetBasePanel;
                        childControl.Dock = DockStyle.Fill;
                        ContentPanel.Controls.Add(childControl);
                        childControl.KeyPress += 
                            new System.Windows.Forms.KeyPressEventHandler(WELSAVOWorksheetViewContainer_KeyPress);
                        childControl.MouseLeave +=
                            new EventHandler(WELSAVOWorksheetViewContainer_MouseLeave);
                        childControl.MouseEnter += 
                            new EventHandler(WELSAVOWorksheetViewContainer_MouseEnter);
                        childControl.MouseClick +=
                            new MouseEventHandler(childControl_MouseClick);
                        // Removing the handler before adding it keeps a single subscription on the
                        // global event when the child is replaced more than once.
                        WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibilityChanged
                            -= new EventHandler(uiConfigCache_WELSAVOWorksheetViewTitlebarVisibilityChanged);
                        WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibilityChanged
                            += new EventHandler(uiConfigCache_WELSAVOWorksheetViewTitlebarVisibilityChanged);
                        // Save and appearance are enabled only when the package allows them, while
                        // the zoom items need only a child. The public constructor later sets
                        // save, load and appearance again from the same flags.
                        if (WELSAVOGlobals.packageManager.SaveViewContentEnabled)
                            saveToolStripMenuItem.Enabled = true;
                        if (WELSAVOGlobals.packageManager.CustomizeAppearanceEnabled)
                            appearanceToolStripMenuItem.Enabled = true;
                        zoomInToolStripMenuItem.Enabled = true;
                        zoomOutToolStripMenuItem.Enabled = true;
                        resetZoomToolStripMenuItem.Enabled = true;

                        // IsSubclassOf is strict, so only types derived from
                        // WELSAVOStandardDataGridView turn on the export item, not that class
                        // itself. This setter only ever turns the item on.
                        if (childControl.GetType().IsSubclassOf(typeof(FenneDor.View.WELSAVOStandardDataGridView)))
                            EnableDDEExportFormulaeMenuItem = true;
                    }
                    else
                    {
                        // With no child, every item that acts on the child is turned off. The load
                        // and export items are left as they were.
                        saveToolStripMenuItem.Enabled = false;
                        appearanceToolStripMenuItem.Enabled = false;
                        zoomInToolStripMenuItem.Enabled = false;
                        zoomOutToolStripMenuItem.Enabled = false;
                        resetZoomToolStripMenuItem.Enabled = false;
                    }
                }
                catch (Exception x)
                {
                    WELSAVOExceptions.LogToConsole(x);
                }
            }
        }
        /// <summary>
        /// Runs whenever the global title bar mode changes. It is subscribed once a child has been
        /// set.
        /// </summary>
        void uiConfigCache_WELSAVOWorksheetViewTitlebarVisibilityChanged(object sender, EventArgs e)
        {
            SetTitlebarVisibility();
        }
        /// <summary>
        /// Maps the global mode onto the title bar. A child of exactly
        /// WELSAVOScoreBoardDataGridView is skipped, so its bar keeps its current state. For
        /// auto-hide only the interval is set here, and the mouse leave handler starts the timer. A
        /// setting of 3 seconds gives 3000 ms, and zero or less gives 10 ms.
        /// </summary>
        void SetTitlebarVisibility()
        {
            try
            {
                if (ChildControl != null && ChildControl.GetType() == typeof(WELSAVOScoreBoardDataGridView))
                    return;
                switch (WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility)
                {
                    case WELSAVOWorksheetViewTitlebarVisibility.AlwaysVisible:
                        titleBar.Visible = true;
                        break;
                    case WELSAVOWorksheetViewTitlebarVisibility.AlwaysHidden:
                        titleBar.Visible = false;
                        break;
                    case WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds:
                        if (WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarAutoHideTime <= 0)
                            hideTitleBarTimer.Interval = 10; // hide immediately
                        else
                            hideTitleBarTimer.Interval =
                                WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarAutoHideTime * 1000;
                        break;
                }
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// A click anywhere in the child makes this container's base panel the selected one.
        /// </summary>
        void childControl_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(worksheetBasePanel);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        private void childControl_Click(object sender, EventArgs e)
        {
        }

        public string Title
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                try
                {
                    titleLabel.Text = value;
                    // The width is captured after the text changes, with AutoSize back on (a narrow
                    // cell turns it off), so it reflects the whole new title; the label is then fitted
                    // to the container's width.
                    titleLabel.AutoSize = true;
                    titleLabelPreferredWidth = titleLabel.Width;
                    WELSAVOWorksheetView_Resize(this, EventArgs.Empty);
                }
                catch (Exception x)
                {
                    WELSAVOExceptions.LogToConsole(x);
                }
            }
        }


        #region Event CloseView
        /// <summary>
        /// Raised only by the close button, with this container as sender and null event args. The
        /// container does not remove itself, so the closing is left to subscribers.
        /// </summary>
        public event EventHandler CloseView;
        #endregion

        /// <summary>
        /// The mouse leave handler clears this when the pointer leaves while a grid child is
        /// hosted, and mouse enter sets it again. The timer hides the bar only while it is false.
        /// </summary>
        private bool keepTitleBarVisible = true;
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and can change the title
        /// bar directly. Its interval starts at 5000 ms, and SetTitlebarVisibility may replace
        /// that.
        /// </summary>
        private Timer hideTitleBarTimer = new Timer();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The label width measured with AutoSize on when the title was last set, or 0 before any
        /// title. The resize handler restores the label to this width when there is room.
        /// </summary>
        private int titleLabelPreferredWidth = 0;

        private System.Windows.Forms.Panel titleBarPanel;
        private System.Windows.Forms.ToolStrip titleBar;
        private System.Windows.Forms.ToolStripLabel titleLabel;
        private System.Windows.Forms.ToolStripButton closeButton;
        private System.Windows.Forms.ToolStripDropDownButton optionsDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetZoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem appearanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel busyToolStripLabel;
        private System.Windows.Forms.ToolStripMenuItem exportDDEFormulaeToolStripMenuItem;

        /// <summary>
        /// The order matters here. The panel is set before the child, so the ChildControl setter
        /// can pass it on. The title is set before the child, so the label has its preferred width.
        /// SetTitlebarVisibility runs last, so it sees the child's type.
        /// </summary>
        public WELSAVOWorksheetViewContainer(WELSAVOWorksheetBasePanel parent, string title, Control childControl)
            : this()
        {
            try
            {
                // A null parent is accepted here, but the drag and click handlers later depend on
                // the panel.
                if (parent != null)
                    parent.SetChildControlDisposeOld(this);
                this.WorksheetBasePanel = parent;
                
                // The child gets the panel and a back reference to this container before the
                // ChildControl setter runs, and the setter then assigns the panel again.
                if (childControl != null)
                {
                    ((IFISWorksheetView)childControl).WorksheetBasePanel = parent;
                    ((IFISWorksheetView)childControl).WorksheetViewContainer = this;
                }

                this.Title = title;
                this.ChildControl = childControl;
                this.titleBarEnabled = true;
                // event handlers
                this.loadToolStripMenuItem.Click += new EventHandler(loadToolStripMenuItem_Click);
                this.saveToolStripMenuItem.Click += new EventHandler(saveToolStripMenuItem_Click);
                this.appearanceToolStripMenuItem.Click += new EventHandler(appearanceToolStripMenuItem_Click);
                this.zoomInToolStripMenuItem.Click += new EventHandler(zoomInToolStripMenuItem_Click);
                this.zoomOutToolStripMenuItem.Click += new EventHandler(zoomOutToolStripMenuItem_Click);
                this.resetZoomToolStripMenuItem.Click += new EventHandler(resetZoomToolStripMenuItem_Click);
                this.MouseLeave +=
                    new EventHandler(WELSAVOWorksheetViewContainer_MouseLeave);
                this.MouseEnter +=
                    new EventHandler(WELSAVOWorksheetViewContainer_MouseEnter);
                titleBar.MouseEnter += new EventHandler(WELSAVOWorksheetViewContainer_MouseEnter);
                titleBar.MouseLeave += new EventHandler(WELSAVOWorksheetViewContainer_MouseLeave);
                this.Resize += new EventHandler(WELSAVOWorksheetView_Resize);

                //set timer for titlebar visibility
                hideTitleBarTimer.Interval = 5000;
                // The 5000 ms default set just above is replaced by SetTitlebarVisibility below
                // when the mode is auto-hide.
                hideTitleBarTimer.Tick += new EventHandler(hideTitleBarTimer_Tick);

                // disable/enable toolbar features
                if (WELSAVOGlobals.packageManager.SaveViewContentEnabled)
                {
                    // Load follows the same package flag as save. These writes override what the
                    // ChildControl setter chose for save and appearance, even when there is no
                    // child.
                    saveToolStripMenuItem.Enabled = true;
                    loadToolStripMenuItem.Enabled = true;
                }
                else
                {
                    saveToolStripMenuItem.Enabled = false;
                    loadToolStripMenuItem.Enabled = false;
                }
                if (WELSAVOGlobals.packageManager.CustomizeAppearanceEnabled)
                    appearanceToolStripMenuItem.Enabled = true;
                else
                    appearanceToolStripMenuItem.Enabled = false;

                // The mode is applied once here, and later changes arrive through the global
                // config event.
                SetTitlebarVisibility();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Hides the bar only when it is enabled and the pointer has left, then stops the timer, so
        /// the bar hides once for each leave. If the pointer came back first, the tick does nothing
        /// and the timer keeps running until a tick finds the flag cleared.
        /// </summary>
        void hideTitleBarTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (titleBarEnabled && keepTitleBarVisible == false)
                {
                    titleBar.Visible = false;
                    hideTitleBarTimer.Stop();
                }
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// The container, its title bar and the child all share this handler. Entering any of them
        /// in auto-hide mode shows the bar and, through the flag, cancels a pending hide.
        /// </summary>
        void WELSAVOWorksheetViewContainer_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility ==
                    WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds)
                {
                    if (titleBarEnabled)
                    {
                        keepTitleBarVisible = true;
                        titleBar.Visible = true;
                    }
                }
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        void WELSAVOWorksheetViewContainer_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility ==
                    WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds)
                {
                    // Auto-hide is armed only for children derived from WELSAVODataGridView, so
                    // other views keep the bar once it is shown. With no child this throws and is
                    // only logged.
                    if (titleBarEnabled && childControl.GetType().IsSubclassOf(typeof(WELSAVODataGridView)))
                    {
                        keepTitleBarVisible = false;
                        hideTitleBarTimer.Start(); // hide after a few seconds
                    }
                }
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Builds the controls and sets up what every container needs: the export item starts
        /// hidden, the close and key handlers are added, and drops are allowed. The container and
        /// the title bar share one pair of drag handlers.
        /// </summary>
        protected WELSAVOWorksheetViewContainer()
        {
            try
            {
                InitializeComponent();
                EnableDDEExportFormulaeMenuItem = false;
                this.exportDDEFormulaeToolStripMenuItem.Click += new EventHandler(exportDDEFormulaeToolStripMenuItem_Click);
                this.closeButton.Click += new EventHandler(closeButton_Click);
                this.KeyPress += new KeyPressEventHandler(WELSAVOWorksheetViewContainer_KeyPress);
                this.AllowDrop = true;
                titleBar.AllowDrop = true;
                titleBar.DragDrop += new DragEventHandler(titleBar_DragDrop);
                titleBar.DragEnter += new DragEventHandler(titleBar_DragEnter);
                this.DragEnter += new DragEventHandler(titleBar_DragEnter);
                this.DragDrop += new DragEventHandler(titleBar_DragDrop);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Writes the child's DDE formulae to one text file. The CSV filter is set only for grid
        /// subclasses. If the file name is empty, as after cancelling the dialog, nothing is
        /// written. A child of any other type fails at the cast, and that error is only logged.
        /// </summary>
        void exportDDEFormulaeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                if (ChildControl.GetType().IsSubclassOf(typeof(WELSAVOStandardDataGridView)))
                {
                    fileDialog.AddExtension = true;
                    fileDialog.Filter = "CSV files (*.csv)|*.csv";
                }
                fileDialog.ShowDialog();
                if (fileDialog.FileName != null && fileDialog.FileName != "")
                {
                    WELSAVOStandardDataGridView view =
                        (WELSAVOStandardDataGridView)ChildControl;
                    string content = view.GetDDEFormulaeForAllCells();
                    System.IO.StreamWriter w = new System.IO.StreamWriter(fileDialog.FileName);
                    w.Write(content);
                    w.Flush();
                    w.Close();
                }
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// The item's visibility is what this property controls. The protected constructor hides
        /// it, and the ChildControl setter shows it for grid subclasses.
        /// </summary>
        public bool EnableDDEExportFormulaeMenuItem
        {
            get
            {
                return exportDDEFormulaeToolStripMenuItem.Visible;
            }
            set
            {
                exportDDEFormulaeToolStripMenuItem.Visible = value;
            }
        }

        /// <summary>
        /// A drag is accepted as a copy only when the child is exactly a WELSAVODetailsHTMLView and
        /// the data holds an Instrument. Every other case goes to the base panel's handler, which
        /// sets the effect.
        /// </summary>
        void titleBar_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (childControl != null &&
                    childControl.GetType() == typeof(WELSAVODetailsHTMLView) &&
                    e.Data.GetDataPresent(typeof(FenneDor.Data.Market.Instrument)))
                    e.Effect = DragDropEffects.Copy;
                else
                    worksheetBasePanel.WELSAVOWorksheetBasePanel_DragEnter(sender, e);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// For the details view, the Instrument in the drag data is handed to that view. Any other
        /// child, or no child, leaves the drop to the base panel.
        /// </summary>
        void titleBar_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (childControl != null &&
                    childControl.GetType() == typeof(WELSAVODetailsHTMLView))
                {
                    Data.Market.Instrument data = (Data.Market.Instrument)
                        e.Data.GetData(typeof(FenneDor.Data.Market.Instrument));
                    ((WELSAVODetailsHTMLView)childControl).SetInstrument(data);
                }
                else
                    worksheetBasePanel.WELSAVOWorksheetBasePanel_DragDrop(sender, e);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// The zoom commands cast the child to IFISWorksheetView and call it. With no child these
        /// items are disabled, and any call that still fails is only logged.
        /// </summary>
        private void resetZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IFISWorksheetView childView;
                childView = (IFISWorksheetView)ChildControl;
                childView.ResetZoom();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Follows the same path as reset zoom, and the child does the zooming.
        /// </summary>
        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IFISWorksheetView childView;
                childView = (IFISWorksheetView)ChildControl;
                childView.ZoomOut();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IFISWorksheetView childView;
                childView = (IFISWorksheetView)ChildControl;
                childView.ZoomIn();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Keeps the settings from the last appearance dialog so the Apply and Cancel handlers can
        /// reach them. Each opening of the dialog replaces it.
        /// </summary>
        AppearanceSettings appearanceSettings;
        /// <summary>
        /// Copies the child's font and colours into a settings object and shows it in a modal
        /// dialog. Apply and Cancel are hooked on the settings, not on the dialog.
        /// </summary>
        private void appearanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IFISWorksheetView childView;
                childView = (IFISWorksheetView)ChildControl;
                appearanceSettings = new AppearanceSettings(
                    childView.Font,
                    childView.BackColor,
                    childView.BackColor2,
                    childView.ForeColor,
                    childView.GridColor,
                    childView.SelectionColor);
                WELSAVODialog dialog = new WELSAVODialog(appearanceSettings, "Settings");
                appearanceSettings.Apply += new EventHandler(appearanceDialog_Apply);
                appearanceSettings.Cancel += new EventHandler(appearanceDialog_Cancel);
                dialog.ShowDialog();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Cancel only disposes the settings, so the child keeps its current appearance.
        /// </summary>
        void appearanceDialog_Cancel(object sender, EventArgs e)
        {
            try
            {
                appearanceSettings.Dispose();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Copies each edited value back to the child, then disposes the settings' Parent.
        /// </summary>
        void appearanceDialog_Apply(object sender, EventArgs e)
        {
            try
            {
                IFISWorksheetView childView;
                childView = (IFISWorksheetView)ChildControl;
                childView.Font = appearanceSettings.Font;
                childView.ForeColor = appearanceSettings.ForeColor;
                childView.BackColor = appearanceSettings.BackColor;
                childView.GridColor = appearanceSettings.GridColor;
                childView.SelectionColor = appearanceSettings.SelectionColor;
                childView.BackColor2 = appearanceSettings.BackColor2;
                appearanceSettings.Parent.Dispose();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// The text, CSV and HTML filters are offered for grid subclasses and for a child of
        /// exactly WELSAVOPortfolioManager; any other child gets no filter. An empty file name
        /// skips saving. Otherwise the chosen path goes unchanged to the child's Save.
        /// </summary>
        void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                if (ChildControl.GetType().IsSubclassOf(typeof(WELSAVODataGridView)) ||
                    ChildControl.GetType() == typeof(WELSAVOPortfolioManager)
                    )
                {
                    fileDialog.AddExtension = true;
                    fileDialog.Filter = "Text files (*.txt)|*.txt|CSV files (*.csv)|*.csv|HTML files (*.htm)|*.htm";
                }
                fileDialog.ShowDialog();

                if (fileDialog.FileName != null && fileDialog.FileName != "")
                {
                    IFISWorksheetView childView;
                    childView = (IFISWorksheetView)ChildControl;
                    childView.Save(fileDialog.FileName);
                }
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.ShowDialog();
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Key presses from both the container and the child come here and are passed to the global
        /// shortcut manager, with this container as the source.
        /// </summary>
        void WELSAVOWorksheetViewContainer_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                WELSAVOGlobals.shortcutsManager.KeyPressed(this, e);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Raises CloseView when there is a subscriber; without one, the click does nothing.
        /// </summary>
        void closeButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CloseView != null)
                    CloseView(this, null);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Any exception thrown while painting is logged instead of leaving the paint handler.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            try
            {
                base.OnPaint(pe);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        /// <summary>
        /// Wired in InitializeComponent. A click on the title bar selects this container's panel,
        /// just as a click in the child does.
        /// </summary>
        void titleBar_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(this.WorksheetBasePanel);
            }
            catch (Exception x)
            {
                WELSAVOExceptions.LogToConsole(x);
            }
        }

        void titleBar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        void titleBarPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Removes the handler from the global config event, which would otherwise keep a reference
        /// to this container after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibilityChanged
                    -= new EventHandler(uiConfigCache_WELSAVOWorksheetViewTitlebarVisibilityChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the title bar with its title, busy image, close button and options menu, and
        /// docks it in the top tool strip panel. The bar cannot overflow. The export item sits
        /// directly below save in the options menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBarPanel = new System.Windows.Forms.Panel();
            this.titleBar = new System.Windows.Forms.ToolStrip();
            this.titleLabel = new System.Windows.Forms.ToolStripLabel();
            this.busyToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.closeButton = new System.Windows.Forms.ToolStripButton();
            this.optionsDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.appearanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDDEFormulaeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titleBar.SuspendLayout();
            this.TopToolStripPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleBarPanel
            // 
            this.titleBarPanel.Location = new System.Drawing.Point(0, 0);
            this.titleBarPanel.Name = "titleBarPanel";
            this.titleBarPanel.Size = new System.Drawing.Size(200, 100);
            this.titleBarPanel.TabIndex = 0;
            // 
            // titleBar
            // 
            this.titleBar.CanOverflow = false;
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleBar.GripMargin = new System.Windows.Forms.Padding(5);
            this.titleBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.titleBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.titleLabel,
                this.busyToolStripLabel,
                this.closeButton,
                this.optionsDropDownButton});
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.titleBar.Size = new System.Drawing.Size(150, 25);
            this.titleBar.Stretch = true;
            this.titleBar.TabIndex = 0;
            this.titleBar.Text = "titleBar";
            this.titleBar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.titleBar_MouseClick);
            this.titleBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.titleBar_ItemClicked);
            // 
            // titleLabel
            // 
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(48, 22);
            this.titleLabel.Text = "WELSAVO View";
            // 
            // busyToolStripLabel
            // 
            this.busyToolStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.busyToolStripLabel.Image = global::FenneDor.Properties.Resources.wait20;
            this.busyToolStripLabel.Name = "busyToolStripLabel";
            this.busyToolStripLabel.Size = new System.Drawing.Size(16, 22);
            this.busyToolStripLabel.Text = "toolStripLabel1";
            this.busyToolStripLabel.Visible = false;
            // 
            // closeButton
            // 
            this.closeButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.closeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.closeButton.Image = global::FenneDor.Properties.Resources.button_cancel;
            this.closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(23, 22);
            this.closeButton.Text = "Close";
            // 
            // optionsDropDownButton
            // 
            this.optionsDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.optionsDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optionsDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.loadToolStripMenuItem,
                this.saveToolStripMenuItem,
                this.exportDDEFormulaeToolStripMenuItem,
                this.toolStripSeparator1,
                this.appearanceToolStripMenuItem,
                this.toolStripSeparator2,
                this.zoomInToolStripMenuItem,
                this.zoomOutToolStripMenuItem,
                this.resetZoomToolStripMenuItem});
            this.optionsDropDownButton.Image = global::FenneDor.Properties.Resources.bookmark;
            this.optionsDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optionsDropDownButton.Name = "optionsDropDownButton";
            this.optionsDropDownButton.Size = new System.Drawing.Size(29, 22);
            this.optionsDropDownButton.Text = "toolStripDropDownButton1";
            this.optionsDropDownButton.ToolTipText = "Options ...";
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Image = global::FenneDor.Properties.Resources.fileopen;
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.loadToolStripMenuItem.Text = "Load ...";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::FenneDor.Properties.Resources.filesave;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.saveToolStripMenuItem.Text = "Save ...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(184, 6);
            // 
            // appearanceToolStripMenuItem
            // 
            this.appearanceToolStripMenuItem.Image = global::FenneDor.Properties.Resources.watch;
            this.appearanceToolStripMenuItem.Name = "appearanceToolStripMenuItem";
            this.appearanceToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.appearanceToolStripMenuItem.Text = "Appearance";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(184, 6);
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Image = global::FenneDor.Properties.Resources.viewmag_plus;
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom In";
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Image = global::FenneDor.Properties.Resources.viewmag_minus;
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            // 
            // resetZoomToolStripMenuItem
            // 
            this.resetZoomToolStripMenuItem.Image = global::FenneDor.Properties.Resources.viewmag;
            this.resetZoomToolStripMenuItem.Name = "resetZoomToolStripMenuItem";
            this.resetZoomToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.resetZoomToolStripMenuItem.Text = "Reset Zoom";
            // 
            // exportDDEFormulaeToolStripMenuItem
            // 
            this.exportDDEFormulaeToolStripMenuItem.Name = "exportDDEFormulaeToolStripMenuItem";
            this.exportDDEFormulaeToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.exportDDEFormulaeToolStripMenuItem.Text = "Export DDE Formulae";
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 175);
            this.BottomToolStripPanel.Name = "";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(150, 0);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Size = new System.Drawing.Size(150, 150);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 25);
            this.LeftToolStripPanel.Name = "";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 150);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightToolStripPanel.Location = new System.Drawing.Point(150, 25);
            this.RightToolStripPanel.Name = "";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 150);
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Controls.Add(this.titleBar);
            this.TopToolStripPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(150, 25);
            this.titleBar.ResumeLayout(false);
            this.titleBar.PerformLayout();
            this.TopToolStripPanel.ResumeLayout(false);
            this.TopToolStripPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void WELSAVOWorksheetView_Resize(object sender, EventArgs e)
        {
            // The title keeps a 55 px margin for the options and close buttons (29 and 23 px): a
            // title bar that cannot overflow shows none of its items when they do not all fit.
            // If the label is 120 px wide, it keeps 120 px while Width is 175 or more, and below
            // that it shrinks to Width minus 55.
            if (this.Width >= titleLabelPreferredWidth + 55)
                titleLabel.Width = titleLabelPreferredWidth;
            // AutoSize is turned off so the narrowed width holds, and the Title setter turns it
            // back on before measuring. With a 120 px title and a Width of 100, the label becomes
            // 45 px wide.
            if (this.Width <= titleLabel.Width + 55)
            {
                titleLabel.AutoSize = false;
                titleLabel.Width = this.Width - 55;
            }
            else if (this.Width <= titleLabelPreferredWidth)
                titleLabel.Width = this.Width - 55;
            // The tool strip lays out its items again so the new label width takes effect right
            // away.
            titleBar.PerformLayout();
        }


    }
}
