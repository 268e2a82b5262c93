using FenneDor.Globals;

namespace FenneDor.Plugins
{
    /// <summary>
    /// Framing bytes of a BCF record: STX header body ETX, where the body is FS market ID, then
    /// per group GS group ID, then per field RS field ID and US value.
    /// </summary>
    public enum FieldDelimeter : byte
    {
        MESSAGE_DELIMETER1 = WELSAVOConstants.BCFParsing.STX,
        MESSAGE_DELIMETER2 = WELSAVOConstants.BCFParsing.ETX,
        MARKET_ID_START_DELIMETER = WELSAVOConstants.BCFParsing.FS,
        GROUP_ID_AND_FIELD_LIST_START_DELIMETER = WELSAVOConstants.BCFParsing.GS,
        FIELD_ID_START_DELIMETER = WELSAVOConstants.BCFParsing.RS,
        FIELD_VALUE_START_DELIMETER = WELSAVOConstants.BCFParsing.US
    }
}
