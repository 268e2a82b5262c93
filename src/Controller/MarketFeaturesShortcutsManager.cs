using System;
using System.Windows.Forms;

using FenneDor.Commons.Events;
using FenneDor.Config;

namespace FenneDor.Controller
{
    /// <summary>
    /// Collects the characters typed on a worksheet cell or view container into key sequences
    /// and raises NewKeySequence with the sequence and the control it was typed on. A sequence
    /// ends at once when no longer shortcut starts with it, otherwise after a short pause, so
    /// shortcuts of several characters can be typed as well as single keys.
    /// </summary>
    public class MarketFeaturesShortcutsManager
    {
        /// <summary>
        /// Longest pause, in milliseconds, between two keys of the same sequence.
        /// </summary>
        private const int SEQUENCE_TIMEOUT = 800;

        private string keySequence = "";
        private object keySequenceSender = null;
        private Timer sequenceTimer = new Timer();

        public event EventHandler NewKeySequence;

        public MarketFeaturesShortcutsManager()
        {
            sequenceTimer.Interval = SEQUENCE_TIMEOUT;
            sequenceTimer.Tick += new EventHandler(sequenceTimer_Tick);
        }

        /// <summary>
        /// Takes one key press from a cell or container; sender is passed on with the sequence.
        /// Control characters (Enter, Escape, Backspace...) drop the sequence being typed.
        /// </summary>
        public void KeyPressed(object sender, KeyPressEventArgs e)
        {
            sequenceTimer.Stop();

            if (char.IsControl(e.KeyChar))
            {
                keySequence = "";
                keySequenceSender = null;
                return;
            }

            // Typing on another control starts a new sequence.
            if (sender != keySequenceSender)
            {
                keySequence = "";
            }
            keySequence += e.KeyChar;
            keySequenceSender = sender;

            if (IsStartOfLongerShortcut(keySequence))
            {
                sequenceTimer.Start();
            }
            else
            {
                RaiseNewKeySequence();
            }
        }

        private bool IsStartOfLongerShortcut(string sequence)
        {
            foreach (string shortcut in WELSAVODefinitions.shortcutsMap.Keys)
            {
                if (shortcut.Length > sequence.Length && shortcut.StartsWith(sequence, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        private void sequenceTimer_Tick(object sender, EventArgs e)
        {
            sequenceTimer.Stop();
            RaiseNewKeySequence();
        }

        private void RaiseNewKeySequence()
        {
            string sequence = keySequence;
            object sequenceSender = keySequenceSender;
            keySequence = "";
            keySequenceSender = null;

            if (NewKeySequence != null)
            {
                NewKeySequence(sequenceSender, new NewKeySequenceEventArgs(sequence));
            }
        }
    }
}
