// Stand-in for NDde's DdeClient (NDde.Client): a client of a DDE service, talking to the servers
// registered with the in-process DDE host (no timeouts, since nothing leaves the process).
using System;
using NDde.Server;

namespace NDde.Client
{
    /// <summary>
    /// Forwards connect, request and advise calls to the in-process DdeHost. Unlike NDde's
    /// DdeClient, Request and StartAdvise take no timeout and StartAdvise has no hot flag.
    /// </summary>
    public class DdeClient
    {
        private readonly string service;
        private readonly string topic;
        private DdeConversation conversation;

        public DdeClient(string service, string topic)
        {
            this.service = service;
            this.topic = topic;
        }

        /// <summary>
        /// Raised for each advise loop when the server advises new data for its item.
        /// </summary>
        public event EventHandler<DdeAdviseEventArgs> Advise;

        public bool IsConnected
        {
            get { return conversation != null; }
        }

        public void Connect()
        {
            if (conversation != null)
            {
                throw new InvalidOperationException("The client is already connected.");
            }
            conversation = DdeHost.Connect(this, service, topic);
        }

        public void Disconnect()
        {
            DdeConversation ending = conversation;
            conversation = null;
            if (ending != null)
            {
                DdeHost.Disconnect(ending);
            }
        }

        public byte[] Request(string item, int format)
        {
            return DdeHost.Request(Conversation, item, format);
        }

        public void StartAdvise(string item, int format)
        {
            DdeHost.StartAdvise(this, Conversation, item, format);
        }

        internal void OnAdvise(string item, byte[] data)
        {
            EventHandler<DdeAdviseEventArgs> handler = Advise;
            if (handler != null)
            {
                handler(this, new DdeAdviseEventArgs(item, data));
            }
        }

        private DdeConversation Conversation
        {
            get
            {
                if (conversation == null)
                {
                    throw new InvalidOperationException("The client is not connected.");
                }
                return conversation;
            }
        }
    }

    public class DdeAdviseEventArgs : EventArgs
    {
        private readonly string item;
        private readonly byte[] data;

        internal DdeAdviseEventArgs(string item, byte[] data)
        {
            this.item = item;
            this.data = data;
        }

        public string Item
        {
            get { return item; }
        }

        public byte[] Data
        {
            get { return data; }
        }
    }
}
