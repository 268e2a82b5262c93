using System.CodeDom.Compiler;
using System.ComponentModel;

namespace FenneDor.WELSAVOWebServices
{
    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void Login1CompletedEventHandler(object sender, Login1CompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void LoginCompletedEventHandler(object sender, LoginCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void changePasswordCompletedEventHandler(object sender, changePasswordCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void clearSearchedNewsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getAFXDetailedNewsCompletedEventHandler(object sender, getAFXDetailedNewsCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "2.0.50727.1433")]
    public delegate void getAFXHeadlinesCompletedEventHandler(object sender, getAFXHeadlinesCompletedEventArgs e);
}
