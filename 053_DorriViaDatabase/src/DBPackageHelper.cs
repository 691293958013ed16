using System;
using System.IO;
using Sage.Configuration;

namespace DorriVia.Database
{
	/// <summary>
	/// Defines helper methods for database packaging operations
	/// </summary>
	internal static class DBPackageHelper
	{
		#region Properties
		/// <summary>
		/// The length of a valid activated database serial number
		/// </summary>
		public static int ActivatedDatabaseSerialNumberLength => 6;

		/// <summary>
		/// The installation package file extension
		/// </summary>
		public static string DatabasePackageFileExtension => ".edb";

		/// <summary>
		/// The special serial number value which indicates the Database Server will allow the Database to be activated
		/// with any unused serial number.  This value is only valid for Sample and Demonstration databases.
		/// </summary>
		public static string UserDefinedSerialNumber => Resources.Strings.UserDefinedSerialNumber;
		#endregion

		#region Methods
		/// <summary>
		/// Determines whether a given serial number corresponds to the special <see cref="UserDefinedSerialNumber"/>
		/// value.
		/// </summary>
		/// <param name="serialNumber">A serial number</param>
		/// <returns>True, if the given seral number is the <see cref="UserDefinedSerialNumber"/> value; otherwise,
		/// False.</returns>
		/// <exception cref="ArgumentNullException">The serialNumber argument is null or empty.</exception>
		public static bool IsUserDefinedSerialNumber(string serialNumber)
		{
			// Both null and empty throw ArgumentNullException, whereas the other helpers here
			// return null or false.
			if (string.IsNullOrEmpty(serialNumber))
			{
				throw new ArgumentNullException("serialNumber");
			}
			// The ordinal, case-insensitive comparison keeps the result independent of the current
			// culture.
			return string.Compare(UserDefinedSerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// Get the database installation package full file name
		/// </summary>
		/// <param name="databaseName">Database name</param>
		/// <returns>Installation package file name</returns>
		public static string DatabasePackageFileName(string databaseName)
		{
			// databaseName is not checked. A null name yields just ".edb", because concatenation
			// treats null as empty.
			return databaseName + DatabasePackageFileExtension;
		}

		/// <summary>
		/// Gets the database package assembly's name (Standard, Estimate, AddressBook) that corresponds
		/// to the supplied package
		/// </summary>
		/// <param name="package">DatabaseType</param>
		/// <returns></returns>
		public static string DatabasePackageAssemblyName(int package)
		{
			// Null when no category holds the package. Each call rereads the manifest resource.
			return DBManifestManager.ReadDBManifestCategory(package)?.Assembly;
		}

		/// <summary>
		/// Gets the core database assembly's FullPath
		/// </summary>
		/// <param name="package">package number</param>
		/// <returns></returns>
		public static string DatabasePackageAssemblyFullPath(int package)
		{
			// A null name is passed on, and the overload below returns null for it.
			return DatabasePackageAssemblyFullPath(DatabasePackageAssemblyName(package));
		}

		/// <summary>
		/// Gets the core database assembly's FullPath
		/// </summary>
		/// <param name="assemblyName">package assembly name</param>
		/// <returns></returns>
		public static string DatabasePackageAssemblyFullPath(string assemblyName)
		{
			if (!string.IsNullOrEmpty(assemblyName))
			{
				// The manifest stores the assembly name without an extension, so ".dll" is
				// appended before the file is looked up.
				assemblyName = assemblyName + ".dll";
				return LibraryManager.ProductBinariesDirectoryItem(assemblyName);
			}
			return null;
		}

		/// <summary>
		/// Determines if the provided package is available for installation or download/installation
		/// </summary>
		/// <param name="package">package Id</param>
		/// <returns></returns>
		public static bool DatabasePackageAvailable(int package)
		{
			var fullPathDatabaseAssemblyDll = DatabasePackageAssemblyFullPath(package);
			// "Available" means only that the package assembly file is on disk.
			return !string.IsNullOrEmpty(fullPathDatabaseAssemblyDll) && File.Exists(fullPathDatabaseAssemblyDll);
		}

		/// <summary>
		/// Gets the full name of the database package assembly
		/// </summary>
		/// <param name="package">package number</param>
		/// <returns>Return DBManifestInfo</returns>
		public static string DatabasePackageAssemblyFullName(int package)
		{
			var assemblyName = DatabasePackageAssemblyName(package);
			if (!string.IsNullOrEmpty(assemblyName))
			{
				// Replaces the short name with the full name. Null or empty is returned unchanged.
				assemblyName = LibraryManager.LibraryAssemblyFullName(assemblyName);
			}
			return assemblyName;
		}

		/// <summary>
		/// Determines if the package is a Training Package
		/// </summary>
		/// <param name="packageId">package number</param>
		/// <returns></returns>
		public static bool IsTrainingPackage(int packageId)
		{
			// The range is inclusive: both 6000 and 6999 count.
			return packageId >= 6000 && packageId <= 6999;
		}
		#endregion
	}
}
