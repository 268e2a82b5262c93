// Stand-in for NDde's DdeException (NDde): a DDE operation the host or the server refused.
using System;

namespace NDde
{
    public class DdeException : Exception
    {
        public DdeException(string message) : base(message)
        {
        }
    }
}
