/*
 * A data grid for portfolio summaries that passes its view URI to the base grid and sets up ten
 * named columns, seven of them formatted to three decimals.
 */
using System.Windows.Forms;

namespace FenneDor.View.CustomControls
{
    public class WELSAVOPortfolioSummaryGridView : WELSAVODataGridView
    {
        /// <summary>
        /// UriUtil.GetViewType maps this URI to Portfolio, since portfolio is its second token.
        /// </summary>
        public WELSAVOPortfolioSummaryGridView() : base("fisview:///portfolio/summary", null)
        {
            Columns.Add("name", "Name");
            Columns.Add("instrumentcount", "No. Counters");
            Columns.Add("initialcash", "InitalCash");
            Columns.Add("cash", "BalanceCash");
            Columns.Add("realizedprofitloss", "Realizd Prft/Loss");
            Columns.Add("value", "Value");
            Columns.Add("total", "Total");
            Columns.Add("ntcost", "NetCost");
            Columns.Add("change", "Change");
            Columns.Add("pctchange", "Chg % Cost");
            // F3 fixes three decimal places, so 1234.5 displays as 1234.500 (separator per
            // culture). Name, instrumentcount and realizedprofitloss keep default formatting.
            Columns["cash"].DefaultCellStyle.Format = "F3";
            Columns["initialcash"].DefaultCellStyle.Format = "F3";
            Columns["value"].DefaultCellStyle.Format = "F3";
            Columns["total"].DefaultCellStyle.Format = "F3";
            Columns["ntcost"].DefaultCellStyle.Format = "F3";
            Columns["change"].DefaultCellStyle.Format = "F3";
            Columns["pctchange"].DefaultCellStyle.Format = "F3";
        }
    }
}
