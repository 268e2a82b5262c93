/*
 * Edits one column's header text and width, working on the column object set through FieldInfo.
 * The caller sets FieldInfo before each showing, which fills the controls. OK validates the input
 * and copies the values back. OK and Cancel both only hide the parent form, so the same instance
 * can be shown again.
 */
using System;
using System.Windows.Forms;
using FenneDor.Config.GridViewDefinitions;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Edits the header text and width of one grid column in place. CustomizeStandardGridView
    /// creates it and its dialog once and shows them for each column, so it closes with
    /// Parent.Hide().
    /// </summary>
    public class EditCutomizableField : UserControl
    {
        private Label fieldLabel;
        private Label headerLabel;
        private TextBox headerTextBox;
        private Label widthLabel;
        private NumericUpDown widthNumericUpDown;
        private Button okButton;
        private Button cancelButton;
        private StdDataGridViewColumnInfo fieldInfo;

        public EditCutomizableField()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The column being edited. OK writes the header text and width back into this object.
        /// </summary>
        public StdDataGridViewColumnInfo FieldInfo
        {
            get { return fieldInfo; }
            set
            {
                fieldInfo = value;
                // A null column leaves the previous column's values in the controls, and OK then
                // writes nothing back.
                if (fieldInfo == null)
                    return;
                fieldLabel.Text = "Field ID " + fieldInfo.FID;
                headerTextBox.Text = fieldInfo.HeaderText;
                // NumericUpDown rejects values outside its range, so the stored width is first
                // clamped to 10..1000. A width of 5 shows as 10 and one of 1500 as 1000, and OK
                // then writes the clamped value back.
                widthNumericUpDown.Value = Math.Max(widthNumericUpDown.Minimum,
                    Math.Min(widthNumericUpDown.Maximum, fieldInfo.Width));
                headerTextBox.SelectAll();
                headerTextBox.Focus();
            }
        }

        private void InitializeComponent()
        {
            this.fieldLabel = new Label();
            this.headerLabel = new Label();
            this.headerTextBox = new TextBox();
            this.widthLabel = new Label();
            this.widthNumericUpDown = new NumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
            this.SuspendLayout();

            this.fieldLabel.AutoSize = true;
            this.fieldLabel.Location = new System.Drawing.Point(12, 12);

            this.headerLabel.AutoSize = true;
            this.headerLabel.Location = new System.Drawing.Point(12, 41);
            this.headerLabel.Text = "Header";

            this.headerTextBox.Location = new System.Drawing.Point(70, 38);
            this.headerTextBox.Size = new System.Drawing.Size(186, 20);
            this.headerTextBox.TabIndex = 0;

            this.widthLabel.AutoSize = true;
            this.widthLabel.Location = new System.Drawing.Point(12, 70);
            this.widthLabel.Text = "Width";

            this.widthNumericUpDown.Location = new System.Drawing.Point(70, 67);
            this.widthNumericUpDown.Minimum = 10;
            this.widthNumericUpDown.Maximum = 1000;
            this.widthNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.widthNumericUpDown.TabIndex = 1;

            this.okButton.Location = new System.Drawing.Point(100, 102);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "&OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(181, 102);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.fieldLabel);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.headerTextBox);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.widthNumericUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "EditCutomizableField";
            this.Size = new System.Drawing.Size(272, 138);
            this.Load += new EventHandler(this.EditCutomizableField_Load);
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void EditCutomizableField_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = okButton;
            ((Form)this.Parent).CancelButton = cancelButton;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only header is refused and the dialog stays open; otherwise
            // the trimmed text is stored.
            if (headerTextBox.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the header text");
                headerTextBox.Focus();
                return;
            }
            if (fieldInfo != null)
            {
                fieldInfo.HeaderText = headerTextBox.Text.Trim();
                fieldInfo.Width = (int)widthNumericUpDown.Value;
            }
            this.Parent.Hide();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Hide();
        }
    }
}
