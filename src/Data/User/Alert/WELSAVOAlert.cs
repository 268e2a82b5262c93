using System;
using System.Media;
using System.Threading;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
using FenneDor.Globals;

namespace FenneDor.Data.User.Alert
{
    /// <summary>
    /// A price alert on one instrument. Once activated it tests its condition on every record
    /// stored for the instrument, with all of the record's fields; the first time every condition
    /// unit holds, the status becomes ConditionMet, watching stops and the actions run. Records
    /// arrive on the feed thread, so StatusChange may be raised there too.
    /// </summary>
    public class WELSAVOAlert
    {
        private Instrument instrument = null;
        private AlertStatus status = AlertStatus.Inactive;
        private WELSAVOAlertCondition condition = new WELSAVOAlertCondition();
        private WELSAVOAlertAction action = new WELSAVOAlertAction();
        private readonly object statusLock = new object();

        /// <summary>
        /// Milliseconds an alert sound may play.
        /// </summary>
        private const int SoundTimeLimit = 5000;

        public event EventHandler StatusChange;

        public WELSAVOAlert()
        {
        }

        public WELSAVOAlert(Instrument instrument)
        {
            this.instrument = instrument;
        }

        public Instrument Instrument
        {
            get { return instrument; }
            set
            {
                lock (statusLock)
                {
                    if (status == AlertStatus.Active && instrument != null)
                        instrument.RecordChange -= new EventHandler(instrument_RecordChange);
                    instrument = value;
                    if (status == AlertStatus.Active && instrument != null)
                        instrument.RecordChange += new EventHandler(instrument_RecordChange);
                }
            }
        }

        public AlertStatus Status
        {
            get { return status; }
        }

        public WELSAVOAlertCondition Condition
        {
            get { return condition; }
        }

        public WELSAVOAlertAction Action
        {
            get { return action; }
        }

        /// <summary>
        /// Starts watching the instrument. An alert without an instrument has nothing to watch and
        /// stays as it is.
        /// </summary>
        public void Activate()
        {
            lock (statusLock)
            {
                if (instrument == null || status == AlertStatus.Active)
                    return;
                instrument.RecordChange += new EventHandler(instrument_RecordChange);
                status = AlertStatus.Active;
            }
            StatusChanged();
        }

        public void Deactivate()
        {
            lock (statusLock)
            {
                if (instrument != null)
                    instrument.RecordChange -= new EventHandler(instrument_RecordChange);
                if (status == AlertStatus.Inactive)
                    return;
                status = AlertStatus.Inactive;
            }
            StatusChanged();
        }

        private void instrument_RecordChange(object sender, EventArgs e)
        {
            try
            {
                lock (statusLock)
                {
                    if (status != AlertStatus.Active || !IsConditionMet())
                        return;
                    instrument.RecordChange -= new EventHandler(instrument_RecordChange);
                    status = AlertStatus.ConditionMet;
                }
                StatusChanged();
                RunActions();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// True when the condition has units and every one holds for the instrument's current
        /// values.
        /// </summary>
        private bool IsConditionMet()
        {
            if (condition.ConditionUnits.Count == 0)
                return false;

            foreach (ConditionUnit unit in condition.ConditionUnits)
            {
                object fieldValue;
                instrument.Fields.TryGetValue(unit.fid, out fieldValue);
                if (!unit.IsMet(fieldValue))
                    return false;
            }
            return true;
        }

        private void RunActions()
        {
            if (action.ShowMessage)
            {
                try
                {
                    string message = action.Message;
                    if (message == null || message.Trim() == "")
                        message = "Alert condition met for " + instrument.ToString();
                    WELSAVOGlobals.mainWindow.ShowMessage(message);
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }

            if (action.PlaySound)
            {
                string path = action.SoundFilePath;
                if (path == null || path.Trim() == "")
                    path = WELSAVOConstants.Paths.GetApplicationSettingPath("alert.wav");

                // Played on a pool thread, so a missing file or sound device is only logged.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        using (SoundPlayer player = new SoundPlayer(path))
                        {
                            // Mono with no sound device plays to a silent device that never
                            // finishes, so the sound is stopped after a while in any case.
                            using (Timer stopTimer = new Timer(delegate { StopSound(player); }, null, SoundTimeLimit, Timeout.Infinite))
                            {
                                player.PlaySync();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }
                });
            }
        }

        private static void StopSound(SoundPlayer player)
        {
            try
            {
                player.Stop();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        private void StatusChanged()
        {
            EventHandler handler = StatusChange;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
