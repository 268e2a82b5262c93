// Stand-in for the Mentalis.org ProxySocket library's user name/password authentication
// (RFC 1929) for SOCKS5, built on the AuthMethod base in src/Org.
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Org.Mentalis.Network.ProxySocket.Authentication
{
    internal sealed class AuthUserPass : AuthMethod
    {
        private readonly string user;
        private readonly string pass;

        public AuthUserPass(Socket server, string user, string pass) : base(server)
        {
            this.user = user;
            this.pass = pass;
        }

        /// <summary>
        /// Sends 1, user length, user, password length, password; the proxy answers two bytes,
        /// the second 0 on success.
        /// </summary>
        public override void Authenticate()
        {
            byte[] userBytes = Encoding.ASCII.GetBytes(user);
            byte[] passBytes = Encoding.ASCII.GetBytes(pass);
            if (userBytes.Length > 255 || passBytes.Length > 255)
            {
                throw new ArgumentException("SOCKS5 user names and passwords hold at most 255 bytes.");
            }
            byte[] request = new byte[3 + userBytes.Length + passBytes.Length];
            request[0] = 1;
            request[1] = (byte)userBytes.Length;
            Array.Copy(userBytes, 0, request, 2, userBytes.Length);
            request[2 + userBytes.Length] = (byte)passBytes.Length;
            Array.Copy(passBytes, 0, request, 3 + userBytes.Length, passBytes.Length);
            Server.Send(request);

            Buffer = new byte[2];
            Received = 0;
            while (Received < Buffer.Length)
            {
                int read = Server.Receive(Buffer, Received, Buffer.Length - Received, SocketFlags.None);
                if (read == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                Received += read;
            }
            if (Buffer[1] != 0)
            {
                throw new SocketException((int)SocketError.AccessDenied);
            }
        }

        /// <summary>
        /// Runs Authenticate on a pool thread and reports its failure, or null, to the callback.
        /// </summary>
        public override void BeginAuthenticate(HandShakeComplete callback)
        {
            CallBack = callback;
            ThreadPool.QueueUserWorkItem(delegate
            {
                Exception error = null;
                try
                {
                    Authenticate();
                }
                catch (Exception e)
                {
                    error = e;
                }
                CallBack(error);
            });
        }
    }
}
