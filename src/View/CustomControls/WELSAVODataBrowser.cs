using System.Windows.Forms;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Window that shows an HTML document handed over as text, such as an entitlement
    /// announcement opened from an archived data view.
    /// </summary>
    public class WELSAVODataBrowser : Form
    {
        private WebBrowser webBrowser;

        public WELSAVODataBrowser()
        {
            InitializeComponent();
        }

        private string documentText = "";

        /// <summary>
        /// The HTML handed over, as shown; read back from here because some browser engines
        /// (Mono's) give no DocumentText back.
        /// </summary>
        public string DocumentText
        {
            get { return documentText; }
            set
            {
                documentText = value;
                webBrowser.DocumentText = value;
            }
        }

        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();

            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;

            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.webBrowser);
            this.Name = "WELSAVODataBrowser";
            this.ShowInTaskbar = false;
            this.Text = "Announcement";
            this.ResumeLayout(false);
        }
    }
}
