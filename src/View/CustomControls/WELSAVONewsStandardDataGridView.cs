/*
 * A news grid view that adds no behaviour of its own and relies entirely on the standard grid view
 * it extends.
 */
using FenneDor.Controller;
using System.Windows.Forms;
using FenneDor.Globals;
using FenneDor.Data.Market;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Ui;
using FenneDor.Config.FormulaeDefinitions;
using FenneDor.Config.FilterConditionDefinitions;
using FenneDor.Config;

namespace FenneDor.View.CustomControls
{
    internal class WELSAVONewsStandardDataGridView : WELSAVOStandardDataGridView
    {
        /// <summary>
        /// Hands the uri and view container unchanged to the base constructor, where all setup
        /// happens.
        /// </summary>
        public WELSAVONewsStandardDataGridView(string uri, WELSAVOWorksheetViewContainer vc)
            : base(uri, vc)
        {
        }
    }
}
