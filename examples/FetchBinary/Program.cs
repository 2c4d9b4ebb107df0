/*
 * A console program that takes the update server's base URL as its first argument and needs at
 * least one argument. It builds the configuration, a log manager with a console sink, and the
 * downloader, fetcher and utility objects, which all share one ApplicationContext. It then awaits,
 * in order, the current version lookup and the bundle download and unpack. Finally it prints the
 * best local executable path.
 */
using System;
using System.Threading.Tasks;
using Common;
using Common.Binary.Fetch;
using Common.Configuration;
using Common.Logging;
using Common.Utils;
using Serilog.Core;
using Serilog.Events;

namespace FetchBinary
{
    // The extension's cloud configuration, here with the update server given as the first argument.
    internal class CloudConfig : ICloudConfig
    {
        public CloudConfig(string updateBaseUrl)
        {
            UpdateBaseUrl = updateBaseUrl;
        }

        public string CloudUrl => null;
        public string UpdateBaseUrl { get; }
        public bool IsSelfHosted => false;
        public string BeldaviaDirName => ".beldavia";
        public string BeldaviaRoamingDirName => ".beldavia";
        public bool IsChatEnabled => false;
        /// <summary>
        /// The accessors discard every handler, so subscribing has no effect and the event is never
        /// raised.
        /// </summary>
        public event EventHandler<bool> IsChatEnabledChanged { add { } remove { } }
    }

    // Where the extension has its output window: prints each event with its prefix.
    internal class ConsoleSink : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            // Throws KeyNotFoundException for events without the source-context property, which
            // ForPrefix loggers always add; the "l" format prints the string without quotes, e.g.
            // [BinaryDownloader] rather than ["BinaryDownloader"].
            var prefix = logEvent.Properties[Constants.SourceContextPropertyName].ToString("l", null);
            Console.WriteLine("[{0}] {1}", prefix, logEvent.RenderMessage());
        }
    }

    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            var config = Config.InitDefault(new BinaryPluginConfig(), new CloudConfig(args[0]));
            // The sink is registered before any logger is made, so every event from the objects
            // below reaches the console.
            var ctx = new ApplicationContext(new BeldaviaLogManager().RegisterLogEventSink(new ConsoleSink()), config);
            var util = new Util(ctx);
            var fetcher = new BinaryFetcher(ctx, new BinaryDownloader(ctx, new HttpClientProxyHandler()), util);

            Console.WriteLine("Current version: " + await fetcher.FetchCurrentVersionAsync());
            Console.WriteLine("Executable: " + await fetcher.DownloadAndExtractBundleAsync());
            Console.WriteLine("Best local binary: " + util.GetBestLocalVersionExecutableFilePath());
        }
    }
}
