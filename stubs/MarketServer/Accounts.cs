// Stand-in for the market data service: the accounts file, login checks and sessions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace MarketServer
{
    class Account
    {
        public string ClientId, User, PasswordMd5, Status;
        public DateTime? From, To;
        public int MaxConnections = 1;
        public int[] Features = new int[0];
    }

    class Session
    {
        public string Id;
        public Account Account;
        public int FeedConnections;
    }

    class Accounts
    {
        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        readonly Random random = new Random();

        /// <summary>One account a line: clientID|user|password MD5|feature IDs|status|from|to|max connections.</summary>
        public Accounts(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
                string[] f = line.Split('|').Select(s => s.Trim()).ToArray();
                Account a = new Account { ClientId = f[0], User = f[1], PasswordMd5 = f[2], Status = f.Length > 4 && f[4] != "" ? f[4] : "active" };
                if (f.Length > 3) a.Features = f[3].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                if (f.Length > 5 && f[5] != "") a.From = DateTime.ParseExact(f[5], "yyyyMMdd", CultureInfo.InvariantCulture);
                if (f.Length > 6 && f[6] != "") a.To = DateTime.ParseExact(f[6], "yyyyMMdd", CultureInfo.InvariantCulture);
                if (f.Length > 7 && f[7] != "") a.MaxConnections = int.Parse(f[7]);
                accounts.Add(a);
            }
        }

        public int Count { get { return accounts.Count; } }

        /// <summary>Checks a login and, when it passes, opens a session. Returns the status code
        /// (WELSAVO-001-00 success, -01 bad client ID/user/password, -02 subscription not started,
        /// -03 expired, -04 subscription disabled, -05 connection limit, -06 user disabled, -07 already logged in).</summary>
        public string Login(string clientId, string user, string passwordMd5, out Session session)
        {
            session = null;
            Account a = accounts.FirstOrDefault(x => string.Equals(x.ClientId, clientId, StringComparison.OrdinalIgnoreCase)
                && string.Equals(x.User, user, StringComparison.OrdinalIgnoreCase));
            if (a == null || !string.Equals(a.PasswordMd5, passwordMd5, StringComparison.OrdinalIgnoreCase)) return "WELSAVO-001-01";
            if (a.Status == "user-disabled") return "WELSAVO-001-06";
            if (a.Status == "subscription-disabled") return "WELSAVO-001-04";
            if (a.From.HasValue && DateTime.Today < a.From.Value) return "WELSAVO-001-02";
            if (a.To.HasValue && DateTime.Today > a.To.Value) return "WELSAVO-001-03";
            // A session counts as connected while its feed connection is open.
            if (sessions.Values.Any(s => s.Account == a && s.FeedConnections > 0)) return "WELSAVO-001-07";
            if (sessions.Values.Count(s => s.Account.ClientId == a.ClientId && s.FeedConnections > 0) >= a.MaxConnections) return "WELSAVO-001-05";
            foreach (Session old in sessions.Values.Where(s => s.Account == a).ToList())
            {
                sessions.Remove(old.Id);
            }
            byte[] id = new byte[16];
            random.NextBytes(id);
            session = new Session { Id = BitConverter.ToString(id).Replace("-", "").ToLowerInvariant(), Account = a };
            sessions[session.Id] = session;
            return "WELSAVO-001-00";
        }

        public Session Find(string id)
        {
            Session s;
            return id != null && sessions.TryGetValue(id, out s) ? s : null;
        }
    }
}
