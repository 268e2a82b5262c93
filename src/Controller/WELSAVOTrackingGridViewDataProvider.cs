/*
 * Keeps tracking records for each registered grid view, keyed by the view's UniqueViewID, and
 * serves cell values and colours from them. Each record is a dictionary from field ID to value. A
 * view's rows are filled newest first from today's data, and live records are added as the
 * tracking instrument raises NewTrackingRecord. A business-done view also folds those rows into
 * per-price volume buckets and merges in ten quote price levels with their quantities. A view must
 * be registered before its instrument is changed, its data is loaded or its cells are read, since
 * each call looks the view up by ID; many failures are logged to the console instead of thrown.
 */
using System;
using System.Collections.Generic;
using FenneDor.View.CustomControls;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Data.Market;
using System.Drawing;
using FenneDor.Globals;
using FenneDor.Commons.Events;
using FenneDor.Commons.Exceptions;

namespace FenneDor.Controller
{
	class WELSAVOTrackingGridViewDataProvider
	{
		/// <summary>
		/// Keyed by UniqueViewID. Because Dictionary.Add is used, registering the same ID twice
		/// throws, and Unregister does not remove the entry.
		/// </summary>
		private Dictionary<int, TrackingGridViewInfo> trackingGridViewInfoList = new Dictionary<int, TrackingGridViewInfo>();

		/// <summary>
		/// Holds one view's newest-first list of records and its subscription to the tracking
		/// instrument's new-record event.
		/// </summary>
		public class TrackingGridViewInfo
		{
			public WELSAVOTrackingDataGridView gridView;
			/// <summary>
			/// Stays null until Instrument is set. While it is null, GenerateRows and
			/// LoadHistoricalTracking clear rows first and then hit a null reference, which their
			/// catch blocks log, so the rows stay empty.
			/// </summary>
			protected TrackingInstrument trackingInstrument = null;

			/// <summary>
			/// Returns the live list that the handler, loaders and GenerateRows change, not a
			/// snapshot.
			/// </summary>
			public List<Dictionary<int, Object>> Rows
			{
				get
				{
					return rows;
				}
			}

			/// <summary>
			/// The setter detaches from the previous instrument before attaching to the new one, so
			/// one view never gets records from two instruments. It then rebuilds the rows. The
			/// getter reads the grid view's own Instrument, not the value passed here.
			/// </summary>
			public virtual Instrument Instrument
			{
				set
				{
					if (trackingInstrument != null)
					{
						trackingInstrument.NewTrackingRecord -= trackingInstrument_NewTrackingRecord;
					}

					if (value != null)
					{
						trackingInstrument = WELSAVOGlobals.trackingDataManager.GetTrackingInstrument(value);
						trackingInstrument.NewTrackingRecord += trackingInstrument_NewTrackingRecord;
					}
					else
					{
						trackingInstrument = null;
					}
					GenerateRows();
				}
				get
				{
					return gridView.Instrument;
				}
			}

			/// <summary>
			/// Inserting at index 0 keeps rows newest first. Only a view whose exact type is
			/// WELSAVOTrackingDataGridView is told to add a row. A business-done view still gets
			/// the record in rows, but its aggregates change only when they are regenerated.
			/// </summary>
			private void trackingInstrument_NewTrackingRecord(object sender, EventArgs e)
			{
				NewTrackingRecordEventArgs args = (NewTrackingRecordEventArgs)e;
				Dictionary<int, Object> record = args.TrackingRecord;
				rows.Insert(0, record);
				// if gridview is not of type BuisinessDone
				if (gridView.GetType() == typeof(WELSAVOTrackingDataGridView))
				{
					gridView.AddRow(Rows.Count);
				}
			}

			/// <summary>
			/// Ordered newest first by both the live handler and GenerateRows.
			/// </summary>
			protected List<Dictionary<int, Object>> rows = new List<Dictionary<int, object>>();

			public TrackingGridViewInfo(WELSAVOTrackingDataGridView gridView)
			{
				this.gridView = gridView;
			}

			/// <summary>
			/// Clears the rows and detaches the handler. The dictionary entry and grid reference
			/// remain.
			/// </summary>
			public virtual void Unregister()
			{
				rows.Clear();

				// we have to unregister from new tracking data event
				if (trackingInstrument != null)
				{
					trackingInstrument.NewTrackingRecord -= trackingInstrument_NewTrackingRecord;
				}

			}

			/// <summary>
			/// Dates must be yyyyMMdd. If parsing fails, the rows are already cleared and the error
			/// is logged. The loop walks from toDate back to fromDate, and each day's records go at
			/// index i, the count before that day. Inserting them all at the same index reverses
			/// each day's order. Example: day D2 gives [a,b] and the earlier day D1 gives [c].
			/// After D2 rows are [b,a] and i is 2; after D1 rows are [b,a,c]. If toDate is before
			/// fromDate, rows end up empty and no refresh happens.
			/// </summary>
			public void LoadHistoricalTracking(String fromDate, String toDate)
			{
				try
				{
					rows.Clear();

					DateTime toDateTime = DateTime.ParseExact(toDate, "yyyyMMdd", null);
					DateTime fromDateTime = DateTime.ParseExact(fromDate, "yyyyMMdd", null);

					bool needsToUpdate = false;

					if (toDateTime >= fromDateTime)
					{
						int i = 0;
						for (DateTime day = toDateTime; day >= fromDateTime; day = day.AddDays(-1))
						{
							// Timed per day. A day that takes more than a second refreshes the
							// grid at once and clears the pending flag. Faster days set the flag
							// so that one refresh runs after the loop.
							DateTime dt = DateTime.Now;
							IList<Dictionary<int, object>> rcds = trackingInstrument.GetTrackingDataForDay(day);
							for (int j = 0; j < rcds.Count; ++j)
							{
								rows.Insert(i, rcds[j]);
							}
							i = rows.Count;

							if (DateTime.Now.Subtract(dt).TotalMilliseconds > 1000)
							{
								gridView.Refresh();
								needsToUpdate = false;
							}
							else
							{
								needsToUpdate = true;
							}
						}
					}
					if (needsToUpdate)
					{
						gridView.Refresh();
					}
				}
				catch (Exception e1)
				{
					WELSAVOExceptions.LogToConsole(e1);
				}
			}

			/// <summary>
			/// Inserting each of today's records at index 0 reverses their order: [a,b,c] becomes
			/// [c,b,a].
			/// </summary>
			public virtual void GenerateRows()
			{
				try
				{
					rows.Clear();

					IList<Dictionary<int, object>> rcds = trackingInstrument.GetTrackingDataForDay(DateTime.Today);
					for (int i = 0; i < rcds.Count; ++i)
					{
						rows.Insert(0, rcds[i]);
					}
				}
				catch (Exception e)
				{
					WELSAVOExceptions.LogToConsole(e);
				}
			}
		}

		/// <summary>
		/// Aggregate for one price. It holds quantity traded within the last day, hour and five
		/// minutes, the part of the day flagged "Y" in field 805, and buySellQty. buySellQty is
		/// positive when the price matches a pB level and negative when it matches a pS level.
		/// </summary>
		class BusinessDoneDataUnit
		{
			public float price;
			public int day;
			public int hour;
			public int fiveMinutes;
			public int buySellQty;
			public int ommtVol;

			public BusinessDoneDataUnit(float price)
			{
				this.price = price;
				this.day = 0;
				this.hour = 0;
				this.fiveMinutes = 0;
				this.buySellQty = 0;
				this.ommtVol = 0;
			}
		}

		class BusinessDoneGridViewInfo : TrackingGridViewInfo
		{
			/// <summary>
			/// A SortedDictionary keeps businessDoneRows in ascending price order. Prices are
			/// matched by exact float equality.
			/// </summary>
			private SortedDictionary<float, BusinessDoneDataUnit> businessDoneMap = new SortedDictionary<float, BusinessDoneDataUnit>();
			public List<BusinessDoneDataUnit> businessDoneRows = new List<BusinessDoneDataUnit>();

			public BusinessDoneGridViewInfo(WELSAVOBusinessDoneDataGridView gridView)
				: base(gridView)
			{
			}

			public List<BusinessDoneDataUnit> BusinessDoneRows
			{
				get
				{
					return businessDoneRows;
				}
			}

			/// <summary>
			/// The base rebuild must run first, because the aggregation reads the rows it produces.
			/// </summary>
			public override void GenerateRows()
			{
				base.GenerateRows();
				GenerateBusinessDoneRows();
			}

			/// <summary>
			/// Returns without touching businessDoneRows when the grid view has no instrument. The
			/// ten pB/pS prices and ten qB/qS quantities are read from the instrument once and used
			/// as float and int below.
			/// </summary>
			public void GenerateBusinessDoneRows()
			{
				if (Instrument == null)
				{
					return;
				}

				object pB1 = WELSAVOGlobals.definitions.GetFieldValue(2, Instrument);
				object pB2 = WELSAVOGlobals.definitions.GetFieldValue(25, Instrument);
				object pB3 = WELSAVOGlobals.definitions.GetFieldValue(27, Instrument);
				object pB4 = WELSAVOGlobals.definitions.GetFieldValue(29, Instrument);
				object pB5 = WELSAVOGlobals.definitions.GetFieldValue(31, Instrument);
				object pS1 = WELSAVOGlobals.definitions.GetFieldValue(3, Instrument);
				object pS2 = WELSAVOGlobals.definitions.GetFieldValue(26, Instrument);
				object pS3 = WELSAVOGlobals.definitions.GetFieldValue(28, Instrument);
				object pS4 = WELSAVOGlobals.definitions.GetFieldValue(30, Instrument);
				object pS5 = WELSAVOGlobals.definitions.GetFieldValue(32, Instrument);

				object qB1 = WELSAVOGlobals.definitions.GetFieldValue(202, Instrument);
				object qB2 = WELSAVOGlobals.definitions.GetFieldValue(225, Instrument);
				object qB3 = WELSAVOGlobals.definitions.GetFieldValue(227, Instrument);
				object qB4 = WELSAVOGlobals.definitions.GetFieldValue(229, Instrument);
				object qB5 = WELSAVOGlobals.definitions.GetFieldValue(231, Instrument);

				object qS1 = WELSAVOGlobals.definitions.GetFieldValue(203, Instrument);
				object qS2 = WELSAVOGlobals.definitions.GetFieldValue(226, Instrument);
				object qS3 = WELSAVOGlobals.definitions.GetFieldValue(228, Instrument);
				object qS4 = WELSAVOGlobals.definitions.GetFieldValue(230, Instrument);
				object qS5 = WELSAVOGlobals.definitions.GetFieldValue(232, Instrument);

				// The map is rebuilt from scratch on each call, so volumes are never counted twice
				// across calls.
				businessDoneMap.Clear();

				for (int i = 0; i < rows.Count; ++i)
				{
					Dictionary<int, Object> row = rows[i];
					// Rows lacking price (1), quantity (201) or time (401), or whose time does not
					// parse, cannot be bucketed and are skipped.
					if (!row.ContainsKey(1) || !row.ContainsKey(201) || !row.ContainsKey(401))
					{
						continue;
					}

					float price = (float)row[1];
					int qty = (int)row[201];
					string datetime = row[401].ToString();
					DateTime tradeTime;
					// A six-digit HHmmss value parses onto today's date, so it is measured from
					// today's midnight.
					if (!DateTime.TryParseExact(datetime, new string[] { "yyyyMMddHHmmss", "HHmmss" }, null, System.Globalization.DateTimeStyles.None, out tradeTime))
					{
						continue;
					}
					// Only a value of exactly "Y" adds to ommtVol, and only for trades within the
					// day window.
					string ommt = "N";
					if (row.ContainsKey(805))
					{
						ommt = (string)row[805];
					}

					BusinessDoneDataUnit du = null;
					if (businessDoneMap.ContainsKey(price))
					{
						du = businessDoneMap[price];
					}
					else
					{
						du = new BusinessDoneDataUnit(price);
						businessDoneMap.Add(price, du);
					}

					// The windows are nested, so quantity in fiveMinutes is also in hour and day.
					// Example: a trade 30 minutes old has 18,000,000,000 ticks. That is within the
					// day and hour limits, so it counts in both, but it is over the 3,000,000,000
					// limit for five minutes. A trade time later than now gives negative ticks and
					// counts in all three.
					long ticks = DateTime.Now.Subtract(tradeTime).Ticks;
					if (ticks <= 864000000000L) // 1 day
					{
						du.day += qty;
						if (ommt == "Y")
						{
							du.ommtVol += qty;
						}
					}
					if (ticks <= 36000000000L) // 1 hour
					{
						du.hour += qty;
					}
					if (ticks <= 3000000000L) // 5 minutes
					{
						du.fiveMinutes += qty;
					}
				}

				// Each non-zero quote price with no trades gets an empty unit, so that level still
				// appears with zero volumes. A price of zero is ignored.
				if ((float)pB1 != 0 && !businessDoneMap.ContainsKey((float)pB1))
				{
					businessDoneMap.Add((float)pB1, new BusinessDoneDataUnit((float)pB1));
				}
				if ((float)pB2 != 0 && !businessDoneMap.ContainsKey((float)pB2))
				{
					businessDoneMap.Add((float)pB2, new BusinessDoneDataUnit((float)pB2));
				}
				if ((float)pB3 != 0 && !businessDoneMap.ContainsKey((float)pB3))
				{
					businessDoneMap.Add((float)pB3, new BusinessDoneDataUnit((float)pB3));
				}
				if ((float)pB4 != 0 && !businessDoneMap.ContainsKey((float)pB4))
				{
					businessDoneMap.Add((float)pB4, new BusinessDoneDataUnit((float)pB4));
				}
				if ((float)pB5 != 0 && !businessDoneMap.ContainsKey((float)pB5))
				{
					businessDoneMap.Add((float)pB5, new BusinessDoneDataUnit((float)pB5));
				}

				if ((float)pS1 != 0 && !businessDoneMap.ContainsKey((float)pS1))
				{
					businessDoneMap.Add((float)pS1, new BusinessDoneDataUnit((float)pS1));
				}
				if ((float)pS2 != 0 && !businessDoneMap.ContainsKey((float)pS2))
				{
					businessDoneMap.Add((float)pS2, new BusinessDoneDataUnit((float)pS2));
				}
				if ((float)pS3 != 0 && !businessDoneMap.ContainsKey((float)pS3))
				{
					businessDoneMap.Add((float)pS3, new BusinessDoneDataUnit((float)pS3));
				}
				if ((float)pS4 != 0 && !businessDoneMap.ContainsKey((float)pS4))
				{
					businessDoneMap.Add((float)pS4, new BusinessDoneDataUnit((float)pS4));
				}
				if ((float)pS5 != 0 && !businessDoneMap.ContainsKey((float)pS5))
				{
					businessDoneMap.Add((float)pS5, new BusinessDoneDataUnit((float)pS5));
				}

				// Every unit is new on each call, so a price matching none of the ten levels keeps
				// buySellQty at 0. A price equal to both a pB and a pS level takes the pB
				// quantity, because the pB checks come first.
				businessDoneRows.Clear();

				foreach (BusinessDoneDataUnit du in businessDoneMap.Values)
				{
					if (du.price == (float)pB1)
					{
						du.buySellQty = (int)qB1;
					}
					else if (du.price == (float)pB2)
					{
						du.buySellQty = (int)qB2;
					}
					else if (du.price == (float)pB3)
					{
						du.buySellQty = (int)qB3;
					}
					else if (du.price == (float)pB4)
					{
						du.buySellQty = (int)qB4;
					}
					else if (du.price == (float)pB5)
					{
						du.buySellQty = (int)qB5;
					}
					else if (du.price == (float)pS1)
					{
						du.buySellQty = -(int)qS1;
					}
					else if (du.price == (float)pS2)
					{
						du.buySellQty = -(int)qS2;
					}
					else if (du.price == (float)pS3)
					{
						du.buySellQty = -(int)qS3;
					}
					else if (du.price == (float)pS4)
					{
						du.buySellQty = -(int)qS4;
					}
					else if (du.price == (float)pS5)
					{
						du.buySellQty = -(int)qS5;
					}

					businessDoneRows.Add(du);
				}
			}
		}

		/// <summary>
		/// Exposes the live dictionary, not a copy.
		/// </summary>
		public Dictionary<int, TrackingGridViewInfo> TrackingGridViewInfoList
		{
			get
			{
				return trackingGridViewInfoList;
			}
		}

		/// <summary>
		/// Dispatches on the exact runtime type. A view of any other type is not registered, and
		/// later lookups for it throw or are logged.
		/// </summary>
		public void RegisterGridView(WELSAVOTrackingDataGridView gridView)
		{
			if (gridView.GetType() == typeof(WELSAVOTrackingDataGridView))
			{
				RegisterTrackingGridView(gridView);
			}
			else if (gridView.GetType() == typeof(WELSAVOBusinessDoneDataGridView))
			{
				RegisterBusinessDoneGridView((WELSAVOBusinessDoneDataGridView)gridView);
			}
		}

		/// <summary>
		/// Skips views that are disposed or being disposed. The inner try lets one failing view not
		/// stop the rest. Business-done entries also rebuild their aggregates through the virtual
		/// GenerateRows.
		/// </summary>
		public void RegenerateAllTrackingRows()
		{
			try
			{
				foreach (TrackingGridViewInfo info in trackingGridViewInfoList.Values)
				{
					try
					{
						if (info.gridView != null && !info.gridView.IsDisposed && !info.gridView.Disposing)
						{
							info.GenerateRows();
						}
					}
					catch (Exception e)
					{
						WELSAVOExceptions.LogToConsole(e);
					}
				}
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		/// <summary>
		/// Throws if the ID is already registered; nothing here catches it.
		/// </summary>
		public void RegisterTrackingGridView(WELSAVOTrackingDataGridView gridView)
		{
			TrackingGridViewInfo info = new TrackingGridViewInfo(gridView);
			trackingGridViewInfoList.Add(gridView.UniqueViewID, info);
		}

		public void RegisterBusinessDoneGridView(WELSAVOBusinessDoneDataGridView gridView)
		{
			BusinessDoneGridViewInfo info = new BusinessDoneGridViewInfo(gridView);
			trackingGridViewInfoList.Add(gridView.UniqueViewID, info);
		}

		/// <summary>
		/// An unregistered view causes a missing-key exception, which is logged instead of thrown.
		/// Setting the instrument also rebuilds the rows.
		/// </summary>
		public void ChangeInstrument(WELSAVOTrackingDataGridView gridView, Instrument instr)
		{
			try
			{
				trackingGridViewInfoList[gridView.UniqueViewID].Instrument = instr;
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		public void LoadHistoricalTrackingData(WELSAVOTrackingDataGridView gridView, String fromDate, String toDate)
		{
			try
			{
				trackingGridViewInfoList[gridView.UniqueViewID].LoadHistoricalTracking(fromDate, toDate);
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		/// <summary>
		/// No catch here, so an unregistered view throws.
		/// </summary>
		public int GetTrackingRowCount(WELSAVOTrackingDataGridView gridView)
		{
			return trackingGridViewInfoList[gridView.UniqueViewID].Rows.Count;
		}

		public int GetBusinessDoneRowCount(WELSAVOBusinessDoneDataGridView gridView)
		{
			return ((BusinessDoneGridViewInfo)trackingGridViewInfoList[gridView.UniqueViewID]).BusinessDoneRows.Count + 3; // there are three more: a blank row, the captions and the totals
		}

		/// <summary>
		/// The entry stays registered, so registering the same view ID again would throw.
		/// </summary>
		public void UnregisterTrackingGridView(WELSAVOTrackingDataGridView gridView)
		{
			trackingGridViewInfoList[gridView.UniqueViewID].Unregister();
		}

		/// <summary>
		/// Returns null for a row index out of range, a field the record lacks, or any exception.
		/// Field 401 is returned as formatted text instead of the raw value.
		/// </summary>
		public Object GetCellValue(WELSAVOTrackingDataGridView trackingGridView, int rowIndex, FieldInfo fi)
		{
			try
			{
				TrackingGridViewInfo trackingGridViewInfo = trackingGridViewInfoList[trackingGridView.UniqueViewID];
				if (rowIndex < 0 || rowIndex >= trackingGridViewInfo.Rows.Count) // rowIndex has to be at least zero, and cannot exceed list count.
				{
					return null; // return a null object as we are accessing to a non-existing rowIndex.
				}
				Dictionary<int, Object> row = trackingGridViewInfo.Rows[rowIndex];

				if (row.ContainsKey(fi.FID))
				{
					if (fi.FID == 401) // we have to do this because server returns time values in numbers, but we show in string
					{
						return GetTradeTime(row[fi.FID].ToString());
					}

					return row[fi.FID];
				}
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e);
			}

			return null;
		}

		/// <summary>
		/// A 14-character value becomes date and time. A 6-character value gets today's date,
		/// because ParseExact fills in the current date when the format has only a time. Example:
		/// "093015" becomes today's date with 09:30:15. Any other length, or a value that fails to
		/// parse, is returned unchanged.
		/// </summary>
		private string GetTradeTime(string datetime)
		{
			try
			{
				if (datetime.Length == 14)
				{
					datetime = DateTime.ParseExact(datetime, "yyyyMMddHHmmss", null).ToString("dd/MM/yyyy HH:mm:ss");
				}
				if (datetime.Length == 6)
				{
					datetime = DateTime.ParseExact(datetime, "HHmmss", null).ToString("dd/MM/yyyy HH:mm:ss");
				}
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e);
			}

			return datetime;
		}

		/// <summary>
		/// Plain tracking views return null here; only business-done views are served by column
		/// index.
		/// </summary>
		public Object GetCellValue(WELSAVOTrackingDataGridView trackingGridView, int rowIndex, int colIndex)
		{
			if (trackingGridView.GetType() == typeof(WELSAVOTrackingDataGridView))
			{
			}
			else if (trackingGridView.GetType() == typeof(WELSAVOBusinessDoneDataGridView))
			{
				return GetBusinessDoneCellValue((WELSAVOBusinessDoneDataGridView)trackingGridView, rowIndex, colIndex);
			}

			return null;
		}

		/// <summary>
		/// Row layout for n price units: rows 0 to n-1 are the units, row n is blank, row n+1 holds
		/// captions and row n+2 holds instrument totals. Example with n = 4: row 4 returns null,
		/// row 5 returns captions and row 6 returns totals. Columns with no case, and the blank
		/// row, return null.
		/// </summary>
		public Object GetBusinessDoneCellValue(WELSAVOBusinessDoneDataGridView businessDoneGridView, int rowIndex, int colIndex)
		{
			Object obj = null;

			BusinessDoneGridViewInfo info = (BusinessDoneGridViewInfo)trackingGridViewInfoList[businessDoneGridView.UniqueViewID];
			if (info.Instrument == null || rowIndex < 0 || rowIndex >= info.BusinessDoneRows.Count + 3)
			{
				return null;
			}
			if (rowIndex < info.BusinessDoneRows.Count)
			{
				BusinessDoneDataUnit du = info.BusinessDoneRows[rowIndex];
				switch (colIndex)
				{
					case 0:
						obj = du.price;
						break;
					case 1:
						// Day volume without the "Y"-flagged part. Example: day 500 and ommtVol
						// 120 give 380.
						obj = du.day - du.ommtVol;
						break;
					case 2:
						obj = du.ommtVol;
						break;
					case 3:
						obj = du.day;
						break;
					case 4:
						obj = du.hour;
						break;
					case 5:
						obj = du.fiveMinutes;
						break;
					case 6:
						obj = du.buySellQty;
						break;
				}
			}
			else
			{
				if (rowIndex == info.BusinessDoneRows.Count + 1)
				// this is the row that show captions for the most bottom row.
				{
					if (colIndex == 0)
					{
						return "Avg.Price";
					}
					else if (colIndex == 1)
					{
						return "Total NVol";
					}
					else if (colIndex == 2)
					{
						return "Total OMMTVol";
					}
					else if (colIndex == 3)
					{
						return "Total TVol";
					}
				}
				else if (rowIndex == info.BusinessDoneRows.Count + 2)
				// this is the row that show values for the most bottom row.
				{
					if (colIndex == 0)
					{
						return WELSAVOGlobals.definitions.GetFieldValue(11, info.Instrument);
					}
					else if (colIndex == 1)
					{
						return WELSAVOGlobals.definitions.GetFieldValue(223, info.Instrument);
					}
					else if (colIndex == 2)
					{
						return WELSAVOGlobals.definitions.GetFieldValue(222, info.Instrument);
					}
					else if (colIndex == 3)
					{
						return WELSAVOGlobals.definitions.GetFieldValue(204, info.Instrument);
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// Recomputes the buckets from the current rows without re-reading today's data, so the
		/// time windows are measured against the current clock.
		/// </summary>
		internal void RegenerateBusinssDone(WELSAVOBusinessDoneDataGridView gridView)
		{
			try
			{
				((BusinessDoneGridViewInfo)trackingGridViewInfoList[gridView.UniqueViewID]).GenerateBusinessDoneRows();
			}
			catch (Exception e)
			{
				WELSAVOExceptions.LogToConsole(e);
			}
		}

		/// <summary>
		/// Starts from the grid's default fore colour. White is used only if reading that colour
		/// throws. Any exception is swallowed, and whatever colour was set so far is returned.
		/// </summary>
		internal Color GetColor(WELSAVOTrackingDataGridView gridView, int rowIndex, FieldInfo fieldInfo)
		{
			Color clr = Color.White;
			try
			{
				clr = gridView.DefaultCellStyle.ForeColor;
				TrackingGridViewInfo trackingGridViewInfo = trackingGridViewInfoList[gridView.UniqueViewID];

				if (rowIndex < 0 || rowIndex >= trackingGridViewInfo.Rows.Count) // rowIndex has to be at least zero, and cannot exceed list count.
				{
					return clr; // return the default color as we are accessing to a non-existing rowIndex.
				}

				Dictionary<int, Object> row = trackingGridViewInfo.Rows[rowIndex];

				if (row.ContainsKey(fieldInfo.FID))
				{
					// Field 9 is coloured by its own sign: below zero is down, above zero is up,
					// and zero is unchanged.
					if (fieldInfo.FID == 9)
					{
						float change = (float)row[fieldInfo.FID];
						if (change < 0)
						{
							return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
						}
						else if (change > 0)
						{
							return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
						}
						else
						{
							return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
						}
					}
					else if (fieldInfo.FID < 200 && row.ContainsKey(9) && row.ContainsKey(1))
					{
						float change = (float)row[9];
						float lastPrice = (float)row[1];
						// The reference value is the price before the change. Example: row[1] is
						// 10.5 and change is 0.5, so prevVal is 10.0. A value of 10.2 in field 2,
						// 3, 5 or 6 then gets the up colour. Other fields below 200 keep the
						// default colour.
						float prevVal = lastPrice - change;

						if (fieldInfo.FID == 1)
						{
							if (change < 0)
							{
								return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
							}
							else if (change > 0)
							{
								return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
							}
							else
							{
								return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
							}
						}
						else if (fieldInfo.FID == 2 || fieldInfo.FID == 3 || fieldInfo.FID == 5 || fieldInfo.FID == 6)
						{
							float value = (float)row[fieldInfo.FID];
							if (value < prevVal)
							{
								return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
							}
							else if (value > prevVal)
							{
								return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
							}
							else
							{
								return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
							}
						}
					}
					else if (fieldInfo.FID == 201)
					{
						// A quantity cell whose record has field 805 equal to "Y" gets the
						// unchanged colour.
						if (row.ContainsKey(805))
						{
							if (row[805] != null)
							{
								if ((string)row[805] == "Y")
								{
									return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
								}
							}
						}
					}
				}
			}
			catch
			{
			}

			return clr;
		}
	}
}
