// Stand-in for the NCMB SDK, not the SDK: the error that callbacks receive when the local store
// (which replaces the server) cannot be read or written.
using System;

namespace NCMB
{
    public class NCMBException : Exception
    {
        public NCMBException(Exception cause) : base(cause.Message, cause)
        {
        }
    }
}
