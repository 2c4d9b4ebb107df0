/*
 * Test scaffolding: a fixed cloud configuration with no cloud URL and chat off, plus a base class
 * that points the binary location variable at a random temporary folder before building an
 * application context. The base class records both location variables when a test object is
 * constructed. Dispose writes those values back and removes the folder.
 */
using System;
using System.IO;
using Common.Binary.Fetch;
using Common.Configuration;
using Common.Logging;
using Xunit;

// The binary location is read from process-wide environment variables: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    public class TestCloudConfig : ICloudConfig
    {
        public string CloudUrl => null;
        public string UpdateBaseUrl { get; set; }
        public bool IsSelfHosted { get; set; }
        public string BeldaviaDirName => ".beldavia";
        public string BeldaviaRoamingDirName => ".beldavia-roaming";
        public bool IsChatEnabled => false;
        /// <summary>
        /// Adding and removing handlers does nothing, so this event never fires.
        /// </summary>
        public event EventHandler<bool> IsChatEnabledChanged { add { } remove { } }
    }

    // A test with its own temporary folder; it restores the location variables that it changes.
    public abstract class BinaryLocationTest : IDisposable
    {
        /// <summary>
        /// Read at construction, before NewContext changes the variable, so Dispose can restore it;
        /// a null value removes the variable again.
        /// </summary>
        private readonly string _binaryLocation = Environment.GetEnvironmentVariable("BELDAVIA_BINARY_LOCATION");
        private readonly string _dataLocation = Environment.GetEnvironmentVariable("BELDAVIA_DATA_LOCATION");

        /// <summary>
        /// GetRandomFileName only yields a name and creates nothing, so the folder may not exist
        /// yet; Dispose checks for it.
        /// </summary>
        protected string TempDir { get; } = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected static Config InitDefault(string updateBaseUrl = null, bool isSelfHosted = false)
        {
            var cloudConfig = new TestCloudConfig { UpdateBaseUrl = updateBaseUrl, IsSelfHosted = isSelfHosted };
            return Config.InitDefault(new BinaryPluginConfig(), cloudConfig);
        }

        // The context the extension builds, with its binaries under TempDir/beldavia-vs2022.
        protected ApplicationContext NewContext(string updateBaseUrl = null)
        {
            Environment.SetEnvironmentVariable("BELDAVIA_BINARY_LOCATION", TempDir);
            return new ApplicationContext(new BeldaviaLogManager(), InitDefault(updateBaseUrl));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BELDAVIA_BINARY_LOCATION", _binaryLocation);
            Environment.SetEnvironmentVariable("BELDAVIA_DATA_LOCATION", _dataLocation);
            if (Directory.Exists(TempDir))
            {
                // Deleting recursively also removes anything written beneath the folder.
                Directory.Delete(TempDir, true);
            }
        }
    }
}
