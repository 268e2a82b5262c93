using System;

namespace FenneDor.View.CustomControls
{
    /// <summary>
    /// Raised by the explorers' NewView event: the main window opens the view at Uri titled Text.
    /// </summary>
    public class NewViewEventArgs : EventArgs
    {
        private string text;
        private string uri;

        public NewViewEventArgs(string text, string uri)
        {
            this.text = text;
            this.uri = uri;
        }

        public string Text
        {
            get { return text; }
        }

        public string Uri
        {
            get { return uri; }
        }
    }
}
