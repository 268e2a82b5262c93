// Stand-in for the StockChartX ActiveX control's type library (STOCKCHARTXLib): the enums the
// chart views hand to the AxStockChartX stand-in. Only the values the program names are here;
// Text is the stand-in's own kind for user text objects.
namespace STOCKCHARTXLib
{
    public enum SeriesType
    {
        slLine,
        slOHLC,
        slHistogram,
        Element,
        OHLC,
        CandleStick,
        Bar
    }

    public enum StudyType
    {
        byEllipse,
        byRectangle,
        byFibonacciFan,
        byFibonacciArcs,
        byFibonacciRetracement,
        byFibonacciTimeZones,
        byQuadrantLines,
        byRaffRegression,
        bySpeedLines,
        byGannFan
    }

    public enum ObjectType
    {
        ChartSeries,
        byChartSeries,
        Gann,
        Fibonacci,
        LineStudy,
        URLLineStudy,
        Text
    }

    public enum ScaleType
    {
        Linear,
        SemiLog
    }

    public enum Indicator
    {
        byMovingAvg,
        byRSI,
        byAccuSwing,
        byMACD,
        byVolatility,
        byMomentumOsci,
        byParabolicSAR,
        byWillR,
        byBollinger,
        byMAEnv,
        bySTO
    }
}
