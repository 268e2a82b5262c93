/*
 * Holds the application's UI settings: default view and grid styles, named grid style presets,
 * dialog opacity and transparency, the worksheet title bar mode and its auto-hide time, and a DDE
 * switch. Most properties only store their value; just the two title bar settings raise
 * WELSAVOWorksheetViewTitlebarVisibilityChanged, so a listener re-reads both after either changes.
 */
using System;
using System.Collections.Generic;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Data.Ui
{
    public class WELSAVOUiConfigCache
    {
        /// <summary>
        /// Both default styles stay null until assigned, since no initializer here creates them.
        /// </summary>
        private WELSAVOViewStyle defaultViewStyle;
        private WELSAVOGridViewStyle defaultGridViewStyle;
        /// <summary>
        /// Starts empty; the property returns this live list and its setter replaces the reference.
        /// </summary>
        private List<WELSAVOGridViewStylePreset> gridViewStylePresets = new List<WELSAVOGridViewStylePreset>();

        /// <summary>
        /// Defaults to fully opaque, with transparency switched off.
        /// </summary>
        private double welsavoDialogOpacity = 1;
        private bool welsavoDialogTransparencyEnabled = false;

        /// <summary>
        /// Defaults to auto-hide, with 5 as the auto-hide time.
        /// </summary>
        private WELSAVOWorksheetViewTitlebarVisibility welsavoWorksheetViewTitlebarVisibility = WELSAVOWorksheetViewTitlebarVisibility.AutoHideAfterFewSeconds;
        private int welsavoWorksheetViewTitlebarAutoHideTime = 5;

        private bool ddeEnabled = false;

        /// <summary>
        /// Backing delegate shared by both title bar setters; explicit accessors keep it invokable
        /// from inside those setters.
        /// </summary>
        private EventHandler titlebarVisibilityChangedHandlers;

        public event EventHandler WELSAVOWorksheetViewTitlebarVisibilityChanged
        {
            add
            {
                titlebarVisibilityChangedHandlers += value;
            }
            remove
            {
                titlebarVisibilityChangedHandlers -= value;
            }
        }

        public WELSAVOViewStyle DefaultViewStyle
        {
            get
            {
                return defaultViewStyle;
            }
            set
            {
                defaultViewStyle = value;
            }
        }

        public WELSAVOGridViewStyle DefaultGridViewStyle
        {
            get
            {
                return defaultGridViewStyle;
            }
            set
            {
                defaultGridViewStyle = value;
            }
        }

        public List<WELSAVOGridViewStylePreset> GridViewStylePresets
        {
            get
            {
                return gridViewStylePresets;
            }
            set
            {
                gridViewStylePresets = value;
            }
        }

        public double WELSAVODialogOpacity
        {
            get
            {
                return welsavoDialogOpacity;
            }
            set
            {
                welsavoDialogOpacity = value;
            }
        }

        public bool WELSAVODialogTransparencyEnabled
        {
            get
            {
                return welsavoDialogTransparencyEnabled;
            }
            set
            {
                welsavoDialogTransparencyEnabled = value;
            }
        }

        public WELSAVOWorksheetViewTitlebarVisibility WELSAVOWorksheetViewTitlebarVisibility
        {
            get
            {
                return welsavoWorksheetViewTitlebarVisibility;
            }
            // The value is stored before handlers run, and the event fires even when the value is
            // unchanged, with null event args. A handler exception is logged and swallowed, so
            // later handlers in the chain are skipped but the new value stays.
            set
            {
                try
                {
                    welsavoWorksheetViewTitlebarVisibility = value;

                    if (titlebarVisibilityChangedHandlers != null)
                        titlebarVisibilityChangedHandlers(this, null);
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }




            }
        }

        public int WELSAVOWorksheetViewTitlebarAutoHideTime
        {
            get
            {
                return welsavoWorksheetViewTitlebarAutoHideTime;
            }
            // Raises the same event as the visibility setter, so the event alone does not say
            // which setting changed; there is no range check, so zero or negative values are
            // stored as given.
            set
            {
                try
                {
                    welsavoWorksheetViewTitlebarAutoHideTime = value;

                    if (titlebarVisibilityChangedHandlers != null)
                        titlebarVisibilityChangedHandlers(this, null);
                }
                catch (Exception e)
                {
                    WELSAVOExceptions.LogToConsole(e);
                }

            }
        }

        /// <summary>
        /// A plain flag; setting it raises no event, so nothing in this class reacts to a change.
        /// </summary>
        public bool DDEEnabled
        {
            get
            {
                return ddeEnabled;
            }
            set
            {
                ddeEnabled = value;
            }
        }
    }
}
