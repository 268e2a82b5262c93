/*
 * Authentication that does nothing: the blocking form returns at once and the asynchronous form
 * calls the callback immediately with null.
 */
using System.Net.Sockets;

namespace Org.Mentalis.Network.ProxySocket.Authentication
{
    internal sealed class AuthNone : AuthMethod
    {
        public AuthNone(Socket server) : base(server)
        {
        }

        public override void Authenticate()
        {
        }

        public override void BeginAuthenticate(HandShakeComplete callback)
        {
            callback(null);
        }
    }
}
