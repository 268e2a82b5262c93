using System;
using System.Windows.Forms;
using FenneDor.Data.Market;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Tree node for one instrument, shown by its short name (or code).
    /// </summary>
    public class InstrumentNode : TreeNode
    {
        private Instrument instrument;

        public InstrumentNode(Instrument instrument)
        {
            this.instrument = instrument;
            try
            {
                Text = instrument.ToString();
            }
            catch (Exception)
            {
                // An instrument without name and code fields shows as a blank node.
                Text = "";
            }
        }

        public Instrument Instrument
        {
            get { return instrument; }
        }
    }
}
