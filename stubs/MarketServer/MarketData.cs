// Stand-in for the market data service: the data set it serves (read from Data/ or generated
// from it by fixed rules), today's trading and the CSV answers built from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MarketServer
{
    class News
    {
        public string Id, Code, Short, Headline, Story;
        public int Source, Category;
        public DateTime Time;
    }

    class MarketData
    {
        public readonly object Sync = new object();
        public readonly DateTime Today = DateTime.Today;
        public readonly Random Rng = new Random(20240601);

        readonly Dictionary<string, List<Instr>> segments = new Dictionary<string, List<Instr>>();
        public readonly List<string[]> Boards, Sectors, Archived = new List<string[]>();
        readonly Dictionary<int, HashSet<string>> holidays = new Dictionary<int, HashSet<string>>();
        readonly List<string[]> holidayRows;
        public readonly List<News> News = new List<News>();
        public readonly List<string[]> Announcements = new List<string[]>();
        int nextNewsId = 100001;

        public static readonly int[] Depth = { 25, 26, 27, 28, 29, 30, 31, 32, 225, 226, 227, 228, 229, 230, 231, 232 };
        public static readonly int[] StockFids = new[] { 0, 601, 602, 603, 604, 605, 608, 618, 619, 620, 621, 613, 801, 802, 300, 301, 500, 501,
            1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 180, 181, 201, 202, 203, 204, 205, 222, 223, 401, 19, 424, 44, 427, 288, 289, 660, 661 }.Concat(Depth).ToArray();
        public static readonly int[] IndexFids = { 0, 602, 603, 1, 4, 5, 6, 7, 9, 10, 12, 180, 181, 204, 205, 401, 402 };
        public static readonly int[] ElvenixFids = new[] { 0, 601, 602, 603, 604, 605, 608, 615, 616, 424, 430, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 18, 180, 181,
            201, 202, 203, 204, 205, 401 }.Concat(Depth).ToArray();
        public static readonly int[] OtherFids = { 0, 601, 602, 603, 607, 608, 424, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 180, 201, 202, 203, 204, 205, 401 };
        static readonly int[] BuyingInFids = { 0, 601, 602, 603, 1, 2, 3, 7, 9, 201, 202, 203, 204, 205, 401, 170, 570 };
        static readonly int[] OddLotFids = { 0, 601, 602, 603, 618, 620, 1, 2, 3, 7, 9, 10, 201, 202, 203, 204, 205, 401, 171, 172, 173, 174, 374, 375, 376, 377 };
        static readonly int[] DbtFids = { 0, 601, 602, 603, 618, 620, 1, 5, 6, 10, 201, 204, 401, 631 };
        // The fields the Score market (101) carries, of those its field descriptions list.
        public static readonly int[] ScoreFids = { 0, 601, 602, 603, 1, 5, 6, 7, 8, 9, 10, 11, 12, 180, 181, 204, 301, 401, 402 };
        static readonly int[] FundamentalFids = { 0, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118 };

        /// <summary>The fields the service sends for the instruments of a market segment.</summary>
        public static int[] Fids(int market, int segment)
        {
            if (market == 1)
            {
                switch (segment)
                {
                    case 2: return IndexFids;
                    case 3: case 5: return BuyingInFids;
                    case 4: return OddLotFids;
                    case 6: return DbtFids;
                }
                return StockFids;
            }
            return market == 5 ? ElvenixFids : OtherFids;
        }

        public MarketData(string dir)
        {
            Boards = Read(dir, "boards.txt");
            Sectors = Read(dir, "sectors.txt");
            holidayRows = Read(dir, "holidays.txt");
            foreach (string[] h in holidayRows)
            {
                int m = int.Parse(h[0]);
                if (!holidays.ContainsKey(m)) holidays[m] = new HashSet<string>();
                holidays[m].Add(h[1]);
            }
            LoadStocks(dir);
            LoadIndices(dir);
            LoadElvenix(dir);
            foreach (string[] r in Read(dir, "others.txt"))
            {
                int m = int.Parse(r[0]);
                Instr i = Add(new Instr { Market = m, Segment = 1, Key = r[1], Code = r[1], Short = r[2], Long = r[3] });
                i.Dec = int.Parse(r[5]);
                i.Tick = Math.Pow(10, -i.Dec);
                i.Prev = i.Round(double.Parse(r[4], CultureInfo.InvariantCulture));
                i.Sigma = m == 6 ? 0.002 : m == 8 ? 0.003 : m == 7 ? 0.008 : 0.015;
                i.Lot = m == 2 ? 100 : 1;
                i.BaseVol = m == 2 ? 2000000 : m == 6 ? 50 : 0;
                i.Static[m == 6 ? 424 : m == 7 ? 607 : 608] = r[6];
            }
            foreach (string[] r in Read(dir, "news.txt"))
            {
                // A headline of today whose hour has not come yet is yesterday's, so none is in the future.
                DateTime time = Today.AddDays(-int.Parse(r[0])).Add(DateTime.ParseExact(r[1], "HHmmss", null).TimeOfDay);
                AddNews(time > DateTime.Now ? time.AddDays(-1) : time, int.Parse(r[2]), int.Parse(r[3]),
                    r[4], r[5].Replace("{YEAR}", Today.Year.ToString()), r[6]);
            }
            foreach (string[] r in Read(dir, "archived.txt"))
            {
                string[] f = r.Skip(2).ToArray();
                for (int j = 0; j < f.Length; j++)
                {
                    int days;
                    if (f[j].Length > 1 && f[j][0] == 'T' && int.TryParse(f[j].Substring(1), out days))
                    {
                        f[j] = Today.AddDays(days).ToString("dd-MM-yyyy");
                    }
                }
                Archived.Add(new[] { r[0], r[1] }.Concat(f).ToArray());
            }
            // Shares under a historical suspension that has not been lifted yet are suspended now.
            foreach (string[] a in Archived.Where(a => a[0] == "2" && a[1] == "0"))
            {
                DateTime from, to;
                Instr s = Find(1, 1, a[2]);
                if (s != null && Util.TryDate(a[5], out from) && from <= Today && !(Util.TryDate(a[8], out to) && to <= Today)) s.Status = "I";
            }
            Morning();
        }

        static List<string[]> Read(string dir, string file)
        {
            return File.ReadAllLines(Path.Combine(dir, file)).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split('|')).ToList();
        }

        #region Instruments

        Instr Add(Instr i)
        {
            string seg = i.Market + "/" + i.Segment;
            if (!segments.ContainsKey(seg)) segments[seg] = new List<Instr>();
            segments[seg].Add(i);
            return i;
        }

        public List<Instr> Segment(int market, int segment)
        {
            List<Instr> l;
            return segments.TryGetValue(market + "/" + segment, out l) ? l : new List<Instr>();
        }

        public IEnumerable<Instr> All { get { return segments.Values.SelectMany(l => l); } }

        /// <summary>Finds an instrument by key, code (601), short name (602) or contract month text (615).</summary>
        public Instr Find(int market, int segment, string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            id = id.Trim();
            // A Score (market 101) key names the market 1 instrument whose Score record the feed sends under it.
            if (market == 101) return Segment(1, segment).FirstOrDefault(i => i.ScoreKey == id);
            List<Instr> l = Segment(market, segment);
            return l.FirstOrDefault(i => i.Key == id)
                ?? l.FirstOrDefault(i => string.Equals(i.Code, id, StringComparison.OrdinalIgnoreCase))
                ?? l.FirstOrDefault(i => string.Equals(i.Short, id, StringComparison.OrdinalIgnoreCase))
                ?? l.FirstOrDefault(i => string.Equals(i.Get(615), id, StringComparison.OrdinalIgnoreCase));
        }

        static string CtpKey(string code)
        {
            return ("MYN" + code).PadRight(12, '-');
        }

        string Desc(List<string[]> table, string code)
        {
            string[] r = table.FirstOrDefault(t => t[0] == code);
            return r == null ? "" : r[1];
        }

        Instr Stock(string code, string shortName, string longName, string board, string sector, string syariah, double prev, double sharesMillions, string type)
        {
            Instr i = Add(new Instr { Market = 1, Segment = 1, Key = CtpKey(code), Code = code, Short = shortName, Long = longName });
            i.Bands = true; i.Dec = 3; i.Lot = 100;
            i.Prev = i.Round(prev);
            i.Shares = sharesMillions * 1e6;
            i.BaseVol = Math.Round(i.Shares * (0.0004 + 0.002 * Util.U(code + "v")) / 100) * 100;
            uint h = Util.Hash(code);
            i.Static[604] = i.Key;
            i.Static[605] = type;
            i.Static[608] = "MYR";
            i.Static[618] = board;
            i.Static[619] = Desc(Boards, board);
            i.Static[620] = sector;
            i.Static[621] = Desc(Sectors, sector);
            i.Static[801] = syariah;
            i.Static[802] = syariah == "Y" ? "S" : "N";
            i.Static[300] = "100";
            i.Static[301] = ((long)i.Shares).ToString();
            i.Static[500] = new DateTime(1986 + (int)(h % 36), 1 + (int)(h / 40 % 12), 1 + (int)(h / 600 % 28)).ToString("yyyyMMdd");
            i.Static[501] = Today.Year + (h % 3 == 0 ? "0630" : h % 3 == 1 ? "1231" : "0331");
            return i;
        }

        void LoadStocks(string dir)
        {
            foreach (string[] r in Read(dir, "stocks.txt"))
            {
                Stock(r[0], r[1], r[2], r[3], r[4], r[5], double.Parse(r[6], CultureInfo.InvariantCulture), double.Parse(r[7], CultureInfo.InvariantCulture),
                    r[3] == "6" ? "081" : "001");
            }
            // Ordinary shares: one per name word and sector, with a warrant for every sixth and a
            // loan stock for every fortieth.
            string[] words = Read(dir, "names.txt").SelectMany(r => r[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            int n = 0;
            foreach (string w in words)
            {
                foreach (string[] s in Sectors.Where(s => s.Length > 3 && s[2] != ""))
                {
                    string code = (2000 + n * 17 % 7919).ToString("0000");
                    uint h = Util.Hash(code);
                    string board = h % 10 < 7 ? "1" : h % 10 < 9 ? "2" : "4";
                    double prev = Math.Exp(Math.Log(0.15) + Util.U(code + "p") * Math.Log(25 / 0.15));
                    Instr i = Stock(code, w + s[3], w + " " + s[2] + " BERHAD", board, s[0], h / 10 % 3 != 0 ? "Y" : "N", prev, 80 + 2900 * Util.U(code + "s"), "001");
                    if (n % 6 == 0)
                    {
                        Instr wa = Stock(code + "WA", i.Short + "-WA", i.Long + " - WARRANTS A", "3", s[0], i.Static[801], i.Prev * (0.1 + 0.3 * Util.U(code + "w")), i.Shares / 5e6, "051");
                        wa.Static[19] = i.F(i.Round(i.Prev * (0.9 + 0.4 * Util.U(code + "x"))));
                        wa.Static[424] = Today.AddDays(400 + h % 2000).ToString("yyyyMMdd");
                        wa.Static[288] = "1";
                        wa.Static[289] = "1";
                        wa.Static[660] = code;
                        wa.Static[661] = i.Short;
                    }
                    if (n % 40 == 7)
                    {
                        Instr la = Stock(code + "LA", i.Short + "-LA", i.Long + " - IRREDEEMABLE CONVERTIBLE UNSECURED LOAN STOCKS", "5", s[0], i.Static[801], i.Prev * 0.8, i.Shares / 8e6, "071");
                        la.Static[44] = i.F(i.Round(i.Prev * 1.1));
                        la.Static[427] = Today.AddDays(700 + h % 1500).ToString("yyyyMMdd");
                    }
                    n++;
                }
            }
            // Odd lots, buying-in, buying-in odd lots and direct business trades of some shares.
            foreach (Instr s in Segment(1, 1).Where(Ordinary).ToList())
            {
                uint h = Util.Hash(s.Code + "segments");
                if (h % 11 == 0) AddPart(s, 3, s.Key).Static[170] = s.F(s.Round(s.Prev * 1.1));
                if (h % 4 == 1) AddPart(s, 4, s.Key);
                if (h % 23 == 2) AddPart(s, 5, s.Key).Static[170] = s.F(s.Round(s.Prev * 1.1));
                if (h % 13 == 3) AddPart(s, 6, "MYD" + s.Key.Substring(3)).Static[631] = h % 2 == 0 ? "Y" : "N";
            }
        }

        Instr AddPart(Instr s, int segment, string key)
        {
            Instr p = s.Blank(s.Prev);
            p.Segment = segment;
            p.Key = key;
            Add(p);
            p.Lot = segment == 4 || segment == 5 ? 1 : segment == 6 ? 100000 : 100;
            p.Static[603] = s.Long;
            p.Static[618] = s.Get(618);
            p.Static[620] = s.Get(620);
            if (segment == 3 || segment == 5) p.Static[570] = Today.ToString("yyyyMMdd");
            return p;
        }

        static bool Ordinary(Instr i)
        {
            return i.Market == 1 && i.Segment == 1 && i.Get(605) == "001";
        }

        void LoadIndices(string dir)
        {
            List<Instr> ranked = Segment(1, 1).Where(Ordinary).OrderByDescending(i => i.Prev * i.Shares).ToList();
            foreach (string[] r in Read(dir, "indices.txt"))
            {
                Instr x = Add(new Instr { Market = 1, Segment = 2, Key = r[0], Code = r[0], Short = r[1], Long = r[2], IsIndex = true, Sigma = 0.008 });
                x.Prev = x.Round(double.Parse(r[3], CultureInfo.InvariantCulture));
                string[] rule = r[4].Split(':');
                IEnumerable<Instr> m = ranked;
                if (rule[0] == "sector") m = ranked.Where(i => rule[1].Split(',').Contains(i.Get(620)));
                if (rule[0] == "board") m = ranked.Where(i => i.Get(618) == rule[1]);
                if (rule[0] == "syariah") m = ranked.Where(i => i.Get(801) == "Y");
                if (rule[0] == "rank" || rule[0] == "syariah")
                {
                    string[] range = rule[1].Split('-');
                    int from = int.Parse(range[0]), to = int.Parse(range[1]);
                    m = m.Skip(from - 1).Take(to - from + 1);
                }
                x.Members.AddRange(m);
                x.BaseVol = x.Members.Sum(i => i.BaseVol);
            }
        }

        void LoadElvenix(string dir)
        {
            const string monthCodes = "FGHJKMNQUVXZ";
            foreach (string[] r in Read(dir, "elvenix.txt"))
            {
                for (int k = 1; k <= 3; k++)
                {
                    DateTime month = new DateTime(Today.Year, Today.Month, 1).AddMonths(k);
                    string code = r[0] + monthCodes[month.Month - 1] + month.ToString("yy");
                    Instr i = Add(new Instr { Market = 5, Segment = 1, Key = "MY" + code, Code = code, Long = r[1] });
                    i.Short = r[0] + " " + month.ToString("MMMyy", CultureInfo.InvariantCulture).ToUpperInvariant();
                    i.Dec = int.Parse(r[3]);
                    i.Tick = double.Parse(r[4], CultureInfo.InvariantCulture);
                    i.Prev = i.Round(double.Parse(r[2], CultureInfo.InvariantCulture) * (1 + 0.003 * (k - 1)));
                    i.Sigma = 0.012;
                    i.BaseVol = 300 + Util.Hash(code) % 5000;
                    i.Static[604] = i.Key;
                    i.Static[605] = "FUT";
                    i.Static[608] = r[0] == "FUPO" ? "USD" : "MYR";
                    i.Static[615] = i.Short;
                    i.Static[616] = r[1] + " " + month.ToString("MMMM yyyy", CultureInfo.InvariantCulture).ToUpperInvariant();
                    i.Static[424] = month.AddDays(14).ToString("yyyyMMdd");
                    i.Static[430] = month.ToString("yyyyMM");
                }
            }
        }

        #endregion

        #region Trading

        /// <summary>The trades done before the server started: a fixed set for each instrument.</summary>
        void Morning()
        {
            DateTime now = DateTime.Now;
            foreach (Instr i in All.Where(x => !x.IsIndex).ToList())
            {
                int n = (int)(Util.Hash(i.Key + i.Segment + "n") % 25);
                if (n < 4) continue;
                double span = Math.Min(60, (now - Today).TotalSeconds / (n + 1));
                for (int k = 1; k <= n; k++)
                {
                    Step(i, now.AddSeconds(-(n - k + 1) * span));
                }
            }
            foreach (Instr x in Segment(1, 2))
            {
                x.UpdateIndex(now);
            }
        }

        /// <summary>A next trade around the last price, drawn back towards the previous close.</summary>
        public void Step(Instr i, DateTime time)
        {
            if (i.Status.StartsWith("I")) return;
            double p = i.Traded ? i.Last : i.Prev;
            int ticks = Rng.Next(5) - 2 + (p > i.Prev * 1.04 ? -1 : p < i.Prev * 0.96 ? 1 : 0);
            double step = i.Market == 1 ? i.TickAt(p) : Math.Max(i.Tick, i.Round(i.Prev * i.Sigma / 20));
            p = Math.Min(i.Prev * 1.3, Math.Max(i.Prev * 0.7, p + ticks * step));
            long qty = i.Lot * (1 + Rng.Next(i.Lot == 1 ? 20 : 50));
            i.Trade(p, qty, time, (uint)Rng.Next());
            PartsFollow(i);
        }

        public void Trade(Instr i, double price, long qty, DateTime time)
        {
            i.Trade(price, qty, time, (uint)Rng.Next());
            PartsFollow(i);
        }

        /// <summary>The odd-lot and buying-in fields of a share follow its trades.</summary>
        void PartsFollow(Instr i)
        {
            if (i.Segment != 4 && i.Segment != 5) return;
            i.Static[174] = i.Get(1); i.Static[171] = i.Get(2); i.Static[173] = i.Get(3);
            i.Static[375] = i.Get(201); i.Static[376] = i.Get(202); i.Static[377] = i.Get(203);
            i.Static[374] = i.Get(204); i.Static[172] = i.Get(10);
        }

        #endregion

        #region History

        public bool IsTradingDay(int market, DateTime d)
        {
            HashSet<string> h;
            return d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday
                && !(holidays.TryGetValue(market, out h) && h.Contains(d.ToString("MMdd")));
        }

        DateTime PrevTradingDay(int market, DateTime d)
        {
            do { d = d.AddDays(-1); } while (!IsTradingDay(market, d));
            return d;
        }

        /// <summary>Daily bars from..to (ascending), walked back from the previous close; today's bar
        /// comes from today's trades.</summary>
        public List<Bar> Daily(Instr i, DateTime from, DateTime to)
        {
            if (from < Today.AddYears(-10)) from = Today.AddYears(-10);
            if (i.History.Count == 0)
            {
                i.BackDay = PrevTradingDay(i.Market, Today);
                i.BackClose = i.Prev;
            }
            while (i.BackDay >= from)
            {
                string s = i.Key + i.BackDay.ToString("yyyyMMdd");
                double before = i.BackClose / Math.Exp(Util.Normal(s + "r") * i.Sigma);
                double o = i.Round(before * Math.Exp(Util.Normal(s + "o") * i.Sigma / 3));
                double c = i.Round(i.BackClose);
                double h = Math.Max(i.Round(Math.Max(o, c) * (1 + Math.Abs(Util.Normal(s + "h")) * i.Sigma / 2)), Math.Max(o, c));
                double l = Math.Min(i.Round(Math.Min(o, c) * (1 - Math.Abs(Util.Normal(s + "l")) * i.Sigma / 2)), Math.Min(o, c));
                long v = (long)(i.BaseVol * Math.Exp(Util.Normal(s + "v") * 0.5) / i.Lot) * i.Lot;
                i.History.Add(new Bar { Day = i.BackDay, O = o, H = h, L = l, C = c, V = v });
                i.BackClose = before;
                i.BackDay = PrevTradingDay(i.Market, i.BackDay);
            }
            List<Bar> bars = i.History.Where(b => b.Day >= from && b.Day <= to).OrderBy(b => b.Day).ToList();
            if (i.Traded && Today >= from && Today <= to)
            {
                bars.Add(new Bar { Day = Today, O = i.Open, H = i.High, L = i.Low, C = i.Last, V = i.Vol });
            }
            return bars;
        }

        /// <summary>Weekly ("7") or monthly ("30") bars built from the daily ones; any other interval keeps them daily.</summary>
        public static List<Bar> Interval(List<Bar> daily, string interval)
        {
            if (interval != "7" && interval != "30") return daily;
            List<Bar> result = new List<Bar>();
            string group = null;
            foreach (Bar d in daily)
            {
                string g = interval == "30" ? d.Day.ToString("yyyyMM") : d.Day.AddDays(-(((int)d.Day.DayOfWeek + 6) % 7)).ToString("yyyyMMdd");
                if (g != group)
                {
                    result.Add(new Bar { Day = d.Day, O = d.O, H = d.H, L = d.L, C = d.C, V = d.V });
                    group = g;
                    continue;
                }
                Bar b = result[result.Count - 1];
                b.Day = d.Day; b.H = Math.Max(b.H, d.H); b.L = Math.Min(b.L, d.L); b.C = d.C; b.V += d.V;
            }
            return result;
        }

        /// <summary>The trades of a day: today's as done, a past trading day's replayed from its bar.</summary>
        public List<Dictionary<int, string>> TradesOn(Instr i, DateTime day)
        {
            if (day == Today) return i.Trades;
            if (day > Today || !IsTradingDay(i.Market, day)) return new List<Dictionary<int, string>>();
            List<Bar> bars = Daily(i, day.AddDays(-10), day);
            Bar bar = bars.LastOrDefault(b => b.Day == day);
            if (bar == null) return new List<Dictionary<int, string>>();
            Bar before = bars.LastOrDefault(b => b.Day < day);
            Instr replay = i.Blank(before != null ? before.C : bar.O);
            string s = i.Key + day.ToString("yyyyMMdd");
            int n = 8 + (int)(Util.Hash(s + "t") % 30);
            int hi = 1 + (int)(Util.Hash(s + "a") % (uint)(n - 2)), lo = 1 + (int)(Util.Hash(s + "b") % (uint)(n - 2));
            if (lo == hi) lo = hi == 1 ? 2 : 1;
            // Anchors: open first, the high and the low somewhere between, the close last.
            SortedDictionary<int, double> anchors = new SortedDictionary<int, double> { { 0, bar.O }, { hi, bar.H }, { lo, bar.L }, { n - 1, bar.C } };
            int[] at = anchors.Keys.ToArray();
            long lot = Math.Max(1, bar.V / n / i.Lot) * i.Lot;
            for (int k = 0; k < n; k++)
            {
                int a = at.Last(x => x <= k), b = at.First(x => x >= k);
                double p = a == b ? anchors[a] : anchors[a] + (anchors[b] - anchors[a]) * (k - a) / (b - a);
                long qty = k == n - 1 ? Math.Max(bar.V - replay.Vol, i.Lot) : lot;
                replay.Trade(p, qty, day.AddHours(9).AddSeconds(k * 8 * 3600 / n), Util.Hash(s + k));
            }
            return replay.Trades;
        }

        #endregion

        #region News and announcements

        public News AddNews(DateTime time, int source, int category, string code, string headline, string story)
        {
            Instr s = Find(1, 1, code);
            News n = new News { Id = (nextNewsId++).ToString(), Time = time, Source = source, Category = category,
                Code = s != null ? s.Code : (code ?? ""), Short = s != null ? s.Short : "", Headline = headline, Story = story };
            News.Add(n);
            return n;
        }

        #endregion

        #region CSV answers

        static string Clean(string v, string sep)
        {
            return (v ?? "").Replace(sep, " ").Replace("\n", " ").Replace("\r", " ");
        }

        /// <summary>A header line of field IDs, then one line per instrument.</summary>
        public static string Csv(IEnumerable<Instr> rows, int[] fids, string sep, string lineSep)
        {
            StringBuilder sb = new StringBuilder(string.Join(sep, fids));
            foreach (Instr i in rows)
            {
                sb.Append(lineSep).Append(string.Join(sep, fids.Select(f => Clean(i.Get(f), sep))));
            }
            return sb.Append(lineSep).ToString();
        }

        public static string Csv(IEnumerable<string[]> rows, int[] fids, string sep, string lineSep)
        {
            StringBuilder sb = new StringBuilder(string.Join(sep, fids));
            foreach (string[] r in rows)
            {
                sb.Append(lineSep).Append(string.Join(sep, r.Select(v => Clean(v, sep))));
            }
            return sb.Append(lineSep).ToString();
        }

        public string Snapshot(int market)
        {
            return Csv(Segment(market, 1), Fids(market, 1), market == 1 || market == 8 ? "^" : ",", "\n");
        }

        /// <summary>Segments 2 (indices, ","), 3 (buying-in), 4 (odd lots), 5 (buying-in odd lots) and 6 (direct business trades) of market 1.</summary>
        public string Part(int segment)
        {
            return Csv(Segment(1, segment), Fids(1, segment), segment == 2 ? "," : "^", "\n");
        }

        public string BoardsCsv() { return Csv(Boards.Select(b => new[] { b[0], b[1] }), new[] { 0, 619 }, ",", "\n"); }
        public string SectorsCsv() { return Csv(Sectors.Select(b => new[] { b[0], b[1] }), new[] { 0, 621 }, ",", "\n"); }

        /// <summary>Fundamentals of the shares of market 1, worked out from their prices and history.</summary>
        public string Fundamentals()
        {
            List<string[]> rows = new List<string[]>();
            foreach (Instr i in Segment(1, 1).Where(Ordinary))
            {
                List<Bar> year = Daily(i, Today.AddYears(-1), Today);
                double pe = 6 + 30 * Util.U(i.Code + "pe"), eps = i.Prev / pe, div = eps * (0.2 + 0.5 * Util.U(i.Code + "dp"));
                double nta = i.Prev * (0.3 + 1.5 * Util.U(i.Code + "nta"));
                double epsQ = eps / 4 * (0.8 + 0.4 * Util.U(i.Code + "q")), divQ = div / 4;
                rows.Add(new[] { i.Key, Util.Inv(i.Prev > 2 ? 1 : 0.5, 2), Util.Inv(eps, 4), Util.Inv(pe, 2), Util.Inv(div, 4),
                    Util.Inv(i.Prev * i.Shares / 1e6, 2), Util.Inv(nta, 3), Util.Inv(div / i.Prev * 100, 2),
                    i.F(year.Max(b => b.H)), i.F(year.Min(b => b.L)),
                    Util.Inv(epsQ, 4), Util.Inv(eps, 4), Util.Inv(divQ, 4), Util.Inv(div, 4), Util.Inv(i.Prev / epsQ / 4, 2), Util.Inv(pe, 2),
                    Util.Inv(divQ * 4 / i.Prev * 100, 2), Util.Inv(div / i.Prev * 100, 2), Util.Inv(nta * 0.98, 3), Util.Inv(nta, 3) });
            }
            return Csv(rows, FundamentalFids, ",", "\n");
        }

        /// <summary>The last seven daily bars before today: open, high, low, close and date of each day.</summary>
        public string SevenDays(int market, int segment)
        {
            List<int> fids = new List<int> { 0 };
            for (int n = 1; n <= 7; n++) fids.AddRange(new[] { 41 + 4 * n, 42 + 4 * n, 43 + 4 * n, 44 + 4 * n, 444 + 4 * n });
            List<string[]> rows = new List<string[]>();
            foreach (Instr i in Segment(market, segment))
            {
                List<Bar> bars = Daily(i, Today.AddDays(-20), Today.AddDays(-1));
                bars.Reverse();
                List<string> r = new List<string> { i.Key };
                for (int n = 0; n < 7; n++)
                {
                    Bar b = n < bars.Count ? bars[n] : null;
                    r.AddRange(b == null ? new[] { "", "", "", "", "" } : new[] { i.F(b.O), i.F(b.H), i.F(b.L), i.F(b.C), b.Day.ToString("yyyyMMdd") });
                }
                rows.Add(r.ToArray());
            }
            return Csv(rows, fids.ToArray(), ",", "\n");
        }

        public string Entitlements()
        {
            List<string[]> rows = new List<string[]>();
            foreach (string[] a in Archived.Where(r => r[0] == "1"))
            {
                Instr s = Find(1, 1, a[2]);
                if (s == null) continue;
                string desc = a[5];
                string type = desc.Contains("DIVIDEND") ? "DIV" : desc.Contains("BONUS") ? "BON" : desc.Contains("RIGHTS") ? "RIG" : desc.Contains("ICULS") ? "CON" : "OTH";
                string ind = desc.Contains("FINAL") ? "F" : desc.Contains("INTERIM") ? "I" : "-";
                rows.Add(new[] { s.Key, type, desc, ind, Ymd(a[7]), Ymd(a[6]), Ymd(a[8]) });
            }
            return Csv(rows, new[] { 0, 775, 776, 777, 576, 577, 578 }, "@#@", "\n");
        }

        static string Ymd(string ddMMyyyy)
        {
            DateTime d;
            return Util.TryDate(ddMMyyyy, out d) ? d.ToString("yyyyMMdd") : "";
        }

        public string RecentNews(int source, int category)
        {
            IEnumerable<News> recent = News.Where(n => n.Time >= Today.AddDays(-7) && (source == 0 || n.Source == source) && (category == 0 || n.Category == category));
            return Csv(recent.Select(n => new[] { n.Id, n.Code, n.Short, n.Time.ToString("yyyyMMddHHmmss"), n.Headline, n.Source.ToString(), n.Category.ToString() }),
                new[] { 0, 601, 602, 1005, 1006, 1007, 1009 }, "*#*", "$#@");
        }

        /// <summary>Holidays of one market (0 = all) and one year (0 = last, this and next year).</summary>
        public string Holidays(int market, int year)
        {
            List<string[]> rows = new List<string[]>();
            int[] years = year == 0 ? new[] { Today.Year - 1, Today.Year, Today.Year + 1 } : new[] { year };
            foreach (int y in years)
            {
                foreach (string[] h in holidayRows.Where(h => market == 0 || h[0] == market.ToString()))
                {
                    string day = y + h[1];
                    rows.Add(new[] { h[0] + "-" + day, h[0], day, h[2] });
                }
            }
            return Csv(rows, new[] { 0, 626, 1061, 1062 }, "#@#", "\n");
        }

        #endregion
    }
}
