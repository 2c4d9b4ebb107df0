/*
 * Checks how Config derives paths and URLs. BELDAVIA_BINARY_LOCATION wins over
 * BELDAVIA_DATA_LOCATION, which wins over the home folder. The tests set process-wide environment
 * variables, so each sets or clears both before calling InitDefault.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace Common.Tests
{
    public class ConfigTests : BinaryLocationTest
    {
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        [Fact]
        public void BinaryLocationComesFirstAndIsExpandedFromHome()
        {
            // A leading ~ expands to the user profile, e.g. ~/binaries becomes
            // <home>/binaries/beldavia-vs2022.
            Environment.SetEnvironmentVariable("BELDAVIA_BINARY_LOCATION", "~/binaries");
            Environment.SetEnvironmentVariable("BELDAVIA_DATA_LOCATION", TempDir);

            var config = InitDefault("http://updates.test");

            var baseDir = Path.Combine(Home, "binaries", "beldavia-vs2022");
            Assert.Equal(baseDir, config.BeldaViaBaseDirPath);
            Assert.Equal(Path.Combine(baseDir, ".active"), config.ActiveVersionFilepath);
            // The version URL is the update base URL with /bundles/version appended.
            Assert.Equal("http://updates.test/bundles/version", config.BinaryCurrentVersionFileUrl);
            // Arm64 gives aarch64-pc-windows-msvc; any other architecture gives
            // x86_64-pc-windows-msvc.
            var arch = RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "aarch64" : "x86_64";
            Assert.Equal(arch + "-pc-windows-msvc", config.DistributionName);
        }

        [Fact]
        public void BaseFolderFallsBackToDataLocationThenHome()
        {
            Environment.SetEnvironmentVariable("BELDAVIA_BINARY_LOCATION", null);
            Environment.SetEnvironmentVariable("BELDAVIA_DATA_LOCATION", TempDir);
            // Self-hosting adds the -selfhosted suffix to the folder name under the data location.
            Assert.Equal(Path.Combine(TempDir, "beldavia-vs2022-selfhosted"), InitDefault(isSelfHosted: true).BeldaViaBaseDirPath);

            Environment.SetEnvironmentVariable("BELDAVIA_DATA_LOCATION", null);
            // With neither variable set, the base folder is <home>/.beldavia, with no
            // beldavia-vs2022 subfolder.
            Assert.Equal(Path.Combine(Home, ".beldavia"), InitDefault().BeldaViaBaseDirPath);
        }
    }
}
