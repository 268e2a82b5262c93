/*
 * A docked panel that shows favorites collections from the user data cache as a tree. Each
 * top-level node is a collection, and its children are that collection's instruments. Adding and
 * renaming use in-place label editing: the fields newNode, prevText and renameNode carry state
 * from the button or BeforeLabelEdit through to AfterLabelEdit, which writes the result to the
 * cache. Instrument changes go only to the cache. Each collection's CollectionChange event then
 * rebuilds the matching node, found by its text. Clicking a collection or pressing Return on it
 * opens a view of it in the main window.
 */
using System;
using System.Collections.Generic;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Drawing;
using FenneDor.Data.Market;
using FenneDor.Data.User.Favorites;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    public class WELSAVOFavoritesExplorer : UserControl
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.Button renameButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.TreeView favoritesTreeView;
        private System.Windows.Forms.ImageList imageList;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The collection name before a label edit starts. AfterLabelEdit passes it as the old name
        /// to RenameFavoriteCollection and puts it back on the node when the rename is refused.
        /// </summary>
        private string prevText;
        /// <summary>
        /// True from addButton_Click until the next AfterLabelEdit. While it is set, a finished
        /// edit creates a collection instead of renaming one.
        /// </summary>
        private bool newNode = false;
        /// <summary>
        /// Non-null while a top-level label edit is in progress. KeyDown checks it so that Return
        /// typed during an edit does not also open a view.
        /// </summary>
        private FavoritesCollectionNode renameNode = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WELSAVOFavoritesExplorer));
            this.panel1 = new System.Windows.Forms.Panel();
            this.deleteButton = new System.Windows.Forms.Button();
            this.renameButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.favoritesTreeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.deleteButton);
            this.panel1.Controls.Add(this.renameButton);
            this.panel1.Controls.Add(this.addButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 347);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(366, 34);
            this.panel1.TabIndex = 3;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // deleteButton
            // 
            this.deleteButton.Image = global::FenneDor.Properties.Resources.edit_remove;
            this.deleteButton.Location = new System.Drawing.Point(38, 5);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(29, 23);
            this.deleteButton.TabIndex = 2;
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // renameButton
            // 
            this.renameButton.Image = global::FenneDor.Properties.Resources.edit;
            this.renameButton.Location = new System.Drawing.Point(73, 5);
            this.renameButton.Name = "renameButton";
            this.renameButton.Size = new System.Drawing.Size(29, 23);
            this.renameButton.TabIndex = 1;
            this.renameButton.UseVisualStyleBackColor = true;
            this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
            // 
            // addButton
            // 
            this.addButton.Image = global::FenneDor.Properties.Resources.edit_add;
            this.addButton.Location = new System.Drawing.Point(3, 5);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(29, 23);
            this.addButton.TabIndex = 0;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // favoritesTreeView
            // 
            this.favoritesTreeView.AllowDrop = true;
            this.favoritesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.favoritesTreeView.FullRowSelect = true;
            this.favoritesTreeView.ImageIndex = 0;
            this.favoritesTreeView.ImageList = this.imageList;
            this.favoritesTreeView.Location = new System.Drawing.Point(0, 0);
            this.favoritesTreeView.Name = "favoritesTreeView";
            this.favoritesTreeView.SelectedImageIndex = 0;
            this.favoritesTreeView.Size = new System.Drawing.Size(366, 347);
            this.favoritesTreeView.TabIndex = 4;
            this.favoritesTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.favoritesTreeView_DragDrop);
            this.favoritesTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.favoritesTreeView_DragOver);
            this.favoritesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.favoritesTreeView_AfterSelect);
            this.favoritesTreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.favoritesTreeView_DragEnter);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "favorites.png");
            // 
            // WELSAVOFavoritesExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.favoritesTreeView);
            this.Controls.Add(this.panel1);
            this.Name = "WELSAVOFavoritesExplorer";
            this.Size = new System.Drawing.Size(366, 381);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Adds label editing, drag, focus and key wiring beyond the designer setup, and takes the
        /// tree's style from the UI config cache.
        /// </summary>
        public WELSAVOFavoritesExplorer()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;

            favoritesTreeView.LabelEdit = true;
            favoritesTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(favoritesTreeView_AfterLabelEdit);


            // These are the same three properties that ReapplyStyle sets again later.
            favoritesTreeView.Font = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.Font;
            favoritesTreeView.BackColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor;
            favoritesTreeView.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.ForeColor;


            favoritesTreeView.ItemDrag += new ItemDragEventHandler(favoritesTreeView_ItemDrag);
            favoritesTreeView.BeforeLabelEdit += new NodeLabelEditEventHandler(favoritesTreeView_BeforeLabelEdit);
            favoritesTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(favoritesTreeView_NodeMouseClick);
            this.Load += new EventHandler(WELSAVOFavoritesExplorer_Load);

            this.GotFocus += new EventHandler(WELSAVOFavoritesExplorer_GotFocus);
            

            favoritesTreeView.KeyDown +=new KeyEventHandler(favoritesTreeView_KeyDown);
            // The same handler also listens on the control itself, so a key pressed while the
            // control rather than the tree has focus is handled the same way.
            this.KeyDown += new KeyEventHandler(favoritesTreeView_KeyDown);
        }

        void favoritesTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (renameNode == null)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        // The exact type comparison skips instrument children, so Return on an
                        // instrument opens nothing.
                        if (favoritesTreeView.SelectedNode != null && favoritesTreeView.SelectedNode.GetType() == typeof(FavoritesCollectionNode))
                        {
                            WELSAVOGlobals.mainWindow.NewView(null, ((FavoritesCollectionNode)favoritesTreeView.SelectedNode).ViewName, ((FavoritesCollectionNode)favoritesTreeView.SelectedNode).Uri);
                        }
                    }
                }

                // Escape hides the hosting dockable form whether or not an edit is in progress.
                if (e.KeyCode == Keys.Escape)
                {
                    WELSAVOGlobals.mainWindow.favoritesExplorerDockableForm.Hide();
                }
            }
            catch (Exception) { }
        }


        void WELSAVOFavoritesExplorer_GotFocus(object sender, EventArgs e)
        {
            try
            {
                favoritesTreeView.Focus();
                favoritesTreeView.Select();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Lets other code put keyboard focus on the tree. Any exception from Focus or Select is
        /// swallowed.
        /// </summary>
        public void DoFocus()
        {
            try
            {
                favoritesTreeView.Focus();
                favoritesTreeView.Select();
            }
            catch (Exception) { }
        }

        void favoritesTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Only clicks past 30 pixels from the left open a view. For example, a click at
                // X=20 on a collection node does nothing here, while one at X=80 opens it.
                if (e.X > 30 && e.Node != null && e.Node.GetType() == typeof(FavoritesCollectionNode))
                {
                    WELSAVOGlobals.mainWindow.NewView(null, ((FavoritesCollectionNode)e.Node).ViewName, ((FavoritesCollectionNode)e.Node).Uri);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

        }

        /// <summary>
        /// Call after the cached grid style changes, so the tree picks up the new font and colours.
        /// </summary>
        public void ReapplyStyle()
        {
            favoritesTreeView.Font = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.Font;
            favoritesTreeView.BackColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor;
            favoritesTreeView.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.ForeColor;
        }



        /// <summary>
        /// Builds the whole tree from the cache, with one top-level node per collection and one
        /// child per instrument, and subscribes to each collection's change event so later cache
        /// updates rebuild that node.
        /// </summary>
        void WELSAVOFavoritesExplorer_Load(object sender, EventArgs e)
        {
            FavoritesCollectionNode node;
            InstrumentNode iNode;
            foreach (FavoritesCollection favCol in WELSAVOGlobals.userDataCache.FavoriteCollectionsList.Values)
            {
                node = new FavoritesCollectionNode(favCol);

                foreach (Instrument i in favCol.Instruments)
                {
                    iNode = new InstrumentNode(i);
                    node.Nodes.Add(iNode);
                }

                favCol.CollectionChange += new EventHandler(favCol_CollectionChange);
                favoritesTreeView.Nodes.Add(node);
            }
        }


        /// <summary>
        /// Only top-level nodes may be renamed. The cast assumes every level-0 node is a
        /// FavoritesCollectionNode, which holds for nodes added by Load and addButton_Click.
        /// </summary>
        void favoritesTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Level != 0)
                e.CancelEdit = true;
            else
            {
                prevText = e.Node.Text;
                renameNode =(FavoritesCollectionNode)e.Node;
            }
        }

        /// <summary>
        /// Only collection nodes start a drag. They carry no Instrument data, so this tree's own
        /// DragEnter and DragOver give them no drop effect.
        /// </summary>
        void favoritesTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (((TreeNode)e.Item).Level == 0)
            {
                FavoritesCollectionNode node = (FavoritesCollectionNode)e.Item;
                this.DoDragDrop(node, DragDropEffects.Copy);
            }
        }

        void favoritesTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // An empty or cancelled label on a new node removes it, because its placeholder
            // collection was never added to the cache. On a rename, the edit is cancelled so the
            // old text stays, and the method returns early.
            if (e.CancelEdit == true || e.Label == null || e.Label == "")
            {
                if (newNode)
                    favoritesTreeView.Nodes.Remove(e.Node);
                else
                {
                    e.CancelEdit = true;
                    addButton.Enabled = true;
                    renameNode = null;
                    return;
                }
            }
            else
            {

                // The node text must hold the new name, because RebuildFavoritesNode, deletion and
                // drops all find the collection by this text.
                e.Node.Text = e.Label;
                if (newNode)
                {
                    // A null result means a collection of that name already exists. Otherwise the
                    // new cache collection is subscribed so that its instrument changes rebuild
                    // this node.
                    FavoritesCollection newFavCol = WELSAVOGlobals.userDataCache.NewFavoriteCollection(e.Label);
                    if (newFavCol != null)
                        newFavCol.CollectionChange += new EventHandler(favCol_CollectionChange);
                    else           //favorites collection with same name exists
                    {
                        MessageBox.Show("A Favorites Collection of the same name already exists!");
                        favoritesTreeView.Nodes.Remove(e.Node);
                    }
                }
                else
                {
                    // A false result leaves the cache unchanged. The node text is restored and the
                    // edit cancelled so that the tree and cache agree.
                    bool success = WELSAVOGlobals.userDataCache.RenameFavoriteCollection(prevText, e.Label);
                    if (!success)
                    {
                        e.Node.Text = prevText;
                        MessageBox.Show("Sorry, could not Rename the favorites collection from " + prevText + " to " + e.Label + "\r\nReason: Another favorites collection with the same name already exists");
                        e.CancelEdit = true;
                    }
                }
            }

            // Every path that does not return early clears the edit state and re-enables Add,
            // which was disabled when the add or rename began.
            addButton.Enabled = true;
            newNode = false;
            prevText = "";
            renameNode = null;
        }


        void favCol_CollectionChange(object sender, EventArgs e)
        {
            FavoritesCollection favCol = (FavoritesCollection)sender;
            this.RebuildFavoritesNode(favCol);
        }

        /// <summary>
        /// Takes the first top-level node whose text equals the collection name and does nothing if
        /// there is none. Its children are rebuilt from scratch: a collection "Banks" that grows
        /// from two to three instruments gets all three child nodes recreated, and the node is then
        /// expanded.
        /// </summary>
        private void RebuildFavoritesNode(FavoritesCollection favCol)
        {
            TreeNode favNode = null;
            foreach (TreeNode tn in favoritesTreeView.Nodes)
            {
                if (tn.Text == favCol.Name)
                {
                    favNode = tn;
                    break;
                }
            }
            if (favNode == null) return;

            favNode.Nodes.Clear();
            InstrumentNode iNode;
            foreach (Instrument i in favCol.Instruments)
            {
                iNode = new InstrumentNode(i);
                favNode.Nodes.Add(iNode);
            }
            favNode.Expand();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // The placeholder collection has an empty name and is not in the cache. The real one
            // is created in AfterLabelEdit once a name is typed.
            FavoritesCollectionNode node = new FavoritesCollectionNode(new FavoritesCollection(""));
            favoritesTreeView.Nodes.Add(node);
            favoritesTreeView.SelectedNode = node;
            newNode = true;
            // Add stays disabled until AfterLabelEdit finishes, so only one pending new node
            // exists at a time.
            addButton.Enabled = false;
            node.BeginEdit();
        }


        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (favoritesTreeView.SelectedNode != null)
            {
                // A top-level selection deletes the whole collection from the cache and the tree
                // after confirmation. A level-1 selection removes one instrument from its parent
                // collection.
                if (favoritesTreeView.SelectedNode.Level == 0)
                {
                    DialogResult dialogResult;
                    dialogResult = MessageBox.Show(this, "Are you sure you want to delete this Favorite Collection?", "Confirmation", MessageBoxButtons.YesNo);
                    // Only an explicit No aborts the deletion.
                    if (dialogResult == DialogResult.No)
                        return;
                    // Get the selected node
                    FavoritesCollectionNode selectedNode = (FavoritesCollectionNode)favoritesTreeView.SelectedNode;
                    WELSAVOGlobals.userDataCache.RemoveFavoriteCollection(selectedNode.Text);
                    favoritesTreeView.Nodes.Remove(selectedNode);
                }
                else if (favoritesTreeView.SelectedNode.Level == 1)
                {
                    FavoritesCollectionNode selectedParentNode = (FavoritesCollectionNode)favoritesTreeView.SelectedNode.Parent;
                    InstrumentNode instrNode = (InstrumentNode)favoritesTreeView.SelectedNode;
                    // Only the cache changes here. The tree child disappears only when a
                    // CollectionChange rebuild runs. The collection is named by the node text, as
                    // for drops, because a node added here holds a placeholder collection.
                    WELSAVOGlobals.userDataCache.RemoveFavoriteInstrument(selectedParentNode.Text, instrNode.Instrument);
                }
            }
        }

        /// <summary>
        /// Sets the same edit state that BeforeLabelEdit records. BeginEdit then raises
        /// BeforeLabelEdit, which stores the same values again.
        /// </summary>
        private void renameButton_Click(object sender, EventArgs e)
        {
            if (favoritesTreeView.SelectedNode != null && favoritesTreeView.SelectedNode.Level == 0)
            {
                prevText = favoritesTreeView.SelectedNode.Text;
                renameNode = (FavoritesCollectionNode)favoritesTreeView.SelectedNode;
                newNode = false;
                addButton.Enabled = false;
                favoritesTreeView.SelectedNode.BeginEdit();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only data holding an Instrument is accepted. DragOver then narrows this to drops over a
        /// collection node.
        /// </summary>
        private void favoritesTreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(FenneDor.Data.Market.Instrument)))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void favoritesTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // The drop position comes in screen coordinates and is converted to tree client
            // coordinates before the hit test. A drop on an instrument child or on empty space is
            // ignored.
            TreeNode node = favoritesTreeView.HitTest(favoritesTreeView.PointToClient(new Point(e.X, e.Y))).Node;
            if (node != null && node.Level == 0)
            {
                FavoritesCollectionNode favcolNode = (FavoritesCollectionNode)node;
                FenneDor.Data.Market.Instrument i = (FenneDor.Data.Market.Instrument)e.Data.GetData(typeof(FenneDor.Data.Market.Instrument));
                // Only the cache is updated here. The new child appears when the collection raises
                // CollectionChange and RebuildFavoritesNode runs.
                WELSAVOGlobals.userDataCache.AddFavoriteInstrument(favcolNode.Text, i);
            }
        }

        /// <summary>
        /// Runs on each mouse move during a drag. The effect is reset to None first, so only a
        /// position over a collection node allows a copy, and that node is selected as feedback.
        /// </summary>
        private void favoritesTreeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            if (!e.Data.GetDataPresent(typeof(FenneDor.Data.Market.Instrument)))
                return;
            TreeNode node = favoritesTreeView.HitTest(favoritesTreeView.PointToClient(new Point(e.X, e.Y))).Node;
            if (node != null && node.Level == 0)
            {
                e.Effect = DragDropEffects.Copy;
                favoritesTreeView.SelectedNode = node;
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void favoritesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }
    }
}
