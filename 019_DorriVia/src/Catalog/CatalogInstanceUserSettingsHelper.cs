/*
 * Loads and saves one user's catalog settings for one estimate database as XML, in a file whose
 * name comes from the instance and database names. Read gives back a settings object whose
 * connection info is taken from the caller and whose collections are never null. Write stamps the
 * same connection info before saving, replacing any file already there.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;
using DorriVia.Configuration;
using Sage.Configuration;

namespace DorriVia.Catalog
{
    /// <summary>
    /// Reads and writes the current user's <see cref="CatalogInstanceUserSettings"/> for one
    /// estimate database, kept as an XML file in the user's application data folder.
    /// </summary>
    internal static class CatalogInstanceUserSettingsHelper
    {
        /// <summary>
        /// Building an XmlSerializer for a type is costly, so one instance is built once and shared
        /// by Read and Write.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(CatalogInstanceUserSettings));

        /// <summary>Reads the settings; a missing file gives empty settings.</summary>
        internal static CatalogInstanceUserSettings Read(EstimateDBConnectionInfo connectionInfo)
        {
            string path = GetPath(connectionInfo);
            CatalogInstanceUserSettings settings = null;
            // Without a file the settings start empty. A file that cannot be parsed throws from
            // Deserialize, and the exception is not caught here.
            if (File.Exists(path))
            {
                using (var stream = File.OpenRead(path))
                    settings = (CatalogInstanceUserSettings)Serializer.Deserialize(stream);
            }

            settings = settings ?? new CatalogInstanceUserSettings();
            // The connection info given by the caller replaces whatever the file held, so a copied
            // or renamed file still matches the database it is used for.
            settings.UpdateConnectionInfo(connectionInfo);
            // A file written without some lists deserializes them as null. Each one is replaced
            // with an empty collection so callers can add to and iterate them without checks.
            settings.MostRecentItems = settings.MostRecentItems ?? new CatalogMostRecentItemCollection();
            settings.MostRecentEstimateBranchPaths = settings.MostRecentEstimateBranchPaths ?? new Collection<string>();
            settings.MostRecentStandardDBBranchPaths = settings.MostRecentStandardDBBranchPaths ?? new Collection<string>();
            settings.MostRecentReportManagerPaths = settings.MostRecentReportManagerPaths ?? new Collection<string>();
            settings.MostRecentExternalReportDBConfigurationBranchPaths = settings.MostRecentExternalReportDBConfigurationBranchPaths ?? new Collection<string>();
            settings.UserEstimateBranchStates = settings.UserEstimateBranchStates ?? new CatalogBranchStateCollection();
            settings.UserStandardDBBranchStates = settings.UserStandardDBBranchStates ?? new CatalogBranchStateCollection();
            settings.UserReportManagerBranchStates = settings.UserReportManagerBranchStates ?? new CatalogBranchStateCollection();
            settings.UserExternalReportDBConfigurationBranchStates = settings.UserExternalReportDBConfigurationBranchStates ?? new CatalogBranchStateCollection();
            return settings;
        }

        internal static void Write(EstimateDBConnectionInfo connectionInfo, CatalogInstanceUserSettings settings)
        {
            // The null check runs before anything touches the disk, so a null argument never
            // leaves an empty file behind.
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            settings.UpdateConnectionInfo(connectionInfo);
            string path = GetPath(connectionInfo);
            // The folder may not exist before the first write; CreateDirectory does nothing when
            // it already does.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // File.Create truncates an existing file, so the whole settings object is rewritten
            // each time.
            using (var stream = File.Create(path))
                Serializer.Serialize(stream, settings);
        }

        /// <summary>One file per instance and estimate database, e.g. "CatalogSettings_SERVER_SQLEXPRESS_EstimateDB.xml".</summary>
        private static string GetPath(EstimateDBConnectionInfo connectionInfo)
        {
            // Both Read and Write fail here on a null connection before any file access.
            if (connectionInfo == null)
                throw new ArgumentNullException(nameof(connectionInfo));

            string name = "CatalogSettings_" + connectionInfo.InstanceConnectionInfo.Name + "_" + connectionInfo.Name + ".xml";
            // Instance names such as "SERVER\SQLEXPRESS" contain a backslash, which cannot be used
            // in a file name. It becomes '_', giving
            // "CatalogSettings_SERVER_SQLEXPRESS_EstimateDB.xml" for database "EstimateDB".
            foreach (char invalid in Path.GetInvalidFileNameChars())
                name = name.Replace(invalid, '_');
            return EstConfiguration.GetFolderPathItem(EstSpecialFolder.CurrentUserApplicationData, name);
        }
    }
}
