/*
 * Base for proxy authentication methods. Each method holds the socket to the proxy server and
 * offers a blocking Authenticate and an asynchronous BeginAuthenticate that reports through a
 * HandShakeComplete callback. Buffer and Received are protected scratch state a subclass can carry
 * between its asynchronous steps.
 */
using System;
using System.Net.Sockets;

namespace Org.Mentalis.Network.ProxySocket.Authentication
{
    internal abstract class AuthMethod
    {
        private byte[] m_Buffer;
        private Socket m_Server;
        protected HandShakeComplete CallBack;
        private int m_Received;

        public AuthMethod(Socket server)
        {
            Server = server;
        }

        public abstract void Authenticate();

        public abstract void BeginAuthenticate(HandShakeComplete callback);

        protected Socket Server
        {
            get
            {
                return m_Server;
            }
            set
            {
                // A null socket is refused here, including from the constructor, so Server is
                // never null once constructed.
                if (value == null)
                    throw new ArgumentNullException();
                m_Server = value;
            }
        }

        protected byte[] Buffer
        {
            get
            {
                return m_Buffer;
            }
            set
            {
                m_Buffer = value;
            }
        }

        protected int Received
        {
            get
            {
                return m_Received;
            }
            set
            {
                m_Received = value;
            }
        }
    }
}
