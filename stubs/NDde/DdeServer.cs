// Stand-in for NDde's DdeServer (NDde.Server), which registers a DDE service with the Windows
// DDEML host. Here the host is the in-process DdeHost: it keeps the registered services and the
// advise loops that clients start, and Advise hands each loop the data OnAdvise returns.
using System;

namespace NDde.Server
{
    public abstract class DdeServer
    {
        private readonly string service;
        private bool registered;

        public DdeServer(string service)
        {
            if (service == null)
            {
                throw new ArgumentNullException("service");
            }
            this.service = service;
        }

        public string Service
        {
            get { return service; }
        }

        public void Register()
        {
            if (registered)
            {
                throw new InvalidOperationException("The service " + service + " is already registered.");
            }
            DdeHost.Register(this);
            registered = true;
        }

        public void Unregister()
        {
            if (!registered)
            {
                throw new InvalidOperationException("The service " + service + " is not registered.");
            }
            DdeHost.Unregister(this);
            registered = false;
        }

        /// <summary>
        /// Tells every advise loop on this topic and item that the data changed: each loop gets
        /// what OnAdvise returns for its format.
        /// </summary>
        public void Advise(string topic, string item)
        {
            if (!registered)
            {
                throw new InvalidOperationException("The service " + service + " is not registered.");
            }
            DdeHost.Advise(this, topic, item);
        }

        protected internal virtual bool OnBeforeConnect(string topic)
        {
            return true;
        }

        protected internal virtual void OnAfterConnect(DdeConversation conversation)
        {
        }

        protected internal virtual void OnDisconnect(DdeConversation conversation)
        {
        }

        protected internal virtual bool OnStartAdvise(DdeConversation conversation, string item, int format)
        {
            return false;
        }

        protected internal virtual void OnStopAdvise(DdeConversation conversation, string item)
        {
        }

        protected internal virtual ExecuteResult OnExecute(DdeConversation conversation, string command)
        {
            return ExecuteResult.NotProcessed;
        }

        protected internal virtual PokeResult OnPoke(DdeConversation conversation, string item, byte[] data, int format)
        {
            return PokeResult.NotProcessed;
        }

        protected internal virtual RequestResult OnRequest(DdeConversation conversation, string item, int format)
        {
            return RequestResult.NotProcessed;
        }

        protected internal virtual byte[] OnAdvise(string topic, string item, int format)
        {
            return null;
        }
    }
}
