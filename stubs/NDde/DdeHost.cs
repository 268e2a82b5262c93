// Stand-in for the Windows DDE host (DDEML) behind NDde: it keeps the registered services, the
// open conversations and their advise loops, and passes client calls to the server's On* methods.
using System;
using System.Collections.Generic;
using NDde.Client;

namespace NDde.Server
{
    /// <summary>
    /// Runs each server callback synchronously on the calling thread, outside the lock, whereas
    /// DDEML delivers transactions through window messages. Service names match without regard to
    /// case, as DDE string handles do.
    /// </summary>
    internal static class DdeHost
    {
        private sealed class AdviseLoop
        {
            public DdeClient Client;
            public DdeConversation Conversation;
            public string Item;
            public int Format;
        }

        private static readonly object sync = new object();
        private static readonly Dictionary<string, DdeServer> services = new Dictionary<string, DdeServer>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<AdviseLoop> loops = new List<AdviseLoop>();
        private static readonly Dictionary<DdeConversation, DdeClient> conversations = new Dictionary<DdeConversation, DdeClient>();

        public static void Register(DdeServer server)
        {
            lock (sync)
            {
                if (services.ContainsKey(server.Service))
                {
                    throw new DdeException("The service " + server.Service + " is already registered.");
                }
                services.Add(server.Service, server);
            }
        }

        /// <summary>
        /// Ends every conversation the server still has, then removes its service.
        /// </summary>
        public static void Unregister(DdeServer server)
        {
            List<DdeClient> clients = new List<DdeClient>();
            lock (sync)
            {
                foreach (KeyValuePair<DdeConversation, DdeClient> pair in conversations)
                {
                    if (string.Equals(pair.Key.Service, server.Service, StringComparison.OrdinalIgnoreCase))
                    {
                        clients.Add(pair.Value);
                    }
                }
            }
            foreach (DdeClient client in clients)
            {
                client.Disconnect();
            }
            lock (sync)
            {
                services.Remove(server.Service);
            }
        }

        public static DdeConversation Connect(DdeClient client, string service, string topic)
        {
            DdeServer server = Find(service);
            if (!server.OnBeforeConnect(topic))
            {
                throw new DdeException("The service " + service + " refused the topic " + topic + ".");
            }
            DdeConversation conversation = new DdeConversation(server.Service, topic);
            lock (sync)
            {
                conversations.Add(conversation, client);
            }
            server.OnAfterConnect(conversation);
            return conversation;
        }

        /// <summary>
        /// Stops the conversation's advise loops and ends it.
        /// </summary>
        public static void Disconnect(DdeConversation conversation)
        {
            List<AdviseLoop> ended;
            lock (sync)
            {
                if (!conversations.Remove(conversation))
                {
                    return;
                }
                ended = loops.FindAll(l => l.Conversation == conversation);
                loops.RemoveAll(l => l.Conversation == conversation);
            }
            DdeServer server = TryFind(conversation.Service);
            if (server == null)
            {
                return;
            }
            foreach (AdviseLoop loop in ended)
            {
                server.OnStopAdvise(conversation, loop.Item);
            }
            server.OnDisconnect(conversation);
        }

        public static byte[] Request(DdeConversation conversation, string item, int format)
        {
            RequestResult result = Find(conversation.Service).OnRequest(conversation, item, format);
            if (result.Data == null)
            {
                throw new DdeException("The request for " + item + " was not processed.");
            }
            return result.Data;
        }

        public static void StartAdvise(DdeClient client, DdeConversation conversation, string item, int format)
        {
            if (!Find(conversation.Service).OnStartAdvise(conversation, item, format))
            {
                throw new DdeException("The advise loop for " + item + " was refused.");
            }
            lock (sync)
            {
                // Every loop acts as a hot link: each Advise hands the full data to the client,
                // with no warm mode that only announces a change.
                loops.Add(new AdviseLoop { Client = client, Conversation = conversation, Item = item, Format = format });
            }
        }

        /// <summary>
        /// Hands each advise loop on the topic and item the data the server's OnAdvise returns
        /// for the loop's format; a null answer sends nothing.
        /// </summary>
        public static void Advise(DdeServer server, string topic, string item)
        {
            List<AdviseLoop> matching;
            lock (sync)
            {
                matching = loops.FindAll(l => string.Equals(l.Conversation.Service, server.Service, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(l.Conversation.Topic, topic, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(l.Item, item, StringComparison.OrdinalIgnoreCase));
            }
            foreach (AdviseLoop loop in matching)
            {
                byte[] data = server.OnAdvise(topic, item, loop.Format);
                if (data != null)
                {
                    loop.Client.OnAdvise(item, data);
                }
            }
        }

        private static DdeServer TryFind(string service)
        {
            lock (sync)
            {
                DdeServer server;
                services.TryGetValue(service, out server);
                return server;
            }
        }

        private static DdeServer Find(string service)
        {
            DdeServer server = TryFind(service);
            if (server == null)
            {
                throw new DdeException("The service " + service + " is not registered.");
            }
            return server;
        }
    }
}
