#pragma warning disable 1591

namespace FenneDor.WELSAVOWebServices {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WELSAVOWebServiceSoapBinding", Namespace="urn:WELSAVOWebService")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(FieldInfo))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IndexCodeAndStockCodeBean))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ForexRateBean))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(Announcements))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ConstituentInstrument))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(IndexInfo))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AFXHeadlinesBean))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DJHeadlinesBean))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(HeadLine))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(InstrumentInfo))]
    public class WELSAVOWebServiceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback LoginOperationCompleted;
        
        private System.Threading.SendOrPostCallback Login1OperationCompleted;

        private System.Threading.SendOrPostCallback logOutOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCurrentSnapshotOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCurrentSnapshotAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCurrentSnapshotAsCSV1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getDBTSnapshotAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBuyingInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOddLotInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getShortSellingInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSuspendedCounterInfoByYearOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSuspendedCounterInfoByYearAndMonthOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSuspendedCounterInfoBetweenTwoDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSuspendedCounterInfoByDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEntitlementAnnouncementAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getFundamentalInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getQueuePricesInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackingDataAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getTrackingDataAsCSV1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getTickByTickDataAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOHLCVDataAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getOHLCVDataAsCSV1OperationCompleted;

        private System.Threading.SendOrPostCallback getHeadLinesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getHeadLines1OperationCompleted;
        
        private System.Threading.SendOrPostCallback getHeadLines2OperationCompleted;
        
        private System.Threading.SendOrPostCallback getDetailedNewsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getIndexInfoAsCSvOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSevenDayHistoricalDataAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKLSEStockInfoForRTMAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKLSEIndexInfoForRTMAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKLSESectorInfoForRTMAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKLSEStocksShortNamesAndLongNamesForRTMAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback changePasswordOperationCompleted;

        private System.Threading.SendOrPostCallback getBuyingInOddLotInfoAsCSVOperationCompleted;

        private System.Threading.SendOrPostCallback getDJHeadlinesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDJDetailedNewsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAFXHeadlinesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAFXDetailedNewsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSectorInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBoardsInfoAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback initiateSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSearchResultsOperationCompleted;
        
        private System.Threading.SendOrPostCallback clearSearchedNewsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDBTReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback getBursaIndexConstituentsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKLSEEntitlementAnnouncementFromBIQOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWELSAVOEditorViewOperationCompleted;

        private System.Threading.SendOrPostCallback getHistoricalOHLCVAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getWELSAVOAnnouncementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCurrentTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback getKLCIContributorsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback getArchiveSnapshotAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCurrentForexRateOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCurrentForexRate1OperationCompleted;

        private System.Threading.SendOrPostCallback getIndexCodeAndStockCodeMapOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRecentNewsHeadLinesAsCSVOperationCompleted;

        private System.Threading.SendOrPostCallback getFenneDorFeaturesIDListOperationCompleted;

        private System.Threading.SendOrPostCallback getMarketHolidaysListOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateClientVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback getForexRatesAsCSVOperationCompleted;
        
        private System.Threading.SendOrPostCallback getHeadLines3OperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public WELSAVOWebServiceService() {
            this.Url = global::FenneDor.Properties.Settings.Default.FenneDor_WELSAVOWebService_WELSAVOWebServiceService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event LoginCompletedEventHandler LoginCompleted;
        
        /// <remarks/>
        public event Login1CompletedEventHandler Login1Completed;

        /// <remarks/>
        public event logOutCompletedEventHandler logOutCompleted;
        
        /// <remarks/>
        public event getCurrentSnapshotCompletedEventHandler getCurrentSnapshotCompleted;
        
        /// <remarks/>
        public event getCurrentSnapshotAsCSVCompletedEventHandler getCurrentSnapshotAsCSVCompleted;
        
        /// <remarks/>
        public event getCurrentSnapshotAsCSV1CompletedEventHandler getCurrentSnapshotAsCSV1Completed;
        
        /// <remarks/>
        public event getDBTSnapshotAsCSVCompletedEventHandler getDBTSnapshotAsCSVCompleted;
        
        /// <remarks/>
        public event getBuyingInfoAsCSVCompletedEventHandler getBuyingInfoAsCSVCompleted;
        
        /// <remarks/>
        public event getOddLotInfoAsCSVCompletedEventHandler getOddLotInfoAsCSVCompleted;
        
        /// <remarks/>
        public event getShortSellingInfoAsCSVCompletedEventHandler getShortSellingInfoAsCSVCompleted;
        
        /// <remarks/>
        public event getSuspendedCounterInfoByYearCompletedEventHandler getSuspendedCounterInfoByYearCompleted;
        
        /// <remarks/>
        public event getSuspendedCounterInfoByYearAndMonthCompletedEventHandler getSuspendedCounterInfoByYearAndMonthCompleted;
        
        /// <remarks/>
        public event getSuspendedCounterInfoBetweenTwoDateCompletedEventHandler getSuspendedCounterInfoBetweenTwoDateCompleted;
        
        /// <remarks/>
        public event getSuspendedCounterInfoByDateCompletedEventHandler getSuspendedCounterInfoByDateCompleted;
        
        /// <remarks/>
        public event getEntitlementAnnouncementAsCSVCompletedEventHandler getEntitlementAnnouncementAsCSVCompleted;
        
        /// <remarks/>
        public event getFundamentalInfoAsCSVCompletedEventHandler getFundamentalInfoAsCSVCompleted;
        
        /// <remarks/>
        public event getQueuePricesInfoAsCSVCompletedEventHandler getQueuePricesInfoAsCSVCompleted;
        
        /// <remarks/>
        public event getTrackingDataAsCSVCompletedEventHandler getTrackingDataAsCSVCompleted;
        
        /// <remarks/>
        public event getTrackingDataAsCSV1CompletedEventHandler getTrackingDataAsCSV1Completed;
        
        /// <remarks/>
        public event getTickByTickDataAsCSVCompletedEventHandler getTickByTickDataAsCSVCompleted;
        
        /// <remarks/>
        public event getOHLCVDataAsCSVCompletedEventHandler getOHLCVDataAsCSVCompleted;
        
        /// <remarks/>
        public event getOHLCVDataAsCSV1CompletedEventHandler getOHLCVDataAsCSV1Completed;

        /// <remarks/>
        public event getHeadLinesCompletedEventHandler getHeadLinesCompleted;
        
        /// <remarks/>
        public event getHeadLines1CompletedEventHandler getHeadLines1Completed;
        
        /// <remarks/>
        public event getHeadLines2CompletedEventHandler getHeadLines2Completed;
        
        /// <remarks/>
        public event getDetailedNewsCompletedEventHandler getDetailedNewsCompleted;
        
        /// <remarks/>
        public event getIndexInfoAsCSvCompletedEventHandler getIndexInfoAsCSvCompleted;
        
        /// <remarks/>
        public event getSevenDayHistoricalDataAsCSVCompletedEventHandler getSevenDayHistoricalDataAsCSVCompleted;
        
        /// <remarks/>
        public event getKLSEStockInfoForRTMAsCSVCompletedEventHandler getKLSEStockInfoForRTMAsCSVCompleted;
        
        /// <remarks/>
        public event getKLSEIndexInfoForRTMAsCSVCompletedEventHandler getKLSEIndexInfoForRTMAsCSVCompleted;
        
        /// <remarks/>
        public event getKLSESectorInfoForRTMAsCSVCompletedEventHandler getKLSESectorInfoForRTMAsCSVCompleted;
        
        /// <remarks/>
        public event getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompletedEventHandler getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompleted;
        
        /// <remarks/>
        public event changePasswordCompletedEventHandler changePasswordCompleted;

        /// <remarks/>
        public event getBuyingInOddLotInfoAsCSVCompletedEventHandler getBuyingInOddLotInfoAsCSVCompleted;

        /// <remarks/>
        public event getDJHeadlinesCompletedEventHandler getDJHeadlinesCompleted;
        
        /// <remarks/>
        public event getDJDetailedNewsCompletedEventHandler getDJDetailedNewsCompleted;
        
        /// <remarks/>
        public event getAFXHeadlinesCompletedEventHandler getAFXHeadlinesCompleted;
        
        /// <remarks/>
        public event getAFXDetailedNewsCompletedEventHandler getAFXDetailedNewsCompleted;
        
        /// <remarks/>
        public event getSectorInfoAsCSVCompletedEventHandler getSectorInfoAsCSVCompleted;
        
        /// <remarks/>
        public event getBoardsInfoAsCSVCompletedEventHandler getBoardsInfoAsCSVCompleted;
        
        /// <remarks/>
        public event initiateSearchCompletedEventHandler initiateSearchCompleted;
        
        /// <remarks/>
        public event getSearchResultsCompletedEventHandler getSearchResultsCompleted;
        
        /// <remarks/>
        public event clearSearchedNewsCompletedEventHandler clearSearchedNewsCompleted;
        
        /// <remarks/>
        public event getDBTReportCompletedEventHandler getDBTReportCompleted;
        
        /// <remarks/>
        public event getBursaIndexConstituentsCompletedEventHandler getBursaIndexConstituentsCompleted;
        
        /// <remarks/>
        public event getKLSEEntitlementAnnouncementFromBIQCompletedEventHandler getKLSEEntitlementAnnouncementFromBIQCompleted;
        
        /// <remarks/>
        public event getWELSAVOEditorViewCompletedEventHandler getWELSAVOEditorViewCompleted;

        /// <remarks/>
        public event getHistoricalOHLCVAsCSVCompletedEventHandler getHistoricalOHLCVAsCSVCompleted;
        
        /// <remarks/>
        public event getWELSAVOAnnouncementsCompletedEventHandler getWELSAVOAnnouncementsCompleted;
        
        /// <remarks/>
        public event getCurrentTimeCompletedEventHandler getCurrentTimeCompleted;
        
        /// <remarks/>
        public event getKLCIContributorsListCompletedEventHandler getKLCIContributorsListCompleted;
        
        /// <remarks/>
        public event getArchiveSnapshotAsCSVCompletedEventHandler getArchiveSnapshotAsCSVCompleted;
        
        /// <remarks/>
        public event getCurrentForexRateCompletedEventHandler getCurrentForexRateCompleted;
        
        /// <remarks/>
        public event getCurrentForexRate1CompletedEventHandler getCurrentForexRate1Completed;

        /// <remarks/>
        public event getIndexCodeAndStockCodeMapCompletedEventHandler getIndexCodeAndStockCodeMapCompleted;
        
        /// <remarks/>
        public event getRecentNewsHeadLinesAsCSVCompletedEventHandler getRecentNewsHeadLinesAsCSVCompleted;

        /// <remarks/>
        public event getFenneDorFeaturesIDListCompletedEventHandler getFenneDorFeaturesIDListCompleted;

        /// <remarks/>
        public event getMarketHolidaysListCompletedEventHandler getMarketHolidaysListCompleted;
        
        /// <remarks/>
        public event updateClientVersionCompletedEventHandler updateClientVersionCompleted;
        
        /// <remarks/>
        public event getForexRatesAsCSVCompletedEventHandler getForexRatesAsCSVCompleted;
        
        /// <remarks/>
        public event getHeadLines3CompletedEventHandler getHeadLines3Completed;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("LoginReturn")]
        public AuthenticationResponse Login(string in0, string in1) {
            object[] results = this.Invoke("Login", new object[] {
                        in0,
                        in1});
            return ((AuthenticationResponse)(results[0]));
        }
        
        /// <remarks/>
        public void LoginAsync(string in0, string in1) {
            this.LoginAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void LoginAsync(string in0, string in1, object userState) {
            if ((this.LoginOperationCompleted == null)) {
                this.LoginOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoginOperationCompleted);
            }
            this.InvokeAsync("Login", new object[] {
                        in0,
                        in1}, this.LoginOperationCompleted, userState);
        }
        
        private void OnLoginOperationCompleted(object arg) {
            if ((this.LoginCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoginCompleted(this, new LoginCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="Login1")]
        [return: System.Xml.Serialization.SoapElementAttribute("LoginReturn")]
        public AuthenticationResponse Login(string in0, string in1, string in2) {
            object[] results = this.Invoke("Login1", new object[] {
                        in0,
                        in1,
                        in2});
            return ((AuthenticationResponse)(results[0]));
        }
        
        /// <remarks/>
        public void Login1Async(string in0, string in1, string in2) {
            this.Login1Async(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void Login1Async(string in0, string in1, string in2, object userState) {
            if ((this.Login1OperationCompleted == null)) {
                this.Login1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnLogin1OperationCompleted);
            }
            this.InvokeAsync("Login1", new object[] {
                        in0,
                        in1,
                        in2}, this.Login1OperationCompleted, userState);
        }
        
        private void OnLogin1OperationCompleted(object arg) {
            if ((this.Login1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Login1Completed(this, new Login1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("logOutReturn")]
        public bool logOut(string in0) {
            object[] results = this.Invoke("logOut", new object[] {
                        in0});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void logOutAsync(string in0) {
            this.logOutAsync(in0, null);
        }
        
        /// <remarks/>
        public void logOutAsync(string in0, object userState) {
            if ((this.logOutOperationCompleted == null)) {
                this.logOutOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlogOutOperationCompleted);
            }
            this.InvokeAsync("logOut", new object[] {
                        in0}, this.logOutOperationCompleted, userState);
        }
        
        private void OnlogOutOperationCompleted(object arg) {
            if ((this.logOutCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.logOutCompleted(this, new logOutCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCurrentSnapshotReturn")]
        public InstrumentInfo[] getCurrentSnapshot(string in0, int in1) {
            object[] results = this.Invoke("getCurrentSnapshot", new object[] {
                        in0,
                        in1});
            return ((InstrumentInfo[])(results[0]));
        }
        
        /// <remarks/>
        public void getCurrentSnapshotAsync(string in0, int in1) {
            this.getCurrentSnapshotAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getCurrentSnapshotAsync(string in0, int in1, object userState) {
            if ((this.getCurrentSnapshotOperationCompleted == null)) {
                this.getCurrentSnapshotOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentSnapshotOperationCompleted);
            }
            this.InvokeAsync("getCurrentSnapshot", new object[] {
                        in0,
                        in1}, this.getCurrentSnapshotOperationCompleted, userState);
        }
        
        private void OngetCurrentSnapshotOperationCompleted(object arg) {
            if ((this.getCurrentSnapshotCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentSnapshotCompleted(this, new getCurrentSnapshotCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCurrentSnapshotAsCSVReturn")]
        public string getCurrentSnapshotAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getCurrentSnapshotAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getCurrentSnapshotAsCSVAsync(string in0, int in1) {
            this.getCurrentSnapshotAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getCurrentSnapshotAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getCurrentSnapshotAsCSVOperationCompleted == null)) {
                this.getCurrentSnapshotAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentSnapshotAsCSVOperationCompleted);
            }
            this.InvokeAsync("getCurrentSnapshotAsCSV", new object[] {
                        in0,
                        in1}, this.getCurrentSnapshotAsCSVOperationCompleted, userState);
        }
        
        private void OngetCurrentSnapshotAsCSVOperationCompleted(object arg) {
            if ((this.getCurrentSnapshotAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentSnapshotAsCSVCompleted(this, new getCurrentSnapshotAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getCurrentSnapshotAsCSV1")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCurrentSnapshotAsCSVReturn")]
        public string getCurrentSnapshotAsCSV(string in0, int in1, int in2) {
            object[] results = this.Invoke("getCurrentSnapshotAsCSV1", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getCurrentSnapshotAsCSV1Async(string in0, int in1, int in2) {
            this.getCurrentSnapshotAsCSV1Async(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getCurrentSnapshotAsCSV1Async(string in0, int in1, int in2, object userState) {
            if ((this.getCurrentSnapshotAsCSV1OperationCompleted == null)) {
                this.getCurrentSnapshotAsCSV1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentSnapshotAsCSV1OperationCompleted);
            }
            this.InvokeAsync("getCurrentSnapshotAsCSV1", new object[] {
                        in0,
                        in1,
                        in2}, this.getCurrentSnapshotAsCSV1OperationCompleted, userState);
        }
        
        private void OngetCurrentSnapshotAsCSV1OperationCompleted(object arg) {
            if ((this.getCurrentSnapshotAsCSV1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentSnapshotAsCSV1Completed(this, new getCurrentSnapshotAsCSV1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDBTSnapshotAsCSVReturn")]
        public string getDBTSnapshotAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getDBTSnapshotAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getDBTSnapshotAsCSVAsync(string in0, int in1) {
            this.getDBTSnapshotAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getDBTSnapshotAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getDBTSnapshotAsCSVOperationCompleted == null)) {
                this.getDBTSnapshotAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDBTSnapshotAsCSVOperationCompleted);
            }
            this.InvokeAsync("getDBTSnapshotAsCSV", new object[] {
                        in0,
                        in1}, this.getDBTSnapshotAsCSVOperationCompleted, userState);
        }
        
        private void OngetDBTSnapshotAsCSVOperationCompleted(object arg) {
            if ((this.getDBTSnapshotAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDBTSnapshotAsCSVCompleted(this, new getDBTSnapshotAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getBuyingInfoAsCSVReturn")]
        public string getBuyingInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getBuyingInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getBuyingInfoAsCSVAsync(string in0, int in1) {
            this.getBuyingInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getBuyingInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getBuyingInfoAsCSVOperationCompleted == null)) {
                this.getBuyingInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBuyingInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getBuyingInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getBuyingInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetBuyingInfoAsCSVOperationCompleted(object arg) {
            if ((this.getBuyingInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBuyingInfoAsCSVCompleted(this, new getBuyingInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getOddLotInfoAsCSVReturn")]
        public string getOddLotInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getOddLotInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getOddLotInfoAsCSVAsync(string in0, int in1) {
            this.getOddLotInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getOddLotInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getOddLotInfoAsCSVOperationCompleted == null)) {
                this.getOddLotInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOddLotInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getOddLotInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getOddLotInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetOddLotInfoAsCSVOperationCompleted(object arg) {
            if ((this.getOddLotInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOddLotInfoAsCSVCompleted(this, new getOddLotInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getShortSellingInfoAsCSVReturn")]
        public string getShortSellingInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getShortSellingInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getShortSellingInfoAsCSVAsync(string in0, int in1) {
            this.getShortSellingInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getShortSellingInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getShortSellingInfoAsCSVOperationCompleted == null)) {
                this.getShortSellingInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetShortSellingInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getShortSellingInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getShortSellingInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetShortSellingInfoAsCSVOperationCompleted(object arg) {
            if ((this.getShortSellingInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getShortSellingInfoAsCSVCompleted(this, new getShortSellingInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSuspendedCounterInfoByYearReturn")]
        public string getSuspendedCounterInfoByYear(string in0, int in1, int in2) {
            object[] results = this.Invoke("getSuspendedCounterInfoByYear", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoByYearAsync(string in0, int in1, int in2) {
            this.getSuspendedCounterInfoByYearAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoByYearAsync(string in0, int in1, int in2, object userState) {
            if ((this.getSuspendedCounterInfoByYearOperationCompleted == null)) {
                this.getSuspendedCounterInfoByYearOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSuspendedCounterInfoByYearOperationCompleted);
            }
            this.InvokeAsync("getSuspendedCounterInfoByYear", new object[] {
                        in0,
                        in1,
                        in2}, this.getSuspendedCounterInfoByYearOperationCompleted, userState);
        }
        
        private void OngetSuspendedCounterInfoByYearOperationCompleted(object arg) {
            if ((this.getSuspendedCounterInfoByYearCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSuspendedCounterInfoByYearCompleted(this, new getSuspendedCounterInfoByYearCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSuspendedCounterInfoByYearAndMonthReturn")]
        public string getSuspendedCounterInfoByYearAndMonth(string in0, int in1, int in2, int in3) {
            object[] results = this.Invoke("getSuspendedCounterInfoByYearAndMonth", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoByYearAndMonthAsync(string in0, int in1, int in2, int in3) {
            this.getSuspendedCounterInfoByYearAndMonthAsync(in0, in1, in2, in3, null);
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoByYearAndMonthAsync(string in0, int in1, int in2, int in3, object userState) {
            if ((this.getSuspendedCounterInfoByYearAndMonthOperationCompleted == null)) {
                this.getSuspendedCounterInfoByYearAndMonthOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSuspendedCounterInfoByYearAndMonthOperationCompleted);
            }
            this.InvokeAsync("getSuspendedCounterInfoByYearAndMonth", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getSuspendedCounterInfoByYearAndMonthOperationCompleted, userState);
        }
        
        private void OngetSuspendedCounterInfoByYearAndMonthOperationCompleted(object arg) {
            if ((this.getSuspendedCounterInfoByYearAndMonthCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSuspendedCounterInfoByYearAndMonthCompleted(this, new getSuspendedCounterInfoByYearAndMonthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSuspendedCounterInfoBetweenTwoDateReturn")]
        public string getSuspendedCounterInfoBetweenTwoDate(string in0, int in1, string in2, string in3) {
            object[] results = this.Invoke("getSuspendedCounterInfoBetweenTwoDate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoBetweenTwoDateAsync(string in0, int in1, string in2, string in3) {
            this.getSuspendedCounterInfoBetweenTwoDateAsync(in0, in1, in2, in3, null);
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoBetweenTwoDateAsync(string in0, int in1, string in2, string in3, object userState) {
            if ((this.getSuspendedCounterInfoBetweenTwoDateOperationCompleted == null)) {
                this.getSuspendedCounterInfoBetweenTwoDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSuspendedCounterInfoBetweenTwoDateOperationCompleted);
            }
            this.InvokeAsync("getSuspendedCounterInfoBetweenTwoDate", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getSuspendedCounterInfoBetweenTwoDateOperationCompleted, userState);
        }
        
        private void OngetSuspendedCounterInfoBetweenTwoDateOperationCompleted(object arg) {
            if ((this.getSuspendedCounterInfoBetweenTwoDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSuspendedCounterInfoBetweenTwoDateCompleted(this, new getSuspendedCounterInfoBetweenTwoDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSuspendedCounterInfoByDateReturn")]
        public string getSuspendedCounterInfoByDate(string in0, int in1, string in2) {
            object[] results = this.Invoke("getSuspendedCounterInfoByDate", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoByDateAsync(string in0, int in1, string in2) {
            this.getSuspendedCounterInfoByDateAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getSuspendedCounterInfoByDateAsync(string in0, int in1, string in2, object userState) {
            if ((this.getSuspendedCounterInfoByDateOperationCompleted == null)) {
                this.getSuspendedCounterInfoByDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSuspendedCounterInfoByDateOperationCompleted);
            }
            this.InvokeAsync("getSuspendedCounterInfoByDate", new object[] {
                        in0,
                        in1,
                        in2}, this.getSuspendedCounterInfoByDateOperationCompleted, userState);
        }
        
        private void OngetSuspendedCounterInfoByDateOperationCompleted(object arg) {
            if ((this.getSuspendedCounterInfoByDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSuspendedCounterInfoByDateCompleted(this, new getSuspendedCounterInfoByDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getEntitlementAnnouncementAsCSVReturn")]
        public string getEntitlementAnnouncementAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getEntitlementAnnouncementAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getEntitlementAnnouncementAsCSVAsync(string in0, int in1) {
            this.getEntitlementAnnouncementAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getEntitlementAnnouncementAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getEntitlementAnnouncementAsCSVOperationCompleted == null)) {
                this.getEntitlementAnnouncementAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEntitlementAnnouncementAsCSVOperationCompleted);
            }
            this.InvokeAsync("getEntitlementAnnouncementAsCSV", new object[] {
                        in0,
                        in1}, this.getEntitlementAnnouncementAsCSVOperationCompleted, userState);
        }
        
        private void OngetEntitlementAnnouncementAsCSVOperationCompleted(object arg) {
            if ((this.getEntitlementAnnouncementAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getEntitlementAnnouncementAsCSVCompleted(this, new getEntitlementAnnouncementAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFundamentalInfoAsCSVReturn")]
        public string getFundamentalInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getFundamentalInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getFundamentalInfoAsCSVAsync(string in0, int in1) {
            this.getFundamentalInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getFundamentalInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getFundamentalInfoAsCSVOperationCompleted == null)) {
                this.getFundamentalInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFundamentalInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getFundamentalInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getFundamentalInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetFundamentalInfoAsCSVOperationCompleted(object arg) {
            if ((this.getFundamentalInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFundamentalInfoAsCSVCompleted(this, new getFundamentalInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getQueuePricesInfoAsCSVReturn")]
        public string getQueuePricesInfoAsCSV(string in0, int in1, string in2) {
            object[] results = this.Invoke("getQueuePricesInfoAsCSV", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getQueuePricesInfoAsCSVAsync(string in0, int in1, string in2) {
            this.getQueuePricesInfoAsCSVAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getQueuePricesInfoAsCSVAsync(string in0, int in1, string in2, object userState) {
            if ((this.getQueuePricesInfoAsCSVOperationCompleted == null)) {
                this.getQueuePricesInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetQueuePricesInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getQueuePricesInfoAsCSV", new object[] {
                        in0,
                        in1,
                        in2}, this.getQueuePricesInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetQueuePricesInfoAsCSVOperationCompleted(object arg) {
            if ((this.getQueuePricesInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getQueuePricesInfoAsCSVCompleted(this, new getQueuePricesInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackingDataAsCSVReturn")]
        public string getTrackingDataAsCSV(string in0, int in1, string in2, string in3, int in4, int in5) {
            object[] results = this.Invoke("getTrackingDataAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackingDataAsCSVAsync(string in0, int in1, string in2, string in3, int in4, int in5) {
            this.getTrackingDataAsCSVAsync(in0, in1, in2, in3, in4, in5, null);
        }
        
        /// <remarks/>
        public void getTrackingDataAsCSVAsync(string in0, int in1, string in2, string in3, int in4, int in5, object userState) {
            if ((this.getTrackingDataAsCSVOperationCompleted == null)) {
                this.getTrackingDataAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackingDataAsCSVOperationCompleted);
            }
            this.InvokeAsync("getTrackingDataAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5}, this.getTrackingDataAsCSVOperationCompleted, userState);
        }
        
        private void OngetTrackingDataAsCSVOperationCompleted(object arg) {
            if ((this.getTrackingDataAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackingDataAsCSVCompleted(this, new getTrackingDataAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getTrackingDataAsCSV1")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTrackingDataAsCSVReturn")]
        public string getTrackingDataAsCSV(string in0, int in1, int in2, string in3, string in4, int in5, int in6) {
            object[] results = this.Invoke("getTrackingDataAsCSV1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getTrackingDataAsCSV1Async(string in0, int in1, int in2, string in3, string in4, int in5, int in6) {
            this.getTrackingDataAsCSV1Async(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void getTrackingDataAsCSV1Async(string in0, int in1, int in2, string in3, string in4, int in5, int in6, object userState) {
            if ((this.getTrackingDataAsCSV1OperationCompleted == null)) {
                this.getTrackingDataAsCSV1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTrackingDataAsCSV1OperationCompleted);
            }
            this.InvokeAsync("getTrackingDataAsCSV1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.getTrackingDataAsCSV1OperationCompleted, userState);
        }
        
        private void OngetTrackingDataAsCSV1OperationCompleted(object arg) {
            if ((this.getTrackingDataAsCSV1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTrackingDataAsCSV1Completed(this, new getTrackingDataAsCSV1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getTickByTickDataAsCSVReturn")]
        public string getTickByTickDataAsCSV(string in0, int in1, string in2, string in3, string in4) {
            object[] results = this.Invoke("getTickByTickDataAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getTickByTickDataAsCSVAsync(string in0, int in1, string in2, string in3, string in4) {
            this.getTickByTickDataAsCSVAsync(in0, in1, in2, in3, in4, null);
        }
        
        /// <remarks/>
        public void getTickByTickDataAsCSVAsync(string in0, int in1, string in2, string in3, string in4, object userState) {
            if ((this.getTickByTickDataAsCSVOperationCompleted == null)) {
                this.getTickByTickDataAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetTickByTickDataAsCSVOperationCompleted);
            }
            this.InvokeAsync("getTickByTickDataAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.getTickByTickDataAsCSVOperationCompleted, userState);
        }
        
        private void OngetTickByTickDataAsCSVOperationCompleted(object arg) {
            if ((this.getTickByTickDataAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getTickByTickDataAsCSVCompleted(this, new getTickByTickDataAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getOHLCVDataAsCSVReturn")]
        public string getOHLCVDataAsCSV(string in0, int in1, string in2, string in3, string in4, string in5) {
            object[] results = this.Invoke("getOHLCVDataAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getOHLCVDataAsCSVAsync(string in0, int in1, string in2, string in3, string in4, string in5) {
            this.getOHLCVDataAsCSVAsync(in0, in1, in2, in3, in4, in5, null);
        }
        
        /// <remarks/>
        public void getOHLCVDataAsCSVAsync(string in0, int in1, string in2, string in3, string in4, string in5, object userState) {
            if ((this.getOHLCVDataAsCSVOperationCompleted == null)) {
                this.getOHLCVDataAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOHLCVDataAsCSVOperationCompleted);
            }
            this.InvokeAsync("getOHLCVDataAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5}, this.getOHLCVDataAsCSVOperationCompleted, userState);
        }
        
        private void OngetOHLCVDataAsCSVOperationCompleted(object arg) {
            if ((this.getOHLCVDataAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOHLCVDataAsCSVCompleted(this, new getOHLCVDataAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getOHLCVDataAsCSV1")]
        [return: System.Xml.Serialization.SoapElementAttribute("getOHLCVDataAsCSVReturn")]
        public string getOHLCVDataAsCSV(string in0, int in1, int in2, string in3, string in4, string in5, string in6) {
            object[] results = this.Invoke("getOHLCVDataAsCSV1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getOHLCVDataAsCSV1Async(string in0, int in1, int in2, string in3, string in4, string in5, string in6) {
            this.getOHLCVDataAsCSV1Async(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void getOHLCVDataAsCSV1Async(string in0, int in1, int in2, string in3, string in4, string in5, string in6, object userState) {
            if ((this.getOHLCVDataAsCSV1OperationCompleted == null)) {
                this.getOHLCVDataAsCSV1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetOHLCVDataAsCSV1OperationCompleted);
            }
            this.InvokeAsync("getOHLCVDataAsCSV1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.getOHLCVDataAsCSV1OperationCompleted, userState);
        }
        
        private void OngetOHLCVDataAsCSV1OperationCompleted(object arg) {
            if ((this.getOHLCVDataAsCSV1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getOHLCVDataAsCSV1Completed(this, new getOHLCVDataAsCSV1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHeadLinesReturn")]
        public HeadLine[] getHeadLines(string in0, int in1, int in2, string in3, string in4, int in5, int in6) {
            object[] results = this.Invoke("getHeadLines", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((HeadLine[])(results[0]));
        }
        
        /// <remarks/>
        public void getHeadLinesAsync(string in0, int in1, int in2, string in3, string in4, int in5, int in6) {
            this.getHeadLinesAsync(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void getHeadLinesAsync(string in0, int in1, int in2, string in3, string in4, int in5, int in6, object userState) {
            if ((this.getHeadLinesOperationCompleted == null)) {
                this.getHeadLinesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHeadLinesOperationCompleted);
            }
            this.InvokeAsync("getHeadLines", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.getHeadLinesOperationCompleted, userState);
        }
        
        private void OngetHeadLinesOperationCompleted(object arg) {
            if ((this.getHeadLinesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHeadLinesCompleted(this, new getHeadLinesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getHeadLines1")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHeadLinesReturn")]
        public HeadLine[] getHeadLines(string in0, int in1, int in2, string in3, string in4) {
            object[] results = this.Invoke("getHeadLines1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
            return ((HeadLine[])(results[0]));
        }
        
        /// <remarks/>
        public void getHeadLines1Async(string in0, int in1, int in2, string in3, string in4) {
            this.getHeadLines1Async(in0, in1, in2, in3, in4, null);
        }
        
        /// <remarks/>
        public void getHeadLines1Async(string in0, int in1, int in2, string in3, string in4, object userState) {
            if ((this.getHeadLines1OperationCompleted == null)) {
                this.getHeadLines1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHeadLines1OperationCompleted);
            }
            this.InvokeAsync("getHeadLines1", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.getHeadLines1OperationCompleted, userState);
        }
        
        private void OngetHeadLines1OperationCompleted(object arg) {
            if ((this.getHeadLines1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHeadLines1Completed(this, new getHeadLines1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getHeadLines2")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHeadLinesReturn")]
        public HeadLine[] getHeadLines(string in0, int in1, int in2, string in3, string in4, string in5, string in6) {
            object[] results = this.Invoke("getHeadLines2", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((HeadLine[])(results[0]));
        }
        
        /// <remarks/>
        public void getHeadLines2Async(string in0, int in1, int in2, string in3, string in4, string in5, string in6) {
            this.getHeadLines2Async(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void getHeadLines2Async(string in0, int in1, int in2, string in3, string in4, string in5, string in6, object userState) {
            if ((this.getHeadLines2OperationCompleted == null)) {
                this.getHeadLines2OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHeadLines2OperationCompleted);
            }
            this.InvokeAsync("getHeadLines2", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.getHeadLines2OperationCompleted, userState);
        }
        
        private void OngetHeadLines2OperationCompleted(object arg) {
            if ((this.getHeadLines2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHeadLines2Completed(this, new getHeadLines2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDetailedNewsReturn")]
        public string getDetailedNews(string in0, int in1, int in2, string in3) {
            object[] results = this.Invoke("getDetailedNews", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getDetailedNewsAsync(string in0, int in1, int in2, string in3) {
            this.getDetailedNewsAsync(in0, in1, in2, in3, null);
        }
        
        /// <remarks/>
        public void getDetailedNewsAsync(string in0, int in1, int in2, string in3, object userState) {
            if ((this.getDetailedNewsOperationCompleted == null)) {
                this.getDetailedNewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDetailedNewsOperationCompleted);
            }
            this.InvokeAsync("getDetailedNews", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getDetailedNewsOperationCompleted, userState);
        }
        
        private void OngetDetailedNewsOperationCompleted(object arg) {
            if ((this.getDetailedNewsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDetailedNewsCompleted(this, new getDetailedNewsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexInfoAsCSvReturn")]
        public string getIndexInfoAsCSv(string in0, int in1) {
            object[] results = this.Invoke("getIndexInfoAsCSv", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getIndexInfoAsCSvAsync(string in0, int in1) {
            this.getIndexInfoAsCSvAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getIndexInfoAsCSvAsync(string in0, int in1, object userState) {
            if ((this.getIndexInfoAsCSvOperationCompleted == null)) {
                this.getIndexInfoAsCSvOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexInfoAsCSvOperationCompleted);
            }
            this.InvokeAsync("getIndexInfoAsCSv", new object[] {
                        in0,
                        in1}, this.getIndexInfoAsCSvOperationCompleted, userState);
        }
        
        private void OngetIndexInfoAsCSvOperationCompleted(object arg) {
            if ((this.getIndexInfoAsCSvCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIndexInfoAsCSvCompleted(this, new getIndexInfoAsCSvCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSevenDayHistoricalDataAsCSVReturn")]
        public string getSevenDayHistoricalDataAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getSevenDayHistoricalDataAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getSevenDayHistoricalDataAsCSVAsync(string in0, int in1) {
            this.getSevenDayHistoricalDataAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getSevenDayHistoricalDataAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getSevenDayHistoricalDataAsCSVOperationCompleted == null)) {
                this.getSevenDayHistoricalDataAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSevenDayHistoricalDataAsCSVOperationCompleted);
            }
            this.InvokeAsync("getSevenDayHistoricalDataAsCSV", new object[] {
                        in0,
                        in1}, this.getSevenDayHistoricalDataAsCSVOperationCompleted, userState);
        }
        
        private void OngetSevenDayHistoricalDataAsCSVOperationCompleted(object arg) {
            if ((this.getSevenDayHistoricalDataAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSevenDayHistoricalDataAsCSVCompleted(this, new getSevenDayHistoricalDataAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKLSEStockInfoForRTMAsCSVReturn")]
        public string getKLSEStockInfoForRTMAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getKLSEStockInfoForRTMAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getKLSEStockInfoForRTMAsCSVAsync(string in0, int in1) {
            this.getKLSEStockInfoForRTMAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getKLSEStockInfoForRTMAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getKLSEStockInfoForRTMAsCSVOperationCompleted == null)) {
                this.getKLSEStockInfoForRTMAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKLSEStockInfoForRTMAsCSVOperationCompleted);
            }
            this.InvokeAsync("getKLSEStockInfoForRTMAsCSV", new object[] {
                        in0,
                        in1}, this.getKLSEStockInfoForRTMAsCSVOperationCompleted, userState);
        }
        
        private void OngetKLSEStockInfoForRTMAsCSVOperationCompleted(object arg) {
            if ((this.getKLSEStockInfoForRTMAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKLSEStockInfoForRTMAsCSVCompleted(this, new getKLSEStockInfoForRTMAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKLSEIndexInfoForRTMAsCSVReturn")]
        public string getKLSEIndexInfoForRTMAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getKLSEIndexInfoForRTMAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getKLSEIndexInfoForRTMAsCSVAsync(string in0, int in1) {
            this.getKLSEIndexInfoForRTMAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getKLSEIndexInfoForRTMAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getKLSEIndexInfoForRTMAsCSVOperationCompleted == null)) {
                this.getKLSEIndexInfoForRTMAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKLSEIndexInfoForRTMAsCSVOperationCompleted);
            }
            this.InvokeAsync("getKLSEIndexInfoForRTMAsCSV", new object[] {
                        in0,
                        in1}, this.getKLSEIndexInfoForRTMAsCSVOperationCompleted, userState);
        }
        
        private void OngetKLSEIndexInfoForRTMAsCSVOperationCompleted(object arg) {
            if ((this.getKLSEIndexInfoForRTMAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKLSEIndexInfoForRTMAsCSVCompleted(this, new getKLSEIndexInfoForRTMAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKLSESectorInfoForRTMAsCSVReturn")]
        public string getKLSESectorInfoForRTMAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getKLSESectorInfoForRTMAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getKLSESectorInfoForRTMAsCSVAsync(string in0, int in1) {
            this.getKLSESectorInfoForRTMAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getKLSESectorInfoForRTMAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getKLSESectorInfoForRTMAsCSVOperationCompleted == null)) {
                this.getKLSESectorInfoForRTMAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKLSESectorInfoForRTMAsCSVOperationCompleted);
            }
            this.InvokeAsync("getKLSESectorInfoForRTMAsCSV", new object[] {
                        in0,
                        in1}, this.getKLSESectorInfoForRTMAsCSVOperationCompleted, userState);
        }
        
        private void OngetKLSESectorInfoForRTMAsCSVOperationCompleted(object arg) {
            if ((this.getKLSESectorInfoForRTMAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKLSESectorInfoForRTMAsCSVCompleted(this, new getKLSESectorInfoForRTMAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKLSEStocksShortNamesAndLongNamesForRTMAsCSVReturn")]
        public string getKLSEStocksShortNamesAndLongNamesForRTMAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getKLSEStocksShortNamesAndLongNamesForRTMAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getKLSEStocksShortNamesAndLongNamesForRTMAsCSVAsync(string in0, int in1) {
            this.getKLSEStocksShortNamesAndLongNamesForRTMAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getKLSEStocksShortNamesAndLongNamesForRTMAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getKLSEStocksShortNamesAndLongNamesForRTMAsCSVOperationCompleted == null)) {
                this.getKLSEStocksShortNamesAndLongNamesForRTMAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKLSEStocksShortNamesAndLongNamesForRTMAsCSVOperationCompleted);
            }
            this.InvokeAsync("getKLSEStocksShortNamesAndLongNamesForRTMAsCSV", new object[] {
                        in0,
                        in1}, this.getKLSEStocksShortNamesAndLongNamesForRTMAsCSVOperationCompleted, userState);
        }
        
        private void OngetKLSEStocksShortNamesAndLongNamesForRTMAsCSVOperationCompleted(object arg) {
            if ((this.getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompleted(this, new getKLSEStocksShortNamesAndLongNamesForRTMAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("changePasswordReturn")]
        public int changePassword(string in0, string in1, string in2, string in3, string in4) {
            object[] results = this.Invoke("changePassword", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void changePasswordAsync(string in0, string in1, string in2, string in3, string in4) {
            this.changePasswordAsync(in0, in1, in2, in3, in4, null);
        }
        
        /// <remarks/>
        public void changePasswordAsync(string in0, string in1, string in2, string in3, string in4, object userState) {
            if ((this.changePasswordOperationCompleted == null)) {
                this.changePasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnchangePasswordOperationCompleted);
            }
            this.InvokeAsync("changePassword", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.changePasswordOperationCompleted, userState);
        }
        
        private void OnchangePasswordOperationCompleted(object arg) {
            if ((this.changePasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.changePasswordCompleted(this, new changePasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getBuyingInOddLotInfoAsCSVReturn")]
        public string getBuyingInOddLotInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getBuyingInOddLotInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getBuyingInOddLotInfoAsCSVAsync(string in0, int in1) {
            this.getBuyingInOddLotInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getBuyingInOddLotInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getBuyingInOddLotInfoAsCSVOperationCompleted == null)) {
                this.getBuyingInOddLotInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBuyingInOddLotInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getBuyingInOddLotInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getBuyingInOddLotInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetBuyingInOddLotInfoAsCSVOperationCompleted(object arg) {
            if ((this.getBuyingInOddLotInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBuyingInOddLotInfoAsCSVCompleted(this, new getBuyingInOddLotInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDJHeadlinesReturn")]
        public DJHeadlinesBean[] getDJHeadlines(string in0, string in1, string in2, int in3, int in4) {
            object[] results = this.Invoke("getDJHeadlines", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
            return ((DJHeadlinesBean[])(results[0]));
        }
        
        /// <remarks/>
        public void getDJHeadlinesAsync(string in0, string in1, string in2, int in3, int in4) {
            this.getDJHeadlinesAsync(in0, in1, in2, in3, in4, null);
        }
        
        /// <remarks/>
        public void getDJHeadlinesAsync(string in0, string in1, string in2, int in3, int in4, object userState) {
            if ((this.getDJHeadlinesOperationCompleted == null)) {
                this.getDJHeadlinesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDJHeadlinesOperationCompleted);
            }
            this.InvokeAsync("getDJHeadlines", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.getDJHeadlinesOperationCompleted, userState);
        }
        
        private void OngetDJHeadlinesOperationCompleted(object arg) {
            if ((this.getDJHeadlinesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDJHeadlinesCompleted(this, new getDJHeadlinesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDJDetailedNewsReturn")]
        public string getDJDetailedNews(string in0, string in1) {
            object[] results = this.Invoke("getDJDetailedNews", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getDJDetailedNewsAsync(string in0, string in1) {
            this.getDJDetailedNewsAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getDJDetailedNewsAsync(string in0, string in1, object userState) {
            if ((this.getDJDetailedNewsOperationCompleted == null)) {
                this.getDJDetailedNewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDJDetailedNewsOperationCompleted);
            }
            this.InvokeAsync("getDJDetailedNews", new object[] {
                        in0,
                        in1}, this.getDJDetailedNewsOperationCompleted, userState);
        }
        
        private void OngetDJDetailedNewsOperationCompleted(object arg) {
            if ((this.getDJDetailedNewsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDJDetailedNewsCompleted(this, new getDJDetailedNewsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAFXHeadlinesReturn")]
        public AFXHeadlinesBean[] getAFXHeadlines(string in0, string in1, string in2, int in3, int in4) {
            object[] results = this.Invoke("getAFXHeadlines", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
            return ((AFXHeadlinesBean[])(results[0]));
        }
        
        /// <remarks/>
        public void getAFXHeadlinesAsync(string in0, string in1, string in2, int in3, int in4) {
            this.getAFXHeadlinesAsync(in0, in1, in2, in3, in4, null);
        }
        
        /// <remarks/>
        public void getAFXHeadlinesAsync(string in0, string in1, string in2, int in3, int in4, object userState) {
            if ((this.getAFXHeadlinesOperationCompleted == null)) {
                this.getAFXHeadlinesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAFXHeadlinesOperationCompleted);
            }
            this.InvokeAsync("getAFXHeadlines", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.getAFXHeadlinesOperationCompleted, userState);
        }
        
        private void OngetAFXHeadlinesOperationCompleted(object arg) {
            if ((this.getAFXHeadlinesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAFXHeadlinesCompleted(this, new getAFXHeadlinesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAFXDetailedNewsReturn")]
        public string getAFXDetailedNews(string in0, string in1) {
            object[] results = this.Invoke("getAFXDetailedNews", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getAFXDetailedNewsAsync(string in0, string in1) {
            this.getAFXDetailedNewsAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getAFXDetailedNewsAsync(string in0, string in1, object userState) {
            if ((this.getAFXDetailedNewsOperationCompleted == null)) {
                this.getAFXDetailedNewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAFXDetailedNewsOperationCompleted);
            }
            this.InvokeAsync("getAFXDetailedNews", new object[] {
                        in0,
                        in1}, this.getAFXDetailedNewsOperationCompleted, userState);
        }
        
        private void OngetAFXDetailedNewsOperationCompleted(object arg) {
            if ((this.getAFXDetailedNewsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAFXDetailedNewsCompleted(this, new getAFXDetailedNewsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSectorInfoAsCSVReturn")]
        public string getSectorInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getSectorInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getSectorInfoAsCSVAsync(string in0, int in1) {
            this.getSectorInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getSectorInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getSectorInfoAsCSVOperationCompleted == null)) {
                this.getSectorInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSectorInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getSectorInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getSectorInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetSectorInfoAsCSVOperationCompleted(object arg) {
            if ((this.getSectorInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSectorInfoAsCSVCompleted(this, new getSectorInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getBoardsInfoAsCSVReturn")]
        public string getBoardsInfoAsCSV(string in0, int in1) {
            object[] results = this.Invoke("getBoardsInfoAsCSV", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getBoardsInfoAsCSVAsync(string in0, int in1) {
            this.getBoardsInfoAsCSVAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getBoardsInfoAsCSVAsync(string in0, int in1, object userState) {
            if ((this.getBoardsInfoAsCSVOperationCompleted == null)) {
                this.getBoardsInfoAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBoardsInfoAsCSVOperationCompleted);
            }
            this.InvokeAsync("getBoardsInfoAsCSV", new object[] {
                        in0,
                        in1}, this.getBoardsInfoAsCSVOperationCompleted, userState);
        }
        
        private void OngetBoardsInfoAsCSVOperationCompleted(object arg) {
            if ((this.getBoardsInfoAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBoardsInfoAsCSVCompleted(this, new getBoardsInfoAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("initiateSearchReturn")]
        public int[] initiateSearch(string in0, int in1, int[] in2, string in3, string in4, string in5, string in6) {
            object[] results = this.Invoke("initiateSearch", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        public void initiateSearchAsync(string in0, int in1, int[] in2, string in3, string in4, string in5, string in6) {
            this.initiateSearchAsync(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void initiateSearchAsync(string in0, int in1, int[] in2, string in3, string in4, string in5, string in6, object userState) {
            if ((this.initiateSearchOperationCompleted == null)) {
                this.initiateSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OninitiateSearchOperationCompleted);
            }
            this.InvokeAsync("initiateSearch", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.initiateSearchOperationCompleted, userState);
        }
        
        private void OninitiateSearchOperationCompleted(object arg) {
            if ((this.initiateSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.initiateSearchCompleted(this, new initiateSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSearchResultsReturn")]
        public HeadLine[] getSearchResults(string in0, int in1, int in2, int in3) {
            object[] results = this.Invoke("getSearchResults", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((HeadLine[])(results[0]));
        }
        
        /// <remarks/>
        public void getSearchResultsAsync(string in0, int in1, int in2, int in3) {
            this.getSearchResultsAsync(in0, in1, in2, in3, null);
        }
        
        /// <remarks/>
        public void getSearchResultsAsync(string in0, int in1, int in2, int in3, object userState) {
            if ((this.getSearchResultsOperationCompleted == null)) {
                this.getSearchResultsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSearchResultsOperationCompleted);
            }
            this.InvokeAsync("getSearchResults", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getSearchResultsOperationCompleted, userState);
        }
        
        private void OngetSearchResultsOperationCompleted(object arg) {
            if ((this.getSearchResultsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSearchResultsCompleted(this, new getSearchResultsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        public void clearSearchedNews(string in0, int in1) {
            this.Invoke("clearSearchedNews", new object[] {
                        in0,
                        in1});
        }
        
        /// <remarks/>
        public void clearSearchedNewsAsync(string in0, int in1) {
            this.clearSearchedNewsAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void clearSearchedNewsAsync(string in0, int in1, object userState) {
            if ((this.clearSearchedNewsOperationCompleted == null)) {
                this.clearSearchedNewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnclearSearchedNewsOperationCompleted);
            }
            this.InvokeAsync("clearSearchedNews", new object[] {
                        in0,
                        in1}, this.clearSearchedNewsOperationCompleted, userState);
        }
        
        private void OnclearSearchedNewsOperationCompleted(object arg) {
            if ((this.clearSearchedNewsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.clearSearchedNewsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDBTReportReturn")]
        public string getDBTReport(string in0, string in1) {
            object[] results = this.Invoke("getDBTReport", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getDBTReportAsync(string in0, string in1) {
            this.getDBTReportAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getDBTReportAsync(string in0, string in1, object userState) {
            if ((this.getDBTReportOperationCompleted == null)) {
                this.getDBTReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDBTReportOperationCompleted);
            }
            this.InvokeAsync("getDBTReport", new object[] {
                        in0,
                        in1}, this.getDBTReportOperationCompleted, userState);
        }
        
        private void OngetDBTReportOperationCompleted(object arg) {
            if ((this.getDBTReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDBTReportCompleted(this, new getDBTReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getBursaIndexConstituentsReturn")]
        public IndexInfo[] getBursaIndexConstituents(string in0) {
            object[] results = this.Invoke("getBursaIndexConstituents", new object[] {
                        in0});
            return ((IndexInfo[])(results[0]));
        }
        
        /// <remarks/>
        public void getBursaIndexConstituentsAsync(string in0) {
            this.getBursaIndexConstituentsAsync(in0, null);
        }
        
        /// <remarks/>
        public void getBursaIndexConstituentsAsync(string in0, object userState) {
            if ((this.getBursaIndexConstituentsOperationCompleted == null)) {
                this.getBursaIndexConstituentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBursaIndexConstituentsOperationCompleted);
            }
            this.InvokeAsync("getBursaIndexConstituents", new object[] {
                        in0}, this.getBursaIndexConstituentsOperationCompleted, userState);
        }
        
        private void OngetBursaIndexConstituentsOperationCompleted(object arg) {
            if ((this.getBursaIndexConstituentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBursaIndexConstituentsCompleted(this, new getBursaIndexConstituentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKLSEEntitlementAnnouncementFromBIQReturn")]
        public string getKLSEEntitlementAnnouncementFromBIQ(string in0, string in1) {
            object[] results = this.Invoke("getKLSEEntitlementAnnouncementFromBIQ", new object[] {
                        in0,
                        in1});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getKLSEEntitlementAnnouncementFromBIQAsync(string in0, string in1) {
            this.getKLSEEntitlementAnnouncementFromBIQAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void getKLSEEntitlementAnnouncementFromBIQAsync(string in0, string in1, object userState) {
            if ((this.getKLSEEntitlementAnnouncementFromBIQOperationCompleted == null)) {
                this.getKLSEEntitlementAnnouncementFromBIQOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKLSEEntitlementAnnouncementFromBIQOperationCompleted);
            }
            this.InvokeAsync("getKLSEEntitlementAnnouncementFromBIQ", new object[] {
                        in0,
                        in1}, this.getKLSEEntitlementAnnouncementFromBIQOperationCompleted, userState);
        }
        
        private void OngetKLSEEntitlementAnnouncementFromBIQOperationCompleted(object arg) {
            if ((this.getKLSEEntitlementAnnouncementFromBIQCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKLSEEntitlementAnnouncementFromBIQCompleted(this, new getKLSEEntitlementAnnouncementFromBIQCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWELSAVOEditorViewReturn")]
        public string getWELSAVOEditorView(string in0, string in1, string in2, string in3, string in4, int in5, int in6) {
            object[] results = this.Invoke("getWELSAVOEditorView", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getWELSAVOEditorViewAsync(string in0, string in1, string in2, string in3, string in4, int in5, int in6) {
            this.getWELSAVOEditorViewAsync(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void getWELSAVOEditorViewAsync(string in0, string in1, string in2, string in3, string in4, int in5, int in6, object userState) {
            if ((this.getWELSAVOEditorViewOperationCompleted == null)) {
                this.getWELSAVOEditorViewOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWELSAVOEditorViewOperationCompleted);
            }
            this.InvokeAsync("getWELSAVOEditorView", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.getWELSAVOEditorViewOperationCompleted, userState);
        }
        
        private void OngetWELSAVOEditorViewOperationCompleted(object arg) {
            if ((this.getWELSAVOEditorViewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWELSAVOEditorViewCompleted(this, new getWELSAVOEditorViewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHistoricalOHLCVAsCSVReturn")]
        public string getHistoricalOHLCVAsCSV(string in0, int in1, int in2, string in3, string in4, string in5, string in6) {
            object[] results = this.Invoke("getHistoricalOHLCVAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getHistoricalOHLCVAsCSVAsync(string in0, int in1, int in2, string in3, string in4, string in5, string in6) {
            this.getHistoricalOHLCVAsCSVAsync(in0, in1, in2, in3, in4, in5, in6, null);
        }
        
        /// <remarks/>
        public void getHistoricalOHLCVAsCSVAsync(string in0, int in1, int in2, string in3, string in4, string in5, string in6, object userState) {
            if ((this.getHistoricalOHLCVAsCSVOperationCompleted == null)) {
                this.getHistoricalOHLCVAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHistoricalOHLCVAsCSVOperationCompleted);
            }
            this.InvokeAsync("getHistoricalOHLCVAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5,
                        in6}, this.getHistoricalOHLCVAsCSVOperationCompleted, userState);
        }
        
        private void OngetHistoricalOHLCVAsCSVOperationCompleted(object arg) {
            if ((this.getHistoricalOHLCVAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHistoricalOHLCVAsCSVCompleted(this, new getHistoricalOHLCVAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getWELSAVOAnnouncementsReturn")]
        public Announcements[] getWELSAVOAnnouncements(string in0) {
            object[] results = this.Invoke("getWELSAVOAnnouncements", new object[] {
                        in0});
            return ((Announcements[])(results[0]));
        }
        
        /// <remarks/>
        public void getWELSAVOAnnouncementsAsync(string in0) {
            this.getWELSAVOAnnouncementsAsync(in0, null);
        }
        
        /// <remarks/>
        public void getWELSAVOAnnouncementsAsync(string in0, object userState) {
            if ((this.getWELSAVOAnnouncementsOperationCompleted == null)) {
                this.getWELSAVOAnnouncementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetWELSAVOAnnouncementsOperationCompleted);
            }
            this.InvokeAsync("getWELSAVOAnnouncements", new object[] {
                        in0}, this.getWELSAVOAnnouncementsOperationCompleted, userState);
        }
        
        private void OngetWELSAVOAnnouncementsOperationCompleted(object arg) {
            if ((this.getWELSAVOAnnouncementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getWELSAVOAnnouncementsCompleted(this, new getWELSAVOAnnouncementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCurrentTimeReturn")]
        public string getCurrentTime() {
            object[] results = this.Invoke("getCurrentTime", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getCurrentTimeAsync() {
            this.getCurrentTimeAsync(null);
        }
        
        /// <remarks/>
        public void getCurrentTimeAsync(object userState) {
            if ((this.getCurrentTimeOperationCompleted == null)) {
                this.getCurrentTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentTimeOperationCompleted);
            }
            this.InvokeAsync("getCurrentTime", new object[0], this.getCurrentTimeOperationCompleted, userState);
        }
        
        private void OngetCurrentTimeOperationCompleted(object arg) {
            if ((this.getCurrentTimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentTimeCompleted(this, new getCurrentTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getKLCIContributorsListReturn")]
        public string[] getKLCIContributorsList(string in0) {
            object[] results = this.Invoke("getKLCIContributorsList", new object[] {
                        in0});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void getKLCIContributorsListAsync(string in0) {
            this.getKLCIContributorsListAsync(in0, null);
        }
        
        /// <remarks/>
        public void getKLCIContributorsListAsync(string in0, object userState) {
            if ((this.getKLCIContributorsListOperationCompleted == null)) {
                this.getKLCIContributorsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetKLCIContributorsListOperationCompleted);
            }
            this.InvokeAsync("getKLCIContributorsList", new object[] {
                        in0}, this.getKLCIContributorsListOperationCompleted, userState);
        }
        
        private void OngetKLCIContributorsListOperationCompleted(object arg) {
            if ((this.getKLCIContributorsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getKLCIContributorsListCompleted(this, new getKLCIContributorsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getArchiveSnapshotAsCSVReturn")]
        public string getArchiveSnapshotAsCSV(string in0, int in1, int in2, string in3) {
            object[] results = this.Invoke("getArchiveSnapshotAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getArchiveSnapshotAsCSVAsync(string in0, int in1, int in2, string in3) {
            this.getArchiveSnapshotAsCSVAsync(in0, in1, in2, in3, null);
        }
        
        /// <remarks/>
        public void getArchiveSnapshotAsCSVAsync(string in0, int in1, int in2, string in3, object userState) {
            if ((this.getArchiveSnapshotAsCSVOperationCompleted == null)) {
                this.getArchiveSnapshotAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetArchiveSnapshotAsCSVOperationCompleted);
            }
            this.InvokeAsync("getArchiveSnapshotAsCSV", new object[] {
                        in0,
                        in1,
                        in2,
                        in3}, this.getArchiveSnapshotAsCSVOperationCompleted, userState);
        }
        
        private void OngetArchiveSnapshotAsCSVOperationCompleted(object arg) {
            if ((this.getArchiveSnapshotAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getArchiveSnapshotAsCSVCompleted(this, new getArchiveSnapshotAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCurrentForexRateReturn")]
        public double getCurrentForexRate(string in0, string in1, string in2) {
            object[] results = this.Invoke("getCurrentForexRate", new object[] {
                        in0,
                        in1,
                        in2});
            return ((double)(results[0]));
        }
        
        /// <remarks/>
        public void getCurrentForexRateAsync(string in0, string in1, string in2) {
            this.getCurrentForexRateAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getCurrentForexRateAsync(string in0, string in1, string in2, object userState) {
            if ((this.getCurrentForexRateOperationCompleted == null)) {
                this.getCurrentForexRateOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentForexRateOperationCompleted);
            }
            this.InvokeAsync("getCurrentForexRate", new object[] {
                        in0,
                        in1,
                        in2}, this.getCurrentForexRateOperationCompleted, userState);
        }
        
        private void OngetCurrentForexRateOperationCompleted(object arg) {
            if ((this.getCurrentForexRateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentForexRateCompleted(this, new getCurrentForexRateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getCurrentForexRate1")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCurrentForexRateReturn")]
        public ForexRateBean[] getCurrentForexRate(string in0, string[] in1) {
            object[] results = this.Invoke("getCurrentForexRate1", new object[] {
                        in0,
                        in1});
            return ((ForexRateBean[])(results[0]));
        }
        
        /// <remarks/>
        public void getCurrentForexRate1Async(string in0, string[] in1) {
            this.getCurrentForexRate1Async(in0, in1, null);
        }
        
        /// <remarks/>
        public void getCurrentForexRate1Async(string in0, string[] in1, object userState) {
            if ((this.getCurrentForexRate1OperationCompleted == null)) {
                this.getCurrentForexRate1OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCurrentForexRate1OperationCompleted);
            }
            this.InvokeAsync("getCurrentForexRate1", new object[] {
                        in0,
                        in1}, this.getCurrentForexRate1OperationCompleted, userState);
        }
        
        private void OngetCurrentForexRate1OperationCompleted(object arg) {
            if ((this.getCurrentForexRate1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCurrentForexRate1Completed(this, new getCurrentForexRate1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getIndexCodeAndStockCodeMapReturn")]
        public IndexCodeAndStockCodeBean[] getIndexCodeAndStockCodeMap(string in0) {
            object[] results = this.Invoke("getIndexCodeAndStockCodeMap", new object[] {
                        in0});
            return ((IndexCodeAndStockCodeBean[])(results[0]));
        }
        
        /// <remarks/>
        public void getIndexCodeAndStockCodeMapAsync(string in0) {
            this.getIndexCodeAndStockCodeMapAsync(in0, null);
        }
        
        /// <remarks/>
        public void getIndexCodeAndStockCodeMapAsync(string in0, object userState) {
            if ((this.getIndexCodeAndStockCodeMapOperationCompleted == null)) {
                this.getIndexCodeAndStockCodeMapOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetIndexCodeAndStockCodeMapOperationCompleted);
            }
            this.InvokeAsync("getIndexCodeAndStockCodeMap", new object[] {
                        in0}, this.getIndexCodeAndStockCodeMapOperationCompleted, userState);
        }
        
        private void OngetIndexCodeAndStockCodeMapOperationCompleted(object arg) {
            if ((this.getIndexCodeAndStockCodeMapCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getIndexCodeAndStockCodeMapCompleted(this, new getIndexCodeAndStockCodeMapCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRecentNewsHeadLinesAsCSVReturn")]
        public string getRecentNewsHeadLinesAsCSV(string in0, int in1, int in2) {
            object[] results = this.Invoke("getRecentNewsHeadLinesAsCSV", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getRecentNewsHeadLinesAsCSVAsync(string in0, int in1, int in2) {
            this.getRecentNewsHeadLinesAsCSVAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getRecentNewsHeadLinesAsCSVAsync(string in0, int in1, int in2, object userState) {
            if ((this.getRecentNewsHeadLinesAsCSVOperationCompleted == null)) {
                this.getRecentNewsHeadLinesAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRecentNewsHeadLinesAsCSVOperationCompleted);
            }
            this.InvokeAsync("getRecentNewsHeadLinesAsCSV", new object[] {
                        in0,
                        in1,
                        in2}, this.getRecentNewsHeadLinesAsCSVOperationCompleted, userState);
        }
        
        private void OngetRecentNewsHeadLinesAsCSVOperationCompleted(object arg) {
            if ((this.getRecentNewsHeadLinesAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRecentNewsHeadLinesAsCSVCompleted(this, new getRecentNewsHeadLinesAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getFenneDorFeaturesIDListReturn")]
        public int[] getFenneDorFeaturesIDList(string in0) {
            object[] results = this.Invoke("getFenneDorFeaturesIDList", new object[] {
                        in0});
            return ((int[])(results[0]));
        }
        
        /// <remarks/>
        public void getFenneDorFeaturesIDListAsync(string in0) {
            this.getFenneDorFeaturesIDListAsync(in0, null);
        }
        
        /// <remarks/>
        public void getFenneDorFeaturesIDListAsync(string in0, object userState) {
            if ((this.getFenneDorFeaturesIDListOperationCompleted == null)) {
                this.getFenneDorFeaturesIDListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetFenneDorFeaturesIDListOperationCompleted);
            }
            this.InvokeAsync("getFenneDorFeaturesIDList", new object[] {
                        in0}, this.getFenneDorFeaturesIDListOperationCompleted, userState);
        }
        
        private void OngetFenneDorFeaturesIDListOperationCompleted(object arg) {
            if ((this.getFenneDorFeaturesIDListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getFenneDorFeaturesIDListCompleted(this, new getFenneDorFeaturesIDListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getMarketHolidaysListReturn")]
        public string getMarketHolidaysList(string in0, int in1, int in2) {
            object[] results = this.Invoke("getMarketHolidaysList", new object[] {
                        in0,
                        in1,
                        in2});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getMarketHolidaysListAsync(string in0, int in1, int in2) {
            this.getMarketHolidaysListAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void getMarketHolidaysListAsync(string in0, int in1, int in2, object userState) {
            if ((this.getMarketHolidaysListOperationCompleted == null)) {
                this.getMarketHolidaysListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMarketHolidaysListOperationCompleted);
            }
            this.InvokeAsync("getMarketHolidaysList", new object[] {
                        in0,
                        in1,
                        in2}, this.getMarketHolidaysListOperationCompleted, userState);
        }
        
        private void OngetMarketHolidaysListOperationCompleted(object arg) {
            if ((this.getMarketHolidaysListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMarketHolidaysListCompleted(this, new getMarketHolidaysListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        public void updateClientVersion(string in0, string in1) {
            this.Invoke("updateClientVersion", new object[] {
                        in0,
                        in1});
        }
        
        /// <remarks/>
        public void updateClientVersionAsync(string in0, string in1) {
            this.updateClientVersionAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void updateClientVersionAsync(string in0, string in1, object userState) {
            if ((this.updateClientVersionOperationCompleted == null)) {
                this.updateClientVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnupdateClientVersionOperationCompleted);
            }
            this.InvokeAsync("updateClientVersion", new object[] {
                        in0,
                        in1}, this.updateClientVersionOperationCompleted, userState);
        }
        
        private void OnupdateClientVersionOperationCompleted(object arg) {
            if ((this.updateClientVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.updateClientVersionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [return: System.Xml.Serialization.SoapElementAttribute("getForexRatesAsCSVReturn")]
        public string getForexRatesAsCSV(string in0) {
            object[] results = this.Invoke("getForexRatesAsCSV", new object[] {
                        in0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getForexRatesAsCSVAsync(string in0) {
            this.getForexRatesAsCSVAsync(in0, null);
        }
        
        /// <remarks/>
        public void getForexRatesAsCSVAsync(string in0, object userState) {
            if ((this.getForexRatesAsCSVOperationCompleted == null)) {
                this.getForexRatesAsCSVOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetForexRatesAsCSVOperationCompleted);
            }
            this.InvokeAsync("getForexRatesAsCSV", new object[] {
                        in0}, this.getForexRatesAsCSVOperationCompleted, userState);
        }
        
        private void OngetForexRatesAsCSVOperationCompleted(object arg) {
            if ((this.getForexRatesAsCSVCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getForexRatesAsCSVCompleted(this, new getForexRatesAsCSVCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:WELSAVOWebService", ResponseNamespace="urn:WELSAVOWebService")]
        [System.Web.Services.WebMethodAttribute(MessageName="getHeadLines3")]
        [return: System.Xml.Serialization.SoapElementAttribute("getHeadLinesReturn")]
        public HeadLine[] getHeadLines(string in0, int in1, int[] in2, string in3, string in4) {
            object[] results = this.Invoke("getHeadLines3", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
            return ((HeadLine[])(results[0]));
        }
        
        /// <remarks/>
        public void getHeadLines3Async(string in0, int in1, int[] in2, string in3, string in4) {
            this.getHeadLines3Async(in0, in1, in2, in3, in4, null);
        }
        
        /// <remarks/>
        public void getHeadLines3Async(string in0, int in1, int[] in2, string in3, string in4, object userState) {
            if ((this.getHeadLines3OperationCompleted == null)) {
                this.getHeadLines3OperationCompleted = new System.Threading.SendOrPostCallback(this.OngetHeadLines3OperationCompleted);
            }
            this.InvokeAsync("getHeadLines3", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, this.getHeadLines3OperationCompleted, userState);
        }
        
        private void OngetHeadLines3OperationCompleted(object arg) {
            if ((this.getHeadLines3Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getHeadLines3Completed(this, new getHeadLines3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
