using FenneDor.Controller;
using System.Windows.Forms;
using FenneDor.Controller.DragDrop;
using FenneDor.View.DragDrop;
using FenneDor.Globals;
using FenneDor.View.WELSAVO_MDI_Containers.Worksheet;
using FenneDor.Data.Market;
using FenneDor.View.WELSAVOCustomControls;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Ui;
using FenneDor.Data.Market.OrderBook;
using FenneDor.Forms.ListDialogs;
using FenneDor.Config.FormulaeDefinitions;
using FenneDor.Data.Market.AllowedValues;
using FenneDor.Forms.WelsavoToolTips;
using FenneDor.Data.Market.FieldValueHistory;
using FenneDor.Forms.WelsavoDialogs;
using FenneDor.Forms.WelsavoDialogs.HistoricalChart;
using FenneDor.Forms.WelsavoDialogs.HistoricalChart.ChartSettings;
using FenneDor.Forms.FilteringDialogs.FilterQueryForms;
using FenneDor.Config.FilterConditionDefinitions;
using FenneDor.Config;
using FenneDor.Data.Market.Calculations;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Adds no members; it exists as a separate type, so code can tell news grids apart from
    /// standard ones by type.
    /// </summary>
    internal class WELSAVONewsStandardDataGridView : WELSAVOStandardDataGridView
    {
        /// <summary>
        /// All setup is left to the standard grid constructor, with the same uri and view
        /// container.
        /// </summary>
        public WELSAVONewsStandardDataGridView(string uri, WELSAVOWorksheetViewContainer vc)
            : base(uri, vc)
        {
        }
    }
}
