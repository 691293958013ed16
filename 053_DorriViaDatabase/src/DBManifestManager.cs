using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DorriVia.Database
{
	/// <summary>
	/// Defines a class which manages the manifest which describes potential database packages installable.
	/// </summary>
	internal static class DBManifestManager
	{
		/// <summary>
		/// Set only after a successful read. If ReadDBManifest throws, this stays null and the next
		/// access tries again.
		/// </summary>
		private static DBManifest databaseManifestSingleton;
		/// <summary>
		/// The singleton <see cref="DBManifest"/> instance
		/// </summary>
		public static DBManifest DBManifest => databaseManifestSingleton ?? (databaseManifestSingleton = ReadDBManifest());

		/// <summary>
		/// The database package manifest file name
		/// </summary>
		public static string DatabasePackagesManifestFileName => "DatabasePackagesManifest.xml";

		/// <summary>
		/// The DBVersion of the standard database specified by the DBManifest
		/// </summary>
		public static DBVersion DBManifestStandardDBVersion => new DBVersion(DBManifest.StandardDBVersion);

		/// <summary>
		/// The DBVersion of the estimate database specified by the DBManifest
		/// </summary>
		public static DBVersion DBManifestEstimateDBVersion => new DBVersion(DBManifest.EstimateDBVersion);

		/// <summary>
		/// The DBVersion of the address book database specified by the DBManifest
		/// </summary>
		public static DBVersion DBManifestAddressBookDBVersion => new DBVersion(DBManifest.AddressBookDBVersion);

		/// <summary>
		/// Validates that the Manifest is well formed
		/// </summary>
		public static void Validate()
		{
			// This goes through the cached property, so the first call here can throw from the
			// manifest load itself.
			var dbManifest = DBManifest;
			// Only checks that the three versions are present. The strings are not parsed here.
			if (string.IsNullOrEmpty(dbManifest.StandardDBVersion) ||
				string.IsNullOrEmpty(dbManifest.EstimateDBVersion) ||
				string.IsNullOrEmpty(dbManifest.AddressBookDBVersion))
			{
				throw new DBPackageException(Resources.Strings.DatabaseManifestInvalidVersionMsg);
			}
		}

		/// <summary>
		/// Gets the database packages manifest document owned by this assembly.
		/// </summary>
		/// <returns>DBManifest containing a description of all known databases.</returns>
		public static DBManifest ReadDBManifest()
		{
			try
			{
				// An embedded resource is named by default namespace, folder and file name. Moving
				// or renaming the file in the project changes this name.
				var manifestResourceName = "DorriVia.Database.Resources." + DatabasePackagesManifestFileName;
				// GetManifestResourceStream returns null when no resource has this name. That
				// failure shows up inside DeserializeD and lands in the catch below.
				using (var sourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestResourceName))
				{
					// The resource is stored encrypted, so it is read with DeserializeD, not
					// Deserialize.
					return XmlUtilities.DeserializeD<DBManifest>(sourceStream);
				}
			}
			catch (Exception ex)
			{
				// Every failure, including a missing resource, surfaces as DBPackageException with
				// the original kept as the inner exception.
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture,
					Resources.Strings.DatabaseDeserializeManifestExceptionMsg, ex.Message), ex);
			}
		}

		/// <summary>
		/// Returns the DBManifestInfo requested by package
		/// </summary>
		/// <param name="package">DBManifestInfo</param>
		/// <returns></returns>
		public static DBManifestInfo ReadDBManifestInfo(int package)
		{
			// This reads and decrypts the resource again on every call and does not use the cached
			// DBManifest.
			var databaseManifest = ReadDBManifest();
			if (databaseManifest == null)
			{
				return null;
			}

			// The first match across all categories wins, so a duplicate package number in a later
			// category is ignored. Returns null when nothing matches.
			return databaseManifest.DBManifestCategories.SelectMany(category => category.DBManifests)
				.FirstOrDefault(manifestInfo => manifestInfo.Package == package);
		}

		/// <summary>
		/// Returns teh database manifest category object containig the requested package
		/// </summary>
		/// <param name="package">package number</param>
		/// <returns>the DBMAnifestCategory object, otherwise null</returns>
		public static DBManifestCategory ReadDBManifestCategory(int package)
		{
			var databaseManifest = ReadDBManifest();
			if (databaseManifest == null)
			{
				return null;
			}

			// Each info is paired with its owning category, so the category of the first matching
			// package can be returned.
			return databaseManifest.DBManifestCategories.SelectMany(category => category.DBManifests,
					(category, databaseManifestInfo) => new {category, databaseManifestInfo})
				.Where(ab => ab.databaseManifestInfo.Package == package).Select(ab => ab.category).FirstOrDefault();
		}

		/// <summary>
		/// Helper method for extracting DBEmbededdedManifestInfo from the extracted folder.
		/// </summary>
		/// <param name="fullPathExtractedPackage">Full path to extracted package.</param>
		/// <returns>DBEmbeddedManifestInfo describing the package</returns>
		public static DBEmbeddedManifestInfo ReadDBEmbeddedManifestInfo(string fullPathExtractedPackage)
		{
			try
			{
				// The extracted manifest.xml is read through DeserializeD, so it must be encrypted
				// the same way as the packages manifest.
				return XmlUtilities.DeserializeD<DBEmbeddedManifestInfo>(
					Path.Combine(fullPathExtractedPackage, DBEmbeddedManifestInfo.DatabaseEmbeddedManifestFileName));
			}
			catch (Exception ex)
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture,
					Resources.Strings.DatabaseDeserializeEmbeddedManifestExceptionMsg, ex.Message), ex);
			}
		}

		/// <summary>
		/// Helper method for extracting DBEmbededdedManifestInfo from a provided stream.
		/// </summary>
		/// <param name="stream">stream holding DBEmbeddedManifestInfo xml.</param>
		/// <returns>DBEmbeddedManifestInfo</returns>
		public static DBEmbeddedManifestInfo ReadDBEmbeddedManifestInfo(Stream stream)
		{
			try
			{
				return XmlUtilities.DeserializeD<DBEmbeddedManifestInfo>(stream);
			}
			catch (Exception ex)
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture,
					Resources.Strings.DatabaseDeserializeEmbeddedManifestExceptionMsg, ex.Message), ex);
			}
		}
	}
}
