/*
 * Lets the user pick which fields appear in each mode of a standard grid view and saves the result
 * into the global grid-view definitions under the view's uri. Load fills a sorted list of the
 * fields available for the market segment and builds a two-level tree of copied modes and columns,
 * so nothing stored changes while the user edits. The buttons then add, remove, rename and reorder
 * nodes in that tree, and OK rebuilds the modes from the tree in tree order and writes them back.
 * Restore swaps the working copy for a clone of the factory setting, and Cancel or a successful OK
 * disposes the hosting parent.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using FenneDor.Config.FieldDefinitions;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls.Dialog
{
    public partial class CustomizeStandardGridView : UserControl,IComparer<FieldInfo>
    {
        /// <summary>
        /// Holder for components for the designer's Dispose override; it stays null here.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One edit control shared by every field rename; renameButton_Click gives it the selected
        /// column before each showing of the dialog.
        /// </summary>
        EditCutomizableField editFieldUserControl = new EditCutomizableField();

        /// <summary>
        /// InitializeComponent must run before the AfterLabelEdit handler is attached, because the
        /// tree view is created there.
        /// </summary>
        public CustomizeStandardGridView(int marketID, int marketSegmentID, string uri)
        {
            this.marketID = marketID;
            this.marketSegmentID = marketSegmentID;
            this.uri = uri;

            InitializeComponent();

            welsavoDialog = new WELSAVODialog(editFieldUserControl,"Edit Field");

            selectedFieldsTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(selectedFieldsTreeView_AfterLabelEdit);

        }

        WELSAVODialog welsavoDialog;

        /// <summary>
        /// The working grid view definition that OK writes into; it is the stored instance from
        /// Load, or a factory clone after Restore.
        /// </summary>
        StdDataGridViewInfo stdGridViewInfo;



        private void CustomizeStandardGridView_Load(object sender, EventArgs e)
        {
            // All three checks guard the chained lookups, so a missing market, segment or field
            // list leaves the list box empty.
            if (WELSAVOGlobals.marketDataCache.Markets.ContainsKey(marketID) && WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments.ContainsKey(marketSegmentID) && WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[marketSegmentID].AllAvailableFields != null)
            {

                List<FieldInfo> sortedList = new List<FieldInfo>();

                foreach (int fid in WELSAVOGlobals.marketDataCache.Markets[marketID].MarketSegments[marketSegmentID].AllAvailableFields)
                {
                    FieldInfo fieldInfo = WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[fid];

                    sortedList.Add(fieldInfo);
                }

                // Sorts through this control's Compare, so the list shows fields alphabetically by
                // default header text.
                sortedList.Sort(this);

                foreach (FieldInfo fieldInfo in sortedList)
                {
                    availableFieldsListBox.Items.Add(fieldInfo);
                }

            }

            if (WELSAVOGlobals.definitions.StdGridViewInfoList.ContainsKey(uri))
            {
                stdGridViewInfo = WELSAVOGlobals.definitions.StdGridViewInfoList[uri];

                foreach (StdDataGridViewModeInfo mode in stdGridViewInfo.Modes)
                {
                    // New mode and column objects are built from the stored ones, so edits in the
                    // tree change only these copies until OK copies them back.
                    StdDataGridViewModeInfo modeInfo = new StdDataGridViewModeInfo(mode.Name, mode.Shortcut);
                    ModeInfoTreeNode modeInfoTreeNode = new ModeInfoTreeNode(modeInfo);
                    selectedFieldsTreeView.Nodes.Add(modeInfoTreeNode);

                    foreach (StdDataGridViewColumnInfo column in mode.Columns)
                    {
                        StdDataGridViewColumnInfo fieldInfo = new StdDataGridViewColumnInfo(column.FID, column.HeaderText, column.Width);
                        modeInfoTreeNode.Nodes.Add(new FieldInfoTreeNode(fieldInfo));
                    }

                }
            }
        }

        #region IComparer<FieldInfo> Members

        /// <summary>
        /// Invariant-culture comparison of default header texts; Comparer.DefaultInvariant puts a
        /// null text before any string.
        /// </summary>
        public int Compare(FieldInfo x, FieldInfo y)
        {
            return Comparer.DefaultInvariant.Compare(x.DefaultHeaderText, y.DefaultHeaderText);
        }

        #endregion

        private void addToTargetButton_Click(object sender, EventArgs e)
        {
            if (availableFieldsListBox.SelectedItems == null || availableFieldsListBox.SelectedItems.Count == 0)
            {
                return;
            }

            // Fields can only go under a mode node; GetType gives an exact match, so a field node
            // cannot serve as the target.
            if (selectedFieldsTreeView.SelectedNode == null || selectedFieldsTreeView.SelectedNode.GetType() != typeof(ModeInfoTreeNode))
            {
                MessageBox.Show("Please select the mode to which the selected field(s) should be added");
                return;
            }

            // Nothing checks whether the FID is already in the mode, so the same field can be
            // added twice; each new column starts at width 60.
            foreach (FieldInfo fieldInfo in availableFieldsListBox.SelectedItems)
            {
                FieldInfoTreeNode fieldInfoTreeNode = new FieldInfoTreeNode(new StdDataGridViewColumnInfo(fieldInfo.FID, fieldInfo.DefaultHeaderText, 60));
                selectedFieldsTreeView.SelectedNode.Nodes.Add(fieldInfoTreeNode);
            }
        }

        private void deleteFromTargetButton_Click(object sender, EventArgs e)
        {
            if (selectedFieldsTreeView.SelectedNode == null || selectedFieldsTreeView.SelectedNode.GetType() != typeof(FieldInfoTreeNode))
            {
                MessageBox.Show("Please select the field to be removed");
                return;
            }

            selectedFieldsTreeView.SelectedNode.Remove();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            // Starts label editing at once, which the designer allows by setting LabelEdit on the
            // tree.
            ModeInfoTreeNode modeInfoNode = new ModeInfoTreeNode(new StdDataGridViewModeInfo("New Mode",""));
            selectedFieldsTreeView.Nodes.Add(modeInfoNode);
            modeInfoNode.BeginEdit();
        }

        void selectedFieldsTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.GetType() == typeof(ModeInfoTreeNode))
            {
                // A null label means the edit was cancelled or left unchanged, so the name is kept
                // as the node's current text. e.Node is typed TreeNode, so Text here is the base
                // property and not the one the nested node class declares.
                if (e.Label == null || e.Label == "")
                {
                    ((ModeInfoTreeNode)(e.Node)).ModeInfo.Name = e.Node.Text;
                    return;
                }

                ((ModeInfoTreeNode)(e.Node)).ModeInfo.Name = e.Label;
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (selectedFieldsTreeView.SelectedNode == null)
            {
                return; 
            }

            selectedFieldsTreeView.SelectedNode.Remove();

        }

        /// <summary>
        /// A mode is renamed inline; a field is edited through the modal dialog, which works on the
        /// node's own column object.
        /// </summary>
        private void renameButton_Click(object sender, EventArgs e)
        {
            if (selectedFieldsTreeView.SelectedNode == null)
            {
                return;
            }

            if (selectedFieldsTreeView.SelectedNode.GetType() == typeof(ModeInfoTreeNode))
            {
                selectedFieldsTreeView.SelectedNode.BeginEdit();
            }

            // Casting to FieldInfoTreeNode calls that class's Text setter, which writes the header
            // text into the column and also updates the shown label.
            if (selectedFieldsTreeView.SelectedNode.GetType() == typeof(FieldInfoTreeNode))
            {
                editFieldUserControl.FieldInfo = ((FieldInfoTreeNode)(selectedFieldsTreeView.SelectedNode)).FieldInfo;
                welsavoDialog.ShowDialog();
                ((FieldInfoTreeNode)(selectedFieldsTreeView.SelectedNode)).Text = editFieldUserControl.FieldInfo.HeaderText;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<StdDataGridViewModeInfo> modes = new List<StdDataGridViewModeInfo>();

                // Shortcuts are given in tree order by incrementing this char, so the first mode
                // gets "1" and the second "2". An empty mode is dropped later but still uses up a
                // digit: with modes A (empty) and B, B gets "2". After '9' the next char is ':'.
                char shortcutKeyText = '1';

                // foreach casts each root node, and the designer-level code adds only
                // ModeInfoTreeNode at the root.
                foreach (ModeInfoTreeNode modeTreeNode in selectedFieldsTreeView.Nodes)
                {
                    StdDataGridViewModeInfo modeInfo = modeTreeNode.ModeInfo;

                    modeInfo.Name = modeTreeNode.Text;
                    modeInfo.Shortcut = "" + shortcutKeyText++;

                    // Columns are rebuilt from the child nodes, so the saved column order is the
                    // tree order set by the move buttons.
                    modeInfo.Columns.Clear();

                    foreach (FieldInfoTreeNode fieldTreeNode in modeTreeNode.Nodes)
                    {
                        StdDataGridViewColumnInfo column = fieldTreeNode.FieldInfo;

                        modeInfo.Columns.Add(column);
                    }

                    if (modeInfo.Columns.Count > 0)
                    {
                        modes.Add(modeInfo);
                    }

                }

                // Returning here leaves the dialog open and the stored definition untouched.
                if (modes.Count == 0)
                {
                    MessageBox.Show("All modes can not be empty. Please add some Fields to the modes");
                    return;
                }

                // The mode list is replaced in place, so other holders of this StdDataGridViewInfo
                // instance see the new modes as well.
                stdGridViewInfo.Modes.Clear();
                foreach (StdDataGridViewModeInfo mode in modes)
                {
                    stdGridViewInfo.Modes.Add(mode);
                }

                WELSAVOGlobals.definitions.StdGridViewInfoList[uri] = stdGridViewInfo;
                
                // Disposing the parent closes the hosting dialog; it runs only after the write
                // succeeds, since an exception skips it.
                Parent.Dispose();
            }
            catch (Exception excp)
            {
                WELSAVOExceptions.LogToConsole(excp);
            }
        }

        private void moveItemUpButton_Click(object sender, EventArgs e)
        {
            TreeNode node;
            // Only field nodes move; modes keep their order.
            if (selectedFieldsTreeView.SelectedNode != null && selectedFieldsTreeView.SelectedNode.GetType() == typeof(FieldInfoTreeNode))
            {
                node = selectedFieldsTreeView.SelectedNode;
                MoveUp(node.Parent, node.Index);
                // Selects the moved node again, so the next click moves the same field.
                selectedFieldsTreeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Swaps the node at index with the one above it. With index 2 the higher index 2 is
        /// removed first, so index 1 still points at the right node; the old node 2 is then
        /// inserted at 1 and the old node 1 at 2. Index 0 does nothing.
        /// </summary>
        private void MoveUp(TreeNode parent, int index)
        {
            try
            {
                if (index > 0)
                {
                    // BeginUpdate and EndUpdate keep the tree from redrawing between the removes
                    // and inserts.
                    selectedFieldsTreeView.BeginUpdate();
                    TreeNode nodeUp = parent.Nodes[index];
                    TreeNode nodeDown = parent.Nodes[index - 1];
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.RemoveAt(index - 1);
                    parent.Nodes.Insert(index - 1, nodeUp);
                    parent.Nodes.Insert(index, nodeDown);
                    selectedFieldsTreeView.Focus();
                    selectedFieldsTreeView.EndUpdate();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Mirror of MoveUp: swaps the node at index with the one below it, again removing the
        /// higher index first. The last child does nothing.
        /// </summary>
        private void MoveDown(TreeNode parent, int index)
        {
            try
            {
                if (index < parent.Nodes.Count - 1)
                {
                    selectedFieldsTreeView.BeginUpdate();
                    TreeNode nodeDown = parent.Nodes[index + 1];
                    TreeNode nodeUp = parent.Nodes[index];
                    parent.Nodes.RemoveAt(index + 1);
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index, nodeDown);
                    parent.Nodes.Insert(index + 1, nodeUp);
                    selectedFieldsTreeView.Focus();
                    selectedFieldsTreeView.EndUpdate();
                }
            }
            catch (Exception)
            {

            }
        }

        private void moveItemDown_Click(object sender, EventArgs e)
        {
            TreeNode node;
            if (selectedFieldsTreeView.SelectedNode != null && selectedFieldsTreeView.SelectedNode.GetType() == typeof(FieldInfoTreeNode))
            {
                node = selectedFieldsTreeView.SelectedNode;
                MoveDown(node.Parent, node.Index);
                selectedFieldsTreeView.SelectedNode = node;
            }
        }

        /// <summary>
        /// Closes without writing anything, because every tree edit so far has worked only on
        /// copies.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Parent.Dispose();
        }

        private void restoreButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The tree is cleared first, so with no factory setting for this uri it is left
                // empty.
                selectedFieldsTreeView.Nodes.Clear();
                if (WELSAVOGlobals.definitions.StdGridViewInfoListFactorySetting.ContainsKey(uri))
                {
                    // Clone keeps the factory setting itself untouched when OK later writes into
                    // stdGridViewInfo and stores it under uri.
                    stdGridViewInfo = WELSAVOGlobals.definitions.StdGridViewInfoListFactorySetting[uri].Clone;
                    foreach (StdDataGridViewModeInfo mode in stdGridViewInfo.Modes)
                    {
                        StdDataGridViewModeInfo modeInfo = new StdDataGridViewModeInfo(mode.Name, mode.Shortcut);
                        ModeInfoTreeNode modeInfoTreeNode = new ModeInfoTreeNode(modeInfo);
                        selectedFieldsTreeView.Nodes.Add(modeInfoTreeNode);

                        foreach (StdDataGridViewColumnInfo column in mode.Columns)
                        {
                            StdDataGridViewColumnInfo fieldInfo = new StdDataGridViewColumnInfo(column.FID, column.HeaderText, column.Width);
                            modeInfoTreeNode.Nodes.Add(new FieldInfoTreeNode(fieldInfo));
                        }

                    }

                }
                selectedFieldsTreeView.ExpandAll();
                MessageBox.Show("Successfully restored to Original Settings");
            }
            catch (Exception excp)
            {
                WELSAVOExceptions.LogToConsole(excp);
                MessageBox.Show("Error while trying to Restore the View");
            }

        }
    }
}
