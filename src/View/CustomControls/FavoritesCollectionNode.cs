using System.Windows.Forms;
using FenneDor.Data.User.Favorites;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Top-level node of the favorites explorer, one per favorites collection. It opens, or is
    /// dragged onto a cell to open, the favorites grid of the collection.
    /// </summary>
    public class FavoritesCollectionNode : TreeNode
    {
        /// <summary>
        /// All favorites grids share one grid definition; the grid finds its collection by the
        /// view name.
        /// </summary>
        public const string FavoritesViewUri = "fisview:///favorites/default";

        private FavoritesCollection favoritesCollection;

        public FavoritesCollectionNode(FavoritesCollection favoritesCollection)
            : base(favoritesCollection.Name)
        {
            this.favoritesCollection = favoritesCollection;
        }

        public FavoritesCollection FavoritesCollection
        {
            get { return favoritesCollection; }
        }

        /// <summary>
        /// The node text, which the explorer keeps equal to the collection name through label
        /// edits and renames.
        /// </summary>
        public string ViewName
        {
            get { return Text; }
        }

        public string Uri
        {
            get { return FavoritesViewUri; }
        }
    }
}
