namespace FenneDor.Data.User.Alert
{
    /// <summary>
    /// What an alert does when its condition is met: show a message, play a sound, or both.
    /// </summary>
    public class WELSAVOAlertAction
    {
        private bool showMessage = false;
        private string message = "";
        private bool playSound = false;
        private string soundFilePath = "";

        public bool ShowMessage
        {
            get { return showMessage; }
            set { showMessage = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public bool PlaySound
        {
            get { return playSound; }
            set { playSound = value; }
        }

        /// <summary>
        /// The sound to play; empty means the application's alert.wav.
        /// </summary>
        public string SoundFilePath
        {
            get { return soundFilePath; }
            set { soundFilePath = value; }
        }
    }
}
