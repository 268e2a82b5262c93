using FenneDor.Globals;

namespace FenneDor.Config.FieldDefinitions
{
    /// <summary>
    /// The feeds the filter conditions are bound to; each value is the market ID whose field list
    /// (FeedFieldsInfoList) holds the feed's filter fields.
    /// </summary>
    public enum WELSAVOFeeds
    {
        KLFIS_KLSE = WELSAVOConstants.Markets.KlseScore,
        KLFIS_BTS = WELSAVOConstants.Markets.KlseBts,
        KLFIS_ELVENIX = WELSAVOConstants.Markets.Elvenix
    }
}
