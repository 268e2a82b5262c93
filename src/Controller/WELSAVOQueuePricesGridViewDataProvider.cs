/*
 * Keeps the state behind market-depth grids. A per-grid QueuePricesDataGridViewInfo holds the
 * instrument being shown and passes that instrument's BlinkCell events on to the grid. Two fixed
 * tables translate between grid cells and field IDs: GetCellValue and GetColor go from cell to
 * FID, while blink handling goes from FID to cell. The grid calls GetCellValue and GetColor for
 * each cell as it paints, and ChangeInstrument swaps the instrument and refreshes the grid.
 * RegisterQueuePricesGridView must come before any other call for a grid, and
 * UnregisterQueuePricesGridView detaches the grid from its instrument's blinks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using FenneDor.Config.FieldDefinitions;
using FenneDor.Data.Market;
using FenneDor.Commons.Events;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;
using FenneDor.View.CustomControls;
using FenneDor.Globals;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;

namespace FenneDor.Controller
{
    /// <summary>
    /// Serves cell values and text colours for market-depth grids, keyed by each grid's
    /// UniqueViewID. Rows 0-4 are the five Best levels, row 6 is a caption row and row 7 holds the
    /// summary values. Row 5 and any column above 4 come back null and, outside row 6, in the
    /// default colour.
    /// </summary>
    class WELSAVOQueuePricesGridViewDataProvider
    {
        /// <summary>
        /// Maps row index to a column-to-FID table. Only rows 0-4 and 7 have entries, and only row
        /// 7 uses column 0. The lookups in GetCellValue and GetColor sit behind range checks, so
        /// they never ask for a missing key.
        /// </summary>
        Dictionary<Int32, Dictionary<Int32, int>> queuePricesIndexToFIDMap = new Dictionary<Int32, Dictionary<Int32, int>>();
        /// <summary>
        /// The inverse of the table above, mapping FID to grid cell, read when a cell blinks. Both
        /// tables, and the row-7 switches in GetCellValue and GetColor, list the same FIDs and must
        /// be changed together.
        /// </summary>
        Dictionary<int, Cell> queuePricesFIDToIndexMap = new Dictionary<int, Cell>();
        public Dictionary<int, Cell> QueuePricesFIDToIndexMap
        {
            get { return queuePricesFIDToIndexMap; }
        }


        /// <summary>
        /// One info per registered grid, keyed by UniqueViewID.
        /// </summary>
        Dictionary<int, QueuePricesDataGridViewInfo> queuePricesDataGridViewInfoList = new Dictionary<int, QueuePricesDataGridViewInfo>();

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so listing a FID twice in either table makes
        /// construction fail. Example: FID 28 is row 2, column 3 in both directions.
        /// </summary>
        public WELSAVOQueuePricesGridViewDataProvider()
        {
            queuePricesIndexToFIDMap.Add(0, new Dictionary<int, int>());
            queuePricesIndexToFIDMap.Add(1, new Dictionary<int, int>());
            queuePricesIndexToFIDMap.Add(2, new Dictionary<int, int>());
            queuePricesIndexToFIDMap.Add(3, new Dictionary<int, int>());
            queuePricesIndexToFIDMap.Add(4, new Dictionary<int, int>());
            queuePricesIndexToFIDMap.Add(7, new Dictionary<int, int>());

            queuePricesIndexToFIDMap[0].Add(1, 202);
            queuePricesIndexToFIDMap[0].Add(2, 2);
            queuePricesIndexToFIDMap[0].Add(3, 3);
            queuePricesIndexToFIDMap[0].Add(4, 203);

            queuePricesIndexToFIDMap[1].Add(1, 225);
            queuePricesIndexToFIDMap[1].Add(2, 25);
            queuePricesIndexToFIDMap[1].Add(3, 26);
            queuePricesIndexToFIDMap[1].Add(4, 226);

            queuePricesIndexToFIDMap[2].Add(1, 227);
            queuePricesIndexToFIDMap[2].Add(2, 27);
            queuePricesIndexToFIDMap[2].Add(3, 28);
            queuePricesIndexToFIDMap[2].Add(4, 228);

            queuePricesIndexToFIDMap[3].Add(1, 229);
            queuePricesIndexToFIDMap[3].Add(2, 29);
            queuePricesIndexToFIDMap[3].Add(3, 30);
            queuePricesIndexToFIDMap[3].Add(4, 230);

            queuePricesIndexToFIDMap[4].Add(1, 231);
            queuePricesIndexToFIDMap[4].Add(2, 31);
            queuePricesIndexToFIDMap[4].Add(3, 32);
            queuePricesIndexToFIDMap[4].Add(4, 232);

            queuePricesIndexToFIDMap[7].Add(0, 4);
            queuePricesIndexToFIDMap[7].Add(1, 1);
            queuePricesIndexToFIDMap[7].Add(2, 7);
            queuePricesIndexToFIDMap[7].Add(3, 9);
            queuePricesIndexToFIDMap[7].Add(4, 204);

            queuePricesFIDToIndexMap.Add(202, new Cell(0, 1));
            queuePricesFIDToIndexMap.Add(2, new Cell(0, 2));
            queuePricesFIDToIndexMap.Add(3, new Cell(0, 3));
            queuePricesFIDToIndexMap.Add(203, new Cell(0, 4));

            queuePricesFIDToIndexMap.Add(225, new Cell(1, 1));
            queuePricesFIDToIndexMap.Add(25, new Cell(1, 2));
            queuePricesFIDToIndexMap.Add(26, new Cell(1, 3));
            queuePricesFIDToIndexMap.Add(226, new Cell(1, 4));

            queuePricesFIDToIndexMap.Add(227, new Cell(2, 1));
            queuePricesFIDToIndexMap.Add(27, new Cell(2, 2));
            queuePricesFIDToIndexMap.Add(28, new Cell(2, 3));
            queuePricesFIDToIndexMap.Add(228, new Cell(2, 4));

            queuePricesFIDToIndexMap.Add(229, new Cell(3, 1));
            queuePricesFIDToIndexMap.Add(29, new Cell(3, 2));
            queuePricesFIDToIndexMap.Add(30, new Cell(3, 3));
            queuePricesFIDToIndexMap.Add(230, new Cell(3, 4));

            queuePricesFIDToIndexMap.Add(231, new Cell(4, 1));
            queuePricesFIDToIndexMap.Add(31, new Cell(4, 2));
            queuePricesFIDToIndexMap.Add(32, new Cell(4, 3));
            queuePricesFIDToIndexMap.Add(232, new Cell(4, 4));

            queuePricesFIDToIndexMap.Add(4, new Cell(7, 0));
            queuePricesFIDToIndexMap.Add(1, new Cell(7, 1));
            queuePricesFIDToIndexMap.Add(7, new Cell(7, 2));
            queuePricesFIDToIndexMap.Add(9, new Cell(7, 3));
            queuePricesFIDToIndexMap.Add(204, new Cell(7, 4));
        }

        public Dictionary<int, QueuePricesDataGridViewInfo> QueuePricesDataGridViewInfoList
        {
            get { return queuePricesDataGridViewInfoList; }
        }

        /// <summary>
        /// Add throws ArgumentException if a grid with the same UniqueViewID is already registered.
        /// The new info looks up its instrument and subscribes to its blinks straight away.
        /// </summary>
        public void RegisterQueuePricesGridView(WELSAVOQueuePricesDataGridView queuePricesGridView)
        {
            QueuePricesDataGridViewInfo queuePricesGridViewInfo = new QueuePricesDataGridViewInfo(queuePricesGridView);
            queuePricesDataGridViewInfoList.Add(queuePricesGridView.UniqueViewID, queuePricesGridViewInfo);
        }

        public void UnregisterQueuePricesGridView(WELSAVOQueuePricesDataGridView queuePricesGridView)
        {
            // Throws KeyNotFoundException for an unregistered grid. Dispose runs before removal,
            // so the instrument stops raising blinks into this grid.
            QueuePricesDataGridViewInfo queuePricesGridViewInfo = queuePricesDataGridViewInfoList[queuePricesGridView.UniqueViewID];
            queuePricesGridViewInfo.Dispose();
            queuePricesDataGridViewInfoList.Remove(queuePricesGridView.UniqueViewID);
        }

        public void ChangeInstrument(WELSAVOQueuePricesDataGridView queuePricesGridView, Instrument instr)
        {
            QueuePricesDataGridViewInfo queuePricesGridViewInfo = queuePricesDataGridViewInfoList[queuePricesGridView.UniqueViewID];
            // The setter ignores null, so passing null leaves the previous instrument on show.
            queuePricesGridViewInfo.Instrument = instr;
        }

        public object GetCellValue(WELSAVOQueuePricesDataGridView queuePricesGridView, int rowIndex, int colIndex)
        {
            try
            {
                object retVal = null;
                QueuePricesDataGridViewInfo queuePricesGridViewInfo = queuePricesDataGridViewInfoList[queuePricesGridView.UniqueViewID];

                // The order of the branches matters. Row 6 captions need no instrument, row 7
                // needs one, and column 0 labels are checked before the Best values. Without an
                // instrument, row 7 falls through to the later branches, which give null for it.
                if (rowIndex == 6)
                {
                    switch (colIndex)
                    {
                        case 0:
                            retVal = "Open";
                            break;
                        case 1:
                            retVal = "Last";
                            break;
                        case 2:
                            retVal = "Prev";
                            break;
                        case 3:
                            retVal = "Change";
                            break;
                        case 4:
                            retVal = "Vol";
                            break;
                    }
                }
                else if (rowIndex == 7 && queuePricesGridViewInfo.Instrument != null)
                {
                    // Summary cells return the field definitions' display value, while the Best
                    // cells below return the raw field value.
                    switch (colIndex)
                    {
                        case 0:
                            retVal = WELSAVOGlobals.definitions.GetFieldDisplayValue(4, queuePricesGridViewInfo.Instrument);
                            break;
                        case 1:
                            retVal = WELSAVOGlobals.definitions.GetFieldDisplayValue(1, queuePricesGridViewInfo.Instrument);
                            break;
                        case 2:
                            retVal = WELSAVOGlobals.definitions.GetFieldDisplayValue(7, queuePricesGridViewInfo.Instrument);
                            break;
                        case 3:
                            retVal = WELSAVOGlobals.definitions.GetFieldDisplayValue(9, queuePricesGridViewInfo.Instrument);
                            break;
                        case 4:
                            retVal = WELSAVOGlobals.definitions.GetFieldDisplayValue(204, queuePricesGridViewInfo.Instrument);
                            break;
                    }
                }

                else if (colIndex == 0)
                {
                    switch (rowIndex)
                    {
                        case 0:
                            retVal = "Best 1";
                            break;
                        case 1:
                            retVal = "Best 2";
                            break;
                        case 2:
                            retVal = "Best 3";
                            break;
                        case 3:
                            retVal = "Best 4";
                            break;
                        case 4:
                            retVal = "Best 5";
                            break;
                    }
                }
                // finally we can return the values
                else if (rowIndex >= 0 && rowIndex <= 4 && colIndex >= 1 && colIndex <= 4)
                {
                    // With no instrument a Best cell shows 0 rather than blank. A field the
                    // instrument lacks gives null.
                    int fid = queuePricesIndexToFIDMap[rowIndex][colIndex];
                    if (queuePricesGridViewInfo.Instrument == null)
                    {
                        return 0;
                    }
                    if (queuePricesGridViewInfo.Instrument.Fields.ContainsKey(fid))
                    {
                        retVal = queuePricesGridViewInfo.Instrument.Fields[fid];
                    }
                }

                return retVal;
            }
            catch (Exception ex)
            {
                // An unregistered grid's KeyNotFoundException also ends up here and yields null.
                WELSAVOExceptions.LogToConsole(ex);
                return null;
            }
        }

        /// <summary>
        /// Colours values against the previous close. Row-6 captions get the back colour, as that
        /// row is inverted; Best labels keep the default colour, and on any failure the default fore
        /// colour is returned.
        /// </summary>
        public Color GetColor(WELSAVOQueuePricesDataGridView queuePricesGridView, int rowIndex, int colIndex)
        {
            Color retVal = queuePricesGridView.DefaultCellStyle.ForeColor;
            try
            {
                QueuePricesDataGridViewInfo queuePricesGridViewInfo = queuePricesDataGridViewInfoList[queuePricesGridView.UniqueViewID];


                // Without an instrument every cell gets the default fore colour, row-6 captions
                // included, because this check comes before the row-6 test.
                if (queuePricesGridViewInfo.Instrument == null)
                {
                    return retVal;
                }

                // Stays 0 for row 5, for Best labels and for cells out of range. Zero fails the
                // colour test, so those cells keep the default colour.
                int Fid = 0;

                if (rowIndex == 6)
                {
                    // Row 6 is drawn inverted, so the back colour keeps its captions readable.
                    return queuePricesGridView.DefaultCellStyle.BackColor;
                }

                else if (rowIndex == 7)
                {
                    // Uses the same five FIDs, in the same column order, as the row-7 branch of
                    // GetCellValue.
                    switch (colIndex)
                    {
                        case 0:
                            Fid = 4;
                            break;
                        case 1:
                            Fid = 1;
                            break;
                        case 2:
                            Fid = 7;
                            break;
                        case 3:
                            Fid = 9;
                            break;
                        case 4:
                            Fid = 204;
                            break;
                    }
                }
                else if (colIndex == 0)
                {
                    // no need to process colIndex 0
                }
                else if (rowIndex >= 0 && rowIndex <= 4 && colIndex >= 1 && colIndex <= 4)
                {
                    Fid = queuePricesIndexToFIDMap[rowIndex][colIndex];
                }

                // finally color the text
                if (Fid > 0 && Fid < 7 || Fid == 9 || (Fid >= 14 && Fid <= 17) || (Fid >= 25 && Fid <= 32) || Fid == 11)
                {
                    // Because && binds tighter than ||, the test above accepts 1-6, 9, 14-17,
                    // 25-32 or 11. In this grid that covers Best columns 2 and 3 (FIDs 2, 3 and
                    // 25-32) and row 7 columns 0, 1 and 3 (FIDs 4, 1 and 9). Best columns 1 and 4,
                    // and row 7 columns 2 and 4, keep the default colour. Example: row 2, column 3
                    // gives FID 28, which is coloured by the sign of its comparison with the
                    // previous close.
                    int compare = WELSAVODataUtils.GetPriceComparisonWithPrevClose(queuePricesGridViewInfo.Instrument, Fid);

                    if (compare > 0)
                    {
                        return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UpColor;
                    }
                    else if (compare < 0)
                    {
                        return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.DownColor;
                    }
                    else
                    {
                        return WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle.UnchColor;
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }

            return retVal;
        }


        /// <summary>
        /// Ties one grid to the instrument it shows and holds at most one BlinkCell subscription at
        /// a time.
        /// </summary>
        public class QueuePricesDataGridViewInfo
        {
            WELSAVOQueuePricesDataGridView gridView;
            public WELSAVOQueuePricesDataGridView GridView
            {
                get { return gridView; }
            }


            Instrument instrument;
            public Instrument Instrument
            {
                get
                {
                    return instrument;
                }

                set
                {
                    // The old instrument is unsubscribed before the new one is subscribed, so
                    // switching never leaves two handlers. Refresh then redraws every cell for the
                    // new instrument. Null leaves the current instrument and subscription
                    // unchanged.
                    if (value != null)
                    {
                        if (instrument != null)
                        {
                            instrument.BlinkCell -= new EventHandler(instrument_BlinkCell);
                        }
                        instrument = value;
                        instrument.BlinkCell += new EventHandler(instrument_BlinkCell);
                        gridView.Refresh();
                    }
                }
            }

            /// <summary>
            /// Reads the map from the global provider instance rather than from an enclosing one.
            /// FIDs with no cell are ignored; for example, FID 228 blinks row 2, column 4. The
            /// direct cast throws InvalidCastException for any other argument type.
            /// </summary>
            void instrument_BlinkCell(object sender, EventArgs e)
            {
                BlinkCellEventArgs eventArgs = (BlinkCellEventArgs)e;

                int fid = eventArgs.FID;

                if (WELSAVOGlobals.queuePricesGridViewDataProvider.QueuePricesFIDToIndexMap.ContainsKey(fid))
                {
                    Cell cell = WELSAVOGlobals.queuePricesGridViewDataProvider.QueuePricesFIDToIndexMap[fid];
                    gridView.Blink(cell.rowIndex, cell.colIndex);
                }
            }

            /// <summary>
            /// Looks the instrument up by the grid's InstrCode in segment 1 of the grid's market.
            /// If it is absent, the grid starts empty and unsubscribed until an instrument is
            /// assigned.
            /// </summary>
            public QueuePricesDataGridViewInfo(WELSAVOQueuePricesDataGridView gridView)
            {
                this.gridView = gridView;

                if (WELSAVOGlobals.marketDataCache.Markets[gridView.MarketID].MarketSegments[1].Instruments.ContainsKey(gridView.InstrCode))
                {
                    instrument = WELSAVOGlobals.marketDataCache.Markets[gridView.MarketID].MarketSegments[1].Instruments[gridView.InstrCode];
                    instrument.BlinkCell += new EventHandler(instrument_BlinkCell);
                }
                else
                {
                    instrument = null;
                }
            }

            /// <summary>
            /// Only detaches the blink handler. The provider calls it when the grid is
            /// unregistered, since otherwise the instrument would keep calling Blink on a removed
            /// grid.
            /// </summary>
            internal void Dispose()
            {
                if (instrument != null)
                {
                    instrument.BlinkCell -= new EventHandler(instrument_BlinkCell);
                }
            }
        }

        /// <summary>
        /// A grid cell's row and column. The only constructor always replaces the -1 initial
        /// values.
        /// </summary>
        public class Cell
        {
            public int rowIndex = -1;
            public int colIndex = -1;

            public Cell(int rowIndex, int colIndex)
            {
                this.rowIndex = rowIndex;
                this.colIndex = colIndex;
            }
        }
    }
}
