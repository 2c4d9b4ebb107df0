/*
 * Immutable settings that place the binary on the server and on disk. InitDefault gathers the home
 * folder and a distribution name based on the architecture. The constructor derives the base
 * folder from environment variables or cloud settings, then places the .active file inside it. The
 * URL properties are recomputed from CloudConfig on each read.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Common.Configuration;

namespace Common.Binary.Fetch
{
    public readonly struct Config
    {
        /// <summary>
        /// Reads the OS architecture on every access; unsupported architectures throw from here.
        /// </summary>
        private static string ArchitectureName => ArchitectureEnumToString(RuntimeInformation.OSArchitecture);

        public static string UserHomeDir => Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        public string BinaryBundlesBaseUrl => CloudConfig.UpdateBaseUrl + "/bundles";
        public string BinaryCurrentVersionFileUrl => BinaryBundlesBaseUrl + "/version";
        public string BeldaViaBaseDirPath { get; }
        public string ActiveVersionFilepath { get; }
        public string DistributionName { get; }

        public string ExecutableName => "BeldaVia.exe";
        public string BundleName => "BeldaVia.zip";

        public BinaryPluginConfig BinaryPluginConf { get; }
        public ICloudConfig CloudConfig { get; }

        private Config(string userHomeDir, string distributionName, BinaryPluginConfig binaryPluginConf, ICloudConfig cloudConfig)
        {
            // A struct constructor must assign every field before calling an instance member such
            // as GetBaseDirPath, hence these placeholder nulls. CloudConfig is set before that
            // call because GetBaseDirPath reads it.
            BeldaViaBaseDirPath = null;
            ActiveVersionFilepath = null;
            DistributionName = null;
            BinaryPluginConf = null;
            CloudConfig = cloudConfig;

            BeldaViaBaseDirPath = GetBaseDirPath(userHomeDir);
            DistributionName = distributionName;
            // Built from BeldaViaBaseDirPath, so it must follow that assignment.
            ActiveVersionFilepath = Path.Combine(BeldaViaBaseDirPath, ".active");
            BinaryPluginConf = binaryPluginConf;
        }

        private string GetBaseDirPath(string userHomeDir)
        {
            // This folder name is used only when an environment variable overrides the location.
            var beldaviaBaseDirName = CloudConfig.IsSelfHosted ? "beldavia-vs2022-selfhosted" : "beldavia-vs2022";
            var beldaviaBinaryLocation = Environment.GetEnvironmentVariable("BELDAVIA_BINARY_LOCATION");
            var beldaviaDataLocation = Environment.GetEnvironmentVariable("BELDAVIA_DATA_LOCATION");

            // BELDAVIA_BINARY_LOCATION wins over BELDAVIA_DATA_LOCATION, and an empty value counts
            // as unset. E.g. BELDAVIA_BINARY_LOCATION=~/tools, not self-hosted, gives
            // {home}\tools\beldavia-vs2022.
            if (!string.IsNullOrEmpty(beldaviaBinaryLocation))
            {
                return Path.Combine(ExpandHomeDirectory(beldaviaBinaryLocation), beldaviaBaseDirName);
            }
            else if (!string.IsNullOrEmpty(beldaviaDataLocation))
            {
                return Path.Combine(ExpandHomeDirectory(beldaviaDataLocation), beldaviaBaseDirName);
            }

            // With no override, the folder name comes from CloudConfig.BeldaviaDirName, under the
            // given home folder.
            return Path.Combine(userHomeDir, CloudConfig.BeldaviaDirName);
        }

        public static Config InitDefault(BinaryPluginConfig binaryPluginConf, ICloudConfig cloudConfig)
        {
            return new Config(UserHomeDir, GetDistributionName(), binaryPluginConf, cloudConfig);
        }

        private static string GetDistributionName()
        {
            var architectureName = ArchitectureName;
            // Only X86 gets the gnu suffix: X86 gives i686-pc-windows-gnu, X64 gives
            // x86_64-pc-windows-msvc, and Arm64 gives aarch64-pc-windows-msvc.
            var gnuOrMsvc = architectureName == "i686" ? "pc-windows-gnu" : "pc-windows-msvc";
            return architectureName + "-" + gnuOrMsvc;
        }

        private static string ArchitectureEnumToString(Architecture arch)
        {
            switch (arch)
            {
                case Architecture.X86:
                    return "i686";
                case Architecture.X64:
                    return "x86_64";
                case Architecture.Arm64:
                    return "aarch64";
                default:
                    // Any other architecture, such as 32-bit Arm, makes InitDefault throw.
                    throw new ArgumentException(string.Format("CPU architecture not supported: {0}", arch));
            }
        }
        private static string ExpandHomeDirectory(string path)
        {
            if (path.StartsWith("~"))
            {
                // Drops the first two characters, i.e. "~/" or "~\", before joining with the home
                // folder; a lone "~" yields the home folder itself.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), path.Substring(Math.Min(2, path.Length)));
            }
            return path;
        }
    }
}
