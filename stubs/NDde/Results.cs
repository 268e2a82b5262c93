// Stand-in for NDde's ExecuteResult, PokeResult and RequestResult (NDde.Server): what a server's
// OnExecute, OnPoke and OnRequest answer to the DDE host.
namespace NDde.Server
{
    public struct ExecuteResult
    {
        public static readonly ExecuteResult Processed = new ExecuteResult();
        public static readonly ExecuteResult NotProcessed = new ExecuteResult();
    }

    public struct PokeResult
    {
        public static readonly PokeResult Processed = new PokeResult();
        public static readonly PokeResult NotProcessed = new PokeResult();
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
