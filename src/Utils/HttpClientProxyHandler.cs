/*
 * An HTTP handler that sends requests through the system proxy with the current user's default
 * credentials.
 */
using System.Net;
using System.Net.Http;

namespace Common.Utils
{
    public class HttpClientProxyHandler : HttpClientHandler
    {
        public HttpClientProxyHandler()
        {
            Proxy = WebRequest.GetSystemWebProxy();
            Proxy.Credentials = CredentialCache.DefaultCredentials;
        }
    }
}
