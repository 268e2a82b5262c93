// Stand-in for the market data service: the streaming feed broadcaster. Records are
// STX + 22-byte header (body length big-endian at [4..5], [3] = 22, sequence at [7..10]) + body + ETX;
// the body is one or more groups: FS market GS group, then RS field US value for each field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MarketServer
{
    class Feed
    {
        class Conn
        {
            public Socket Socket;
            public Session Session;
            public uint Seq;
        }

        readonly MarketData data;
        readonly Accounts accounts;
        readonly List<Conn> conns = new List<Conn>();
        int ticks;

        static readonly HashSet<int> Dynamic = new HashSet<int>(new[] { 1, 2, 3, 4, 5, 6, 9, 10, 11, 12, 180, 181, 201, 202, 203, 204, 205, 222, 223, 401, 402, 613,
            171, 172, 173, 174, 374, 375, 376, 377 }.Concat(MarketData.Depth));

        public Feed(MarketData data, Accounts accounts)
        {
            this.data = data;
            this.accounts = accounts;
        }

        public void Start(int port, int tickMs)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Background(() =>
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    Background(() => Serve(s));
                }
            });
            Background(() =>
            {
                while (true)
                {
                    Thread.Sleep(1000);
                    Broadcast(Message(0, 100, new Dictionary<int, string> { { 1003, DateTime.Now.ToString("yyyyMMddHHmmss") } }));
                }
            });
            Background(() =>
            {
                while (true)
                {
                    Thread.Sleep(tickMs);
                    Broadcast(Tick().ToArray());
                }
            });
        }

        static void Background(ThreadStart f)
        {
            new Thread(f) { IsBackground = true }.Start();
        }

        #region Connections

        /// <summary>Reads "login &lt;sessionID&gt;", checks the session, sends the feed-only markets, then waits for "logout" or the close.</summary>
        void Serve(Socket socket)
        {
            Conn conn = null;
            try
            {
                socket.ReceiveTimeout = 30000;
                string text = "";
                byte[] buf = new byte[1024];
                while (!text.Contains("login ") || text.Length < text.IndexOf("login ") + 7)
                {
                    int n = socket.Receive(buf);
                    if (n <= 0) return;
                    text += Encoding.ASCII.GetString(buf, 0, n);
                }
                Thread.Sleep(50);
                if (socket.Available > 0)
                {
                    text += Encoding.ASCII.GetString(buf, 0, socket.Receive(buf));
                }
                string sid = text.Substring(text.IndexOf("login ") + 6).Split(new[] { ' ', '\r', '\n', '\0' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                List<byte[]> image;
                lock (data.Sync)
                {
                    Session session = accounts.Find(sid);
                    if (session == null)
                    {
                        Log.Info("feed: refused login " + sid);
                        return;
                    }
                    session.FeedConnections++;
                    conn = new Conn { Socket = socket, Session = session };
                    image = new[] { 2, 6, 7, 8 }.SelectMany(m => data.Segment(m, 1)).Select(i => Message(i, MarketData.OtherFids))
                        .Concat(new[] { 1, 2, 3, 4, 5 }.SelectMany(s => data.Segment(1, s)).Select(i => Score(i, MarketData.ScoreFids))).ToList();
                }
                Log.Info("feed: login " + sid);
                socket.ReceiveTimeout = 0;
                lock (conn)
                {
                    Send(conn, Message(0, 100, new Dictionary<int, string> { { 1003, DateTime.Now.ToString("yyyyMMddHHmmss") } }));
                    foreach (byte[] body in image) Send(conn, body);
                }
                lock (conns) conns.Add(conn);
                while (true)
                {
                    int n = socket.Receive(buf);
                    if (n <= 0) break;
                    if (Encoding.ASCII.GetString(buf, 0, n).Contains("logout"))
                    {
                        // The feed's logout ends the feed connection; the web session stays.
                        Log.Info("feed: logout " + conn.Session.Id);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Info("feed: " + ex.Message);
            }
            finally
            {
                if (conn != null)
                {
                    lock (conns) conns.Remove(conn);
                    lock (data.Sync) conn.Session.FeedConnections--;
                }
                try { socket.Close(); } catch { }
            }
        }

        static void Send(Conn c, byte[] body)
        {
            byte[] rec = new byte[body.Length + 24];
            c.Seq++;
            rec[0] = 0x02;
            rec[1] = 1;
            rec[2] = 1;
            rec[3] = 22;
            rec[4] = (byte)(body.Length >> 8);
            rec[5] = (byte)body.Length;
            rec[6] = (byte)'B';
            rec[7] = (byte)(c.Seq >> 24);
            rec[8] = (byte)(c.Seq >> 16);
            rec[9] = (byte)(c.Seq >> 8);
            rec[10] = (byte)c.Seq;
            Buffer.BlockCopy(body, 0, rec, 23, body.Length);
            rec[rec.Length - 1] = 0x03;
            c.Socket.Send(rec);
        }

        public void Broadcast(params byte[][] bodies)
        {
            List<Conn> list;
            lock (conns) list = conns.ToList();
            foreach (Conn c in list)
            {
                lock (c)
                {
                    try
                    {
                        foreach (byte[] b in bodies) Send(c, b);
                    }
                    catch (Exception)
                    {
                        c.Socket.Close();
                    }
                }
            }
        }

        #endregion

        #region Messages

        /// <summary>One group of fields: bytes are Latin-1, and the framing bytes never occur inside a value.</summary>
        public static byte[] Message(int market, int group, IEnumerable<KeyValuePair<int, string>> fields)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('\x1C').Append(market).Append('\x1D').Append(group);
            foreach (KeyValuePair<int, string> f in fields)
            {
                sb.Append('\x1E').Append(f.Key).Append('\x1F');
                foreach (char ch in f.Value ?? "")
                {
                    sb.Append(ch == 0x02 || ch == 0x03 || (ch >= 0x1C && ch <= 0x1F) ? ' ' : ch > 0xFF ? '?' : ch);
                }
            }
            if (sb.Length > 60000) throw new ArgumentException("feed record too long");
            return sb.ToString().Select(ch => (byte)ch).ToArray();
        }

        /// <summary>An instrument's fields (those with a value) as one group of its market and segment.</summary>
        public static byte[] Message(Instr i, IEnumerable<int> fids)
        {
            return Message(i.Market, i.Segment, fids.Select(f => new KeyValuePair<int, string>(f, i.Get(f))).Where(f => f.Value != ""));
        }

        /// <summary>
        /// The Score market's (101) record of a market 1 instrument: those of the fields that the Score
        /// market carries, under its Score key, the number in an index key ("MYX020000000" is 200) or a
        /// share's code ("MYN1015-----" is 1015).
        /// </summary>
        public static byte[] Score(Instr i, IEnumerable<int> fids)
        {
            return Message(101, i.Segment, fids.Where(MarketData.ScoreFids.Contains)
                .Select(f => new KeyValuePair<int, string>(f, f == 0 ? i.ScoreKey : i.Get(f))).Where(f => f.Value != ""));
        }

        /// <summary>The key and the fields that change with trading; a market 1 instrument of segments 1 to 5
        /// is followed by its Score record.</summary>
        public static byte[] Update(Instr i)
        {
            IEnumerable<int> fids = MarketData.Fids(i.Market, i.Segment).Where(f => f == 0 || Dynamic.Contains(f));
            byte[] own = Message(i, fids);
            return i.Market == 1 && i.Segment <= 5 ? own.Concat(Score(i, fids)).ToArray() : own;
        }

        /// <summary>One round of trading: a few shares, a future, another market, now and then a part segment and the indices.</summary>
        List<byte[]> Tick()
        {
            List<byte[]> bodies = new List<byte[]>();
            lock (data.Sync)
            {
                DateTime now = DateTime.Now;
                Random r = data.Rng;
                List<Instr> stocks = data.Segment(1, 1);
                Instr composite = data.Segment(1, 2).First();
                List<Instr> picks = new List<Instr>();
                for (int k = 0; k < 3; k++)
                {
                    picks.Add(r.Next(2) == 0 ? composite.Members[r.Next(composite.Members.Count)] : stocks[r.Next(stocks.Count)]);
                }
                List<Instr> elvenix = data.Segment(5, 1);
                picks.Add(elvenix[r.Next(elvenix.Count)]);
                List<Instr> others = new[] { 2, 6, 7, 8 }.SelectMany(m => data.Segment(m, 1)).ToList();
                picks.Add(others[r.Next(others.Count)]);
                if (ticks % 5 == 0)
                {
                    List<Instr> parts = new[] { 3, 4, 5, 6 }.SelectMany(s => data.Segment(1, s)).ToList();
                    picks.Add(parts[r.Next(parts.Count)]);
                }
                foreach (Instr i in picks)
                {
                    data.Step(i, now);
                    bodies.Add(Update(i));
                }
                if (ticks % 5 == 0)
                {
                    foreach (Instr x in data.Segment(1, 2))
                    {
                        x.UpdateIndex(now);
                        bodies.Add(Update(x));
                    }
                }
                ticks++;
            }
            return bodies;
        }

        #endregion
    }
}
