/*
 * Keeps one user's working state in memory: the selected instrument, quotes ticker entries,
 * alerts, favorite collections, portfolio pages, downloader profiles and saved logins. Each area
 * is written to and read back from its own XML file. LoadUserSettings and SaveUserSettings run the
 * per-area loaders and savers in a fixed order, and each of them catches and logs its own
 * exceptions to the console instead of passing them up. Loaders expect the element and attribute
 * names the matching savers write, and they find instruments again in the global market data cache
 * by market ID, market segment ID and key. Several methods also read or write global objects, such
 * as the main window, the UI config cache and the grid view definitions, not just fields of this
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using FenneDor.Commons.Exceptions;
using FenneDor.Data.Market;
using FenneDor.Data.User.Downloader;
using FenneDor.Data.User.Favorites;
using FenneDor.Data.User.QuotesTicker;
using FenneDor.Globals;
using FenneDor.Utils;
using FenneDor.Data.User.SavedPasswords;
using FenneDor.Data.User.Alert;
using FenneDor.Controller;
using FenneDor.Config;
using FenneDor.Config.GridViewDefinitions;
using FenneDor.View;
using FenneDor.View.CustomControls.Dialog;
using FenneDor.Data.User.Portfolio;
using System.IO;
using System.Text;
using FenneDor.Temp;
using FenneDor.Data.Ui;



namespace FenneDor.Data.User
{
    /// <summary>
    /// Most collections are handed out through getters as the live objects, not copies, so callers
    /// that change them change this cache directly. Only the methods below raise CollectionChanged,
    /// Renamed or PortfolioPageSummaryListChanged.
    /// </summary>
    public class WELSAVOUserDataCache
    {

        #region Selected Instrument
        /// <summary>
        /// A plain holder with no validation and no change notification; nothing in this class
        /// saves or loads it.
        /// </summary>
        private Instrument selectedInstrument = null;
        public Instrument SelectedInstrument
        {
            get { return selectedInstrument; }
            set { selectedInstrument = value; }
        }
        #endregion

        #region Downloader Profiles

        /// <summary>
        /// Keyed by profile name. The constructor fills it with "Profile 1" to "Profile 8", and
        /// LoadDownloaderProfiles only updates profiles whose names are already keys here.
        /// </summary>
        private Dictionary<string, DownloaderProfile> downloaderProfileList = new Dictionary<string, DownloaderProfile>();

        //Global Setting
        private int defaultMarketID = 1;
        /// <summary>
        /// Read-only here: the field starts at 1 and nothing in this class assigns it again.
        /// </summary>
        public int DefaultMarketID
        {
            get { return defaultMarketID; }
        }
        #endregion

        #region Datamembers for QuotesTicker

        /// <summary>
        /// Kept in the order entries were added, and that is the order SaveQuotesTicker writes them
        /// in.
        /// </summary>
        private List<QuotesTickerDataUnit> quotesTickerInstrList = new List<QuotesTickerDataUnit>();
        /// <summary>
        /// Returns the live list, so callers can add or remove units without Destroy being called
        /// on them; ClearQuotesTickerInstrList is the path that calls Destroy.
        /// </summary>
        public List<QuotesTickerDataUnit> QuotesTickerInstrList
        {
            get { return quotesTickerInstrList; }
        }

        //Global Setting 
        private DockStyle quotesTickerDock = DockStyle.Top;

        /// <summary>
        /// LoadQuotesTicker sets this from the saved Visible attribute, but SaveQuotesTicker writes
        /// the main window ticker control's Visible value, not this field.
        /// </summary>
        private bool quotesTickerVisible = false;

        //Global Setting 
        private int quotesTickerSpeed = 5;

        #endregion

        #region Datamembers for Alerts

        /// <summary>
        /// Indexes in this list are what GetAlert takes; new alerts are always appended at the end.
        /// </summary>
        private List<WELSAVOAlert> alerts = new List<WELSAVOAlert>();

        #endregion

        #region Datamembers for Favorites

        /// <summary>
        /// Keys must match the names used by GetFavoriteCollection, RenameFavoriteCollection and
        /// the Name attribute in Favorites.xml; lookups use the default exact, case-sensitive
        /// string comparison.
        /// </summary>
        private Dictionary<string, FavoritesCollection> favoriteCollectionsList = new Dictionary<string, FavoritesCollection>();

        #endregion

        #region Datamembers for Portfolio

        /// <summary>
        /// List position is the index that DeletePortfolioPageSummary and
        /// RenamePortfolioPageSummary take, so deleting a page shifts the index of every page after
        /// it down by one.
        /// </summary>
        private List<PortfolioPageSummary> portfolioPageSummaryList = new List<PortfolioPageSummary>();

        #endregion

        #region Datamembers for Saved Passwords

        /// <summary>
        /// Holds LastLogin and a user-to-password dictionary in memory as plain strings; only
        /// SavePasswords passes the entries through Security.Encrypt, and only when it writes them
        /// to disk.
        /// </summary>
        private UserSavedPassword userSavedPasswords = new UserSavedPassword(); //user:password

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the fixed set of eight downloader profiles before any settings are loaded, so
        /// that LoadDownloaderProfiles can find a profile for each name it reads.
        /// </summary>
        public WELSAVOUserDataCache()
        {
            try
            {

                #region Initializing Downloader Profiles

                //// Profile 1
                DownloaderProfile downProfile = new DownloaderProfile("Profile 1");
                // Each key must equal the name passed to the constructor, because
                // SaveDownloaderProfiles writes downProfile.Name and LoadDownloaderProfiles looks
                // the profile up by that name.
                downloaderProfileList.Add("Profile 1", downProfile);

                //// Profile 2
                downProfile = new DownloaderProfile("Profile 2");
                downloaderProfileList.Add("Profile 2", downProfile);

                //// Profile 3
                downProfile = new DownloaderProfile("Profile 3");
                downloaderProfileList.Add("Profile 3", downProfile);

                //// Profile 4
                downProfile = new DownloaderProfile("Profile 4");
                downloaderProfileList.Add("Profile 4", downProfile);

                //// Profile 5
                downProfile = new DownloaderProfile("Profile 5");
                downloaderProfileList.Add("Profile 5", downProfile);

                //// Profile 6
                downProfile = new DownloaderProfile("Profile 6");
                downloaderProfileList.Add("Profile 6", downProfile);

                //// Profile 7
                downProfile = new DownloaderProfile("Profile 7");
                downloaderProfileList.Add("Profile 7", downProfile);

                //// Profile 8
                downProfile = new DownloaderProfile("Profile 8");
                downloaderProfileList.Add("Profile 8", downProfile);

                #endregion

            }
            catch (Exception ex)
            {
                // If a constructor or Add throws, the profiles added before it stay in the
                // dictionary and the later ones are never created.
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion

        #region QuotesTicker Methods

        /// <summary>
        /// Saved with the enum member's name and parsed back with Enum.Parse, so renaming a
        /// DockStyle member would break loading of older files.
        /// </summary>
        public DockStyle QuotesTickerDock
        {
            get { return quotesTickerDock; }
            set { quotesTickerDock = value; }
        }

        public bool QuotesTickerVisible
        {
            get { return quotesTickerVisible; }
            set
            {
                quotesTickerVisible = value;
            }
        }
        
        /// <summary>
        /// No range check: any int is stored, and LoadQuotesTicker accepts whatever int.Parse
        /// returns.
        /// </summary>
        public int QuotesTickerSpeed
        {
            get { return quotesTickerSpeed; }
            set
            {
                quotesTickerSpeed = value;
            }
        }

        /// <summary>
        /// There is no duplicate check, so the same instrument can appear in the ticker more than
        /// once. If the QuotesTickerDataUnit constructor throws, the exception is logged and
        /// nothing is added.
        /// </summary>
        public void AddInstrumentToQuotesTicker(Instrument instr)
        {
            try
            {
                quotesTickerInstrList.Add(new QuotesTickerDataUnit(instr));
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Destroy is called on every unit before the list is emptied, so whatever each unit
        /// releases in Destroy is handled while the units can still be reached.
        /// </summary>
        public void ClearQuotesTickerInstrList()
        {
            foreach (QuotesTickerDataUnit unit in quotesTickerInstrList)
            {
                unit.Destroy(); 
            }

            quotesTickerInstrList.Clear();
        }

        #endregion

        #region Alerts Methods

        /// <summary>
        /// The live list; changing it directly bypasses NewAlert, which is the only method here
        /// that appends.
        /// </summary>
        public List<WELSAVOAlert> Alerts
        {
            get { return alerts; }
        }

        /// <summary>
        /// Any index outside the list gives null instead of an exception. For example, with 3
        /// alerts, index 2 returns the last one and index 3 or -1 returns null.
        /// </summary>
        public WELSAVOAlert GetAlert(int index)
        {
            if (index > -1 && index < alerts.Count)
                return alerts[index];
            else
                return null;
        }
        
        /// <summary>
        /// The new alert ends up at index Count - 1. It is not activated here; LoadAlerts calls
        /// Activate itself for restored alerts that need it.
        /// </summary>
        public WELSAVOAlert NewAlert(Instrument instrument)
        {
            WELSAVOAlert newAlert = new WELSAVOAlert(instrument);
            alerts.Add(newAlert);

            return newAlert; 
        }

        /// <summary>
        /// The alert starts with no instrument, and SaveAlerts skips any alert whose Instrument is
        /// still null when settings are saved.
        /// </summary>
        public WELSAVOAlert NewAlert()
        {
            WELSAVOAlert newAlert = new WELSAVOAlert();
            alerts.Add(newAlert);
            return newAlert;
        }

        #endregion

        #region Favorites Methods

        public Dictionary<string, FavoritesCollection> FavoriteCollectionsList
        {
            get { return favoriteCollectionsList; }
        }
               
        /// <summary>
        /// Returns a copy of the keys in dictionary enumeration order. Because it is a separate
        /// array, callers can add or remove collections while looping over it.
        /// </summary>
        public string[] GetFavoriteCollectionNames()
        {
            string[] names = new string[favoriteCollectionsList.Count];
            favoriteCollectionsList.Keys.CopyTo(names, 0);
            return names;
        }

        /// <summary>
        /// Returns null for an unknown name instead of throwing. A null name makes ContainsKey
        /// throw ArgumentNullException, which this method does not catch.
        /// </summary>
        public FavoritesCollection GetFavoriteCollection(string name)
        {
            FavoritesCollection tmpFavCol = null;
            if (favoriteCollectionsList.ContainsKey(name))
            {
                tmpFavCol = favoriteCollectionsList[name];
            }
            return tmpFavCol;
        }

        /// <summary>
        /// Returns null, not the existing collection, when the name is already used, and leaves
        /// that collection untouched. LoadFavorites relies on this: a second Collection element
        /// with the same name adds its instruments to the first.
        /// </summary>
        public FavoritesCollection NewFavoriteCollection(string name)
        {
            try
            {
                FavoritesCollection favColl = new FavoritesCollection(name);

                if (favoriteCollectionsList.ContainsKey(name))
                    return null;

                favoriteCollectionsList.Add(name, favColl);
                return favColl;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// Removing an unknown name does nothing. A null name throws inside Remove, and the catch
        /// logs it.
        /// </summary>
        public void RemoveFavoriteCollection(string name)
        {
            try
            {
                favoriteCollectionsList.Remove(name);
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Returns false when newName is already a key, and this includes renaming a collection to
        /// its own name. An unknown oldName makes the indexer throw KeyNotFoundException, which is
        /// logged and also gives false.
        /// </summary>
        public bool RenameFavoriteCollection(string oldName, string newName)
        {
            try
            {
                FavoritesCollection tmpFavCol = favoriteCollectionsList[oldName];
                if (favoriteCollectionsList.ContainsKey(newName))
                    return false;

                tmpFavCol.Name = newName;
                // The collection is added under the new key before the old key is removed, and
                // Renamed is raised only after both steps, so handlers see it under newName only.
                favoriteCollectionsList.Add(newName, tmpFavCol);
                favoriteCollectionsList.Remove(oldName);
                tmpFavCol.Renamed();

                return true;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return false;
        }
        
        /// <summary>
        /// The duplicate check compares references, so a different Instrument object with the same
        /// key is still added. If no collection has favName, the lookup returns null, the access
        /// throws, and the catch logs it with nothing added.
        /// </summary>
        public void AddFavoriteInstrument(string favName, Instrument instr)
        {
            try
            {
                bool alreadyPresent = false;

                FavoritesCollection favCol = GetFavoriteCollection(favName);
                for (int i = 0; i < favCol.Instruments.Count; i++)
                {
                    Instrument favoriteInstr = favCol.Instruments[i];
                    if (favoriteInstr == instr)
                    {
                        alreadyPresent = true;
                        break;
                    }
                }

                if(!alreadyPresent)
                {
                    favCol.Instruments.Add(instr);
                    // Listeners are told only when an instrument was actually appended; an
                    // instrument already present raises nothing.
                    favCol.CollectionChanged();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// CollectionChanged is raised even when the instrument was not in the list. An unknown
        /// favName ends in the catch block, the same as in AddFavoriteInstrument.
        /// </summary>
        public void RemoveFavoriteInstrument(string favName, Instrument instr)
        {
            try
            {
                FavoritesCollection favCol = GetFavoriteCollection(favName);
                favCol.Instruments.Remove(instr);
                favCol.CollectionChanged();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion        
        
        #region Portfolio Methods

        /// <summary>
        /// Raised with null EventArgs after every create, delete and rename, so handlers must not
        /// read members of the second argument.
        /// </summary>
        public event EventHandler PortfolioPageSummaryListChanged;

        /// <summary>
        /// Returns null if the trimmed name is already used. For example, "  Main " is trimmed to
        /// "Main" and rejected if a page named "Main" exists, while "main" is accepted because the
        /// comparison is case-sensitive.
        /// </summary>
        public PortfolioPageSummary CreateNewPortfolioPageSummary(string name)
        {
            //trim name
            name = name.Trim();

            //check if already exists
            foreach (PortfolioPageSummary pps in portfolioPageSummaryList)
            {
                if (pps.Name == name)
                {
                    return null;
                }
            }

            //create a new page
            PortfolioPageSummary newPage = new PortfolioPageSummary();
            newPage.Name = name;

            //add in list
            portfolioPageSummaryList.Add(newPage);

            //invoke the event
            if (PortfolioPageSummaryListChanged != null)
                PortfolioPageSummaryListChanged(this, null);

            //return the PortfolioPageSummary created
            return newPage;
        }

        /// <summary>
        /// Valid indexes run from 0 to Count - 1. With 2 pages, index 2 or -1 returns false and
        /// leaves the list unchanged with no event raised.
        /// </summary>
        public bool DeletePortfolioPageSummary(int i)
        {
            //check if index is valid
            if (i < 0 || i >= portfolioPageSummaryList.Count)
            {
                return false;
            }
        
            //remove from list
            portfolioPageSummaryList.RemoveAt(i);

            //invoke the event
            if (PortfolioPageSummaryListChanged != null)
                PortfolioPageSummaryListChanged(this, null);

            return true;
        }

        /// <summary>
        /// The loop counts positions so a page is not rejected for clashing with its own name.
        /// Renaming page 1 to its current name succeeds, but using a name held by page 0 returns
        /// false. Index i itself must be valid, because it is only checked when the list is indexed
        /// after the loop.
        /// </summary>
        public bool RenamePortfolioPageSummary(int i, string newName)
        {
            //trim name
            newName = newName.Trim();

            //check if new name is already used
            int index = 0;
            foreach (PortfolioPageSummary pps in portfolioPageSummaryList)
            {
                if (pps.Name == newName && index != i)
                {
                    return false;
                }

                index++;
            }

            //change name
            portfolioPageSummaryList[i].Name = newName;

            //invoke the event
            if (PortfolioPageSummaryListChanged != null)
                PortfolioPageSummaryListChanged(this, null);

            return true;
        }

        /// <summary>
        /// Live list: adding or removing here directly does not raise
        /// PortfolioPageSummaryListChanged.
        /// </summary>
        public List<PortfolioPageSummary> PortfolioPageSummaryList
        {
            get { return portfolioPageSummaryList; }
        }

        #endregion

        #region Downloader Methods

        /// <summary>
        /// Live dictionary used by SaveDownloaderProfiles to write every profile, including ones
        /// added through NewDownloaderProfile.
        /// </summary>
        public Dictionary<string, DownloaderProfile> DownloaderProfileList
        {
            get { return downloaderProfileList; }
        }

        /// <summary>
        /// A name that is already a key makes Dictionary.Add throw; the exception is logged and
        /// null is returned, and the existing profile stays as it was.
        /// </summary>
        public DownloaderProfile NewDownloaderProfile(string name)
        {
            try
            {
                DownloaderProfile downProfile = new DownloaderProfile(name);
                downloaderProfileList.Add(name, downProfile);
                return downProfile;
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        /// <summary>
        /// An unknown name makes the indexer throw KeyNotFoundException, which is logged, and null
        /// is returned; callers must handle the null.
        /// </summary>
        public DownloaderProfile GetDownloaderProfile(string name)
        {
            try
            {
                return downloaderProfileList[name];
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            return null;
        }

        #endregion

        #region LOAD & SAVE User Settings

        // Save User Settings...
        internal void SaveUserSettings()
        {
            try
            {
                // Taken before any saver runs, so the backup holds the files as they were before
                // this save overwrote them.
                WELSAVOSettingsBackupManager.TakeBackup();

                // Every saver called in this sequence has its own try/catch, so one file failing
                // to write does not stop the others.
                SaveGlobalSettings();
                SaveFavorites();
                SaveQuotesTicker();
                SaveAlerts();
                SavePortfolio();
                SaveDownloaderProfiles();
                SaveStandardGridViewInfo();
                // This call has no catch inside this class; if it throws, control jumps to the
                // outer catch and SavePasswords below does not run.
                WELSAVOUiController.SaveAllOpenWorksheets("OpenWorksheetsMetaInfo.xml"); 
                SavePasswords();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Rewrites Favorites.xml with one Collection element per favorite collection, each holding
        /// one Instrument element per entry, in the layout LoadFavorites reads.
        /// </summary>
        private void SaveFavorites()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Favorites.xml");
                // Passing null as the encoding makes XmlTextWriter write UTF-8, and the
                // constructor overwrites any existing file at the path.
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("Favorites");

                //save all collections
                string[] cols = GetFavoriteCollectionNames();
                for (int i = 0; i < cols.Length; i++)
                {
                    // Each name comes from the same dictionary's keys, so the lookup finds its
                    // collection; the Name attribute, however, is taken from col.Name.
                    FavoritesCollection col = GetFavoriteCollection(cols[i]);

                    xml.WriteStartElement("Collection", "");
                    xml.WriteAttributeString("Name", col.Name);
                    
                    //save instruments belonging to this collection
                    List<Instrument> instrs = col.Instruments;
                    foreach (Instrument instr in instrs)
                    {
                        xml.WriteStartElement("Instrument", "");
                        // MarketID, MarketSegmentID and InstrKey together are the lookup triple
                        // that LoadFavorites passes to GetInstrumentWithNoException.
                        xml.WriteAttributeString("MarketID", instr.MarketID.ToString());
                        xml.WriteAttributeString("MarketSegmentID", instr.MarketSegment.MarketSegmentID.ToString());
                        xml.WriteAttributeString("InstrKey", instr.Key);
                        xml.WriteEndElement();
                    }

                    xml.WriteEndElement();
                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Writes one TickerProperties element with the ticker settings as attributes and the
        /// ticker instruments as child elements; LoadQuotesTicker reads the child elements from
        /// that same node.
        /// </summary>
        private void SaveQuotesTicker()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("QuotesTicker.xml");
            
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("TickerProperties", "");
                // Takes visibility from the main window's ticker control, not from
                // quotesTickerVisible, so the saved value is what the control shows when saving.
                xml.WriteAttributeString("Visible", WELSAVOGlobals.mainWindow.quotesTicker.Visible.ToString());
                xml.WriteAttributeString("Speed", quotesTickerSpeed.ToString());
                xml.WriteAttributeString("Dock", quotesTickerDock.ToString());

                Instrument instr;
                // Iterates the list of the global userDataCache instance, not this instance's
                // field.
                foreach (QuotesTickerDataUnit unit in WELSAVOGlobals.userDataCache.QuotesTickerInstrList)
                {
                    instr = unit.Instrument;
                    xml.WriteStartElement("Instrument", "");
                    xml.WriteAttributeString("MarketID", instr.MarketID.ToString());
                    xml.WriteAttributeString("MarketSegmentID", instr.MarketSegment.MarketSegmentID.ToString());
                    // Unlike the other savers, which write instr.Key, this writes the first entry
                    // of instr.Fields as InstrKey; LoadQuotesTicker passes that value to the
                    // market data cache as the key.
                    xml.WriteAttributeString("InstrKey", instr.Fields[0].ToString());
                    xml.WriteEndElement();
                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Writes PortfolioPage elements, each with PortfolioInstrument children that hold
        /// Transaction children, in the three-level layout LoadPortfolio walks.
        /// </summary>
        private void SavePortfolio()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Portfolio.xml");
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("Portfolio");

                // Pages, instruments and transactions each have their own try/catch, so an
                // exception in one item is logged and the loop goes on with the next item at that
                // level.
                foreach (PortfolioPageSummary pps in PortfolioPageSummaryList)
                {
                    try
                    {
                        xml.WriteStartElement("PortfolioPage");
                        xml.WriteAttributeString("Name", pps.Name);
                        // Written with ToString, and LoadPortfolio reads it back with float.Parse;
                        // any failure reading it back is ignored and the page's default is kept.
                        xml.WriteAttributeString("InitialCash", pps.InitialCash.ToString());

                        foreach (PortfolioInstrument pi in pps.PortfolioInstrumentList)
                        {
                            try
                            {                                
                                xml.WriteStartElement("PortfolioInstrument");
                                xml.WriteAttributeString("MarketID", pi.Instrument.MarketID.ToString());
                                xml.WriteAttributeString("MarketSegmentID", pi.Instrument.MarketSegment.MarketSegmentID.ToString());
                                xml.WriteAttributeString("InstrKey", pi.Instrument.Key);

                                foreach (PortfolioInstrumentTransaction pit in pi.InstrumentTransactionList)
                                {
                                    try
                                    {                                        
                                        xml.WriteStartElement("Transaction");
                                        // DateTime is stored as the string held by the transaction
                                        // and read back unchanged; it is never parsed here.
                                        xml.WriteAttributeString("DateTime", pit.DateTime);
                                        xml.WriteAttributeString("Lots", pit.LotsBoughtSold.ToString());
                                        xml.WriteAttributeString("TradePrice", pit.TradePrice.ToString());
                                        xml.WriteAttributeString("MarginPaidReceived", pit.MarginPaidReceived.ToString());
                                        xml.WriteAttributeString("CommissionAndFees", pit.CommissionAndFees.ToString());

                                        xml.WriteEndElement();
                                    }
                                    catch (Exception ex)
                                    {
                                        WELSAVOExceptions.LogToConsole(ex);
                                    }
                                }

                                xml.WriteEndElement();
                            }
                            catch (Exception ex)
                            {
                                WELSAVOExceptions.LogToConsole(ex);
                            }
                        }

                        xml.WriteEndElement();
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }

                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Writes one Alert element per alert that has an instrument, each with a Condition child
        /// and then an Action child.
        /// </summary>
        private void SaveAlerts()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Alerts.xml");


                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("Alerts");

                foreach (WELSAVOAlert alert in this.Alerts)
                {
                    // Alerts with no instrument are not written, so they are gone after the next
                    // load.
                    if(alert.Instrument != null)
                    {
                        xml.WriteStartElement("Alert", "");
                        xml.WriteAttributeString("MarketID", alert.Instrument.MarketID.ToString());
                        xml.WriteAttributeString("MarketSegmentID", alert.Instrument.MarketSegment.MarketSegmentID.ToString());
                        xml.WriteAttributeString("InstrKey", alert.Instrument.Key);
                        xml.WriteAttributeString("Status", alert.Status.ToString());

                        // Condition must come before Action, because LoadAlerts reads them as
                        // ChildNodes[0] and ChildNodes[1] rather than by name.
                        xml.WriteStartElement("Condition", "");
                        
                        foreach(ConditionUnit cu in alert.Condition.ConditionUnits)
                        {
                            xml.WriteStartElement("ConditionUnit", "");

                            xml.WriteAttributeString("FID", cu.fid.ToString());
                            xml.WriteAttributeString("Oper", cu.compOperator.ToString());
                            // The value is stored as text; LoadAlerts converts it back through
                            // WELSAVODataUtils.GetTypeCastedData using the FID.
                            xml.WriteAttributeString("Value", cu.value.ToString());

                            xml.WriteEndElement();
                        }

                        xml.WriteEndElement();

                        xml.WriteStartElement("Action", "");
                        xml.WriteAttributeString("ShowMessage", alert.Action.ShowMessage.ToString());
                        xml.WriteAttributeString("Message", alert.Action.Message.ToString());
                        xml.WriteAttributeString("PlaySound", alert.Action.PlaySound.ToString());
                        xml.WriteAttributeString("SoundFilePath", alert.Action.SoundFilePath.ToString());

                        xml.WriteEndElement();

                        xml.WriteEndElement();
                    }                    
                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }
        
        /// <summary>
        /// Writes one Profile element per dictionary entry, with its settings as attributes and one
        /// Field child per downloader field.
        /// </summary>
        private void SaveDownloaderProfiles()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Downloader.xml");
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("Downloader");

                foreach (DownloaderProfile downProfile in downloaderProfileList.Values)
                {
                    xml.WriteStartElement("Profile", "");
                    // The Name attribute is the key LoadDownloaderProfiles uses to find the
                    // profile again, so it must match a dictionary key when loaded.
                    xml.WriteAttributeString("Name", downProfile.Name);
                    xml.WriteAttributeString("MarketID", downProfile.MarketID.ToString());
                    xml.WriteAttributeString("DownloadType", downProfile.DownloadType.ToString());

                    xml.WriteAttributeString("Separator", downProfile.Separator);
                    xml.WriteAttributeString("Headers", downProfile.IncludeHeaders.ToString());
                    xml.WriteAttributeString("SortByFID", downProfile.SortByFID.ToString());
                    xml.WriteAttributeString("SortOrder", downProfile.SortOrder.ToString());
                    xml.WriteAttributeString("SortByFID2", downProfile.SortByFID2.ToString());
                    xml.WriteAttributeString("SortOrder2", downProfile.SortOrder2.ToString());
                    xml.WriteAttributeString("PostDownloadScript", downProfile.PostDownloadScript);

                    foreach (DownloaderField field in downProfile.DownloaderFieldList)
                    {
                        xml.WriteStartElement("Field", "");
                        xml.WriteAttributeString("FID", field.FieldInfo.FID.ToString());
                        xml.WriteAttributeString("Size", field.Size.ToString());
                        xml.WriteAttributeString("Spaces", field.Spaces.ToString());
                        xml.WriteEndElement();
                    }

                    xml.WriteEndElement();
                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Writes every standard grid view definition from the global definitions, with its modes
        /// and columns, to the user's WELSAVOStdGridViews.xml.
        /// </summary>
        private void SaveStandardGridViewInfo()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("WELSAVOStdGridViews.xml");
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("welsavo-std-grid-views");

                //For each StdGridViewInfo
                foreach (StdDataGridViewInfo info in WELSAVOGlobals.definitions.StdGridViewInfoList.Values)
                {
                    xml.WriteStartElement("welsavo-std-grid-view");

                    xml.WriteAttributeString("version", info.Version.ToString());
                    xml.WriteAttributeString("name", info.Name);
                    xml.WriteAttributeString("uri", info.Uri);
                    xml.WriteAttributeString("market-id", info.MarketID.ToString());
                    xml.WriteAttributeString("market-segment-id", info.MarketSegmentID.ToString());
                    xml.WriteAttributeString("sort-by-fid", info.SortByFID.ToString());
                    
                    string sortOrder = "0";
                    // SortOrder is stored as a number: Ascending becomes "-1", Descending becomes
                    // "1", and any other value, such as None, keeps "0".
                    switch (info.SortOrder)
                    {
                        case SortOrder.Ascending: sortOrder = "-1"; break;
                        case SortOrder.Descending: sortOrder = "1"; break;
                    }
                    xml.WriteAttributeString("sort-order", sortOrder);
                    
                    xml.WriteAttributeString("modes", info.ModesEnabled.ToString());
                    xml.WriteAttributeString("filter", info.FilterID.ToString());
                    xml.WriteAttributeString("shortcut", info.Shortcut);

                    xml.WriteAttributeString("lock-sorting", info.LockSorting.ToString());
                    xml.WriteAttributeString("rows-limit", info.RowsLimit.ToString());

                    // Mode ids are not taken from the mode objects; they are numbered 1, 2, 3 … in
                    // list order when the file is written.
                    int modeid = 1;
                    //For each Mode
                    foreach (StdDataGridViewModeInfo modeInfo in info.Modes)
                    {
                        xml.WriteStartElement("mode");
                        
                        xml.WriteAttributeString("id", modeid.ToString());
                        xml.WriteAttributeString("name", modeInfo.Name);
                        xml.WriteAttributeString("shortcut", modeInfo.Shortcut);

                        modeid++;

                        //For each Column
                        foreach (StdDataGridViewColumnInfo colInfo in modeInfo.Columns)
                        {
                            xml.WriteStartElement("field");
                            
                            xml.WriteAttributeString("fid", colInfo.FID.ToString());
                            xml.WriteAttributeString("header-text", colInfo.HeaderText);
                            xml.WriteAttributeString("width", colInfo.Width.ToString());

                            xml.WriteEndElement();
                        }

                        xml.WriteEndElement();
                    }

                    //For each Column of a view without modes
                    foreach (StdDataGridViewColumnInfo colInfo in info.Columns)
                    {
                        xml.WriteStartElement("field");
                        xml.WriteAttributeString("fid", colInfo.FID.ToString());
                        xml.WriteAttributeString("header-text", colInfo.HeaderText);
                        xml.WriteAttributeString("width", colInfo.Width.ToString());
                        xml.WriteEndElement();
                    }

                    xml.WriteEndElement();
                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        // Load User Settings...
        internal void LoadUserSettings()
        {
            try
            {
                // Runs before any loader reads a file.
                WELSAVOSettingsBackupManager.FirstRunBackup();
                // Favorites, portfolio, downloader profiles and alerts load first. Each catches
                // its own exceptions, so a bad file for one area does not stop the later loads.
                LoadFavorites();
                LoadPortfolio();
                LoadDownloaderProfiles();
                LoadAlerts();
                WELSAVOGlobals.definitions.LoadUserStdDataGridViewInfoList();
                // Both Corrector calls run only after the user grid view list is loaded on the
                // line above.
                Corrector.CorrectFundamentalDataFIDs();
                Corrector.StandardizeExpDateAndExerPriceColumnNames();
                // The ticker is loaded after the other areas and only sets fields and list
                // entries; this method does not update the main window's ticker.
                LoadQuotesTicker();
                LoadUserGridViewStyle();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Rebuilds favorite collections from Favorites.xml. Instruments that cannot be found lead
        /// to a prompt that decides, per instrument or for all remaining ones, whether to drop them
        /// or keep a recreated instrument.
        /// </summary>
        private void LoadFavorites()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;

            // One dialog is reused for every prompt during this load and disposed in the finally
            // block, even when loading returns early or throws.
            YesYesToAllNoNoToAllDialog dialog = new YesYesToAllNoNoToAllDialog();
            // allowAll and denyAll last for the rest of this load once set; the per-iteration
            // flags are reset before each prompt.
            bool allowAll = false;
            bool denyAll = false;
            bool allowCurrentIteration = false;
            bool denyCurrentIteration = false;

            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Favorites.xml");
                if (!File.Exists(path))
                    return;

                xmlDoc.Load(path);
                XmlNodeList xnodesFavorites = xmlDoc.GetElementsByTagName("Favorites");
                XmlNode nodeFavorites = xnodesFavorites[0];
                
                XmlNodeList nodesCollections = nodeFavorites.ChildNodes;
                foreach (XmlNode nodeCol in nodesCollections)
                {
                    //Read Collection Name
                    string collectionName = nodeCol.Attributes.GetNamedItem("Name").Value;
                    // If the file repeats a collection name, this returns null and the instruments
                    // below are still added to the collection that already has that name.
                    NewFavoriteCollection(collectionName);
                    
                    //Load all instruments belonging to this collection
                    XmlNodeList nodesInstruments = nodeCol.ChildNodes;
                    foreach (XmlNode nodeInstr in nodesInstruments)
                    {
                        // int.Parse throws on a missing or non-numeric attribute; the outer catch
                        // then logs it and ends the whole load, leaving what was added so far.
                        int marketID = int.Parse(nodeInstr.Attributes.GetNamedItem("MarketID").Value);
                        int marketSegmentID = int.Parse(nodeInstr.Attributes.GetNamedItem("MarketSegmentID").Value);
                        string instrKey = nodeInstr.Attributes.GetNamedItem("InstrKey").Value;

                        Instrument instr = null;
                        
                        // For Blank Rows
                        if (marketID == 0 && marketSegmentID == 0 && instrKey == "")
                        {
                            // All such entries get the shared EmptyInstrument and are added
                            // directly, skipping AddFavoriteInstrument's reference check, so
                            // several of them can sit in one collection.
                            instr = WELSAVOGlobals.marketDataCache.EmptyInstrument;
                            GetFavoriteCollection(collectionName).Instruments.Add(instr);
                            continue;
                        }

                        instr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(marketID, marketSegmentID, instrKey);

                        // The user is asked only for an instrument that could not be found, and
                        // only while no "to all" choice has been made.
                        if (instr == null && !allowAll && !denyAll)
                        {
                            allowAll = false;
                            denyAll = false;
                            allowCurrentIteration = false;
                            denyCurrentIteration = false;
                   
                            // Inform the user
                            dialog.Message = "Couldn't load Favorite Instrument: " + instrKey + ".\r\nProbably this instrument has been delisted or might be application error.\r\nWould you like to remove this instrument from Favorites list?\r\n(Press \"No to all\" if you are not sure what to do now)";
                            // The question asks whether to remove the instrument, so Yes and Yes
                            // to all mean drop it, and No and No to all mean keep it.
                            dialog.ShowDialog();
                            if (dialog.Selection == YesYesToAllNoNoToAllDialogResult.YesToAll)
                                allowAll = true;
                            if (dialog.Selection == YesYesToAllNoNoToAllDialogResult.NoToAll)
                                denyAll = true;
                            if (dialog.Selection == YesYesToAllNoNoToAllDialogResult.Yes)
                                allowCurrentIteration = true;
                            if (dialog.Selection == YesYesToAllNoNoToAllDialogResult.No)
                                denyCurrentIteration = true;
                        }

                        // For No or No to all, a replacement instrument is created from the saved
                        // IDs and key. For Yes, Yes to all, or a selection matching none of the
                        // four, instr stays null and the entry is dropped, so the next save leaves
                        // it out of the file.
                        if (instr == null && (denyCurrentIteration || denyAll))
                            instr = WELSAVOGlobals.marketDataCache.CreateInstrument(marketID, marketSegmentID, instrKey, WELSAVODataUtils.GetStockCodeFromCtpIsin(instrKey));

                        if (instr != null)
                        {
                            // Going through AddFavoriteInstrument skips an instrument object
                            // already in the collection and raises CollectionChanged for each one
                            // added.
                            AddFavoriteInstrument(collectionName, instr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                dialog.Dispose();
            }
        }

        /// <summary>
        /// Restores ticker visibility, speed, dock position and instruments from QuotesTicker.xml
        /// into the global userDataCache instance.
        /// </summary>
        private void LoadQuotesTicker()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("QuotesTicker.xml");
                if (!File.Exists(path))
                    return;

                xmlDoc.Load(path);
                XmlNodeList xnodesProp = xmlDoc.GetElementsByTagName("TickerProperties");
                XmlNode nodeProp = xnodesProp[0];
                
                // bool.Parse, int.Parse and Enum.Parse throw on bad values, so a damaged attribute
                // ends the load here before any instruments are read.
                WELSAVOGlobals.userDataCache.quotesTickerVisible = bool.Parse(nodeProp.Attributes["Visible"].Value);
                WELSAVOGlobals.userDataCache.quotesTickerSpeed = int.Parse(nodeProp.Attributes["Speed"].Value);
                WELSAVOGlobals.userDataCache.quotesTickerDock = (DockStyle)Enum.Parse(typeof(DockStyle), nodeProp.Attributes["Dock"].Value);

                XmlNodeList nodesInstruments = nodeProp.ChildNodes;
                foreach (XmlNode node in nodesInstruments)
                {
                    int marketID = int.Parse(node.Attributes.GetNamedItem("MarketID").Value);
                    int marketSegmentID = int.Parse(node.Attributes.GetNamedItem("MarketSegmentID").Value);
                    string instrKey = node.Attributes.GetNamedItem("InstrKey").Value;

                    // An instrument that is no longer known is skipped, and the remaining ticker
                    // entries still load.
                    Instrument instr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(marketID, marketSegmentID, instrKey);
                    if (instr == null)
                        continue;

                    WELSAVOGlobals.userDataCache.AddInstrumentToQuotesTicker(instr);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        // Calculates the realized P/L resulting from a sell, based on the
        // average in-price of the earlier buys.

        private float CalculateRealizedProfitLoss(PortfolioInstrument pi, float soldLots, float sellMargin)
        { 
            // Stays 0 for buys and for any failure inside the try.
            float profitLoss = 0;

            try
            {                
                float averageInPrice = 0;
                float totalExistingLotsInPortfolio = 0;

                // Only negative lot counts, which are sells, get a realized figure; buys and
                // zero-lot transactions return 0.
                if (soldLots < 0)
                {
                    // Walks only the transactions already in pi's list, so the result depends on
                    // LoadPortfolio calling this before adding the current transaction.
                    for (int i=0; i < pi.InstrumentTransactionList.Count; i++)
                    {
                        float tmpLotsBoughtSold = pi.InstrumentTransactionList[i].LotsBoughtSold;
                        float tmpTradePrice = pi.InstrumentTransactionList[i].TradePrice;
                        float tmpMarginPaidReceived = pi.InstrumentTransactionList[i].MarginPaidReceived;

                        // A zero-lot transaction takes this branch, and adding 0 leaves the
                        // running total unchanged.
                        if(tmpLotsBoughtSold <= 0)
                        {
                            //this transaction is another sell
                            totalExistingLotsInPortfolio += tmpLotsBoughtSold;
                        }
                        else
                        {
                            // this transaction is a buy
                            // calculate the new average
                            averageInPrice = (averageInPrice * totalExistingLotsInPortfolio + tmpTradePrice * tmpLotsBoughtSold) / (totalExistingLotsInPortfolio + tmpLotsBoughtSold);
                            
                            // update the total lot during buys
                            totalExistingLotsInPortfolio += tmpLotsBoughtSold;                                
                        }
                    }

                    // Worked example: buy 10 at 5 gives average 5 and total 10; buy 10 at 7 gives
                    // (5*10 + 7*10) / 20 = 6 and total 20; an earlier sell of -5 brings the total
                    // to 15. For a new sell of -4 with sellMargin -2600, the result is 6 * -4 *
                    // 100 - (-2600) = 200, rounded to 2 decimals.
                    profitLoss = (float)Math.Round(averageInPrice * soldLots * 100 - sellMargin, 2);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            
            return profitLoss;
        }

        /// <summary>
        /// Rebuilds portfolio pages, their instruments and their transactions from Portfolio.xml,
        /// working out each sell's realized profit or loss from the transactions read before it.
        /// </summary>
        private void LoadPortfolio()
        {

            YesYesToAllNoNoToAllDialog dialog = new YesYesToAllNoNoToAllDialog();
            bool allowAll = false;
            bool denyAll = false;
            bool allowCurrentIteration = false;
            bool denyCurrentIteration = false;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Portfolio.xml");
                if (!File.Exists(path))
                    return;

                xmlDoc.Load(path);
                XmlNodeList xnodesPortfolio = xmlDoc.GetElementsByTagName("Portfolio");
                XmlNode nodePortfolio = xnodesPortfolio[0];

                XmlNodeList nodesPortfolioPage = nodePortfolio.ChildNodes;
                foreach (XmlNode nodePage in nodesPortfolioPage)
                {
                    //Read Page Name
                    string portfolioPageName = nodePage.Attributes.GetNamedItem("Name").Value;
                    // Trims the saved name and raises PortfolioPageSummaryListChanged once for
                    // each page loaded.
                    PortfolioPageSummary pps = CreateNewPortfolioPageSummary(portfolioPageName);                    
                    try
                    {
                        // InitialCash is optional: a missing or unparsable value is ignored and
                        // the page keeps its initial value.
                        pps.InitialCash = float.Parse(nodePage.Attributes.GetNamedItem("InitialCash").Value);
                    }
                    catch { }

                    //Load all portfolio instruments belonging to this page
                    XmlNodeList nodesInstruments = nodePage.ChildNodes;
                    foreach (XmlNode nodeInstr in nodesInstruments)
                    {
                        int marketID = int.Parse(nodeInstr.Attributes.GetNamedItem("MarketID").Value);
                        int marketSegmentID = int.Parse(nodeInstr.Attributes.GetNamedItem("MarketSegmentID").Value);
                        string instrKey = nodeInstr.Attributes.GetNamedItem("InstrKey").Value;

                        Instrument instr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(marketID, marketSegmentID, instrKey);

                        // Unlike favorites, a portfolio instrument that cannot be found is always
                        // recreated from its saved IDs and key, without asking the user, so the
                        // position and its transactions are kept.
                        if (instr == null)
                        {
                            instr = WELSAVOGlobals.marketDataCache.CreateInstrument(marketID, marketSegmentID, instrKey, WELSAVODataUtils.GetStockCodeFromCtpIsin(instrKey));
                        }

                        PortfolioInstrument pi = new PortfolioInstrument();
                        pi.Instrument = instr;
                        pi.IsEmpty = false;

                        XmlNodeList nodesPfTransactions = nodeInstr.ChildNodes;
                        foreach (XmlNode nodeTransaxn in nodesPfTransactions)
                        {
                            // A transaction with a missing or unparsable attribute is logged and
                            // skipped, and the following transactions are still read.
                            try
                            {
                                string dateTime = nodeTransaxn.Attributes.GetNamedItem("DateTime").Value;
                                float lots = float.Parse(nodeTransaxn.Attributes.GetNamedItem("Lots").Value);
                                float tradedPrice = float.Parse(nodeTransaxn.Attributes.GetNamedItem("TradePrice").Value);
                                float marginPaidOrReceived = float.Parse(nodeTransaxn.Attributes.GetNamedItem("MarginPaidReceived").Value);
                                float commissionAndFees = float.Parse(nodeTransaxn.Attributes.GetNamedItem("CommissionAndFees").Value);

                                PortfolioInstrumentTransaction transaxn = new PortfolioInstrumentTransaction();
                                transaxn.DateTime = dateTime;
                                transaxn.LotsBoughtSold = lots;
                                transaxn.TradePrice = tradedPrice;
                                transaxn.MarginPaidReceived  = marginPaidOrReceived;
                                transaxn.CommissionAndFees = commissionAndFees;                                    
                                // Must run before the Add below, so the average in-price is built
                                // only from earlier transactions in file order.
                                transaxn.RealizedProfitLoss = CalculateRealizedProfitLoss(pi, lots, marginPaidOrReceived);
                                
                                pi.InstrumentTransactionList.Add(transaxn);
                            }
                            catch (Exception ex)
                            {
                                WELSAVOExceptions.LogToConsole(ex);
                            }                              
                        }
                        // The instrument is added after all its transactions are read, so the page
                        // receives it with the transaction list already filled.
                        pps.AddNewPortfolioInstrument(pi);                                                        
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
            finally
            {
                dialog.Dispose();
            }
        }

        /// <summary>
        /// Recreates alerts from Alerts.xml for instruments the market data cache still knows,
        /// restoring conditions, action and active state.
        /// </summary>
        private void LoadAlerts()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Alerts.xml");
                if (!File.Exists(path))
                    return;

                xmlDoc.Load(path);
                XmlNodeList xnodesAlerts = xmlDoc.GetElementsByTagName("Alerts");
                XmlNode nodeAlerts = xnodesAlerts[0];

                XmlNodeList nodesAlertsPage = nodeAlerts.ChildNodes;
                foreach (XmlNode nodeAlert in nodesAlertsPage)
                {
                    int marketID = int.Parse(nodeAlert.Attributes.GetNamedItem("MarketID").Value);
                    // Defaults to 1 when the MarketSegmentID attribute is missing or not numeric,
                    // so alert entries without a usable segment still load.
                    int marketSegmentID = 1;
                    try
                    {
                        marketSegmentID = int.Parse(nodeAlert.Attributes.GetNamedItem("MarketSegmentID").Value);
                    }
                    catch (Exception)
                    {
                    }
                    string instrKey = nodeAlert.Attributes.GetNamedItem("InstrKey").Value;
                    AlertStatus status = (AlertStatus)Enum.Parse(typeof(AlertStatus), nodeAlert.Attributes.GetNamedItem("Status").Value);

                    Instrument instr = WELSAVOGlobals.marketDataCache.GetInstrumentWithNoException(marketID, marketSegmentID, instrKey);

                    // Alerts whose instrument cannot be found are skipped entirely and are left
                    // out of the file on the next save.
                    if (instr == null)
                        continue;

                    WELSAVOAlert alert = NewAlert(instr);

                    // Positional: the Condition element is taken as the first child and the Action
                    // element as the second, matching the order SaveAlerts writes.
                    XmlNode nodeCondition = nodeAlert.ChildNodes[0];
                    foreach (XmlNode cu in nodeCondition.ChildNodes)
                    {
                        int fid = int.Parse(cu.Attributes["FID"].Value);
                        ComparisonOperator oper = (ComparisonOperator)Enum.Parse(typeof(ComparisonOperator), cu.Attributes["Oper"].Value);
                        object value = null;
                        // A condition is kept only when the text converts for that FID and the
                        // result is not null; otherwise that one condition unit is dropped and the
                        // alert still loads.
                        if (WELSAVODataUtils.GetTypeCastedData(fid, cu.Attributes["Value"].Value, out value))
                        {
                            if (value != null)
                            {
                                ConditionUnit tmpCU = new ConditionUnit(fid, oper, value);
                                alert.Condition.ConditionUnits.Add(tmpCU);
                            }
                        }
                    }

                    XmlNode nodeAction = nodeAlert.ChildNodes[1];
                    bool showMessage = bool.Parse(nodeAction.Attributes["ShowMessage"].Value);
                    string message = nodeAction.Attributes["Message"].Value;
                    bool playSound = bool.Parse(nodeAction.Attributes["PlaySound"].Value);
                    string soundFilePath = nodeAction.Attributes["SoundFilePath"].Value;

                    alert.Action.ShowMessage = showMessage;
                    alert.Action.Message = message;
                    alert.Action.PlaySound = playSound;
                    alert.Action.SoundFilePath = soundFilePath;


                    // Alerts saved as active or already met are activated again on load.
                    // Other statuses keep whatever the new alert starts with.
                    if(status == AlertStatus.Active || status == AlertStatus.ConditionMet)
                        alert.Activate();
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Applies saved settings and fields from Downloader.xml onto the profiles already in the
        /// dictionary; it never creates profiles.
        /// </summary>
        private void LoadDownloaderProfiles()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("Downloader.xml");
                if (!File.Exists(path))
                    return;

                xmlDoc.Load(path);
                XmlNodeList xnodesDownloader = xmlDoc.GetElementsByTagName("Downloader");
                XmlNode nodeDownloader = xnodesDownloader[0];

                XmlNodeList nodesProfiles = nodeDownloader.ChildNodes;
                foreach (XmlNode nodeProfile in nodesProfiles)
                {
                    //Read Profile Name
                    string profileName = nodeProfile.Attributes.GetNamedItem("Name").Value;
                    // Defaults used for any attribute that is missing or fails to parse.
                    DownloadType dt = DownloadType.Fixed;
                    string sep = ",";
                    bool headers = false;
                    int sortFID1 = -1;
                    int sortFID2 = -1;
                    SortOrder so = SortOrder.None;
                    SortOrder so2 = SortOrder.None;
                    string postDownloadScript = "";

                    // The attributes are parsed in this order and the first failure stops the
                    // rest. For example, if SortByFID2 is missing, the values parsed before it,
                    // including PostDownloadScript, are kept, while SortByFID2 and SortOrder2 keep
                    // their defaults.
                    try
                    {
                        dt = (DownloadType)Enum.Parse(typeof(DownloadType), nodeProfile.Attributes.GetNamedItem("DownloadType").Value);
                        sep = nodeProfile.Attributes.GetNamedItem("Separator").Value;
                        headers = bool.Parse(nodeProfile.Attributes.GetNamedItem("Headers").Value);
                        sortFID1 = int.Parse(nodeProfile.Attributes.GetNamedItem("SortByFID").Value);
                        so = (SortOrder)Enum.Parse(typeof(SortOrder), nodeProfile.Attributes.GetNamedItem("SortOrder").Value);
                        postDownloadScript = nodeProfile.Attributes.GetNamedItem("PostDownloadScript").Value;
                        sortFID2 = int.Parse(nodeProfile.Attributes.GetNamedItem("SortByFID2").Value);
                        so2 = (SortOrder)Enum.Parse(typeof(SortOrder), nodeProfile.Attributes.GetNamedItem("SortOrder2").Value);
                    }
                    catch (Exception ex)
                    {
                        WELSAVOExceptions.LogToConsole(ex);
                    }

                    // The name must already be a dictionary key; for other names this returns
                    // null, the assignments below throw, and the outer catch ends the load of the
                    // remaining profiles.
                    DownloaderProfile downProfile = GetDownloaderProfile(profileName);

                    downProfile.Separator = sep;
                    downProfile.DownloadType = dt;
                    // MarketID is parsed outside the optional block, so a missing or bad MarketID
                    // is not defaulted and ends the load in the outer catch.
                    downProfile.MarketID = int.Parse(nodeProfile.Attributes.GetNamedItem("MarketID").Value);
                    downProfile.IncludeHeaders = headers;
                    downProfile.SortByFID = sortFID1;
                    downProfile.SortOrder = so;
                    downProfile.SortByFID2 = sortFID2;
                    downProfile.SortOrder2 = so2;
                    downProfile.PostDownloadScript = postDownloadScript;

                    XmlNodeList nodesFields = nodeProfile.ChildNodes;
                    foreach (XmlNode nodeField in nodesFields)
                    {
                        int fid = int.Parse(nodeField.Attributes.GetNamedItem("FID").Value);
                        int size = int.Parse(nodeField.Attributes.GetNamedItem("Size").Value);
                        int spaces = int.Parse(nodeField.Attributes.GetNamedItem("Spaces").Value);

                        DownloaderField downloaderField = new DownloaderField(fid, size, spaces);
                        // Fields are appended to the profile's existing field list; this method
                        // does not clear it first.
                        downProfile.DownloaderFieldList.Add(downloaderField);
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Loads the saved grid view style only when the file exists; otherwise the UI config cache
        /// keeps its current styles.
        /// </summary>
        private void LoadUserGridViewStyle()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("WELSAVOGridViewStyle.xml");
                if (File.Exists(path))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;

                    xmlDoc.Load(path);

                    XmlNodeList nodesStyle = xmlDoc.GetElementsByTagName("welsavo-grid-view-style");

                    WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle = XMLUtils.GetGridViewStyle(nodesStyle[0]);
                    // Both properties end up referring to the same style object that was just
                    // read.
                    WELSAVOGlobals.uiConfigCache.DefaultViewStyle = WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle; 
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Writes the current default grid view style as XML text to WELSAVOGridViewStyle.xml,
        /// under the element name LoadUserGridViewStyle looks for.
        /// </summary>
        public void SaveUserGridViewStyle()
        {
            try
            {
                // FileMode.Create truncates an existing file, so the old content is gone even if
                // the writing below fails.
                FileStream fs = new FileStream(WELSAVOConstants.Paths.GetUserSettingPath("WELSAVOGridViewStyle.xml"), FileMode.Create);
                string data = XMLUtils.GetXML(WELSAVOGlobals.uiConfigCache.DefaultGridViewStyle, "welsavo-grid-view-style");
                byte[] buff = Encoding.ASCII.GetBytes(data);
                fs.Write(buff, 0, buff.Length);
                fs.Flush();
                fs.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Not called by LoadUserSettings. It reads GlobalSettings.xml and pushes each known
        /// section into the main window or the UI config cache.
        /// </summary>
        public void LoadGlobalSettings()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                string path = WELSAVOConstants.Paths.GetUserSettingPath("GlobalSettings.xml");
                if (!File.Exists(path))
                    return;

                xmlDoc.Load(path);
                XmlNode xmlNode = xmlDoc.GetElementsByTagName("GlobalSettings")[0];

                // Sections are matched by element name, so order in the file does not matter and
                // unknown elements are ignored. Each case has its own try, so one bad section does
                // not stop the rest.
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "MainWindowSettings":
                            try
                            {
                                // If one of these four values fails to parse, the values set
                                // before it remain applied and the rest are skipped.
                                WELSAVOGlobals.mainWindow.FullScreenMode = bool.Parse(node.Attributes["FullScreen"].Value);
                                WELSAVOGlobals.mainWindow.MenubarVisible = bool.Parse(node.Attributes["Menubar"].Value);
                                WELSAVOGlobals.mainWindow.ToolbarVisible = bool.Parse(node.Attributes["Toolbar"].Value);
                                WELSAVOGlobals.mainWindow.StatusbarVisible = bool.Parse(node.Attributes["Statusbar"].Value);
                            }
                            catch (Exception ex)
                            {
                                WELSAVOExceptions.LogToConsole(ex);
                            }
                            break;
                        case "DialogsTransparency":
                            try
                            {
                                WELSAVOGlobals.uiConfigCache.WELSAVODialogTransparencyEnabled = bool.Parse(node.Attributes["Enabled"].Value);
                                WELSAVOGlobals.uiConfigCache.WELSAVODialogOpacity = double.Parse(node.Attributes["Opacity"].Value);
                            }
                            catch (Exception ex)
                            {
                                WELSAVOExceptions.LogToConsole(ex);
                            }
                            break;
                        case "TitlebarVisibility":
                            try
                            {
                                WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility = (WELSAVOWorksheetViewTitlebarVisibility)Enum.Parse(typeof(WELSAVOWorksheetViewTitlebarVisibility), node.Attributes["Type"].Value);
                                WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarAutoHideTime = int.Parse(node.Attributes["AutoHideTime"].Value);
                            }
                            catch (Exception ex)
                            {
                                WELSAVOExceptions.LogToConsole(ex);
                            }
                            break;
                        case "DDEEnabled":
                            try
                            {
                                WELSAVOGlobals.uiConfigCache.DDEEnabled = bool.Parse(node.Attributes["Value"].Value);
                            }
                            catch (Exception ex)
                            {
                                WELSAVOExceptions.LogToConsole(ex);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Writes all four sections that LoadGlobalSettings understands, using the same element and
        /// attribute names.
        /// </summary>
        private void SaveGlobalSettings()
        {
            try
            {
                string path = WELSAVOConstants.Paths.GetUserSettingPath("GlobalSettings.xml");
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("GlobalSettings");

                xml.WriteStartElement("MainWindowSettings");
                xml.WriteAttributeString("FullScreen", WELSAVOGlobals.mainWindow.FullScreenMode.ToString());
                xml.WriteAttributeString("Menubar", WELSAVOGlobals.mainWindow.MenubarVisible.ToString());
                xml.WriteAttributeString("Toolbar", WELSAVOGlobals.mainWindow.ToolbarVisible.ToString());
                xml.WriteAttributeString("Statusbar", WELSAVOGlobals.mainWindow.StatusbarVisible.ToString());
                xml.WriteEndElement();

                xml.WriteStartElement("DialogsTransparency");
                xml.WriteAttributeString("Enabled", WELSAVOGlobals.uiConfigCache.WELSAVODialogTransparencyEnabled.ToString());
                // Written with double.ToString and read back with double.Parse, so the text is
                // formatted and parsed with the current culture.
                xml.WriteAttributeString("Opacity", WELSAVOGlobals.uiConfigCache.WELSAVODialogOpacity.ToString());
                xml.WriteEndElement();

                xml.WriteStartElement("TitlebarVisibility");
                xml.WriteAttributeString("Type", WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarVisibility.ToString());
                xml.WriteAttributeString("AutoHideTime", WELSAVOGlobals.uiConfigCache.WELSAVOWorksheetViewTitlebarAutoHideTime.ToString());
                xml.WriteEndElement();

                xml.WriteStartElement("DDEEnabled");
                xml.WriteAttributeString("Value", WELSAVOGlobals.uiConfigCache.DDEEnabled.ToString());
                xml.WriteEndElement();

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        #endregion
    
    
        #region Saved Password Methods

        /// <summary>
        /// Returns the in-memory value, which LoadSavedPasswords fills from the file's LastLogin
        /// attribute.
        /// </summary>
        public string GetLastLogin()
        {
            return userSavedPasswords.LastLogin;
        }

        public void SetLastLogin(string user)
        {
            userSavedPasswords.LastLogin = user;
        }

        /// <summary>
        /// Returns an empty string for a user with no saved password instead of null.
        /// </summary>
        public string GetSavedPassword(string user)
        {
            if(userSavedPasswords.UserPasswordList.ContainsKey(user)) {
                return userSavedPasswords.UserPasswordList[user];
            }
            else
                return "";
        }

        /// <summary>
        /// Also records the user as the last login. The indexer replaces an existing password for
        /// the same user instead of throwing.
        /// </summary>
        public void SavePassword(string user, string password)
        {
            userSavedPasswords.LastLogin = user;
            userSavedPasswords.UserPasswordList[user] = password;
        }

        /// <summary>
        /// Removing a user does not change LastLogin, even when it names that user.
        /// </summary>
        public void UnsavePassword(string user)
        {
            if (userSavedPasswords.UserPasswordList.ContainsKey(user))
            {
                userSavedPasswords.UserPasswordList.Remove(user);
            }
        }
        
        /// <summary>
        /// Reads from the application setting path, not the per-user one used by the other files.
        /// There is no File.Exists check, so a missing file throws in Load and is only logged.
        /// </summary>
        public void LoadSavedPasswords()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                string path = WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOSavedPasswords.xml");
                xmlDoc.Load(path);
                XmlNode xmlNode = xmlDoc.GetElementsByTagName("SavedPasswords")[0];

                // last login
                string lastLogin = xmlNode.Attributes["LastLogin"].Value;
                userSavedPasswords.LastLogin = lastLogin;

                string user;
                string password;
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    user = Security.Decrypt(node.Attributes["User"].Value);                    
                    password = Security.Decrypt(node.Attributes["Password"].Value);
                    // Add throws when a decrypted user name is already in the list; the catch then
                    // logs it and the remaining accounts are not loaded.
                    userSavedPasswords.UserPasswordList.Add(user, password);
                }
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }
        }

        /// <summary>
        /// Rewrites the whole file from memory, one Account element per user, with user name and
        /// password each passed through Security.Encrypt; LastLogin is written as is.
        /// </summary>
        public void SavePasswords()
        {
            try
            {                
                string path = WELSAVOConstants.Paths.GetApplicationSettingPath("WELSAVOSavedPasswords.xml");
                XmlTextWriter xml = new XmlTextWriter(path, null);
                xml.Formatting = Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("SavedPasswords");
                xml.WriteAttributeString("LastLogin", userSavedPasswords.LastLogin);

                foreach (string user in userSavedPasswords.UserPasswordList.Keys)
                {
                    xml.WriteStartElement("Account");
                    xml.WriteAttributeString("User", Security.Encrypt(user));
                    xml.WriteAttributeString("Password", Security.Encrypt(userSavedPasswords.UserPasswordList[user]));
                    xml.WriteEndElement();
                }

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Flush();
                xml.Close();
                
            }
            catch (Exception ex)
            {
                WELSAVOExceptions.LogToConsole(ex);
            }  
        }
        
        #endregion        
    }    
}
