using System;
using System.Collections.Generic;
using FenneDor.Commons.Events;
using FenneDor.Data.Market;
using FenneDor.Globals;

namespace FenneDor.Data.User.Portfolio
{
    /// <summary>
    /// One holding of a portfolio page: an instrument and its trades. Every figure is worked out
    /// from the trades and the instrument's live last price when it is read, so the grids show
    /// the current state whenever they repaint.
    ///
    /// Units: Lots, Bought and Sold are board lots; prices are per share; amounts (cost, value,
    /// margins, commissions, P/L) are money, with lots × board lot × price. The board lot is
    /// 100, as on BURSA: the lot the transaction dialog fills in margins and realized P/L with.
    /// Sell-side figures (Sold, NetSell, MarginSell, CommissionSell) are shown as positive amounts.
    ///
    /// Average cost is the running lot-weighted average of the buys, which sells do not move;
    /// the realized P/L of each sell is worked out on the same basis, so the realized P/L and the
    /// unrealized P/L of the lots held (AmountChange) share one cost basis.
    /// </summary>
    public class PortfolioInstrument
    {
        private const int DefaultLotSize = 100;

        private Instrument instrument = null;
        private bool isEmpty = true;
        private List<PortfolioInstrumentTransaction> instrumentTransactionList = new List<PortfolioInstrumentTransaction>();

        private EventHandler valueChangeHandlers;

        #region Trade totals

        private struct Totals
        {
            public int LotSize;
            public double Lots;
            public double AveragePrice;
            public double BoughtLots;
            public double SoldLots;
            public double BuyValue;
            public double SellValue;
            public double CommissionBuy;
            public double CommissionSell;
            public double MarginBuy;
            public double MarginSell;
            public double RealizedProfitLoss;

            public double SharesHeld { get { return Lots * LotSize; } }
            public double GrossCost { get { return BuyValue - SellValue + CommissionBuy + CommissionSell; } }
            public double TotalMargin { get { return MarginBuy - MarginSell; } }
            public double Loan { get { return BuyValue - SellValue - TotalMargin; } }
        }

        /// <summary>
        /// One pass over the trades, in list order.
        /// </summary>
        private Totals Sum()
        {
            Totals s = new Totals();
            s.LotSize = LotSize;

            foreach (PortfolioInstrumentTransaction t in instrumentTransactionList)
            {
                if (t.LotsBoughtSold <= 0)
                {
                    // a sell (or an empty row), as the realized P/L calculations take it
                    s.SoldLots -= t.LotsBoughtSold;
                    s.SellValue -= (double)t.LotsBoughtSold * t.TradePrice * s.LotSize;
                    s.MarginSell -= t.MarginPaidReceived;
                    s.CommissionSell += t.CommissionAndFees;
                }
                else
                {
                    if (s.Lots + t.LotsBoughtSold != 0)
                        s.AveragePrice = (s.AveragePrice * s.Lots + (double)t.TradePrice * t.LotsBoughtSold) / (s.Lots + t.LotsBoughtSold);
                    s.BoughtLots += t.LotsBoughtSold;
                    s.BuyValue += (double)t.LotsBoughtSold * t.TradePrice * s.LotSize;
                    s.MarginBuy += t.MarginPaidReceived;
                    s.CommissionBuy += t.CommissionAndFees;
                }
                s.Lots += t.LotsBoughtSold;
                s.RealizedProfitLoss += t.RealizedProfitLoss;
            }
            return s;
        }

        #endregion

        public Instrument Instrument
        {
            get { return instrument; }
            set
            {
                // The price hook follows the instrument, so a holding whose instrument is swapped
                // (for instance by the instrument converter) keeps refreshing.
                if (instrument != null && valueChangeHandlers != null)
                    instrument.ValueChange -= new EventHandler(instrument_ValueChange);
                instrument = value;
                if (instrument != null && valueChangeHandlers != null)
                    instrument.ValueChange += new EventHandler(instrument_ValueChange);
            }
        }

        /// <summary>
        /// True for a holding not yet filled in by the transaction dialog.
        /// </summary>
        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; }
        }

        public List<PortfolioInstrumentTransaction> InstrumentTransactionList
        {
            get { return instrumentTransactionList; }
        }

        /// <summary>
        /// Raised, possibly on a feed thread, when the instrument's last price changes. The
        /// instrument is watched only while something listens here.
        /// </summary>
        internal event EventHandler ValueChange
        {
            add
            {
                if (valueChangeHandlers == null && instrument != null)
                    instrument.ValueChange += new EventHandler(instrument_ValueChange);
                valueChangeHandlers += value;
            }
            remove
            {
                valueChangeHandlers -= value;
                if (valueChangeHandlers == null && instrument != null)
                    instrument.ValueChange -= new EventHandler(instrument_ValueChange);
            }
        }

        private void instrument_ValueChange(object sender, EventArgs e)
        {
            BlinkCellEventArgs bce = e as BlinkCellEventArgs;
            if (bce != null && bce.FID != WELSAVOConstants.FIDs.Generic.TRADE_PRICE)
                return;

            EventHandler handler = valueChangeHandlers;
            if (handler != null)
                handler(this, e);
        }

        private object GetField(int fid)
        {
            object val = null;
            if (instrument != null)
                instrument.Fields.TryGetValue(fid, out val);
            return val;
        }

        private int LotSize
        {
            get { return DefaultLotSize; }
        }

        public string Symbol
        {
            get { return instrument == null ? "" : instrument.ToString(); }
        }

        public string Code
        {
            get
            {
                object val = GetField(WELSAVOConstants.FIDs.Generic.INSTR_CODE);
                return val == null ? "" : val.ToString().Trim();
            }
        }

        /// <summary>
        /// The live last done price; 0 while the instrument has none.
        /// </summary>
        public double Last
        {
            get
            {
                object val = GetField(WELSAVOConstants.FIDs.Generic.TRADE_PRICE);
                if (val is float)
                    return (float)val;
                if (val is double)
                    return (double)val;
                return 0;
            }
        }

        /// <summary>
        /// Net lots held: bought less sold.
        /// </summary>
        public double Lots
        {
            get { return Sum().Lots; }
        }

        /// <summary>
        /// Average cost per share of the lots held.
        /// </summary>
        public double AveragePrice
        {
            get { return Sum().AveragePrice; }
        }

        public double AverageChange
        {
            get { return Last - Sum().AveragePrice; }
        }

        public double AveragePercentChange
        {
            get
            {
                double avg = Sum().AveragePrice;
                return avg == 0 ? 0 : (Last - avg) / avg * 100;
            }
        }

        /// <summary>
        /// What the lots held cost, at the average cost.
        /// </summary>
        public double NetCost
        {
            get
            {
                Totals s = Sum();
                return s.SharesHeld * s.AveragePrice;
            }
        }

        public double CurrentValue
        {
            get { return Sum().SharesHeld * Last; }
        }

        /// <summary>
        /// Unrealized profit or loss of the lots held.
        /// </summary>
        public double AmountChange
        {
            get
            {
                Totals s = Sum();
                return s.SharesHeld * (Last - s.AveragePrice);
            }
        }

        /// <summary>
        /// Last price less the break-even price of the lots held, that is the cash the trades
        /// cost net of their proceeds (GrossCost) per share held; 0 when nothing is held.
        /// </summary>
        public double CLevel
        {
            get
            {
                Totals s = Sum();
                return s.SharesHeld == 0 ? 0 : Last - s.GrossCost / s.SharesHeld;
            }
        }

        public double RealizedProfitLoss
        {
            get { return Sum().RealizedProfitLoss; }
        }

        public double Bought
        {
            get { return Sum().BoughtLots; }
        }

        public double Sold
        {
            get { return Sum().SoldLots; }
        }

        public double AverageBuy
        {
            get
            {
                Totals s = Sum();
                return s.BoughtLots == 0 ? 0 : s.BuyValue / (s.BoughtLots * s.LotSize);
            }
        }

        public double AverageSell
        {
            get
            {
                Totals s = Sum();
                return s.SoldLots == 0 ? 0 : s.SellValue / (s.SoldLots * s.LotSize);
            }
        }

        /// <summary>
        /// Trade value of the buys, before commissions.
        /// </summary>
        public double NetBuy
        {
            get { return Sum().BuyValue; }
        }

        public double CommissionBuy
        {
            get { return Sum().CommissionBuy; }
        }

        /// <summary>
        /// Trade value of the sells, before commissions.
        /// </summary>
        public double NetSell
        {
            get { return Sum().SellValue; }
        }

        public double CommissionSell
        {
            get { return Sum().CommissionSell; }
        }

        /// <summary>
        /// What the trades cost altogether: buys less sells, plus all commissions.
        /// </summary>
        public double GrossCost
        {
            get { return Sum().GrossCost; }
        }

        /// <summary>
        /// Profit or loss over the whole life of the holding, after commissions, if the lots held
        /// were sold at the last price.
        /// </summary>
        public double NetProfit
        {
            get
            {
                Totals s = Sum();
                return s.SharesHeld * Last - s.GrossCost;
            }
        }

        /// <summary>
        /// Margin paid on the buys.
        /// </summary>
        public double MarginBuy
        {
            get { return Sum().MarginBuy; }
        }

        /// <summary>
        /// Margin received on the sells.
        /// </summary>
        public double MarginSell
        {
            get { return Sum().MarginSell; }
        }

        /// <summary>
        /// Margin paid less margin received: the cash put into the holding.
        /// </summary>
        public double TotalMargin
        {
            get { return Sum().TotalMargin; }
        }

        /// <summary>
        /// Cash put in per share held.
        /// </summary>
        public double AverageMargin
        {
            get
            {
                Totals s = Sum();
                return s.SharesHeld == 0 ? 0 : s.TotalMargin / s.SharesHeld;
            }
        }

        /// <summary>
        /// What each share held is worth to the holder now: the last price less the part of the
        /// trade value the margins did not pay for (Loan), per share.
        /// </summary>
        public double NowMargin
        {
            get
            {
                Totals s = Sum();
                return s.SharesHeld == 0 ? 0 : (s.SharesHeld * Last - s.Loan) / s.SharesHeld;
            }
        }

        public double MarginPercentChange
        {
            get
            {
                Totals s = Sum();
                if (s.SharesHeld == 0 || s.TotalMargin == 0)
                    return 0;
                double avg = s.TotalMargin / s.SharesHeld;
                double now = (s.SharesHeld * Last - s.Loan) / s.SharesHeld;
                return (now - avg) / Math.Abs(avg) * 100;
            }
        }

        /// <summary>
        /// Trade value bought less sold that the margins did not pay for; 0 when the full value
        /// was paid, as the transaction dialog fills in by default.
        /// </summary>
        internal double Loan
        {
            get { return Sum().Loan; }
        }
    }
}
