using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace FenneDor.WELSAVOWebServices
{
    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class AuthenticationResponse
    {
        public string loginStatus;

        public string sessionID;

        public string broadcasterIp;

        public int broadcasterPort;

        public string backupBroadcasterIp;

        public int backupBroadcasterPort;
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class HeadLine
    {
        public string newsID;

        public int sourceId;

        public int messageTypeId;

        public string dateTime;

        public string stockCode;

        public string stockShortName;

        public string headLine;
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class IndexInfo
    {
        public string indexIsin;

        public ConstituentInstrument[] constInstr;
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class ConstituentInstrument
    {
        public string instrIsin;
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class Announcements
    {
        public string title;

        public string message;

        public string announceTime;
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class IndexCodeAndStockCodeBean
    {
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class ForexRateBean
    {
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class DJHeadlinesBean
    {
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class AFXHeadlinesBean
    {
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class InstrumentInfo
    {
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [SoapType(Namespace = "urn:WELSAVOWebService")]
    public partial class FieldInfo
    {
    }
}
