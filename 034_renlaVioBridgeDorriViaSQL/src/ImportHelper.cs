/*
 * Moves an estimate between a file and the active estimate database. It does this through
 * reflection, reaching the import/export service inside DorriVia.dll, which is loaded from the
 * application base directory. ImportEstimate rejects a name the context already reports, streams
 * the file into the import call on a worker thread, and writes the first imported estimate's Id
 * back into the passed config as NewEstimateId. ExportEstimate looks up one estimate by GUID, puts
 * its connection info into an export request and writes it to a newly created file. Both methods
 * build a request object, set its properties by name, then invoke a public static method with it
 * as the sole argument.
 */
namespace renlaVio.Bridge.DorriVia.SQL
{
    using System;
    using System.Reflection;
    using System.IO;
    using global::DorriVia.Data;
    using global::DorriVia;
    using System.Linq;

    /// <summary>
    /// Helper class which exposes the internal Sage methods to import or export from the database
    /// </summary>
    public class ImportHelper
    {
        /// <summary>
        /// The context is used only for the name-existence checks before import.
        /// </summary>
        private SageEstimateContext _context;

        public ImportHelper(SageEstimateContext context)
        {
            this._context = context;
        }

        /// <summary>
        /// Imports the estimate.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="sqlBackupConfig">The SQL backup configuration.</param>
        /// <returns></returns>
        /// <exception cref="EstimateEngineException">An Estimate with the name {sqlBackupConfig.EstimateName} already exists in the database. Please specify a different name.</exception>
        public async System.Threading.Tasks.Task ImportEstimate(string filePath, SageSqlBackupConfig sqlBackupConfig)
        {
            // The file must already exist (FileMode.Open). It is opened before any check, so a
            // missing path throws before the duplicate-name checks run. The stream stays open
            // until the using block ends, which is after the awaited import completes.
            using (FileStream fileImportStream = new FileStream(filePath, FileMode.Open))
            {
                EstimateDBConnectionInfo estimateDBConnectionInfo = EstimateDBService.ReadActiveEstimateDB();
                // The name is checked first within the configured branch and then across the whole
                // database. A name already used in any other branch is therefore rejected as well.
                if (this._context.EstimateExists(sqlBackupConfig.EstimateName, sqlBackupConfig.BranchId))
                {
                    throw new Bridge.EstimatingInterface.EstimateEngineException(
                        "An Estimate with the name "
                        + string.Format("'{0}' already exists in the database. ", sqlBackupConfig.EstimateName)
                        + "Please specify a different name.");
                }

                if (this._context.EstimateExists(sqlBackupConfig.EstimateName))
                {
                    throw new Bridge.EstimatingInterface.EstimateEngineException(
                        "An Estimate with the name "
                        + string.Format("'{0}' already exists in the database. ", sqlBackupConfig.EstimateName)
                        + "Please specify a different name.");
                }

                string sagesEstimatingSdkAssemblyPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorriVia.dll");
                // LoadFrom resolves DorriVia.dll next to the running application. If the file is
                // absent, this throws before any import work starts.
                Assembly sagesEstimatingSdkAssembly = Assembly.LoadFrom(sagesEstimatingSdkAssemblyPath);
                // Types are found by full name. FirstOrDefault yields null for a missing type, and
                // CreateInstance then throws ArgumentNullException.
                var importEstimatesInfoType = sagesEstimatingSdkAssembly.GetTypes().FirstOrDefault(x => x.FullName.Equals("DorriVia.ImportExport.ImportEstimatesInfo"));

                var importEstimatesInfoInstance = Activator.CreateInstance(importEstimatesInfoType);
                // The request carries the open file stream and the active estimate database
                // connection read at the start of the method.
                importEstimatesInfoType.GetProperty("Stream").SetValue(importEstimatesInfoInstance, fileImportStream, null);
                importEstimatesInfoType.GetProperty("EstimateDBConnectionInfo").SetValue(importEstimatesInfoInstance, estimateDBConnectionInfo, null);

                var importExportServieType = sagesEstimatingSdkAssembly.GetTypes().FirstOrDefault(x => x.FullName.Equals("DorriVia.ImportExport.ImportExportService"));
                var importEstimatesMethod = importExportServieType.GetMethod("ImportEstimates", BindingFlags.Public | BindingFlags.Static);
                // The blocking reflective call runs on a thread-pool thread, so the caller's
                // thread is free during the import. Exceptions from the import arrive wrapped in
                // TargetInvocationException.
                var result = await System.Threading.Tasks.Task.Run(() =>
                {
                    return importEstimatesMethod.Invoke(null, new object[] { importEstimatesInfoInstance });
                });

                // The result is treated as a plain sequence and only its first element is used. If
                // several estimates were imported, only the first one's Id is recorded.
                var eInfo = ((System.Collections.IEnumerable)result).Cast<object>().FirstOrDefault();
                // The Id is reached in two reflective hops: ImportedEstimateInfo.ConnectionInfo,
                // then EstimateConnectionInfo.Id.
                var connectionInfo = sagesEstimatingSdkAssembly.GetTypes().FirstOrDefault(a => a.FullName.Equals("DorriVia.ImportExport.ImportedEstimateInfo")).GetProperty("ConnectionInfo").GetValue(eInfo);
                var id = sagesEstimatingSdkAssembly.GetTypes().FirstOrDefault(a => a.FullName.Equals("DorriVia.EstimateConnectionInfo")).GetProperty("Id").GetValue(connectionInfo);
                // NewEstimateId is the import's only output. Callers read it from the same config
                // object they passed in.
                sqlBackupConfig.NewEstimateId = id.ToString();
            }
        }

        /// <summary>
        /// Exports the estimate.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="estimateId">The estimate identifier.</param>
        public void ExportEstimate(string filePath, string estimateId)
        {
            // The estimate is read through a service for the active estimate database, so
            // estimateId must name an estimate there.
            EstimateDBService estimateDBService = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB());
            // Call internal methods with reflection instead, if not, some references have problems
            string sagesEstimatingSdkAssemblyPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorriVia.dll");
            Assembly sagesEstimatingSdkAssembly = Assembly.LoadFrom(sagesEstimatingSdkAssemblyPath);
            var exportEstimatesInfoType = sagesEstimatingSdkAssembly.GetTypes().FirstOrDefault(x => x.FullName.Equals("DorriVia.ImportExport.ExportEstimatesInfo"));
            object exportEstimatesInfoInstance = Activator.CreateInstance(exportEstimatesInfoType);
            PropertyInfo propInfo = exportEstimatesInfoType.GetProperty("Estimates");

            object currentEstimatesCollection = propInfo.GetValue(exportEstimatesInfoInstance, null);

            // new Guid throws FormatException for text that is not a GUID, and this happens before
            // the export file is created.
            var item = estimateDBService.ReadEstimateInfo(new Guid(estimateId));
            // The new request already holds an Estimates collection. Its Add method is found on
            // the property's declared type and receives the one connection info to export.
            propInfo.PropertyType.GetMethod("Add").Invoke(currentEstimatesCollection, new EstimateConnectionInfo[] { item.ConnectionInfo });

            // File.Create creates the file or overwrites one already at filePath.
            FileStream fileExportStream = File.Create(filePath);
            exportEstimatesInfoType.GetProperty("Stream").SetValue(exportEstimatesInfoInstance, fileExportStream, null);

            var importExportServieType = sagesEstimatingSdkAssembly.GetTypes().FirstOrDefault(x => x.FullName.Equals("DorriVia.ImportExport.ImportExportService"));
            var exportEstimatesMethod = importExportServieType.GetMethod("ExportEstimates", BindingFlags.Public | BindingFlags.Static);
            // The export runs synchronously on the caller's thread, and the stream is closed after
            // the call returns.
            exportEstimatesMethod.Invoke(null, new object[] { exportEstimatesInfoInstance });
      
            fileExportStream.Close();
        }
    }
}
