/*
 * Checks the start-up download that runs while logging in. It calls the shared program fixture's
 * EnsureLoggedIn, then reads the global market data cache. Market 1 segment 1 must hold more than
 * 500 instruments, each listed market and segment pair must hold at least one, and the splash
 * screen must show full progress.
 */
using FenneDor.Data.Market;
using FenneDor.Globals;
using Xunit;

namespace FenneDor.Tests
{
    /// <summary>The start-up download (the splash screen's work) against the stand-in server.</summary>
    [Collection("Program")]
    public class DownloadTests
    {
        private readonly ProgramFixture program;

        public DownloadTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void StartupDownloadFillsTheMarketDataCache()
        {
            program.EnsureLoggedIn();
            WELSAVOMarketDataCache cache = WELSAVOGlobals.marketDataCache;
            Assert.True(cache.Markets[1].MarketSegments[1].Instruments.Count > 500);
            // boards, sectors, indices, odd lots, ELVENIX, news and holidays
            foreach (int[] ms in new[] { new[] { 1, 11 }, new[] { 1, 12 }, new[] { 1, 2 }, new[] { 1, 4 }, new[] { 5, 1 }, new[] { 0, 10 }, new[] { 0, 9 } })
            {
                // Each pair is {market id, segment id}; Markets and MarketSegments are looked up
                // by these ids, not by position.
                Assert.NotEmpty(cache.Markets[ms[0]].MarketSegments[ms[1]].Instruments);
            }
            // Read once EnsureLoggedIn has returned, so 100 is the progress the splash screen kept
            // after its work.
            Assert.Equal(100, WELSAVOGlobals.splashScreen.Progress);
        }
    }
}
