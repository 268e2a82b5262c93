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
    /// <summary>
    /// Static helpers that move the selected worksheet view between the panes of nested split
    /// containers.
    /// </summary>
    class WELSAVOWorksheetUtils
    {
        /// <summary>
        /// Moves selection forward: from the first pane of a split into the first leaf of its
        /// second pane, or from a second pane up to the enclosing base panel. Any failure is logged
        /// and swallowed so a key press never throws.
        /// </summary>
        public static void FocusNextWorksheetView()
        {
            try
            {
                //Last selected WELSAVOWorksheetBasePanel
                WELSAVOWorksheetBasePanel selectedFWBP = WELSAVOWorksheetBasePanel.SelectedWorksheetBasePanel;

                if (selectedFWBP != null)
                {
                    // A selected panel only takes part in split navigation when it sits directly
                    // in a SplitterPanel, whose parent is taken to be the split view container.
                    if (selectedFWBP.Parent != null && selectedFWBP.Parent.GetType() == typeof(SplitterPanel))
                    {
                        WELSAVOWorksheetSplitViewContainer currFISWSVC = (WELSAVOWorksheetSplitViewContainer)selectedFWBP.Parent.Parent;

                        if (currFISWSVC == null)
                        {
                            return;
                        }

                        //if current selected WELSAVOWorksheetBasePanel in WELSAVOWorksheetSplitViewNode1
                        if (currFISWSVC.WorksheetBasePanel1 == selectedFWBP)
                        {
                            //get its next WELSAVOWorksheetBasePanel
                            WELSAVOWorksheetBasePanel nextWBP = currFISWSVC.WorksheetBasePanel2;

                            //If the next WELSAVOWorksheetBasePanel is also a WELSAVOWorksheetSplitViewContainer
                            while (nextWBP != null && nextWBP.ChildControl != null &&
                                     nextWBP.ChildControl.GetType() == typeof(WELSAVOWorksheetSplitViewContainer))
                            {
                                // Descend through nested splits, always taking the first pane, so
                                // the selection lands on a leaf panel and never on a container.
                                nextWBP = ((WELSAVOWorksheetSplitViewContainer)nextWBP.ChildControl).WorksheetBasePanel1;
                            }

                            WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel(nextWBP);
                        }
                        else // if current selected WELSAVOWorksheetBasePanel in WELSAVOWorksheetSplitViewNode2 focus the parent WELSAVOWorksheetSplitViewContainer node
                        {
                            // Only a base panel parent can be selected; a split at the top level
                            // has some other parent and leaves the selection as it is.
                            if (currFISWSVC.Parent.GetType() == typeof(WELSAVOWorksheetBasePanel))
                            {
                                WELSAVOWorksheetBasePanel.SelectWorksheetBasePanel((WELSAVOWorksheetBasePanel)currFISWSVC.Parent);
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
