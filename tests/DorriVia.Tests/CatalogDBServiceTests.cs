/*
 * Checks that writing a most-recent database id with no selection reads back as null. The test
 * builds an estimate database description with a unique name, adds it to ValidationCache, writes
 * and reads through CatalogDBService, and then deletes the per-user settings file whose name is
 * built from the server and database names.
 */
using System;
using System.IO;
using DorriVia.Catalog;
using DorriVia.Configuration;
using DorriVia.Data;
using Sage.Configuration;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: the most recent database choice kept in the user's catalog settings.
    /// </summary>
    public class CatalogDBServiceTests
    {
        [Fact]
        public void MostRecentDB_WrittenWithNoSelection_ReadsBackAsNone()
        {
            // The random suffix gives each run its own database name, and so its own settings file
            // name.
            var estimateDB = new EstimateDBConnectionInfo(new InstanceConnectionInfo("SRV01"), "Estimates" + Guid.NewGuid().ToString("N"));
            string settingsPath = EstConfiguration.GetFolderPathItem(EstSpecialFolder.CurrentUserApplicationData, "CatalogSettings_SRV01_" + estimateDB.Name + ".xml");
            ValidationCache.AddValidated(estimateDB);
            var service = new CatalogDBService(estimateDB);
            Guid mostRecentId = Guid.NewGuid();
            try
            {
                service.WriteMostRecentDBId(mostRecentId, null);

                Assert.Null(service.ReadMostRecentDB(mostRecentId));
            }
            finally
            {
                // The file is deleted in finally, so it goes even when the assertion fails.
                File.Delete(settingsPath);
            }
        }
    }
}
