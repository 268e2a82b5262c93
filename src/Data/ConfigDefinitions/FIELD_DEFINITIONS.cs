using FenneDor.Globals;

namespace FenneDor.Data.ConfigDefinitions
{
    /// <summary>
    /// Field and filter IDs the scoreboard and tracking views read through WELSAVODefinitions.
    /// The numbers are those of WELSAVOConstants (FIDs.Generic and Filters.Generic).
    /// </summary>
    public static class FIELD_DEFINITIONS
    {
        public const int LAST_PRICE = WELSAVOConstants.FIDs.Generic.TRADE_PRICE;
        public const int PREVIOUS_CLOSE = WELSAVOConstants.FIDs.Generic.PREV_CLOSE_PRICE;
        public const int LAST_CHANGE = WELSAVOConstants.FIDs.Generic.PRICE_CHANGE;
        public const int TURNOVER = WELSAVOConstants.FIDs.Generic.DAY_VAL;
        public const int DAY_VOLUME = WELSAVOConstants.FIDs.Generic.DAY_VOL;
        public const int BASE_UNITS_PER_BOARD_LOT = WELSAVOConstants.FIDs.Generic.LOT_SIZE;
        public const int INSTRUMENT_DESC = WELSAVOConstants.FIDs.Generic.INSTR_SHORT_NAME;
        public const int BUSINESS_DONE_BROKER_SEAT = WELSAVOConstants.FIDs.Generic.BUYING_MEM_ID;
        public const int MARKET_STATUS_FILTER_SUSPENDED = WELSAVOConstants.Filters.Generic.ALL_SUSPENDED;
        // The only other market-status filter; the scoreboard leaves counters it passes out of
        // the not-traded count.
        public const int MARKET_STATUS_FILTER_DELISTED = WELSAVOConstants.Filters.Generic.DELISTED;
    }
}
