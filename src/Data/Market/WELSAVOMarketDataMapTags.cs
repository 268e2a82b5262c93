/*
 * Spreads WELSAVOConstants IDs over five small classes of compile-time constants, so one number
 * can have several names: ELVENIX_ClientFieldTags.ShortReference and FenneDor_FieldTags.Code are
 * both the instrument code field.
 */
using FenneDor.Globals;

namespace FenneDor.Data.Market
{
    /// <summary>
    /// Field, market and segment IDs under the names WELSAVOMarketDataMap uses; the numbers are
    /// those of WELSAVOConstants.
    /// </summary>
    public static class ELVENIX_ClientFieldTags
    {
        public const int ShortReference = WELSAVOConstants.FIDs.Generic.INSTR_CODE;
        public const int InstrumentShortName = WELSAVOConstants.FIDs.Generic.INSTR_SHORT_NAME;
        public const int InstrumentName = WELSAVOConstants.FIDs.Generic.INSTR_LONG_NAME;
        public const int IssuedCapital = WELSAVOConstants.FIDs.Generic.NUM_SHARES_UNITS;
    }

    public static class FenneDor_FieldTags
    {
        public const int Code = WELSAVOConstants.FIDs.Generic.INSTR_CODE;
    }

    public static class BURSA_WELSAVOMarketIDs
    {
        public const int KL = WELSAVOConstants.Markets.KlseBts;
    }

    public static class ELVENIXMarketIDs
    {
        /// <summary>
        /// Same market ID as BURSA_WELSAVOMarketIDs.KL, so both names select the KlseBts market.
        /// </summary>
        public const int KL = WELSAVOConstants.Markets.KlseBts;
    }

    public static class ELVENIXMarketSegmentIDs
    {
        public const int Main = WELSAVOConstants.MarketSegments.NormalStock;
    }
}
