using System;
using System.Windows.Forms;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Criteria of a news search: stock code, keywords and a range of days. The news view reads
    /// them on Search and closes the dialog; Cancel closes it here.
    /// </summary>
    public class WELSAVONewsSearch2 : UserControl
    {
        private Label stockCodeLabel;
        private TextBox stockCodeTextBox;
        private Label keywordLabel;
        private TextBox keywordTextBox;
        private Label keywordHintLabel;
        private Label fromLabel;
        private DateTimePicker fromDateTimePicker;
        private Label toLabel;
        private DateTimePicker toDateTimePicker;
        private Button searchButton;
        private Button cancelButton;

        public WELSAVONewsSearch2()
        {
            InitializeComponent();
        }

        public event EventHandler Search;

        public string StockCode
        {
            get { return stockCodeTextBox.Text.Trim(); }
            set { stockCodeTextBox.Text = value; }
        }

        /// <summary>
        /// Keywords; the news view turns ',' into "or" and '+' into "and" for the server.
        /// </summary>
        public string Keyword
        {
            get { return keywordTextBox.Text.Trim(); }
            set { keywordTextBox.Text = value; }
        }

        /// <summary>
        /// Start of the first day of the range.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDateTimePicker.Value.Date; }
            set { fromDateTimePicker.Value = value; }
        }

        /// <summary>
        /// Last second of the last day of the range, so the news of that day are included.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDateTimePicker.Value.Date.AddDays(1).AddSeconds(-1); }
            set { toDateTimePicker.Value = value; }
        }

        private void InitializeComponent()
        {
            this.stockCodeLabel = new Label();
            this.stockCodeTextBox = new TextBox();
            this.keywordLabel = new Label();
            this.keywordTextBox = new TextBox();
            this.keywordHintLabel = new Label();
            this.fromLabel = new Label();
            this.fromDateTimePicker = new DateTimePicker();
            this.toLabel = new Label();
            this.toDateTimePicker = new DateTimePicker();
            this.searchButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.stockCodeLabel.AutoSize = true;
            this.stockCodeLabel.Location = new System.Drawing.Point(12, 17);
            this.stockCodeLabel.Text = "Stock Code";

            this.stockCodeTextBox.CharacterCasing = CharacterCasing.Upper;
            this.stockCodeTextBox.Location = new System.Drawing.Point(80, 14);
            this.stockCodeTextBox.Size = new System.Drawing.Size(90, 20);
            this.stockCodeTextBox.TabIndex = 0;

            this.keywordLabel.AutoSize = true;
            this.keywordLabel.Location = new System.Drawing.Point(12, 46);
            this.keywordLabel.Text = "Keywords";

            this.keywordTextBox.Location = new System.Drawing.Point(80, 43);
            this.keywordTextBox.Size = new System.Drawing.Size(210, 20);
            this.keywordTextBox.TabIndex = 1;

            this.keywordHintLabel.AutoSize = true;
            this.keywordHintLabel.Location = new System.Drawing.Point(77, 66);
            this.keywordHintLabel.Text = "a,b finds either word; a+b finds both";

            this.fromLabel.AutoSize = true;
            this.fromLabel.Location = new System.Drawing.Point(12, 93);
            this.fromLabel.Text = "From";

            this.fromDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.fromDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.fromDateTimePicker.Location = new System.Drawing.Point(80, 90);
            this.fromDateTimePicker.Size = new System.Drawing.Size(90, 20);
            this.fromDateTimePicker.TabIndex = 2;

            this.toLabel.AutoSize = true;
            this.toLabel.Location = new System.Drawing.Point(178, 93);
            this.toLabel.Text = "to";

            this.toDateTimePicker.CustomFormat = "dd/MM/yyyy";
            this.toDateTimePicker.Format = DateTimePickerFormat.Custom;
            this.toDateTimePicker.Location = new System.Drawing.Point(200, 90);
            this.toDateTimePicker.Size = new System.Drawing.Size(90, 20);
            this.toDateTimePicker.TabIndex = 3;

            this.searchButton.Location = new System.Drawing.Point(134, 126);
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 4;
            this.searchButton.Text = "&Search";
            this.searchButton.Click += new EventHandler(this.searchButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(215, 126);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.stockCodeLabel);
            this.Controls.Add(this.stockCodeTextBox);
            this.Controls.Add(this.keywordLabel);
            this.Controls.Add(this.keywordTextBox);
            this.Controls.Add(this.keywordHintLabel);
            this.Controls.Add(this.fromLabel);
            this.Controls.Add(this.fromDateTimePicker);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.toDateTimePicker);
            this.Controls.Add(this.searchButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "WELSAVONewsSearch2";
            this.Size = new System.Drawing.Size(304, 162);
            this.Load += new EventHandler(this.WELSAVONewsSearch2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void WELSAVONewsSearch2_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = searchButton;
            ((Form)this.Parent).CancelButton = cancelButton;
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            if (fromDateTimePicker.Value.Date > toDateTimePicker.Value.Date)
            {
                MessageBox.Show("The start date must not be after the end date");
                fromDateTimePicker.Focus();
                return;
            }
            if (Search != null)
                Search(this, EventArgs.Empty);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Dispose();
        }
    }
}
