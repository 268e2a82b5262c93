/*
 * Holds the settings of one grid column: the FID it shows, its header text and its width, all
 * freely settable.
 */
using FenneDor.Commons.Exceptions;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Controller;
using FenneDor.Data.Market;
using FenneDor.Utils;

namespace FenneDor.Config.GridViewDefinitions {
	public class StdDataGridViewColumnInfo {
		private int fid = -1;

		private string headerText = "";

		private int width = 0;

		public StdDataGridViewColumnInfo(
			int fid, string headerText, int width) {
			this.fid = fid;
			this.headerText = headerText;
			this.width = width;
		}

		/// <summary>
		/// Each read of this property builds a new, separate copy with the same FID, header text
		/// and width. Editing the copy leaves this column unchanged.
		/// </summary>
		public StdDataGridViewColumnInfo Clone {
			get {
				StdDataGridViewColumnInfo clone
					= new StdDataGridViewColumnInfo(0, "", 0);
				clone.FID = this.FID;
				clone.headerText = this.headerText;
				clone.Width = this.Width;
				return clone;
			}
		}

		public int FID {
			get { return fid; }
			set { fid = value;  }
		}

		public string HeaderText {
			get { return headerText; }
			set { headerText = value;  }
		}

		public int Width {
			get { return width; }
			set { width = value;  }
		}
	}
}
