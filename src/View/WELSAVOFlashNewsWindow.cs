/*
 * Keeps flash news items in a list with the newest on top, and shows the selected item's full text
 * in a read-only box below. AddNews puts each item at the top, selects it and writes its text
 * directly. The selection handler fills the box when the user picks another entry. A close by the
 * user only hides the form, so the items stay as long as the form exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenneDor.View
{
    /// <summary>
    /// Small window listing the flash news of the session (server announcements, suspension and
    /// resumption notices), newest first. Closing it only hides it; the list is kept.
    /// The main window calls it on its own thread.
    /// </summary>
    public class WELSAVOFlashNewsWindow : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox newsListBox;
        private System.Windows.Forms.TextBox newsTextBox;
        private System.Windows.Forms.SplitContainer splitContainer;

        public WELSAVOFlashNewsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a news item, stamped with the time it arrived, and shows it.
        /// </summary>
        public void AddNews(DateTime time, string news)
        {
            FlashNewsItem item = new FlashNewsItem(time, news);
            // Inserting at index 0 keeps the newest item on top, and selecting it brings it into
            // view.
            newsListBox.Items.Insert(0, item);
            newsListBox.SelectedIndex = 0;
            // Mono keeps index 0 selected across the insert and raises no change for it.
            newsTextBox.Text = item.Text;
        }

        void newsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FlashNewsItem item = newsListBox.SelectedItem as FlashNewsItem;
            // With nothing selected, SelectedItem is null, and the box is cleared rather than left
            // showing old text.
            newsTextBox.Text = (item == null) ? "" : item.Text;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a close by the user becomes a hide. Closes for other reasons, such as the
            // application exiting, go ahead so the form can end.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.newsListBox = new System.Windows.Forms.ListBox();
            this.newsTextBox = new System.Windows.Forms.TextBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.newsListBox);
            this.splitContainer.Panel2.Controls.Add(this.newsTextBox);
            this.splitContainer.Size = new System.Drawing.Size(420, 300);
            this.splitContainer.SplitterDistance = 100;
            this.splitContainer.TabIndex = 0;
            // 
            // newsListBox
            // 
            this.newsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsListBox.IntegralHeight = false;
            this.newsListBox.Name = "newsListBox";
            this.newsListBox.TabIndex = 0;
            this.newsListBox.SelectedIndexChanged += new System.EventHandler(this.newsListBox_SelectedIndexChanged);
            // 
            // newsTextBox
            // 
            this.newsTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.newsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsTextBox.Multiline = true;
            this.newsTextBox.Name = "newsTextBox";
            this.newsTextBox.ReadOnly = true;
            this.newsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.newsTextBox.TabIndex = 1;
            // 
            // WELSAVOFlashNewsWindow
            // 
            this.ClientSize = new System.Drawing.Size(420, 300);
            this.Controls.Add(this.splitContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "WELSAVOFlashNewsWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Flash News";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One list entry: the time and first line as the caption, the whole text below.
        /// </summary>
        private class FlashNewsItem
        {
            private DateTime time;
            private string text;

            public FlashNewsItem(DateTime time, string text)
            {
                this.time = time;
                this.text = text;
            }

            public string Text
            {
                get { return text; }
            }

            public override string ToString()
            {
                // The caption is the HH:mm:ss time, two spaces and the first line of the trimmed
                // text. For example, the text "  Feed down\r\nRetrying" at 14:05:09 gives
                // "14:05:09  Feed down". Trimming first keeps a leading newline from leaving an
                // empty caption.
                string firstLine = text.Trim();
                int end = firstLine.IndexOfAny(new char[] { '\r', '\n' });
                if (end >= 0)
                {
                    firstLine = firstLine.Substring(0, end);
                }
                return time.ToString("HH:mm:ss") + "  " + firstLine;
            }
        }
    }
}
