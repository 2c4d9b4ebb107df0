/*
 * Checks which local version Util picks from an .active file and the version folders. A readable
 * active version wins even over a newer folder, with its trailing newline ignored. Unreadable
 * active text falls back to the highest numeric version, so 1.10.0 beats 1.9.0 and "latest" is
 * skipped. With no usable folder the result is null.
 */
using System.IO;
using Common.Binary.Fetch;
using Xunit;

namespace Common.Tests
{
    public class UtilTests : BinaryLocationTest
    {
        [Theory]
        [InlineData("1.9.0\n", "1.9.0,1.10.0", "1.9.0")]
        [InlineData("not a version", "1.9.0,1.10.0,latest", "1.10.0")]
        [InlineData(null, "latest", null)]
        [InlineData(null, null, null)]
        public void FindsTheBestLocalBinary(string activeFileContent, string versionDirs, string expectedVersion)
        {
            var ctx = NewContext();
            // A null list creates no version folders.
            foreach (var dir in versionDirs?.Split(',') ?? new string[0])
            {
                Directory.CreateDirectory(Path.Combine(ctx.Config.BeldaViaBaseDirPath, dir));
            }
            if (activeFileContent != null)
            {
                File.WriteAllText(ctx.Config.ActiveVersionFilepath, activeFileContent);
            }

            var expected = expectedVersion == null ? null
                : Path.Combine(ctx.Config.BeldaViaBaseDirPath, expectedVersion, ctx.Config.DistributionName, "BeldaVia.exe");
            Assert.Equal(expected, new Util(ctx).GetBestLocalVersionExecutableFilePath());
        }
    }
}
