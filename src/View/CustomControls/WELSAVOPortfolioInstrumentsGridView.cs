/*
 * A Windows Forms grid for portfolio instruments that lets the user switch between three column
 * layouts. The constructor adds 28 columns keyed by lowercase names and sets a three-decimal
 * number format on most of them. It then applies layout "1" and subscribes to KeyPress, so each
 * typed character is passed to ActivateMode as a layout id. ActivateMode finds columns by key,
 * sets which are visible and orders the visible ones with DisplayIndex. Any id other than "1", "2"
 * or "3" changes nothing, so the columns must exist before any layout is applied.
 */
using FenneDor.Commons.Exceptions;
using System;
using System.Windows.Forms;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Grid control whose columns are fixed at construction; only their visibility and order change
    /// afterwards.
    /// </summary>
    internal class WELSAVOPortfolioInstrumentsGridView : WELSAVODataGridView
    {
        #region Constructor
        /// <summary>
        /// The base receives a path-like string and null; this class does nothing else with either
        /// value.
        /// </summary>
        public WELSAVOPortfolioInstrumentsGridView()
            : base("fisview:///portfolio/instruments", null)
        {
            // The first argument is the key that ActivateMode and the format lines below use for
            // lookup, so renaming a key means changing every later reference to it; the second
            // argument is only the header text.
            Columns.Add("symbol", "Symbol");
            Columns.Add("code", "Code");
            Columns.Add("lots", "Lots");
            Columns.Add("avprice", "AvPrice");
            Columns.Add("last", "Last");
            Columns.Add("avchange", "AvChange");
            Columns.Add("avpctchange", "Av%Change");
            Columns.Add("netcost", "NetCost");
            Columns.Add("curval", "CurVal");
            Columns.Add("change", "$Change");
            Columns.Add("clevel", "CLevel");
            // This column gets no format string, and ActivateMode never touches it, so no layout
            // changes its visibility or position.
            Columns.Add("realizedprofitloss", "Realizd Prft/Loss");

            Columns.Add("bought", "Bought");
            Columns.Add("avbuy", "AvBuy");
            Columns.Add("avsell", "AvSell");
            Columns.Add("sold", "Sold");
            Columns.Add("netbuy", "NetBuy");
            Columns.Add("combuy", "ComBuy");
            Columns.Add("netsell", "NetSell");
            Columns.Add("comsell", "ComSell");
            Columns.Add("grosscost", "GrossCost");
            Columns.Add("netprofit", "NetProfit");
            Columns.Add("marjbuy", "MarjBuy");
            Columns.Add("marjsell", "MarjSell");
            Columns.Add("totalmarj", "TotalMarj");
            Columns.Add("avmarj", "AvMarj");
            Columns.Add("nowmarj", "NowMarj");
            Columns.Add("marjpctchange", "Marj%Change");

            // "F3" prints a numeric cell with exactly three decimals, so 12.5 shows as 12.500 and
            // 0.12345 as 0.123.
            Columns["marjbuy"].DefaultCellStyle.Format = "F3";
            Columns["marjsell"].DefaultCellStyle.Format = "F3";
            Columns["totalmarj"].DefaultCellStyle.Format = "F3";
            Columns["avmarj"].DefaultCellStyle.Format = "F3";
            Columns["nowmarj"].DefaultCellStyle.Format = "F3";
            Columns["marjpctchange"].DefaultCellStyle.Format = "F3";

            // Symbol and code receive no format string and show their values as given.
            Columns["lots"].DefaultCellStyle.Format = "F3";
            Columns["avprice"].DefaultCellStyle.Format = "F3";
            Columns["last"].DefaultCellStyle.Format = "F3";
            Columns["avchange"].DefaultCellStyle.Format = "F3";
            Columns["avpctchange"].DefaultCellStyle.Format = "F3";
            Columns["netcost"].DefaultCellStyle.Format = "F3";
            Columns["curval"].DefaultCellStyle.Format = "F3";
            Columns["change"].DefaultCellStyle.Format = "F3";
            Columns["clevel"].DefaultCellStyle.Format = "F3";
            Columns["bought"].DefaultCellStyle.Format = "F3";
            Columns["avbuy"].DefaultCellStyle.Format = "F3";
            Columns["avsell"].DefaultCellStyle.Format = "F3";
            Columns["sold"].DefaultCellStyle.Format = "F3";
            Columns["netbuy"].DefaultCellStyle.Format = "F3";
            Columns["combuy"].DefaultCellStyle.Format = "F3";
            Columns["netsell"].DefaultCellStyle.Format = "F3";
            Columns["comsell"].DefaultCellStyle.Format = "F3";
            Columns["grosscost"].DefaultCellStyle.Format = "F3";
            Columns["netprofit"].DefaultCellStyle.Format = "F3";
            // These six lines repeat the margin-column assignments above with the same value, so
            // the result is the same as setting each column once.
            Columns["marjbuy"].DefaultCellStyle.Format = "F3";
            Columns["marjsell"].DefaultCellStyle.Format = "F3";
            Columns["totalmarj"].DefaultCellStyle.Format = "F3";
            Columns["avmarj"].DefaultCellStyle.Format = "F3";
            Columns["nowmarj"].DefaultCellStyle.Format = "F3";
            Columns["marjpctchange"].DefaultCellStyle.Format = "F3";

            // Applied here so the grid starts in the first layout; it has to come after the
            // Columns.Add calls because ActivateMode looks up every column by key.
            ActivateMode("1");
            this.KeyPress += new KeyPressEventHandler(WELSAVOPortfolioInstrumentsGridView_KeyPress);
        }

        /// <summary>
        /// Turns each typed character into a layout switch, so pressing 1, 2 or 3 while the grid
        /// has focus changes the visible columns.
        /// </summary>
        private void WELSAVOPortfolioInstrumentsGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Concatenating with an empty string turns the char into a one-character string;
                // pressing '2' gives "2", which matches case "2", while any other key gives an id
                // with no matching case.
                string sKeyPressed = "" + e.KeyChar;
                ActivateMode(sKeyPressed);
            }
            catch (Exception X)
            {
                // The exception is logged and not rethrown, so a failure partway through a layout
                // leaves any columns already changed in their new state.
                WELSAVOExceptions.LogToConsole(X);
            }
        }
        #endregion

        /// <summary>
        /// Public, so other code can switch layouts directly with the same ids the keyboard uses.
        /// </summary>
        public void ActivateMode(string id)
        {
            switch (id)
            {
                // Price and value layout: it shows the first eleven columns, symbol through
                // clevel, and hides the buy, sell and margin columns.
                case "1":
                    Columns["symbol"].Visible = true;
                    Columns["code"].Visible = true;
                    Columns["lots"].Visible = true;
                    Columns["avprice"].Visible = true;
                    Columns["last"].Visible = true;
                    Columns["avchange"].Visible = true;
                    Columns["avpctchange"].Visible = true;
                    Columns["netcost"].Visible = true;
                    Columns["curval"].Visible = true;
                    Columns["change"].Visible = true;
                    Columns["clevel"].Visible = true;
                    Columns["bought"].Visible = false;
                    Columns["avbuy"].Visible = false;
                    Columns["avsell"].Visible = false;
                    Columns["sold"].Visible = false;
                    Columns["netbuy"].Visible = false;
                    Columns["combuy"].Visible = false;
                    Columns["netsell"].Visible = false;
                    Columns["comsell"].Visible = false;
                    Columns["grosscost"].Visible = false;
                    Columns["netprofit"].Visible = false;
                    Columns["marjbuy"].Visible = false;
                    Columns["marjsell"].Visible = false;
                    Columns["totalmarj"].Visible = false;
                    Columns["avmarj"].Visible = false;
                    Columns["nowmarj"].Visible = false;
                    Columns["marjpctchange"].Visible = false;
                    // Indexes are assigned in ascending order from 0. Moving a column to slot k
                    // only shifts the columns at slot k and beyond, so each column placed earlier
                    // keeps its slot. Hidden columns keep whatever DisplayIndex they had before.
                    Columns["symbol"].DisplayIndex = 0;
                    Columns["code"].DisplayIndex = 1;
                    Columns["lots"].DisplayIndex = 2;
                    Columns["avprice"].DisplayIndex = 3;
                    Columns["last"].DisplayIndex = 4;
                    Columns["avchange"].DisplayIndex = 5;
                    Columns["avpctchange"].DisplayIndex = 6;
                    Columns["netcost"].DisplayIndex = 7;
                    Columns["curval"].DisplayIndex = 8;
                    Columns["change"].DisplayIndex = 9;
                    Columns["clevel"].DisplayIndex = 10;
                    break;
                // Trading layout: it shows symbol, curval and the ten buy, sell, cost and profit
                // columns, twelve in all, and hides the price and margin columns.
                case "2":
                    Columns["symbol"].Visible = true;
                    Columns["code"].Visible = false;
                    Columns["lots"].Visible = false;
                    Columns["avprice"].Visible = false;
                    Columns["last"].Visible = false;
                    Columns["avchange"].Visible = false;
                    Columns["avpctchange"].Visible = false;
                    Columns["netcost"].Visible = false;
                    Columns["curval"].Visible = true;
                    Columns["change"].Visible = false;
                    Columns["clevel"].Visible = false;
                    Columns["bought"].Visible = true;
                    Columns["avbuy"].Visible = true;
                    Columns["avsell"].Visible = true;
                    Columns["sold"].Visible = true;
                    Columns["netbuy"].Visible = true;
                    Columns["combuy"].Visible = true;
                    Columns["netsell"].Visible = true;
                    Columns["comsell"].Visible = true;
                    Columns["grosscost"].Visible = true;
                    Columns["netprofit"].Visible = true;
                    Columns["marjbuy"].Visible = false;
                    Columns["marjsell"].Visible = false;
                    Columns["totalmarj"].Visible = false;
                    Columns["avmarj"].Visible = false;
                    Columns["nowmarj"].Visible = false;
                    Columns["marjpctchange"].Visible = false;
                    Columns["symbol"].DisplayIndex = 0;
                    Columns["bought"].DisplayIndex = 1;
                    Columns["avbuy"].DisplayIndex = 2;
                    Columns["avsell"].DisplayIndex = 3;
                    Columns["sold"].DisplayIndex = 4;
                    Columns["netbuy"].DisplayIndex = 5;
                    Columns["combuy"].DisplayIndex = 6;
                    Columns["netsell"].DisplayIndex = 7;
                    Columns["comsell"].DisplayIndex = 8;
                    Columns["grosscost"].DisplayIndex = 9;
                    // Curval is put at slot 10, between grosscost and netprofit, so current value
                    // sits next to cost and profit instead of following the order in which the
                    // columns were added.
                    Columns["curval"].DisplayIndex = 10;
                    Columns["netprofit"].DisplayIndex = 11;
                    break;
                // Margin layout: it shows thirteen columns, namely symbol, lots, avpctchange,
                // bought, sold, netbuy, netsell and the six margin columns, and hides everything
                // else that ActivateMode sets.
                case "3":
                    Columns["symbol"].Visible = true;
                    Columns["code"].Visible = false;
                    Columns["lots"].Visible = true;
                    Columns["avprice"].Visible = false;
                    Columns["last"].Visible = false;
                    Columns["avchange"].Visible = false;
                    Columns["avpctchange"].Visible = true;
                    Columns["netcost"].Visible = false;
                    Columns["curval"].Visible = false;
                    Columns["change"].Visible = false;
                    Columns["clevel"].Visible = false;
                    Columns["bought"].Visible = true;
                    Columns["avbuy"].Visible = false;
                    Columns["avsell"].Visible = false;
                    Columns["sold"].Visible = true;
                    Columns["netbuy"].Visible = true;
                    Columns["combuy"].Visible = false;
                    Columns["netsell"].Visible = true;
                    Columns["comsell"].Visible = false;
                    Columns["grosscost"].Visible = false;
                    Columns["netprofit"].Visible = false;
                    Columns["marjbuy"].Visible = true;
                    Columns["marjsell"].Visible = true;
                    Columns["totalmarj"].Visible = true;
                    Columns["avmarj"].Visible = true;
                    Columns["nowmarj"].Visible = true;
                    Columns["marjpctchange"].Visible = true;
                    // The order runs as the buy group (bought, netbuy, marjbuy), then the sell
                    // group (sold, netsell, marjsell), then the totals. Slots 0 to 12 cover
                    // exactly the thirteen visible columns.
                    Columns["symbol"].DisplayIndex = 0;
                    Columns["bought"].DisplayIndex = 1;
                    Columns["netbuy"].DisplayIndex = 2;
                    Columns["marjbuy"].DisplayIndex = 3;
                    Columns["sold"].DisplayIndex = 4;
                    Columns["netsell"].DisplayIndex = 5;
                    Columns["marjsell"].DisplayIndex = 6;
                    Columns["totalmarj"].DisplayIndex = 7;
                    // Lots is placed after totalmarj and before avmarj, and avpctchange takes the
                    // last slot, 12.
                    Columns["lots"].DisplayIndex = 8;
                    Columns["avmarj"].DisplayIndex = 9;
                    Columns["nowmarj"].DisplayIndex = 10;
                    Columns["marjpctchange"].DisplayIndex = 11;
                    Columns["avpctchange"].DisplayIndex = 12;
                    break;
            }
        }
    }
}
