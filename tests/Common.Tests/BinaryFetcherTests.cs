/*
 * Tests the fetcher against a local HTTP server that answers from the _served map by URL path and
 * returns 404 for anything else. The background loop looks the map up on each request, so each
 * test fills it after starting the server but before fetching. One test checks the path and bytes
 * of the unpacked executable; the other checks that version text that is not a version throws
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Common.Binary.Fetch;
using Common.Utils;
using Xunit;

namespace Common.Tests
{
    public class BinaryFetcherTests : BinaryLocationTest
    {
        /// <summary>
        /// Keys are absolute URL paths such as /bundles/version; values are the response bodies.
        /// </summary>
        private readonly Dictionary<string, byte[]> _served = new Dictionary<string, byte[]>();

        // The update server: serves _served by URL path on 127.0.0.1 and a free port.
        private HttpListener StartUpdateServer(out string baseUrl)
        {
            // Port 0 lets the system choose a free port; the probe is stopped at once so
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            baseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add(baseUrl + "/");
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    if (_served.TryGetValue(context.Request.Url.AbsolutePath, out var body))
                    {
                        await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    // Closing ends the response; without it the client would wait for more of the
                    // body or the status.
                    context.Response.Close();
                }
            });
            return listener;
        }

        private BinaryFetcher NewFetcher(ApplicationContext ctx)
        {
            return new BinaryFetcher(ctx, new BinaryDownloader(ctx, new HttpClientProxyHandler()), new Util(ctx));
        }

        [Fact]
        public async Task DownloadsAndUnpacksTheCurrentBundle()
        {
            var executable = Encoding.UTF8.GetBytes("BeldaVia 1.4.2");
            using (var server = StartUpdateServer(out var baseUrl))
            {
                var ctx = NewContext(baseUrl);
                _served["/bundles/version"] = Encoding.UTF8.GetBytes("1.4.2");
                // The fetcher asks for bundles/<version>/<distribution>/BeldaVia.zip, e.g.
                // /bundles/1.4.2/x86_64-pc-windows-msvc/BeldaVia.zip on x86_64.
                _served["/bundles/1.4.2/" + ctx.Config.DistributionName + "/BeldaVia.zip"] = Zip("BeldaVia.exe", executable);

                var path = await NewFetcher(ctx).DownloadAndExtractBundleAsync();

                // The bundle unpacks to <base>/<version>/<distribution>/BeldaVia.exe, with the
                // base folder expected at TempDir/beldavia-vs2022.
                Assert.Equal(Path.Combine(TempDir, "beldavia-vs2022", "1.4.2", ctx.Config.DistributionName, "BeldaVia.exe"), path);
                Assert.Equal(executable, File.ReadAllBytes(path));
            }
        }

        [Fact]
        public async Task VersionFileThatIsNotAVersionThrows()
        {
            using (var server = StartUpdateServer(out var baseUrl))
            {
                // An HTML page served with status 200 must still be rejected, because only the
                // body is checked as a version.
                _served["/bundles/version"] = Encoding.UTF8.GetBytes("<html>not found</html>");

                await Assert.ThrowsAsync<ArgumentException>(() => NewFetcher(NewContext(baseUrl)).FetchCurrentVersionAsync());
            }
        }

        private static byte[] Zip(string entryName, byte[] content)
        {
            using (var zipped = new MemoryStream())
            {
                using (var archive = new ZipArchive(zipped, ZipArchiveMode.Create))
                using (var entry = archive.CreateEntry(entryName).Open())
                {
                    entry.Write(content, 0, content.Length);
                }
                // The archive writes its central directory when disposed, so the bytes are read
                // only after the inner using block ends.
                return zipped.ToArray();
            }
        }
    }
}
