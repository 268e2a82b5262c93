using System;

using WeifenLuo.WinFormsUI.Docking;
using FenneDor.Globals;
using System.Windows.Forms;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Utils
{
    class DockUtils
    {
        /// <summary>
        /// The document shown in the dock panel. Under Mono the panel's ActiveDocument does not
        /// follow activation (its focus tracking is Windows-only), while the document pane's
        /// active content is the one shown.
        /// </summary>
        public static IDockContent GetActiveDocument(DockPanel dockPanel)
        {
            DockPane pane = dockPanel.ActiveDocumentPane;
            return (pane != null && pane.ActiveContent != null) ? pane.ActiveContent : dockPanel.ActiveDocument;
        }

        /// <summary>
        /// Activates the document after the active one, in DocumentsToArray order. The loop stops
        /// one short of the end so i + 1 stays in range, so on the last document or with no active
        /// document nothing changes.
        /// </summary>
        public static void ActivateNextDocument()
        {
            try
            {
                IDockContent[] documents = WELSAVOGlobals.mainWindow.centralDockManager.DocumentsToArray();
                IDockContent currentDocument = GetActiveDocument(WELSAVOGlobals.mainWindow.centralDockManager);

                for (int i = 0; i < documents.Length - 1; i++)
                {
                    if (currentDocument == documents[i]) //activate the next in list
                    {
                        documents[i + 1].DockHandler.Activate();
                        break;
                    }
                }
            }
            catch (Exception excp)
            {
                // Failures are only logged; the active tab stays as it was.
                WELSAVOExceptions.LogToConsole(excp);
            }

        }
        /// <summary>
        /// Mirror of ActivateNextDocument: the loop starts at 1 so i - 1 stays in range, so the
        /// first document has no predecessor and nothing changes.
        /// </summary>
        public static void ActivatePreviousDocument()
        {
            try
            {
                IDockContent[] documents = WELSAVOGlobals.mainWindow.centralDockManager.DocumentsToArray();
                IDockContent currentDocument = GetActiveDocument(WELSAVOGlobals.mainWindow.centralDockManager);

                for (int i = 1; i < documents.Length; i++)
                {
                    if( currentDocument == documents[i] ) //activate the previous in list
                    {
                        documents[i-1].DockHandler.Activate();
                        break;
                    }
                }
            }
            catch(Exception excp )
            {
                WELSAVOExceptions.LogToConsole(excp);
            }

        }
    }
}
