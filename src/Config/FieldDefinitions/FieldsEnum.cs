using FenneDor.Globals;

namespace FenneDor.Config.FieldDefinitions
{
    /// <summary>
    /// Feed field names the filter conditions read, mapped to the FIDs that carry them
    /// (WELSAVOConstants.FIDs). DAYS_BEFORE_TRADE and NO_OF_ODDLOT_TRADES have no constant there
    /// and take free numbers of the int range (201-400).
    /// </summary>
    public enum FieldsEnum
    {
        SEGMENT_CN000 = WELSAVOConstants.FIDs.Generic.KEY,
        LAST = WELSAVOConstants.FIDs.Generic.TRADE_PRICE,
        YESTERDAYS_CLOSE = WELSAVOConstants.FIDs.Generic.PREV_CLOSE_PRICE,
        BUYING_IN = WELSAVOConstants.FIDs.KLSE.BUYING_IN_PRICE,
        VOLUME = WELSAVOConstants.FIDs.Generic.DAY_VOL,
        DAYS_BEFORE_TRADE = 290,
        ODDLOT_VOLUME = WELSAVOConstants.FIDs.KLSE.ODD_LOT_TOTAL_VOLUME,
        NO_OF_ODDLOT_TRADES = 380,
        TRADING_PHASE = WELSAVOConstants.FIDs.KLSE.SUSPENSION_DATE,
        NAME3 = WELSAVOConstants.FIDs.Generic.INSTR_CODE,
        RIC = WELSAVOConstants.FIDs.Generic.ISIN,
        SCORE_STATC = WELSAVOConstants.FIDs.Generic.INSTR_STATUS,
        STATC = WELSAVOConstants.FIDs.Generic.INSTR_STATUS,
        TRDSP = WELSAVOConstants.FIDs.Generic.INSTR_NSC_STATUS,
        BOARD = WELSAVOConstants.FIDs.Generic.BOARD_CODE,
        BTS_BOARD = WELSAVOConstants.FIDs.Generic.BOARD_CODE,
        // The three-character code whose first digit names the board (read as "boardCode").
        BOARD_CODE = WELSAVOConstants.FIDs.Generic.SECTOR_CODE,
        PRODUCT_CODE = WELSAVOConstants.FIDs.Generic.INSTR_GROUP_ID,
        TRADING_CEASE = WELSAVOConstants.FIDs.KLSE.SUSPENSION_REASON,
        ENTITLEMENT_FLAG = WELSAVOConstants.FIDs.KLSE.ENTITLEMENT_IND,
        SYARIAH = WELSAVOConstants.FIDs.KLSE.SYARIAH_SC_IND
    }
}
