/*
 * Bundles the log manager and the configuration so they are passed as one object to the
 * downloader, fetcher and utility.
 */
using Common.Binary.Fetch;
using Common.Logging;

namespace Common
{
    public class ApplicationContext
    {
        public IBeldaviaLogManager LogManager { get; }
        public Config Config { get; }

        public ApplicationContext(IBeldaviaLogManager logManager, Config config)
        {
            LogManager = logManager;
            Config = config;
        }
    }
}
