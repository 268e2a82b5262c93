/*
 * Searches the rows of one quote grid for an instrument whose symbol or code matches the typed
 * text, then selects that row and closes the dialog. The Find handler trims the input. FindRow
 * walks the rows through the global grid data provider, starting after the current selection.
 * SelectRow then moves the grid's current cell and selection to the hit. Errors during a search
 * are logged and leave the dialog open.
 */
using System;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;

namespace FenneDor.View.CustomControls.Dialog
{
    /// <summary>
    /// Finds an instrument among the rows of a quote grid by symbol or code and selects its row.
    /// The search starts below the selected row and wraps around; a symbol or code equal to the
    /// text wins over one that only starts with it.
    /// </summary>
    public class FindSymbol : UserControl
    {
        private Label symbolLabel;
        private TextBox symbolTextBox;
        private Button findButton;
        private Button cancelButton;
        /// <summary>
        /// The grid that is searched and selected; its row count and instruments come from the
        /// global data provider rather than from its cells.
        /// </summary>
        private WELSAVOStandardDataGridView grid;

        public FindSymbol(WELSAVOStandardDataGridView grid)
        {
            this.grid = grid;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.symbolLabel = new Label();
            this.symbolTextBox = new TextBox();
            this.findButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            this.symbolLabel.AutoSize = true;
            this.symbolLabel.Location = new System.Drawing.Point(12, 18);
            this.symbolLabel.Text = "Symbol / Code";

            this.symbolTextBox.CharacterCasing = CharacterCasing.Upper;
            this.symbolTextBox.Location = new System.Drawing.Point(100, 15);
            this.symbolTextBox.Size = new System.Drawing.Size(156, 20);
            this.symbolTextBox.TabIndex = 0;

            this.findButton.Location = new System.Drawing.Point(100, 50);
            this.findButton.Size = new System.Drawing.Size(75, 23);
            this.findButton.TabIndex = 1;
            this.findButton.Text = "&Find";
            this.findButton.Click += new EventHandler(this.findButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(181, 50);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.symbolLabel);
            this.Controls.Add(this.symbolTextBox);
            this.Controls.Add(this.findButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "FindSymbol";
            this.Size = new System.Drawing.Size(272, 86);
            this.Load += new EventHandler(this.FindSymbol_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FindSymbol_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = findButton;
            ((Form)this.Parent).CancelButton = cancelButton;
            symbolTextBox.Focus();
        }

        private void findButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank input does nothing but put the focus back in the box.
                string text = symbolTextBox.Text.Trim();
                if (text == "")
                {
                    symbolTextBox.Focus();
                    return;
                }

                int row = FindRow(text);
                if (row < 0)
                {
                    MessageBox.Show("\"" + text + "\" was not found");
                    symbolTextBox.SelectAll();
                    symbolTextBox.Focus();
                    return;
                }

                SelectRow(row);
                // The parent form is disposed only after a hit; a miss keeps it open with the text
                // selected for retyping.
                this.Parent.Dispose();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Parent.Dispose();
        }

        /// <summary>
        /// Returns the row of the first exact match after the selected row, else of the first
        /// prefix match, else -1.
        /// </summary>
        private int FindRow(string text)
        {
            int count = WELSAVOGlobals.stdGridViewDataProvider.GetRowsCount(grid);
            // The search begins on the row after the first selected one, and the modulo below
            // wraps it. With 5 rows and row 3 selected, rows are visited in the order 4, 0, 1, 2,
            // 3, so the selected row is tried last. With no rows the loop never runs and -1 is
            // returned.
            int start = grid.SelectedRows.Count > 0 ? grid.SelectedRows[0].Index + 1 : 0;
            int prefixRow = -1;

            for (int n = 0; n < count; n++)
            {
                int row = (start + n) % count;
                Instrument instr = WELSAVOGlobals.stdGridViewDataProvider.GetInstrumentAt(grid, row);
                if (instr == null)
                    continue;

                string symbol = DisplayValue(602, instr);
                string code = DisplayValue(601, instr);

                if (symbol == text || code == text)
                    return row;
                // Only the first prefix match in visiting order is kept, and it is returned only
                // if no exact match turns up in the whole pass.
                if (prefixRow < 0 && (symbol.StartsWith(text) || code.StartsWith(text)))
                    prefixRow = row;
            }
            return prefixRow;
        }

        private static string DisplayValue(int fid, Instrument instr)
        {
            object value = WELSAVOGlobals.definitions.GetFieldDisplayValueWithNoException(fid, instr);
            // Values are trimmed and upper-cased to match the upper-cased search text; a missing
            // value becomes an empty string, which neither equals nor starts with non-empty text.
            return value == null ? "" : value.ToString().Trim().ToUpper();
        }

        /// <summary>
        /// Making a cell of the row current selects the whole row, scrolls it into view and lets
        /// the grid publish the instrument as the shared selection.
        /// </summary>
        private void SelectRow(int row)
        {
            DataGridViewColumn column = grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            // Clearing first leaves only the found row selected; with no visible column no current
            // cell is set and the row is only selected.
            grid.ClearSelection();
            if (column != null)
                grid.CurrentCell = grid.Rows[row].Cells[column.Index];
            grid.Rows[row].Selected = true;
            grid.Select();
            grid.Focus();
        }
    }
}
