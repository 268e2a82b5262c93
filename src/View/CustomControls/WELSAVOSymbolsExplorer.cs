using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Docked tree of the instruments of the markets in the user's package, market by market. An
    /// instrument is dragged onto a grid, chart or favorites collection, or opened (double-click
    /// or Enter) in a details view through the NewView event, which the main window handles as it
    /// does for the market features explorer.
    /// </summary>
    public class WELSAVOSymbolsExplorer : UserControl
    {
        private const string DetailsViewUri = "fisview:///detailshtml/default";

        private TreeView symbolsTreeView;

        public event EventHandler NewView;

        public WELSAVOSymbolsExplorer()
        {
            InitializeComponent();
            this.Dock = DockStyle.Fill;

            symbolsTreeView.Font = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.Font;
            symbolsTreeView.BackColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor;
            symbolsTreeView.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.ForeColor;

            symbolsTreeView.BeforeExpand += new TreeViewCancelEventHandler(symbolsTreeView_BeforeExpand);
            symbolsTreeView.ItemDrag += new ItemDragEventHandler(symbolsTreeView_ItemDrag);
            symbolsTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(symbolsTreeView_NodeMouseDoubleClick);
            symbolsTreeView.KeyDown += new KeyEventHandler(symbolsTreeView_KeyDown);
            this.Load += new EventHandler(WELSAVOSymbolsExplorer_Load);
        }

        private void InitializeComponent()
        {
            this.symbolsTreeView = new TreeView();
            this.SuspendLayout();
            this.symbolsTreeView.Dock = DockStyle.Fill;
            this.symbolsTreeView.FullRowSelect = true;
            this.symbolsTreeView.HideSelection = false;
            this.symbolsTreeView.Name = "symbolsTreeView";
            this.symbolsTreeView.TabIndex = 0;
            this.Controls.Add(this.symbolsTreeView);
            this.Name = "WELSAVOSymbolsExplorer";
            this.Size = new System.Drawing.Size(250, 380);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One node per market of the package. Its instruments are listed when it is expanded, so
        /// instruments that arrived from the feed since are shown as well.
        /// </summary>
        private void WELSAVOSymbolsExplorer_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (Market market in WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage)
                {
                    TreeNode marketNode = new TreeNode(market.ToString());
                    marketNode.Tag = market;
                    // A placeholder child gives the node its expand button.
                    marketNode.Nodes.Add("");
                    symbolsTreeView.Nodes.Add(marketNode);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void symbolsTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                Market market = e.Node.Tag as Market;
                if (market == null)
                    return;

                List<Instrument> symbols = InputSymbol.GetSymbols(market);
                symbols.Sort(delegate(Instrument a, Instrument b) { return string.CompareOrdinal(a.ToString(), b.ToString()); });

                symbolsTreeView.BeginUpdate();
                try
                {
                    e.Node.Nodes.Clear();
                    foreach (Instrument instr in symbols)
                        e.Node.Nodes.Add(new InstrumentNode(instr));
                }
                finally
                {
                    symbolsTreeView.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void symbolsTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            InstrumentNode node = e.Item as InstrumentNode;
            if (node != null)
            {
                symbolsTreeView.SelectedNode = node;
                DoDragDrop(node.Instrument, DragDropEffects.Copy);
            }
        }

        private void symbolsTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            OpenInstrument(e.Node as InstrumentNode);
        }

        private void symbolsTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OpenInstrument(symbolsTreeView.SelectedNode as InstrumentNode);
            }
            else if (e.KeyCode == Keys.Escape && this.Parent is DockContent)
            {
                ((DockContent)this.Parent).Hide();
            }
        }

        /// <summary>
        /// The instrument becomes the shared selection, which a new details view starts on.
        /// </summary>
        private void OpenInstrument(InstrumentNode node)
        {
            try
            {
                if (node == null)
                    return;

                WELSAVOGlobals.userDataCache.SelectedInstrument = node.Instrument;
                if (NewView != null)
                    NewView(this, new NewViewEventArgs("Details - " + node.Text, DetailsViewUri));
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
