// Stand-in for the market data service: starts the web service and the feed broadcaster on
// 127.0.0.1 and reads injection commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace MarketServer
{
    static class Log
    {
        public static bool Verbose;

        public static void Info(string s)
        {
            if (Verbose) Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + s);
        }
    }

    static class Program
    {
        const string Usage = @"MarketServer - stand-in for the market data service (SOAP web service + streaming feed), on 127.0.0.1.

Options:
  --soap-port N     web service port (default 8080; path /welsavo14/services/WELSAVOWebService)
  --feed-port N     feed broadcaster port (default 2015; Login hands it out with 127.0.0.1)
  --accounts FILE   accounts file (default Data/accounts.txt beside the program); one account a line:
                    clientID|user|password MD5 hex|feature IDs, comma-separated|status|from|to|max connections
                    (status active, subscription-disabled or user-disabled; from/to yyyyMMdd, may be empty)
  --data DIR        data folder (default Data beside the program)
  --tick MS         interval of the feed's trading rounds in milliseconds (default 1000)
  --no-stdin        do not read commands from standard input
  --verbose         log each call and feed connection
  --help            this text

Commands on standard input (one a line; end of input is harmless, the server keeps running):
  price [M/S] ID PRICE [QTY]          a trade (or new value) of an instrument; M/S defaults to 1/1;
                                      ID is the key, code (601) or short name
  status ID CODE                      suspension status (field 613) of a market 1 share: A, I, IS, AS, IG, AG
  news SOURCE CATEGORY CODE|- HEADLINE [| STORY]
                                      a news headline (market 0 group 10), kept for search and detail
  announce TITLE | TEXT [| SENDER]    a general announcement (market 0 group 101)
  breaker ISIN [VALUE THRESHOLD PREVCLOSE]
                                      an index circuit breaker (market 1 group 105); values default to the index's
  send M G FID=VALUE[|FID=VALUE...]   any record, sent as given
  quit                                stop the server";

        static readonly ManualResetEvent quit = new ManualResetEvent(false);
        static MarketData data;
        static Feed feed;

        static int Main(string[] args)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string dataDir = Path.Combine(baseDir, "Data"), accountsFile = null;
            int soapPort = 8080, feedPort = 2015, tick = 1000;
            bool readStdin = true;
            try
            {
                for (int a = 0; a < args.Length; a++)
                {
                    switch (args[a])
                    {
                        case "--soap-port": soapPort = int.Parse(args[++a]); break;
                        case "--feed-port": feedPort = int.Parse(args[++a]); break;
                        case "--accounts": accountsFile = args[++a]; break;
                        case "--data": dataDir = args[++a]; break;
                        case "--tick": tick = int.Parse(args[++a]); break;
                        case "--no-stdin": readStdin = false; break;
                        case "--verbose": Log.Verbose = true; break;
                        case "--help": case "-h": Console.WriteLine(Usage); return 0;
                        default: throw new ArgumentException("unknown option " + args[a]);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message + "\n\n" + Usage);
                return 2;
            }

            Accounts accounts;
            try
            {
                data = new MarketData(dataDir);
                accounts = new Accounts(accountsFile ?? Path.Combine(dataDir, "accounts.txt"));
                feed = new Feed(data, accounts);
                feed.Start(feedPort, tick);
                new WebService(data, accounts, feedPort).Start(soapPort);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("MarketServer cannot start: " + ex.Message);
                return 1;
            }
            Console.WriteLine("MarketServer: web service http://127.0.0.1:{0}/welsavo14/services/WELSAVOWebService, feed 127.0.0.1:{1}, {2} instruments, {3} accounts",
                soapPort, feedPort, data.All.Count(), accounts.Count);

            if (readStdin)
            {
                new Thread(ReadCommands) { IsBackground = true }.Start();
            }
            quit.WaitOne();
            return 0;
        }

        static void ReadCommands()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                try
                {
                    if (line.Trim() != "") Command(line.Trim());
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("command failed: " + ex.Message);
                }
            }
        }

        static double Num(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        static void Command(string line)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(w[0].Length).Trim();
            DateTime now = DateTime.Now;
            byte[] body;
            lock (data.Sync)
            {
                switch (w[0])
                {
                    case "price":
                    {
                        int market = 1, segment = 1, a = 1;
                        if (w[1].Contains("/"))
                        {
                            market = int.Parse(w[1].Split('/')[0]);
                            segment = int.Parse(w[1].Split('/')[1]);
                            a = 2;
                        }
                        Instr i = Need(data.Find(market, segment, w[a]), w[a]);
                        long qty = w.Length > a + 2 ? long.Parse(w[a + 2]) : i.IsIndex ? 0 : i.Lot * 10L;
                        data.Trade(i, Num(w[a + 1]), qty, now);
                        body = Feed.Update(i);
                        break;
                    }
                    case "status":
                    {
                        Instr i = Need(data.Find(1, 1, w[1]), w[1]);
                        i.Status = w[2].ToUpperInvariant();
                        body = Feed.Message(i, new[] { 0, 613 });
                        break;
                    }
                    case "news":
                    {
                        string[] parts = string.Join(" ", w.Skip(4)).Split(new[] { '|' }, 2);
                        string headline = parts[0].Trim();
                        News n = data.AddNews(now, int.Parse(w[1]), int.Parse(w[2]), w[3] == "-" ? "" : w[3], headline, parts.Length > 1 ? parts[1].Trim() : headline);
                        body = Feed.Message(0, 10, new Dictionary<int, string> { { 0, n.Id }, { 601, n.Code }, { 602, n.Short },
                            { 1005, n.Time.ToString("yyyyMMddHHmmss") }, { 1006, n.Headline }, { 1007, n.Source.ToString() }, { 1009, n.Category.ToString() } });
                        break;
                    }
                    case "announce":
                    {
                        string[] parts = rest.Split('|').Select(p => p.Trim()).ToArray();
                        Dictionary<int, string> f = new Dictionary<int, string> { { 1000, parts[0] } };
                        if (parts.Length > 1) f[1001] = parts[1].Replace("\\n", "\n");
                        if (parts.Length > 2) f[1002] = parts[2];
                        data.Announcements.Add(new[] { parts[0], parts.Length > 1 ? f[1001] : "", parts.Length > 2 ? parts[2] : "", now.ToString("dd/MM/yyyy HH:mm:ss") });
                        body = Feed.Message(0, 101, f);
                        break;
                    }
                    case "breaker":
                    {
                        Instr x = Need(data.Find(1, 2, w[1]), w[1]);
                        body = Feed.Message(1, 105, new Dictionary<int, string> { { 1040, x.Key },
                            { 1041, w.Length > 2 ? w[2] : x.Get(1) == "" ? x.F(x.Prev) : x.Get(1) },
                            { 1042, w.Length > 3 ? w[3] : x.F(x.Prev * 0.9) },
                            { 1043, w.Length > 4 ? w[4] : x.F(x.Prev) } });
                        break;
                    }
                    case "send":
                    {
                        body = Feed.Message(int.Parse(w[1]), int.Parse(w[2]), string.Join(" ", w.Skip(3)).Split('|')
                            .Select(p => p.Split(new[] { '=' }, 2)).Select(p => new KeyValuePair<int, string>(int.Parse(p[0].Trim()), p.Length > 1 ? p[1] : "")));
                        break;
                    }
                    case "quit":
                        quit.Set();
                        return;
                    default:
                        throw new ArgumentException("unknown command " + w[0] + " (see --help)");
                }
            }
            feed.Broadcast(body);
            Console.WriteLine("sent " + w[0]);
        }

        static Instr Need(Instr i, string id)
        {
            if (i == null) throw new ArgumentException("no instrument " + id);
            return i;
        }
    }
}
