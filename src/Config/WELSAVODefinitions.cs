/*
 * Loads the program's XML setting files into one shared definitions object. These hold per-market
 * feed field descriptions, broadcaster endpoints and proxy settings, standard grid-view layouts,
 * market feature trees and news section trees. The static Init then adds customizable and
 * downloader fields, fixed links between field IDs and an alert list to the loaded field
 * descriptions, and turns each depends-on list into dependent lists. Instance getters look up a
 * field by market ID and FID to compute raw, display or filter values for an instrument. The
 * grid-view loaders fill a factory list first, then a user list merged against it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using FenneDor.Commons.Exceptions;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.Config.FieldDefinitions;
using FenneDor.Config.MarketFeatureDefinitions;
using FenneDor.Config.NewsSectionDefinitions;
using FenneDor.Config.ConnectionInfoDefinitions;
using MarketInfo = FenneDor.Config.FieldDefinitions.MarketInfo;

namespace FenneDor.Config
{
    /// <summary>
    /// Init and GenerateDependentListFromDependsOnList work on the instance held in
    /// WELSAVOGlobals.definitions, while the static maps and lists below are shared by every
    /// instance.
    /// </summary>
    class WELSAVODefinitions
    {
        /// <summary>
        /// Header text to FID, filled by Init from market 0's fields only; if two fields share a
        /// header text, the last FID read wins.
        /// </summary>
        public static Dictionary<string, int> nameFIDMap = new Dictionary<string, int>();
        /// <summary>
        /// FID to default header text, filled by Init from market 0's fields only.
        /// </summary>
        public static Dictionary<int, string> fidNameMap = new Dictionary<int, string>();
        /// <summary>
        /// Init appends to this list without checking for duplicates, so running Init twice lists
        /// each FID twice.
        /// </summary>
        public static List<int> alertFIDList = new List<int>();

        /// <summary>
        /// LoadBCFBroadcasterList appends to this list and SaveBCFBroadcasterList writes every
        /// entry back out; loading twice without clearing gives duplicate endpoints.
        /// </summary>
        private List<BCFBroadcaster> bcfBroadcasterList = new List<BCFBroadcaster>(); 

        /// <summary>
        /// Keyed by market ID; LoadWELSAVOFieldInfoList uses Add, so a market ID repeated in the
        /// file throws.
        /// </summary>
        private Dictionary<int, MarketInfo> feedFieldsInfoList = new Dictionary<int, MarketInfo>();
        /// <summary>
        /// Replaced by a new dictionary on each successful LoadStdDataGridViewInfoList call, so it
        /// always holds the most recently loaded file's views.
        /// </summary>
        private Dictionary<string, StdDataGridViewInfo> stdGridViewInfoList;

        /// <summary>
        /// After LoadCommonStdDataGridViewInfoList this points to the same dictionary that the
        /// application file produced; the later user load gives StdGridViewInfoList a new
        /// dictionary, so this one keeps the factory views.
        /// </summary>
        private Dictionary<string, StdDataGridViewInfo> stdGridViewInfoListFactorySetting;

        /// <summary>
        /// Shortcut text to view URI, filled by InitStandardShortcuts and by shortcuts in the
        /// application grid-view file; the later write for a key wins.
        /// </summary>
        public static Dictionary<string, string> shortcutsMap = new Dictionary<string, string>();

        /// <summary>
        /// Runs only after LoadWELSAVOFieldInfoList has filled FeedFieldsInfoList (markets 0, 1, 5
        /// and 101 are indexed directly) and after marketDataCache holds market 1 with segment 1. A
        /// missing key throws, and the single catch below then skips every later step, including
        /// the alert list and the dependent links.
        /// </summary>
        public static void Init()
        {
            try
            {
                // The same FID set is passed to AddCustomizableFields for markets 1 and 101 only;
                // markets 0 and 5 get none.
                int[] customized =
                {
                    1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 14, 15, 16, 17, 25, 26, 27, 28, 29, 30, 31, 32, 100, 101, 102, 103, 104, 105, 106,107, 108, 180,181,182, 201, 202, 203, 204, 225, 226, 227, 228, 229, 230, 231, 232,48, 52, 56, 60,
64, 68, 72,248,252, 256,260, 264, 268, 272,300, 301, 500, 501, 601, 602, 603, 604, 605, 606, 607, 608, 609, 610,
619, 621, 623, 303, 629, 630, 121, 321
                };

                /*1. Initializing FID-FIDName and FIDName-FID maps*/
                foreach (FieldInfo field in WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields.Values)
                {
                    // Indexer assignment, so a repeated FID or header text overwrites the earlier
                    // entry instead of throwing.
                    WELSAVODefinitions.fidNameMap[field.FID] = field.DefaultHeaderText;
                    WELSAVODefinitions.nameFIDMap[field.DefaultHeaderText] = field.FID;
                }

                /*2. Making Customizable Fields in whole market*/
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].AddCustomizableFields(customized);
                // Market 101 gets the identical customizable set as market 1.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].AddCustomizableFields(customized);


                /*3. Adding Downloader fields from market segment to market*/
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1]
                    .AddDownloaderFields(WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].AllAvailableFields);
                // Both market 1 and market 101 take their downloader fields from segment 1 of
                // market 1 in the data cache, so the cache must be loaded before Init runs.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101]
                    .AddDownloaderFields(WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].AllAvailableFields);

                /*5. Updating dependency relationship*/

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[9].DependsOnFIDList.AddRange(new int[] { 1, 8 });
                // Each AddRange appends to the existing list. The Fields indexer throws if the FID
                // is absent from that market, and the shared catch then ends Init. Market 5
                // receives only this one link, and with 18 in place of 8.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[9].DependsOnFIDList.AddRange(new int[] { 1, 8 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[9].DependsOnFIDList.AddRange(new int[] { 1, 8 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[5].Fields[9].DependsOnFIDList.AddRange(new int[] { 1, 18 });

                // Each block of three repeats the same depends-on FIDs for markets 0, 1 and 101,
                // so a field gets the same links in all three.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[180].DependsOnFIDList.AddRange(new int[] { 1, 8 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[180].DependsOnFIDList.AddRange(new int[] { 1, 8 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[180].DependsOnFIDList.AddRange(new int[] { 1, 8 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[12].DependsOnFIDList.AddRange(new int[] { 5, 6 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[12].DependsOnFIDList.AddRange(new int[] { 5, 6 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[12].DependsOnFIDList.AddRange(new int[] { 5, 6 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[181].DependsOnFIDList.AddRange(new int[] { 5, 6 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[181].DependsOnFIDList.AddRange(new int[] { 5, 6 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[181].DependsOnFIDList.AddRange(new int[] { 5, 6 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[184].DependsOnFIDList.AddRange(new int[] { 204 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[184].DependsOnFIDList.AddRange(new int[] { 204 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[184].DependsOnFIDList.AddRange(new int[] { 204 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[11].DependsOnFIDList.AddRange(new int[] { 204, 10 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[11].DependsOnFIDList.AddRange(new int[] { 204, 10 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[11].DependsOnFIDList.AddRange(new int[] { 204, 10 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[104].DependsOnFIDList.AddRange(new int[] { 1, 301 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[104].DependsOnFIDList.AddRange(new int[] { 1, 301 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[104].DependsOnFIDList.AddRange(new int[] { 1, 301 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[102].DependsOnFIDList.AddRange(new int[] { 1, 101 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[102].DependsOnFIDList.AddRange(new int[] { 1, 101 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[102].DependsOnFIDList.AddRange(new int[] { 1, 101 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[114].DependsOnFIDList.AddRange(new int[] { 1, 110 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[114].DependsOnFIDList.AddRange(new int[] { 1, 110 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[114].DependsOnFIDList.AddRange(new int[] { 1, 110 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[106].DependsOnFIDList.AddRange(new int[] { 1, 103 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[106].DependsOnFIDList.AddRange(new int[] { 1, 103 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[106].DependsOnFIDList.AddRange(new int[] { 1, 103 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[116].DependsOnFIDList.AddRange(new int[] { 1, 112 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[116].DependsOnFIDList.AddRange(new int[] { 1, 112 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[116].DependsOnFIDList.AddRange(new int[] { 1, 112 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[402].DependsOnFIDList.AddRange(new int[] { 401 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[402].DependsOnFIDList.AddRange(new int[] { 401 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[101].Fields[402].DependsOnFIDList.AddRange(new int[] { 401 });

                // The links for 612, 614 and 223 are added for markets 0 and 1 only, not for 101.
                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[612].DependsOnFIDList.AddRange(new int[] { 613, 606 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[612].DependsOnFIDList.AddRange(new int[] { 613, 606 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[614].DependsOnFIDList.AddRange(new int[] { 613 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[614].DependsOnFIDList.AddRange(new int[] { 613 });

                WELSAVOGlobals.definitions.FeedFieldsInfoList[0].Fields[223].DependsOnFIDList.AddRange(new int[] { 222, 204 });
                WELSAVOGlobals.definitions.FeedFieldsInfoList[1].Fields[223].DependsOnFIDList.AddRange(new int[] { 222, 204 });

                /*1. Setting-up AlertFIDList*/
                WELSAVODefinitions.alertFIDList.Add(1);
                WELSAVODefinitions.alertFIDList.Add(201);

                WELSAVODefinitions.alertFIDList.Add(2);

                WELSAVODefinitions.alertFIDList.Add(3);
                WELSAVODefinitions.alertFIDList.Add(202);
                WELSAVODefinitions.alertFIDList.Add(203);

                WELSAVODefinitions.alertFIDList.Add(5);
                WELSAVODefinitions.alertFIDList.Add(6);
                WELSAVODefinitions.alertFIDList.Add(204);

                WELSAVODefinitions.alertFIDList.Add(10);

                // Runs last because it reads the depends-on lists once; links added after this
                // call would have no matching dependent entries.
                GenerateDependentListFromDependsOnList();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        /// <summary>
        /// For every market and every field F in it, each FID D in F's depends-on list gets F's FID
        /// added to D's dependent list in the same market. For example, in market 0 field 9 depends
        /// on 1 and 8, so fields 1 and 8 list 9, and field 1 also gains 180, 104, 102, 114, 106 and
        /// 116. A depends-on FID missing from the market throws, and the single catch stops the
        /// pass for all remaining fields and markets.
        /// </summary>
        private static void GenerateDependentListFromDependsOnList()
        {
            try
            {
				foreach(MarketInfo marketInfo in WELSAVOGlobals.definitions.FeedFieldsInfoList.Values)
				{
					foreach(FieldInfo fieldInfo in marketInfo.Fields.Values)
					{
						foreach(int dependsOnFID in fieldInfo.DependsOnFIDList)
						{
							// Plain Add, so running this twice records every dependent FID twice.
							marketInfo.Fields[dependsOnFID].DependentFIDList.Add(fieldInfo.FID);
						}
					}
				}
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
		}

        /// <summary>
        /// Returns null for a null instrument or an FID the instrument's market does not define. An
        /// unknown market ID makes the indexer throw, which is logged before returning null.
        /// </summary>
        public object GetFieldValue(int fid, Data.Market.Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }
                if (!this.FeedFieldsInfoList[instr.MarketID].Fields.ContainsKey(fid)) {
                    return null;
                }
                return this.FeedFieldsInfoList[instr.MarketID].Fields[fid].GetValue(instr);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }
        /// <summary>
        /// TryGetValue is used for both the market and the field, so a missing market or FID
        /// returns null without logging. Only exceptions thrown from GetValue itself reach the log.
        /// </summary>
        public object GetFieldValueWithNoException(int fid, Data.Market.Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }

                MarketInfo _MarketInfo = null;
                FieldInfo _FieldInfo = null;
                if (this.FeedFieldsInfoList.TryGetValue(instr.MarketID, out _MarketInfo) && _MarketInfo != null)
                {
                    if (_MarketInfo.Fields.TryGetValue(fid, out _FieldInfo) && _FieldInfo != null)
                    {
                        return _FieldInfo.GetValue(instr);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetFieldValueWithNoException but calls GetDisplayValue; a missing market
        /// or FID returns null silently.
        /// </summary>
        public object GetFieldDisplayValueWithNoException(int fid, Data.Market.Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return null;
                }

                MarketInfo _MarketInfo = null;
                FieldInfo _FieldInfo = null;
                if (this.FeedFieldsInfoList.TryGetValue(instr.MarketID, out _MarketInfo) && _MarketInfo != null)
                {
                    if (_MarketInfo.Fields.TryGetValue(fid, out _FieldInfo) && _FieldInfo != null)
                    {
                        return _FieldInfo.GetDisplayValue(instr);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }
        /// <summary>
        /// A null instrument gives an empty string here, while the other getters give null. A
        /// missing market or FID throws inside the try and is logged, then null is returned, so
        /// callers can see either value.
        /// </summary>
        public object GetFieldDisplayValue(int fid, Data.Market.Instrument instr)
        {
            try
            {
                if (instr == null)
                {
                    return "";
                }
                return this.FeedFieldsInfoList[instr.MarketID].Fields[fid].GetDisplayValue(instr);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }
        /// <summary>
        /// An FID that the instrument's market does not define counts as passing, so it returns
        /// true. There is no try block, so an unknown market ID throws to the caller.
        /// </summary>
        public bool GetFieldFilterResult(int filterID, Data.Market.Instrument instr)
        {
            if (!this.FeedFieldsInfoList[instr.MarketID].Fields.ContainsKey(filterID))
            {
                return true;
            }
            return this.FeedFieldsInfoList[instr.MarketID].Fields[filterID].GetFilterResult(instr);
        }
        /// <summary>
        /// Same rule as the overload above, but the field definitions come from the given market ID
        /// rather than from the instrument's own market.
        /// </summary>
        public bool GetFieldFilterResult(int marketID,int filterID, Data.Market.Instrument instr)
        {
            if (!this.FeedFieldsInfoList[marketID].Fields.ContainsKey(filterID))
            {
                return true;
            }
            return this.FeedFieldsInfoList[marketID].Fields[filterID].GetFilterResult(instr);
        }

        /// <summary>
        /// Exposes the live list, so callers' changes are what SaveBCFBroadcasterList writes.
        /// </summary>
        public List<BCFBroadcaster> BCFBroadcasterList
        {
            get { return bcfBroadcasterList; }
        }
        /// <summary>
        /// Reads the first welsavo-connection-info element. Each feed-broadcaster child appends an
        /// endpoint, and a proxy-settings child fills the global proxy settings. Any failure
        /// outside the proxy block is logged, shows a message box and stops the remaining children,
        /// while endpoints already added stay.
        /// </summary>
        public void LoadBCFBroadcasterList()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver the document does not fetch external DTDs or entities while
                // loading.
                xml.XmlResolver = null;
                xml.Load(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOConnectionInfo.xml"));

                XmlNodeList nodeList = xml.GetElementsByTagName("welsavo-connection-info");

                XmlNode node = nodeList[0];
                foreach (XmlNode nd in node.ChildNodes)
                {
                    if (nd.Name == "feed-broadcaster")
                    {
                        String _bcfBroadcasterHost;
                        int _bcfBroadcasterPort;
                        _bcfBroadcasterHost = nd.Attributes["ip"].Value;
                        // A missing ip or port attribute, or a non-numeric port, throws to the
                        // outer catch.
                        _bcfBroadcasterPort = int.Parse(nd.Attributes["port"].Value);

                        bcfBroadcasterList.Add(new BCFBroadcaster(_bcfBroadcasterHost, _bcfBroadcasterPort));
                    }
                    if (nd.Name == "proxy-settings")
                    {
                        // The proxy block has its own catch, so a bad proxy attribute does not
                        // stop broadcasters from loading. Properties assigned before the failing
                        // attribute keep their new values.
                        try
                        {
                            WELSAVOGlobals.proxySettings.UseProxy = bool.Parse(nd.Attributes["use"].Value);
                            // Enum.Parse takes the enum member name, which matches what
                            // Type.ToString writes in SaveBCFBroadcasterList.
                            WELSAVOGlobals.proxySettings.Type = (ProxySettings.ProxyType)(Enum.Parse(typeof(ProxySettings.ProxyType), nd.Attributes["type"].Value));
                            WELSAVOGlobals.proxySettings.ProxyHost = nd.Attributes["host"].Value;
                            WELSAVOGlobals.proxySettings.ProxyPort = int.Parse(nd.Attributes["port"].Value);
                            WELSAVOGlobals.proxySettings.ProxyUser = nd.Attributes["user"].Value;
                            // The password attribute holds the text written by Security.Encrypt in
                            // SaveBCFBroadcasterList, and Decrypt turns it back.
                            WELSAVOGlobals.proxySettings.ProxyPassword = Security.Decrypt(nd.Attributes["password"].Value);
                        }
                        catch (Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
                MessageBox.Show("Error while trying to load BroadcasterInfo");
            }
        }
        /// <summary>
        /// The whole document is built in a memory stream and written with one WriteAllBytes call,
        /// so an exception while building leaves the existing file untouched. Output is one
        /// proxy-settings element followed by one feed-broadcaster element per list entry, the
        /// shape LoadBCFBroadcasterList reads.
        /// </summary>
        public void SaveBCFBroadcasterList()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOConnectionInfo.xml");
                System.IO.MemoryStream buffer = new System.IO.MemoryStream();
                // With a null encoding XmlTextWriter writes UTF-8 and leaves the encoding
                // attribute out of the XML declaration.
                XmlTextWriter writer = new XmlTextWriter(buffer, null);

                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();

                writer.WriteStartElement("welsavo-connection-info");

                writer.WriteStartElement("proxy-settings");
                // Boolean ToString gives True or False, which bool.Parse accepts when the file is
                // read back.
                writer.WriteAttributeString("use", WELSAVOGlobals.proxySettings.UseProxy.ToString());
                writer.WriteAttributeString("type", WELSAVOGlobals.proxySettings.Type.ToString());
                // Host, user and password must be non-null, or ToString throws. The file is then
                // left as it was.
                writer.WriteAttributeString("host", WELSAVOGlobals.proxySettings.ProxyHost.ToString());
                writer.WriteAttributeString("port", WELSAVOGlobals.proxySettings.ProxyPort.ToString());
                writer.WriteAttributeString("user", WELSAVOGlobals.proxySettings.ProxyUser.ToString());
                writer.WriteAttributeString("password", Security.Encrypt(WELSAVOGlobals.proxySettings.ProxyPassword.ToString()));
                writer.WriteEndElement();

                foreach (BCFBroadcaster bcfBroadcaster in bcfBroadcasterList)
                {
                    writer.WriteStartElement("feed-broadcaster");
                    writer.WriteAttributeString("ip", bcfBroadcaster.BroadcasterIP);
                    writer.WriteAttributeString("port", bcfBroadcaster.BroadcasterPort.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteEndDocument();

                // Flush pushes the writer's buffered output into the memory stream before ToArray
                // copies its bytes; without it the file could be cut short.
                writer.Flush();
                System.IO.File.WriteAllBytes(path, buffer.ToArray());
                writer.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }


        /// <summary>
        /// Keyed by market ID; each MarketInfo's Fields is keyed by FID.
        /// </summary>
        public Dictionary<int,MarketInfo> FeedFieldsInfoList
        {
            get { return feedFieldsInfoList; }
        }
        /// <summary>
        /// There is no catch here, so a missing file, a missing attribute, a non-numeric ID or a
        /// duplicate market or FID throws to the caller, and markets added before the failure stay.
        /// Init depends on this having run first.
        /// </summary>
        public void LoadWELSAVOFieldInfoList()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOFieldsDescr.xml"));

            XmlNodeList nodeList = doc.GetElementsByTagName("market");

            foreach (XmlNode node in nodeList)
            {
                // GetNamedItem returns null for an absent attribute, so reading Value then throws.
                int _marketID = int.Parse(node.Attributes.GetNamedItem("id").Value);
                string _marketName = node.Attributes.GetNamedItem("name").Value;

                MarketInfo marketInfo = new MarketInfo(_marketID, _marketName);

                XmlNodeList fieldList = node.ChildNodes;
                foreach (XmlNode fieldNode in fieldList)
                {
                    // Only child elements named field are read; other child nodes of a market are
                    // skipped.
                    if (fieldNode.Name == "field")
                    {
                        int _FID = int.Parse(fieldNode.Attributes.GetNamedItem("fid").Value);
                        string _FIDName = fieldNode.Attributes.GetNamedItem("name").Value;
                        string _defaultHeaderText = fieldNode.Attributes.GetNamedItem("default-header-text").Value;
                        Type _dataType = typeof(String);
                        // The match is case-sensitive, and any other name, such as decimal or Int,
                        // falls to string.
                        switch (fieldNode.Attributes.GetNamedItem("data-type").Value)
                        {
                            case "int": _dataType = typeof(int);
                                break;
                            case "long": _dataType = typeof(long);
                                break;
                            case "float": _dataType = typeof(float);
                                break;
                            case "double": _dataType = typeof(double);
                                break;
                            default: _dataType = typeof(string);
                                break;
                        }

                        FieldInfo fieldInfo = new FieldInfo(_FID, _FIDName, _defaultHeaderText, _dataType);

                        // Add throws if the same FID appears twice within one market.
                        marketInfo.Fields.Add(_FID, fieldInfo);
                    }
                }

                FeedFieldsInfoList.Add(_marketID, marketInfo);
            }
        }

        public Dictionary<string, StdDataGridViewInfo> StdGridViewInfoList
        {
            get { return stdGridViewInfoList; }
            set { stdGridViewInfoList = value; }
        }

        public Dictionary<string, StdDataGridViewInfo> StdGridViewInfoListFactorySetting
        {
            get { return stdGridViewInfoListFactorySetting; }
            set { stdGridViewInfoListFactorySetting = value; }
        }

        /// <summary>
        /// Each letter is stored in upper and lower case with the same URI. A shortcut from the
        /// application grid-view file read later overwrites the entry for the same key.
        /// </summary>
        public void InitStandardShortcuts()
        {
            shortcutsMap["T"] = shortcutsMap["t"] = "fisview:///tracking/default";
            shortcutsMap["B"] = shortcutsMap["b"] = "fisview:///businessdone/default";
            shortcutsMap["Q"] = shortcutsMap["q"] = "fisview:///queueprices/default";
            shortcutsMap["D"] = shortcutsMap["d"] = "fisview:///detailshtml/default";
            shortcutsMap["I"] = shortcutsMap["i"] = "fisview:///chart/intraday";
            shortcutsMap["H"] = shortcutsMap["h"] = "fisview:///chart/historical";
        }

        /// <summary>
        /// Must run before LoadUserStdDataGridViewInfoList, which walks the factory keys. If the
        /// file fails to load before a new dictionary is made, the factory reference is whatever
        /// StdGridViewInfoList held before, possibly null.
        /// </summary>
        public void LoadCommonStdDataGridViewInfoList()
        {
            string settingFilePath = WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOStdGridViews.xml");

            LoadStdDataGridViewInfoList(settingFilePath, true);

            StdGridViewInfoListFactorySetting = StdGridViewInfoList;
        }

        public void LoadUserStdDataGridViewInfoList()
        {
            try
            {
                string settingFilePath = WELSAVOConstants.Paths.GetUserSettingPath("WELSAVOStdGridViews.xml");
                // The user list is never the factory dictionary, even when the user file is missing.
                StdGridViewInfoList = new Dictionary<string, StdDataGridViewInfo>();

                // If the user file cannot be loaded, the empty dictionary made above stays, so
                // every factory view is then copied in below.
                LoadStdDataGridViewInfoList(settingFilePath, false);

                foreach (string _location in StdGridViewInfoListFactorySetting.Keys)
                {
                    if (!StdGridViewInfoList.ContainsKey(_location))
                    {
                        // The user list receives the object returned by Clone, not the factory
                        // instance itself.
                        StdGridViewInfoList[_location] = StdGridViewInfoListFactorySetting[_location].Clone;

                    }
                    else
                    {
                        // A failure while comparing one location is logged and the loop goes on
                        // with the next location.
                        try
                        {
                            StdDataGridViewInfo userSetting = StdGridViewInfoList[_location];
                            StdDataGridViewInfo factorySetting = StdGridViewInfoListFactorySetting[_location];
                            if (factorySetting.Version.CompareTo(userSetting.Version) > 0)
                            {
                                StdGridViewInfoList[_location] = StdGridViewInfoListFactorySetting[_location].Clone;
                            }
                        }
                        catch(Exception ex)
                        {
                            WELSAVOExceptions.LogToConsole(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Each welsavo-std-grid-view element becomes one entry keyed by its uri, so a later view
        /// with the same uri replaces the earlier one. applicationConfig only decides whether
        /// shortcuts go into shortcutsMap. A failure on a required attribute is logged and stops
        /// the remaining views, keeping those already stored.
        /// </summary>
        public void LoadStdDataGridViewInfoList(string path, bool applicationConfig)
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(path);
                StdGridViewInfoList = new Dictionary<string, StdDataGridViewInfo>();

                XmlNodeList viewInfoNodeList = xml.GetElementsByTagName("welsavo-std-grid-view");
                foreach (XmlNode viewNode in viewInfoNodeList)
                {
                    Version _version = new Version(1, 0, 0, 0);
                    int _filterFid = 0;
                    bool _dependOnModes = false;
                    bool _sortLocked = false;
                    int _rowsLimit = -1;

                    try
                    {
                        _version = new Version(viewNode.Attributes.GetNamedItem("version").Value);
                    }
                    catch
                    {
                    }

                    // name, uri, market-id, market-segment-id, sort-by-fid and sort-order are
                    // required; a missing one throws to the outer catch.
                    string grdViewName = viewNode.Attributes.GetNamedItem("name").Value;
                    string grdViewUrl = viewNode.Attributes.GetNamedItem("uri").Value;
                    int grdMarketID = int.Parse(viewNode.Attributes.GetNamedItem("market-id").Value);
                    int grdSegmentID = int.Parse(viewNode.Attributes.GetNamedItem("market-segment-id").Value);
                    int grdSortByFID = int.Parse(viewNode.Attributes.GetNamedItem("sort-by-fid").Value);
                    try
                    {
                        _filterFid = int.Parse(viewNode.Attributes.GetNamedItem("filter").Value);
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        _dependOnModes = bool.Parse(viewNode.Attributes.GetNamedItem("modes").Value);
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        _rowsLimit = int.Parse(viewNode.Attributes.GetNamedItem("rows-limit").Value);
                    }
                    catch (Exception e)
                    {
                    }

                    SortOrder grdSortOrder;
                    // The text -1 maps to Ascending, 1 to Descending, and any other value, such as
                    // 0, to None.
                    switch (viewNode.Attributes.GetNamedItem("sort-order").Value)
                    {
                        case "-1":
                            grdSortOrder = SortOrder.Ascending;
                            break;
                        case "1":
                            grdSortOrder = SortOrder.Descending;
                            break;
                        default:
                            grdSortOrder = SortOrder.None;
                            break;
                    }

                    // Stays empty when there is no shortcut attribute. Only the application file
                    // registers its shortcut, and this can overwrite a letter set by
                    // InitStandardShortcuts.
                    String shortcut = "";
                    try
                    {
                        shortcut = viewNode.Attributes.GetNamedItem("shortcut").Value;
                        if (applicationConfig)
                        {
                            WELSAVODefinitions.shortcutsMap[shortcut] = grdViewUrl;
                        }
                    }
                    catch (Exception e)
                    {
                    }

                    try
                    {
                        _sortLocked = bool.Parse(viewNode.Attributes.GetNamedItem("lock-sorting").Value);
                    }
                    catch (Exception e)
                    {
                    }

                    StdDataGridViewInfo stdDataGridViewInfo = new StdDataGridViewInfo(_version, grdViewName, grdViewUrl, grdMarketID, grdSegmentID,_dependOnModes, grdSortByFID, grdSortOrder,_filterFid,_sortLocked, _rowsLimit,shortcut);

                    #region To Read Columns Depending on There are modes or not
                    // With modes, each child of the view is a mode whose own children are columns.
                    // Without modes, the view's children are the columns themselves.
                    if (_dependOnModes)
                    {
                        XmlNodeList modeList = viewNode.ChildNodes;
                        foreach (XmlNode modeNode in modeList)
                        {
                            string modeName = modeNode.Attributes.GetNamedItem("name").Value.Trim();
                            string shortcutKey = "";
                            try
                            {
                                shortcutKey = modeNode.Attributes.GetNamedItem("shortcut").Value.Trim();
                            }
                            catch
                            {
                            }
                            StdDataGridViewModeInfo modeInfo = new StdDataGridViewModeInfo(modeName,shortcutKey);

                            XmlNodeList columnList = modeNode.ChildNodes;
                            foreach (XmlNode columnNode in columnList)
                            {
                                int fid = int.Parse(columnNode.Attributes.GetNamedItem("fid").Value.Trim());
                                string headerText = columnNode.Attributes.GetNamedItem("header-text").Value.Trim();
                                int columnWidth = int.Parse(columnNode.Attributes.GetNamedItem("width").Value.Trim());
                                // Only in the modes branch, a column with FID 301 and header text
                                // exactly Shares after trimming is stored with FID 303; the branch
                                // without modes keeps 301.
                                if (fid == 301 && headerText == "Shares")
                                {
                                    fid = 303;
                                }
                                modeInfo.Columns.Add(new StdDataGridViewColumnInfo(fid, headerText, columnWidth));
                            }

                            stdDataGridViewInfo.Modes.Add(modeInfo);
                        }
                    }
                    else
                    {
                        XmlNodeList columnList = viewNode.ChildNodes;
                        foreach (XmlNode columnNode in columnList)
                        {
                            int fid = int.Parse(columnNode.Attributes.GetNamedItem("fid").Value.Trim());
                            string headerText = columnNode.Attributes.GetNamedItem("header-text").Value.Trim();
                            int columnWidth = int.Parse(columnNode.Attributes.GetNamedItem("width").Value.Trim());
                            stdDataGridViewInfo.Columns.Add(new StdDataGridViewColumnInfo(fid, headerText, columnWidth));
                        }
                    }

                    #endregion

                    // Indexer assignment, so the last view with a given uri in the file is the one
                    // kept.
                    StdGridViewInfoList[grdViewUrl] = stdDataGridViewInfo;
                }

            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }


        /// <summary>
        /// LoadMarketFeaturesInfoList appends here, so loading twice without clearing lists each
        /// market twice.
        /// </summary>
        private List<MarketFeatureDefinitions.MarketInfo> marketFeatures = new List<MarketFeatureDefinitions.MarketInfo>();
        public List<MarketFeatureDefinitions.MarketInfo> MarketFeatures
        {
            get { return marketFeatures; }
        }
        /// <summary>
        /// Builds a feature from one XML node and recurses into every child node, so the tree of
        /// features follows the XML nesting exactly. expanded defaults to false when absent or
        /// unparsable. A missing display-text or uri throws out of the whole recursion to the
        /// caller.
        /// </summary>
        private FeatureInfo GetFeatureInfo(XmlNode featuresNode){
            string toDisplay = featuresNode.Attributes.GetNamedItem("display-text").Value;
            string url = featuresNode.Attributes.GetNamedItem("uri").Value;
            bool expanded = false;
            try
            {
                expanded = bool.Parse(featuresNode.Attributes.GetNamedItem("expanded").Value);
            }
            catch { }

            FeatureInfo featureInfo = new FeatureInfo(url, toDisplay, expanded);

            foreach (XmlNode childNode in featuresNode.ChildNodes)
            {
                FeatureInfo childFeatureInfo = GetFeatureInfo(childNode);

                featureInfo.ChildFeatures.Add(childFeatureInfo);
            }
            return featureInfo;
        }
        /// <summary>
        /// There is no catch, so a missing file or a required attribute missing on any market or
        /// feature node throws to the caller. Markets added before the failure stay.
        /// </summary>
        public void LoadMarketFeaturesInfoList()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOMarketFeaturesDescr.xml"));

            XmlNodeList nodeList = doc.GetElementsByTagName("market");

            foreach (XmlNode node in nodeList)
            {
                int marketID = int.Parse(node.Attributes.GetNamedItem("id").Value);
                string marketName = node.Attributes.GetNamedItem("name").Value;
                string displayText = node.Attributes.GetNamedItem("display-text").Value;
                string iconPath = node.Attributes.GetNamedItem("icon").Value;
                bool expanded = false;
                try
                {
                    expanded = bool.Parse(node.Attributes.GetNamedItem("expanded").Value);
                }
                catch { }
                MarketFeatureDefinitions.MarketInfo marketInfo = new MarketFeatureDefinitions.MarketInfo(marketID, marketName, displayText, iconPath, expanded);

                foreach (XmlNode childNodes in node.ChildNodes)
                {
                    FeatureInfo fi = GetFeatureInfo(childNodes);

                    marketInfo.Features.Add(fi);
                }
                MarketFeatures.Add(marketInfo);
            }
        }

        private List<NewsSection> newsCategoryList = new List<NewsSection>();
        public List<NewsSection> NewsCategoryList
        {
            get { return newsCategoryList; }
        }
        /// <summary>
        /// Recurses like GetFeatureInfo, but any exception in this node or below is logged and null
        /// is returned for this node. A child that fails is added to its parent's list as null;
        /// only LoadNewsSectionsInfoList checks for null, and only at the top level.
        /// </summary>
        public NewsSection GetNewsCategory(XmlNode sectionNode)
        {
            try
            {
                string toDisplay = sectionNode.Attributes.GetNamedItem("display-text").Value;
                string url = sectionNode.Attributes.GetNamedItem("uri").Value;
                NewsSection section = new NewsSection(url, toDisplay);

                foreach (XmlNode childNode in sectionNode.ChildNodes)
                {
                    NewsSection childSection = GetNewsCategory(childNode);

                    section.ChildCategories.Add(childSection);
                }
                return section;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }
        /// <summary>
        /// Appends one section per child of the first welsavo-news element, skipping those that
        /// fail to parse. Loading again adds them a second time.
        /// </summary>
        public void LoadNewsSectionsInfoList()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVONewsSectionsDescr.xml"));

                XmlNodeList nodeList = doc.GetElementsByTagName("welsavo-news");
                // Only the first welsavo-news element is read. If there is none, the null node
                // throws and is logged.
                XmlNode node = nodeList[0];
                foreach (XmlNode categoryNode in node.ChildNodes)
                {
                    NewsSection section = GetNewsCategory(categoryNode);
                    if (section != null)
                    {
                        NewsCategoryList.Add(section);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
    }
}
