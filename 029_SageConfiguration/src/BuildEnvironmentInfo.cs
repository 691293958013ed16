#pragma warning disable

namespace Sage.Configuration
{
    using System;

    [System.CodeDom.Compiler.GeneratedCode("Build System", "2.0.0.0")]
    public static class BuildEnvironmentInfo
    {
        private const int VersionMajor = 19;
        private const int VersionMinor = 12;
        private const int VersionBuild = 1911;
        private const int VersionRevision = 141;
        private const long BuildDateTicks = 637092936504780240L;

        public static Version StampedBuildVersion
        {
            get
            {
                Version version = new Version(VersionMajor, VersionMinor, VersionBuild, VersionRevision);
                return version;
            }
        }

        public static DateTime StampedBuildDate
        {
            get
            {
                DateTime time = new DateTime(BuildDateTicks);
                return time;
            }
        }
    }
}
