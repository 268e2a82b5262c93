namespace FenneDor.View
{
    /// <summary>
    /// Kind of view a fisview:/// address opens (UriUtil.GetViewType).
    /// </summary>
    public enum WELSAVOViewType
    {
        StandardDataGridView,
        HistoricalChart,
        IntradayChart,
        News,
        Favorites,
        Tracking,
        CustomizableView,
        QueuePrices,
        Scoreboard,
        DetailedScoreboard,
        BusinessDone,
        Portfolio,
        Details,
        DetailsHTML,
        ArchivedData,
        Unknown,
        Error
    }
}
