/*
 * Exposes a fixed build version and build timestamp from compile-time constants, building a fresh
 * value on every property read.
 */
using System;
using System.Windows.Forms;

namespace Sage.Configuration {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Build System", "2.0.0.0")]
	public static class BuildEnvironmentInfo {
		private const int VersionMajor = 26;
		private const int VersionMinor = 1;
		private const int VersionBuild = 2607;
		private const int VersionRevision = 151;
		private const long BuildDateTicks = 639197107866050762;
		public static Version StampedBuildVersion {
			get {
				var v = new Version(VersionMajor, VersionMinor, VersionBuild, VersionRevision);
				return v;
			}
		}

		public static DateTime StampedBuildDate {
			get {
				// A DateTime built from raw ticks has Kind Unspecified, so callers can't tell
				// whether the timestamp is local time or UTC.
				var d = new DateTime(BuildDateTicks);
				return d;
			}
		}
	}
}
