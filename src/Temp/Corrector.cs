/*
 * Rewrites, in memory, the column definitions of every standard grid view whose MarketID and
 * MarketSegmentID are both 1. One method sets each column's FID from its header text, and the
 * other sets header text from the FID. The two do not interact: the FIDs assigned by the first
 * (0x65 to 0x76) never equal 0xcc, 0x1a8 or 0x13, and the headers written by the second are not
 * keys in the first method's table, so they can run in either order.
 */
namespace FenneDor.Temp
{
    using FenneDor.Config;
    using FenneDor.Config.GridViewDefinitions;
    using FenneDor.Globals;
    using System.Collections.Generic;

    internal class Corrector
    {
        /// <summary>
        /// Header matching is exact and case-sensitive, and columns with unlisted headers keep
        /// their FID. Each plain header shares its FID with the "-Y" form, for example "GDiv" and
        /// "GDiv-Y" both become 0x70.
        /// </summary>
        public static void CorrectFundamentalDataFIDs()
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int> {
                { 
                    "GDiv-Q",
                    0x67
                },
                { 
                    "GDiv-LQ",
                    0x6f
                },
                { 
                    "GDiv-Y",
                    0x70
                },
                { 
                    "GDiv",
                    0x70
                },
                { 
                    "PE-Q",
                    0x66
                },
                { 
                    "PE-LQ",
                    0x71
                },
                { 
                    "PE-Y",
                    0x72
                },
                { 
                    "PE",
                    0x72
                },
                { 
                    "EPS-Q",
                    0x65
                },
                { 
                    "EPS-LQ",
                    0x6d
                },
                { 
                    "EPS-Y",
                    110
                },
                { 
                    "EPS",
                    110
                },
                { 
                    "GDY-Q",
                    0x6a
                },
                { 
                    "GDY-LQ",
                    0x73
                },
                { 
                    "GDY-Y",
                    0x74
                },
                { 
                    "GDY",
                    0x74
                },
                { 
                    "NTA-Q",
                    0x69
                },
                { 
                    "NTA-LQ",
                    0x75
                },
                { 
                    "NTA-Y",
                    0x76
                },
                { 
                    "NTA",
                    0x76
                }
            };
            // The shared definition objects are changed in place, so anything reading
            // StdGridViewInfoList afterwards sees the new FIDs.
            foreach (StdDataGridViewInfo info in WELSAVOGlobals.definitions.StdGridViewInfoList.Values)
            {
                if ((info.MarketID == 1) && (info.MarketSegmentID == 1))
                {
                    foreach (StdDataGridViewModeInfo info2 in info.Modes)
                    {
                        foreach (StdDataGridViewColumnInfo info3 in info2.Columns)
                        {
                            if (dictionary.ContainsKey(info3.HeaderText))
                            {
                                info3.FID = dictionary[info3.HeaderText];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches by FID only and leaves every other column's header unchanged. The explicit
        /// enumerator loop behaves like the foreach loops around it.
        /// </summary>
        public static void StandardizeExpDateAndExerPriceColumnNames()
        {
            foreach (StdDataGridViewInfo info in WELSAVOGlobals.definitions.StdGridViewInfoList.Values)
            {
                if ((info.MarketID == 1) && (info.MarketSegmentID == 1))
                {
                    using (List<StdDataGridViewModeInfo>.Enumerator enumerator2 = info.Modes.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            StdDataGridViewModeInfo current2 = enumerator2.Current;
                            foreach (StdDataGridViewColumnInfo info4 in current2.Columns)
                            {
                                if (info4.FID == 0xcc)
                                {
                                    info4.HeaderText = "TVol";
                                }
                                else if (info4.FID == 0x1a8)
                                {
                                    info4.HeaderText = "ExpDate";
                                }
                                else if (info4.FID == 0x13)
                                {
                                    info4.HeaderText = "ExerPrice";
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
