using System;
using System.Collections.Generic;

namespace FenneDor.Data.User.Portfolio
{
    /// <summary>
    /// A portfolio page: its initial cash and its holdings, with the page totals worked out from
    /// the holdings when read. InstrumentValueChange is raised, possibly on a feed thread, when
    /// the last price of a held instrument moves; PortfolioInstrumentListChange when holdings are
    /// added or deleted.
    /// </summary>
    public class PortfolioPageSummary
    {
        private string name = "";
        private float initialCash = 0;
        private List<PortfolioInstrument> portfolioInstrumentList = new List<PortfolioInstrument>();

        public event EventHandler PortfolioInstrumentListChange;
        public event EventHandler InstrumentValueChange;

        public PortfolioPageSummary()
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public float InitialCash
        {
            get { return initialCash; }
            set { initialCash = value; }
        }

        public List<PortfolioInstrument> PortfolioInstrumentList
        {
            get { return portfolioInstrumentList; }
        }

        public void AddNewPortfolioInstrument(PortfolioInstrument pi)
        {
            portfolioInstrumentList.Add(pi);
            pi.ValueChange += new EventHandler(portfolioInstrument_ValueChange);
            PortfolioInstrumentListChanged();
        }

        public void DeletePortfolioInstrument(int index)
        {
            if (index < 0 || index >= portfolioInstrumentList.Count)
                return;

            portfolioInstrumentList[index].ValueChange -= new EventHandler(portfolioInstrument_ValueChange);
            portfolioInstrumentList.RemoveAt(index);
            PortfolioInstrumentListChanged();
        }

        private void portfolioInstrument_ValueChange(object sender, EventArgs e)
        {
            InstrumentValueChanged();
        }

        public void InstrumentValueChanged()
        {
            EventHandler handler = InstrumentValueChange;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void PortfolioInstrumentListChanged()
        {
            EventHandler handler = PortfolioInstrumentListChange;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Number of holdings on the page.
        /// </summary>
        public int NumberOfLines
        {
            get { return portfolioInstrumentList.Count; }
        }

        /// <summary>
        /// Initial cash less the margins paid, plus the margins received, less all commissions.
        /// </summary>
        public double Cash
        {
            get
            {
                double cash = initialCash;
                foreach (PortfolioInstrument pi in portfolioInstrumentList)
                    cash -= pi.TotalMargin + pi.CommissionBuy + pi.CommissionSell;
                return cash;
            }
        }

        public double RealizedProfitLoss
        {
            get
            {
                double sum = 0;
                foreach (PortfolioInstrument pi in portfolioInstrumentList)
                    sum += pi.RealizedProfitLoss;
                return sum;
            }
        }

        /// <summary>
        /// Market value of the lots held, at the last prices.
        /// </summary>
        public double Value
        {
            get
            {
                double sum = 0;
                foreach (PortfolioInstrument pi in portfolioInstrumentList)
                    sum += pi.CurrentValue;
                return sum;
            }
        }

        /// <summary>
        /// Cash plus the holdings' value, less what of the holdings was bought on loan.
        /// </summary>
        public double Total
        {
            get
            {
                double total = Cash;
                foreach (PortfolioInstrument pi in portfolioInstrumentList)
                    total += pi.CurrentValue - pi.Loan;
                return total;
            }
        }

        /// <summary>
        /// What the lots held cost, at their average costs.
        /// </summary>
        public double NetCost
        {
            get
            {
                double sum = 0;
                foreach (PortfolioInstrument pi in portfolioInstrumentList)
                    sum += pi.NetCost;
                return sum;
            }
        }

        /// <summary>
        /// Unrealized profit or loss: Value less NetCost.
        /// </summary>
        public double Change
        {
            get
            {
                double sum = 0;
                foreach (PortfolioInstrument pi in portfolioInstrumentList)
                    sum += pi.AmountChange;
                return sum;
            }
        }

        /// <summary>
        /// Change as a percentage of NetCost.
        /// </summary>
        public double PercentChange
        {
            get
            {
                double netCost = NetCost;
                return netCost == 0 ? 0 : Change / netCost * 100;
            }
        }
    }
}
