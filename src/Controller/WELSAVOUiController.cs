/*
 * Builds, saves and restores the worksheet layouts shown in the main window's central dock area. A
 * layout is a tree of base panels, each holding either one view container or a split container
 * with two child base panels. RecursivelyGenerateWorksheetTemplateXML writes that tree to a .fwt
 * XML file and RecursivelyLoadWorksheetTemplate rebuilds it from one. SaveAllOpenWorksheets writes
 * a template per worksheet document plus an index file, and LoadWorksheets reads the index back,
 * can recreate the documents, then fills them with templates in order. GetViewControl turns a view
 * URI into a control, gated by package flags and session feature IDs, and records each control it
 * creates in a shared static list.
 */
namespace FenneDor.Controller
{
    using FenneDor.Commons.Events;
    using FenneDor.Commons.Exceptions;
    using FenneDor.Config;
    using FenneDor.Globals;
    using FenneDor.Utils;
    using FenneDor.View;
    using FenneDor.View.CustomControls;
    using FenneDor.View.CustomControls.Worksheet.WorksheetViews;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// All members are static, so the open-view list and the ID counter are shared by the whole
    /// application.
    /// </summary>
    public class WELSAVOUiController
    {
        /// <summary>
        /// GetViewControl appends each non-null control it returns to this list. The property at
        /// the end of the class hands out this same list object, so callers see and can change it.
        /// </summary>
        private static List<IFISWorksheetView> openWELSAVOWorksheetViews = new List<IFISWorksheetView>();
        /// <summary>
        /// Backing counter for GetUniqueID; it starts at 0, so the first ID handed out is 1.
        /// </summary>
        private static int uniqueID = 0;

        /// <summary>
        /// Pre-increment returns the new value, so successive calls give 1, 2, 3 and so on.
        /// </summary>
        public static int GetUniqueID()
        {
            return ++uniqueID;
        }

        /// <summary>
        /// Nothing is subscribed when the global shortcuts manager is still null. Each call adds
        /// the handler again, so calling Init twice would make one key sequence open a view twice.
        /// </summary>
        public static void Init()
        {
            if (WELSAVOGlobals.shortcutsManager != null)
            {
                WELSAVOGlobals.shortcutsManager.NewKeySequence += new EventHandler(WELSAVOUiController.shortcutsManager_NewKeySequence);
            }
        }

        /// <summary>
        /// The warning does not stop the launch: Process.Start is called whether or not the
        /// connectivity check passes, and any failure to start is logged rather than thrown to the
        /// caller.
        /// </summary>
        public static void LaunchExternalProgramOrDocument(string filename)
        {
            try
            {
                if (!UriUtil.CheckInternetConnectivity(filename))
                {
                    MessageBox.Show("Opening this link requires Internet connectivity. Please make sure your PC is connected to internet.\r\nPlease chek with your Network Administrator for further assistance.");
                }
                Process.Start(filename);
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
        }

        /// <summary>
        /// If the user cancels, FileName stays empty and "" is returned, the same value as on
        /// error. Otherwise the result is the template's name attribute from the overload below.
        /// </summary>
        public static string LoadWorksheetTemplate(WELSAVOWorksheetBasePanel basePanel)
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog {
                    Filter = "WELSAVO Worksheet Templates (*.fwt)|*.fwt"
                };
                dialog.ShowDialog(WELSAVOGlobals.mainWindow);
                if (dialog.FileName != "")
                {
                    return LoadWorksheetTemplate(basePanel, dialog.FileName);
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
            return "";
        }

        /// <summary>
        /// Returns the root element's name attribute and builds the layout into basePanel. There
        /// must be exactly one welsavo-worksheet-template element, and the layout is built only
        /// when it has exactly one child node. A root with two children returns its name but leaves
        /// basePanel unchanged.
        /// </summary>
        public static string LoadWorksheetTemplate(WELSAVOWorksheetBasePanel basePanel, string fileName)
        {
            string innerText = "";
            try
            {
                XmlDocument document = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities that the file
                // refers to.
                document.XmlResolver = null;
                document.Load(fileName);
                XmlNodeList elementsByTagName = document.GetElementsByTagName("welsavo-worksheet-template");
                if (elementsByTagName.Count != 1)
                {
                    return innerText;
                }
                // If the name attribute is missing, the indexer yields null and .Value throws. The
                // catch logs it and the method returns "", because innerText has not been set yet.
                innerText = elementsByTagName[0].Attributes["name"].Value;
                // XmlDocument drops insignificant whitespace by default, so the indentation
                // written by SaveWorksheetTemplate does not count as extra child nodes here.
                if (elementsByTagName[0].ChildNodes.Count != 1)
                {
                    return innerText;
                }
                // The single child is the root of the layout tree: a welsavo-split-view,
                // welsavo-view or scoreboard element.
                RecursivelyLoadWorksheetTemplate(basePanel, elementsByTagName[0].ChildNodes[0]);
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
            return innerText;
        }

        /// <summary>
        /// Each element kind is checked in turn and handled in its own try. A malformed element is
        /// logged and skipped while its siblings elsewhere in the tree still load. An unknown
        /// element name matches no branch and leaves the panel as it was.
        /// </summary>
        private static void RecursivelyLoadWorksheetTemplate(WELSAVOWorksheetBasePanel basePanel, XmlNode viewContainerNode)
        {
            try
            {
                if (viewContainerNode == null)
                {
                    return;
                }
                if (viewContainerNode.Name == "welsavo-split-view")
                {
                    try
                    {
                        // "type" must be an Orientation member name, as written by ToString on
                        // save. "split" is the splitter position as a percentage of the
                        // container's length, parsed with the current culture's number format, the
                        // same format used when it was written.
                        Orientation orientation = (Orientation) Enum.Parse(typeof(Orientation), viewContainerNode.Attributes["type"].Value);
                        float split = float.Parse(viewContainerNode.Attributes["split"].Value);
                        WELSAVOWorksheetBasePanel panel1 = new WELSAVOWorksheetBasePanel();
                        // Children are read by position: ChildNodes[0] is the child1 wrapper and
                        // ChildNodes[1] the child2 wrapper, each holding one layout node. Both
                        // subtrees are built into new panels before the split container is
                        // created, and recursion depth follows the nesting in the file.
                        RecursivelyLoadWorksheetTemplate(panel1, viewContainerNode.ChildNodes[0].ChildNodes[0]);
                        WELSAVOWorksheetBasePanel panel2 = new WELSAVOWorksheetBasePanel();
                        RecursivelyLoadWorksheetTemplate(panel2, viewContainerNode.ChildNodes[1].ChildNodes[0]);
                        WELSAVOWorksheetSplitViewContainer splitContainer = new WELSAVOWorksheetSplitViewContainer(panel1, panel2, orientation);
                        // The split container replaces whatever basePanel held before. The
                        // splitter distance is computed afterwards, from the size the container
                        // has once it has been placed.
                        basePanel.SetChildControlDisposeOld(splitContainer);
                        // Height is used for Horizontal and Width otherwise. For example,
                        // Horizontal with Height 400 and split 25 gives (int)(400 * 25 / 100) =
                        // 100, with any fraction cut off.
                        splitContainer.SplitterDistance = (int) (((orientation == Orientation.Horizontal) ? splitContainer.Height : splitContainer.Width) * split / 100f);
                    }
                    catch (Exception exception)
                    {
                        WELSAVOExceptions.LogToConsole(exception);
                    }
                }
                // The container is created with basePanel as its parent before the control exists.
                // The control then comes from GetViewControl and is attached, and its saved
                // parameters are restored.
                if (viewContainerNode.Name == "welsavo-view")
                {
                    try
                    {
                        string name = viewContainerNode.Attributes["name"].Value;
                        string uri = viewContainerNode.Attributes["uri"].Value;
                        WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(basePanel, name, null);
                        // GetViewControl returns null when the view type is unknown or not
                        // licensed. Setting SaveParams below then throws, the view is
                        // skipped, and the error is logged.
                        Control control = GetViewControl(uri, name, container);
                        container.ChildControl = control;
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        if (viewContainerNode.HasChildNodes)
                        {
                            foreach (XmlNode paramNode in viewContainerNode.ChildNodes)
                            {
                                if (paramNode.Name == "param")
                                {
                                    string key = paramNode.Attributes["key"].Value;
                                    string value = paramNode.Attributes["value"].Value;
                                    // Dictionary.Add throws on a repeated key. A view with
                                    // duplicate param keys therefore skips the SaveParams
                                    // assignment, and the error is logged.
                                    parameters.Add(key, value);
                                }
                            }
                        }
                        ((IFISWorksheetView) control).SaveParams = parameters;
                    }
                    catch (Exception exception)
                    {
                        WELSAVOExceptions.LogToConsole(exception);
                    }
                }
                // Goes through the same steps as a welsavo-view, then does scoreboard-specific
                // setup. The cast below throws, and the error is logged, if the URI produced a
                // control that is not a WELSAVOScoreBoardDataGridView.
                if (viewContainerNode.Name == "scoreboard")
                {
                    try
                    {
                        string name = viewContainerNode.Attributes["name"].Value;
                        string uri = viewContainerNode.Attributes["uri"].Value;
                        WELSAVOWorksheetViewContainer container = new WELSAVOWorksheetViewContainer(basePanel, name, null);
                        Control control = GetViewControl(uri, name, container);
                        container.ChildControl = control;
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        if (viewContainerNode.HasChildNodes)
                        {
                            foreach (XmlNode paramNode in viewContainerNode.ChildNodes)
                            {
                                if (paramNode.Name == "param")
                                {
                                    string key = paramNode.Attributes["key"].Value;
                                    string value = paramNode.Attributes["value"].Value;
                                    parameters.Add(key, value);
                                }
                            }
                        }
                        ((IFISWorksheetView) control).SaveParams = parameters;
                        WELSAVOScoreBoardDataGridView scoreBoard = (WELSAVOScoreBoardDataGridView) control;
                        // Only this exact URI gets these market settings and the InitScoreBoard
                        // call, matching what GetViewControl applies for the same URI. Any other
                        // scoreboard URI keeps its defaults.
                        if (uri == "fisview:///scoreboard/ctp1b/default")
                        {
                            scoreBoard.MarketID = 1;
                            scoreBoard.ConstituentsMarketSegmentID = 1;
                            scoreBoard.CIMarketSegmentID = 2;
                            scoreBoard.CICode = "MYX020000000";
                            scoreBoard.InitScoreBoard();
                        }
                    }
                    catch (Exception exception)
                    {
                        WELSAVOExceptions.LogToConsole(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
        }

        /// <summary>
        /// UriUtil.GetViewType picks the branch. Most branches build the control only when a
        /// package flag or a session feature ID allows it. News and ArchivedData have no check. The
        /// result is null when a check fails, the type is Unknown or Error, or construction throws.
        /// </summary>
        public static Control GetViewControl(string uri, string title, WELSAVOWorksheetViewContainer vc)
        {
            Control control = null;
            try
            {
                switch (UriUtil.GetViewType(uri))
                {
                    case WELSAVOViewType.StandardDataGridView:
                        // A standard grid URI that appears in the feature map needs its feature ID
                        // in the session's list. A URI with no map entry is built without any
                        // check.
                        if (WELSAVOGlobals.packageManager.UriToFeatureIDMap.ContainsKey(uri))
                        {
                            int featureID = WELSAVOGlobals.packageManager.UriToFeatureIDMap[uri];
                            if (WELSAVOGlobals.session.FeatureIDList.Contains(featureID))
                            {
                                control = new WELSAVOBlinkableStandardDataGridView(uri, vc);
                            }
                        }
                        else
                        {
                            control = new WELSAVOBlinkableStandardDataGridView(uri, vc);
                        }
                        break;

                    case WELSAVOViewType.Favorites:
                        if (WELSAVOGlobals.packageManager.FavoriteCounterEnabled)
                        {
                            control = new WELSAVOFavoritesDataGridView(uri, title, vc);
                        }
                        break;

                    case WELSAVOViewType.HistoricalChart:
                        if (WELSAVOGlobals.packageManager.HistoricalChartEnabled)
                        {
                            control = new WELSAVOHistoricalChartView(vc);
                        }
                        break;

                    case WELSAVOViewType.QueuePrices:
                        if (WELSAVOGlobals.packageManager.QueuePricesEnabled)
                        {
                            // This view gets fixed constructor arguments; the URI and title are
                            // not passed to it.
                            control = new WELSAVOQueuePricesDataGridView(1, "", vc);
                        }
                        break;

                    case WELSAVOViewType.News:
                        control = new WELSAVONewsView2(uri, title, vc);
                        break;

                    // Details and DetailsHTML produce the same HTML view under the same package
                    // flag.
                    case WELSAVOViewType.Details:
                        if (WELSAVOGlobals.packageManager.DetailesPageEnabled)
                        {
                            control = new WELSAVODetailsHTMLView(vc);
                        }
                        break;

                    case WELSAVOViewType.DetailsHTML:
                        if (WELSAVOGlobals.packageManager.DetailesPageEnabled)
                        {
                            control = new WELSAVODetailsHTMLView(vc);
                        }
                        break;

                    case WELSAVOViewType.Scoreboard:
                        if (WELSAVOGlobals.session.FeatureIDList.Contains(116))
                        {
                            WELSAVOScoreBoardDataGridView scoreBoard = new WELSAVOScoreBoardDataGridView(uri, vc);
                            // Scoreboards hide the container's title bar, and the title argument
                            // is not passed to the control.
                            vc.TitleBarEnabled = false;
                            if (uri == "fisview:///scoreboard/ctp1b/default")
                            {
                                scoreBoard.MarketID = 1;
                                scoreBoard.ConstituentsMarketSegmentID = 1;
                                scoreBoard.CIMarketSegmentID = 2;
                                scoreBoard.CICode = "MYX020000000";
                                scoreBoard.InitScoreBoard();
                            }
                            control = scoreBoard;
                        }
                        break;

                    case WELSAVOViewType.Tracking:
                        if (WELSAVOGlobals.packageManager.Tracking1DayEnabled || WELSAVOGlobals.packageManager.Tracking50DaysEnabled)
                        {
                            control = new WELSAVOTrackingDataGridView(vc);
                        }
                        break;

                    case WELSAVOViewType.BusinessDone:
                        if (WELSAVOGlobals.packageManager.BusinessDoneEnabled)
                        {
                            control = new WELSAVOBusinessDoneDataGridView(vc);
                        }
                        break;

                    case WELSAVOViewType.IntradayChart:
                        if (WELSAVOGlobals.packageManager.IntradayChartEnabled)
                        {
                            control = new WELSAVOIntradayChartView(vc);
                        }
                        break;

                    case WELSAVOViewType.Portfolio:
                        if (WELSAVOGlobals.packageManager.PortfolioManagerEnabled)
                        {
                            control = new WELSAVOPortfolioManager(vc);
                        }
                        break;

                    case WELSAVOViewType.DetailedScoreboard:
                        if (WELSAVOGlobals.session.FeatureIDList.Contains(117))
                        {
                            control = new WELSAVODetailedScoreBoardDataGridView(vc);
                        }
                        break;

                    case WELSAVOViewType.ArchivedData:
                        control = new WELSAVOArchivedDataView(vc, uri);
                        break;

                    case WELSAVOViewType.Unknown:
                    case WELSAVOViewType.Error:
                        break;
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
            try
            {
                if (control != null)
                {
                    // Every control built above must implement IFISWorksheetView. If one does not,
                    // the cast throws and is logged, and the control is still returned but not
                    // recorded in the list.
                    openWELSAVOWorksheetViews.Add((IFISWorksheetView) control);
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
            return control;
        }

        /// <summary>
        /// Reads the index file (name, path and an optional active flag per worksheet). When
        /// createWorksheets is true, it closes every open document and creates one new worksheet
        /// per entry. It then walks the documents and loads the templates in index order into those
        /// whose child is exactly a WELSAVOWorksheetBasePanel.
        /// </summary>
        public static void LoadWorksheets(string metaInfoPath, bool createWorksheets)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.Load(WELSAVOConstants.Paths.GetUserSettingPath(metaInfoPath));
                // A missing file or a missing worksheets element ends the whole method in the
                // outer catch, and the error is only logged.
                XmlNode worksheetsNode = document.GetElementsByTagName("worksheets")[0];
                XmlNodeList childNodes = worksheetsNode.ChildNodes;
                List<string> templatePaths = new List<string>();
                // entryNumber counts from 1 so that activeEntryNumber holds the 1-based position of the
                // active entry. The load loop compares it against entryNumber after it has been incremented.
                int entryNumber = 1;
                int activeEntryNumber = -1;
                foreach (XmlNode worksheetNode in childNodes)
                {
                    // Every entry needs a path attribute; one missing path aborts the whole load.
                    string path = worksheetNode.Attributes["path"].Value;
                    templatePaths.Add(path);
                    // If several entries are marked active, the last one wins.
                    if (worksheetNode.Attributes.GetNamedItem("active") != null)
                    {
                        bool isActive = bool.Parse(worksheetNode.Attributes["active"].Value);
                        if (isActive)
                        {
                            activeEntryNumber = entryNumber;
                        }
                    }
                    entryNumber++;
                }
                if (createWorksheets)
                {
                    try
                    {
                        // The documents are copied into a new list first, because closing a
                        // document removes it from the live collection being enumerated.
                        foreach (IDockContent content in new List<IDockContent>(WELSAVOGlobals.mainWindow.CentralDockManager.Documents))
                        {
                            ((DockContent) content).Close();
                        }
                    }
                    catch (Exception exception)
                    {
                        WELSAVOExceptions.LogToConsole(exception);
                    }
                    try
                    {
                        foreach (XmlNode worksheetNode in childNodes)
                        {
                            string worksheetName = worksheetNode.Attributes["name"].Value;
                            // The worksheets are created in index order so that the positional
                            // matching below pairs each one with its own template.
                            WELSAVOGlobals.mainWindow.newWorksheet(worksheetName);
                        }
                    }
                    catch (Exception exception)
                    {
                        WELSAVOExceptions.LogToConsole(exception);
                    }
                }
                // From here entryNumber is a 0-based index into templatePaths, incremented as each
                // path is read. After entry k is loaded it equals k + 1, matching the 1-based
                // activeEntryNumber. For example, if the second entry is active, activeEntryNumber
                // is 2. The second panel document reads templatePaths[1], entryNumber becomes 2,
                // and that form is activated.
                entryNumber = 0;
                // Documents that do not hold a base panel are skipped and use up no template path.
                // Panel documents beyond the number of entries are left as they are.
                foreach (IDockContent content in WELSAVOGlobals.mainWindow.CentralDockManager.Documents)
                {
                    WELSAVODockableForm form = (WELSAVODockableForm) content;
                    if ((form.ChildControl != null) && (form.ChildControl.GetType() == typeof(WELSAVOWorksheetBasePanel)))
                    {
                        if (entryNumber < templatePaths.Count)
                        {
                            string templatePath = templatePaths[entryNumber++];
                            string tabText = "Worksheet";
                            try
                            {
                                // Relative paths, which SaveAllOpenWorksheets writes, are resolved
                                // against the user settings folder.
                                if (!Path.IsPathRooted(templatePath))
                                {
                                    templatePath = WELSAVOConstants.Paths.GetUserSettingPath(templatePath);
                                }
                                // LoadWorksheetTemplate returns "" when the file cannot be read,
                                // so the tab text then becomes empty. "Worksheet" remains only if
                                // resolving the path throws.
                                tabText = LoadWorksheetTemplate((WELSAVOWorksheetBasePanel) form.ChildControl, templatePath);
                            }
                            catch (Exception exception)
                            {
                                WELSAVOExceptions.LogToConsole(exception);
                            }
                            form.DockHandler.TabText = tabText;
                            if (entryNumber == activeEntryNumber)
                            {
                                form.Activate();
                            }
                            // Pumps pending window messages so each worksheet is drawn before the
                            // next loads; queued user input is also handled at this point.
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
        }

        /// <summary>
        /// Mirror of RecursivelyLoadWorksheetTemplate and writes the element names it reads. The
        /// type checks are exact, so a subclass of these container types matches no branch and
        /// writes nothing. A null or empty panel also writes nothing.
        /// </summary>
        private static void RecursivelyGenerateWorksheetTemplateXML(WELSAVOWorksheetBasePanel basePanel, XmlTextWriter tw)
        {
            try
            {
                if (((basePanel == null) || (basePanel.ChildControl == null)) || (tw == null))
                {
                    return;
                }
                if (basePanel.ChildControl.GetType() == typeof(WELSAVOWorksheetViewContainer))
                {
                    WELSAVOWorksheetViewContainer child = (WELSAVOWorksheetViewContainer) basePanel.ChildControl;
                    IFISWorksheetView childControl = (IFISWorksheetView) child.ChildControl;
                    tw.WriteStartElement("welsavo-view");
                    tw.WriteAttributeString("name", child.Title);
                    tw.WriteAttributeString("uri", childControl.Uri);
                    if (childControl.SaveParams != null)
                    {
                        foreach (string key in childControl.SaveParams.Keys)
                        {
                            tw.WriteStartElement("param");
                            tw.WriteAttributeString("key", key);
                            tw.WriteAttributeString("value", childControl.SaveParams[key]);
                            tw.WriteEndElement();
                        }
                    }
                    tw.WriteEndElement();
                }
                else if (basePanel.ChildControl.GetType() == typeof(WELSAVOWorksheetSplitViewContainer))
                {
                    WELSAVOWorksheetSplitViewContainer splitContainer = (WELSAVOWorksheetSplitViewContainer) basePanel.ChildControl;
                    int containerLength = (splitContainer.Orientation == Orientation.Horizontal) ? splitContainer.Height : splitContainer.Width;
                    tw.WriteStartElement("welsavo-split-view");
                    tw.WriteAttributeString("type", splitContainer.Orientation.ToString());
                    // Example: Vertical with Width 300 and SplitterDistance 120 gives 120 / 300 *
                    // 100 = 40, written as "40". Values are rounded to two decimals and formatted
                    // with the current culture.
                    tw.WriteAttributeString("split", ("" + Math.Round((((float) splitContainer.SplitterDistance) / containerLength) * 100f, 2)));
                    // The loader reads the child1 and child2 wrappers by position, so they must
                    // stay in this order.
                    tw.WriteStartElement("child1");
                    RecursivelyGenerateWorksheetTemplateXML(splitContainer.WorksheetBasePanel1, tw);
                    tw.WriteEndElement();
                    tw.WriteStartElement("child2");
                    RecursivelyGenerateWorksheetTemplateXML(splitContainer.WorksheetBasePanel2, tw);
                    tw.WriteEndElement();
                    tw.WriteEndElement();
                }
                else if (basePanel.ChildControl.GetType() == typeof(WELSAVOScoreBoardDataGridView))
                {
                    WELSAVOScoreBoardDataGridView scoreBoard = (WELSAVOScoreBoardDataGridView) basePanel.ChildControl;
                    tw.WriteStartElement("scoreboard");
                    tw.WriteAttributeString("name", scoreBoard.Name);
                    tw.WriteAttributeString("uri", scoreBoard.Uri);
                    if (scoreBoard.SaveParams != null)
                    {
                        foreach (string key in scoreBoard.SaveParams.Keys)
                        {
                            tw.WriteStartElement("param");
                            tw.WriteAttributeString("key", key);
                            tw.WriteAttributeString("value", scoreBoard.SaveParams[key]);
                            tw.WriteEndElement();
                        }
                    }
                    tw.WriteEndElement();
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
        }

        /// <summary>
        /// If the user cancels the dialog, nothing is written and false is returned.
        /// </summary>
        public static bool SaveWorksheetTemplate(WELSAVOWorksheetBasePanel basePanel, string name)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog {
                    Filter = "WELSAVO Worksheet Templates (*.fwt)|*.fwt"
                };
                dialog.ShowDialog(WELSAVOGlobals.mainWindow);
                if (dialog.FileName != "")
                {
                    return SaveWorksheetTemplate(basePanel, dialog.FileName, name);
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
            return false;
        }

        /// <summary>
        /// The XmlTextWriter with a null encoding writes UTF-8 and overwrites any existing file.
        /// RecursivelyGenerateWorksheetTemplateXML logs its own errors, so a partly written layout
        /// still returns true.
        /// </summary>
        public static bool SaveWorksheetTemplate(WELSAVOWorksheetBasePanel basePanel, string fileName, string name)
        {
            try
            {
                XmlTextWriter tw = new XmlTextWriter(fileName, null) {
                    Formatting = Formatting.Indented
                };
                tw.WriteStartDocument();
                tw.WriteStartElement("welsavo-worksheet-template");
                tw.WriteAttributeString("name", name);
                RecursivelyGenerateWorksheetTemplateXML(basePanel, tw);
                tw.WriteEndElement();
                tw.WriteEndDocument();
                tw.Flush();
                tw.Close();
                return true;
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
            return false;
        }

        /// <summary>
        /// Saves the dock layout first, then one template per worksheet document and an index of
        /// them in metaInfoPath, which LoadWorksheets reads back.
        /// </summary>
        public static void SaveAllOpenWorksheets(string metaInfoPath)
        {
            try
            {
                WELSAVOGlobals.mainWindow.CentralDockManager.SaveAsXml(WELSAVOConstants.Paths.GetUserSettingPath("LastClosingDockLayout.xml"));
                string fileName = WELSAVOConstants.Paths.GetUserSettingPath(metaInfoPath);
                XmlTextWriter tw = new XmlTextWriter(fileName, null) {
                    Formatting = Formatting.Indented
                };
                tw.WriteStartDocument();
                tw.WriteStartElement("worksheets");
                int worksheetNumber = 1;
                foreach (IDockContent content in WELSAVOGlobals.mainWindow.CentralDockManager.Documents)
                {
                    WELSAVODockableForm form = (WELSAVODockableForm) content;
                    if ((form.ChildControl != null) && (form.ChildControl.GetType() == typeof(WELSAVOWorksheetBasePanel)))
                    {
                        // The number advances only after a successful save. If the second document
                        // fails, the third reuses Worksheet2.fwt, so the listed files stay
                        // numbered 1, 2, 3 without gaps. Older WorksheetN.fwt files beyond the new
                        // count are left on disk.
                        string templateFileName = "Worksheet" + worksheetNumber + ".fwt";
                        string templatePath = WELSAVOConstants.Paths.GetUserSettingPath(templateFileName);
                        if (SaveWorksheetTemplate((WELSAVOWorksheetBasePanel) form.ChildControl, templatePath, form.DockHandler.TabText))
                        {
                            tw.WriteStartElement("worksheet");
                            tw.WriteAttributeString("name", form.DockHandler.TabText);
                            // The path is stored relative to the user settings folder and resolved
                            // again when loaded.
                            tw.WriteAttributeString("path", templateFileName);
                            if (DockUtils.GetActiveDocument(WELSAVOGlobals.mainWindow.CentralDockManager) == form)
                            {
                                // Writes "True", which bool.Parse accepts on load.
                                tw.WriteAttributeString("active", true.ToString());
                            }
                            tw.WriteEndElement();
                            worksheetNumber++;
                        }
                    }
                }
                tw.WriteEndElement();
                tw.WriteEndDocument();
                tw.Flush();
                tw.Close();
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
        }

        /// <summary>
        /// Follows the first child through nested splits down to the top or left leaf panel. A
        /// panel with no child makes GetType throw; the exception is swallowed and that panel is
        /// returned.
        /// </summary>
        public static WELSAVOWorksheetBasePanel GetFirstChildWorksheetBasePanel(WELSAVOWorksheetBasePanel basePanel)
        {
            try
            {
                if (basePanel == null)
                {
                    return null;
                }
                while (basePanel.ChildControl.GetType() == typeof(WELSAVOWorksheetSplitViewContainer))
                {
                    basePanel = ((WELSAVOWorksheetSplitViewContainer) basePanel.ChildControl).WorksheetBasePanel1;
                }
            }
            catch (Exception)
            {
            }
            return basePanel;
        }

        /// <summary>
        /// Maps the key sequence to a view URI, taking the title from the standard grid definitions
        /// or leaving it as "". If the sender is a view container, the new view goes into it. If it
        /// is a base panel, a new container is created there. Any other sender is ignored.
        /// </summary>
        private static void shortcutsManager_NewKeySequence(object sender, EventArgs e)
        {
            try
            {
                NewKeySequenceEventArgs args = (NewKeySequenceEventArgs) e;
                if (WELSAVODefinitions.shortcutsMap.ContainsKey(args.KeySequence))
                {
                    string uri = WELSAVODefinitions.shortcutsMap[args.KeySequence];
                    string tabText = "";
                    if (WELSAVOGlobals.definitions.StdGridViewInfoList.ContainsKey(uri))
                    {
                        tabText = WELSAVOGlobals.definitions.StdGridViewInfoList[uri].Name;
                    }
                    WELSAVOWorksheetViewContainer viewContainer = null;
                    if (sender.GetType() == typeof(WELSAVOWorksheetViewContainer))
                    {
                        viewContainer = (WELSAVOWorksheetViewContainer) sender;
                    }
                    else
                    {
                        if (sender.GetType() != typeof(WELSAVOWorksheetBasePanel))
                        {
                            return;
                        }
                        viewContainer = new WELSAVOWorksheetViewContainer((WELSAVOWorksheetBasePanel) sender, tabText, null);
                    }
                    Control childControl = GetViewControl(uri, tabText, viewContainer);
                    viewContainer.ChildControl = childControl;
                    if (childControl != null)
                    {
                        // IsSubclassOf is false for WELSAVOStandardDataGridView itself, so only
                        // derived grid types get their title set.
                        if (childControl.GetType().IsSubclassOf(typeof(WELSAVOStandardDataGridView)))
                        {
                            viewContainer.Title = tabText;
                        }
                        ((IFISWorksheetView) childControl).WorksheetViewContainer = viewContainer;
                        childControl.Focus();
                    }
                }
            }
            catch (Exception exception)
            {
                WELSAVOExceptions.LogToConsole(exception);
            }
        }

        /// <summary>
        /// Returns the live shared list rather than a copy.
        /// </summary>
        public static List<IFISWorksheetView> OpenWELSAVOWorksheetViews
        {
            get
            {
                return openWELSAVOWorksheetViews;
            }
        }
    }
}
