using System.CodeDom.Compiler;
using System.ComponentModel;

namespace FenneDor.WELSAVOWebServices
{
    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void Login1CompletedEventHandler(object sender, Login1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void changePasswordCompletedEventHandler(object sender, changePasswordCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void clearSearchedNewsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getAFXDetailedNewsCompletedEventHandler(object sender, getAFXDetailedNewsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getAFXHeadlinesCompletedEventHandler(object sender, getAFXHeadlinesCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void logOutCompletedEventHandler(object sender, logOutCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getCurrentSnapshotCompletedEventHandler(object sender, getCurrentSnapshotCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getCurrentSnapshotAsCSVCompletedEventHandler(object sender, getCurrentSnapshotAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getCurrentSnapshotAsCSV1CompletedEventHandler(object sender, getCurrentSnapshotAsCSV1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getDBTSnapshotAsCSVCompletedEventHandler(object sender, getDBTSnapshotAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getBuyingInfoAsCSVCompletedEventHandler(object sender, getBuyingInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getOddLotInfoAsCSVCompletedEventHandler(object sender, getOddLotInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getShortSellingInfoAsCSVCompletedEventHandler(object sender, getShortSellingInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSuspendedCounterInfoByYearCompletedEventHandler(object sender, getSuspendedCounterInfoByYearCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSuspendedCounterInfoByYearAndMonthCompletedEventHandler(object sender, getSuspendedCounterInfoByYearAndMonthCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSuspendedCounterInfoBetweenTwoDateCompletedEventHandler(object sender, getSuspendedCounterInfoBetweenTwoDateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSuspendedCounterInfoByDateCompletedEventHandler(object sender, getSuspendedCounterInfoByDateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getEntitlementAnnouncementAsCSVCompletedEventHandler(object sender, getEntitlementAnnouncementAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getFundamentalInfoAsCSVCompletedEventHandler(object sender, getFundamentalInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getQueuePricesInfoAsCSVCompletedEventHandler(object sender, getQueuePricesInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getTrackingDataAsCSVCompletedEventHandler(object sender, getTrackingDataAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getTrackingDataAsCSV1CompletedEventHandler(object sender, getTrackingDataAsCSV1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getTickByTickDataAsCSVCompletedEventHandler(object sender, getTickByTickDataAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getOHLCVDataAsCSVCompletedEventHandler(object sender, getOHLCVDataAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getOHLCVDataAsCSV1CompletedEventHandler(object sender, getOHLCVDataAsCSV1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getHeadLinesCompletedEventHandler(object sender, getHeadLinesCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getHeadLines1CompletedEventHandler(object sender, getHeadLines1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getHeadLines2CompletedEventHandler(object sender, getHeadLines2CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getDetailedNewsCompletedEventHandler(object sender, getDetailedNewsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getIndexInfoAsCSvCompletedEventHandler(object sender, getIndexInfoAsCSvCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSevenDayHistoricalDataAsCSVCompletedEventHandler(object sender, getSevenDayHistoricalDataAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getKLSEStockInfoForRTMAsCSVCompletedEventHandler(object sender, getKLSEStockInfoForRTMAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getKLSEIndexInfoForRTMAsCSVCompletedEventHandler(object sender, getKLSEIndexInfoForRTMAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getKLSESectorInfoForRTMAsCSVCompletedEventHandler(object sender, getKLSESectorInfoForRTMAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompletedEventHandler(object sender, getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getBuyingInOddLotInfoAsCSVCompletedEventHandler(object sender, getBuyingInOddLotInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getDJHeadlinesCompletedEventHandler(object sender, getDJHeadlinesCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getDJDetailedNewsCompletedEventHandler(object sender, getDJDetailedNewsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSectorInfoAsCSVCompletedEventHandler(object sender, getSectorInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getBoardsInfoAsCSVCompletedEventHandler(object sender, getBoardsInfoAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void initiateSearchCompletedEventHandler(object sender, initiateSearchCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getSearchResultsCompletedEventHandler(object sender, getSearchResultsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getDBTReportCompletedEventHandler(object sender, getDBTReportCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getBursaIndexConstituentsCompletedEventHandler(object sender, getBursaIndexConstituentsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getKLSEEntitlementAnnouncementFromBIQCompletedEventHandler(object sender, getKLSEEntitlementAnnouncementFromBIQCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getWELSAVOEditorViewCompletedEventHandler(object sender, getWELSAVOEditorViewCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getHistoricalOHLCVAsCSVCompletedEventHandler(object sender, getHistoricalOHLCVAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getWELSAVOAnnouncementsCompletedEventHandler(object sender, getWELSAVOAnnouncementsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getCurrentTimeCompletedEventHandler(object sender, getCurrentTimeCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getKLCIContributorsListCompletedEventHandler(object sender, getKLCIContributorsListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getArchiveSnapshotAsCSVCompletedEventHandler(object sender, getArchiveSnapshotAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getCurrentForexRateCompletedEventHandler(object sender, getCurrentForexRateCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getCurrentForexRate1CompletedEventHandler(object sender, getCurrentForexRate1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getIndexCodeAndStockCodeMapCompletedEventHandler(object sender, getIndexCodeAndStockCodeMapCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getRecentNewsHeadLinesAsCSVCompletedEventHandler(object sender, getRecentNewsHeadLinesAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getFenneDorFeaturesIDListCompletedEventHandler(object sender, getFenneDorFeaturesIDListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getMarketHolidaysListCompletedEventHandler(object sender, getMarketHolidaysListCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void updateClientVersionCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getForexRatesAsCSVCompletedEventHandler(object sender, getForexRatesAsCSVCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getHeadLines3CompletedEventHandler(object sender, getHeadLines3CompletedEventArgs e);
}
