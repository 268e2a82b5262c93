using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Plugins;
using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The news explorer, the news view and the archived data view against the stand-in server.</summary>
    [Collection("Program")]
    public class NewsTests
    {
        private readonly ProgramFixture program;

        public NewsTests(ProgramFixture program)
        {
            this.program = program;
            program.EnsureLoggedIn();
        }

        [Fact]
        public void Explore()
        {
            if (WELSAVOGlobals.bcfHandler.Status == FISBCFHandler.BCFHandlerStatus.Stopped)
                WELSAVOGlobals.bcfHandler.Start();
            Form form;
            WELSAVONewsView2 view = (WELSAVONewsView2)Open("fisview:///news/default?sourceID=1&categoryID=0", "All", out form);
            DataGridView grid = (DataGridView)Field(view, "recentHeadlinesGridView");
            Console.WriteLine("rows " + grid.RowCount);
            for (int i = 0; i < grid.RowCount; i++)
                Console.WriteLine(string.Join(" | ", grid.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => c.Value + "")));
            program.Server.Send("news 1 20 - Test headline from feed about palm oil | Full story");
            Pump(3000, () => false);
            Console.WriteLine("rows " + grid.RowCount);
            for (int i = 0; i < grid.RowCount; i++)
                Console.WriteLine(string.Join(" | ", grid.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => c.Value + " " + (c.Value == null ? "" : c.Value.GetType().Name))));
            form.Dispose();
        }

        private static Control Open(string uri, string title, out Form form)
        {
            form = new Form();
            form.Size = new System.Drawing.Size(900, 600);
            WELSAVOWorksheetBasePanel panel = new WELSAVOWorksheetBasePanel();
            panel.Dock = DockStyle.Fill;
            form.Controls.Add(panel);
            form.Show();
            WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(panel, title, null);
            Control view = WELSAVOUiController.GetViewControl(uri, title, container);
            container.ChildControl = view;
            Application.DoEvents();
            return view;
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static bool Pump(int ms, Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (done())
                    return true;
                Thread.Sleep(20);
            }
            return done();
        }
    }
}
