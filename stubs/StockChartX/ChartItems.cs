// Stand-in for what the StockChartX ActiveX control holds inside (AxSTOCKCHARTXLib): the series
// and the drawn objects the AxStockChartX stand-in keeps, so that what the chart views handed it
// can be read back.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using STOCKCHARTXLib;

namespace AxSTOCKCHARTXLib
{
    public sealed class StockChartXSeries
    {
        internal readonly List<double> jDates = new List<double>();
        internal readonly List<double> values = new List<double>();

        internal StockChartXSeries(string name, SeriesType type, int panel, Indicator? indicator)
        {
            Name = name;
            Type = type;
            Panel = panel;
            Indicator = indicator;
            Weight = 1;
        }

        public string Name { get; internal set; }

        public SeriesType Type { get; internal set; }

        public int Panel { get; internal set; }

        /// <summary>
        /// OLE colour as set by set_SeriesColor; 0 until set.
        /// </summary>
        public int Color { get; internal set; }

        public int Weight { get; internal set; }

        /// <summary>
        /// The indicator of a series added by AddIndicatorSeries, otherwise null. The stand-in
        /// keeps the indicator but does not compute its values.
        /// </summary>
        public Indicator? Indicator { get; internal set; }

        public ReadOnlyCollection<double> JDates
        {
            get { return jDates.AsReadOnly(); }
        }

        public ReadOnlyCollection<double> Values
        {
            get { return values.AsReadOnly(); }
        }
    }

    public sealed class StockChartXDrawing
    {
        internal StockChartXDrawing(string name, ObjectType objectType, StudyType? studyType)
        {
            Name = name;
            ObjectType = objectType;
            StudyType = studyType;
            Params = new Dictionary<int, double>();
        }

        public string Name { get; private set; }

        public ObjectType ObjectType { get; private set; }

        /// <summary>
        /// The study drawn by DrawLineStudy; null for trend lines and text.
        /// </summary>
        public StudyType? StudyType { get; private set; }

        /// <summary>
        /// The values given with set_LineStudyParam, by index.
        /// </summary>
        public Dictionary<int, double> Params { get; private set; }
    }
}
