using System.Net;
using System.Net.Http;

namespace Common.Utils
{
    public class HttpClientProxyHandler : HttpClientHandler
    {
        public HttpClientProxyHandler()
        {
            UseProxy = true;
            Proxy = WebRequest.GetSystemWebProxy();
            Proxy.Credentials = CredentialCache.DefaultCredentials;
        }
    }
}
