namespace FenneDor.Data.User.Portfolio
{
    /// <summary>
    /// One trade of a holding. Lots are board lots: positive for a buy, negative for a sell.
    /// MarginPaidReceived is the cash paid for a buy (positive) or received for a sell (negative);
    /// CommissionAndFees is what the trade cost on top. RealizedProfitLoss is set by whoever
    /// records the trade (the transaction dialog, or the portfolio loader); it is 0 for buys.
    /// The values are floats because the transaction grid unboxes its cells as float.
    /// </summary>
    public class PortfolioInstrumentTransaction
    {
        private string dateTime = "";
        private float lotsBoughtSold = 0;
        private float tradePrice = 0;
        private float marginPaidReceived = 0;
        private float commissionAndFees = 0;
        private float realizedProfitLoss = 0;

        /// <summary>
        /// "dd-MM-yyyy HH:mm:ss", the format the transaction dialog writes and parses.
        /// </summary>
        public string DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        public float LotsBoughtSold
        {
            get { return lotsBoughtSold; }
            set { lotsBoughtSold = value; }
        }

        public float TradePrice
        {
            get { return tradePrice; }
            set { tradePrice = value; }
        }

        public float MarginPaidReceived
        {
            get { return marginPaidReceived; }
            set { marginPaidReceived = value; }
        }

        public float CommissionAndFees
        {
            get { return commissionAndFees; }
            set { commissionAndFees = value; }
        }

        public float RealizedProfitLoss
        {
            get { return realizedProfitLoss; }
            set { realizedProfitLoss = value; }
        }
    }
}
