/*
 * Fills the inherited explorer tree with news categories instead of market features. It builds one
 * node per category and recurses into the child categories. Children are filtered through the
 * package manager's URI-to-feature map and the session's feature list, and empty branches are
 * pruned. The base constructor calls LoadMarketFeatures, so this override runs before this class's
 * constructor body and must not rely on anything that body sets up.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Controller;

using FenneDor.Config.NewsSectionDefinitions;

namespace FenneDor.View.CustomControls.Dock.DockViews
{
	/// <summary>
	/// Summary description for WELSAVONewsExplorer.
	/// </summary>
	public class WELSAVONewsExplorer : WELSAVOMarketFeaturesExplorer
	{
		#region Private Properties and Data

		private System.ComponentModel.IContainer components = null;
		#endregion
			
		#region Constructors and Destructors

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
			this.components = new System.ComponentModel.Container();
		}
		#endregion


		public WELSAVONewsExplorer()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		protected override void LoadMarketFeatures()
		{
			// Populate each node with propper user interface configurations
			foreach (NewsSection newsCategory in WELSAVOGlobals.definitions.NewsCategoryList) 
			{
				MarketFeatureTreeNode mftn = GetNewsCategoryTreeNode(newsCategory);
				this.marketFeaturesTreeView.Nodes.Add(mftn);
			}
			if (this.marketFeaturesTreeView.Nodes.Count > 0)
				this.marketFeaturesTreeView.Nodes[0].Expand();

		}

		protected MarketFeatureTreeNode GetNewsCategoryTreeNode(NewsSection newsCategory)
		{
			MarketFeatureTreeNode marketFeatureTreeNode = new MarketFeatureTreeNode(newsCategory.Uri, newsCategory.DisplayText);

			foreach (NewsSection childCategory in newsCategory.ChildCategories) 
			{
				// A child whose URI maps to a feature the session lacks is kept only if it still
				// has children of its own. Licensed and unmapped children are also kept when their
				// Uri is non-empty. Example: a category with child B (licensed, Uri set) and child
				// C (unlicensed, no children) ends up with only B.
				if( WELSAVOGlobals.packageManager.UriToFeatureIDMap.ContainsKey(childCategory.Uri) )
				{
					int featureID = WELSAVOGlobals.packageManager.UriToFeatureIDMap[childCategory.Uri];
					if( WELSAVOGlobals.session.FeatureIDList.Contains(featureID))
					{
						MarketFeatureTreeNode childNode = GetNewsCategoryTreeNode(childCategory);
						if( childNode.Uri != "" || childNode.Nodes.Count != 0 )
							marketFeatureTreeNode.Nodes.Add(childNode);
					}
					else
					{
						MarketFeatureTreeNode childNode = GetNewsCategoryTreeNode(childCategory);
						if( childNode.Nodes.Count != 0 )
							marketFeatureTreeNode.Nodes.Add(childNode);
					}
				}
				else
				{
					MarketFeatureTreeNode childNode = GetNewsCategoryTreeNode(childCategory);
					if( childNode.Uri != "" || childNode.Nodes.Count != 0 )
						marketFeatureTreeNode.Nodes.Add(childNode);
				}
					

			}

			return marketFeatureTreeNode;
		}
		#endregion



	}
}
