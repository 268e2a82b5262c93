// Stand-in for the Mentalis.org ProxySocket library's ProxyTypes and HandShakeComplete
// (Org.Mentalis.Network.ProxySocket): the kinds of proxy a ProxySocket goes through, and the
// callback the authentication methods in src/Org report to.
using System;

namespace Org.Mentalis.Network.ProxySocket
{
    public enum ProxyTypes
    {
        None,
        Socks4,
        Socks5
    }

    public delegate void HandShakeComplete(Exception error);
}
