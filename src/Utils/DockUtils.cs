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
        /// Activates the document after the active one, in DocumentsToArray order. The loop stops
        /// one short of the end so i + 1 stays in range, so on the last document or with no active
        /// document nothing changes.
        /// </summary>
        public static void ActivateNextDocument()
        {
            try
            {
                IDockContent[] documents = WELSAVOGlobals.mainWindow.centralDockManager.DocumentsToArray();
                IDockContent currentDocument = WELSAVOGlobals.mainWindow.centralDockManager.ActiveDocument;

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
                IDockContent currentDocument = WELSAVOGlobals.mainWindow.centralDockManager.ActiveDocument;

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
