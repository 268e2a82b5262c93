/*
 * Gathers the date range and stock code that filter an archived data view of a given type. The
 * constructor presets the range from the view type, and the properties hand the filter back as
 * strings. The Search handler validates the filter before raising search and ending the modal
 * dialog. A failed check shows a message and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Filter of an archived data view: a date range and an optional stock code (required for the
    /// historical prices). Search raises the search event and closes the dialog with OK, which
    /// makes the view reload with the filter; Cancel, or closing the dialog, changes nothing.
    /// </summary>
    public class WELSAVOArchivedDataSearch : UserControl
    {
        /// <summary>
        /// Dates are returned with hyphens although the pickers display slashes. In a .NET custom
        /// format the hyphen is a literal, so the output does not follow the culture's date
        /// separator.
        /// </summary>
        private const string DateFormat = "dd-MM-yyyy";

        private Label fromLabel;
        private DateTimePicker fromDateTimePicker;
        private Label toLabel;
        private DateTimePicker toDateTimePicker;
        private Label stockCodeLabel;
        private TextBox stockCodeTextBox;
        private Button searchButton;
        private Button cancelButton;

        /// <summary>
        /// Chooses the preset range and whether a stock code is required.
        /// </summary>
        private WELSAVOArchivedDataView.ArchivedDataViewType viewType;

        public WELSAVOArchivedDataSearch(WELSAVOArchivedDataView.ArchivedDataViewType viewType)
        {
            this.viewType = viewType;
            InitializeComponent();

            // Past events are searched in the month before today, forthcoming ones in the month
            // after it.
            if (IsForthcoming(viewType))
            {
                // Set after InitializeComponent, which creates the pickers; both ends are whole
                // days counted from DateTime.Today, with no time of day.
                fromDateTimePicker.Value = DateTime.Today;
                toDateTimePicker.Value = DateTime.Today.AddMonths(1);
            }
            else
            {
                fromDateTimePicker.Value = DateTime.Today.AddMonths(-1);
                toDateTimePicker.Value = DateTime.Today;
            }
        }

        public event EventHandler search;

        /// <summary>
        /// Start of the range as dd-MM-yyyy.
        /// </summary>
        public string FrmDate
        {
            get { return fromDateTimePicker.Value.ToString(DateFormat); }
        }

        /// <summary>
        /// End of the range as dd-MM-yyyy.
        /// </summary>
        public string Todate
        {
            get { return toDateTimePicker.Value.ToString(DateFormat); }
        }

        /// <summary>
        /// The stock code in upper case, or null for all stocks, as in the view's default load.
        /// </summary>
        public string StockCode
        {
            get
            {
                string code = stockCodeTextBox.Text.Trim();
                // Whitespace-only input also gives null; the box upper-cases typing, which is why
                // the code comes back in upper case.
                return code == "" ? null : code;
            }
        }

        private static bool IsForthcoming(WELSAVOArchivedDataView.ArchivedDataViewType viewType)
        {
            // Only the seven ForthComing types count as forthcoming; every other type, the
            // historical prices included, falls through to false.
            switch (viewType)
            {
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingEntitlement:
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingSuspension:
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingChangeStock:
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingDelisting:
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingNewlisting:
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingWarrantTSR:
                case WELSAVOArchivedDataView.ArchivedDataViewType.ForthComingLoanStocks:
                    return true;
            }
            return false;
        }

        private void InitializeComponent()
        {
            this.fromLabel = new Label();
            this.fromDateTimePicker = new DateTimePicker();
            this.toLabel = new Label();
            this.toDateTimePicker = new DateTimePicker();
            this.stockCodeLabel = new Label();
            this.stockCodeTextBox = new TextBox();
            this.searchButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(12, 17);
            this.fromLabel.Text = "From";

            this.fromDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.fromDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.fromDateTimePicker.Location = new System.Drawing.Point(80, 14);
            this.fromDateTimePicker.Size = new System.Drawing.Size(90, 20);
            this.fromDateTimePicker.TabIndex = 0;

            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(178, 17);
            this.toLabel.Text = "to";

            this.toDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.toDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.toDateTimePicker.Location = new System.Drawing.Point(200, 14);
            this.toDateTimePicker.Size = new System.Drawing.Size(90, 20);
            this.toDateTimePicker.TabIndex = 1;

            this.stockCodeLabel.AutoSize = true;
            this.stockCodeLabel.Location = new System.Drawing.Point(12, 47);
            this.stockCodeLabel.Text = "Stock Code";

            this.stockCodeTextBox.CharacterCasing = CharacterCasing.Upper;
            this.stockCodeTextBox.Location = new System.Drawing.Point(80, 44);
            this.stockCodeTextBox.Size = new System.Drawing.Size(90, 20);
            this.stockCodeTextBox.TabIndex = 2;

            this.searchButton.Location = new System.Drawing.Point(134, 80);
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 3;
            this.searchButton.Text = "&Search";
            this.searchButton.Click += new EventHandler(this.searchButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(215, 80);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.fromLabel);
            this.Controls.Add(this.fromDateTimePicker);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.toDateTimePicker);
            this.Controls.Add(this.stockCodeLabel);
            this.Controls.Add(this.stockCodeTextBox);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "WELSAVOArchivedDataSearch";
            this.Size = new System.Drawing.Size(304, 116);
            this.Load += new EventHandler(this.WELSAVOArchivedDataSearch_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void WELSAVOArchivedDataSearch_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = searchButton;
            ((Form)this.Parent).CancelButton = cancelButton;
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            // Only the calendar dates are compared, so a time of day on either picker cannot
            // reject a range; equal start and end dates pass.
            if (fromDateTimePicker.Value.Date > toDateTimePicker.Value.Date)
            {
                MessageBox.Show("The start date must not be after the end date");
                fromDateTimePicker.Focus();
                return;
            }
            // Only the historical prices view needs a code; the other views search all stocks when
            // the box is blank.
            if (viewType == WELSAVOArchivedDataView.ArchivedDataViewType.HistoricalOHLCV && StockCode == null)
            {
                MessageBox.Show("Please enter the stock code");
                stockCodeTextBox.Focus();
                return;
            }

            // Handlers run before DialogResult is set, so they read the filter while the dialog is
            // still open.
            if (search != null)
                search(this, EventArgs.Empty);

            // Ends the modal dialog with OK, the signal for the view to reload.
            ((Form)this.Parent).DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            ((Form)this.Parent).DialogResult = DialogResult.Cancel;
        }
    }
}
