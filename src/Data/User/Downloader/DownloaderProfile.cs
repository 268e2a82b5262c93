using System.Collections.Generic;
using System.Windows.Forms;

namespace FenneDor.Data.User.Downloader
{
    /// <summary>
    /// A named export layout of the downloader: the fields with their widths, fixed or separated
    /// layout, headers, two sort keys and an optional program run over the result. The defaults
    /// are the ones Downloader.xml falls back to; the market is 1, the one the downloader exports.
    /// </summary>
    public class DownloaderProfile
    {
        private string name;
        private int marketID = 1;
        private List<DownloaderField> downloaderFieldList = new List<DownloaderField>();
        private DownloadType downloadType = DownloadType.Fixed;
        private string separator = ",";
        private bool includeHeaders = false;
        private int sortByFID = -1;
        private SortOrder sortOrder = SortOrder.None;
        private int sortByFID2 = -1;
        private SortOrder sortOrder2 = SortOrder.None;
        private string postDownloadScript = "";

        public DownloaderProfile(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int MarketID
        {
            get { return marketID; }
            set { marketID = value; }
        }

        public List<DownloaderField> DownloaderFieldList
        {
            get { return downloaderFieldList; }
        }

        public DownloadType DownloadType
        {
            get { return downloadType; }
            set { downloadType = value; }
        }

        public string Separator
        {
            get { return separator; }
            set { separator = value; }
        }

        public bool IncludeHeaders
        {
            get { return includeHeaders; }
            set { includeHeaders = value; }
        }

        /// <summary>
        /// -1 when there is no sort key.
        /// </summary>
        public int SortByFID
        {
            get { return sortByFID; }
            set { sortByFID = value; }
        }

        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        public int SortByFID2
        {
            get { return sortByFID2; }
            set { sortByFID2 = value; }
        }

        public SortOrder SortOrder2
        {
            get { return sortOrder2; }
            set { sortOrder2 = value; }
        }

        public string PostDownloadScript
        {
            get { return postDownloadScript; }
            set { postDownloadScript = value; }
        }

        /// <summary>
        /// The name, as the profile list shows it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
