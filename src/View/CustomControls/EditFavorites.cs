using System;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Data.User.Favorites;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Edits the instrument list of one favorites collection: instruments of the subscribed
    /// markets are added by exchange and symbol, and selected ones removed. OK writes the list
    /// back in the order shown and raises the collection's change, which rebuilds its grids and
    /// its explorer node; Cancel leaves the collection as it was.
    /// </summary>
    public class EditFavorites : UserControl
    {
        private Label exchangeLabel;
        private ComboBox exchangeComboBox;
        private Label symbolLabel;
        private ComboBox symbolComboBox;
        private Button addButton;
        private ListBox instrumentsListBox;
        private Button removeButton;
        private Button okButton;
        private Button cancelButton;

        private FavoritesCollection favoritesCollection;

        public EditFavorites(string favoritesListName)
        {
            InitializeComponent();
            favoritesCollection = WELSAVOGlobals.userDataCache.GetFavoriteCollection(favoritesListName);
        }

        private void InitializeComponent()
        {
            this.exchangeLabel = new Label();
            this.exchangeComboBox = new ComboBox();
            this.symbolLabel = new Label();
            this.symbolComboBox = new ComboBox();
            this.addButton = new Button();
            this.instrumentsListBox = new ListBox();
            this.removeButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.exchangeLabel.AutoSize = true;
            this.exchangeLabel.Location = new System.Drawing.Point(9, 15);
            this.exchangeLabel.Text = "Exchange";

            this.exchangeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.exchangeComboBox.Location = new System.Drawing.Point(66, 12);
            this.exchangeComboBox.Size = new System.Drawing.Size(90, 21);
            this.exchangeComboBox.TabIndex = 0;
            this.exchangeComboBox.SelectedIndexChanged += new EventHandler(this.exchangeComboBox_SelectedIndexChanged);

            this.symbolLabel.AutoSize = true;
            this.symbolLabel.Location = new System.Drawing.Point(162, 15);
            this.symbolLabel.Text = "Symbol";

            this.symbolComboBox.AutoCompleteMode = AutoCompleteMode.Append;
            this.symbolComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.symbolComboBox.Location = new System.Drawing.Point(208, 12);
            this.symbolComboBox.Size = new System.Drawing.Size(104, 21);
            this.symbolComboBox.Sorted = true;
            this.symbolComboBox.TabIndex = 1;
            this.symbolComboBox.KeyPress += new KeyPressEventHandler(this.symbolComboBox_KeyPress);

            this.addButton.Location = new System.Drawing.Point(318, 11);
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "&Add";
            this.addButton.Click += new EventHandler(this.addButton_Click);

            this.instrumentsListBox.IntegralHeight = false;
            this.instrumentsListBox.Location = new System.Drawing.Point(12, 42);
            this.instrumentsListBox.SelectionMode = SelectionMode.MultiExtended;
            this.instrumentsListBox.Size = new System.Drawing.Size(300, 200);
            this.instrumentsListBox.TabIndex = 3;
            this.instrumentsListBox.KeyDown += new KeyEventHandler(this.instrumentsListBox_KeyDown);

            this.removeButton.Location = new System.Drawing.Point(318, 42);
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 4;
            this.removeButton.Text = "&Remove";
            this.removeButton.Click += new EventHandler(this.removeButton_Click);

            this.okButton.Location = new System.Drawing.Point(237, 254);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(318, 254);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.exchangeLabel);
            this.Controls.Add(this.exchangeComboBox);
            this.Controls.Add(this.symbolLabel);
            this.Controls.Add(this.symbolComboBox);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.instrumentsListBox);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "EditFavorites";
            this.Size = new System.Drawing.Size(405, 290);
            this.Load += new EventHandler(this.EditFavorites_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void EditFavorites_Load(object sender, EventArgs e)
        {
            // The cast expects the control to sit directly on a Form, and makes Escape press
            // Cancel. If the parent is not a Form, the cast throws and the rest of this method is
            // skipped.
            try
            {
                ((Form)this.Parent).CancelButton = cancelButton;

                // A null collection leaves the list empty, and OK then writes nothing back.
                if (favoritesCollection != null)
                {
                    foreach (Instrument instr in favoritesCollection.Instruments)
                        instrumentsListBox.Items.Add(instr);
                }

                foreach (Market market in WELSAVOGlobals.marketDataCache.FilteredMarketsListAsPerPackage)
                {
                    // Markets with MarketID 0 are not offered.
                    if (market.MarketID != 0)
                        exchangeComboBox.Items.Add(market);
                }
                // Setting the index raises SelectedIndexChanged, which fills the symbol list for
                // the first exchange.
                if (exchangeComboBox.Items.Count > 0)
                    exchangeComboBox.SelectedIndex = 0;
                symbolComboBox.Focus();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void exchangeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The symbol text is cleared so a symbol typed for the old exchange is not added
                // under the new one.
                symbolComboBox.Items.Clear();
                symbolComboBox.Text = "";
                if (exchangeComboBox.SelectedItem != null)
                    symbolComboBox.Items.AddRange(InputSymbol.GetSymbols((Market)exchangeComboBox.SelectedItem).ToArray());
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void symbolComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the symbol box adds the symbol; typed symbols are in upper case.
            if (e.KeyChar == (char)Keys.Return)
            {
                addButton_Click(sender, e);
                // Marking Enter as handled keeps it from reaching the combo box.
                e.Handled = true;
            }
            else
            {
                e.KeyChar = char.ToUpper(e.KeyChar);
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (exchangeComboBox.SelectedItem == null || symbolComboBox.Text.Trim() == "")
                    return;

                // A typed symbol that is not in the list is looked up by code.
                Instrument instr = (Instrument)symbolComboBox.SelectedItem;
                if (instr == null)
                    instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(
                        ((Market)exchangeComboBox.SelectedItem).MarketID, symbolComboBox.Text.Trim());

                if (instr == null)
                {
                    MessageBox.Show("Symbol " + symbolComboBox.Text.Trim() + " was not found");
                }
                else if (!instrumentsListBox.Items.Contains(instr))
                {
                    instrumentsListBox.Items.Add(instr);
                }
                // The text stays selected, so the next symbol typed replaces it.
                symbolComboBox.SelectAll();
                symbolComboBox.Focus();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // Removing an item re-indexes the selection, so the first selected index is removed
            // until none is left.
            while (instrumentsListBox.SelectedIndices.Count > 0)
                instrumentsListBox.Items.RemoveAt(instrumentsListBox.SelectedIndices[0]);
        }

        private void instrumentsListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                removeButton_Click(sender, e);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (favoritesCollection != null)
                {
                    // The collection is rebuilt in list order, so the order shown becomes the
                    // stored order.
                    favoritesCollection.Instruments.Clear();
                    foreach (Instrument instr in instrumentsListBox.Items)
                        favoritesCollection.Instruments.Add(instr);
                    // The change is raised only after the whole list is written, so listeners see
                    // the final list.
                    favoritesCollection.CollectionChanged();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            // The host closes even if writing back failed.
            this.Parent.Dispose();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Dispose();
        }
    }
}
