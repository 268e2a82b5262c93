/*
 * Fetches data from the web service for the current session and loads it into the global market
 * data cache. Authenticate must succeed first, because every later call passes the session ID it
 * stores. Most loaders download delimited text and pass it to LoadFromCSV with a target market and
 * segment. In that text, the first line lists FIDs and each later line is one instrument, keyed by
 * its FID 0 column. Most loaders catch and log their own exceptions, so one failed download does
 * not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenneDor.Data.Market;
using FenneDor.WELSAVOWebServices;
using FenneDor.Globals;
using FenneDor.Commons.Exceptions;
using FenneDor.Utils;

namespace FenneDor.Controller {
	class WELSAVOWebServiceDataOperations {
		/// <summary>
		/// Set by the last failed Authenticate call and read through LoginFailedReason; starts as
		/// "Unknown".
		/// </summary>
		private static string loginFailedReason = "Unknown";

		public static string LoginFailedReason {
			get { return WELSAVOWebServiceDataOperations.loginFailedReason; }
		}

		/// <summary>
		/// Single quotes are stripped from the user name, and only an MD5 hash of the password is
		/// sent. The session, however, keeps the name and password as entered. Any status other
		/// than the success code is mapped to a readable reason, and the method returns false
		/// without touching the session.
		/// </summary>
		public static bool Authenticate(string clientId, string user, string password) {
			AuthenticationResponse response = WELSAVOGlobals.webService.Login(clientId, user.Replace("'", ""), Utils.Security.GetMD5Hash(password));

			if(response.loginStatus != "WELSAVO-001-00") {
				switch(response.loginStatus) {
					case "WELSAVO-001-01":
						loginFailedReason = "Invalid Client ID, Username or Password";
						break;
					case "WELSAVO-001-02":
						loginFailedReason = "Subscription not Started";
						break;
					case "WELSAVO-001-03":
						loginFailedReason = "Subscription Expired";
						break;
					case "WELSAVO-001-04":
						loginFailedReason = "Subscription Disabled";
						break;
					case "WELSAVO-001-05":
						loginFailedReason = "Maximum Active Connections Limit reached";
						break;
					case "WELSAVO-001-06":
						loginFailedReason = "User Account Disabled";
						break;
					case "WELSAVO-001-07":
						loginFailedReason = "User already logged in";
						break;
					default:
						loginFailedReason = "Unknown";
						break;
				}
				return false;
			} else {
				// On success, the session keeps the session ID and the primary and backup
				// broadcaster addresses for later calls, and FileUtils stores the client ID.
				WELSAVOGlobals.session.ClientID = clientId;
                WELSAVOGlobals.session.UserName = user;
                WELSAVOGlobals.session.Password = password;
                WELSAVOGlobals.session.SessionID = response.sessionID;
                WELSAVOGlobals.session.BroadcasterIP = response.broadcasterIp;
                WELSAVOGlobals.session.BroadcasterPort = response.broadcasterPort;
                WELSAVOGlobals.session.BackupBroadcasterIP = response.backupBroadcasterIp;
                WELSAVOGlobals.session.BackupBroadcasterPort = response.backupBroadcasterPort;
                FileUtils.StoreClientID(clientId);

				return true;
			}
		}

		public static void GetWELSAVOPackageFeatureIDs() {
			int[] featureIDList = WELSAVOGlobals.webService.getFenneDorFeaturesIDList(WELSAVOGlobals.session.SessionID);

			// A null or empty list leaves the session's feature IDs unchanged; otherwise each
			// returned ID is added to the session's list.
			if(featureIDList == null || featureIDList.Length == 0) {
				return;
			}

			foreach(int id in featureIDList) {
				WELSAVOGlobals.session.FeatureIDList.Add(id);
			}
		}
		
		/// <summary>
		/// Runs in a fixed order, with the market 1 segment 1 snapshot first. The later
		/// fundamental-info and entitlement loads target that same segment and pass
		/// createIfNotExists as false.
		/// </summary>
		public static void LoadAllMarketSnapshots() {
			LoadCTP1bSnapshotDataFromCSV();
			LoadELVENIXSnapshotDataFromCSV();
			LoadCTPFundamentalInfo();
			LoadIndexInfo();
			LoadEntitlementAnnouncement();
		}

		public static void LoadCTPFundamentalInfo() {
			try {
				string csv = WELSAVOGlobals.webService.getFundamentalInfoAsCSV(WELSAVOGlobals.session.SessionID, 1);
				LoadFromCSV(1, 1, csv, "\n", ",", false);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public static void LoadBoardsAndSectorsInfo() {
			try {
				string csv = WELSAVOGlobals.webService.getBoardsInfoAsCSV(WELSAVOGlobals.session.SessionID, 1);
				// Boards and sectors go to segments 11 and 12 of market 1, using the newline and
				// comma defaults.
				LoadFromCSV(1, 11, csv);
				csv = WELSAVOGlobals.webService.getSectorInfoAsCSV(WELSAVOGlobals.session.SessionID, 1);
				LoadFromCSV(1, 12, csv);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		#region Load SnapshotData From CSV

		public static void LoadSGXSnapshotDataFromCSV() {
			try {
				string csv = WELSAVOGlobals.webService.getCurrentSnapshotAsCSV(WELSAVOGlobals.session.SessionID, 2);
				LoadFromCSV(2, 1, csv);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public static void LoadELVENIXSnapshotDataFromCSV() {
			try {
				string csv = WELSAVOGlobals.webService.getCurrentSnapshotAsCSV(WELSAVOGlobals.session.SessionID, 5);
				LoadFromCSV(5, 1, csv);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public static void LoadCTP1bSnapshotDataFromCSV() {
			try {
				string csv = WELSAVOGlobals.webService.getCurrentSnapshotAsCSV(WELSAVOGlobals.session.SessionID, 1);
				LoadFromCSV(1, 1, csv, "\n", "^");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			} finally {
				// This check runs in finally, so it also fires after a successful load. If market
				// 1 segment 1 holds 500 or fewer instruments, the snapshot is treated as failed
				// and the application exits.
				if(WELSAVOGlobals.marketDataCache.Markets[1].MarketSegments[1].Instruments.Count <= 500) {
					MessageBox.Show("Error while Loading Snapshot Data. Please relogin");
					Application.Exit();
				}
			}
		}
		#endregion

		#region Load Historical Data From CSV

		/// <summary>
		/// These historical loaders have no try block, so a web service failure reaches the caller.
		/// LoadFromCSV still logs its own parse errors.
		/// </summary>
		internal static void LoadCTP1bSevenDaysHistoricalData() {
			string csv = WELSAVOGlobals.webService.getSevenDayHistoricalDataAsCSV(WELSAVOGlobals.session.SessionID, 1);
			LoadFromCSV(1, 1, csv, "\n", ",", false);
		}

		internal static void LoadCTP1bIndexSevenDaysHistoricalData() {
			string csv = WELSAVOGlobals.webService.getSevenDayHistoricalDataAsCSV(WELSAVOGlobals.session.SessionID, 101);
			LoadFromCSV(1, 2, csv, "\n", ",", false);
		}

		internal static void LoadELVENIXSevenDaysHistoricalData() {
			string csv = WELSAVOGlobals.webService.getSevenDayHistoricalDataAsCSV(WELSAVOGlobals.session.SessionID, 5);
			LoadFromCSV(5, 1, csv, "\n", ",", false);
		}

		#endregion

		#region Load OddLots From CSV

		public static void LoadOddLots() {
			try {
			string csv = WELSAVOGlobals.webService.getOddLotInfoAsCSV(WELSAVOGlobals.session.SessionID, 1);
			LoadFromCSV(1, 4, csv, "\n", "^");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}
		#endregion

		#region Load Buyings From CSV

		public static void LoadBuyingIn() {
			try {
			string csv = WELSAVOGlobals.webService.getBuyingInfoAsCSV(WELSAVOGlobals.session.SessionID, 1);
			// Buying-in data fills segment 3, and its odd-lot variant fills segment 5. If the
			// first download fails, the second is not attempted.
			LoadFromCSV(1, 3, csv, "\n", "^");
			csv = WELSAVOGlobals.webService.getBuyingInOddLotInfoAsCSV(WELSAVOGlobals.session.SessionID, 1);
			LoadFromCSV(1, 5, csv, "\n", "^");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}
		#endregion

		#region Load EntitlementAnnountment from CSV

		public static void LoadEntitlementAnnouncement() {
			try {
				string csv = WELSAVOGlobals.webService.getEntitlementAnnouncementAsCSV(WELSAVOGlobals.session.SessionID, 1);
				LoadFromCSV(1, 1, csv, "\n", "@#@", false);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}
		#endregion

		#region Generic Methods

		public class Field {
			public int fid;
			public object val;

			public Field(int f, object v) {
				fid = f;
				val = v;
			}
		}

		/// <summary>
		/// Shorthand for newline- and comma-separated data. The inner overload already logs parse
		/// errors, so this catch only sees what escapes it.
		/// </summary>
		private static void LoadFromCSV(int marketID, int marketSegmentID, string csv) {
			try {
				LoadFromCSV(marketID, marketSegmentID, csv, "\n", ",");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}
		#endregion

		public static void LoadIndexInfo() {
			try {
				string csv = WELSAVOGlobals.webService.getIndexInfoAsCSv(WELSAVOGlobals.session.SessionID, 1);
				LoadFromCSV(1, 2, csv, "\n", ",");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public static void LoadForexData() {
			try {
				string csv = WELSAVOGlobals.webService.getCurrentSnapshotAsCSV(WELSAVOGlobals.session.SessionID, 8);
				LoadFromCSV(8, 1, csv, "\n", "^");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public static void LoadFBMKLCIContributors() {
			try {
				WELSAVOGlobals.marketDataMap.FBMKLCIContributors = WELSAVOGlobals.webService.getKLCIContributorsList(WELSAVOGlobals.session.SessionID);
				// Array.Sort puts the downloaded contributor list into ascending order, in place,
				// before the map is read elsewhere.
				Array.Sort(WELSAVOGlobals.marketDataMap.FBMKLCIContributors);
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		public static void LoadTodaysWELSAVOAnnouncements() {
			try {
				Announcements[] announcements = WELSAVOGlobals.webService.getWELSAVOAnnouncements(WELSAVOGlobals.session.SessionID);

				bool any = false;

				// Each announcement becomes one flash news text with CRLF line breaks, including
				// converted message newlines. The window opens once, and only if at least one
				// announcement arrived.
				foreach(Announcements a in announcements) {
					string str = "";
					str += a.title + "\r\n";
					str += "\r\n";
					str += a.message.Replace("\n", "\r\n") + "\r\n\r\n";
					str += "- PELVOVEX\r\n\r\n";
					str += "Message sent at: " + a.announceTime + "\r\n";

					WELSAVOGlobals.mainWindow.NewFlashNews(str);
					any = true;
				}
				if(any) {
					WELSAVOGlobals.mainWindow.ShowFlashNewsWindow();
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		private static void LoadFromCSV(int marketID, int marketSegmentID, string csv, string lineSep, string fieldSep) {
			LoadFromCSV(marketID, marketSegmentID, csv, lineSep, fieldSep, true);
		}

		/// <summary>
		/// Null or empty input is skipped, and blank rows are ignored. For example, "0,1\nABC,2.5"
		/// with "," gives FIDS [0,1], then one row with key "ABC" and map {0:"ABC",1:"2.5"}. The
		/// header and each row are trimmed, so a trailing "\r" from CRLF data is dropped.
		/// </summary>
		private static void LoadFromCSV(int marketID, int marketSegmentID, string csv, string lineSep, string fieldSep, bool createIfNotExists) {
			if(csv == null || csv == "") {
				return;
			}
			try {
				string[] recs = csv.Split(new string[] { lineSep }, StringSplitOptions.None);
				int rec_cnt = 0;
				int[] FIDS = new int[0];
				foreach (string rec in recs) {

					// The first record must be a header of integer FIDs. A non-numeric entry
					// throws, which is logged and abandons the whole load.
					if (rec_cnt++ == 0) {
						string[] fid_strs = rec.Trim().Split(new string[] { fieldSep }, StringSplitOptions.None);
						FIDS = new int[fid_strs.Length];
						for (int j = 0; j < fid_strs.Length; j++) {
							FIDS[j] = int.Parse(fid_strs[j]);
						}
						continue;
					}
					if (rec.Trim() == "") {
						continue;
					}

					string[] data = rec.Trim().Split(new string[] { fieldSep }, StringSplitOptions.None);
					string key = null;
					Dictionary<int, string> fidValsMap = new Dictionary<int, string>();
					// A row with fewer fields than the header throws and ends the load at that
					// row, keeping the rows before it. A repeated FID keeps the value from its
					// last column.
					for (int j = 0; j < FIDS.Length; j++) {
						int fid = FIDS[j];
						string valStr = data[j];
						if (fid == 0) {
							key = valStr;
						}
						fidValsMap[fid] = valStr;
					}

					// A row is identified only by its FID 0 column, so a row without one has no
					// key and is skipped.
					if (key != null) {
						WELSAVOGlobals.marketDataCache.CreateOrUpdateFields(marketID, marketSegmentID, key, fidValsMap, false, createIfNotExists);
					}
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		internal static void FetchTrackingData(int marketID, int marketSegmentID, string instrCode) {
			try {
				string date = System.DateTime.Now.ToString("yyyyMMdd");

				string trackingdatacsv = WELSAVOGlobals.webService.getTrackingDataAsCSV("1", marketID, marketSegmentID, instrCode, date, 0, Int32.MaxValue);
				try {
				} catch(Exception ex) {
					WELSAVOExceptions.LogToConsole(ex);
				}
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		internal static void LoadCTPDBTData() {
			try {
				string csv = WELSAVOGlobals.webService.getDBTSnapshotAsCSV(WELSAVOGlobals.session.SessionID, 1);
				LoadFromCSV(1, 6, csv, "\n", "^");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		internal static void LoadRecentNewsHeadlines() {
			try {
				string csv = WELSAVOGlobals.webService.getRecentNewsHeadLinesAsCSV(WELSAVOGlobals.session.SessionID, 0, 0);
				// News headlines and market holidays go to market 0, segments 10 and 9. Both use
				// multi-character separators instead of newline and comma.
				LoadFromCSV(0, 10, csv, "$#@", "*#*");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}

		internal static void LoadMarketHolidays() {
			try {
				string csv = WELSAVOGlobals.webService.getMarketHolidaysList(WELSAVOGlobals.session.SessionID, 0, 0);
				LoadFromCSV(0, 9, csv, "\n", "#@#");
			} catch(Exception ex) {
				WELSAVOExceptions.LogToConsole(ex);
			}
		}
	}
}
