/*
 * Holds the program's shared constants: settings file names and the helpers that turn them into
 * full paths, byte delimiters for BCF parsing, numeric field ids (FIDs) in a generic set plus
 * market-specific additions, and filter, market, segment, news-source, notification and feature
 * numbers, together with service endpoints. The path helpers join a settable base path to a fixed
 * folder layout; the user and common-data helpers also create the folder when it is absent, so
 * calling them touches the disk. Most values are const and compiled into callers, while version,
 * the two base paths and welsavoFailsafeWebServiceUrl are mutable statics read at the moment of
 * use.
 */
using System;
using System.Windows.Forms;
using System.IO;
using FenneDor.Commons;

namespace FenneDor.Globals
{
    /// <summary>
    /// Only static members and nested classes; the nested classes just group related values and
    /// hold no per-instance state.
    /// </summary>
    class WELSAVOConstants
    {
        /// <summary>
        /// A static field rather than a const, so it can be changed at runtime and every reader
        /// sees the current value.
        /// </summary>
        public static String version = "1.0.0.0";
        public class Paths //Stores the file path for different deployments
        {
            /// <summary>
            /// Bare file names with no folder part; a caller picks the folder by passing one of
            /// them to a Get*Path helper below.
            /// </summary>
            public const String WELSAVO_SAVED_PASSWORDS= "WELSAVOSavedPasswords.xml";
            public const String WELSAVO_CONNECTION_INFO = "WELSAVOConnectionInfo.xml";
            public const String WELSAVO_FIELDS_DESCR = "WELSAVOFieldsDescr.xml";
            public const String WELSAVO_STD_GRID_VIEWS_DESCR = "WELSAVOStdGridViews.xml";
            public const String WELSAVO_MARKET_FEATURES_DESCR = "WELSAVOMarketFeaturesDescr.xml";
            public const String WELSAVO_GRID_VIEW_STYLE = "WELSAVOGridViewStyle.xml";
            public const String WELSAVO_GRID_VIEW_STYLE_PRESETS = "WELSAVOViewStylePresets.xml";
            public const String WELSAVO_NEWS_SECTIONS_DESCR = "WELSAVONewsSectionsDescr.xml";
            public const String WELSAVO_DETAILS_TEMPLATE = "Details.html";
            public const String WELSAVO_CLIENT_ID = "FenneDorID";
            public const String WELSAVO_ALERT_SOUND_FILE = "alert.wav"; 

            public const String WELSAVO_GLOBAL_SETTINGS = "GlobalSettings.xml"; 
            public const String WELSAVO_QUOTES_TICKER_FILE = "QuotesTicker.xml";
            public const String WELSAVO_FAVORITE_FILE = "Favorites.xml";
            public const String WELSAVO_PORTFOLIO_FILE = "Portfolio.xml";
            public const String WELSAVO_ALERT_FILE = "Alerts.xml";
            public const String WELSAVO_DOWNLOADER_FILE = "Downloader.xml";
            public const String WELSAVO_CUSTOMIZABLE_FILE = "Customizable.xml";

            /// <summary>
            /// Layout and worksheet meta-information names come in pairs, one saved default and one
            /// for the current or last-closed state.
            /// </summary>
            public const String WELSAVO_DEFAULT_LAYOUT_FILE = "SavedDefaultDockLayout.xml";
            public const String WELSAVO_LAST_CLOSING_LAYOUT_FILE = "LastClosingDockLayout.xml";
            public const String WELSAVO_OPEN_WORKSHEETS_METAINFO = "OpenWorksheetsMetaInfo.xml";
            public const String WELSAVO_DEFAULT_WORKSHEETS_METAINFO = "SavedDefaultWorksheetsMetaInfo.xml";
            /// <summary>
            /// Has no extension, unlike the other names in this class.
            /// </summary>
            public const String WELSAVO_OPEN_WORKSHEETS_PREFIX = "Worksheet";

            /// <summary>
            /// Both base paths start empty; until they are set, the helpers return paths that begin
            /// with a backslash, which Windows resolves against the root of the current drive.
            /// </summary>
            private static String applicationSettingBasePath = "";
            private static String userSettingBasePath = "";

            /// <summary>
            /// The setter stores the value as given with no check; a value that already ends in a
            /// backslash gives two backslashes between it and the next path part.
            /// </summary>
            public static String ApplicationSettingBasePath
            {
                get { return applicationSettingBasePath;  }
                set{applicationSettingBasePath = value; }
            }

            public static String UserSettingBasePath
            {
                get { return userSettingBasePath; }
                set { userSettingBasePath = value; }
            }

            /// <summary>
            /// Returns the path of a file in the per-user folder
            /// &lt;base&gt;\WELSAVO\&lt;login&gt;, creating that folder and any missing parents
            /// first but never the file itself. With base D:\Data and login trader1, passing
            /// "Favorites.xml" gives D:\Data\WELSAVO\trader1\Favorites.xml.
            /// </summary>
            public static String GetUserSettingPath(String file)
            {
                // The login name is read on every call, so once it changes later calls point at
                // the new user's folder; if it is null or empty the directory becomes the WELSAVO
                // folder itself.
                String dir = userSettingBasePath + "\\WELSAVO\\" + WELSAVOGlobals.userLoginName;
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                // If Create fails, for example for lack of permission or a bad base path, its
                // exception reaches the caller because nothing here catches it.
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                // The file name is appended after a single backslash with no check, so a name with
                // its own folder part, such as sub\a.xml, points into a subfolder that is not
                // created here.
                return dir + "\\" + file;     
            }

            /// <summary>
            /// Same layout as GetUserSettingPath with a Backup subfolder created on demand, giving
            /// D:\Data\WELSAVO\trader1\Backup\Favorites.xml for the example there. It reads the
            /// UserSettingBasePath property, which returns the same field.
            /// </summary>
            public static String GetUserSettingBackupPath(String file)
            {
                String dir = UserSettingBasePath + "\\WELSAVO\\" + WELSAVOGlobals.userLoginName + "\\Backup";
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                return dir + "\\" + file;     
            }
            /// <summary>
            /// Shared by every login: the folder is &lt;base&gt;\WELSAVO\data whoever is logged in,
            /// created if missing, so D:\Data with "x.dat" gives D:\Data\WELSAVO\data\x.dat.
            /// </summary>
            public static String GetCommonMarketDataPath(String file)
            {
                String dir = userSettingBasePath + "\\WELSAVO\\data";
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                return dir + "\\" + file; 
            }
            /// <summary>
            /// Pure string building with no disk access or existence check: with base C:\App,
            /// "X.xml" gives C:\App\Config\X.xml whether or not that folder exists.
            /// </summary>
            public static String GetApplicationSettingPath(String file)
            {
                return applicationSettingBasePath + "\\" + "Config" + "\\" + file;
            }

            /// <summary>
            /// Like GetApplicationSettingPath without the Config folder, so the same inputs give
            /// C:\App\X.xml.
            /// </summary>
            public static String GetApplicationBasePath(String file)
            {
                return applicationSettingBasePath + "\\" + file;
            }
        }

        /// <summary>
        /// STX, ETX, FS, GS, RS and US hold the values of the ASCII control codes with those names:
        /// start of text, end of text, and the file, group, record and unit separators.
        /// </summary>
        public class BCFParsing //Constants to read BCF fields
        {
            public const byte STX = 0x02;
            public const byte ETX = 0x03;
            public const byte FS = 0x1C;
            public const byte GS = 0x1D;
            public const byte RS = 0x1E;
            public const byte US = 0x1F;
            /// <summary>
            /// Kept as a byte like the delimiters, so it cannot exceed 255, and any arithmetic with
            /// it is carried out as int.
            /// </summary>
            public const byte HEADER_LENGTH = 22;
        }

        public class WebService
        {
            public const String STATUS_SUCCESS = "WELSAVO-01-01";
        }

        /// <summary>
        /// Field ids are split into bands by data type, following the section comments in Generic:
        /// prices below 180, percentages from 180, quantities and counts from 200, dates and times
        /// from 400, a 32-bit integer at 504, strings from 600, and message, news and event fields
        /// from 1000.
        /// </summary>
        public class FIDs
        {
            public class Generic 
            {
                //----------------------------------------------
                //FIDs start here
                //Instrument Code long - Unique identifier for instrument
                public const int KEY                = 0;

                //Decimal Price - range/spread
                public const int TRADE_PRICE        = 1;
                /// <summary>
                /// Price FID = 2n for the bid and 2n+1 for the ask at depth level 1. Levels 2 to 5
                /// continue at 25 to 32, so the bid at level n is 21+2n (level 3 bid = 27).
                /// </summary>
                public const int BEST_BID_PRICE1    = 2;
                public const int BEST_ASK_PRICE1    = 3;
                public const int DAY_OPEN_PRICE     = 4;
                public const int DAY_HIGH_PRICE     = 5;
                public const int DAY_LOW_PRICE      = 6;
                public const int PREV_CLOSE_PRICE   = 7;
                public const int REF_PRICE          = 8;
                public const int PRICE_CHANGE       = 9;
                public const int DAY_VAL            = 10;
                public const int AVG_PRICE          = 11;
                public const int RANGE              = 12;
                public const int SESSION2_OPEN_PRICE= 13;
                public const int THEOR_OPEN_PRICE1  = 14;
                public const int THEOR_CLOSE_PRICE1 = 15;
                public const int THEOR_OPEN_PRICE2  = 16;
                public const int THEOR_CLOSE_PRICE2 = 17;
                public const int SETTLE_PRICE       = 18;
                public const int STRIKE_PRICE       = 19;
                public const int VWAP               = 20;
                public const int RSS_PRICE          = 21;
                public const int OMMT_PRICE         = 22;
                public const int OMMT_VAL           = 23;
                public const int NON_OMMT_VAL       = 24;
                public const int BEST_BID_PRICE2    = 25;
                public const int BEST_ASK_PRICE2    = 26;
                public const int BEST_BID_PRICE3    = 27;
                public const int BEST_ASK_PRICE3    = 28;
                public const int BEST_BID_PRICE4    = 29;
                public const int BEST_ASK_PRICE4    = 30;
                public const int BEST_BID_PRICE5    = 31;
                public const int BEST_ASK_PRICE5    = 32;
                /// <summary>
                /// Ids 33 to 42 are unused: price depth stops at level 5, while the quantity and
                /// order ids below go to level 10.
                /// </summary>
                public const int CALL_PRICE         = 43;
                public const int ICULS_CONV_PRICE   = 44;
                /// <summary>
                /// Ten numbered groups of four prices each: group n's open is 41 + 4n, with high,
                /// low and close at +1, +2 and +3, so group 1 spans 45 to 48 and group 10 spans 81
                /// to 84.
                /// </summary>
                public const int DAY_OPEN_PRICE1    = 45;
                public const int DAY_HIGH_PRICE1    = 46;
                public const int DAY_LOW_PRICE1     = 47;
                public const int DAY_CLOSE_PRICE1   = 48;
                public const int DAY_OPEN_PRICE2    = 49;
                public const int DAY_HIGH_PRICE2    = 50;
                public const int DAY_LOW_PRICE2     = 51;
                public const int DAY_CLOSE_PRICE2   = 52;
                public const int DAY_OPEN_PRICE3    = 53;
                public const int DAY_HIGH_PRICE3    = 54;
                public const int DAY_LOW_PRICE3     = 55;
                public const int DAY_CLOSE_PRICE3   = 56;
                public const int DAY_OPEN_PRICE4    = 57;
                public const int DAY_HIGH_PRICE4    = 58;
                public const int DAY_LOW_PRICE4     = 59;
                public const int DAY_CLOSE_PRICE4   = 60;
                public const int DAY_OPEN_PRICE5    = 61;
                public const int DAY_HIGH_PRICE5    = 62;
                public const int DAY_LOW_PRICE5     = 63;
                public const int DAY_CLOSE_PRICE5   = 64;
                public const int DAY_OPEN_PRICE6    = 65;
                public const int DAY_HIGH_PRICE6    = 66;
                public const int DAY_LOW_PRICE6     = 67;
                public const int DAY_CLOSE_PRICE6   = 68;
                public const int DAY_OPEN_PRICE7    = 69;
                public const int DAY_HIGH_PRICE7    = 70;
                public const int DAY_LOW_PRICE7     = 71;
                public const int DAY_CLOSE_PRICE7   = 72;
                public const int DAY_OPEN_PRICE8    = 73;
                public const int DAY_HIGH_PRICE8    = 74;
                public const int DAY_LOW_PRICE8     = 75;
                public const int DAY_CLOSE_PRICE8   = 76;
                public const int DAY_OPEN_PRICE9    = 77;
                public const int DAY_HIGH_PRICE9    = 78;
                public const int DAY_LOW_PRICE9     = 79;
                public const int DAY_CLOSE_PRICE9   = 80;
                public const int DAY_OPEN_PRICE10   = 81;
                public const int DAY_HIGH_PRICE10   = 82;
                public const int DAY_LOW_PRICE10    = 83;
                public const int DAY_CLOSE_PRICE10  = 84;
                /// <summary>
                /// 85 to 88 follow straight after the group-10 close at 84; 89 to 99 are unused.
                /// </summary>
                public const int FIVE_DAY_CHANGE    = 85;
                public const int PREMIUM            = 86;
                public const int GEARING            = 87;
                public const int INTRINSIC_VALUE    = 88;
                /// <summary>
                /// Ids 100 to 118 form one block; from 109 on, each of EPS, GDIV, PE, GDY and NTA
                /// has a _LQ id followed directly by a _Y id.
                /// </summary>
                public const int PAR_VAL            = 100;
                public const int EPS                = 101;
                public const int PE                 = 102;
                public const int GDIV               = 103;
                public const int MCAP               = 104;
                public const int NTA                = 105;
                public const int GDY                = 106;
                public const int YEAR_HIGH          = 107;
                public const int YEAR_LOW           = 108;
                public const int EPS_LQ             = 109;
                public const int EPS_Y              = 110;
                public const int GDIV_LQ            = 111;
                public const int GDIV_Y             = 112;
                public const int PE_LQ              = 113;
                public const int PE_Y               = 114;
                public const int GDY_LQ             = 115;
                public const int GDY_Y              = 116;
                public const int NTA_LQ             = 117;
                public const int NTA_Y              = 118;
                /// <summary>
                /// IDSS_VAL at 121 and IDSS_VOL at 321 are 200 apart, the same step that separates
                /// a depth price id from its quantity id.
                /// </summary>
                public const int IDSS_VAL           = 121;

                //Decimal Percentage
                public const int PCT_CHANGE         = 180;
                public const int PCT_RANGE          = 181;
                public const int PCT_VOL_LOT        = 182;
                public const int PCT_VOL_SHARES     = 183;

                public const int VOL_SHARES         = 184;

                //Quantity - big integers
                public const int TRADE_QTY          = 201;
                /// <summary>
                /// For depth levels 1 to 5 each quantity id is the matching price id plus 200:
                /// level 1 bid 2 gives 202, level 3 bid 27 gives 227.
                /// </summary>
                public const int BEST_BID_QTY1      = 202;
                public const int BEST_ASK_QTY1      = 203;
                public const int DAY_VOL            = 204;
                public const int TRADE_NUM          = 205;
                public const int DAY_VOL_UNIT       = 206;
                public const int OPEN_INT           = 218;
                public const int OMMT_VOL           = 222;
                public const int NON_OMMT_VOL       = 223;
                public const int BEST_BID_QTY2      = 225;
                public const int BEST_ASK_QTY2      = 226;
                public const int BEST_BID_QTY3      = 227;
                public const int BEST_ASK_QTY3      = 228;
                public const int BEST_BID_QTY4      = 229;
                public const int BEST_ASK_QTY4      = 230;
                public const int BEST_BID_QTY5      = 231;
                public const int BEST_ASK_QTY5      = 232;
                /// <summary>
                /// Levels 6 to 10 (233 to 242) have no price counterparts, since 33 to 42 are
                /// unused.
                /// </summary>
                public const int BEST_BID_QTY6      = 233;
                public const int BEST_ASK_QTY6      = 234;
                public const int BEST_BID_QTY7      = 235;
                public const int BEST_ASK_QTY7      = 236;
                public const int BEST_BID_QTY8      = 237;
                public const int BEST_ASK_QTY8      = 238;
                public const int BEST_BID_QTY9      = 239;
                public const int BEST_ASK_QTY9      = 240;
                public const int BEST_BID_QTY10     = 241;
                public const int BEST_ASK_QTY10     = 242;
                /// <summary>
                /// For each n from 1 to 10, BEST_BID_ORDERn is 242 + 4n, BEST_ASK_ORDERn is 243 +
                /// 4n and DAY_VOLn is 244 + 4n, leaving 245 + 4n free; DAY_VOLn is therefore
                /// DAY_CLOSE_PRICEn plus 200 (48 gives 248, 84 gives 284).
                /// </summary>
                public const int BEST_BID_ORDER1    = 246;
                public const int BEST_ASK_ORDER1    = 247;
                public const int DAY_VOL1           = 248;
                public const int BEST_BID_ORDER2    = 250;
                public const int BEST_ASK_ORDER2    = 251;
                public const int DAY_VOL2           = 252;
                public const int BEST_BID_ORDER3    = 254;
                public const int BEST_ASK_ORDER3    = 255;
                public const int DAY_VOL3           = 256;
                public const int BEST_BID_ORDER4    = 258;
                public const int BEST_ASK_ORDER4    = 259;
                public const int DAY_VOL4           = 260;
                public const int BEST_BID_ORDER5    = 262;
                public const int BEST_ASK_ORDER5    = 263;
                public const int DAY_VOL5           = 264;
                public const int BEST_BID_ORDER6    = 266;
                public const int BEST_ASK_ORDER6    = 267;
                public const int DAY_VOL6           = 268;
                public const int BEST_BID_ORDER7    = 270;
                public const int BEST_ASK_ORDER7    = 271;
                public const int DAY_VOL7           = 272;
                public const int BEST_BID_ORDER8    = 274;
                public const int BEST_ASK_ORDER8    = 275;
                public const int DAY_VOL8           = 276;
                public const int BEST_BID_ORDER9    = 278;
                public const int BEST_ASK_ORDER9    = 279;
                public const int DAY_VOL9           = 280;
                public const int BEST_BID_ORDER10   = 282;
                public const int BEST_ASK_ORDER10   = 283;
                public const int DAY_VOL10          = 284;
                public const int DELTA_BUY          = 285;
                public const int DELTA_SELL         = 286;
                public const int DTM                = 287;

                /// <summary>
                /// A numerator and denominator pair of integers; CONV_RATIO at 662 sits apart from
                /// them in the string band.
                /// </summary>
                public const int CONV_RATIO_NUMERATOR   = 288;
                public const int CONV_RATIO_DENOMINATOR = 289;

                public const int LOT_SIZE           = 300;
                public const int NUM_SHARES_UNITS   = 301;
                public const int QUARTER            = 302;
                public const int NUM_SHARES         = 303;
                public const int IDSS_VOL           = 321;

                //DateTime - as per ISO format
                //for Daily files
                public const int TRADE_DATE_TIME    = 401;
                public const int TRADE_TIME         = 402;
                public const int DAY_DATE           = 403;
                public const int DAY_OPEN_TIME      = 404;
                public const int DAY_HIGH_TIME      = 405;
                public const int DAY_LOW_TIME       = 406;
                public const int INSTR_LAST_PRICE_DATE = 406;
                public const int SESSION2_OPEN_TIME = 413;
                public const int THEOR_PRICE_DATE_TIME = 414;
                public const int SETTLE_DATE        = 423;
                public const int MATURITY_DATE      = 424;
                public const int DERV_TRADE_START_DATETIME = 425;
                public const int DERV_TRADE_END_DATETIME = 426;
                public const int ICULS_MATURITY_DATE    = 427;

                /// <summary>
                /// All ten history dates (448-484) fall inside the 400-599 range used for
                /// date fields.
                /// </summary>
                public const int MATURITY_MONTH_YEAR    = 430;
                /// <summary>
                /// DAY_DATEn is 444 + 4n, which is DAY_CLOSE_PRICEn plus 400 (48 gives 448, 84
                /// gives 484), so a group's close, volume and date ids share their last two digits.
                /// </summary>
                public const int DAY_DATE1          = 448;
                public const int DAY_DATE2          = 452;
                public const int DAY_DATE3          = 456;
                public const int DAY_DATE4          = 460;
                public const int DAY_DATE5          = 464;
                public const int DAY_DATE6          = 468;
                public const int DAY_DATE7          = 472;
                public const int DAY_DATE8          = 476;
                public const int DAY_DATE9          = 480;
                public const int DAY_DATE10         = 484;
                /// <summary>
                /// 500 to 502 are further dates; 503 is unused and FIN_YEAR at 504 is the only id
                /// in the integer section.
                /// </summary>
                public const int LISTED_DATE        = 500;
                public const int FYE                = 501;
                public const int FIRST_TRADE_DATE   = 502;

                //Integral - 32 bits long
                public const int FIN_YEAR           = 504;

                //String
                //for Instruments file

                public const int INSTR_CODE         = 601;
                /// <summary>
                /// Instrument string ids run from 601 to 627 with no gaps.
                /// </summary>
                public const int INSTR_SHORT_NAME   = 602;
                public const int INSTR_LONG_NAME    = 603;   
                //code
                public const int ISIN               = 604;          //code
                public const int INSTR_TYPE         = 605;          //code
                public const int INSTR_STATUS       = 606;          //code
                public const int INSTR_COUNTRY      = 607;          //code
                public const int INSTR_CURRENCY     = 608;          //code
                public const int INSTR_MKT_SGMNT_CODE = 609;        //code
                public const int INSTR_STLMNT_DELAY_TYPE = 610;     //code
                public const int INSTR_INDEX_CODE   = 611;          //code
                public const int INSTR_REMARKS      = 612;
                public const int INSTR_NSC_STATUS = 613;
                public const int INSTR_ORDER_ENTRY_REMARKS        = 614;
                public const int INSTR_BAND_CODE = 615;             //code
                public const int INSTR_LONG_NAME2 = 616;
                public const int INSTR_TYPE_CODE = 617;             //code
                //code
                public const int BOARD_CODE         = 618;          //code
                /// <summary>
                /// Code and description ids sit in adjacent pairs here: board 618 and 619, sector
                /// 620 and 621, subsector 622 and 623.
                /// </summary>
                public const int BOARD_DESC         = 619;      
                public const int SECTOR_CODE        = 620;          //code
                public const int SECTOR_DESC        = 621;
                public const int SUBSECTOR_CODE     = 622;          //code
                public const int SUBSECTOR_DESC     = 623;          
                public const int INSTR_GROUP_ID     = 624;
                public const int INSTR_EXCH_NAME    = 625;
                //code
                public const int INSTR_EXCH_ID      = 626;          //code
                public const int INSTR_NEWS_IND     = 627;

                //for One time data request
                public const int SHORT_SELLING_FLAG     = 630;      //code
                /// <summary>
                /// The ids after this leave gaps: 632 to 640 and 643 to 659 are unused.
                /// </summary>
                public const int CROSS_TRADE_FLAG   = 631;          //code
                public const int BUYING_MEM_ID      = 641;
                public const int SELLING_MEM_ID     = 642;

                public const int UNDERLYING_INSTR   = 660;
                public const int ISSUER             = 661;
                public const int CONV_RATIO         = 662;

                /// <summary>
                /// Ids from 1000 form separate blocks: messages 1000 to 1003, then 1004 unused,
                /// then news 1005 to 1013.
                /// </summary>
                public const int MESSAGE_TITLE      = 1000;
                public const int MESSAGE_TEXT       = 1001;
                public const int MESSAGE_SENDER     = 1002;
                public const int WELSAVO_DATETIME       = 1003;

                public const int NEWS_TIMESTAMP     = 1005;
                public const int NEWS_HEADLINE      = 1006;
                public const int NEWS_SOURCE_ID     = 1007;
                public const int NEWS_SOURCE_NAME   = 1008;
                public const int NEWS_CATEGORY_ID   = 1009;
                public const int NEWS_CATEGORY_NAME = 1010;
                public const int NEWS_SENDER_ID     = 1011;
                public const int NEWS_SENDER_NAME   = 1012;
                public const int NEWS_BODY_TEXT     = 1013;

                /// <summary>
                /// Circuit-breaker fields 1040 to 1043 form their own block, well apart from the
                /// news ids.
                /// </summary>
                public const int CIRC_BREAKER_INDEX_ISIN = 1040;
                public const int CIRC_BREAKER_INDEX_VALUE_AT_TRIGGER = 1041;
                public const int CIRC_BREAKER_THRESH_VAL = 1042;
                public const int CIRC_BREAKER_PREV_DAY_CLOSING_INDEX = 1043;

                /// <summary>
                /// 1062 is the highest field id in Generic.
                /// </summary>
                public const int MARKET_HOLIDAY_DATE = 1061;
                public const int MARKET_HOLIDAY_DECSR = 1062; 
                //FIDs end here
                //------------------------------------------------

            }

            /// <summary>
            /// Every KLSE id falls in a gap of Generic, so a KLSE id and a Generic id never share a
            /// number.
            /// </summary>
            public class KLSE
            {

                /// <summary>
                /// 170 to 174 sit in the price band, 185 to 189 beside the percentage ids, and 292
                /// and 370 to 379 in the quantity band.
                /// </summary>
                public const int BUYING_IN_PRICE = 170;
                public const int ODD_LOT_BUY_PRICE = 171;
                public const int ODD_LOT_TOTAL_VALUE = 172;
                public const int ODD_LOT_SELL_PRICE = 173;
                public const int ODD_LOT_LAST_DONE = 174;
                public const int CI_WEIGHTED = 185;
                public const int CI_CONTR = 186;
                public const int CRNCY_RATE = 187;
                public const int I_WEIGHTED = 188;
                public const int I_CONTR = 189;
                public const int DBT_DAY_VOL = 292;
                public const int AUTO_VOLUME_DONE = 370;
                public const int AUTO_VOLUME_OFFER = 371;
                public const int MANUAL_VOLUME_DONE = 372;
                public const int MANUAL_VOLUME_OFFER = 373;
                public const int ODD_LOT_TOTAL_VOLUME = 374;
                public const int ODD_LOT_LAST_DONE_QTY = 375;
                public const int ODD_LOT_BUY_QTY = 376;
                public const int ODD_LOT_SELL_QTY = 377;
                public const int TOTAL_SHORT_SELL_VOL_TRADED = 378;
                public const int NEW_SHORT_SELL_VOL_TRADED = 379;
                /// <summary>
                /// 570 to 578 fall in the date band, above the highest Generic date id, 502.
                /// </summary>
                public const int BUYING_IN_DATE = 570;
                public const int SUSPENSION_DATE = 571;
                public const int SUSPENSION_TIME = 572;
                public const int REQUOTATION_DATE = 573;
                public const int REQUOTATION_TIME = 574;
                public const int SHORT_SELLING_PREV_DATE = 575;
                public const int LODGEMENT_DATE = 576;
                public const int EX_DATE = 577;
                public const int PAYMENT_DATE = 578;

                /// <summary>
                /// 770 to 777 and 801 to 805 fall in the string band, above Generic's highest
                /// string id, 662.
                /// </summary>
                public const int DELIVERY_BASIS = 770;              //code
                public const int INDEX_STATUS = 771;                //code
                public const int ODD_LOT_STATUS = 772;              //code
                public const int STOCK_REF_CODE = 773;              //code
                public const int SUSPENSION_REASON = 774;
                public const int ENTITLEMENT_TYPE = 775;            //code
                public const int ENTITLEMENT_DESCR = 776;

                public const int ENTITLEMENT_IND = 777;             //code
                public const int SYARIAH_FTSE_IND = 801;            //code
                public const int SYARIAH_SC_IND = 802;              //code
                public const int SYARIAH_FTSE_IND_DESCR = 803;
                public const int SYARIAH_SC_IND_DESCR = 804;
                public const int OMMT_IND = 805;
            }

            /// <summary>
            /// ELVENIX has no market-specific fields; its instruments use only the Generic codes.
            /// </summary>
            public class ELVENIX
            {

            }

        }

        /// <summary>
        /// Filter codes start at 10001, above every field id defined here (the highest is 1062), so
        /// a filter code cannot be confused with a field id.
        /// </summary>
        public class Filters
        {
            public class Generic
            {
                public const int ALL_SUSPENDED = 10001;
                public const int DELISTED = 10002;
            }

            /// <summary>
            /// Empty: no market-specific filters are defined for either Bursa class.
            /// </summary>
            public class KLSEScore
            {

            }

            public class KLSEBts
            {

            }
        }

        /// <summary>
        /// Market ids are small integers except KlseScore at 101; 4 is unused.
        /// </summary>
        public class Markets
        {
            public const int Generic = 0;
            public const int KlseBts = 1;
            public const int KlseScore = 101;
            public const int Sgx = 2;
            public const int Jsx = 3;
            public const int Elvenix = 5;
            public const int BnmBond = 6;
            public const int WorldIndices = 7;
            public const int Forex = 8;

            /// <summary>
            /// The name strings pair with the ids above only by naming, with no lookup between them
            /// here, and Generic has no name.
            /// </summary>
            public const String KlseBtsName = "BURSA-BTS";
            public const String KlseScoreName = "BURSA-Score";
            public const String SgxName = "SGX";
            public const String JsxName = "JSX";
            public const String ElvenixName = "ELVENIX";
            public const String BnmBondName = "BNM-BOND";
            public const String WorldIndicesName = "WorldIndices";
            public const String ForexName = "FOREX";
        }

        /// <summary>
        /// Segment ids 3 to 8 are unused.
        /// </summary>
        public class MarketSegments
        {
            public const int NormalStock = 1;
            public const int Index = 2;
            public const int Holidays = 9;
            public const int News = 10;
        }

        public class ERRORS
        {
            /// <summary>
            /// The message text begins with its own code, so showing the string alone also shows
            /// the code.
            /// </summary>
            public const String WELSAVO_0001 = "WELSAVO-0001: Unable to open Log file. It seems another instance of FenneDor is Running.";
        }

        public class NewsSource
        {
            /// <summary>
            /// Numeric ids and display strings are matched only by name, so ALL at 0 goes with
            /// "All"; changing one does not change the other.
            /// </summary>
            public const int ALL = 0;
            public const int BURSA = 1;
            public const int AFX = 9;
            public const int DOW_JONES = 10;
            public const int BERNAMA = 11;

            public const String ALL_STR = "All";
            public const String BURSA_STR = "BURSA";
            public const String AFX_STR = "AFX";
            public const String DOW_JONES_STR = "Dow Jones";
            public const String BERNAMA_STR = "BERNAMA";
        }

        public class URLs
        {
            /// <summary>
            /// The help pages share one host and differ only in the page name.
            /// </summary>
            public const String WELSAVO_HELP_INDEX_URL = "http://203.0.113.10/help/index.html";  
            public const String WELSAVO_HELP_GLOSSARY_URL = "http://203.0.113.10/help/glossary.html";  
            public const String WELSAVO_HELP_DISCLAIMER_URL = "http://203.0.113.10/help/disclaimer.html";  

            /// <summary>
            /// The primary, backup and testing endpoints are fixed at compile time; only the
            /// testing one names an explicit port.
            /// </summary>
            public const String WELSAVO_PRIMARY_WEBSERVICE_URL = "http://203.0.113.10/welsavo14/services/WELSAVOWebService?wsdl";

            public const String WELSAVO_BACKUP_WEBSERVICE_URL = "http://203.0.113.11/welsavo14/services/WELSAVOWebService?wsdl";
                  
            public const String WELSAVO_TESTING_WEBSERVICE_URL = "http://203.0.113.12:8080/welsavo14/services/WELSAVOWebService?wsdl";

            /// <summary>
            /// A mutable static, empty until code sets it at runtime, unlike the const endpoints
            /// above.
            /// </summary>
            public static string welsavoFailsafeWebServiceUrl = "";
        }

        public class BTS
        {
            /// <summary>
            /// Index identifiers kept as fixed twelve-character strings, so any match against them
            /// depends on the exact text.
            /// </summary>
            public const String INDEX_ISIN_COMPOSITE = "MYX020000000";
            public const String INDEX_ISIN_CONSTRUCTION = "MYX000300008";
            public const String INDEX_ISIN_CONSUMER = "MYX000100002";
            public const String INDEX_ISIN_FA40 = "MYX086700006";
            public const String INDEX_ISIN_FBM100 = "MYX086100009";
            public const String INDEX_ISIN_FBM2BRD = "MYX087000000";
            public const String INDEX_ISIN_FBM30 = "MYX086200007";
            public const String INDEX_ISIN_FBM70 = "MYX086300005";
            public const String INDEX_ISIN_FBMEMAS = "MYX086500000";
            public const String INDEX_ISIN_FBMFLG = "MYX086600008";
            public const String INDEX_ISIN_FBMHIJRAH = "MYX086900002";
            public const String INDEX_ISIN_FBMMDQ = "MYX087100008";
            public const String INDEX_ISIN_FBMSCAP = "MYX086400003";
            public const String INDEX_ISIN_FBMSHA = "MYX086800004";
            public const String INDEX_ISIN_FINANCE = "MYX001000003";
            public const String INDEX_ISIN_INDPROD = "MYX000200000";
            public const String INDEX_ISIN_INDUSTRIAL = "MYX030000008";
            public const String INDEX_ISIN_MINING = "MYX003000001";
            public const String INDEX_ISIN_PLANTATION = "MYX002500001";
            public const String INDEX_ISIN_PROPERTIES = "MYX002000002";
            public const String INDEX_ISIN_TECHNOLOGY = "MYX000500003";
            public const String INDEX_ISIN_TRADSERV = "MYX000400006";
            public const String INDEX_ISIN_REIT = "MYX005000009";
            public const String INDEX_ISIN_ENERGY = "MYX006100006";
            public const String INDEX_ISIN_HEALTHCARE = "MYX006200004";
            public const String INDEX_ISIN_TELECOMMEDIA = "MYX006300002";
            public const String INDEX_ISIN_TRANSPORT = "MYX006400000";
            public const String INDEX_ISIN_UTILITY = "MYX006500007";

            /// <summary>
            /// Board codes are one-character strings "1" to "6" rather than ints, so they compare
            /// as text.
            /// </summary>
            public const String BOARD_MAIN = "1";
            public const String BOARD_2ND = "2";
            public const String BOARD_WARRANTS = "3";
            public const String BOARD_MESDAQ = "4";
            public const String BOARD_BONDLOAN = "5";
            public const String BOARD_ETF = "6";
        }

        public class NotificationMessageType
        {
            /// <summary>
            /// Notification type ids are 100 to 102 and 105; 103 and 104 are unused.
            /// </summary>
            public const int WELSAVOServerDateTime          = 100;
            public const int WELSAVOAnnouncement            = 101;
            public const int FlashNews                  = 102;
            public const int IndexCircuitBreaker        = 105;
        }

        public class FenneDorFeatures
        {
            public class Generic 
            {
                /// <summary>
                /// Generic feature numbers use 1 to 7 and 41 to 52; ALERT (49) is declared after
                /// PORTFOLIO_MANAGER (50), which does not affect either value.
                /// </summary>
                public const int MULTIPLE_WORKSHEETS = 1;
                public const int MULTIPLE_SCREEN_SPLITS = 2;
                public const int KEYBOARD_SHORTCUTS = 3;
                public const int SAVE_DATAGRIDVIEW_CONTENT = 4;
                public const int QUICK_COUNTER_SEARCH = 5;
                public const int CUSTOMIZE_APPEARANCE = 6;
                public const int CUSTOMIZE_STANDARDGRIDVIEW = 7;
                public const int QUEUE_PRICES = 41;
                public const int TRACKING_1_DAY = 42;
                public const int TRACKING_50_DAYS = 43;
                public const int BUSINESS_DONE = 44;
                public const int DETAILS_PAGE = 45;
                public const int INTRADAY_CHART = 46;
                public const int HISTORICAL_CHART = 47;
                public const int FAVORITE_COUNTER = 48;
                public const int PORTFOLIO_MANAGER = 50;
                public const int ALERT = 49;
                public const int WELSAVO_DOWNLOADER = 51;
                public const int DYNAMIC_DATA_EXCHANGE = 52;
            }

            public class News 
            {
                /// <summary>
                /// News features take 81 to 87, between the Generic 41 to 52 block and the Bursa
                /// range from 101.
                /// </summary>
                public const int BURSA_ANNOUNCEMENTS = 81;
                public const int BERNAMA_FINANCIAL_NEWS = 82;
                public const int DJ_MSIA_EQUITY = 83;
                public const int DJ_GLOBAL_ECONOMICS = 84;
                public const int DJ_VEGOIL_NEWS = 85;
                public const int DJ_FX_ROUNDUP = 86;
                public const int BNM_BOND_NEWS = 87;
            }

            public class BURSA 
            {
                public const int ALL_COUNTER = 101;
                public const int MOST_ACTIVE = 102;
                public const int TOP_GAINERS = 103;
                public const int TOP_LOSERS = 104;
                public const int MOST_ACTIVE_20 = 105;
                public const int TOP_GAINERS_20 = 106;
                public const int TOP_LOSERS_20 = 107;
                public const int SYARIAH_COUNTERS = 108;
                public const int WARRANTS_TSR = 109;
                public const int FUNDAMENTALS = 110;
                public const int ENTITLEMENTS = 111;
                public const int ODD_LOT_TRADES = 112;
                public const int BUYING_IN_TRADES = 113;
                public const int DIRECT_BUSINESS_TRADES = 114;
                public const int SUSPENDED_COUNTERS = 115;
                public const int SCOREBOARD = 116;
                public const int DETAIL_SCOREBOARD = 117;
                public const int ALL_INDEX_LISTING = 118;
                public const int INDEX_CONSTITUENTS = 119;
                public const int BOARD_CONSTITUENTS = 120;
                public const int KLCI_WEIGHT_CONTRIBUTION = 121;
                public const int HISTORICAL_INFORMATION = 122;
                public const int FORTHCOMING_INFORMATION = 123;
                public const int CUSTOMIZABLE_PAGES = 140;
                /// <summary>
                /// 141 to 147 repeat Generic 41 to 47 plus 100 (QUEUE_PRICES 41 gives 141), except
                /// that nothing sits at 143 to match TRACKING_50_DAYS at 43, and TRACKING at 142
                /// lines up with TRACKING_1_DAY at 42.
                /// </summary>
                public const int QUEUE_PRICES = 141;
                public const int TRACKING = 142;
                public const int BUSINESS_DONE = 144;
                public const int DETAILS_PAGE = 145;
                public const int INTRADAY_CHART = 146;
                public const int HISTORICAL_CHART = 147;
            }

            /// <summary>
            /// Market feature numbers start at 100 times the market id. Elvenix 5 gives 501, BnmBond 6
            /// gives 601, WorldIndices 7 gives 701, Forex 8 gives 801, and KlseBts 1 gives the
            /// BURSA range from 101.
            /// </summary>
            public class ELVENIX 
            {
                public const int ALL_DERIVATIVES = 501;
                public const int DERIVATIVES_BY_PRODUCT = 502;
            }

            public class BnmBond 
            {
                public const int BNM_BOND_DATA = 601;
            }

            public class WorldIndices 
            {
                public const int WORLD_INDICES_DATA = 701;
            }

            public class FOREX 
            {
                public const int FOREX_DATA = 801;
            }
        }
    }
}
