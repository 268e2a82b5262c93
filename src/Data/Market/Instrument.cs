/*
 * Holds one market instrument's current field values keyed by field id, raises events when they
 * change, and keeps a list of tracking records built from the segment's tracking fields.
 * UpdateField stores a changed value, then ValueChanged notifies ValueChange subscribers and the
 * owning segment, and RecordChanged follows. AddNewTrackingRecord snapshots the tracking fields
 * into a new dictionary only when field 205 holds a trade number different from the last
 * snapshot's, and publishes it through NewTrackingRecord. Exceptions inside ValueChanged and
 * AddNewTrackingRecord are logged to the console and not rethrown.
 */
using System;
using System.Collections.Generic;
using FenneDor.Globals;
using FenneDor.Commons.Events;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Data.Market
{
    public class Instrument
    {
        /// <summary>
        /// Grows by one snapshot per accepted trade in AddNewTrackingRecord; the property returns
        /// this same list, so callers see and can alter the live cache.
        /// </summary>
        private List<Dictionary<int, object>> trackingDataCache = new List<Dictionary<int, object>>();
        public List<Dictionary<int, object>> TrackingDataCache { get { return trackingDataCache; } }

        /// <summary>
        /// Copied from the segment's market at construction and not refreshed afterwards.
        /// </summary>
        private int marketID = -1;
        public int MarketID { get { return marketID; } }

        /// <summary>
        /// Read through the segment on each access, so it needs a non-null segment.
        /// </summary>
        public Market Market { get { return marketSegment.Market; } }

        private MarketSegment marketSegment = null;
        public MarketSegment MarketSegment { get { return marketSegment; } }

        private string key;
        public string Key
        {
            get
            {
                return key;
            }
        }

        /// <summary>
        /// Current values by field id; GetValue, UpdateField and AddNewTrackingRecord all read this
        /// dictionary, and the Fields property returns it directly, so values can also be written
        /// through it without raising any event.
        /// </summary>
        private Dictionary<int, object> fields = new Dictionary<int, object>();

        private bool isSpecial = false;
        public bool IsSpecial { get { return isSpecial; } set { isSpecial = value; } }
        /// <summary>
        /// Comma-joined market id, segment id and key; the leading empty string makes the +
        /// operators concatenate text rather than add the two ints.
        /// </summary>
        public string Stringize { get { return "" + marketID + "," + marketSegment.MarketSegmentID + "," + key; } }

        /// <summary>
        /// Trade number of the last tracking record; starting at -1 lets the first call add a
        /// record unless the trade number is itself -1.
        /// </summary>
        private int prevTradeNum = -1;
        /// <summary>
        /// Total volume at the last tracking record, or 0 until the first call seeds it.
        /// </summary>
        private long prevTotalVol = 0;

        /// <summary>
        /// The segment must not be null, since its market id is read here and it is used again by
        /// ValueChanged, Market and the tracking methods.
        /// </summary>
        public Instrument(MarketSegment marketSegment, string key)
        {
            this.marketSegment = marketSegment;
            this.marketID = marketSegment.Market.MarketID;
            this.key = key;
        }

        /// <summary>
        /// Backing delegate behind the explicit add and remove accessors, kept as a field so
        /// ValueChanged can invoke it directly.
        /// </summary>
        private EventHandler valueChangeHandlers;

        public event EventHandler ValueChange
        {
            add
            {
                valueChangeHandlers += value;
            }
            remove
            {
                valueChangeHandlers -= value;
            }
        }

        /// <summary>
        /// Raised by DoBlink, which signals a cell without changing any value.
        /// </summary>
        private EventHandler blinkCellHandlers;
        public event EventHandler BlinkCell
        {
            add
            {
                blinkCellHandlers += value;
            }
            remove
            {
                blinkCellHandlers -= value;
            }
        }

        private EventHandler newTrackingRecordHandlers;
        /// <summary>
        /// Raised from AddNewTrackingRecord with the new snapshot wrapped in
        /// NewTrackingRecordEventArgs.
        /// </summary>
        public event EventHandler NewTrackingRecord
        {
            add
            {
                newTrackingRecordHandlers += value;
            }
            remove
            {
                newTrackingRecordHandlers -= value;
            }
        }

        /// <summary>
        /// Raised once a whole record of fields is stored, after the ValueChange of each field.
        /// </summary>
        public event EventHandler RecordChange;

        /// <summary>
        /// UpdateField calls this after each changed value, once ValueChanged has run.
        /// </summary>
        public void RecordChanged()
        {
            if (RecordChange != null)
                RecordChange(this, EventArgs.Empty);
        }

        public Dictionary<int, object> Fields
        {
            get
            {
                return fields;
            }
        }

        /// <summary>
        /// Missing ids return an empty string rather than null, so callers can format the result
        /// without a null check.
        /// </summary>
        public object GetValue(int fid)
        {
            if (fields.ContainsKey(fid))
            {
                return fields[fid];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The event args carry the field id so the receiver can locate the cell.
        /// </summary>
        public void DoBlink(int fid)
        {
            BlinkCellEventArgs e = new BlinkCellEventArgs(fid);
            if (blinkCellHandlers != null)
                blinkCellHandlers(this, e);
        }

        /// <summary>
        /// Subscribers get a BlinkCellEventArgs carrying the field id, and the segment is told next
        /// with the same args; if a subscriber throws, the segment is not notified and the
        /// exception is only logged.
        /// </summary>
        public void ValueChanged(int fid)
        {
            try
            {
                BlinkCellEventArgs e = new BlinkCellEventArgs(fid);
                if (valueChangeHandlers != null)
                    valueChangeHandlers(this, e);

                marketSegment.ChildInstrumentValueChanged(this, e);

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an id not already present, so this only
        /// updates existing fields. Values that compare equal under the invariant-culture comparer
        /// raise no events; otherwise the store happens before the events so handlers read the new
        /// value.
        /// </summary>
        public void UpdateField(int fid, object newValue)
        {
            object o = fields[fid];
            if (System.Collections.Comparer.DefaultInvariant.Compare(o, newValue) != 0)
            {
                Fields[fid] = newValue;
                ValueChanged(fid);
                RecordChanged();
            }
        }

        public void AddNewTrackingRecord()
        {
            try
            {
                // Segments without tracking fields never build records or touch the trade
                // counters.
                if (marketSegment.TrackingFields == null || marketSegment.TrackingFields.Length == 0)
                {
                    return;
                }

                // A missing field 205 or a value not boxed as int throws here and ends the call in
                // the catch block with nothing recorded.
                int tradeNum = (int)Fields[205];

                long totalVol = 0;
                if (Fields.ContainsKey(204))
                {
                    totalVol = (long)Fields[204];
                }

                // Seeds the baseline on the first call, so the first record's computed volume is
                // 0: with totalVol 14200 and prevTotalVol 0, the baseline becomes 14200 and 14200
                // minus 14200 is stored.
                if (prevTotalVol == 0)
                {
                    prevTotalVol = totalVol;
                }

                // Repeated calls with the same trade number add nothing.
                if (tradeNum != prevTradeNum)
                {
                    // This local shadows the instance fields, so each snapshot is a new dictionary
                    // unaffected by later writes to Fields.
                    Dictionary<int, object> fields = new Dictionary<int, object>();
                    foreach (int fid in marketSegment.TrackingFields)
                    {
                        // Values come from the global definitions for this instrument, not
                        // straight from Fields.
                        fields.Add(fid, WELSAVOGlobals.definitions.GetFieldValue(fid, this));
                    }

                    // For market 101, segment 1 only, two snapshot values are overwritten after
                    // the generic copy.
                    if (this.MarketID == 101 && this.MarketSegment.MarketSegmentID == 1)
                    {
                        // The per-trade volume is the rise in total volume since the previous
                        // record, for example 15000 minus 14200 gives 800.
                        fields[201] = (int)(totalVol - prevTotalVol);

                        //force current time
                        fields[401] = DateTime.Now.ToString("yyyyMMddHHmmss");
                    }

                    prevTradeNum = tradeNum;
                    // Updated only when a record is added, so a rise that came before the new
                    // trade number is still counted in that trade's volume.
                    prevTotalVol = totalVol;
                    trackingDataCache.Add(fields);

                    // Handlers receive the same dictionary that was cached, so changes they make
                    // show in TrackingDataCache.
                    if (newTrackingRecordHandlers != null)
                        newTrackingRecordHandlers(this, new NewTrackingRecordEventArgs(fields));

                }

            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// Uses field 602's display value, falls back to field 601 when that is null or blank, and
        /// trims the result.
        /// </summary>
        public override string ToString()
        {
            string name = (string)WELSAVOGlobals.definitions.GetFieldDisplayValue(602, this);
            if(name == null || name.Trim() == "")
                name = (string)WELSAVOGlobals.definitions.GetFieldDisplayValue(601, this);
            return name.Trim();
        }

        public void SyncTrackingData()
        {
        }
    }
}
