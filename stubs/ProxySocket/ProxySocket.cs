// Stand-in for the Mentalis.org ProxySocket library's ProxySocket
// (Org.Mentalis.Network.ProxySocket): a TCP socket whose Connect goes through a SOCKS4(a) or
// SOCKS5 proxy (no authentication, or user name and password) when ProxyType is set.
// A proxy that refuses is reported as a SocketException, like a refused direct connect.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Org.Mentalis.Network.ProxySocket.Authentication;

namespace Org.Mentalis.Network.ProxySocket
{
    public class ProxySocket : Socket
    {
        public ProxySocket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
            : base(addressFamily, socketType, protocolType)
        {
        }

        public ProxyTypes ProxyType { get; set; }

        public IPEndPoint ProxyEndPoint { get; set; }

        /// <summary>
        /// The user name for the proxy; null or empty means none.
        /// </summary>
        public string ProxyUser { get; set; }

        public string ProxyPass { get; set; }

        /// <summary>
        /// Through a proxy the host name is handed to the proxy to resolve (SOCKS4a / SOCKS5).
        /// </summary>
        public new void Connect(string host, int port)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }
            if (ProxyType == ProxyTypes.None)
            {
                base.Connect(host, port);
                return;
            }
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                ConnectThroughProxy(address, null, port);
            }
            else
            {
                ConnectThroughProxy(null, host, port);
            }
        }

        private void ConnectThroughProxy(IPAddress address, string host, int port)
        {
            if (ProxyEndPoint == null)
            {
                throw new InvalidOperationException("ProxyEndPoint must be set to connect through a proxy.");
            }
            if (port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort)
            {
                throw new ArgumentOutOfRangeException("port");
            }
            base.Connect(ProxyEndPoint);
            if (ProxyType == ProxyTypes.Socks4)
            {
                Socks4Connect(address, host, port);
            }
            else
            {
                Socks5Connect(address, host, port);
            }
        }

        /// <summary>
        /// SOCKS4 CONNECT: 4, 1, port, IPv4 address, user id, 0. A host name is sent SOCKS4a
        /// style, with the address 0.0.0.1 and the name after the user id. The reply is 8 bytes,
        /// its second byte 90 when granted.
        /// </summary>
        private void Socks4Connect(IPAddress address, string host, int port)
        {
            byte[] user = Encoding.ASCII.GetBytes(ProxyUser ?? "");
            byte[] name = host == null ? new byte[0] : Encoding.ASCII.GetBytes(host);
            byte[] request = new byte[9 + user.Length + (host == null ? 0 : name.Length + 1)];
            request[0] = 4;
            request[1] = 1;
            request[2] = (byte)(port >> 8);
            request[3] = (byte)port;
            if (host == null)
            {
                if (address.AddressFamily != AddressFamily.InterNetwork)
                {
                    throw new ArgumentException("SOCKS4 reaches IPv4 addresses only.", "address");
                }
                Array.Copy(address.GetAddressBytes(), 0, request, 4, 4);
            }
            else
            {
                request[7] = 1;
                Array.Copy(name, 0, request, 9 + user.Length, name.Length);
            }
            Array.Copy(user, 0, request, 8, user.Length);
            Send(request);

            byte[] reply = ReceiveExactly(8);
            if (reply[1] == 91)
            {
                throw new SocketException((int)SocketError.ConnectionRefused);
            }
            if (reply[1] != 90)
            {
                // 92 and 93: the proxy could not confirm the user id with identd.
                throw new SocketException((int)SocketError.AccessDenied);
            }
        }

        /// <summary>
        /// SOCKS5: offers no authentication, and user name/password when a user is set, runs the
        /// method the proxy picks, then CONNECT with an IPv4, IPv6 or domain address.
        /// </summary>
        private void Socks5Connect(IPAddress address, string host, int port)
        {
            bool withUser = !string.IsNullOrEmpty(ProxyUser);
            if (withUser)
            {
                Send(new byte[] { 5, 2, 0, 2 });
            }
            else
            {
                Send(new byte[] { 5, 1, 0 });
            }
            byte[] choice = ReceiveExactly(2);
            if (choice[0] != 5)
            {
                throw new SocketException((int)SocketError.ProtocolNotSupported);
            }
            AuthMethod auth;
            if (choice[1] == 0)
            {
                auth = new AuthNone(this);
            }
            else if (choice[1] == 2 && withUser)
            {
                auth = new AuthUserPass(this, ProxyUser, ProxyPass ?? "");
            }
            else
            {
                throw new SocketException((int)SocketError.AccessDenied);
            }
            auth.Authenticate();

            byte[] destination;
            byte addressType;
            if (host != null)
            {
                byte[] name = Encoding.ASCII.GetBytes(host);
                if (name.Length > 255)
                {
                    throw new ArgumentException("The host name is too long for SOCKS5.", "host");
                }
                destination = new byte[name.Length + 1];
                destination[0] = (byte)name.Length;
                Array.Copy(name, 0, destination, 1, name.Length);
                addressType = 3;
            }
            else
            {
                destination = address.GetAddressBytes();
                addressType = (byte)(address.AddressFamily == AddressFamily.InterNetworkV6 ? 4 : 1);
            }
            byte[] request = new byte[6 + destination.Length];
            request[0] = 5;
            request[1] = 1;
            request[3] = addressType;
            Array.Copy(destination, 0, request, 4, destination.Length);
            request[request.Length - 2] = (byte)(port >> 8);
            request[request.Length - 1] = (byte)port;
            Send(request);

            byte[] reply = ReceiveExactly(4);
            if (reply[1] != 0)
            {
                throw new SocketException((int)Socks5Error(reply[1]));
            }
            int boundLength;
            switch (reply[3])
            {
                case 1:
                    boundLength = 4;
                    break;
                case 4:
                    boundLength = 16;
                    break;
                case 3:
                    boundLength = ReceiveExactly(1)[0];
                    break;
                default:
                    throw new SocketException((int)SocketError.ProtocolNotSupported);
            }
            ReceiveExactly(boundLength + 2);
        }

        private static SocketError Socks5Error(byte reply)
        {
            switch (reply)
            {
                case 2:
                    return SocketError.AccessDenied;
                case 3:
                    return SocketError.NetworkUnreachable;
                case 4:
                    return SocketError.HostUnreachable;
                case 5:
                    return SocketError.ConnectionRefused;
                case 6:
                    return SocketError.TimedOut;
                case 7:
                    return SocketError.OperationNotSupported;
                case 8:
                    return SocketError.AddressFamilyNotSupported;
                default:
                    return SocketError.SocketError;
            }
        }

        private byte[] ReceiveExactly(int count)
        {
            byte[] buffer = new byte[count];
            int received = 0;
            while (received < count)
            {
                int read = Receive(buffer, received, count - received, SocketFlags.None);
                if (read == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                received += read;
            }
            return buffer;
        }
    }
}
