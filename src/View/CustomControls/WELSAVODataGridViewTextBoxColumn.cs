using System;
using System.Windows.Forms;

using FenneDor.Config;
using FenneDor.Commons.Exceptions;
using FenneDor.Globals;

namespace FenneDor.View.CustomControls
{
	/// <summary>
	/// Summary description for WELSAVODataGridViewTextBoxColumn.
	/// </summary>
	public class WELSAVODataGridViewTextBoxColumn : DataGridViewTextBoxColumn
	{
		/// <summary>
		/// Metadata for this column, looked up once at construction by market ID and field ID.
		/// </summary>
		private Config.FieldDefinitions.FieldInfo fieldInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="WELSAVODataGridViewTextBoxColumn"/> class.
		/// </summary>
		/// <param name="marketID">The market ID.</param>
		/// <param name="fid">The fid.</param>
		public WELSAVODataGridViewTextBoxColumn(int marketID, int fid)
		{
			try
			{
				// If the lookup fails, both IDs are logged and fieldInfo keeps its default value,
				// which the properties below then read.
				fieldInfo = WELSAVOGlobals.definitions.FeedFieldsInfoList[marketID].Fields[fid];
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e, "MarketID:" + marketID + ", FID:" + fid);
			}
		}

		/// <summary>
		/// Gets the FID.
		/// </summary>
		/// <value>The FID.</value>
		public int FID
		{
			get{return fieldInfo.FID;}
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get{return fieldInfo.Name;}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <value>The type of the data.</value>
		public Type DataType
		{
			get{return fieldInfo.DataType;}
		}

		/// <summary>
		/// Gets the FID info.
		/// </summary>
		/// <value>The FID info.</value>
		public Config.FieldDefinitions.FieldInfo FieldInfo
		{
			get{return fieldInfo;}
		}
	}
}
