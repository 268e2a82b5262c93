namespace FenneDor.Utils
{
    /// <summary>
    /// Side a fixed-width text column is aligned to (StringUtils.GetFixedWidthString).
    /// </summary>
    public enum Alignment
    {
        Left,
        Right
    }
}
