// Stand-in for the market data service: the SOAP 1.1 RPC/encoded web service
// (namespace urn:WELSAVOWebService, parameters in0..inN) over HttpListener.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace MarketServer
{
    class SoapFault : Exception
    {
        public readonly bool ClientFault;

        public SoapFault(string message, bool clientFault = false) : base(message)
        {
            ClientFault = clientFault;
        }
    }

    /// <summary>One request: the operation name and its parameters in order (null for nil or missing).</summary>
    class Call
    {
        public string Name;
        public XmlElement[] Params;

        XmlElement P(int i)
        {
            return i < Params.Length ? Params[i] : null;
        }

        public string S(int i)
        {
            XmlElement e = P(i);
            return e == null ? null : e.InnerText;
        }

        public int I(int i)
        {
            int v;
            if (!int.TryParse(S(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) throw new SoapFault("Parameter in" + i + " of " + Name + " is not an int", true);
            return v;
        }

        public int[] IA(int i)
        {
            XmlElement e = P(i);
            if (e == null) return new int[0];
            return e.ChildNodes.OfType<XmlElement>().Select(x => int.Parse(x.InnerText.Trim(), CultureInfo.InvariantCulture)).ToArray();
        }
    }

    class WebService
    {
        const string Ns = "urn:WELSAVOWebService";
        const string XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        readonly MarketData data;
        readonly Accounts accounts;
        readonly int feedPort;
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Call, string>> methods = new Dictionary<string, Func<Call, string>>();
        readonly Dictionary<int, List<News>> searches = new Dictionary<int, List<News>>();
        int nextSearchId = 1;
        const int PageSize = 20;

        public WebService(MarketData data, Accounts accounts, int feedPort)
        {
            this.data = data;
            this.accounts = accounts;
            this.feedPort = feedPort;
            Register();
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        void Handle(HttpListenerContext ctx)
        {
            string reply;
            int status = 200;
            try
            {
                if (ctx.Request.HttpMethod != "POST")
                {
                    ctx.Response.StatusCode = 405;
                    ctx.Response.Close();
                    return;
                }
                string body;
                using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    body = r.ReadToEnd();
                }
                Call call = Parse(body);
                Func<Call, string> method;
                if (!methods.TryGetValue(call.Name + "/" + call.Params.Length, out method))
                {
                    throw new SoapFault("No method " + call.Name + " with " + call.Params.Length + " parameters", true);
                }
                string result;
                lock (data.Sync)
                {
                    result = method(call);
                }
                reply = Envelope("<ns1:" + call.Name + "Response soapenv:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\" xmlns:ns1=\"" + Ns + "\">"
                    + result + "</ns1:" + call.Name + "Response>");
                Log.Info("soap " + call.Name + "/" + call.Params.Length);
            }
            catch (Exception ex)
            {
                SoapFault f = ex as SoapFault;
                status = 500;
                reply = Envelope("<soapenv:Fault><faultcode>soapenv:" + (f != null && f.ClientFault ? "Client" : "Server") + "</faultcode><faultstring>"
                    + SecurityElement.Escape(ex.Message) + "</faultstring></soapenv:Fault>");
                Log.Info("soap fault: " + ex.Message);
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch (Exception ex)
            {
                Log.Info("reply failed: " + ex.Message);
            }
        }

        static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\""
                + " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"" + XsiNs + "\" xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\">"
                + "<soapenv:Body>" + body + "</soapenv:Body></soapenv:Envelope>";
        }

        /// <summary>Reads the operation element of the body and its parameters, following href references (multiRef, arrays).</summary>
        static Call Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
            }
            catch (XmlException ex)
            {
                throw new SoapFault("Request is not XML: " + ex.Message, true);
            }
            XmlElement body = doc.DocumentElement == null ? null : doc.DocumentElement.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Body");
            XmlElement op = body == null ? null : body.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => !e.HasAttribute("id"));
            if (op == null) throw new SoapFault("No SOAP body or operation", true);
            List<XmlElement> parts = op.ChildNodes.OfType<XmlElement>().ToList();
            SortedDictionary<int, XmlElement> byIndex = new SortedDictionary<int, XmlElement>();
            int next = 0;
            foreach (XmlElement p in parts)
            {
                int index;
                if (!(p.LocalName.StartsWith("in") && int.TryParse(p.LocalName.Substring(2), out index))) index = next;
                next = index + 1;
                XmlElement value = p;
                string href = p.GetAttribute("href");
                if (href.StartsWith("#"))
                {
                    value = body.SelectSingleNode("//*[@id='" + href.Substring(1) + "']") as XmlElement;
                }
                string nil = value == null ? "true" : value.GetAttribute("nil", XsiNs);
                byIndex[index] = nil == "true" || nil == "1" ? null : value;
            }
            XmlElement[] ps = new XmlElement[byIndex.Count == 0 ? 0 : byIndex.Keys.Max() + 1];
            foreach (KeyValuePair<int, XmlElement> kv in byIndex) ps[kv.Key] = kv.Value;
            return new Call { Name = op.LocalName, Params = ps };
        }

        #region Reply parts

        static string Esc(string s)
        {
            return SecurityElement.Escape(s);
        }

        static string Str(string tag, string value)
        {
            return value == null ? "<" + tag + " xsi:nil=\"true\"/>" : "<" + tag + " xsi:type=\"xsd:string\">" + Esc(value) + "</" + tag + ">";
        }

        static string Int(string tag, int value)
        {
            return "<" + tag + " xsi:type=\"xsd:int\">" + value + "</" + tag + ">";
        }

        static string Array(string tag, string itemType, int count, IEnumerable<string> items)
        {
            return "<" + tag + " xsi:type=\"soapenc:Array\" soapenc:arrayType=\"" + itemType + "[" + count + "]\">" + string.Concat(items) + "</" + tag + ">";
        }

        static string Struct(string tag, string type, params string[] fields)
        {
            return "<" + tag + " xsi:type=\"ns1:" + type + "\">" + string.Concat(fields) + "</" + tag + ">";
        }

        static string Html(string title, string body)
        {
            return "<html><head><title>" + Esc(title) + "</title></head><body>" + body + "</body></html>";
        }

        #endregion

        Session CheckSession(Call c)
        {
            Session s = accounts.Find(c.S(0));
            if (s == null) throw new SoapFault("WELSAVO-002: invalid or expired session");
            return s;
        }

        void On(string name, int count, Func<Call, string> f, params string[] otherNames)
        {
            methods[name + "/" + count] = f;
            foreach (string n in otherNames) methods[n + "/" + count] = f;
        }

        /// <summary>A CSV answer for one market: the builder runs only for the markets that have such data.</summary>
        void OnCsv(string name, Func<int, string> f)
        {
            On(name, 2, c => { CheckSession(c); return Str(name + "Return", f(c.I(1))); });
        }

        void Register()
        {
            // Login answers with the status code and, on success, a new session and this feed's address.
            On("Login", 3, c =>
            {
                Session s;
                string status = accounts.Login(c.S(0), c.S(1), c.S(2), out s);
                return Struct("LoginReturn", "AuthenticationResponse", Str("loginStatus", status), Str("sessionID", s == null ? null : s.Id),
                    Str("broadcasterIp", s == null ? null : "127.0.0.1"), Int("broadcasterPort", s == null ? 0 : feedPort),
                    Str("backupBroadcasterIp", null), Int("backupBroadcasterPort", 0));
            }, "Login1");
            On("getFenneDorFeaturesIDList", 1, c =>
            {
                int[] ids = CheckSession(c).Account.Features;
                return Array("getFenneDorFeaturesIDListReturn", "xsd:int", ids.Length, ids.Select(i => Int("item", i)));
            });

            OnCsv("getCurrentSnapshotAsCSV", m => data.Snapshot(m));
            OnCsv("getFundamentalInfoAsCSV", m => m == 1 ? data.Fundamentals() : "");
            OnCsv("getBoardsInfoAsCSV", m => m == 1 ? data.BoardsCsv() : "");
            OnCsv("getSectorInfoAsCSV", m => m == 1 ? data.SectorsCsv() : "");
            OnCsv("getIndexInfoAsCSv", m => m == 1 ? data.Part(2) : "");
            OnCsv("getBuyingInfoAsCSV", m => m == 1 ? data.Part(3) : "");
            OnCsv("getOddLotInfoAsCSV", m => m == 1 ? data.Part(4) : "");
            OnCsv("getBuyingInOddLotInfoAsCSV", m => m == 1 ? data.Part(5) : "");
            OnCsv("getDBTSnapshotAsCSV", m => m == 1 ? data.Part(6) : "");
            OnCsv("getEntitlementAnnouncementAsCSV", m => m == 1 ? data.Entitlements() : "");
            // 1 = market 1 shares, 101 = market 1 indices, 5 = market 5.
            OnCsv("getSevenDayHistoricalDataAsCSV", m => m > 100 ? data.SevenDays(m - 100, 2) : data.SevenDays(m, 1));

            On("getRecentNewsHeadLinesAsCSV", 3, c => { CheckSession(c); return Str("getRecentNewsHeadLinesAsCSVReturn", data.RecentNews(c.I(1), c.I(2))); });
            On("getMarketHolidaysList", 3, c => { CheckSession(c); return Str("getMarketHolidaysListReturn", data.Holidays(c.I(1), c.I(2))); });

            On("getKLCIContributorsList", 1, c =>
            {
                CheckSession(c);
                Instr composite = data.Segment(1, 2).First();
                return Array("getKLCIContributorsListReturn", "xsd:string", composite.Members.Count, composite.Members.Select(m => Str("item", m.Code)));
            });
            On("getBursaIndexConstituents", 1, c =>
            {
                CheckSession(c);
                List<Instr> indices = data.Segment(1, 2);
                return Array("getBursaIndexConstituentsReturn", "ns1:IndexInfo", indices.Count, indices.Select(x => Struct("item", "IndexInfo", Str("indexIsin", x.Key),
                    Array("constInstr", "ns1:ConstituentInstrument", x.Members.Count, x.Members.Select(m => Struct("item", "ConstituentInstrument", Str("instrIsin", m.Key)))))));
            });
            On("getIndexCodeAndStockCodeMap", 1, c =>
            {
                CheckSession(c);
                List<string> items = data.Segment(1, 2).SelectMany(x => x.Members.Select(m => Struct("item", "IndexCodeAndStockCodeBean", Str("indexCode", x.Code), Str("stockCode", m.Code)))).ToList();
                return Array("getIndexCodeAndStockCodeMapReturn", "ns1:IndexCodeAndStockCodeBean", items.Count, items);
            });
            On("getWELSAVOAnnouncements", 1, c =>
            {
                CheckSession(c);
                List<string[]> today = data.Announcements.Where(a => a[3].StartsWith(data.Today.ToString("dd/MM/yyyy"))).ToList();
                return Array("getWELSAVOAnnouncementsReturn", "ns1:Announcements", today.Count,
                    today.Select(a => Struct("item", "Announcements", Str("title", a[0]), Str("message", a[1]), Str("announceTime", a[3]))));
            });

            On("getTrackingDataAsCSV", 7, TrackingData, "getTrackingDataAsCSV1");
            On("getOHLCVDataAsCSV", 7, Ohlcv, "getOHLCVDataAsCSV1");
            On("getHistoricalOHLCVAsCSV", 7, HistoricalOhlcv);
            On("getWELSAVOEditorView", 7, EditorView);
            On("getKLSEEntitlementAnnouncementFromBIQ", 2, EntitlementPage);
            On("getDetailedNews", 4, DetailedNews);
            On("initiateSearch", 7, InitiateSearch);
            On("getSearchResults", 4, SearchResults);
        }

        #region Trades and history

        string TrackingData(Call c)
        {
            CheckSession(c);
            int market = c.I(1), segment = c.I(2), from = c.I(5), to = c.I(6);
            DateTime day;
            if (!DateTime.TryParseExact(c.S(4), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day)) throw new SoapFault("Date must be yyyyMMdd", true);
            int[] fids = Instr.TrackingFids(market, segment);
            Instr i = data.Find(market, segment, c.S(3));
            IEnumerable<Dictionary<int, string>> trades = i == null ? new List<Dictionary<int, string>>() : data.TradesOn(i, day);
            StringBuilder sb = new StringBuilder(string.Join(",", fids));
            foreach (Dictionary<int, string> t in trades)
            {
                int no = int.Parse(t[205]);
                if (no < from || no > to) continue;
                sb.Append("\n").Append(string.Join(",", fids.Select(f => t.ContainsKey(f) ? t[f] : "")));
            }
            return Str("getTrackingDataAsCSVReturn", sb.Append("\n").ToString());
        }

        static DateTime Day(string s, string what)
        {
            DateTime d;
            if (!Util.TryDate(s, out d)) throw new SoapFault(what + " date must be dd-MM-yyyy", true);
            return d;
        }

        /// <summary>Chart bars: date (403), open, high, low, close, volume; interval 1 daily, 7 weekly, 30 monthly.</summary>
        string Ohlcv(Call c)
        {
            CheckSession(c);
            Instr i = data.Find(c.I(1), c.I(2), c.S(3));
            DateTime from = Day(c.S(4), "From"), to = Day(c.S(5), "To");
            if (i == null) return Str("getOHLCVDataAsCSVReturn", "");
            StringBuilder sb = new StringBuilder("403,4,5,6,7,204");
            foreach (Bar b in MarketData.Interval(data.Daily(i, from, to), c.S(6)))
            {
                sb.Append("\n").Append(b.Day.ToString("dd-MM-yyyy")).Append(",").Append(i.F(b.O)).Append(",").Append(i.F(b.H)).Append(",")
                    .Append(i.F(b.L)).Append(",").Append(i.F(b.C)).Append(",").Append(b.V);
            }
            return Str("getOHLCVDataAsCSVReturn", sb.Append("\n").ToString());
        }

        static bool Matches(string[] row, string stockCode)
        {
            if (string.IsNullOrEmpty(stockCode) || stockCode.Trim() == "") return true;
            string code = stockCode.Trim().StartsWith("MYN") ? stockCode.Trim().Substring(3).Replace("-", "") : stockCode.Trim();
            return string.Equals(row[0], code, StringComparison.OrdinalIgnoreCase) || string.Equals(row[1], code, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Archived daily prices (no header, fields "@#"): code, name, date, open, high, low, close, volume.</summary>
        string HistoricalOhlcv(Call c)
        {
            CheckSession(c);
            DateTime from = Day(c.S(5), "From"), to = Day(c.S(6), "To");
            List<string> rows = new List<string>();
            foreach (Instr i in data.Segment(c.I(1), c.I(2)).Where(x => Matches(new[] { x.Code, x.Short }, c.S(3))))
            {
                foreach (Bar b in data.Daily(i, from, to))
                {
                    rows.Add(string.Join("@#", i.Code, i.Short, b.Day.ToString("dd-MM-yyyy"), i.F(b.O), i.F(b.H), i.F(b.L), i.F(b.C), b.V.ToString()));
                }
            }
            return Str("getHistoricalOHLCVAsCSVReturn", string.Join("\n", rows));
        }

        #endregion

        #region Archived data and news

        /// <summary>The column holding the date an archived row is searched by, per kind (and view for delistings).</summary>
        static int DateColumn(string kind, string view)
        {
            return kind == "1" || kind == "3" ? 2 : kind == "4" && view == "0" ? 4 : 3;
        }

        string EditorView(Call c)
        {
            CheckSession(c);
            string kind = c.I(5).ToString(), view = c.I(6).ToString();
            DateTime from = DateTime.MinValue, to = DateTime.MaxValue, d;
            if (c.S(3) != null && c.S(3) != "00-00-0000" && c.S(3).Trim() != "") from = Day(c.S(3), "From");
            if (c.S(4) != null && c.S(4) != "00-00-0000" && c.S(4).Trim() != "") to = Day(c.S(4), "To");
            IEnumerable<string[]> rows = data.Archived.Where(r => r[0] == kind && r[1] == view).Select(r => r.Skip(2).ToArray())
                .Where(r => Matches(r, c.S(1)) && Util.TryDate(r[DateColumn(kind, view)], out d) && d >= from && d <= to);
            return Str("getWELSAVOEditorViewReturn", string.Join("\n", rows.Select(r => string.Join("@#", r))));
        }

        string EntitlementPage(Call c)
        {
            CheckSession(c);
            string[] e = data.Archived.FirstOrDefault(r => r[0] == "1" && r[r.Length - 1] == c.S(1));
            if (e == null) throw new SoapFault("No entitlement announcement " + c.S(1));
            string[] names = { "Code", "Symbol", "Date", "Entitlement", "Ex date", "Lodgement date", "Payment date", "ICULS conversion price", "ICULS maturity", "Exercise price", "Warrant maturity", "Reference" };
            StringBuilder sb = new StringBuilder("<h3>Entitlement announcement " + Esc(e[2]) + " " + Esc(e[3]) + "</h3><table>");
            for (int j = 0; j < names.Length; j++)
            {
                sb.Append("<tr><td>").Append(names[j]).Append("</td><td>").Append(Esc(e[j + 2])).Append("</td></tr>");
            }
            return Str("getKLSEEntitlementAnnouncementFromBIQReturn", Html(e[5], sb.Append("</table>").ToString()));
        }

        static string SourceName(int source)
        {
            switch (source)
            {
                case 1: return "Exchange announcement";
                case 6: return "Bond market news";
                case 9: return "Financial wire";
                case 10: return "Vegetable oil wire";
                case 11: return "National news agency";
                case 12: return "Financial news";
            }
            return "Source " + source;
        }

        string DetailedNews(Call c)
        {
            CheckSession(c);
            News n = data.News.FirstOrDefault(x => x.Id == c.S(3));
            if (n == null) throw new SoapFault("No news " + c.S(3));
            string body = "<h3>" + Esc(n.Headline) + "</h3><p>" + SourceName(n.Source) + " - " + n.Time.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture)
                + (n.Code != "" ? " - " + Esc(n.Code) + " " + Esc(n.Short) : "") + "</p><p>" + Esc(n.Story) + "</p>";
            return Str("getDetailedNewsReturn", Html(n.Headline, body));
        }

        /// <summary>Searches the news: source (0 = all), categories (0 = all), yyyyMMddHHmmss range, stock code,
        /// keywords ("|" between alternatives, "&" between words that must all appear). Answers [search ID, page count].</summary>
        string InitiateSearch(Call c)
        {
            CheckSession(c);
            int source = c.I(1);
            int[] categories = c.IA(2);
            DateTime from, to;
            if (!DateTime.TryParseExact(c.S(3) ?? "", "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out from)) from = DateTime.MinValue;
            if (!DateTime.TryParseExact(c.S(4) ?? "", "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out to)) to = DateTime.MaxValue;
            string code = (c.S(5) ?? "").Trim();
            string[][] any = (c.S(6) ?? "").ToUpperInvariant().Split('|').Select(a => a.Split('&').Select(w => w.Trim()).Where(w => w != "").ToArray()).Where(a => a.Length > 0).ToArray();
            List<News> found = data.News.Where(n => (source == 0 || n.Source == source)
                && (categories.Length == 0 || categories.Contains(0) || categories.Contains(n.Category))
                && n.Time >= from && n.Time <= to
                && (code == "" || string.Equals(n.Code, code, StringComparison.OrdinalIgnoreCase) || string.Equals(n.Short, code, StringComparison.OrdinalIgnoreCase))
                && (any.Length == 0 || any.Any(all => all.All(w => (n.Headline + " " + n.Story).ToUpperInvariant().Contains(w)))))
                .OrderByDescending(n => n.Time).ToList();
            int id = nextSearchId++;
            searches[id] = found;
            searches.Remove(id - 100);
            int pages = (found.Count + PageSize - 1) / PageSize;
            return Array("initiateSearchReturn", "xsd:int", 2, new[] { Int("item", id), Int("item", pages) });
        }

        string SearchResults(Call c)
        {
            CheckSession(c);
            List<News> found;
            if (!searches.TryGetValue(c.I(1), out found)) throw new SoapFault("No search " + c.I(1));
            int first = Math.Max(1, c.I(2)), last = c.I(3);
            List<News> page = found.Skip((first - 1) * PageSize).Take(Math.Max(0, last - first + 1) * PageSize).ToList();
            return Array("getSearchResultsReturn", "ns1:HeadLine", page.Count, page.Select(n => Struct("item", "HeadLine", Str("newsID", n.Id),
                Int("sourceId", n.Source), Int("messageTypeId", n.Category), Str("dateTime", n.Time.ToString("yyyyMMddHHmmss")),
                Str("stockCode", n.Code), Str("stockShortName", n.Short), Str("headLine", n.Headline))));
        }

        #endregion
    }
}
