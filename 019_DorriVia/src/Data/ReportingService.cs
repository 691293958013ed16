/*
 * Reads and writes the records that tie external report databases to estimates, users and errors,
 * and stages estimate report data for reporting. Four nested writer policies give the base SQL
 * writer the bulk and single-row stored procedures for each record kind. Configuration reads fetch
 * the configurations through one procedure, then fill each configuration's conversion system, user
 * read access, estimates and errors from separate queries grouped by configuration id.
 * UpdateUserReadAccess and DropUsersFromExternalReportDatabases bring database users and data
 * reader role membership in each external report database in line with those records.
 * WriteStagedEstimateReportData validates its input and the estimate lock, creates the staged
 * data, and then removes older staged copies of the same estimate from the destination.
 */
using Sage;
using DorriVia.Data.EntityValues;
using Sage.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using DorriVia.Database;
using DorriVia.Data.SqlClient;
using Strings = DorriVia.Resources.Strings;

namespace DorriVia.Data
{

    /// <summary>
    /// Implements IReportingService through its instance methods; the static members hold the
    /// configuration reads, the user-access synchronisation and the default-name helpers. The class
    /// has no fields, and every method builds its own SqlCrudHelper or service objects per call, so
    /// no state carries over between calls.
    /// </summary>
    public sealed class ReportingService : IReportingService
    {
        /// <summary>
        /// Writer policy for configuration records. It hands the base SqlEntityWriterPolicy the
        /// bulk insert, update and delete procedures, their table-valued parameter columns and the
        /// single-row table name. It differs from the other three policies only in how
        /// InsertOrUpdateEntities picks its two numeric thresholds when external report DB names
        /// change.
        /// </summary>
        internal sealed class
            ExternalReportDBConfigurationEntityWriterPolicy :
                SqlEntityWriterPolicy<ExternalReportDBConfigurationEntity>
        {
            /// <summary>
            /// Passes the bulk update and insert procedure names, the column definitions, the row
            /// builders and an id setter for inserted rows to the base overload. The last two
            /// arguments depend on how many entities in the write changed their external report DB
            /// name.
            /// </summary>
            public override void
                InsertOrUpdateEntities(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Counts renamed entities and stops at the second one; a single rename, or none,
                // keeps the default thresholds.
                bool tooManyNamesModified =
                    TwoOrMoreNamesModified(entitiesInfo);

                // With two or more renames this threshold is 0 rather than the 20 the other
                // policies use. For example, a write of 3 entities with 2 renamed passes 0, while
                // the same write with only 1 renamed passes 20.
                int minEntityCountForTableValuedParameterInsert =
                    tooManyNamesModified ? 0 : 20;
                // The batch size likewise rises from DefaultMaximumInsertOrUpdateBatchSize to
                // Int32.MaxValue, a limit that no ICollection count can exceed. If the base class
                // splits by this size, every entity of a multi-rename write therefore goes in a
                // single batch.
                int maxInsertOrUpdateBatchSize =
                    tooManyNamesModified ? Int32.MaxValue :
                        DefaultMaximumInsertOrUpdateBatchSize;

                // The update procedure is listed before the insert procedure. Both
                // column-definition arguments are the same method, so the update and insert
                // table-valued parameters share one column layout.
                InsertOrUpdateEntities(
                        context,
                        helper,
                        transaction,
                        entitiesInfo,
                        "[dbo].[est_ExternalReportDBConfiguration_BulkUpdate]",
                        "[dbo].[est_ExternalReportDBConfiguration_BulkInsert]",
                        ExternalReportDBConfigurationValues.EstimateDBCreateTableValuedParameterColumns,
                        ExternalReportDBConfigurationValues.EstimateDBCreateTableValuedParameterColumns,
                        (entity, rowId, rows) =>
                        {
                            // Update rows are built by the same
                            // EstimateDBAddTableValuedParameterRow call as insert rows, so for a
                            // given rowId both tables get identical columns taken from
                            // CurrentValues.
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, rowId, rows) =>
                        {
                            // Insert rows are filled from CurrentValues too, using the rowId the
                            // base class supplies for the entity.
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, id) =>
                        {
                            // Stores the identity the database assigned to a newly inserted row on
                            // the entity. A positive Id is what later lets Delete run its
                            // procedure.
                            entity.Id = id;
                        },
                        minEntityCountForTableValuedParameterInsert,
                        maxInsertOrUpdateBatchSize);
            }

            public override void
                DeleteEntities(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                // Bulk delete keys each entity by Id and passes 5 and
                // DefaultMaximumInsertOrUpdateBatchSize as the two numeric limits of the base
                // DeleteEntities.
                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_ExternalReportDBConfiguration_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void
                InsertOrUpdate(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBConfigurationEntity entity)
            {
                // Single-entity path: the table name and one parameter builder serve both insert
                // and update, and the lambda writes back the id given to an inserted row.
                InsertOrUpdate(
                        context,
                        helper,
                        transaction,
                        id => entity.Id = id,
                        entity,
                        "ExternalReportDBConfiguration",
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void
                Delete(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBConfigurationEntity entity)
            {
                // Both checks run before any database work, so a null argument fails without
                // touching the transaction.
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // An Id of 0 or below means no row was ever saved, so the procedure is not run and
                // the call returns quietly.
                if (entity.Id > 0)
                {
                    // The procedure gets two parameters: the estimate id parameter that the helper
                    // builds itself, and the entity's own Id.
                    DbParameter[] parameters =
                        {
                            helper.CreateEstimateIdParameter(),
                            helper.CreateParameter("Id", entity.Id), 
                        };

                    helper.ExecuteNonReaderStoredProcedure(
                            transaction,
                            "[dbo].[est_ExternalReportDBConfiguration_Delete]",
                            parameters);
                }
            }

            #region Private Methods

            /// <summary>
            /// Returns true as soon as a second entity reports IsExternalReportDBNameModified. For
            /// example, with flags false, true, true, false it returns after the third entity
            /// without reading the fourth. Every entity must be an
            /// ExternalReportDBConfigurationEntity, or the cast throws InvalidCastException.
            /// </summary>
            private static bool
                TwoOrMoreNamesModified(
                    IEnumerable<EntityWriteInfo> entitiesInfo)
            {
                Int32 namesModifiedCount = 0;
                foreach (EntityWriteInfo entityInfo in entitiesInfo)
                {
                    if (((ExternalReportDBConfigurationEntity)entityInfo.Entity).IsExternalReportDBNameModified)
                    {
                        ++namesModifiedCount;
                        if (namesModifiedCount >= 2)
                        {
                            return true;
                        }
                    }
                }

                // Reached with zero or one renamed entity, which includes an empty collection.
                return false;
            }

            #endregion
        }

        /// <summary>
        /// Writer policy for user read access records. It has the same layout as the configuration
        /// policy, but its insert thresholds are fixed at 20 and
        /// DefaultMaximumInsertOrUpdateBatchSize.
        /// </summary>
        internal sealed class
            ExternalReportDBUserReadAccessEntityWriterPolicy :
                SqlEntityWriterPolicy<ExternalReportDBUserReadAccessEntity>
        {
            public override void
                InsertOrUpdateEntities(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                // The fixed 20 passed below is the same value that the configuration policy uses
                // unless two or more names change.
                InsertOrUpdateEntities(
                        context,
                        helper,
                        transaction,
                        entitiesInfo,
                        "[dbo].[est_ExternalReportDBUserReadAccess_BulkUpdate]",
                        "[dbo].[est_ExternalReportDBUserReadAccess_BulkInsert]",
                        ExternalReportDBUserReadAccessValues.EstimateDBCreateTableValuedParameterColumns,
                        ExternalReportDBUserReadAccessValues.EstimateDBCreateTableValuedParameterColumns,
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, id) =>
                        {
                            entity.Id = id;
                        },
                        20,
                        DefaultMaximumInsertOrUpdateBatchSize);
            }

            public override void
                DeleteEntities(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_ExternalReportDBUserReadAccess_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void
                InsertOrUpdate(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBUserReadAccessEntity entity)
            {
                InsertOrUpdate(
                        context,
                        helper,
                        transaction,
                        id => entity.Id = id,
                        entity,
                        "ExternalReportDBUserReadAccess",
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void
                Delete(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBUserReadAccessEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // Same guard as the configuration policy: entities with an Id of 0 or below are
                // skipped without a database call.
                if (entity.Id > 0)
                {
                    DbParameter[] parameters =
                        {
                            helper.CreateEstimateIdParameter(),
                            helper.CreateParameter("Id", entity.Id), 
                        };

                    helper.ExecuteNonReaderStoredProcedure(
                            transaction,
                            "[dbo].[est_ExternalReportDBUserReadAccess_Delete]",
                            parameters);
                }
            }
        }

        /// <summary>
        /// Writer policy for the estimate links of a configuration, built the same way with fixed
        /// thresholds and the est_ExternalReportDBEstimate procedures.
        /// </summary>
        internal sealed class
            ExternalReportDBEstimateEntityWriterPolicy :
                SqlEntityWriterPolicy<ExternalReportDBEstimateEntity>
        {
            public override void
                InsertOrUpdateEntities(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                        context,
                        helper,
                        transaction,
                        entitiesInfo,
                        "[dbo].[est_ExternalReportDBEstimate_BulkUpdate]",
                        "[dbo].[est_ExternalReportDBEstimate_BulkInsert]",
                        ExternalReportDBEstimateValues.EstimateDBCreateTableValuedParameterColumns,
                        ExternalReportDBEstimateValues.EstimateDBCreateTableValuedParameterColumns,
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, id) =>
                        {
                            entity.Id = id;
                        },
                        20,
                        DefaultMaximumInsertOrUpdateBatchSize);
            }

            public override void
                DeleteEntities(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_ExternalReportDBEstimate_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void
                InsertOrUpdate(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBEstimateEntity entity)
            {
                InsertOrUpdate(
                        context,
                        helper,
                        transaction,
                        id => entity.Id = id,
                        entity,
                        "ExternalReportDBEstimate",
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void
                Delete(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBEstimateEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // Entities that were never saved (Id of 0 or below) are skipped without calling
                // the delete procedure.
                if (entity.Id > 0)
                {
                    DbParameter[] parameters =
                        {
                            helper.CreateEstimateIdParameter(),
                            helper.CreateParameter("Id", entity.Id), 
                        };

                    helper.ExecuteNonReaderStoredProcedure(
                            transaction,
                            "[dbo].[est_ExternalReportDBEstimate_Delete]",
                            parameters);
                }
            }
        }

        /// <summary>
        /// Writer policy for the recorded errors of a configuration, built the same way with the
        /// est_ExternalReportDBError procedures.
        /// </summary>
        internal sealed class
            ExternalReportDBErrorEntityWriterPolicy :
                SqlEntityWriterPolicy<ExternalReportDBErrorEntity>
        {
            public override void
                InsertOrUpdateEntities(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                InsertOrUpdateEntities(
                        context,
                        helper,
                        transaction,
                        entitiesInfo,
                        "[dbo].[est_ExternalReportDBError_BulkUpdate]",
                        "[dbo].[est_ExternalReportDBError_BulkInsert]",
                        ExternalReportDBErrorValues.EstimateDBCreateTableValuedParameterColumns,
                        ExternalReportDBErrorValues.EstimateDBCreateTableValuedParameterColumns,
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, rowId, rows) =>
                        {
                            entity.CurrentValues.EstimateDBAddTableValuedParameterRow(rowId, rows);
                        },
                        (entity, id) =>
                        {
                            entity.Id = id;
                        },
                        20,
                        DefaultMaximumInsertOrUpdateBatchSize);
            }

            public override void
                DeleteEntities(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ICollection<EntityWriteInfo> entitiesInfo)
            {
                DeleteEntities(
                    helper,
                    transaction,
                    entitiesInfo,
                    e => e.Id,
                    "[dbo].[est_ExternalReportDBError_BulkDelete]",
                    5,
                    DefaultMaximumInsertOrUpdateBatchSize);
            }

            internal override void
                InsertOrUpdate(
                    EntityWriteContext context,
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBErrorEntity entity)
            {
                InsertOrUpdate(
                        context,
                        helper,
                        transaction,
                        id => entity.Id = id,
                        entity,
                        "ExternalReportDBError",
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters,
                        entity.CurrentValues.EstimateDBCreateInsertUpdateParameters);
            }

            protected override void
                Delete(
                    SqlCrudHelper helper,
                    SqlTransaction transaction,
                    ExternalReportDBErrorEntity entity)
            {
                if (helper == null)
                {
                    throw new ArgumentNullException("helper");
                }

                if (entity == null)
                {
                    throw new ArgumentNullException("entity");
                }

                // As in the other policies, an Id of 0 or below skips the database call.
                if (entity.Id > 0)
                {
                    DbParameter[] parameters =
                        {
                            helper.CreateEstimateIdParameter(),
                            helper.CreateParameter("Id", entity.Id), 
                        };

                    helper.ExecuteNonReaderStoredProcedure(
                            transaction,
                            "[dbo].[est_ExternalReportDBError_Delete]",
                            parameters);
                }
            }
        }

        #region Public ExternalReportDBConfigurations

        /// <summary>
        /// Removes one staged estimate from a given external report database. It runs a
        /// ReportStaging procedure over the estimate connection and passes the external database's
        /// Name. Both connection infos must be non-null; a staged id of 0 or below returns before
        /// any type check, validation or database call.
        /// </summary>
        public static void
            DeleteExternalReportEstimateStagedData(
                EstimateDBConnectionInfo estimateDBConnectionInfo,
                ExternalReportDBConnectionInfo externalReportDBConnectionInfo,
                Int32 stagedEstimateDataId)
        {
            if (estimateDBConnectionInfo == null)
            {
                throw new ArgumentNullException("estimateDBConnectionInfo");
            }

            if (externalReportDBConnectionInfo == null)
            {
                throw new ArgumentNullException("externalReportDBConnectionInfo");
            }

            if (stagedEstimateDataId <= 0)
            {
                return;
            }

            // Each connection's type is checked before ValidationCache.Validate, so an unsupported
            // type fails first with the formatted ArgumentException.
            VerifySupportedDBConnectionInfo(estimateDBConnectionInfo);
            ValidationCache.Validate(estimateDBConnectionInfo);

            VerifySupportedDBConnectionInfo(externalReportDBConnectionInfo);
            ValidationCache.Validate(externalReportDBConnectionInfo);

            // So that unsupported types of EstimateDBConnectionInfo (such as
            // ReportDesignDBConnectionInfo) will work.
            var helper = new SqlCrudHelper(estimateDBConnectionInfo);

            // The target database is identified only by name; the command itself runs over the
            // estimate connection.
            var parameters =
                new[]
                {
                    helper.CreateParameter("ExternalReportDatabaseName", externalReportDBConnectionInfo.Name),
                    helper.CreateParameter("StagingEstimateId", stagedEstimateDataId)
                };

            helper.ExecuteNonReaderStoredProcedure(
                    "[ReportStaging].[ReportStagingExternalReportEstimate_Delete]",
                    parameters);
        }

        /// <summary>
        /// Public read of every configuration with all sub-objects loaded. Estimate links whose
        /// estimate is not among the valid estimates are left out of each configuration's
        /// Estimates.
        /// </summary>
        public static ExternalReportDBConfigurationEntityCollection
            ReadExternalReportDBConfigurations(
                EstimateDBConnectionInfo connectionInfo)
        {
            var result =
                ReadExternalReportDBConfigurationsInternal(
                    connectionInfo,
                    true,   // Read SubObjects
                    false); // Filter Invalid Estimates

            return result;
        }

        #endregion

        #region IReportingService

        /// <summary>
        /// Stages report data for one estimate and returns the new staged id. The order matters:
        /// argument checks run first, then the estimate lock is confirmed, then the data is
        /// created. Only after the new id exists are the destination's older copies removed, so
        /// that the new copy can be excluded by its id.
        /// </summary>
        public int
            WriteStagedEstimateReportData(
                EstimateConnectionInfo connectionInfo,
                StageEstimateReportOptions options)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Pass null destination to check for generic support.
            if (options.DestinationDBConnectionInfo != null)
            {
                // Only a destination that is given is type-checked; with a null destination, this
                // check and its progress message are skipped.
                options.ReportProgress(Strings.ReportGenerationProgressVerifyingSupported);
                VerifySupportedDBConnectionInfo(options.DestinationDBConnectionInfo);
            }

            ValidationCache.Validate(connectionInfo);

            // Throws ArgumentException for options when the sort sequence hierarchy has errors;
            // this may read WBS definitions first.
            VerifySortSequenceElements(connectionInfo, options);

            options.ReportProgress(Strings.ReportGenerationProgressVerifyingEstimateLocked);
            // The strategy factory is disposed when the block ends, so the lock check has to run
            // inside it. The cast requires the factory to be a SqlServiceStrategyFactory and
            // throws InvalidCastException otherwise.
            using (IServiceStrategyFactory serviceStrategyFactory = connectionInfo.CreateServiceStrategyFactory())
            {
                var helper =
                    new SqlCrudHelper(
                        (SqlServiceStrategyFactory)serviceStrategyFactory,
                        connectionInfo);

                helper.ValidateEstimateLock();
            }

            Int32 id =
                ReportingServiceUtility.CreateRuntimeEstimateReportData(
                    connectionInfo,
                    options);

            // Some failures here are swallowed inside the helper, so the new id can be returned
            // even when old copies remain in the destination.
            DeleteExternalReportStagedDataExcept(options, connectionInfo, id);

            return id;
        }

        /// <summary>
        /// Removes one staged estimate from the ReportStaging schema of the given database. Ids of
        /// 0 or below return before any type check or validation.
        /// </summary>
        public void
            DeleteEstimateStagedData(
                EstimateDBConnectionInfo connectionInfo,
                Int32 stagedEstimateDataId)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (stagedEstimateDataId <= 0)
            {
                return;
            }

            VerifySupportedDBConnectionInfo(connectionInfo);
            ValidationCache.Validate(connectionInfo);

            // So that unsupported types of EstimateDBConnectionInfo (such as
            // ReportDesignDBConnectionInfo) will work.
            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("StagingEstimateId", stagedEstimateDataId)
                };

            helper.ExecuteNonReaderStoredProcedure(
                    "[ReportStaging].[ReportStagingEstimate_Delete]",
                    parameters);
        }

        /// <summary>
        /// Read the information for all currently staged Estimate data
        /// resident in the ReportStaging schema of the specified database.
        /// </summary>
        /// <param name="connectionInfo">
        /// The DBConnectionInfo object that specifies how to connect to the
        /// database that the ReportStaging database objects are in.
        /// </param>
        /// <returns>
        /// A collection of StagedEstimateReportInfo objects describing all
        /// currently staged Estimate data in the ReportStaging schema of the
        /// specified database.
        /// </returns>
        public
            StagedEstimateReportInfoCollection
            ReadStagedEstimateDataInfo(
                DBConnectionInfo connectionInfo)
        {
            // Null fails at once; the type check and validation follow before the database is
            // read.
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            VerifySupportedDBConnectionInfo(connectionInfo);
            ValidationCache.Validate(connectionInfo);

            var result = new StagedEstimateReportInfoCollection();

            // So that unsupported types of DBConnectionInfo (such as
            // ReportDesignDBConnectionInfo) will work.
            var helper = new SqlCrudHelper(connectionInfo);

            // Runs the select procedure with no parameters and maps each row with
            // ReadStagedEstimateReportInfo into result, which stays empty when there are no rows.
            helper.ReadMultipleFromStoredProcedure(
                    "[ReportStaging].[ReportStagingEstimate_Select]",
                    null,
                    result,
                    (reader) => ReadStagedEstimateReportInfo(reader));

            return result;
        }

        #endregion

        #region Internal ReadStagedEstimateDataInfo*

        /// <summary>
        /// Returns every staged entry in the database whose global data source id equals
        /// estimateId. Guid.Empty returns an empty collection before any type check or validation.
        /// DeleteExternalReportStagedDataExcept uses this to find older copies of an estimate.
        /// </summary>
        internal
            static
            StagedEstimateReportInfoCollection
            ReadStagedEstimateDataInfoByEstimateGlobalDataSourceId(
                DBConnectionInfo connectionInfo,
                Guid estimateId)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (estimateId == Guid.Empty)
            {
                return new StagedEstimateReportInfoCollection();
            }

            VerifySupportedDBConnectionInfo(connectionInfo);
            ValidationCache.Validate(connectionInfo);

            var result = new StagedEstimateReportInfoCollection();

            // So that unsupported types of DBConnectionInfo (such as
            // ReportDesignDBConnectionInfo) will work.
            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("EstimateGlobalDataSourceId", estimateId)
                };

            helper.ReadMultipleFromStoredProcedure(
                    "[ReportStaging].[ReportStagingEstimate_SelectByEstimateGlobalDataSourceId]",
                    parameters,
                    result,
                    (reader) => ReadStagedEstimateReportInfo(reader));

            return result;
        }

        /// <summary>
        /// Reads the staged entry for one integer estimate id. An id of 0 or below returns null
        /// before any type check or database access; otherwise the result is whatever
        /// ReadSingleFromStoredProcedure returns for the mapped row.
        /// </summary>
        internal static StagedEstimateReportInfo ReadStagedEstimateDataInfoByEstimateId(DBConnectionInfo connectionInfo,
                                                                                        Int32 estimateId)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (estimateId <= 0)
            {
                return null;
            }

            VerifySupportedDBConnectionInfo(connectionInfo);
            ValidationCache.Validate(connectionInfo);

            // So that unsupported types of DBConnectionInfo (such as
            // ReportDesignDBConnectionInfo) will work.
            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("EstimateId", estimateId)
                };

            StagedEstimateReportInfo result =
                    helper
                        .ReadSingleFromStoredProcedure(
                            "[ReportStaging].[ReportStagingEstimate_SelectByEstimateId]",
                            parameters,
                            (reader) => ReadStagedEstimateReportInfo(reader));

            return result;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns an empty string when the grouping hierarchy is valid, otherwise one message that
        /// lists every problem. It does not throw for invalid input; VerifySortSequenceElements
        /// turns a non-empty result into an exception.
        /// </summary>
        internal static string
            TryValidateSortSequenceElements(
                EstimateConnectionInfo connectionInfo,
                StageEstimateReportOptions options)
        {
            // An empty hierarchy is valid and needs no database read.
            if (options.ItemSequenceGroupingHierarchy.Count == 0)
            {
                return string.Empty;
            }

            // WBS definitions are needed only when some element has a WbsIndex; otherwise null is
            // passed to the validator and no progress is reported.
            Boolean dbReadRequired =
                options.ItemSequenceGroupingHierarchy.Any(e => e.WbsIndex.HasValue);

            WbsDefinitionEntityCollection wbsDefinitions = null;

            if (dbReadRequired)
            {
                options.ReportProgress(Strings.ReportGenerationProgressVerifyingSortSequence);

                var wbsService = new WbsService(connectionInfo);
                wbsDefinitions = wbsService.ReadWbsDefinitions();
            }

            var errorMessages =
                SpreadsheetSequenceGroupingElement.GetElementsValidationErrors(
                    options.ItemSequenceGroupingHierarchy,
                    wbsDefinitions);

            if (errorMessages.Count == 0)
            {
                return string.Empty;
            }

            // The message starts with the resource header on its own line, followed by one line
            // per error. For example, two errors give three lines, each ending in a newline.
            var errorMessageBuilder =
                new StringBuilder(Strings.WriteStagedEstimateReportDataInvalidItemSortSequenceErrorMsg);
            errorMessageBuilder.AppendLine();

            foreach (string errorMessage in errorMessages)
            {
                errorMessageBuilder.AppendLine(errorMessage);
            }

            return errorMessageBuilder.ToString();
        }

        /// <summary>
        /// Loads the read access rows for one configuration through the by-configuration procedure.
        /// This helper only builds the ExternalReportDBConfigurationId parameter; the general
        /// overload creates its own SqlCrudHelper to run the query.
        /// </summary>
        internal static void SetUserReadAccess(EstimateDBConnectionInfo connectionInfo, ExternalReportDBConfigurationEntity entity)
        {
            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("ExternalReportDBConfigurationId", entity.Id)
                };

            SetUserReadAccess(
                connectionInfo,
                "[dbo].[est_ExternalReportDBUserReadAccess_SelectByConfigurationId]",
                parameters,
                new[]
                {
                    entity
                });
        }

        /// <summary>
        /// Loads the estimate links for one configuration and passes false, so links whose estimate
        /// is not among the valid estimates are dropped.
        /// </summary>
        internal static void SetEstimates(EstimateDBConnectionInfo connectionInfo, ExternalReportDBConfigurationEntity entity)
        {
            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("ExternalReportDBConfigurationId", entity.Id)
                };

            SetEstimates(
                connectionInfo,
                false,
                "[dbo].[est_ExternalReportDBEstimate_SelectByConfigurationId]",
                parameters,
                new[]
                {
                    entity
                });
        }

        /// <summary>
        /// Loads the errors for one configuration; wrapping the entity in an array lets the general
        /// overload assign the rows by entity.Id.
        /// </summary>
        internal static void SetErrors(EstimateDBConnectionInfo connectionInfo, ExternalReportDBConfigurationEntity entity)
        {
            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("ExternalReportDBConfigurationId", entity.Id)
                };

            SetErrors(
                connectionInfo,
                "[dbo].[est_ExternalReportDBError_SelectByConfigurationId]",
                parameters,
                 new[]
                 {
                     entity
                 });
        }

        /// <summary>
        /// Reads all configurations, each tagged with the connection it was read through, and can
        /// fill their sub-objects. Each Set call runs one unfiltered query over all configurations
        /// and hands out the rows by configuration id, so four extra reads serve any number of
        /// configurations.
        /// </summary>
        internal static ExternalReportDBConfigurationEntityCollection
            ReadExternalReportDBConfigurationsInternal(
                EstimateDBConnectionInfo connectionInfo,
                Boolean includeSubObjects,
                Boolean includeInvalidEstimates)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            ValidationCache.Validate(connectionInfo);

            var result = new ExternalReportDBConfigurationEntityCollection();

            var helper = new SqlCrudHelper(connectionInfo);

            helper.ReadMultipleFromStoredProcedure(
                    "[dbo].[est_ExternalReportDBConfiguration_Select]",
                    null,
                    result,
                    reader => ReadExternalReportDBConfigurationEntity(connectionInfo, reader));

            // Skipped when the result is empty, which saves four queries that could attach
            // nothing.
            if (includeSubObjects && result.Count > 0)
            {
                SetUserConversionSystems(connectionInfo, result);
                SetUserReadAccess(connectionInfo, result);
                SetEstimates(connectionInfo, includeInvalidEstimates, result);
                SetErrors(connectionInfo, result);
            }

            return result;
        }

        /// <summary>
        /// Fetches one configuration by unique id; Guid.Empty returns null before validation. When
        /// a configuration is found, its sub-objects are filled through the by-configuration
        /// procedures and only valid estimates are kept.
        /// </summary>
        internal static ExternalReportDBConfigurationEntity
            ReadExternalReportDBConfigurationByUniqueId(
                EstimateDBConnectionInfo connectionInfo,
                Guid uniqueId)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (uniqueId == Guid.Empty)
            {
                return null;
            }

            ValidationCache.Validate(connectionInfo);

            var helper = new SqlCrudHelper(connectionInfo);

            var parameters =
                new[]
                {
                    helper.CreateParameter("UniqueId", uniqueId)
                };

            ExternalReportDBConfigurationEntity result =
                helper.ReadSingleFromStoredProcedure(
                        "[dbo].[est_ExternalReportDBConfiguration_SelectByUniqueId]",
                        parameters,
                        reader => ReadExternalReportDBConfigurationEntity(connectionInfo, reader));

            if (result != null)
            {
                // SetUserConversionSystems takes an IList, so the single entity is wrapped in an
                // array.
                var collection = new[] { result };
                SetUserConversionSystems(connectionInfo, collection);
                SetUserReadAccess(connectionInfo, result);
                SetEstimates(connectionInfo, result);
                SetErrors(connectionInfo, result);
            }

            return result;
        }

        /// <summary>
        /// Brings the data reader role membership of a configuration's external report database in
        /// line with its UsersReadAccess list. Nothing happens when the configuration has no
        /// ConnectionInfo, or when no database named ExternalReportDBName exists on the instance
        /// (compared ignoring case).
        /// </summary>
        internal static void UpdateUserReadAccess(ExternalReportDBConfigurationEntity configurationEntity)
        {
            if (configurationEntity == null)
            {
                throw new ArgumentNullException("configurationEntity");
            }

            var connectionInfo = configurationEntity.ConnectionInfo;
            if (connectionInfo == null)
            {
                return;
            }

            var databaseService =
                new DBService(connectionInfo.InstanceConnectionInfo);
            if (!databaseService.DBExists(
                configurationEntity.ExternalReportDBName,
                StringCaseComparison.IgnoreCase))
            {
                return;
            }

            var securityService = new SecurityService(connectionInfo);

            // Maps each instance user name, ignoring case, to true when the user is disabled or
            // broken. ToDictionary throws ArgumentException if two names differ only by case.
            var instanceUsersByName =
                securityService
                    .ReadUsers()
                    .ToDictionary(
                        e => e.Name,
                        e => e.Disabled || e.CurrentValues.Broken,
                        StringComparer.OrdinalIgnoreCase);

            // This helper and every later role change work against the external report database,
            // not the estimate database.
            var helper = new SqlCrudHelper(configurationEntity.ExternalReportDBConnectionInfo);
            // The current effective members of the role, including users who are members through
            // nested roles.
            ISet<String> externalDBInstanceUsers = ReadUsersWithReadAccess(helper);

            // Linked names, ignoring case, so entries in UsersReadAccess that repeat a name
            // collapse to one.
            var estimateLinkedUsers =
                configurationEntity
                    .UsersReadAccess
                    .Select(e => e.CurrentValues.UserName)
                    .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Grant pass: a linked user is given access only if known on the instance, neither
            // disabled nor broken, not already an effective member, and matched by a server login.
            // Any user that fails one of these tests is skipped quietly.
            foreach (var estimateLinkedUser in estimateLinkedUsers)
            {
                Boolean isInstanceUserDisabledOrBroken;
                if (instanceUsersByName.TryGetValue(estimateLinkedUser, out isInstanceUserDisabledOrBroken))
                {
                    if (!isInstanceUserDisabledOrBroken)
                    {
                        if (!externalDBInstanceUsers.Contains(estimateLinkedUser))
                        {
                            // Looks up the login with the server's own casing, so the database
                            // user that is created and the role member that is added carry exactly
                            // that name.
                            String casedLoginName = GetCasedLoginName(helper, estimateLinkedUser);

                            if (!String.IsNullOrEmpty(casedLoginName))
                            {
                                // If the user doesn't exist in the external report database ...
                                DbParameter[] parameters =
                                    {
                                        helper.CreateParameter("UserName", casedLoginName),
                                    };

                                // Creates a database user for the login only when no principal has
                                // the same name ignoring case. QUOTENAME wraps the name because
                                // CREATE USER takes an identifier, not a parameter.
                                helper.ExecuteNonReaderCommandText(
@"
IF (NOT EXISTS(SELECT 1 FROM [sys].[database_principals] WHERE UPPER([name]) = UPPER(@UserName)))
BEGIN
    DECLARE @Statement NVARCHAR(MAX) = N'';
    SET @Statement = N'CREATE USER ' + QUOTENAME(@UserName) + N' FOR LOGIN ' + QUOTENAME(@UserName) + N';';
    EXECUTE sp_executesql @Statement;
END",
                                    parameters);

                                // ... add the user as member of role SageDataReader.
                                SqlUtilities.AddRoleMember(
                                    configurationEntity.ExternalReportDBConnectionInfo,
                                    "SageDataReader",
                                    casedLoginName);
                            }
                        }
                    }
                }
            } // end: foreach estimateLinkedUser

            // Revoke pass: a role member loses membership only when its name is a known instance
            // user that is no longer linked. Members unknown to the instance stay, and linked
            // users that are disabled or broken are neither added nor removed.
            foreach (var externalDBInstanceUser in externalDBInstanceUsers)
            {
                if (instanceUsersByName.ContainsKey(externalDBInstanceUser) &&
                    !estimateLinkedUsers.Contains(externalDBInstanceUser))
                {
                    // The user name is read back from the external database so the role change
                    // uses the name stored there; an empty result skips the drop.
                    String casedLoginName =
                        SqlUtilities.ReadUserName(configurationEntity.ExternalReportDBConnectionInfo, externalDBInstanceUser);
                    if (!String.IsNullOrEmpty(casedLoginName))
                    {
                        SqlUtilities.DropRoleMember(
                            configurationEntity.ExternalReportDBConnectionInfo,
                            "SageDataReader",
                            casedLoginName);
                    }
                }
            } // end: foreach externalDBInstanceUser
        }

        /// <summary>
        /// Removes the given users from every configuration's external report database and marks
        /// their read access rows for deletion. The configurations come from
        /// ReadExternalReportDBConfigurations, so each has its UsersReadAccess loaded.
        /// </summary>
        internal static void
            DropUsersFromExternalReportDatabases(
                EstimateDBConnectionInfo connectionInfo,
                ICollection<String> userNames)
        {
            // Mark the user read access entities deleted via the EstimateDBService ...
            var estimateDBService = new EstimateDBService(connectionInfo);
            // One DBService and one EstimateDBService serve every configuration in the loop.
            var databaseService = new DBService(connectionInfo.InstanceConnectionInfo);

            // Drop the users from the external report databases themselves.
            foreach (var configuration in ReadExternalReportDBConfigurations(connectionInfo))
            {
                // Existence is checked once per configuration; it decides both whether DROP USER
                // runs and how the marked rows are saved.
                Boolean databaseExists =
                    databaseService.DBExists(configuration.ExternalReportDBName, StringCaseComparison.IgnoreCase);
                // Indexes read access rows by user name ignoring case. When two rows share a name,
                // only the first is kept and so only that one is marked below.
                var userReadAccessByName =
                    new Dictionary<String, ExternalReportDBUserReadAccessEntity>(
                        configuration.UsersReadAccess.Count,
                        StringComparer.OrdinalIgnoreCase);
                foreach (ExternalReportDBUserReadAccessEntity userReadAccess in configuration.UsersReadAccess)
                {
                    if (!userReadAccessByName.ContainsKey(userReadAccess.CurrentValues.UserName))
                    {
                        userReadAccessByName.Add(userReadAccess.CurrentValues.UserName, userReadAccess);
                    }
                }

                var crudHelper = new SqlCrudHelper(configuration.ExternalReportDBConnectionInfo);

                foreach (String userName in userNames)
                {
                    if (databaseExists)
                    {
                        // Drop the user from the external report database ...
                        DbParameter[] parameters =
                            {
                                crudHelper.CreateParameter("UserName", userName),
                            };

                        // Drops the database user only if a principal with the name exists
                        // (compared ignoring case), so names absent from this database are skipped
                        // without error.
                        crudHelper.ExecuteNonReaderCommandText(
@"
IF (EXISTS(SELECT 1 FROM [sys].[database_principals] WHERE UPPER([name]) = UPPER(@UserName)))
BEGIN
    DECLARE @Statement NVARCHAR(MAX) = N'DROP USER ' + QUOTENAME(@UserName) + N';';
    EXECUTE sp_executesql @Statement;
END",
                            parameters);
                    }

                    // ... mark the user read access for this estimate deleted.
                    ExternalReportDBUserReadAccessEntity userReadAccessToDelete;
                    if (userReadAccessByName.TryGetValue(userName, out userReadAccessToDelete))
                    {
                        // Marking happens whether or not the database exists; only the way the
                        // change is saved differs.
                        userReadAccessToDelete.EntityState = EntityState.DeletePending;
                        if (databaseExists)
                        {
                            // With the database present, each marked row is written on its own
                            // right away.
                            estimateDBService.WriteEntity(userReadAccessToDelete);
                        }
                    }
                }

                // When the database is missing, the marked rows are not written one by one; the
                // configuration is written once instead, and its UsersReadAccess holds them.
                if (!databaseExists)
                {
                    // Update configuration entity instead.
                    estimateDBService.WriteEntity(configuration);
                }
            }
        }

        /// <summary>
        /// Returns the first name of the form ExternalEstimate1, ExternalEstimate2 and so on that
        /// no database on the instance uses, compared ignoring case. For example, with
        /// ExternalEstimate1 and externalestimate2 present it returns ExternalEstimate3.
        /// </summary>
        internal static String ReadNextDefaultExternalReportConfigurationDBName(EstimateDBConnectionInfo connectionInfo)
        {
            var helper = new DBService(connectionInfo.InstanceConnectionInfo);
            var allDBNames = new HashSet<String>(helper.ReadDBNames(), StringComparer.OrdinalIgnoreCase);

            for (Int32 index = 1; index < Int32.MaxValue; ++index)
            {
                var defaultName = String.Concat("ExternalEstimate", index.ToString());
                if (!allDBNames.Contains(defaultName))
                {
                    return defaultName;
                }
            }

            // Reached only if every numbered name up to Int32.MaxValue - 1 is taken.
            return "ExternalEstimate";
        }

        /// <summary>
        /// Asks the estimate database for the next default name for namePrefix, which is sent as a
        /// parameter of size 128. A null or DBNull scalar comes back from Convert.ToString as an
        /// empty string.
        /// </summary>
        internal static String ReadNextDefaultExternalReportDBName(EstimateDBConnectionInfo connectionInfo, String namePrefix)
        {
            var helper = new SqlCrudHelper(connectionInfo);
            var parameters =
                new[]
                {
                    helper.CreateParameter("NamePrefix", namePrefix, 128),
                };
            var result =
                Convert.ToString(
                    helper.ReadScalarFromStoredProcedure(
                        "[dbo].[est_NextDefaultExternalReportDBName]",
                        parameters),
                    CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Finds the server login whose name matches ignoring case and returns it as the server
        /// stores it. For example, input in upper case returns the stored mixed-case login name.
        /// </summary>
        private static String GetCasedLoginName(SqlCrudHelper helper, String name)
        {
            DbParameter[] parameters =
                {
                    helper.CreateParameter("Name", name),
                };

            var loginNameValue =
                helper.ReadScalarFromCommandText(
@"SELECT SUSER_SNAME([sid]) FROM [sys].[server_principals] WHERE UPPER(SUSER_SNAME([sid])) = UPPER(@Name)",
                    parameters);

            // A missing login gives an empty string.
            return (loginNameValue as String) ?? String.Empty;
        }

        /// <summary>
        /// Returns the names of database users of type U or S that belong to the data reader role,
        /// either directly or through nested roles, in a set that ignores case.
        /// </summary>
        private static ISet<String> ReadUsersWithReadAccess(SqlCrudHelper crudHelper)
        {
            // The script walks role membership one generation at a time. Generation 0 is the role
            // itself; each pass adds the members of the principals found in the previous pass and
            // keeps the top role in RoleId, stopping when a pass adds no rows. The role's own row
            // is then removed, and duplicates collapse by copying distinct Id and RoleId pairs as
            // generation 1 and deleting generation 0. For example, member role X containing user
            // U1 yields rows for X and U1, and the final join keeps only U1.
            const String commandText =
@"
SET NOCOUNT OFF;

CREATE TABLE #RoleMemberIds
(
    [Id] INT NOT NULL,
    [RoleId] INT NULL,
    [SubRoleId] INT NULL,
    [Generation] INT NULL
);

INSERT INTO #RoleMemberIds
(
    [Id],
    [RoleId],
    [SubRoleId],
    [Generation]
)
SELECT
    p.[principal_id],
    p.[principal_id],
    p.[principal_id],
    0
FROM
    [sys].[database_principals] AS p
WHERE
    p.[type] = N'R' AND
    p.[name] = N'SageDataReader';

DECLARE @Generation INT = 0;
WHILE (1 = 1)
BEGIN
    INSERT INTO #RoleMemberIds
    (
        [Id],
        [RoleId],
        [SubRoleId],
        [Generation]
    )
    SELECT
        m.[member_principal_id],
        t.[RoleId],
        m.[role_principal_id],
        @Generation + 1
    FROM
        [sys].[database_role_members] AS m
    INNER JOIN #RoleMemberIds AS t ON
        m.[role_principal_id] = t.[Id]
    WHERE
        t.[Generation] = @Generation;

    IF (@@ROWCOUNT <= 0)
    BEGIN
        BREAK;
    END

    SET @Generation = @Generation + 1;
END

DELETE
    #RoleMemberIds
WHERE
    [Id] IN
    (
        SELECT
            p.[principal_id]
        FROM
            [sys].[database_principals] AS p
        WHERE
            p.[type] = 'R' AND
            p.[name] = N'SageDataReader'
    );

UPDATE #RoleMemberIds SET
    [Generation] = 0;

INSERT INTO #RoleMemberIds
(
    [Id],
    [RoleId],
    [Generation]
)
SELECT DISTINCT
    [Id],
    [RoleId],
    1
FROM
    #RoleMemberIds;

DELETE #RoleMemberIds
WHERE
    [Generation] = 0;

SELECT
    p2.[name]
FROM
    [sys].[database_principals] AS rl
INNER JOIN #RoleMemberIds AS t ON
    t.[RoleId] = rl.[principal_id]
INNER JOIN [sys].[database_principals] AS p2 ON
    p2.[principal_id] = t.[Id] AND
    (p2.[type] = N'U' OR p2.[type] = N'S')
WHERE
    rl.[type] = 'R' AND
    rl.[name] = N'SageDataReader'
ORDER BY
    p2.[name];

DROP TABLE #RoleMemberIds;
";

            var externalDBUsersReadAccess = new HashSet<String>(StringComparer.OrdinalIgnoreCase);
            // Reads column 0 of each row into the set, which merges names that differ only by
            // case.
            crudHelper.ReadMultipleFromCommandText(
                    commandText,
                    null,
                    externalDBUsersReadAccess,
                    reader => reader.GetString(0));
            return externalDBUsersReadAccess;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns the text from TryValidateSortSequenceElements into an ArgumentException for
        /// options; an empty string means valid and the method just returns.
        /// </summary>
        private static void VerifySortSequenceElements(
                EstimateConnectionInfo connectionInfo,
                StageEstimateReportOptions options)
        {
            string error = TryValidateSortSequenceElements(connectionInfo, options);

            if (error.Length > 0)
            {
                throw new ArgumentException(error, "options");
            }
        }

        /// <summary>
        /// Maps one staged-estimate row: column 0 is the id, 1 the name, 2 the staged time, 3 the
        /// state (an integer cast to StagedEstimateReportState) and 4 an optional global data
        /// source id.
        /// </summary>
        private static StagedEstimateReportInfo
            ReadStagedEstimateReportInfo(
                IDataRecord reader)
        {
            DateTime stagedAt = reader.GetDateTime(2);
            // A time read without a kind is stamped as UTC rather than converted, so its clock
            // value stays the same.
            if (stagedAt.Kind == DateTimeKind.Unspecified)
            {
                stagedAt = DateTime.SpecifyKind(stagedAt, DateTimeKind.Utc);
            }

            var result =
                new StagedEstimateReportInfo
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        StagedAt = stagedAt,
                        StagedEstimateReportState = (StagedEstimateReportState)reader.GetInt32(3)
                    };

            // GlobalDataSourceId keeps its default value when column 4 is DBNull.
            if (!reader.IsDBNull(4))
            {
                result.GlobalDataSourceId = reader.GetGuid(4);
            }

            return result;
        }

        /// <summary>
        /// Builds a configuration marked Unchanged from the row and stores the connection it was
        /// read through; UpdateUserReadAccess depends on that ConnectionInfo.
        /// </summary>
        private static ExternalReportDBConfigurationEntity
            ReadExternalReportDBConfigurationEntity(
                EstimateDBConnectionInfo connectionInfo,
                IDataRecord reader)
        {
            var currentValues = ExternalReportDBConfigurationValues.EstimateDBRead(reader);

            var entity =
                new ExternalReportDBConfigurationEntity(currentValues, EntityState.Unchanged)
                    {
                        ConnectionInfo = connectionInfo
                    };

            return entity;
        }

        /// <summary>
        /// Attaches the unit conversion system named by each configuration. All returns true for an
        /// empty list too, so an empty input, or one with no names, returns before any database
        /// read.
        /// </summary>
        private static void SetUserConversionSystems(
            EstimateDBConnectionInfo connectionInfo,
            IList<ExternalReportDBConfigurationEntity> entities)
        {
            if (entities.All(e => String.IsNullOrEmpty(e.DefaultEstimateGenerationCustomUnitConversionSystemName)))
            {
                return;
            }

            // ReadWithAll is set on the read options before the conversion systems are read.
            EstimateDBService estimateDBService =
                new EstimateDBService(connectionInfo)
                {
                    ReadOptions = new EntityReadOptions
                    {
                        ReadWithAll = true
                    }
                };

            var unitConversionSystems = estimateDBService.ReadUnitConversionSystems();
            var unitConversionSystemByName = unitConversionSystems.ToDictionarySetCapacity(e => e.Name);

            foreach (var entity in entities)
            {
                UnitConversionSystemEntity unitConversionSystem;
                // Configurations whose name matches no system keep the property as it was.
                if (entity.DefaultEstimateGenerationCustomUnitConversionSystemName != null &&
                    unitConversionSystemByName.TryGetValue(
                    entity.DefaultEstimateGenerationCustomUnitConversionSystemName,
                    out unitConversionSystem))
                {
                    entity.DefaultEstimateGenerationCustomUnitConversionSystem = unitConversionSystem;
                }
            }
        }

        /// <summary>
        /// The overloads below pass a null parameter list and so read rows for every configuration;
        /// the internal overloads above pass a single configuration id instead.
        /// </summary>
        private static void SetUserReadAccess(
            EstimateDBConnectionInfo connectionInfo,
            ICollection<ExternalReportDBConfigurationEntity> entities)
        {
            SetUserReadAccess(
                connectionInfo,
                "[dbo].[est_ExternalReportDBUserReadAccess_Select]",
                null,
                entities);
        }

        private static void SetEstimates(
            EstimateDBConnectionInfo connectionInfo,
            Boolean includeInvalidEstimates,
            ICollection<ExternalReportDBConfigurationEntity> entities)
        {
            SetEstimates(
                connectionInfo,
                includeInvalidEstimates,
                "[dbo].[est_ExternalReportDBEstimate_Select]",
                null,
                entities);
        }

        private static void SetErrors(
            EstimateDBConnectionInfo connectionInfo,
            ICollection<ExternalReportDBConfigurationEntity> entities)
        {
            SetErrors(
                connectionInfo,
                "[dbo].[est_ExternalReportDBError_Select]",
                null,
                entities);
        }

        /// <summary>
        /// Reads read access rows with the given procedure, links each one to its security user,
        /// groups the rows by configuration id and gives every entity a collection. Rows whose
        /// configuration id belongs to none of the entities are read but attached to nothing.
        /// </summary>
        private static void SetUserReadAccess(
                EstimateDBConnectionInfo connectionInfo,
                String usersReadAccessSelectStoredProcName,
                IEnumerable<DbParameter> parameters,
                ICollection<ExternalReportDBConfigurationEntity> entities)
        {
            var externalReportDBUsersReadAccessEntities =
                new ExternalReportDBUserReadAccessEntityCollection();

            var helper = new SqlCrudHelper(connectionInfo);

            helper.ReadMultipleFromStoredProcedure(
                    usersReadAccessSelectStoredProcName,
                    parameters,
                    externalReportDBUsersReadAccessEntities,
                    reader => ReadExternalReportDBUserReadAccessEntity(reader));

            var eraDBUsersReadAccessEntitiesByConfigurationId =
                new Dictionary<Int32, ExternalReportDBUserReadAccessEntityCollection>();
            // The user list is read only when there is at least one row.
            if (externalReportDBUsersReadAccessEntities.Count > 0)
            {
                var usersByName = ReadUsers(connectionInfo);

                // Set User for each read access entity whose user exists.
                foreach (var erDBUsersReadAccessEntity in externalReportDBUsersReadAccessEntities)
                {
                    SecurityUserEntity user;
                    // Rows whose UserName matches no security user keep User unset but are still
                    // grouped.
                    if (usersByName.TryGetValue(erDBUsersReadAccessEntity.CurrentValues.UserName, out user))
                    {
                        erDBUsersReadAccessEntity.User = user;
                    }

                    // Sort each read access entity by configuration.
                    var configurationId = erDBUsersReadAccessEntity.CurrentValues.ExternalReportDBConfigurationId;

                    ExternalReportDBUserReadAccessEntityCollection sortedChildEntities;
                    if (!eraDBUsersReadAccessEntitiesByConfigurationId.TryGetValue(
                        configurationId,
                        out sortedChildEntities))
                    {
                        sortedChildEntities = new ExternalReportDBUserReadAccessEntityCollection();
                        eraDBUsersReadAccessEntitiesByConfigurationId.Add(
                            configurationId,
                            sortedChildEntities);
                    }

                    sortedChildEntities.Add(erDBUsersReadAccessEntity);
                }
            }

            foreach (var entity in entities)
            {
                ExternalReportDBUserReadAccessEntityCollection children;
                // Every entity ends up with a non-null collection, empty when it had no rows,
                // which replaces any earlier value.
                if (!eraDBUsersReadAccessEntitiesByConfigurationId.TryGetValue(entity.Id, out children))
                {
                    // Ensure for each entity and ERA.
                    children = new ExternalReportDBUserReadAccessEntityCollection();
                }

                entity.UsersReadAccess = children;
            }
        }

        /// <summary>
        /// Indexes security users by name ignoring case; Add throws ArgumentException if two users
        /// differ only by case.
        /// </summary>
        private static Dictionary<String, SecurityUserEntity> ReadUsers(EstimateDBConnectionInfo connectionInfo)
        {
            var securityService = new SecurityService(connectionInfo);

            var allUsers = securityService.ReadUsers();
            var usersByName = new Dictionary<String, SecurityUserEntity>(
                allUsers.Count,
                StringComparer.OrdinalIgnoreCase);
            foreach (var securityUser in allUsers)
            {
                usersByName.Add(securityUser.Name, securityUser);
            }

            return usersByName;
        }

        /// <summary>
        /// Reads either all estimates or only the valid ones, keyed by ConnectionInfo.Identity,
        /// which SetEstimates matches against each link's EstimateId.
        /// </summary>
        private static Dictionary<Int32, EstimateInfo> ReadEstimatesInfo(
            EstimateDBConnectionInfo connectionInfo,
            Boolean includeInvalidEstimates)
        {
            var estimateService = new EstimateDBService(connectionInfo);
            var estimateInfos =
                includeInvalidEstimates ? estimateService.ReadEstimatesInfo() : estimateService.ReadValidEstimatesInfo();
            return estimateInfos.ToDictionarySetCapacity(e => e.ConnectionInfo.Identity);
        }

        /// <summary>
        /// Groups the rows the same way as the read access overload, but a link is attached only
        /// when its EstimateId is in the estimate info map. With includeInvalidEstimates false,
        /// links to invalid or unknown estimates disappear from Estimates.
        /// </summary>
        private static void SetEstimates(
            EstimateDBConnectionInfo connectionInfo,
            Boolean includeInvalidEstimates,
            String estimatesSelectStoredProcName,
            IEnumerable<DbParameter> parameters,
            ICollection<ExternalReportDBConfigurationEntity> entities)
        {
            var externalReportDBEstimateEntities =
                new ExternalReportDBEstimateEntityCollection();

            var helper = new SqlCrudHelper(connectionInfo);

            helper.ReadMultipleFromStoredProcedure(
                    estimatesSelectStoredProcName,
                    parameters,
                    externalReportDBEstimateEntities,
                    reader => ReadExternalReportDBEstimateEntity(reader));

            var eraDbEstimateEntitiesByConfigurationId =
                new Dictionary<Int32, ExternalReportDBEstimateEntityCollection>();
            if (externalReportDBEstimateEntities.Count > 0)
            {
                var estimatesInfo = ReadEstimatesInfo(connectionInfo, includeInvalidEstimates);

                // Set EstimateConnectionInfo for each external report estimate whose
                // DBEstimateConnectionInfo can be set (based upon estimate identity).
                foreach (var erDbEstimateEntity in externalReportDBEstimateEntities)
                {
                    EstimateInfo estimateInfo;
                    // On a miss, TryGetValue sets estimateInfo to null, and the check that follows
                    // uses this to drop the row.
                    if (estimatesInfo.TryGetValue(erDbEstimateEntity.CurrentValues.EstimateId, out estimateInfo))
                    {
                        erDbEstimateEntity.EstimateConnectionInfo = estimateInfo.ConnectionInfo;
                    }

                    // Sort each estimate entity by configuration.
                    if (estimateInfo != null)
                    {
                        var configurationId = erDbEstimateEntity.CurrentValues.ExternalReportDBConfigurationId;

                        ExternalReportDBEstimateEntityCollection sortedChildEntities;
                        if (!eraDbEstimateEntitiesByConfigurationId.TryGetValue(
                            configurationId,
                            out sortedChildEntities))
                        {
                            sortedChildEntities = new ExternalReportDBEstimateEntityCollection();
                            eraDbEstimateEntitiesByConfigurationId.Add(
                                configurationId,
                                sortedChildEntities);
                        }

                        sortedChildEntities.Add(erDbEstimateEntity);
                    }
                }
            }

            foreach (var entity in entities)
            {
                ExternalReportDBEstimateEntityCollection children;
                if (!eraDbEstimateEntitiesByConfigurationId.TryGetValue(entity.Id, out children))
                {
                    // Ensure for each entity and DBEstimate.
                    children = new ExternalReportDBEstimateEntityCollection();
                }

                entity.Estimates = children;
            }
        }

        /// <summary>
        /// Groups all error rows by configuration id with no further lookup and gives every entity
        /// a collection, empty when it has no errors.
        /// </summary>
        private static void SetErrors(
                EstimateDBConnectionInfo connectionInfo,
                String errorsSelectStoredProcName,
                IEnumerable<DbParameter> parameters,
                ICollection<ExternalReportDBConfigurationEntity> entities)
        {
            var externalReportDBErrorEntities =
                new ExternalReportDBErrorEntityCollection();

            var helper = new SqlCrudHelper(connectionInfo);

            helper.ReadMultipleFromStoredProcedure(
                    errorsSelectStoredProcName,
                    parameters,
                    externalReportDBErrorEntities,
                    reader => ReadExternalReportDBErrorEntity(reader));

            var errorEntitiesByConfigurationId =
                new Dictionary<Int32, ExternalReportDBErrorEntityCollection>();
            foreach (var erDBErrorEntity in externalReportDBErrorEntities)
            {
                // Sort each error entity by configuration.
                var configurationId = erDBErrorEntity.CurrentValues.ExternalReportDBConfigurationId;

                ExternalReportDBErrorEntityCollection sortedChildEntities;
                if (!errorEntitiesByConfigurationId.TryGetValue(
                    configurationId,
                    out sortedChildEntities))
                {
                    sortedChildEntities = new ExternalReportDBErrorEntityCollection();
                    errorEntitiesByConfigurationId.Add(
                        configurationId,
                        sortedChildEntities);
                }

                sortedChildEntities.Add(erDBErrorEntity);
            }

            foreach (var entity in entities)
            {
                ExternalReportDBErrorEntityCollection children;
                if (!errorEntitiesByConfigurationId.TryGetValue(entity.Id, out children))
                {
                    // Ensure for each entity and ERA.
                    children = new ExternalReportDBErrorEntityCollection();
                }

                entity.Errors = children;
            }
        }

        private static ExternalReportDBUserReadAccessEntity
            ReadExternalReportDBUserReadAccessEntity(
                IDataRecord reader)
        {
            // The row becomes a read access entity marked Unchanged; its User is set later by
            // SetUserReadAccess.
            var currentValues = ExternalReportDBUserReadAccessValues.EstimateDBRead(reader);

            // Do not set: DBError.ExternalReportDBConfiguration, DBError.User
            // (because these are lookup entities that are not execution path relevant).

            var entity =
                new ExternalReportDBUserReadAccessEntity(currentValues, EntityState.Unchanged);

            return entity;
        }

        private static ExternalReportDBEstimateEntity
            ReadExternalReportDBEstimateEntity(
                IDataRecord reader)
        {
            // The row becomes an estimate link marked Unchanged; its EstimateConnectionInfo is set
            // later by SetEstimates.
            var currentValues = ExternalReportDBEstimateValues.EstimateDBRead(reader);

            // Do not set: DBError.ExternalReportDBConfiguration, DBError.Estimate
            // (because these are lookup entities that are not execution path relevant).

            var entity =
                new ExternalReportDBEstimateEntity(currentValues, EntityState.Unchanged);

            return entity;
        }

        private static ExternalReportDBErrorEntity
            ReadExternalReportDBErrorEntity(
                IDataRecord reader)
        {
            var currentValues = ExternalReportDBErrorValues.EstimateDBRead(reader);

            // As with staged times, an occurrence time without a kind is stamped as UTC without
            // changing its value.
            if (currentValues.UtcOccurredAt.Kind == DateTimeKind.Unspecified)
            {
                currentValues.UtcOccurredAt = DateTime.SpecifyKind(currentValues.UtcOccurredAt, DateTimeKind.Utc);
            }

            // Do not set: DBError.ExternalReportDBConfiguration, DBError.Estimate
            // (because these are lookup entities that are not execution path relevant).

            var entity =
                new ExternalReportDBErrorEntity(currentValues, EntityState.Unchanged);

            return entity;
        }

        // These are the database connection information types that are compatible with the
        // EstimateDBService.
        private static void
            VerifySupportedDBConnectionInfo(
                DBConnectionInfo connectionInfo)
        {
            // Accepts the three listed types or any type derived from them, since the test uses
            // is. Callers check for null first. The message is filled with the actual type name
            // and the three accepted names.
            if (!(connectionInfo is EstimateDBConnectionInfo ||
                  connectionInfo is ReportDesignDBConnectionInfo ||
                  connectionInfo is ExternalReportDBConnectionInfo))
            {
                throw
                    new ArgumentException(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Strings.ReadStagedEstimateDataInfoInvalidDBType,
                            connectionInfo.GetType().Name,
                            "EstimateDBConnectionInfo",
                            "ReportDesignDBConnectionInfo",
                            "ExternalReportDBConnectionInfo"),
                            "connectionInfo");
            }
        }

        /// <summary>
        /// Removes every staged copy of this estimate from the destination except stagedId; nothing
        /// happens when no destination is set.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Objective is to handle all exceptions.")]
        private static void
            DeleteExternalReportStagedDataExcept(
                StageEstimateReportOptions options,
                EstimateConnectionInfo estimateConnectionInfo,
                Int32 stagedId)
        {
            var destinationDBConnectionInfo =
                options.DestinationDBConnectionInfo;

            if (destinationDBConnectionInfo != null)
            {
                // An exception for which ExceptionHelper.IsCatchableExceptionType returns true
                // ends the whole loop, so entries after the failing one are not tried; any other
                // exception propagates.
                try
                {
                    // Entries are found by the estimate's global id, and the just-staged id is
                    // excluded so only older copies remain. ToList builds the full list before any
                    // delete runs.
                    var destinationReports =
                        ReadStagedEstimateDataInfoByEstimateGlobalDataSourceId(
                            options.DestinationDBConnectionInfo,
                            estimateConnectionInfo.Id)
                            .Where(i => i.Id != stagedId)
                            .ToList();

                    // Progress is reported only when there is something to delete.
                    if (destinationReports.Count > 0)
                    {
                        options.ReportProgress(Strings.ReportGenerationProgressDeletingOldData);
                    }

                    foreach (StagedEstimateReportInfo destinationReport in destinationReports)
                    {
                        // A new copy is made for each entry and its command timeout is set to 0;
                        // the change is made on the object DeepCopy returns, not on
                        // estimateConnectionInfo.DBConnectionInfo itself.
                        EstimateDBConnectionInfo estimateDBConnectionInfoCopy =
                            estimateConnectionInfo.DBConnectionInfo.DeepCopy();
                        estimateDBConnectionInfoCopy.InstanceConnectionInfo.CommandTimeoutSeconds = 0;

                        DeleteExternalReportEstimateStagedData(
                            estimateDBConnectionInfoCopy,
                            destinationDBConnectionInfo,
                            destinationReport.Id);
                    }
                }
                catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
                {
                    // Swallow, failure to delete an old report should not prevent generation of the
                    // new report.  If it is undeletable it can be manually deleted later.
                }
            }
        }

        #endregion
    }
}
