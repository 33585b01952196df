// Stand-in for the Thrift client classes (Thrift.Transport, Thrift.Protocol) that the Evernote client is built over.
// Here they only carry the service address to the in-process stand-in of the service (StandIn.cs).
using System;

namespace Thrift.Transport
{
    public abstract class TTransport
    {
    }

    public class THttpClient : TTransport
    {
        public THttpClient(Uri u)
        {
            Url = u;
        }

        public Uri Url { get; }
    }
}

namespace Thrift.Protocol
{
    using Thrift.Transport;

    public abstract class TProtocol
    {
        protected TProtocol(TTransport trans)
        {
            Transport = trans;
        }

        public TTransport Transport { get; }
    }

    public class TBinaryProtocol : TProtocol
    {
        public TBinaryProtocol(TTransport trans) : base(trans)
        {
        }
    }
}
