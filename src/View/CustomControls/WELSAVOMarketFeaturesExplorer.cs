/*
 * Shows a docked tree of markets and their features from the global definitions. A node click, the
 * Enter key or a drag turns into either a NewView event or an external launch. The constructor
 * builds the tree view, wires its handlers, styles it from the UI config cache and then calls the
 * virtual LoadMarketFeatures, which subclasses override to fill the tree from other sources. Nodes
 * are filtered against the package manager's URI-to-feature map and the session's feature list.
 * The handlers log exceptions to the console instead of letting them escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Controller;
using FenneDor.Commons.Exceptions;
using FenneDor.Config.MarketFeatureDefinitions;

namespace FenneDor.View.CustomControls 
{
	/// <summary>
	/// Summary description for WELSAVOMarketFeatureExplorer.
	/// </summary>
	public class WELSAVOMarketFeaturesExplorer : UserControl
	{
		/// <summary>
		/// Protected so a subclass can fill it from its own LoadMarketFeatures override.
		/// </summary>
		protected System.Windows.Forms.TreeView marketFeaturesTreeView;

		#region Private Methods
			
		private MarketFeatureTreeNode GetMarketFeatureTreeNode(FeatureInfo featureInfo)
		{
			MarketFeatureTreeNode marketFeatureTreeNode = new MarketFeatureTreeNode(featureInfo.Uri, featureInfo.DisplayText);

			foreach (FeatureInfo childFeature in featureInfo.ChildFeatures) 
			{
				// A child whose URI maps to a feature missing from the session is dropped together
				// with its whole subtree. Mapped-and-held or unmapped children are kept when they
				// have a Uri or any surviving children. Example: an unlicensed child X with a
				// licensed grandchild Y loses both.
				if( WELSAVOGlobals.packageManager.UriToFeatureIDMap.ContainsKey(childFeature.Uri) )
				{
					int featureID = WELSAVOGlobals.packageManager.UriToFeatureIDMap[childFeature.Uri];
					if( WELSAVOGlobals.session.FeatureIDList.Contains(featureID))
					{
						MarketFeatureTreeNode childNode = GetMarketFeatureTreeNode(childFeature);
						if( childNode.Uri != "" || childNode.Nodes.Count != 0 )
							marketFeatureTreeNode.Nodes.Add(childNode);
					}
				}
				else
				{
					MarketFeatureTreeNode childNode = GetMarketFeatureTreeNode(childFeature);
					if( childNode.Uri != "" || childNode.Nodes.Count != 0 )
						marketFeatureTreeNode.Nodes.Add(childNode);
				}
					

			}

			return marketFeatureTreeNode;
		}

		
		#endregion

		#region Private Properties and Data

		private System.ComponentModel.IContainer components = null;
		#endregion
			
		#region Constructors and Destructors

		public WELSAVOMarketFeaturesExplorer()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			this.Dock = DockStyle.Fill;

			// Set delegates to be dispatched when tree is clicked or dragged
			this.marketFeaturesTreeView.ItemDrag += new ItemDragEventHandler(marketFeaturesTreeView_ItemDrag);
			this.marketFeaturesTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(marketFeaturesTreeView_NodeMouseClick);

			// Change default appearance
            this.marketFeaturesTreeView.Font = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.Font;
            this.marketFeaturesTreeView.BackColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor;
            this.marketFeaturesTreeView.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.ForeColor;
            this.marketFeaturesTreeView.LineColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.GridColor;

			// Enter key from this tree will command a new view
			this.marketFeaturesTreeView.KeyDown += new KeyEventHandler(marketFeaturesTreeView_KeyDown);
			// Also hooked on the control itself, so keys that reach the control are handled the
			// same way as keys from the tree.
			this.KeyDown += new KeyEventHandler(marketFeaturesTreeView_KeyDown);

			// Populate the explorer
			LoadMarketFeatures();

		}

		#endregion

		#region Other Methods

		protected virtual void LoadMarketFeatures()
		{
			// Populate each node with propper user interface configurations
			foreach (MarketInfo marketInfo in WELSAVOGlobals.definitions.MarketFeatures)
			{
				// Market nodes are plain TreeNodes, so the click, key and drag handlers ignore
				// them. A market is added only when at least one of its feature nodes survived.
				TreeNode marketNode = new TreeNode(marketInfo.DisplayText);

				foreach (FeatureInfo featureInfo in marketInfo.Features) 
				{
					MarketFeatureTreeNode mftn = GetMarketFeatureTreeNode(featureInfo);
					// Top-level features are not checked against the session's feature list, only
					// for having a Uri or children.
					if( mftn.Uri != "" || mftn.Nodes.Count != 0 )
					{
						marketNode.Nodes.Add(mftn);

						if (featureInfo.Expanded == true) 
						{
							mftn.Expand();
						}
					}
				}

				if( marketNode.Nodes.Count != 0)
				{
					this.marketFeaturesTreeView.Nodes.Add(marketNode);

					if (marketInfo.Expanded == true) 
					{
						marketNode.Expand();
					}
				}
			}
		}
		
		private void marketFeaturesTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				TreeNode selectedNode = this.marketFeaturesTreeView.SelectedNode;
				if (selectedNode != null) 
				{
					// The exact-type comparison skips plain market nodes and any subclass of
					// MarketFeatureTreeNode.
					if( selectedNode.GetType() == typeof(MarketFeatureTreeNode) )
					{
						if (((MarketFeatureTreeNode)selectedNode).Uri != "") 
						{
							if (e.KeyCode == Keys.Return) 
							{
								// The Uri is lowercased before the prefix test, so "FISVIEW:"
								// matches as well.
								if(((MarketFeatureTreeNode)selectedNode).Uri.ToLower().StartsWith("fisview:"))
								{
									NewView(this, new NewViewEventArgs(((MarketFeatureTreeNode)selectedNode).Text, ((MarketFeatureTreeNode)selectedNode).Uri));
								}
								else
								{
									// Any other non-empty Uri is handed to the UI controller to be
									// opened outside this view.
									WELSAVOUiController.LaunchExternalProgramOrDocument(((MarketFeatureTreeNode)selectedNode).Uri);
								}
							}
						}
					}
				}
				// Escape hides the docked explorer whatever node is selected, including none. The
				// form hosting this control is hidden, so the news explorer hides its own.
				if( e.KeyCode == Keys.Escape )
				{
					((WELSAVODockableForm)Parent).Hide();
				}
			}
			catch (Exception ex)
			{
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		/// <summary>
		/// Re-reads the same four style values the constructor applies, so the tree can follow
		/// later changes to the default grid style.
		/// </summary>
		public void ReapplyStyle()
		{
			try
			{
                this.marketFeaturesTreeView.Font = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.Font;
                this.marketFeaturesTreeView.BackColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.BackColor;
                this.marketFeaturesTreeView.ForeColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.ForeColor;
                this.marketFeaturesTreeView.LineColor = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.GridColor;
			}
			catch (Exception ex)
			{
				WELSAVOExceptions.LogToConsole(ex);
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Declared as a plain EventHandler but raised with NewViewEventArgs carrying the node text
		/// and Uri, so subscribers must cast the EventArgs they receive.
		/// </summary>
		public event EventHandler NewView;

		/// <summary>
		/// The mouse button is not checked, so a right click also opens the view or launches the
		/// Uri.
		/// </summary>
		private void marketFeaturesTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				if (e.Node != null) 
				{
					if( e.Node.GetType() == typeof(MarketFeatureTreeNode) )
					{
						if (((MarketFeatureTreeNode)e.Node).Uri != "") 
						{
							if(((MarketFeatureTreeNode)e.Node).Uri.ToLower().StartsWith("fisview:"))
							{
								MarketFeatureTreeNode node = (MarketFeatureTreeNode)e.Node;
								NewView(this, new NewViewEventArgs(node.Text, node.Uri));
							}
							else
							{
								WELSAVOUiController.LaunchExternalProgramOrDocument(((MarketFeatureTreeNode)e.Node).Uri);
							}

						}
					}
				}
			}
			catch (Exception ex)
			{
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		private void marketFeaturesTreeView_ItemDrag(object sender, ItemDragEventArgs e) 
		{
			try 
			{
				// The dragged node is selected first so the tree's selection matches what is
				// dragged. Only fisview nodes start a drag, and the MarketFeatureTreeNode itself
				// is the drag data, offered as a Copy.
				TreeNode node = (TreeNode)e.Item;
				this.marketFeaturesTreeView.SelectedNode = node;
				if (node.GetType() == typeof(MarketFeatureTreeNode)) 
				{
					if (((MarketFeatureTreeNode)node).Uri.ToLower().StartsWith("fisview:")) 
					{
						MarketFeatureTreeNode dropNode = (MarketFeatureTreeNode)node;
						DoDragDrop(dropNode, DragDropEffects.Copy);
					}
				}
			}
			catch (Exception ex)
			{
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		private void marketFeaturesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{

		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.marketFeaturesTreeView = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// marketFeaturesTreeView
			// 
			this.marketFeaturesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.marketFeaturesTreeView.Location = new System.Drawing.Point(0, 0);
			this.marketFeaturesTreeView.Margin = new System.Windows.Forms.Padding(0);
			this.marketFeaturesTreeView.Name = "marketFeaturesTreeView";
			this.marketFeaturesTreeView.PathSeparator = "/";
			this.marketFeaturesTreeView.Size = new System.Drawing.Size(308, 373);
			this.marketFeaturesTreeView.TabIndex = 0;
			this.marketFeaturesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.marketFeaturesTreeView_AfterSelect);
			// 
			// WELSAVOMarketFeaturesExplorer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.marketFeaturesTreeView);
			this.Name = "WELSAVOMarketFeaturesExplorer";
			this.Size = new System.Drawing.Size(308, 373);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
