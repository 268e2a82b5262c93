/*
 * Gives eight feed fields second names as int constants, so formula code can refer to a field by
 * the name here; each resolves at compile time to the same number as its WELSAVOConstants entry.
 */
using FenneDor.Globals;

namespace FenneDor.Config.FieldDefinitions
{
    /// <summary>
    /// FIDs under the names the formulae use; the numbers are those of
    /// WELSAVOConstants.FIDs.Generic.
    /// </summary>
    public static class FieldIDs
    {
        /// <summary>
        /// LAST and LAST_CLOSE are the current trade price and the previous close, while CHANGE is
        /// a separate feed field.
        /// </summary>
        public const int LAST = WELSAVOConstants.FIDs.Generic.TRADE_PRICE;
        public const int LAST_CLOSE = WELSAVOConstants.FIDs.Generic.PREV_CLOSE_PRICE;
        public const int CHANGE = WELSAVOConstants.FIDs.Generic.PRICE_CHANGE;
        public const int DAY_VOL = WELSAVOConstants.FIDs.Generic.DAY_VOL;
        public const int DAY_VAL = WELSAVOConstants.FIDs.Generic.DAY_VAL;
        public const int OMMT_VAL = WELSAVOConstants.FIDs.Generic.OMMT_VAL;
        public const int IDSS_VAL = WELSAVOConstants.FIDs.Generic.IDSS_VAL;
        public const int INSTR_CODE = WELSAVOConstants.FIDs.Generic.INSTR_CODE;
    }
}
