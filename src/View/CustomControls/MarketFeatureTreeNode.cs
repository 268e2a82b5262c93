using System.Windows.Forms;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Tree node of the market features and news explorers. It carries the address of the view it
    /// opens; an empty Uri marks a heading that opens nothing. It is also the payload dragged onto a
    /// worksheet cell.
    /// </summary>
    public class MarketFeatureTreeNode : TreeNode
    {
        private string uri;

        public MarketFeatureTreeNode(string uri, string text)
            : base(text)
        {
            this.uri = uri == null ? "" : uri;
        }

        public string Uri
        {
            get { return uri; }
        }

        /// <summary>
        /// Title of the view the node opens.
        /// </summary>
        public string ViewName
        {
            get { return Text; }
        }
    }
}
