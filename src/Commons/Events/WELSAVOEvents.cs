/*
 * Event argument types that each carry one payload through EventHandler events: an instrument key,
 * one field ID, an array of field IDs, a tracking record mapping field IDs to values, or a key
 * sequence. Each stores its constructor argument and exposes it read-only. The array and
 * dictionary are kept by reference, so a handler that changes them changes the sender's object.
 */
using System;
using System.Collections.Generic;

namespace FenneDor.Commons.Events
{
    class WELSAVOEvents
    {
    }

    public class NewInstrumentEventArgs : EventArgs
    {
        private String key;
        public String Key
        {
            get { return key; }
        }

        public NewInstrumentEventArgs(string key)
        {
            this.key = key;
        }
    }

    public class BlinkCellEventArgs : EventArgs
    {
        private int fid;
        public int FID
        {
            get { return fid; }
        }
        public BlinkCellEventArgs(int fid)
        {
            this.fid = fid;
        }
    }

    public class BlinkCellsEventArgs : EventArgs
    {
        private int[] fidList;
        public int[] FIDList
        {
            get { return fidList; }
        }
        public BlinkCellsEventArgs(int[] fidList)
        {
            this.fidList = fidList;
        }
    }

    public class NewTrackingRecordEventArgs : EventArgs
    {
        /// <summary>
        /// Keyed by field ID; TrackingInstrument reads key 205 as the trade number and drops
        /// records without it.
        /// </summary>
        private Dictionary<int, Object> trackingRecord;

        public Dictionary<int, object> TrackingRecord
        {
            get { return trackingRecord; }
        }

        public NewTrackingRecordEventArgs(Dictionary<int, object> trackingRecord)
        {
            this.trackingRecord = trackingRecord;
        }
    }

    public class NewKeySequenceEventArgs : EventArgs
    {
        private String keySequence;
        public NewKeySequenceEventArgs(String keySequence)
        {
            this.keySequence = keySequence;
        }

        public String KeySequence
        {
            get { return keySequence; }
        }
    }
}
