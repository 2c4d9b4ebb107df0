/*
 * Maps binary versions to local folders and executable paths, and picks which installed version to
 * run. The layout is base folder, then version, then distribution name, which matches where
 * BinaryFetcher extracts bundles. Selection prefers the version named in the .active file.
 * Otherwise it falls back to the highest semantic version among the base folder's subfolders. None
 * of these methods checks that the executable file exists.
 */
using NuGet.Versioning;
using System.IO;
using System.Linq;

namespace Common.Binary.Fetch
{
    public class Util
    {
        private readonly Config _conf;
        private readonly Logging.Logger _log;

        public Util(ApplicationContext ctx)
        {
            _conf = ctx.Config;
            _log = ctx.LogManager.ForPrefix(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
        }

        public string LocalDirPathForBinaryVersion(string binaryVersion)
        {
            // E.g. version 1.2.3 with distribution x86_64-pc-windows-msvc gives
            // {base}\1.2.3\x86_64-pc-windows-msvc.
            return Path.Combine(_conf.BeldaViaBaseDirPath, binaryVersion, _conf.DistributionName);
        }

        public string LocalExecutablePathForVersion(string binaryVersion)
        {
            return Path.Combine(LocalDirPathForBinaryVersion(binaryVersion), _conf.ExecutableName);
        }

        /// <summary>
        /// Returns whatever FindBestLocalVersion returns, including null when nothing is found.
        /// </summary>
        public string GetBestLocalVersionExecutableFilePath()
        {
            var bestLocalVersion = FindBestLocalVersion();
            if (bestLocalVersion != null)
            {
                return bestLocalVersion;
            }

            return null;
        }

        /// <summary>
        /// Returns an executable path rather than a version string. Null means neither the .active
        /// file nor any version folder gave a result.
        /// </summary>
        public string FindBestLocalVersion()
        {
            var activeFilePath = BinaryPathByActiveFile();
            if (activeFilePath != null)
            {
                return activeFilePath;
            }

            var existingDirectoryPath = BinaryPathByExistingVersionDirectories();
            if (existingDirectoryPath != null)
            {
                return existingDirectoryPath;
            }

            return null;
        }

        public string BinaryPathByActiveFile()
        {
            if (!File.Exists(_conf.ActiveVersionFilepath))
            {
                _log.Debug("Active version file does not exist.");
                return null;
            }

            // Surrounding whitespace, such as a trailing newline, is trimmed before validation.
            // The text is then used as written, so "1.2.3" maps to folder 1.2.3.
            var version = File.ReadAllText(_conf.ActiveVersionFilepath).Trim();
            if (!IsValidSemVer(version))
            {
                _log.Debug(".active file content is not a valid semver!" + version);
                return null;
            }

            var path = LocalExecutablePathForVersion(version);
            _log.Debug("Binary path is: " + path);
            return path;
        }

        private bool IsValidSemVer(string versionString)
        {
            SemanticVersion semanticVersion;
            return SemanticVersion.TryParse(versionString, out semanticVersion);
        }

        private SemanticVersion ParseOrNull(string versionString)
        {
            SemanticVersion result;
            // On failure TryParse leaves result null, which NotNull then filters out.
            SemanticVersion.TryParse(versionString, out result);
            return result;
        }

        public string BinaryPathByExistingVersionDirectories()
        {
            if (!Directory.Exists(_conf.BeldaViaBaseDirPath))
            {
                return null;
            }

            // GetDirectories returns full paths; only the last segment of each is parsed below.
            return BinaryPathByDirectoryPathList(Directory.GetDirectories(_conf.BeldaViaBaseDirPath));
        }

        public string BinaryPathByDirectoryPathList(string[] dirPaths)
        {
            // Folders whose names are not semantic versions are dropped, and the rest are sorted
            // by version, so the last is the highest. E.g. 1.9.0, 1.10.0 and logs give 1.10.0, and
            // 2.0.0-beta sorts before 2.0.0. An empty list yields null.
            var bestVersion =
                dirPaths.Select(dirPath => Path.GetFileName(dirPath))
                .Select(ParseOrNull)
                .Where(NotNull)
                .OrderBy(semVer => semVer)
                .Select(semVer => semVer.ToString())
                .Select(versionStr => LocalExecutablePathForVersion(versionStr))
                .LastOrDefault();
            if (bestVersion == "") { return null; }
            else { return bestVersion; }

        }

        public bool NotNull<T>(T obj)
        {
            return obj != null;
        }
    }
}
