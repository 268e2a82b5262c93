/*
 * Holds one server session's values as plain read-write properties that other code fills in and
 * reads. Nothing here validates or derives them. Strings start empty and ports start at zero, so
 * until a property is set it never reads as null.
 */
using System.Collections.Generic;

namespace FenneDor.Globals
{
    /// <summary>
    /// Save info returned by WELSAVO Server about this chart session.
    /// </summary>
    class WELSAVOSession
    {
        private string clientID = "";
        public string ClientID
        {
            get { return clientID; }
            set { clientID = value; }
        }

        private string userName = "";
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private string password = "";
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        // Remarks: Used to save SessionID returned by WELSAVO Server
        private string sessionID = "";
        public string SessionID
        {
            get { return sessionID; }
            set { sessionID = value; }
        }

        private string broadcasterIP = "";
        public string BroadcasterIP
        {
            get { return broadcasterIP; }
            set { broadcasterIP = value; }
        }

        /// <summary>
        /// Zero stays until a port is assigned, and nothing here checks the range.
        /// </summary>
        private int broadcasterPort = 0;
        public int BroadcasterPort
        {
            get { return broadcasterPort; }
            set { broadcasterPort = value; }
        }

        private string backupBroadcasterIP = "";
        public string BackupBroadcasterIP
        {
            get { return backupBroadcasterIP; }
            set { backupBroadcasterIP = value; }
        }

        private int backupBroadcasterPort = 0;
        public int BackupBroadcasterPort
        {
            get { return backupBroadcasterPort; }
            set { backupBroadcasterPort = value; }
        }

        /// <summary>
        /// The property has no setter, so the list instance cannot be replaced and always starts
        /// non-null. Callers can still add or remove IDs through the returned reference.
        /// </summary>
        private List<int> featureIDList = new List<int>();
        public List<int> FeatureIDList
        {
            get { return featureIDList; }
        }

    }
}
