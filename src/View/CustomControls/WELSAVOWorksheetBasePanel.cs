/*
 * Hosts one worksheet view inside a bordered panel that can be split, emptied or deleted, and
 * tracks one selected panel shared by every instance through a static field. Clicking the panel,
 * double-clicking its child or dragging a supported item over it selects it; selecting clears and
 * repaints the previous panel, then draws a red frame on the new one. Splitting wraps the current
 * child in a new split container and installs that container as the child, so panels nest.
 * Context-menu items and the static methods ending in Selected reach the same split and delete
 * code, and most methods log exceptions to the console instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;

namespace FenneDor.View.CustomControls
{
    public class WELSAVOWorksheetBasePanel : UserControl
    {

        #region Attributes

        private System.ComponentModel.IContainer components = null;
        private bool selected = false;
        private Control childControl = null;
        private System.Windows.Forms.ContextMenuStrip worksheetBasePanelContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteWorksheetBasePanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitHorizontallyWorksheetBasePanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitVerticallyWorksheetBasePanelToolStripMenuItem;
        /// <summary>
        /// Shared by all instances, so at most one panel is selected at a time; it may be null,
        /// which is why the static methods ending in Selected check it and its IsDisposed before
        /// use.
        /// </summary>
        private static WELSAVOWorksheetBasePanel selectedWorksheetBasePanel;

        #endregion

        #region Construction

        /// <summary>
        /// The parameterless constructor runs first, so the menu and event handlers exist before
        /// SetChildControl docks the given control.
        /// </summary>
        public WELSAVOWorksheetBasePanel(Control childControl)
            : this()
        {
            SetChildControl(childControl);
        }

        public WELSAVOWorksheetBasePanel()
        {
            try
            {
                InitializeComponent();
                AllowDrop = true;
                // The one-pixel padding keeps the docked child off the panel's outer ring, which
                // is where OnPaint draws the selection frame.
                this.Padding = new Padding(1);
                this.Dock = DockStyle.Fill;

                // add mouse events
                this.MouseUp += new MouseEventHandler(WELSAVOWorksheetBasePanel_MouseUp);

                // Subscribe to context menu events
                splitHorizontallyWorksheetBasePanelToolStripMenuItem.Click += new EventHandler(splitHorizontallyWorksheetBasePanelToolStripMenuItem_Click);
                splitVerticallyWorksheetBasePanelToolStripMenuItem.Click += new EventHandler(splitVerticallyWorksheetBasePanelToolStripMenuItem_Click);
                deleteWorksheetBasePanelToolStripMenuItem.Click += new EventHandler(deleteWorksheetBasePanelToolStripMenuItem_Click);

                // Subscribe to click events
                this.Click += new EventHandler(WELSAVOWorksheetBasePanel_Click);

                // event handlers for drag and drop operations
                this.DragEnter += new DragEventHandler(WELSAVOWorksheetBasePanel_DragEnter);
                this.DragDrop += new DragEventHandler(WELSAVOWorksheetBasePanel_DragDrop);

                // event handlers for keyboard operations
                this.KeyPress += new KeyPressEventHandler(WELSAVOWorksheetBasePanel_KeyPress);

                // flicker free purpose
                this.SetStyle(ControlStyles.UserPaint, true);
                // Together these flags make the panel paint into an off-screen buffer, so the
                // Refresh calls on selection change do not make the frame flicker.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

                // check for the package restrictions if any
                if (!WELSAVOGlobals.packageManager.WorksheetMultiSplitEnabled)
                {
                    // Without multi-split the menu still opens on right-click, but all three
                    // actions are greyed out; the static split and delete methods are not gated
                    // here.
                    splitVerticallyWorksheetBasePanelToolStripMenuItem.Enabled = false;
                    splitHorizontallyWorksheetBasePanelToolStripMenuItem.Enabled = false;
                    deleteWorksheetBasePanelToolStripMenuItem.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion

        #region Properties

        public static WELSAVOWorksheetBasePanel SelectedWorksheetBasePanel
        {
            get { return selectedWorksheetBasePanel; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Moves the shared selection to wc. The old panel is cleared and repainted first, and the
        /// field is then assigned even when wc is null or disposed, so passing null simply clears
        /// the selection; only a live panel gets the flag, a repaint and possibly focus.
        /// </summary>
        public static void SelectWorksheetBasePanel(WELSAVOWorksheetBasePanel wc)
        {
            try
            {
                if (selectedWorksheetBasePanel != null)
                {
                    selectedWorksheetBasePanel.Selected = false;
                    // Refresh repaints at once, so the old frame disappears before the new one is
                    // drawn.
                    selectedWorksheetBasePanel.Refresh();
                }

                selectedWorksheetBasePanel = wc;
                if ((wc == null) || wc.IsDisposed || wc.Disposing)
                    return;

                selectedWorksheetBasePanel.Selected = true;
                selectedWorksheetBasePanel.Refresh();
                // Select gives keyboard focus so KeyPress reaches this panel and is passed on to
                // shortcuts. A view in the panel that has the focus keeps it (Mono's Select would
                // take it from the view, whose own keys would then never arrive).
                if (!selectedWorksheetBasePanel.ContainsFocus)
                    selectedWorksheetBasePanel.Select();

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Does the same clearing as the start of SelectWorksheetBasePanel without choosing a new
        /// panel; with nothing selected it does nothing.
        /// </summary>
        public static void UnselectWorksheetBasePanel()
        {
            try
            {
                if(selectedWorksheetBasePanel != null)
                {
                    selectedWorksheetBasePanel.Selected = false;
                    selectedWorksheetBasePanel.Refresh();
                    selectedWorksheetBasePanel = null;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu built in InitializeComponent, so the menu is freed
            // together with the panel.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void splitVerticallyWorksheetBasePanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SplitVertically();
        }

        private void splitHorizontallyWorksheetBasePanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SplitHorizontally();
        }

        private void deleteWorksheetBasePanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteView();
        }

        /// <summary>
        /// Removes this view according to its parent: inside a tab page the whole page is disposed,
        /// taking this panel with it, and inside a split pane the owning split container is asked
        /// to drop that pane. Any other parent leaves the panel in place but still clears the
        /// shared selection; a null Parent throws and is logged.
        /// </summary>
        public void DeleteView()
        {
            try
            {
                if (Parent.GetType() == typeof(TabPage))
                {
                    // Returning here leaves the shared field untouched; the IsDisposed checks in
                    // the static methods ending in Selected cover a field that points at a
                    // disposed panel.
                    Parent.Dispose();
                    return;
                }
                else if (Parent.GetType() == typeof(SplitterPanel))
                {
                    ((WELSAVOWorksheetSplitViewContainer)Parent.Parent).DeleteChildPanel((SplitterPanel)Parent);
                }

                selectedWorksheetBasePanel = null;

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// These static entry points act on whichever panel is selected, for callers that have no
        /// panel at hand; each does nothing when nothing is selected or the selected panel is
        /// disposed.
        /// </summary>
        public static void SplitHorizontallySelected()
        {
            try
            {
                if (selectedWorksheetBasePanel != null && !selectedWorksheetBasePanel.IsDisposed)
                {
                    selectedWorksheetBasePanel.SplitHorizontally();
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public static void SplitVerticallySelected()
        {
            try
            {
                if (selectedWorksheetBasePanel != null && !selectedWorksheetBasePanel.IsDisposed)
                {
                    selectedWorksheetBasePanel.SplitVertically();
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public static void DeleteViewSelected()
        {
            try
            {
                if (selectedWorksheetBasePanel != null && !selectedWorksheetBasePanel.IsDisposed)
                {
                    selectedWorksheetBasePanel.DeleteView();
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void SplitHorizontally()
        {
            try
            {
                // The current child, which may be null or an earlier split container, becomes the
                // first side of a new container whose second side is null; SetChildControl then
                // removes it from this panel without disposing it, so the existing view survives
                // the split. The orientation passed is the opposite word of the method name; keep
                // that pairing when changing either.
                Control oldChild = ChildControl;
                SetChildControl(new WELSAVOWorksheetSplitViewContainer(oldChild, null, Orientation.Vertical));
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void SplitVertically()
        {
            try
            {
                Control oldChild = ChildControl;
                // Same as SplitHorizontally except for the orientation passed.
                SetChildControl(new WELSAVOWorksheetSplitViewContainer(oldChild, null, Orientation.Horizontal));
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void WELSAVOWorksheetBasePanel_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // e.Location is relative to this panel, which is also the control passed to
                    // Show, so the menu opens at the cursor.
                    worksheetBasePanelContextMenuStrip.Show(this, e.Location);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion

        #region Control methods

        /// <summary>
        /// Swaps the hosted control without disposing the old one, so split code can move it into a
        /// new container. Setting the same control again does nothing, and null leaves the panel
        /// empty.
        /// </summary>
        public void SetChildControl(Control newChildControl)
        {
            try
            {
                if (childControl == newChildControl)
                    return;

                if (childControl != null)
                {
                    // The exact-type comparison means CloseView is wired and unwired only for
                    // WELSAVOWorksheetViewContainer itself, not for types derived from it.
                    if (childControl.GetType() == typeof(WELSAVOWorksheetViewContainer))
                    {
                        ((WELSAVOWorksheetViewContainer)childControl).CloseView -= new EventHandler(WELSAVOWorksheetBasePanel_CloseView);
                    }

                    // Removed but not disposed, because the caller may still be reusing the
                    // control.
                    Controls.Remove(childControl);
                }

                childControl = newChildControl;
                if (newChildControl != null)
                {
                    childControl.Dock = DockStyle.Fill;
                    childControl.DoubleClick += new EventHandler(childControl_DoubleClick);
                    childControl.Parent = this;
                    Padding = new Padding(1);

                    Controls.Add(childControl);
                    // The back-reference and the CloseView subscription let the view container
                    // empty this panel when its view closes.
                    if (childControl.GetType() == typeof(WELSAVOWorksheetViewContainer))
                    {
                        ((WELSAVOWorksheetViewContainer)childControl).WorksheetBasePanel = this;
                        ((WELSAVOWorksheetViewContainer)childControl).CloseView += new EventHandler(WELSAVOWorksheetBasePanel_CloseView);
                    }

                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Works like SetChildControl but disposes the outgoing control, for a child that is
        /// discarded rather than moved, such as a closed view.
        /// </summary>
        public void SetChildControlDisposeOld(Control newChildControl)
        {
            try
            {
                if (childControl == newChildControl)
                    return;

                if (childControl != null)
                {
                    // Mono's grids select their first row again when they leave the cell, which
                    // would change the selected instrument the new view is opened for.
                    Data.Market.Instrument selected = WELSAVOGlobals.userDataCache.SelectedInstrument;
                    Controls.Remove(childControl);
                    childControl.Dispose();
                    // Restoring after Dispose undoes any change the old grid made to the selected
                    // instrument while it was torn down.
                    WELSAVOGlobals.userDataCache.SelectedInstrument = selected;
                }

                childControl = newChildControl;
                if (newChildControl != null)
                {
                    childControl.Dock = DockStyle.Fill;
                    childControl.DoubleClick += new EventHandler(childControl_DoubleClick);
                    Padding = new Padding(1);

                    childControl.Parent = this;
                    // Here the back-reference is set before Controls.Add and CloseView is
                    // subscribed after it, whereas SetChildControl does both after adding.
                    if (childControl.GetType() == typeof(WELSAVOWorksheetViewContainer))
                    {
                        ((WELSAVOWorksheetViewContainer)childControl).WorksheetBasePanel = this;
                    }

                    Controls.Add(childControl);
                    if (childControl.GetType() == typeof(WELSAVOWorksheetViewContainer))
                    {
                        ((WELSAVOWorksheetViewContainer)childControl).CloseView += new EventHandler(WELSAVOWorksheetBasePanel_CloseView);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public Control ChildControl
        {
            get { return childControl; }
        }

        /// <summary>
        /// The panel stays in the layout; only its child is removed and disposed, leaving the panel
        /// empty.
        /// </summary>
        void WELSAVOWorksheetBasePanel_CloseView(object sender, EventArgs e)
        {
            SetChildControlDisposeOld(null);
        }

        #endregion

        #region Gui handlers

        /// <summary>
        /// Only a flag read by OnPaint; setting it does not repaint, which is why the select and
        /// unselect methods call Refresh.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        void WELSAVOWorksheetBasePanel_Click(object sender, EventArgs e)
        {
            SelectWorksheetBasePanel(this);
        }

        /// <summary>
        /// Single clicks on the child go to the child and never raise this panel's Click, so
        /// double-clicking the child is how a covered panel gets selected.
        /// </summary>
        void childControl_DoubleClick(object sender, EventArgs e)
        {
            SelectWorksheetBasePanel(this);
        }

        #endregion

        #region Drag-and-drop handlers

        public void WELSAVOWorksheetBasePanel_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Any of these three payload types is accepted, and hovering with one already
                // selects this panel, so the drop target is framed before the mouse is released.
                if (e.Data.GetDataPresent(typeof(MarketFeatureTreeNode)) || e.Data.GetDataPresent(typeof(FavoritesCollectionNode)) || e.Data.GetDataPresent(typeof(FenneDor.Data.Market.Instrument)))
                {
                    e.Effect = DragDropEffects.Copy;
                    SelectWorksheetBasePanel(this);
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void WELSAVOWorksheetBasePanel_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Both node kinds ask the main window to open a view in this panel from the node's
                // view name and Uri; other payloads are ignored here.
                if (e.Data.GetDataPresent(typeof(MarketFeatureTreeNode)))
                {
                    MarketFeatureTreeNode node = (MarketFeatureTreeNode)e.Data.GetData(typeof(MarketFeatureTreeNode));
                    WELSAVOGlobals.mainWindow.NewView(this, node.ViewName, node.Uri);
                }
                else if (e.Data.GetDataPresent(typeof(FavoritesCollectionNode)))
                {
                    FavoritesCollectionNode node = (FavoritesCollectionNode)e.Data.GetData(typeof(FavoritesCollectionNode));
                    WELSAVOGlobals.mainWindow.NewView(this, node.ViewName, node.Uri);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void WELSAVOWorksheetBasePanel_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Passes this panel as the sender, so the shortcuts manager knows which panel the
                // key came from.
                WELSAVOGlobals.shortcutsManager.KeyPressed(this, e);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion

        #region Painting methods
        protected override void OnPaint(PaintEventArgs pe)
        {
            try
            {
                // Example: a 200 by 100 panel gets a rectangle at 0,0 sized 199 by 99, and a
                // one-pixel pen then covers columns 0 to 199 and rows 0 to 99, so the frame sits
                // exactly on the ring kept free by the padding.
                if (selected)
                {
                    Pen selectionPen = new Pen(Color.Red);
                    selectionPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    pe.Graphics.DrawRectangle(selectionPen, 0, 0, this.Size.Width - 1, this.Size.Height - 1);
                    selectionPen.Dispose();
                }


                // The frame is drawn before base.OnPaint, so Paint event handlers draw over it.
                base.OnPaint(pe);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }
        #endregion

        private void WELSAVOWorksheetBasePanel_Load(object sender, EventArgs e)
        {
        }

        #region Designer Components

        /// <summary>
        /// Builds the three-item context menu in the order split vertically, split horizontally,
        /// delete, and registers it with components so Dispose frees it; the click handlers are
        /// attached in the constructor, not here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.worksheetBasePanelContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.splitVerticallyWorksheetBasePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitHorizontallyWorksheetBasePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWorksheetBasePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.worksheetBasePanelContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // worksheetBasePanelContextMenuStrip
            // 
            this.worksheetBasePanelContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.splitVerticallyWorksheetBasePanelToolStripMenuItem,
            this.splitHorizontallyWorksheetBasePanelToolStripMenuItem,
            this.deleteWorksheetBasePanelToolStripMenuItem});
            this.worksheetBasePanelContextMenuStrip.Name = "worksheetBasePanelContextMenuStrip";
            this.worksheetBasePanelContextMenuStrip.Size = new System.Drawing.Size(165, 70);
            // 
            // splitVerticallyWorksheetBasePanelToolStripMenuItem
            // 
            this.splitVerticallyWorksheetBasePanelToolStripMenuItem.Image = global::FenneDor.Properties.Resources.view_top_bottom;
            this.splitVerticallyWorksheetBasePanelToolStripMenuItem.Name = "splitVerticallyWorksheetBasePanelToolStripMenuItem";
            this.splitVerticallyWorksheetBasePanelToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.splitVerticallyWorksheetBasePanelToolStripMenuItem.Text = "Split Vertically";
            // 
            // splitHorizontallyWorksheetBasePanelToolStripMenuItem
            // 
            this.splitHorizontallyWorksheetBasePanelToolStripMenuItem.Image = global::FenneDor.Properties.Resources.view_right;
            this.splitHorizontallyWorksheetBasePanelToolStripMenuItem.Name = "splitHorizontallyWorksheetBasePanelToolStripMenuItem";
            this.splitHorizontallyWorksheetBasePanelToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.splitHorizontallyWorksheetBasePanelToolStripMenuItem.Text = "Split Horizontally";
            // 
            // deleteWorksheetBasePanelToolStripMenuItem
            // 
            this.deleteWorksheetBasePanelToolStripMenuItem.Image = global::FenneDor.Properties.Resources.view_remove;
            this.deleteWorksheetBasePanelToolStripMenuItem.Name = "deleteWorksheetBasePanelToolStripMenuItem";
            this.deleteWorksheetBasePanelToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.deleteWorksheetBasePanelToolStripMenuItem.Text = "Delete View ...";
            // 
            // WELSAVOWorksheetBasePanel
            // 
            this.Name = "WELSAVOWorksheetBasePanel";
            this.Load += new System.EventHandler(this.WELSAVOWorksheetBasePanel_Load);
            this.worksheetBasePanelContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
