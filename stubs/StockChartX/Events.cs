// Stand-in for the StockChartX ActiveX wrapper's event classes and delegates (AxSTOCKCHARTXLib),
// as the generated AxHost wrapper names them.
using STOCKCHARTXLib;

namespace AxSTOCKCHARTXLib
{
    public delegate void _DStockChartXEvents_UserDrawingCompleteEventHandler(object sender, _DStockChartXEvents_UserDrawingCompleteEvent e);

    public delegate void _DStockChartXEvents_ItemRightClickEventHandler(object sender, _DStockChartXEvents_ItemRightClickEvent e);

    public delegate void _DStockChartXEvents_SelectSeriesEventHandler(object sender, _DStockChartXEvents_SelectSeriesEvent e);

    public class _DStockChartXEvents_UserDrawingCompleteEvent
    {
        public StudyType studyType;
        public string name;

        public _DStockChartXEvents_UserDrawingCompleteEvent(StudyType studyType, string name)
        {
            this.studyType = studyType;
            this.name = name;
        }
    }

    public class _DStockChartXEvents_ItemRightClickEvent
    {
        public ObjectType objectType;
        public string name;
        public int x;
        public int y;

        public _DStockChartXEvents_ItemRightClickEvent(ObjectType objectType, string name, int x, int y)
        {
            this.objectType = objectType;
            this.name = name;
            this.x = x;
            this.y = y;
        }
    }

    public class _DStockChartXEvents_SelectSeriesEvent
    {
        public string name;

        public _DStockChartXEvents_SelectSeriesEvent(string name)
        {
            this.name = name;
        }
    }
}
