using FenneDor.View;
using System;
using System.Collections.Generic;
using System.Linq;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using System.Net;
using System.IO;

namespace FenneDor.Utils
{
    class UriUtil
    {
        public static WELSAVOViewType GetViewType(String uri){
            if (uri.StartsWith("fisview:///"))
            {
                String[] toks = uri.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (toks.Length >= 2)
                {
                    switch (toks[1])
                    {
                        case "stddatagrid":
                            return WELSAVOViewType.StandardDataGridView;
                        case "chart":
                            if (toks.Length >= 3)
                            {
                                if (toks[2] == "historical")
                                {
                                    return WELSAVOViewType.HistoricalChart;
                                } 
                                else if(toks[2] == "intraday")
                                {
                                    return WELSAVOViewType.IntradayChart;
                                }
                            }
                            break;
                        case "news":
                            return WELSAVOViewType.News;
                        case "favorites":
                            return WELSAVOViewType.Favorites;
                        case "tracking":
                            return WELSAVOViewType.Tracking;
                        case "customizable":
                            return WELSAVOViewType.CustomizableView;
                        case "queueprices":
                            return WELSAVOViewType.QueuePrices;
                        case "scoreboard":
                            return WELSAVOViewType.Scoreboard;
                        case "detailedscoreboard":
                            return WELSAVOViewType.DetailedScoreboard;
                        case "businessdone":
                            return WELSAVOViewType.BusinessDone;
                        case "intraday":
                            return WELSAVOViewType.IntradayChart;
                        case "portfolio":
                            return WELSAVOViewType.Portfolio;
                        case "details":
                            return WELSAVOViewType.Details;
                        case "detailshtml":
                            return WELSAVOViewType.DetailsHTML;
                        case "archiveddata":
                            return WELSAVOViewType.ArchivedData;
                        default:
                            return WELSAVOViewType.Unknown;
                    }
                }
            }
            else {
                return WELSAVOViewType.Error;
            }
            return WELSAVOViewType.Unknown;
        }

        public static int GetMarketID(String uri) {
            try {
                if (!uri.StartsWith("fisview:///"))
                {
                    return -1;
                }
                String[] toks = uri.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (toks.Length >= 3)
                {
                    return Convert.ToInt32(toks[2]);
                }
            }
            catch (Exception ex) {
                FenneDor.Commons.Exceptions.WELSAVOExceptions.LogToConsole(ex);
            }
            return -1;
        }

        /// <summary>
        /// Takes the sourceID value from the query, so a query of sourceID=3&amp;categoryID=1 gives
        /// 3; if the parameter repeats, the last one wins. A blank string, a URI that Uri cannot
        /// parse, or a non-numeric value before any match gives -1.
        /// </summary>
        public static int GetNewsSourceID(String uri)
        {
            if (uri.Trim() == "")
            {
                return -1;
            }
            int newsSourceID = -1;
            try 
            {
                String querySubString = new Uri(uri).Query;
                String msID = "";
                // Removes every '?', not only the leading one, before splitting on '&'.
                querySubString = querySubString.Replace("?", "");
                foreach (String queryToken in querySubString.Split(new String[] { "&" }, StringSplitOptions.None))
                {
                    if (queryToken.StartsWith("sourceID="))
                    {
                        msID = queryToken.Split(new String[] { "=" }, StringSplitOptions.None)[1];
                        newsSourceID = Convert.ToInt32(msID);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return newsSourceID;
        }

        /// <summary>
        /// Collects every categoryID parameter in order, each a comma-separated list:
        /// categoryID=1,2&amp;categoryID=5 gives 1, 2, 5. A blank string gives the single value -1,
        /// while a missing parameter gives an empty array. A non-numeric ID stops parsing and
        /// returns the IDs read before it.
        /// </summary>
        public static int[] GetNewsCategoryID(String uri)
        {
            if (uri.Trim() == "")
            {
                int[] temp = { -1 };
                return temp;
            }

            List<int> newsCategoryIDList = new List<int>();
            try
            {
                String querySubString = new Uri(uri).Query;
                String msID = "";
                querySubString = querySubString.Replace("?", "");
                foreach (String queryToken in querySubString.Split(new String[] { "&" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (queryToken.StartsWith("categoryID="))
                    {
                        msID = queryToken.Split(new String[] { "=" }, StringSplitOptions.None)[1];
                        foreach (String catID in msID.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            newsCategoryIDList.Add(Convert.ToInt32(catID));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return newsCategoryIDList.ToArray();
        }

        /// <summary>
        /// Returns the market data cache's instrument for the first stockInstr value. A blank
        /// string, no such parameter or a parse failure gives null. The value is passed as it
        /// appears in Uri.Query, which keeps percent-escapes.
        /// </summary>
        public static Instrument GetNewsStockInstrument(String uri)
        {
            Instrument instrument;
            if (uri.Trim() == "")
            {
                return null;
            }

            try
            {
                String querySubString = new Uri(uri).Query;
                String msID = "";
                querySubString = querySubString.Replace("?", "");
                foreach (String queryToken in querySubString.Split(new String[] { "&" }, StringSplitOptions.None))
                {
                    if (queryToken.StartsWith("stockInstr="))
                    {
                        msID = queryToken.Split(new String[] { "=" }, StringSplitOptions.None)[1];

                        instrument = WELSAVOGlobals.marketDataCache.GetInstrument(msID);
                        return instrument;
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;

        }

        /// <summary>
        /// Returns true only for a 200 response within 6000 ms. GetResponse throws WebException for
        /// error statuses and timeouts, and a non-HTTP URL makes the as cast yield null. Each of
        /// these is logged and gives false. The using block disposes the response.
        /// </summary>
        public static bool CheckInternetConnectivity(String url)
        {
            try
            {
                //Creating the HttpWebRequest
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                //Setting the request timeout
                request.Timeout = 6000;
                //Response handle to get the status 
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return false;
        }
    }
}
