/*
 * Holds a ticker snapshot of one instrument: its symbol, market name and the values of fields 1
 * and 9, refreshed while the unit stays subscribed to the instrument's BlinkCell event. Assigning
 * Instrument moves the subscription from the old instrument to the new one and reads fresh values.
 * Destroy drops the subscription so the unit stops being updated.
 */
using System;
using FenneDor.Commons.Events;
using FenneDor.Data.Market;
using FenneDor.Globals;

namespace FenneDor.Data.User.QuotesTicker
{
    public class QuotesTickerDataUnit
    {
        private Instrument instrument = null;
        private String symbol = "";
        private String exchange = "";
        private float last = 0.0f;
        private float change = 0.0f;
        private float pctChange = 0.0f;

        /// <summary>
        /// Constructor
        /// </summary>
        public QuotesTickerDataUnit(Instrument instr)
        {
            Instrument = instr;
        }

        public Instrument Instrument
        {
            get { return instrument; }
            set 
            {
                // Unsubscribe from the previous instrument first, so reassigning never leaves a
                // handler on it still updating this unit.
                if (instrument != null)
                    instrument.BlinkCell -= new EventHandler(instrument_BlinkCell);
                
                instrument = value;

                // Assigning null clears the instrument but keeps the previous symbol, exchange and
                // values.
                if (value == null)
                    return;

                symbol = instrument.ToString();
                exchange = instrument.Market.MarketName;

                object val = WELSAVOGlobals.definitions.GetFieldValue(
                    1, instrument);
                // A null value leaves the previous number in place, and a non-null value must be a
                // boxed float or the cast throws.
                if (val != null)
                    last = (float)val;
                
                val = WELSAVOGlobals.definitions.GetFieldValue(
                    9, instrument);
                if (val != null)
                    change = (float)val;

                instrument.BlinkCell += new EventHandler(instrument_BlinkCell);
            }
        }

        void instrument_BlinkCell(object sender, EventArgs e)
        {
            BlinkCellEventArgs bcE = (BlinkCellEventArgs)e;

            // Only a blink of field 1 triggers a refresh, which then rereads both field 1 and
            // field 9.
            if (bcE.FID != 1)
                return;
              
            object val = WELSAVOGlobals.definitions.GetFieldValue(
                    1, instrument);
            if (val != null)
                last = (float)val;

            val = WELSAVOGlobals.definitions.GetFieldValue(
                9, instrument);
            if (val != null)
                change = (float)val;  
        }

        public void Destroy()
        {
            if (instrument != null)
                instrument.BlinkCell -= new EventHandler(instrument_BlinkCell);
        }

        public String Symbol
        {
            get { return symbol; }
        }

        public String Exchange
        {
            get { return exchange; }
        }

        public float Last
        {
            get { return last; }
        }

        public float Change
        {
            get { return change; }
        }

        public float PctChange
        {
            get { return pctChange; }
        }

        public override bool Equals(object obj)
        {
            // Equality requires the exact type and the same instrument reference, so two units
            // wrapping one instrument compare equal.
            if (obj != null && obj.GetType() == typeof(QuotesTickerDataUnit))
                if (this.instrument == ((QuotesTickerDataUnit)obj).instrument)
                    return true;

            return false;   
        }
    }
}
