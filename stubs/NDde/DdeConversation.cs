// Stand-in for NDde's DdeConversation (NDde.Server): one client's conversation with a service
// on a topic, as the DDE host hands it to the server's On* methods.
namespace NDde.Server
{
    public sealed class DdeConversation
    {
        private readonly string service;
        private readonly string topic;

        internal DdeConversation(string service, string topic)
        {
            this.service = service;
            this.topic = topic;
        }

        public string Service
        {
            get { return service; }
        }

        public string Topic
        {
            get { return topic; }
        }
    }
}
