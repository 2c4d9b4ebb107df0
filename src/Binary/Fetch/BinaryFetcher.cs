/*
 * Fetches the latest bundle for this machine. It reads the current version string through
 * BinaryDownloader and parses it as a semantic version. It then builds the bundle URL and local
 * paths from Config and Util, downloads the zip and unpacks it. The version string is computed
 * once and reused, so the URL, archive location, extraction folder and returned executable path
 * all refer to the same version.
 */
using NuGet.Versioning;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Common.Binary.Fetch
{
    public class BinaryFetcher
    {
        private readonly Config _conf;
        private readonly BinaryDownloader _downloader;
        private readonly Logging.Logger _log;
        private readonly Util _util;

        public BinaryFetcher(ApplicationContext ctx, BinaryDownloader downloader, Util util)
        {
            _log = ctx.LogManager.ForPrefix(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            _conf = ctx.Config;
            _downloader = downloader;
            _util = util;
        }

        public async Task<SemanticVersion> FetchCurrentVersionAsync()
        {
            // Parse throws if the remote text is not a valid semantic version, which aborts the
            // whole download.
            var version = SemanticVersion.Parse(await _downloader.FetchCurrentVersionStringAsync());
            _log.Debug("{0}", version);
            return version;
        }

        private string CalcDownloadDestinationPath(string version)
        {
            // The archive lands inside the version's own extraction folder, e.g.
            // {base}\1.2.3\x86_64-pc-windows-msvc\BeldaVia.zip.
            return Path.Combine(_util.LocalDirPathForBinaryVersion(version), _conf.BundleName);
        }

        private string CalcDownloadUrl(string version)
        {
            // Joined with "/" and no escaping, e.g.
            // {UpdateBaseUrl}/bundles/1.2.3/x86_64-pc-windows-msvc/BeldaVia.zip.
            return string.Join("/", _conf.BinaryBundlesBaseUrl, version, _conf.DistributionName, _conf.BundleName);
        }

        public async Task<string> DownloadAndExtractBundleAsync()
        {
            _log.Debug("Starting");
            var currentVersion = (await FetchCurrentVersionAsync()).ToString();

            var downloadUrl = CalcDownloadUrl(currentVersion);
            var downloadDestinationPath = CalcDownloadDestinationPath(currentVersion);

            _log.Debug("About to download");
            await _downloader.DownloadBundleAsync(downloadUrl, downloadDestinationPath);

            var extractionDirPath = _util.LocalDirPathForBinaryVersion(currentVersion);
            // Unpacks into the folder holding the zip. ExtractToDirectory throws if a file it
            // would write already exists, so running again for an already extracted version fails
            // here.
            ZipFile.ExtractToDirectory(downloadDestinationPath, extractionDirPath);
            return _util.LocalExecutablePathForVersion(currentVersion);
        }
    }
}
