/*
 * Moves the worksheet selection to the next pane in a tree of split views, where each split
 * container holds two base panels and a base panel may itself hold another split container.
 */
using System;
using System.Windows.Forms;
using FenneDor.Commons.Events;
using FenneDor.Commons.Exceptions;
using FenneDor.View;
using FenneDor.Data.Market;
using FenneDor.Globals;
using FenneDor.View.CustomControls;
using FenneDor.Properties;
using ICSharpCode.SharpZipLib.Zip;

namespace FenneDor.Utils
{
    class WELSAVOWorksheetUtils
    {
        /// <summary>
        /// Starts from WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel and acts only when its
        /// parent is exactly a SplitterPanel. The SplitterPanel's parent is cast to the split
        /// container, and a container of another type throws, which is logged.
        /// </summary>
        public static void FocusNextWorksheetView()
        {
            try
            {
                //Last selected WELSAVOWorksheetBasePanel
                WELSAVOWorksheetBasePanel selectedPanel = WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel;

                if (selectedPanel != null)
                {
                    if (selectedPanel.Parent != null && selectedPanel.Parent.GetType() == typeof(SplitterPanel))
                    {
                        WELSAVOWorksheetSplitViewContainer splitContainer = (WELSAVOWorksheetSplitViewContainer)selectedPanel.Parent.Parent;

                        if (splitContainer == null)
                        {
                            return;
                        }

                        //if current selected WELSAVOWorksheetBasePanel in WorksheetBasePanel1
                        if (splitContainer.WorksheetBasePanel1 == selectedPanel)
                        {
                            //get its next WELSAVOWorksheetBasePanel
                            WELSAVOWorksheetBasePanel nextPanel = splitContainer.WorksheetBasePanel2;

                            //If the next WELSAVOWorksheetBasePanel is also a WELSAVOWorksheetSplitViewContainer
                            while (nextPanel != null && nextPanel.ChildControl != null &&
                                     nextPanel.ChildControl.GetType() == typeof(WELSAVOWorksheetSplitViewContainer))
                            {
                                nextPanel = ((WELSAVOWorksheetSplitViewContainer)nextPanel.ChildControl).WorksheetBasePanel1;
                            }

                            // From the first panel, the selection goes to the first leaf of the
                            // second side, descending through nested containers by their first
                            // panel. From the second panel, it moves up to the base panel holding
                            // the container.
                            WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(nextPanel);
                        }
                        else // if current selected WELSAVOWorksheetBasePanel in WorksheetBasePanel2 focus the parent WELSAVOWorksheetSplitViewContainer node
                        {
                            if (splitContainer.Parent.GetType() == typeof(WELSAVOWorksheetBasePanel))
                            {
                                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel((WELSAVOWorksheetBasePanel)splitContainer.Parent);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public static void FocusPreviousWorksheetView()
        {

        }

    }
}
