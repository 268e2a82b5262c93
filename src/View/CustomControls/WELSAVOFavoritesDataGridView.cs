/*
 * A favorites version of the blinkable grid: instruments are added to a named favorites list by
 * drag and drop and removed from the context menu. Changes go through WELSAVOGlobals.userDataCache
 * under favCol.Name, so FavoritesCollection must be set before a drop or a Delete. Drags that
 * carry no Instrument are handed to the WorksheetBasePanel handlers. The grid registers with the
 * data provider on construction and unregisters on dispose, and SaveParams saves and restores its
 * list name.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

using FenneDor.Globals;
using FenneDor.Data.User.Favorites;
using FenneDor.Data.Market;

namespace FenneDor.View.CustomControls
{
    /* 
     * WELSAVOFavoritesDataGridView is just like WELSAVOStandardDataGridView except that
     * it has drag-drop features for adding new instruments to a favorites list.
     */
    class WELSAVOFavoritesDataGridView : WELSAVOBlinkableStandardDataGridView
    {
        #region attributes
        private string name;
        private FavoritesCollection favCol;
        private WELSAVODialog editListDialog;
        private EditFavorites editFavoritesUserControl;

        #endregion
        #region constructors
        public WELSAVOFavoritesDataGridView(string uri, string name, WELSAVOWorksheetViewContainer vc)
            : base(uri, vc)
        {
            // Keeps only the text before the first " -- ": "A -- B" gives "A", and a name without
            // the separator is kept whole.
            this.name = name.Split(new string[] { " -- " }, StringSplitOptions.None)[0];
            WELSAVOGlobals.stdGridViewDataProvider.RegisterFavoritesGridView(this);

            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(WELSAVOFavoritesDataGridView_DragEnter);
            this.DragDrop += new DragEventHandler(WELSAVOFavoritesDataGridView_DragDrop);

            ToolStripItem editListItem = dataGridViewContextMenuStrip.Items.Add("Edit Favorites List");
            ToolStripItem deleteItem = dataGridViewContextMenuStrip.Items.Add("Delete");
            deleteItem.Click += new EventHandler(deleteToolStripItem_Click);
            editListItem.Click += new EventHandler(editInstrumentsToolStripItem_Click);
        }

        /// <summary>
        /// Opens a modal editor built for the current list name; each click makes a new editor and
        /// dialog.
        /// </summary>
        private void editInstrumentsToolStripItem_Click(object sender, EventArgs e)
        {
            editFavoritesUserControl = new EditFavorites(name);
            editListDialog = new WELSAVODialog(editFavoritesUserControl,"Edit Favorites List");
            editListDialog.ShowDialog();
        }

        private void WELSAVOFavoritesDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void deleteToolStripItem_Click(object sender, EventArgs e)
        {
            // selectedRowIndex comes from the base grid and picks which row's instrument is
            // removed.
            Instrument i = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(this,selectedRowIndex);
            WELSAVOGlobals.userDataCache.RemoveFavoriteInstrument(favCol.Name, i);
        }

        #endregion
        #region event handlers

        private void WELSAVOFavoritesDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Instrument)))
            {
                Instrument inst = (Instrument)e.Data.GetData(typeof(Instrument));
                WELSAVOGlobals.userDataCache.AddFavoriteInstrument(favCol.Name,inst);
            }
            else
            {
                WorksheetBasePanel.WELSAVOWorksheetBasePanel_DragDrop(sender, e);
            }
        }

        private void WELSAVOFavoritesDataGridView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Instrument)))
            {
                // A Copy effect is needed for DragDrop to be raised on this grid.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                WorksheetBasePanel.WELSAVOWorksheetBasePanel_DragEnter(sender, e);
            }
        }

        #endregion event handlers
        #region properties

        /// <summary>
        /// Hides Control.Name, so code holding the grid as a Control reads the base property
        /// instead. The setter needs Parent.Parent to be a WELSAVOWorksheetViewContainer, whose
        /// Title it updates.
        /// </summary>
        public string Name
        {
            get { return name; }
            set 
            {
                name = value;
                ((WELSAVOWorksheetViewContainer)this.Parent.Parent).Title = value;
            }
        }

        public FavoritesCollection FavoritesCollection
        {
            get { return favCol; }
            set { favCol = value; }
        }

        #endregion properties

        #region dispose

        protected override void Dispose(bool disposing)
        {
            // Pairs with the registration made in the constructor.
            if (disposing)
                WELSAVOGlobals.stdGridViewDataProvider.UnregisterFavoritesGridView(this);

            base.Dispose(disposing);
        }

        #endregion dispose

        #region load / save

        public override Dictionary<string,string> SaveParams
        {
            get
            {
                Dictionary<string, string> dictionary = base.SaveParams;
                // Add throws if the base dictionary already holds a "name" key.
                dictionary.Add("name", name);
                return dictionary;          
            }
            set
            {
                Dictionary<string, string> dictionary = value;
                // Base settings are restored first; the name is applied only when present, and
                // through the property so the container title follows.
                base.SaveParams = dictionary;
                if (dictionary.ContainsKey("name"))
                {
                    Name = dictionary["name"];
                }
            }
        }
        #endregion load / save
    }
}
