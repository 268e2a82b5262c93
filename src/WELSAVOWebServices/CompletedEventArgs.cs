using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace FenneDor.WELSAVOWebServices
{
    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class LoginCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal LoginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public AuthenticationResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((AuthenticationResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class Login1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal Login1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public AuthenticationResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((AuthenticationResponse)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class logOutCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal logOutCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getCurrentSnapshotCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCurrentSnapshotCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public InstrumentInfo[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((InstrumentInfo[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getCurrentSnapshotAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCurrentSnapshotAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getCurrentSnapshotAsCSV1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCurrentSnapshotAsCSV1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getDBTSnapshotAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getDBTSnapshotAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getBuyingInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getBuyingInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getOddLotInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getOddLotInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getShortSellingInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getShortSellingInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSuspendedCounterInfoByYearCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSuspendedCounterInfoByYearCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSuspendedCounterInfoByYearAndMonthCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSuspendedCounterInfoByYearAndMonthCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSuspendedCounterInfoBetweenTwoDateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSuspendedCounterInfoBetweenTwoDateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSuspendedCounterInfoByDateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSuspendedCounterInfoByDateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getEntitlementAnnouncementAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getEntitlementAnnouncementAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getFundamentalInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getFundamentalInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getQueuePricesInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getQueuePricesInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getTrackingDataAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getTrackingDataAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getTrackingDataAsCSV1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getTrackingDataAsCSV1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getTickByTickDataAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getTickByTickDataAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getOHLCVDataAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getOHLCVDataAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getOHLCVDataAsCSV1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getOHLCVDataAsCSV1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getHeadLinesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getHeadLinesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public HeadLine[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((HeadLine[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getHeadLines1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getHeadLines1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public HeadLine[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((HeadLine[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getHeadLines2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getHeadLines2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public HeadLine[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((HeadLine[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getDetailedNewsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getDetailedNewsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getIndexInfoAsCSvCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getIndexInfoAsCSvCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSevenDayHistoricalDataAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSevenDayHistoricalDataAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getKLSEStockInfoForRTMAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getKLSEStockInfoForRTMAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getKLSEIndexInfoForRTMAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getKLSEIndexInfoForRTMAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getKLSESectorInfoForRTMAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getKLSESectorInfoForRTMAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class changePasswordCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal changePasswordCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getBuyingInOddLotInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getBuyingInOddLotInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getDJHeadlinesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getDJHeadlinesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public DJHeadlinesBean[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((DJHeadlinesBean[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getDJDetailedNewsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getDJDetailedNewsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getAFXHeadlinesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getAFXHeadlinesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public AFXHeadlinesBean[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((AFXHeadlinesBean[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getAFXDetailedNewsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getAFXDetailedNewsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSectorInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSectorInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getBoardsInfoAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getBoardsInfoAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class initiateSearchCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal initiateSearchCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((int[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getSearchResultsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getSearchResultsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public HeadLine[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((HeadLine[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getDBTReportCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getDBTReportCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getBursaIndexConstituentsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getBursaIndexConstituentsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public IndexInfo[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((IndexInfo[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getKLSEEntitlementAnnouncementFromBIQCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getKLSEEntitlementAnnouncementFromBIQCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getWELSAVOEditorViewCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getWELSAVOEditorViewCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getHistoricalOHLCVAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getHistoricalOHLCVAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getWELSAVOAnnouncementsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getWELSAVOAnnouncementsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Announcements[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((Announcements[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getCurrentTimeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCurrentTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getKLCIContributorsListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getKLCIContributorsListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getArchiveSnapshotAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getArchiveSnapshotAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getCurrentForexRateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCurrentForexRateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public double Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((double)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getCurrentForexRate1CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getCurrentForexRate1CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ForexRateBean[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((ForexRateBean[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getIndexCodeAndStockCodeMapCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getIndexCodeAndStockCodeMapCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public IndexCodeAndStockCodeBean[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((IndexCodeAndStockCodeBean[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getRecentNewsHeadLinesAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getRecentNewsHeadLinesAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getFenneDorFeaturesIDListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getFenneDorFeaturesIDListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public int[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((int[])(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getMarketHolidaysListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getMarketHolidaysListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getForexRatesAsCSVCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getForexRatesAsCSVCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public partial class getHeadLines3CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getHeadLines3CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public HeadLine[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((HeadLine[])(this.results[0]));
            }
        }
    }
}
