/*
 * Checks that the start-up load ProgramFixture ran once through WELSAVOGlobals.Init filled the
 * definitions and UI configuration from the shipped Config folder. It then walks the market
 * features tree to confirm that every quote grid it offers has a grid definition.
 */
using FenneDor.Config;
using FenneDor.Config.MarketFeatureDefinitions;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.View;
using Xunit;

namespace FenneDor.Tests
{
    [Collection("Program")]
    public class StartupLoadTests
    {
        private readonly ProgramFixture program;

        public StartupLoadTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void InitLoadsTheShippedConfiguration()
        {
            Assert.True(program.Initialized);
            WELSAVODefinitions definitions = WELSAVOGlobals.definitions;
            foreach (int market in new[] { 0, 1, 5, 101 })
            {
                Assert.NotEmpty(definitions.FeedFieldsInfoList[market].Fields);
            }
            Assert.NotEmpty(definitions.NewsCategoryList);
            Assert.Equal("127.0.0.1", definitions.BCFBroadcasterList[0].BroadcasterIP);
            Assert.NotEmpty(WELSAVODefinitions.shortcutsMap);
            Assert.NotNull(WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle);
            Assert.NotEmpty(WELSAVOGlobals.uiConfigCache.GridViewStylePresets);

            // Every quote grid the features tree offers has its grid definition.
            int grids = 0;
            foreach (MarketInfo market in definitions.MarketFeatures)
            {
                grids += CountGrids(market.Features, definitions);
            }
            // More than ten grids must be found, so the per-feature check in CountGrids cannot
            // pass by finding none.
            Assert.True(grids > 10);
        }

        /// <summary>
        /// Walks the tree depth first. Each feature whose Uri maps to the standard grid view must
        /// have a StdGridViewInfoList entry, named by its Uri on failure, and counts one; its
        /// children are counted the same way. A grid feature with two grid children counts 3.
        /// </summary>
        private static int CountGrids(System.Collections.Generic.List<FeatureInfo> features, WELSAVODefinitions definitions)
        {
            int grids = 0;
            foreach (FeatureInfo feature in features)
            {
                if (UriUtil.GetViewType(feature.Uri) == WELSAVOViewType.StandardDataGridView)
                {
                    Assert.True(definitions.StdGridViewInfoList.ContainsKey(feature.Uri), feature.Uri);
                    grids++;
                }
                grids += CountGrids(feature.ChildFeatures, definitions);
            }
            return grids;
        }
    }
}
