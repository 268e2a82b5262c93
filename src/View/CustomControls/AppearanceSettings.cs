/*
 * Holds the chosen font and five colours in its own fields, seeded by the constructor, and
 * repaints a three-row sample and five swatches from them after every change. The font and colour
 * buttons open the standard dialogs and store a result only when the dialog returns OK, then call
 * ShowSample. Apply and Cancel only raise events, and the Load handler makes the parent form's
 * Enter and Escape keys press those buttons, so the control must sit directly on a Form when it
 * loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Picks the font and the five colours of a worksheet view, with a sample that shows the
    /// choice. The view container copies the values back on Apply and closes the dialog itself;
    /// on Cancel it disposes this control, and the dialog is closed here.
    /// </summary>
    public class AppearanceSettings : UserControl
    {
        private Panel samplePanel;
        private Label[] samples = new Label[3];
        private Button fontButton;
        private Button applyButton;
        private Button cancelButton;
        private Panel[] swatches = new Panel[5];

        private Font selectedFont;
        private Color[] colors = new Color[5];
        /// <summary>
        /// Indices into colors, in the same order as colorNames and swatches, so colour button i,
        /// swatch i and colors[i] all refer to one value; for example the button tagged 3 is "Grid
        /// Lines" and edits colors[Grid].
        /// </summary>
        private const int Back = 0, Back2 = 1, Fore = 2, Grid = 3, Selection = 4;
        private static readonly string[] colorNames =
            { "Background", "Alternate Background", "Text", "Grid Lines", "Selection" };
        private static readonly string[] sampleTexts =
            { "AAA    1.250    12,500", "BBB    0.875     3,100", "CCC    2.040    40,000" };

        public AppearanceSettings(Font font, Color backColor, Color backColor2, Color foreColor,
            Color gridColor, Color selectionColor)
        {
            selectedFont = font;
            colors[Back] = backColor;
            colors[Back2] = backColor2;
            colors[Fore] = foreColor;
            colors[Grid] = gridColor;
            colors[Selection] = selectionColor;
            // InitializeComponent has to run before ShowSample, which writes to the labels and
            // swatches it creates.
            InitializeComponent();
            ShowSample();
        }

        #region Chosen values
        // These hide the Control members on purpose: they hold the choice for the view, while
        // the control itself keeps the dialog's own look.
        public new Font Font
        {
            get { return selectedFont; }
        }

        public new Color BackColor
        {
            get { return colors[Back]; }
        }

        public Color BackColor2
        {
            get { return colors[Back2]; }
        }

        public new Color ForeColor
        {
            get { return colors[Fore]; }
        }

        public Color GridColor
        {
            get { return colors[Grid]; }
        }

        public Color SelectionColor
        {
            get { return colors[Selection]; }
        }
        #endregion

        public event EventHandler Apply;
        public event EventHandler Cancel;

        private void InitializeComponent()
        {
            this.samplePanel = new Panel();
            this.fontButton = new Button();
            this.applyButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();

            // The sample rows sit one pixel apart on a panel of the grid colour, so the gaps show
            // as grid lines: a row on the background, one on the alternate background and a
            // selected row.
            this.samplePanel.Location = new Point(12, 12);
            this.samplePanel.Size = new Size(276, 61);
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = new Label();
                samples[i].Location = new Point(1, 1 + i * 20);
                samples[i].Size = new Size(274, 19);
                samples[i].Text = sampleTexts[i];
                samples[i].TextAlign = ContentAlignment.MiddleLeft;
                this.samplePanel.Controls.Add(samples[i]);
            }

            this.fontButton.Location = new Point(12, 80);
            this.fontButton.Size = new Size(150, 23);
            this.fontButton.Text = "Font...";
            this.fontButton.Click += new EventHandler(this.fontButton_Click);
            this.Controls.Add(this.fontButton);

            for (int i = 0; i < colorNames.Length; i++)
            {
                Button colorButton = new Button();
                colorButton.Location = new Point(12, 109 + i * 29);
                colorButton.Size = new Size(150, 23);
                colorButton.Text = colorNames[i] + "...";
                colorButton.Tag = i;
                colorButton.Click += new EventHandler(this.colorButton_Click);

                swatches[i] = new Panel();
                swatches[i].BorderStyle = BorderStyle.FixedSingle;
                swatches[i].Location = new Point(170, 111 + i * 29);
                swatches[i].Size = new Size(40, 19);

                this.Controls.Add(colorButton);
                this.Controls.Add(swatches[i]);
            }

            this.applyButton.Location = new Point(132, 264);
            this.applyButton.Size = new Size(75, 23);
            this.applyButton.Text = "&Apply";
            this.applyButton.Click += new EventHandler(this.applyButton_Click);

            this.cancelButton.Location = new Point(213, 264);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.samplePanel);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "AppearanceSettings";
            this.Size = new Size(300, 300);
            this.Load += new EventHandler(this.AppearanceSettings_Load);
            this.ResumeLayout(false);
        }

        private void AppearanceSettings_Load(object sender, EventArgs e)
        {
            ((Form)this.Parent).AcceptButton = applyButton;
            ((Form)this.Parent).CancelButton = cancelButton;
        }

        private void ShowSample()
        {
            foreach (Label sample in samples)
            {
                // With a null font the labels keep the font they already have.
                if (selectedFont != null)
                    sample.Font = selectedFont;
                sample.ForeColor = colors[Fore];
            }
            samples[0].BackColor = colors[Back];
            samples[1].BackColor = colors[Back2];
            samples[2].BackColor = colors[Selection];
            samplePanel.BackColor = colors[Grid];
            // Swatch i shows colors[i] because the swatches were created in colour-index order.
            for (int i = 0; i < swatches.Length; i++)
                swatches[i].BackColor = colors[i];
        }

        private void fontButton_Click(object sender, EventArgs e)
        {
            using (FontDialog fontDialog = new FontDialog())
            {
                if (selectedFont != null)
                    fontDialog.Font = selectedFont;
                if (fontDialog.ShowDialog(this) == DialogResult.OK)
                {
                    selectedFont = fontDialog.Font;
                    ShowSample();
                }
            }
        }

        private void colorButton_Click(object sender, EventArgs e)
        {
            // The Tag is the boxed colour index set in InitializeComponent, so unboxing it as int
            // gives the slot to edit.
            int i = (int)((Button)sender).Tag;
            using (ColorDialog colorDialog = new ColorDialog())
            {
                // The dialog opens on the current colour; if it is cancelled, colors[i] and the
                // sample stay as they were.
                colorDialog.Color = colors[i];
                if (colorDialog.ShowDialog(this) == DialogResult.OK)
                {
                    colors[i] = colorDialog.Color;
                    ShowSample();
                }
            }
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // Both events pass null instead of EventArgs.Empty, so handlers must not read e.
            if (Apply != null)
                Apply(this, null);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The Cancel handler disposes this control, which takes it out of its parent, so the
            // dialog is held before the event is raised.
            Control host = this.Parent;
            if (Cancel != null)
                Cancel(this, null);
            host.Dispose();
        }
    }
}
