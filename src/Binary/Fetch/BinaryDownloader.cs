/*
 * Downloads over HTTP through a proxy-aware HttpClient built once per instance. One call reads the
 * remote version text from the URL in the shared Config. The other streams a bundle to a
 * caller-chosen path, creating its parent folder first.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Common.Binary.Fetch
{
    public class BinaryDownloader
    {
        private readonly HttpClient _client;
        private readonly Config _conf;
        private readonly Common.Logging.Logger _log;

        /// <summary>
        /// Leaves every field null, so the methods below work only in a subclass that overrides
        /// them.
        /// </summary>
        public BinaryDownloader() { }

        public BinaryDownloader(ApplicationContext ctx, Common.Utils.HttpClientProxyHandler httpClientProxyHandler)
        {
            _log = ctx.LogManager.ForPrefix(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            _conf = ctx.Config;
            _client = new HttpClient(httpClientProxyHandler);
        }

        public virtual async Task<string> FetchCurrentVersionStringAsync()
        {
            _log.Debug("url: " + _conf.BinaryCurrentVersionFileUrl);
            // GetStringAsync throws on a non-success HTTP status, so failures surface as
            // exceptions rather than as an empty string.
            var maybeCurrentVersion = await _client.GetStringAsync(_conf.BinaryCurrentVersionFileUrl);
            _log.Debug(maybeCurrentVersion);
            return maybeCurrentVersion;
        }

        public virtual async Task DownloadBundleAsync(string downloadUrl, string downloadDestinationPath)
        {
            _log.Debug("About to download url [{0}] into [{1}]: ", downloadUrl, downloadDestinationPath);

            // The parent folder must exist before File.Open, which would otherwise throw
            // DirectoryNotFoundException.
            CreateDownloadDirectory(downloadDestinationPath);
            using (var streamToReadFrom = await _client.GetStreamAsync(downloadUrl))
            {
                // FileMode.Create truncates any existing file, so downloading again to the same
                // path replaces it.
                using (var streamToWriteTo = File.Open(downloadDestinationPath, FileMode.Create))
                {
                    // Copies in chunks, so the bundle is never held fully in memory.
                    await streamToReadFrom.CopyToAsync(streamToWriteTo);
                }
            }

            _log.Debug("Finished downloading");
        }

        private void CreateDownloadDirectory(string downloadDestinationPath)
        {
            var parentDir = Path.GetDirectoryName(downloadDestinationPath);
            _log.Debug("Creating diretory [{0}], for file path [{1}]", parentDir, downloadDestinationPath);
            // Creates any missing intermediate folders and does nothing if the folder already
            // exists.
            Directory.CreateDirectory(parentDir);
        }
    }
}
