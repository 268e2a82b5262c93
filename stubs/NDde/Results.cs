// Stand-in for NDde's ExecuteResult, PokeResult and RequestResult (NDde.Server): what a server's
// OnExecute, OnPoke and OnRequest answer to the DDE host.
namespace NDde.Server
{
    public struct ExecuteResult
    {
        public static readonly ExecuteResult Processed = new ExecuteResult(true);
        public static readonly ExecuteResult NotProcessed = new ExecuteResult(false);

        private readonly bool processed;

        private ExecuteResult(bool processed)
        {
            this.processed = processed;
        }

        internal bool IsProcessed
        {
            get { return processed; }
        }
    }

    public struct PokeResult
    {
        public static readonly PokeResult Processed = new PokeResult(true);
        public static readonly PokeResult NotProcessed = new PokeResult(false);

        private readonly bool processed;

        private PokeResult(bool processed)
        {
            this.processed = processed;
        }

        internal bool IsProcessed
        {
            get { return processed; }
        }
    }

    public struct RequestResult
    {
        public static readonly RequestResult NotProcessed = new RequestResult();

        private readonly byte[] data;

        public RequestResult(byte[] data)
        {
            this.data = data;
        }

        /// <summary>
        /// The data answered, or null when the request was not processed.
        /// </summary>
        public byte[] Data
        {
            get { return data; }
        }
    }
}
