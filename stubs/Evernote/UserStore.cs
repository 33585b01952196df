// Stand-in for the Evernote client library's UserStore.Client, answered by the in-process stand-in of the service.
using Thrift.Protocol;
using Thrift.Transport;

namespace Evernote.EDAM.UserStore
{
    public class UserStore
    {
        public class Client
        {
            private readonly System.Uri url;

            public Client(TProtocol prot)
            {
                url = ((THttpClient)prot.Transport).Url;
            }

            public bool checkVersion(string clientName, short edamVersionMajor, short edamVersionMinor)
            {
                return edamVersionMajor == Constants.EDAM_VERSION_MAJOR && edamVersionMinor == Constants.EDAM_VERSION_MINOR;
            }

            // The note store is on the same host.
            public string getNoteStoreUrl(string authenticationToken)
            {
                return new System.Uri(url, "/edam/note").ToString();
            }
        }
    }
}
