/*
 * Shows one instrument's field values inside an HTML page loaded from Details.html. Each cell
 * whose id is fid_ followed by a field number is filled with that field's value. Reload fills
 * every such cell and records the field numbers in fidList; instr_ValueChange then refreshes only
 * the fields in that list, plus their dependent fields. When the browser has a document, cells are
 * written through the DOM; when it has none, the page source in pageText is rewritten with the
 * values and shown again. Zooming rewrites every font-size in pageText and reshows it, and
 * SaveParams stores the instrument and the zoom level.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using AxSTOCKCHARTXLib;

using FenneDor.View.CustomControls;
using FenneDor.View.CustomControls.Dock;
using FenneDor.View.CustomControls.Worksheet;
using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

using FenneDor.Globals;
using static FenneDor.Globals.WELSAVOConstants;
using FenneDor.Utils;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
using FenneDor.Data.Ui;
using FenneDor.Data.User;
using FenneDor.Controller;
using FenneDor.Commons.Events;



namespace FenneDor.View.CustomControls.Worksheet.WorksheetViews
{
    public class WELSAVODetailsHTMLView : UserControl, IFISWorksheetView
    {
        #region Members
        /// <summary>
        /// Field numbers of the fid_ cells found by the last Reload, added once per cell. Only
        /// changes to these fields start a refresh.
        /// </summary>
        List<int> fidList = new List<int>();

        /// <summary>
        /// Steps above or below the base size. The font size shown is normalZoomFontSize plus
        /// zoomLevel, so level 2 gives 13px. ZoomOut stops at -5 (6px); ZoomIn has no upper limit.
        /// </summary>
        private int zoomLevel = 0;
        private int normalZoomFontSize = 11;
        private WELSAVOWorksheetViewContainer worksheetViewContainer;
        private WELSAVOWorksheetBasePanel worksheetBasePanel;        
        private WELSAVODialog selectInstrumentDialog = null;
        private InputSymbol selectInstrumentUserControl = null;
        private FenneDor.Data.Market.Instrument instrument;
        private WebBrowser detailsWebBrowser;

        /// <summary>
        /// The page source last handed to the browser. Zooming rewrites it; where the browser has
        /// no document to write into (Mono's WebBrowser loads nothing and reads back empty), the
        /// field values are written into it instead.
        /// </summary>
        private string pageText = "";
        #endregion

        #region Delegates
        /// <summary>
        /// Lets RefreshField post itself back to the UI thread with its field number.
        /// </summary>
        private delegate void ChangeValueDelegate(int fid);
        #endregion

        #region Public Methods

        public void SetInstrument(Instrument instr)
        {
            try
            {
                // The old instrument is unhooked before switching, so only one instrument's
                // changes reach this view. Removing a newly built delegate works because delegates
                // to the same method on the same target compare equal.
                if (instrument != null)
                {
                    instrument.ValueChange -= new EventHandler(instr_ValueChange);
                }
                instrument = instr;

                // Reload runs before the new subscription, so the cells are filled before change
                // events start arriving.
                this.Reload();
                if (instr != null)
                {
                    instr.ValueChange += new EventHandler(instr_ValueChange);
                }

                worksheetViewContainer.Title = "Details -- " + instr.ToString();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Updates the single cell of one field. When called from a thread other than the
        /// control's, it posts itself with BeginInvoke and returns. Without a document there is no
        /// cell to find, so the whole page is rebuilt through Reload.
        /// </summary>
        public void RefreshField(int fid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new ChangeValueDelegate(RefreshField), fid);
                }
                else if (detailsWebBrowser.Document == null)
                {
                    this.Reload();
                }
                else
                {
                    // Uses the raw field value, while Reload uses the display value. The type
                    // checks below therefore decide how the value looks.
                    object value = WELSAVOGlobals.definitions.GetFieldValueWithNoException(fid, instrument);
                    // Find element
                    HtmlElement element = detailsWebBrowser.Document.GetElementsByTagName("td")["fid_" + fid];
                    if (value != null && element != null)
                    {
                        // Fields 1 to 199 holding a float or double are shown with three decimals,
                        // so 12.5 becomes 12.500. A value of any other type in that range leaves
                        // the cell unchanged. Fields outside the range show ToString.
                        if (fid > 0 && fid < 200)
                        {
                            if (value.GetType() == typeof(float))
                            {
                                element.InnerText = ((float)value).ToString("F3");
                            }
                            else if (value.GetType() == typeof(double))
                            {
                                element.InnerText = ((double)value).ToString("F3");
                            }
                        }
                        else
                        {
                            element.InnerText = value.ToString();
                        }
                    }
                }
            }
            catch (Exception e2)
            {
                WELSAVOExceptions.LogToConsole(e2);
            }
        }

        /// <summary>
        /// Feed change handler. The event args must be BlinkCellEventArgs; any other type fails the
        /// cast and is logged. A field without a cell on the page is ignored. A field with a cell
        /// is refreshed together with each field listed as depending on it, looked up under the
        /// instrument's market.
        /// </summary>
        private void instr_ValueChange(object sender, EventArgs e)
        {
            try
            {
                if (instrument != null)
                {
                    int fID = ((BlinkCellEventArgs)(e)).FID;


                    if (fidList.Contains(fID))
                    {
                        RefreshField(fID);
                        // Dependent fields are refreshed whether or not they have a cell. When a
                        // document exists, one with no cell finds no element and changes nothing.
                        foreach (int dependFID in WELSAVOGlobals.definitions.FeedFieldsInfoList[instrument.MarketID].Fields[fID].DependentFIDList)
                        {
                            RefreshField(dependFID);
                        }
                    }
                }
            }
            catch (Exception e2)
            {
                WELSAVOExceptions.LogToConsole(e2);
            }
        }

        /// <summary>
        /// Refresh refills the values instead of only repainting.
        /// </summary>
        public override void Refresh()
        {
            this.Reload();
        }
        /// <summary>
        /// Refills every fid_ cell for the current instrument and rebuilds fidList. With no
        /// instrument, the page and fidList stay as they were.
        /// </summary>
        public void Reload()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(Reload));
                }
                else
                {
                    if (instrument == null)
                    {
                        return;
                    }

                    // Cleared before either path, so the list holds only the cells found in this
                    // pass.
                    fidList.Clear();

                    if (detailsWebBrowser.Document == null)
                    {
                        // The pattern finds each td whose id is fid_N and whose text holds no tag.
                        // Its groups are the opening tag, the digits, the text and the closing
                        // tag, and FillCell replaces the text. ShowPage stores the result in
                        // pageText, so later zooming keeps the values.
                        ShowPage(System.Text.RegularExpressions.Regex.Replace(pageText, "(<td[^>]*\\bid=\"fid_([0-9]+)\"[^>]*>)([^<]*)(</td>)", FillCell));
                        return;
                    }

                    foreach (HtmlElement element in detailsWebBrowser.Document.GetElementsByTagName("td"))
                    {
                        // The rest of the id must be a number. If int.Parse throws, the catch ends
                        // the pass and later cells stay unfilled.
                        if (element != null && element.Id != null && element.Id.StartsWith("fid_"))
                        {
                            int fid = int.Parse(element.Id.Replace("fid_", ""));

                            fidList.Add(fid);
                            object value = WELSAVOGlobals.definitions.GetFieldDisplayValueWithNoException(fid, instrument);
                            if (value != null)
                            {
                                if (fid > 0 && fid < 200)
                                {
                                    if (value.GetType() == typeof(float))
                                    {
                                        element.InnerText = ((float)value).ToString("F3");
                                    }
                                    // Two separate checks, but a value has only one type, so at
                                    // most one of them applies.
                                    if (value.GetType() == typeof(double))
                                    {
                                        element.InnerText = ((double)value).ToString("F3");
                                    }

                                }
                                else
                                {
                                    element.InnerText = value.ToString();
                                }
                            }
                            else
                            {
                                // A field with no value blanks its cell, so nothing from a
                                // previous instrument is left behind.
                                element.InnerText = "";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                WELSAVOExceptions.LogToConsole(e);
            }
        }

        /// <summary>
        /// One "fid_N" cell of the page source, written as Reload writes it into a document.
        /// </summary>
        private string FillCell(System.Text.RegularExpressions.Match cell)
        {
            // Group 2 holds the id digits, group 3 the current cell text, and groups 1 and 4 the
            // tags kept around the new text.
            int fid = int.Parse(cell.Groups[2].Value);
            fidList.Add(fid);
            object value = WELSAVOGlobals.definitions.GetFieldDisplayValueWithNoException(fid, instrument);
            // Starts as the existing text, so a value in fields 1 to 199 that is neither float nor
            // double keeps what the page already had.
            string text = cell.Groups[3].Value;
            if (value == null)
            {
                text = "";
            }
            else if (fid > 0 && fid < 200)
            {
                if (value.GetType() == typeof(float))
                {
                    text = ((float)value).ToString("F3");
                }
                if (value.GetType() == typeof(double))
                {
                    text = ((double)value).ToString("F3");
                }
            }
            else
            {
                // Only this branch HTML-encodes, because the text goes into page source. The
                // three-decimal numbers contain no markup characters.
                text = System.Net.WebUtility.HtmlEncode(value.ToString());
            }
            return cell.Groups[1].Value + text + cell.Groups[4].Value;
        }

        /// <summary>
        /// Every page given to the browser passes through here, so pageText always matches the last
        /// source shown. Setting DocumentText loads the page again, and DocumentCompleted follows
        /// when the browser produces a document.
        /// </summary>
        private void ShowPage(string html)
        {
            pageText = html;
            detailsWebBrowser.DocumentText = html;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Loads Details.html from the application settings folder as the starting page and
        /// prepares the instrument picker. An instrument already selected in the user cache is only
        /// stored here. It is applied when the page completes, or in the Load handler when there is
        /// no document.
        /// </summary>
        public WELSAVODetailsHTMLView(WELSAVOWorksheetViewContainer vc)
        {
            try
            {
                worksheetViewContainer = vc;
                worksheetBasePanel = vc.WorksheetBasePanel;
                InitializeComponent();

                this.DragDrop += new DragEventHandler(WELSAVODetailsHTMLView_DragDrop);
                this.DragEnter += new DragEventHandler(WELSAVODetailsHTMLView_DragEnter);
                this.KeyDown += new KeyEventHandler(WELSAVODetailsHTMLView_KeyDown);
                base.Load += new EventHandler(WELSAVODetailsHTMLView_Load);

                detailsWebBrowser.AllowNavigation = true;

                string path = Paths.GetApplicationSettingPath("Details.html");
                string content = Utils.FileUtils.GetFileContent(path);

                ShowPage(content);

                detailsWebBrowser.PreviewKeyDown += new PreviewKeyDownEventHandler(detailsWebBrowser_PreviewKeyDown);                

                this.selectInstrumentUserControl = new InputSymbol();
                this.selectInstrumentDialog = new WELSAVODialog(selectInstrumentUserControl, "Select Instrument");
                this.selectInstrumentUserControl.Accept += new EventHandler(selectInstrumentUserControl_Accept);

                if (FenneDor.Globals.WELSAVOGlobals.userDataCache.SelectedInstrument != null)
                {
                    instrument = WELSAVOGlobals.userDataCache.SelectedInstrument;
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Accepts a drag that carries an Instrument, as a copy. Anything else is refused.
        /// </summary>
        private void WELSAVODetailsHTMLView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(Instrument)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }


        #region DocumentHandler
        /// <summary>
        /// Every key press is forwarded to the base panel as a character. Here code 115 is the
        /// letter s; F4 (key code 115) opens the instrument picker in Body_KeyDown.
        /// </summary>
        void Body_KeyPress(object sender, HtmlElementEventArgs e)
        {
            this.worksheetBasePanel.WELSAVOWorksheetBasePanel_KeyPress(sender, new KeyPressEventArgs((char)e.KeyPressedCode));
        }

        #endregion


        /// <summary>
        /// Opens the picker modally with the current instrument preselected. A choice comes back
        /// through selectInstrumentUserControl_Accept.
        /// </summary>
        public void FindSymbol()
        {
            selectInstrumentUserControl.SelectedInstrument = instrument;
            selectInstrumentDialog.ShowDialog();
        }

        /// <summary>
        /// Focus returns to this view after the choice, so its keys reach the page again.
        /// </summary>
        private void selectInstrumentUserControl_Accept(object sender, EventArgs e)
        {
            this.SetInstrument(selectInstrumentUserControl.SelectedInstrument);
            this.Select();
            this.Focus();
        }

        private void detailsWebBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        private void WELSAVODetailsHTMLView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void WELSAVODetailsHTMLView_DragDrop(object sender, DragEventArgs e)
        {
            MessageBox.Show("DragDrop");
        }

        private void WELSAVODetailsHTMLView_Load(object sender, EventArgs e)
        {
            // A browser that never completes a document (Mono's) gets the cached instrument
            // here; DocumentCompleted applies it otherwise.
            if (instrument != null && detailsWebBrowser.Document == null)
            {
                this.SetInstrument(instrument);
            }
        }

        #endregion

        #region Properties

        public string Uri
        {
            get { return "fisview:///detailshtml/default"; }
        }

        public WELSAVOWorksheetBasePanel WorksheetBasePanel
        {
            get
            {
                return worksheetBasePanel;
            }
            set
            {
                worksheetBasePanel = value;
            }
        }

        public WELSAVOWorksheetViewContainer WorksheetViewContainer
        {
            get
            {
                return worksheetViewContainer;
            }
            set
            {
                worksheetViewContainer = value;
            }
        }

        /// <summary>
        /// The instrument is saved as market id, segment id and key joined by commas, for example
        /// 2,5,ABC, alongside ZoomLevel.
        /// </summary>
        public Dictionary<string, string> SaveParams
        {
            get
            {
                Dictionary<string, string> saveParams = new Dictionary<string, string>();
                try
                {
                    if (instrument != null)
                    {
                        saveParams.Add("Instrument", instrument.MarketID + "," + instrument.MarketSegment.MarketSegmentID + "," + instrument.Key);
                    }
                    saveParams.Add("ZoomLevel", zoomLevel.ToString());
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
                return saveParams;
            }
            set
            {
                try
                {
                    Dictionary<string, string> saveParams = (Dictionary<string, string>)value;

                    if (saveParams.ContainsKey("Instrument"))
                    {
                        string marketConcat = saveParams["Instrument"];
                        // Only the first three parts are read, so anything after a third comma is
                        // ignored.
                        string[] marketData = marketConcat.Split(new string[] { "," }, StringSplitOptions.None);
                        int marketId = int.Parse(marketData[0]);
                        int marketSegmentId = int.Parse(marketData[1]);
                        string marketKey = marketData[2];
                        // Looked up in the market cache. An unknown instrument sets the field to
                        // null and leaves the page as it was.
                        instrument = WELSAVOGlobals.marketDataCache.GetInstrument(marketId, marketSegmentId, marketKey);
                        if (instrument != null)
                        {
                            SetInstrument(instrument);
                        }
                    }

                    if (saveParams.ContainsKey("ZoomLevel"))
                    {
                        // Only stored here; ReZoom applies it to the page. A value that is not a
                        // number sets zoomLevel to 0 through TryParse.
                        int.TryParse(saveParams["ZoomLevel"], out zoomLevel);
                    }
                }
                catch (Exception ex)
                {
                    WELSAVOExceptions.LogToConsole(ex);
                }
            }
        }

        public void Save(string fileName)
        {

        }

        public void Load(string fileName)
        {

        }

        #region ZoomHandler
        /// <summary>
        /// Rewrites each font-size of the form font-size:Npx; in the page source to the new size
        /// and shows the page again. Going from level 0 to 1 gives 12px.
        /// </summary>
        public void ZoomIn()
        {
            try
            {
                zoomLevel = zoomLevel + 1;

                String content = pageText;
                content = System.Text.RegularExpressions.Regex.Replace(content, "font-size:[0-9]+px;",
                 "font-size:" + (zoomLevel + normalZoomFontSize) + "px;");

                ShowPage(content);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void ZoomOut()
        {
            try
            {
                // Level -5 (6px) is the floor; calls beyond it do nothing.
                if (zoomLevel > -5)
                {
                    zoomLevel = zoomLevel - 1;

                    String content = pageText;
                    content = System.Text.RegularExpressions.Regex.Replace(content, "font-size:\\s*[0-9]+px;",
                     "font-size:" + (zoomLevel + normalZoomFontSize) + "px;");

                    ShowPage(content);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        public void ResetZoom()
        {
            try
            {
                zoomLevel = 0;

                String content = pageText;

                content = System.Text.RegularExpressions.Regex.Replace(content, "font-size:\\s*[0-9]+px;",
                 "font-size:" + (zoomLevel + normalZoomFontSize) + "px;");

                ShowPage(content);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Applies the current zoomLevel without changing it, for example after SaveParams restored
        /// one.
        /// </summary>
        public void ReZoom()
        {
            try
            {
                String content = pageText;
                content = System.Text.RegularExpressions.Regex.Replace(content, "font-size:[0-9]+px;",
                 "font-size:" + (zoomLevel + normalZoomFontSize) + "px;");

                ShowPage(content);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        #endregion
        #endregion

        #region WebBrowser
        /// <summary>
        /// Runs each time a page finishes loading, including after every ShowPage, and each new
        /// body gets the key handlers again. SetInstrument unsubscribes before it subscribes, so
        /// repeated loads do not stack change handlers on the instrument.
        /// </summary>
        private void detailsWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                detailsWebBrowser.Document.Body.Focus();
                detailsWebBrowser.Document.Body.KeyPress += new HtmlElementEventHandler(Body_KeyPress);
                detailsWebBrowser.Document.Body.KeyDown += new HtmlElementEventHandler(Body_KeyDown);

                if (instrument != null)
                {
                    this.SetInstrument(instrument);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        void Body_KeyDown(object sender, HtmlElementEventArgs e)
        {
            // Alt+F4 is left alone.
            if (e.KeyPressedCode == 115 && !e.AltKeyPressed)
            {
                FindSymbol();
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unsubscribes from the instrument, so its change events stop calling into the disposed
        /// view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (instrument != null)
                {
                    instrument.ValueChange -= new EventHandler(instr_ValueChange);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IFISWorksheetView Members

        /// <summary>
        /// Fixed interface values; the setters ignore what is assigned.
        /// </summary>
        public Color GridColor
        {
            get
            {
                return Color.Black;
            }
            set
            {
            }
        }
        /// <summary>
        /// Returns a new default style on each read.
        /// </summary>
        public WELSAVOViewStyle WELSAVOViewStyle
        {
            get
            {
                WELSAVOViewStyle welsavoViewStyle = new WELSAVOViewStyle();
                return welsavoViewStyle;
            }
            set
            {
            }
        }

        public Color SelectionColor
        {
            get
            {
                return Color.Black;
            }
            set
            {
            }
        }

        public Color BackColor2 
        {
            get
            {
                return this.BackColor;
            }
            set
            {
            }
        }

        #endregion

        #region Designer
        private System.ComponentModel.IContainer components = null;


        private void InitializeComponent()
        {
            this.detailsWebBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // detailsWebBrowser
            // 
            this.detailsWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.detailsWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.detailsWebBrowser.Name = "detailsWebBrowser";
            this.detailsWebBrowser.Size = new System.Drawing.Size(433, 416);
            this.detailsWebBrowser.TabIndex = 0;
            this.detailsWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.detailsWebBrowser_DocumentCompleted);
            // 
            // WELSAVODetailsHTMLView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.detailsWebBrowser);
            this.Name = "WELSAVODetailsHTMLView";
            this.Size = new System.Drawing.Size(433, 416);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
