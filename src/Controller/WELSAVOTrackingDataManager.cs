/*
 * Keeps one TrackingInstrument per Instrument in a dictionary that a single Mutex guards, creating
 * records on first request and reloading today's tracking data for all of them on demand.
 * GetTrackingInstrument creates and caches, GetTrackingInstrumentFromMap only reads, and the
 * reload method copies the values while holding the mutex and then reloads them after releasing
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Data;
using FenneDor.Data.Market;

namespace FenneDor.Controller
{
    class WELSAVOTrackingDataManager
    {
        /// <summary>
        /// Every read or write of this map happens while mutex is held; lookups depend on how
        /// Instrument compares as a dictionary key.
        /// </summary>
        Dictionary<Instrument, TrackingInstrument> trakingInstrumentMap = new Dictionary<Instrument, TrackingInstrument>();
        Mutex mutex = new Mutex();

        /// <summary>
        /// Get-or-create: repeated calls for the same instrument return the same object, and if
        /// anything throws the error is logged and null is returned.
        /// </summary>
        public TrackingInstrument GetTrackingInstrument(Instrument instr)
        {
            try
            {
                mutex.WaitOne();
                if (trakingInstrumentMap.ContainsKey(instr))
                {
                    return trakingInstrumentMap[instr];
                }
                else
                {
                    // Built while the mutex is held, so two threads asking for the same new
                    // instrument cannot both create one.
                    TrackingInstrument trackingInstrument = new TrackingInstrument(instr);
                    trakingInstrumentMap[instr] = trackingInstrument;
                    return trackingInstrument;
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return null;
        }

        /// <summary>
        /// Lookup only. It never creates a record, returns null for an unknown instrument and takes
        /// the mutex while it reads.
        /// </summary>
        public TrackingInstrument GetTrackingInstrumentFromMap(Instrument instr)
        {
            mutex.WaitOne();
            try
            {
                if (trakingInstrumentMap.ContainsKey(instr))
                {
                    return trakingInstrumentMap[instr];
                }
                return null;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public void ReloadAllInstrumentsTodaysTrackingData()
        {
            try
            {
                TrackingInstrument[] trackingInstruments;
                mutex.WaitOne();
                try
                {
                    // Copying under the lock lets the slower reloads below run without it; records
                    // added meanwhile are not reloaded in this pass.
                    trackingInstruments = new TrackingInstrument[trakingInstrumentMap.Count];
                    trakingInstrumentMap.Values.CopyTo(trackingInstruments, 0);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
                foreach (TrackingInstrument trackingInstrument in trackingInstruments)
                {
                    trackingInstrument.ReloadTodaysTrackingData();
                }

            }
            catch (Exception e)
            {
                // One failing reload ends the loop, so the records after it are not reloaded until
                // the next call.
                WELSAVOExceptions.LogToConsole(e);
            }
        }
    }
}
