/*
 * Stages report data from estimates into an external report database according to a configuration
 * entity, and trims old staged data. GenerateData first reads the valid staged generations already
 * present and narrows the configured estimates to the requested ones. It then walks the estimates
 * from least to most recently modified and regenerates each one whose staged copies all predate
 * its last change. Each generation can take a temporary estimate lock, builds options through
 * GetGenerationOptions and writes the staged data. On failure it records the error on the
 * configuration and rethrows, which stops the batch. DeleteExcessGeneratedData runs separately and
 * removes the oldest staged records beyond the configured maximum.
 */
namespace DorriVia.Data
{
    using Sage;
    using System;
    using DorriVia.Report.Diagnostics;
    using System.Collections.Generic;
    using System.Linq;
    using DorriVia.Resources;
    using Sage.Linq;

    internal static class EstimateDataGenerator
    {
        #region Internal Batch operations

        /// <summary>
        /// Convenience overload that passes IntPtr.Zero as the estimate pointer, which
        /// GetGenerationOptions copies into the options unchanged.
        /// </summary>
        internal static void GenerateData(ExternalReportDBLogHelper logHelper, ExternalReportDBConfigurationEntity configurationEntity, ISet<Guid> generateOnlyEstimates, bool skipLockEstimate)
        {
            GenerateData(IntPtr.Zero, logHelper, configurationEntity, generateOnlyEstimates, skipLockEstimate);
        }

        internal static void GenerateData(IntPtr estimatePtr, ExternalReportDBLogHelper logHelper, ExternalReportDBConfigurationEntity configurationEntity,
            ISet<Guid> generateOnlyEstimates, bool skipLockEstimate)
        {
            // With no configured estimates, nothing is read from either database.
            if (configurationEntity.Estimates.Count == 0)
            {
                logHelper.LogInfo(Strings.NoEstimatesToGenerate, configurationEntity.ExternalReportDBName);
                return;
            }

            logHelper.LogInfo(Strings.GatheringDataPriorGenerateEstimate, configurationEntity.ExternalReportDBName);

            IDictionary<Guid, IList<StagedEstimateReportInfo>> generatedEstimates = ReadGeneratedEstimates(configurationEntity.ExternalReportDBConnectionInfo);

            // Get the list of estimates to generate
            ISet<Guid> estimatesToGenerate = GetEstimatesToGenerate(configurationEntity, generateOnlyEstimates);

            // Loop through and get all estimates that need to be generated, looping through them ordered by the last modified timestamp.
            IEnumerable<(EstimateInfo Info, DateTime LastModifiedAt)> estimatesSortedByLastModified = ReadEstimatesSortedByLastModified(configurationEntity.ConnectionInfo);
            // Estimates arrive oldest change first. One is regenerated when it has no valid staged
            // generation, or when every staged generation is older than its last modification. For
            // example, staged copies at 09:00 and 10:00 with a last change at 11:00 qualify, while
            // a single staged copy at 12:00 makes it skip. An exception from GenerateEstimateData
            // leaves this loop, so later estimates are not processed.
            foreach ((EstimateInfo estimateInfo, DateTime lastModifiedAt) in estimatesSortedByLastModified)
            {
                // sourceId is the key for both the target set and the staged-generation
                // dictionary, which is keyed by GlobalDataSourceId.
                Guid sourceId = estimateInfo.ConnectionInfo.Id;

                // Determine if this estimate was found in the estimate to generate list.
                if (estimatesToGenerate.Contains(sourceId) == true)
                {
                    // If it is in the list of estimates to generate, then make sure 
                    // that it doesn't have a generation time after the last modified time.
                    if ((generatedEstimates.TryGetValue(sourceId, out IList<StagedEstimateReportInfo> estimateGenerations) == false) ||
                        (estimateGenerations.All(g => g.StagedAt < lastModifiedAt) == true))
                    {
                        // if the estimate was not found it needs to be generated.
                        // if the estimate was found but the last modified time is after the last generated time, it needs to be generated.
                        // Generate the report data for estimates that don't have generation times already.
                        GenerateEstimateData(logHelper, configurationEntity, estimatePtr, estimateInfo, skipLockEstimate);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the staging options for one estimate. When the configuration asks for the current
        /// item sequence, the grouping hierarchy comes from the estimate's last used spreadsheet
        /// sequence, or failing that from the sequence with the lowest DisplayOrder. Otherwise the
        /// configured hierarchy is used.
        /// </summary>
        internal static StageEstimateReportOptions GetGenerationOptions(ExternalReportDBConfigurationEntity configurationEntity, EstimateConnectionInfo connectionInfo, IntPtr estimatePtr)
        {
            SpreadsheetSequenceGroupingElementCollection itemSequenceGroupingHierarchy;

            if (configurationEntity.DefaultEstimateGenerationUseCurrentItemSequenceGroupingHierarchy == true)
            {
                var readOptions = new EntityReadOptions();
                readOptions.ReadWithType(typeof(SpreadsheetSequenceEntity));
                var estimateDataReadService = new EstimateService(connectionInfo) { ReadOptions = readOptions };

                var generalSettings = estimateDataReadService.ReadGeneralSettingsInfo();
                SpreadsheetSequenceEntity itemSequence = generalSettings?.LastUsedSpreadsheetSequence ??
                    estimateDataReadService.ReadSpreadsheetSequences().OrderBy(e => e.DisplayOrder).FirstOrDefault();

                itemSequenceGroupingHierarchy = itemSequence?.GroupingHierarchy;
            }
            else
            {
                itemSequenceGroupingHierarchy = configurationEntity.DefaultEstimateGenerationItemSequenceGroupingHierarchy;
            }

            // A missing hierarchy, whether from no settings, no sequences or no configured value,
            // is replaced by an empty collection, so GetDefaultGenerationOptions never receives
            // null.
            itemSequenceGroupingHierarchy = itemSequenceGroupingHierarchy ?? new SpreadsheetSequenceGroupingElementCollection();
            StageEstimateReportOptions options = configurationEntity.GetDefaultGenerationOptions(itemSequenceGroupingHierarchy);
            options.EstimatePtr = estimatePtr;

            return options;
        }

        /// <summary>
        /// Trimming runs only when MaximumReportEstimateCount is positive; zero or below disables
        /// it and an empty list is returned. It counts every staged record regardless of state,
        /// unlike ReadGeneratedEstimates.
        /// </summary>
        internal static IList<StagedEstimateReportInfo> DeleteExcessGeneratedData(ExternalReportDBConfigurationEntity configurationEntity,
            IProgress<StagedEstimateReportInfo> progress)
        {
            if (configurationEntity.MaximumReportEstimateCount > 0)
            {
                var reportingService = new ReportingService();
                StagedEstimateReportInfoCollection records = reportingService.ReadStagedEstimateDataInfo(configurationEntity.ExternalReportDBConnectionInfo);
                // Example: 12 staged records with a maximum of 10 gives 2, and the two with the
                // earliest StagedAt are deleted. With 8 records, Math.Max(0, -2) gives 0 and
                // nothing is deleted.
                int excessCount = Math.Max(0, records.Count - configurationEntity.MaximumReportEstimateCount);

                List<StagedEstimateReportInfo> excessRecords = records.OrderBy(e => e.StagedAt).Take(excessCount).ToList();
                foreach (StagedEstimateReportInfo excessRecord in excessRecords)
                {
                    // For each deletion, the zero timeout is set on the object DeepCopy returns,
                    // not on configurationEntity.ConnectionInfo.
                    EstimateDBConnectionInfo estimateConnectionInfo = configurationEntity.ConnectionInfo.DeepCopy();
                    estimateConnectionInfo.InstanceConnectionInfo.CommandTimeoutSeconds = 0;
                    ReportingService.DeleteExternalReportEstimateStagedData(estimateConnectionInfo, configurationEntity.ExternalReportDBConnectionInfo, excessRecord.Id);
                    // Progress is reported after each record's delete call returns. An exception
                    // from a delete stops the loop, so the remaining records are not deleted and
                    // the list is not returned.
                    progress?.Report(excessRecord);
                }
                return excessRecords;
            }

            return new List<StagedEstimateReportInfo>();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Groups only staged records in the Valid state, one list per GlobalDataSourceId. Records
        /// in other states are ignored, so an estimate whose only staged copies are not valid
        /// counts as never generated.
        /// </summary>
        private static IDictionary<Guid, IList<StagedEstimateReportInfo>> ReadGeneratedEstimates(ExternalReportDBConnectionInfo connectionInfo)
        {
            var reportingService = new ReportingService();
            StagedEstimateReportInfoCollection stagedEstimates = reportingService.ReadStagedEstimateDataInfo(connectionInfo);

            // Group by global datasource id.
            var generatedEstimates = new Dictionary<Guid, IList<StagedEstimateReportInfo>>(stagedEstimates.Count);
            foreach (StagedEstimateReportInfo stagedEstimate in stagedEstimates)
            {
                if (stagedEstimate.StagedEstimateReportState == StagedEstimateReportState.Valid)
                {
                    if (generatedEstimates.TryGetValue(stagedEstimate.GlobalDataSourceId, out IList<StagedEstimateReportInfo> estimateGenerations) == false)
                    {
                        estimateGenerations = new List<StagedEstimateReportInfo>();
                        generatedEstimates.Add(stagedEstimate.GlobalDataSourceId, estimateGenerations);
                    }

                    estimateGenerations.Add(stagedEstimate);
                }
            }

            return generatedEstimates;
        }

        /// <summary>
        /// A null or empty filter means every configured estimate. Otherwise the result is the
        /// intersection of the two, so filter ids that are not configured are dropped.
        /// </summary>
        private static ISet<Guid> GetEstimatesToGenerate(ExternalReportDBConfigurationEntity configurationEntity, ISet<Guid> generateOnlyEstimates)
        {
            if (generateOnlyEstimates is null || generateOnlyEstimates.Count == 0)
            {
                return configurationEntity.Estimates
                    .Select(e => e.EstimateConnectionInfo.Id)
                    .ToHashSet();
            }

            return configurationEntity.Estimates
                    .Select(e => e.EstimateConnectionInfo.Id)
                    .Where(generateOnlyEstimates.Contains)
                    .ToHashSet();
        }

        /// <summary>
        /// Pairs each valid estimate that has build info with its effective last-modified time and
        /// returns the pairs sorted oldest first. Estimates with no matching build entry are left
        /// out.
        /// </summary>
        private static IEnumerable<(EstimateInfo Info, DateTime LastModifiedAt)> ReadEstimatesSortedByLastModified(EstimateDBConnectionInfo connectionInfo)
        {
            var estimateDBService = new EstimateDBService(connectionInfo);

            IList<EstimateInfo> estimateInfos = estimateDBService.ReadValidEstimatesInfo();
            Dictionary<int, BuildInfoEntity> estimateBuilds = estimateDBService.ReadBuildsInfo().ToDictionarySetCapacity(e => ((EstimateConnectionInfo)e.ConnectionInfo).Identity);

            var result = new List<(EstimateInfo Info, DateTime LastModifiedAt)>();
            foreach (EstimateInfo info in estimateInfos)
            {
                if (estimateBuilds.TryGetValue(info.ConnectionInfo.Identity, out BuildInfoEntity buildInfo))
                {
                    // The effective time is the later of the creation time and the build's
                    // LastModifiedAt converted to UTC. A missing LastModifiedAt becomes tick zero,
                    // which never exceeds the creation time. Example: created at 08:00 UTC with
                    // the build modified at 10:00 UTC gives 10:00; a build modified at 07:00 keeps
                    // 08:00.
                    DateTime lastModified = info.CurrentValues.UtcDateCreated;
                    var utcLastModifiedAt = new DateTime(0, DateTimeKind.Utc);

                    if (buildInfo.LastModifiedAt.HasValue == true)
                    {
                        utcLastModifiedAt = buildInfo.LastModifiedAt.Value.ToUniversalTime();
                    }

                    if (utcLastModifiedAt > lastModified)
                    {
                        lastModified = utcLastModifiedAt;
                    }

                    result.Add((info, lastModified));
                }
            }

            // List.Sort is not stable, so estimates with equal times may be generated in any
            // order.
            result.Sort((x, y) => x.LastModifiedAt.CompareTo(y.LastModifiedAt));

            return result;
        }

        /// <summary>
        /// Generates one estimate in a fixed order: lock, optional session-lock association,
        /// options, staged write, then the success log. The using block releases the lock even when
        /// the write throws.
        /// </summary>
        private static void GenerateEstimateData(ExternalReportDBLogHelper logHelper, ExternalReportDBConfigurationEntity configurationEntity,
            IntPtr estimatePtr, EstimateInfo estimateInfo, bool skipLockEstimate)
        {
            string branchPath = BranchEntity.GetBranchPath(estimateInfo.Branch);

            logHelper.LogInfo(Strings.BeforeGenerateEstimate, estimateInfo.Name, branchPath, configurationEntity.ExternalReportDBName);

            // Save the report data.
            var reportingService = new ReportingService();

            //lock the estimate temporarily if locking is required
            using (IDisposable estimateTemporaryLockInfo = LockEstimate(estimateInfo.ConnectionInfo, skipLockEstimate))
            {
                // skip the current item if its locking is required but still failed to lock
                if (estimateTemporaryLockInfo is null && skipLockEstimate == false)
                {
                    // A null lock while locking was requested means LockEstimate caught an
                    // EstimateLockException. The estimate is logged as skipped and nothing is
                    // written for it.
                    logHelper.LogInfo(Strings.SkipLockedEstimate, estimateInfo.Name, branchPath, configurationEntity.ExternalReportDBName);
                    return;
                }

                //associate the session lock id if locking was skipped due to "batch generation", but current user still the locker
                if (skipLockEstimate == true &&
                    estimateInfo.LockState != EstimateLockState.Unlocked &&
                    string.Compare(estimateInfo.LoginName, estimateInfo.LastLockedBy, StringComparison.OrdinalIgnoreCase) == 0 &&
                    string.Compare(System.Environment.MachineName, estimateInfo.LastLockedMachine, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // When locking is skipped for a batch run, the session lock id is attached if
                    // the estimate is already locked by the same login on this machine, with names
                    // compared case-insensitively. This assignment comes before the DeepCopy call
                    // and the GetGenerationOptions call that read this connection info.
                    estimateInfo.ConnectionInfo.SessionLockId = estimateInfo.SessionLockId;
                }

                // The zero timeout is set on the DeepCopy result used for the write, while
                // GetGenerationOptions is given the estimate's own connection info.
                EstimateConnectionInfo estimateConnectionInfo = estimateInfo.ConnectionInfo.DeepCopy();
                estimateConnectionInfo.DBConnectionInfo.InstanceConnectionInfo.CommandTimeoutSeconds = 0;
                StageEstimateReportOptions options = GetGenerationOptions(configurationEntity, estimateInfo.ConnectionInfo, estimatePtr);
                try
                {
                    reportingService.WriteStagedEstimateReportData(estimateConnectionInfo, options);
                }
                catch (Exception error) when (ExceptionHelper.IsCatchableExceptionType(error))
                {
                    // Only exceptions that ExceptionHelper deems catchable are logged and
                    // recorded. Each is then rethrown, which ends GenerateData's loop for all
                    // later estimates; other exceptions pass through unrecorded.
                    LogAndWriteEstimateError(logHelper, configurationEntity, estimateInfo, error);
                    throw;
                }
            }

            // Reached only after a successful write.
            logHelper.LogInfo(Strings.AfterGenerateEstimate, estimateInfo.Name, branchPath, configurationEntity.ExternalReportDBName);
        }

        /// <summary>
        /// Returns null without contacting the service when locking is skipped. Only
        /// EstimateLockException is turned into null; any other failure propagates to the caller.
        /// </summary>
        private static IDisposable LockEstimate(EstimateConnectionInfo connectionInfo, bool skipLockEstimate)
        {
            if (skipLockEstimate == true)
            {
                return null;
            }

            var estimateService = new EstimateService(connectionInfo);
            try
            {
                return estimateService.LockEstimateTemporarily();
            }
            catch (EstimateLockException)
            {
                // we would log the fact the estimate was skipped because it was locked outside this method.
                return null;
            }
        }

        /// <summary>
        /// Writes the formatted error, including the exception's full text, to the log. It then
        /// adds an error entity to the configuration's Errors and saves the configuration.
        /// </summary>
        private static void LogAndWriteEstimateError(ExternalReportDBLogHelper logHelper, ExternalReportDBConfigurationEntity configurationEntity,
            EstimateInfo estimateInfo, Exception error)
        {
            string errorMessageLogged = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.EstimateGenerationError,
                        estimateInfo.Name, BranchEntity.GetBranchPath(estimateInfo.Branch), configurationEntity.ExternalReportDBName, error);
            logHelper.LogError(errorMessageLogged);

            // log the errors for the estimate generation feature
            var errorEntity = new ExternalReportDBErrorEntity
            {
                ErrorMessage = error.Message,
                EstimateGlobalDataSourceId = estimateInfo.ConnectionInfo.Id
            };
            // need to add it to the current values because it will compare with the database to track error correctly for later use like report.
            configurationEntity.Errors.Add(errorEntity);

            // update the configuration with the error after the authoritative error is logged.
            try
            {
                var estimateDBService = new EstimateDBService(configurationEntity.ConnectionInfo);
                // A failed save is caught and logged, not thrown, so the caller still rethrows the
                // original generation error instead of this one.
                estimateDBService.WriteEntity(configurationEntity);
            }
            catch (Exception err)
            {
                logHelper.LogError(Strings.UnableWriteEstimateGenerationError,
                        estimateInfo.Name, BranchEntity.GetBranchPath(estimateInfo.Branch), configurationEntity.ExternalReportDBName, err.ToString());
            }
        }
        #endregion
    }
}
