/*
 * Builds the job cost extensions folder path by joining the product binaries directory with a
 * resource-supplied folder name.
 */
using System.IO;

namespace DorriVia
{
	internal static class ExtensionEnvironment
	{
		public static string JobCostExtensionsFolder
		{
			get { return Path.Combine(Sage.Configuration.LibraryManager.ProductBinariesDirectory, DorriVia.Extensions.Resources.Strings.JobCostExtensionsFolder); }
		}
	}
}
