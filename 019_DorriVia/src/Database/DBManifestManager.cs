/*
 * Loads the package manifest that ships encrypted inside this assembly and caches it on first use
 * through the DBManifest property. It answers lookups against that manifest: the standard,
 * estimate and address-book version strings, the entry for a package number, and the category that
 * holds that entry. Validate forces the load and requires all three version strings to be present.
 * Embedded manifests that come with extracted packages are decrypted from a folder or from a
 * stream. Read failures are rethrown as DBPackageException, with the original exception kept as
 * the inner one.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DorriVia.Resources;

namespace DorriVia.Database
{
	internal static class DBManifestManager
	{
		#region Members

        /// <summary>
        /// Filled on the first DBManifest get and then kept; nothing else in this class assigns it.
        /// </summary>
        private static DBManifest databaseManifestSingleton;

	    #endregion

		#region Constructors
        #endregion

        #region Properties

        public static DBManifest DBManifest
        {
            get
            {
                // Lazy load: the first access decrypts and parses the resource, and later accesses
                // return the same object.
                if (databaseManifestSingleton == null)
                {
                    databaseManifestSingleton = ReadDBManifest();
                }

                return databaseManifestSingleton;
            }
        }

        public static string DatabasePackagesManifestFileName
        {
            get { return "DatabasePackagesManifest.xml"; }
        }

        public static DBVersion DBManifestStandardDBVersion
        {
            // Each get builds a new DBVersion from the manifest string, so each caller gets its
            // own instance.
            get { return new DBVersion(DBManifest.StandardDBVersion); }
        }

        public static DBVersion DBManifestEstimateDBVersion
        {
            get { return new DBVersion(DBManifest.EstimateDBVersion); }
        }

        public static DBVersion DBManifestAddressBookDBVersion
        {
            get { return new DBVersion(DBManifest.AddressBookDBVersion); }
        }
	    #endregion

		#region Methods
        public static void Validate()
        {
            var manifest = DBManifest;
            // If any of the three version strings is null or empty, the manifest is rejected; a
            // manifest that cannot be read has already thrown inside ReadDBManifest.
            if (string.IsNullOrEmpty(manifest.StandardDBVersion) ||
                string.IsNullOrEmpty(manifest.EstimateDBVersion) ||
                string.IsNullOrEmpty(manifest.AddressBookDBVersion))
            {
                throw new DBPackageException(Strings.DatabaseManifestInvalidVersionMsg);
            }
        }

        /// <summary>
        /// Reads and deserializes the database manifest, DatabasePackagesManifest.xml, which defines the entire database system.
        /// </summary>
        /// <returns>The deserialized database manifest as a DBManifest object.</returns>
		public static DBManifest ReadDBManifest()
		{
			try
			{
				// The resource name is built as "DorriVia.Database." followed by the manifest file
				// name, giving "DorriVia.Database.DatabasePackagesManifest.xml".
				string manifestFullResourceName = string.Format(CultureInfo.InvariantCulture, "DorriVia.Database.{0}", DatabasePackagesManifestFileName);
                using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestFullResourceName))
				{
                    // The resource is stored encrypted, so it goes through DeserializeD rather
                    // than the plain Deserialize.
                    return XmlUtilities.DeserializeD<DBManifest>(manifestResourceStream);
				}
			}
			catch (Exception exception)
			{
				// The inner exception's message is folded into the localized text, and the
				// original exception is kept as InnerException.
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabaseDeserializeManifestExceptionMsg, exception.Message), exception);
			}
		}

	    public static DBManifestInfo ReadDBManifestInfo(int package)
	    {
            // Calls ReadDBManifest directly rather than the cached property, so each lookup
            // decrypts and parses the resource again.
            var databaseManifest = ReadDBManifest();
            if (databaseManifest == null)
            {
                return null;
            }

            // Flattens categories into their entries and returns the first one, in document order,
            // whose Package matches; an unknown package number yields null.
            return (from manifestCategory in databaseManifest.DBManifestCategories
                    from manifestInfo in manifestCategory.DBManifests
                    where manifestInfo.Package == package
                    select manifestInfo).FirstOrDefault();
	    }

        public static DBManifestCategory ReadDBManifestCategory(int package)
        {
            var databaseManifest = ReadDBManifest();
            if (databaseManifest == null)
            {
                return null;
            }

            // Same search as ReadDBManifestInfo, but it yields the enclosing category, whose
            // Assembly is what DBPackageHelper uses to find the DLL.
            return (from category in databaseManifest.DBManifestCategories
                    from databaseManifestInfo in category.DBManifests
                    where databaseManifestInfo.Package == package
                    select category).FirstOrDefault();
        }

        public static DBEmbeddedManifestInfo ReadDBEmbeddedManifestInfo(string fullPathExtractedPackage)
        {
			try
			{
                // Expects the embedded manifest at the top level of the extraction folder, under
                // the fixed file name declared on DBEmbeddedManifestInfo.
                var fullPath = Path.Combine(fullPathExtractedPackage, DBEmbeddedManifestInfo.DatabaseEmbeddedManifestFileName);
                return XmlUtilities.DeserializeD<DBEmbeddedManifestInfo>(fullPath);
			}
			catch (Exception exception)
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabaseDeserializeEmbeddedManifestExceptionMsg, exception.Message), exception);
			}
        }

		public static DBEmbeddedManifestInfo ReadDBEmbeddedManifestInfo(Stream stream)
		{
			try
			{
                // Same decryption as the path overload, for callers that already hold the manifest
                // as a stream.
                return XmlUtilities.DeserializeD<DBEmbeddedManifestInfo>(stream);
			}
			catch (Exception exception)
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabaseDeserializeEmbeddedManifestExceptionMsg, exception.Message), exception);
			}
        }
	    #endregion
	}
}
