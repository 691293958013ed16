/*
 * Maps a package number to the library DLL that embeds it. The manifest category supplies the
 * assembly name, which LibraryManager turns into either a file path in the product binaries folder
 * or a full assembly name. DatabasePackageAvailable combines these steps to report whether that
 * DLL is present on disk. A package that no manifest category lists resolves to a null name and
 * path.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Sage.Configuration;

namespace DorriVia.Database
{
	/// <summary>
	/// This only is an internal helper class for database packages only.
	/// </summary>
	internal static class DBPackageHelper
	{
		#region Members
		#endregion

		#region Constructors
		#endregion

		#region Properties

		public static int ActivatedDatabaseSerialNumberLength
		{
			get { return 6; }
		}

		public static string DatabasePackageFileExtension
		{
			get { return ".edb"; }
		}
		#endregion

		#region Methods

        public static string DatabasePackageFileName(string databaseName)
        {
            // For example, "Sales" becomes "Sales.edb".
            return databaseName + DatabasePackageFileExtension;
        }

        public static string DatabasePackageAssemblyName(int package)
		{
			// Null when no manifest category lists the package.
			return DBManifestManager.ReadDBManifestCategory(package)?.Assembly;
		}

        public static string DatabasePackageAssemblyFullPath(int package)
        {
            return DatabasePackageAssemblyFullPath(DatabasePackageAssemblyName(package));
        }

        public static string DatabasePackageAssemblyFullPath(string assemblyName)
        {
            if (!string.IsNullOrEmpty(assemblyName))
            {
                // The manifest holds the bare name, so "Pkg" becomes "Pkg.dll" before the
                // directory lookup.
                assemblyName = string.Concat(assemblyName, ".dll");
                return LibraryManager.ProductBinariesDirectoryItem(assemblyName);
            }

            return null;
        }

		/// <summary>
		/// Returns whether a package is available as an assembly in the Library product directory.
		/// </summary>
		/// <param name="package">The content DBManifest package value.</param>
		/// <returns></returns>
		public static bool DatabasePackageAvailable(int package)
		{
		    var fullPath = DatabasePackageAssemblyFullPath(package);

            // Both checks are needed: an unlisted package gives a null path, and a listed one may
            // still lack its DLL on disk.
            return !string.IsNullOrEmpty(fullPath) && System.IO.File.Exists(fullPath);
		}

        public static string DatabasePackageAssemblyFullName(int package)
        {
            var assemblyName = DatabasePackageAssemblyName(package);

            // Null or empty names pass through unchanged, so callers get null for unlisted
            // packages.
            if (!string.IsNullOrEmpty(assemblyName))
            {
                assemblyName = LibraryManager.LibraryAssemblyFullName(assemblyName);
            }

            return assemblyName;
        }
		#endregion
	}
}
