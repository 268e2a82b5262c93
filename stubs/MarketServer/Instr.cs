// Stand-in for the market data service: one instrument (stock, index, future, bond, rate) with
// its live state, today's trades and its daily history.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MarketServer
{
    class Bar
    {
        public DateTime Day;
        public double O, H, L, C;
        public long V;
    }

    class Instr
    {
        public int Market, Segment;
        public string Key, Code, Short, Long;
        public double Tick = 0.01, Sigma = 0.02, Prev, Shares, BaseVol;
        public int Dec = 2, Lot = 1;
        public bool Bands, IsIndex;
        public readonly Dictionary<int, string> Static = new Dictionary<int, string>();
        public readonly List<Instr> Members = new List<Instr>();

        public double Open, High, Low, Last, Bid, Ask, Value;
        public long BidQty, AskQty, Vol, LastQty;
        public int TradeNo;
        public string Time = "", Status = "A";
        public readonly List<Dictionary<int, string>> Trades = new List<Dictionary<int, string>>();

        // Daily bars before today, newest first; BackDay/BackClose carry the backward walk on.
        public readonly List<Bar> History = new List<Bar>();
        public DateTime BackDay;
        public double BackClose;

        public bool Traded { get { return TradeNo > 0; } }

        /// <summary>Its key in the Score market (101), under which the feed sends its Score record.</summary>
        public string ScoreKey { get { return Segment == 2 ? int.Parse(Key.Substring(3, 4)).ToString() : Code; } }

        /// <summary>Price step: market 1 instruments move by the exchange's price bands.</summary>
        public double TickAt(double p)
        {
            if (!Bands) return Tick;
            return p < 1 ? 0.005 : p < 10 ? 0.01 : p < 100 ? 0.02 : 0.1;
        }

        public double Round(double p)
        {
            double t = TickAt(p);
            return Math.Max(t, Math.Round(Math.Round(p / t) * t, Dec));
        }

        public string F(double v)
        {
            return v.ToString("F" + Dec, CultureInfo.InvariantCulture);
        }

        static string F2(double v)
        {
            return v.ToString("F2", CultureInfo.InvariantCulture);
        }

        public static int[] TrackingFids(int market, int segment)
        {
            if (market == 1 && segment == 1) return new[] { 205, 401, 1, 9, 201, 202, 2, 3, 203, 222, 223, 204 };
            if (market == 1 && segment == 2) return new[] { 205, 401, 1, 9, 5, 6, 204 };
            if (market == 1 && segment == 6) return new[] { 205, 401, 1, 201, 5, 6, 631, 204 };
            if (market == 1) return new[] { 205, 401, 1, 9, 201, 202, 2, 3, 203, 204 };
            if (market == 5) return new[] { 205, 401, 1, 201, 202, 2, 3, 203, 204 };
            return new[] { 205, 401, 1, 9, 201, 204 };
        }

        /// <summary>The value of a field as the service sends it ("" when it has none).</summary>
        public string Get(int fid)
        {
            switch (fid)
            {
                case 0: return Key;
                case 601: return Code;
                case 602: return Short;
                case 603: return Long;
                case 1: return Traded ? F(Last) : "";
                case 2: return Bid > 0 ? F(Bid) : "";
                case 3: return Ask > 0 ? F(Ask) : "";
                case 4: return Traded ? F(Open) : "";
                case 5: return Traded ? F(High) : "";
                case 6: return Traded ? F(Low) : "";
                case 7: case 8: case 18: return F(Prev);
                case 9: return Traded ? F(Last - Prev) : "";
                case 10: return Traded ? F2(Value) : "";
                case 11: return Vol > 0 ? F(Value / Vol) : "";
                case 12: return Traded ? F(High - Low) : "";
                case 180: return Traded ? F2((Last - Prev) / Prev * 100) : "";
                case 181: return Traded && Low > 0 ? F2((High - Low) / Low * 100) : "";
                case 201: return Traded && !IsIndex ? LastQty.ToString() : "";
                case 202: return BidQty > 0 ? BidQty.ToString() : "";
                case 203: return AskQty > 0 ? AskQty.ToString() : "";
                case 204: return Traded ? Vol.ToString() : "";
                case 205: return Traded ? TradeNo.ToString() : "";
                case 222: return Traded ? "0" : "";
                case 223: return Traded ? Vol.ToString() : "";
                case 401: return Time;
                case 402: return Time.Length == 14 ? Time.Substring(8) : "";
                case 613: return Status;
            }
            if (fid >= 25 && fid <= 32 && Bid > 0)
            {
                // Queue depth levels 2 to 5 lie one price step apart from the best bid and ask.
                int level = (fid - 25) / 2 + 1;
                double p = fid % 2 == 1 ? Bid - level * TickAt(Bid) : Ask + level * TickAt(Ask);
                return p > 0 ? F(p) : "";
            }
            if (fid >= 225 && fid <= 232 && Bid > 0)
            {
                return ((Util.Hash(Key + TradeNo + "/" + fid) % 300 + 1) * Lot).ToString();
            }
            string s;
            return Static.TryGetValue(fid, out s) ? s : "";
        }

        /// <summary>Applies one trade (or, for rates and indices, one new value) and records it.</summary>
        public void Trade(double price, long qty, DateTime time, uint noise)
        {
            price = Round(price);
            if (!Traded)
            {
                Open = High = Low = price;
            }
            High = Math.Max(High, price);
            Low = Math.Min(Low, price);
            Last = price;
            LastQty = qty;
            Vol += qty;
            Value += price * qty;
            TradeNo++;
            Time = time.ToString("yyyyMMddHHmmss");
            if (!IsIndex)
            {
                Bid = noise % 2 == 0 ? Round(price - TickAt(price)) : price;
                Ask = Round(Bid + TickAt(Bid));
                BidQty = (noise / 2 % 60 + 1) * Math.Max(Lot, 1) * (Lot == 1 ? 1 : 10);
                AskQty = (noise / 128 % 60 + 1) * Math.Max(Lot, 1) * (Lot == 1 ? 1 : 10);
            }
            Dictionary<int, string> rec = new Dictionary<int, string>();
            foreach (int fid in TrackingFids(Market, Segment))
            {
                rec[fid] = Get(fid);
            }
            Trades.Add(rec);
        }

        /// <summary>An index value from its constituents, weighted by market value at the previous close.</summary>
        public double IndexValue()
        {
            double w = 0, sum = 0;
            foreach (Instr m in Members)
            {
                double weight = m.Prev * m.Shares;
                w += weight;
                sum += weight * (m.Traded ? m.Last : m.Prev) / m.Prev;
            }
            return w > 0 ? Prev * sum / w : Prev;
        }

        public void UpdateIndex(DateTime time)
        {
            double v = IndexValue();
            if (!Traded)
            {
                Open = High = Low = Prev;
            }
            long vol = Members.Sum(m => m.Vol);
            double value = Members.Sum(m => m.Value);
            Value = 0;
            Vol = 0;
            Trade(v, vol, time, 0);
            Value = value;
            LastQty = 0;
        }

        /// <summary>A working copy with the same pricing rules, used to replay a past day.</summary>
        public Instr Blank(double prev)
        {
            Instr c = new Instr { Market = Market, Segment = Segment, Key = Key, Code = Code, Short = Short, Long = Long };
            c.Tick = Tick; c.Dec = Dec; c.Lot = Lot; c.Bands = Bands; c.Prev = prev; c.IsIndex = IsIndex;
            return c;
        }
    }

    static class Util
    {
        public static uint Hash(string s)
        {
            uint h = 2166136261;
            foreach (char c in s)
            {
                h = (h ^ c) * 16777619;
            }
            h ^= h >> 15;
            h *= 2246822519;
            h ^= h >> 13;
            return h;
        }

        /// <summary>A number in [0, 1) fixed by the text.</summary>
        public static double U(string s)
        {
            return Hash(s) / 4294967296.0;
        }

        /// <summary>A standard normal number fixed by the text.</summary>
        public static double Normal(string s)
        {
            double u1 = Math.Max(U(s + "#1"), 1e-9), u2 = U(s + "#2");
            return Math.Sqrt(-2 * Math.Log(u1)) * Math.Cos(2 * Math.PI * u2);
        }

        public static string Inv(double v, int dec)
        {
            return v.ToString("F" + dec, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads the given dates: dd-MM-yyyy (the views), yyyyMMdd and a few others.</summary>
        public static bool TryDate(string s, out DateTime d)
        {
            return DateTime.TryParseExact((s ?? "").Trim(), new[] { "dd-MM-yyyy", "yyyyMMdd", "yyyy-MM-dd", "dd/MM/yyyy", "yyyyMMddHHmmss" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }
    }
}
