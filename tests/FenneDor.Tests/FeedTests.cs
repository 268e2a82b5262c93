using System;
using System.Threading;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Plugins;
using Xunit;

namespace FenneDor.Tests
{
    [Collection("Program")]
    public class FeedTests
    {
        private readonly ProgramFixture program;

        public FeedTests(ProgramFixture program)
        {
            this.program = program;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                if (condition())
                {
                    return true;
                }
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        [Fact]
        public void FeedProbe()
        {
            program.EnsureLoggedIn();
            FISBCFHandler feed = WELSAVOGlobals.bcfHandler;
            feed.Start();
            Assert.True(WaitFor(() => feed.Status == FISBCFHandler.BCFHandlerStatus.Running));
            Instrument instr = WELSAVOGlobals.marketDataMap.GetInstrumentFromCode(1, "1001");
            Console.WriteLine("instr " + instr + " key " + instr.Key);
            program.Server.Send("price 1001 9.5 5000");
            Assert.True(WaitFor(() => Equals(instr.Fields[1], 9.5f)));
            feed.Stop();
            Assert.True(WaitFor(() => feed.Status == FISBCFHandler.BCFHandlerStatus.Stopped));
        }
    }
}
