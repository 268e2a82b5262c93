using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenneDor.Tests
{
    public class ProbeW7Tests
    {
        [Fact]
        public void ProbeBrowser()
        {
            Form form = new Form();
            WebBrowser b = new WebBrowser();
            b.Dock = DockStyle.Fill;
            form.Controls.Add(b);
            bool done = false;
            b.DocumentCompleted += (s, e) => { done = true; };
            form.Show();
            b.DocumentText = "<html><body><table><tr><td id=\"fid_1\">x</td></tr></table></body></html>";
            for (int i = 0; i < 40; i++) { Application.DoEvents(); Thread.Sleep(50); }
            Console.WriteLine("done=" + done + " doc=" + (b.Document == null ? "null" : "set") + " text=[" + b.DocumentText + "]");
            if (b.Document != null) { var td = b.Document.GetElementsByTagName("td"); Console.WriteLine("tds " + td.Count); }
        }
    }
}
