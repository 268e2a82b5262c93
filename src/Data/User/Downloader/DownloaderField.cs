/*
 * Describes one field of a downloader layout: a field definition paired with a size and a spaces
 * count, with the definition either passed in directly or looked up by field id.
 */
using FenneDor.Globals;
using FenneDor.Config.FieldDefinitions;

namespace FenneDor.Data.User.Downloader
{
	public class DownloaderField
	{
		FieldInfo fieldInfo;
		int size;
		int spaces;

        public DownloaderField(int fid, int size, int spaces)
        {
            // Only the first feed field list is searched, and an unknown fid leaves fieldInfo null
            // while size and spaces are still stored.
            if (WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields.ContainsKey(fid))
                fieldInfo = WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[fid];

            this.size = size;
            this.spaces = spaces;
        }

        public DownloaderField(FieldInfo fi, int size, int spaces)
        {
            this.fieldInfo = fi;
            this.size = size;
            this.spaces = spaces;
        }

		public FieldInfo FieldInfo
		{
			get { return fieldInfo; }
			set { fieldInfo = value; }
		}

		public int Size
		{
			get { return size; }
			set { size = value; }
		}

        public int Spaces
        {
            get { return spaces; }
            set { spaces = value; }
        }
	}
}
