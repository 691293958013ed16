/*
 * Reads one estimate's header info, cover page, totals, notes, addons, bid groups and other
 * estimate-wide rows from SQL Server, and copies, renames or re-branches that estimate. Most
 * methods run a named stored procedure with the estimate id from the helper. Each row goes to a
 * small factory that builds an entity marked Unchanged and stamps it with this strategy's
 * connection info and read options, so later reads on that entity reach the same estimate.
 * Collection reads start from a new empty collection, so no rows give an empty collection. Copy
 * and rename check the estimate lock before writing, and rename can skip that check.
 */
using System;
using System.Data;
using System.Data.Common;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
    /// <summary>
    /// The SQL Server strategy of <see cref="EstimateService"/>: reads an estimate's header
    /// rows and its estimate-wide lists, and copies, renames or moves the estimate. Every call
    /// sends the estimate id. The entity containers it returns read the rest lazily.
    /// </summary>
    internal sealed class SqlEstimateServiceStrategy : SqlDBServiceStrategyBase, IEstimateServiceStrategy
    {
        internal SqlEstimateServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, EntityReadCacheSet readCache)
            : base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
        {
        }

        /// <summary>
        /// The constructor takes only an EstimateConnectionInfo, so this cast of the base value
        /// holds for whatever was passed in. The new property hides the base one with the narrower
        /// type.
        /// </summary>
        internal new EstimateConnectionInfo ConnectionInfo => (EstimateConnectionInfo)base.ConnectionInfo;

        /// <summary>
        /// Only the headers are filled here, through ReadHeaderEntities. The other parts of the
        /// container are left unset.
        /// </summary>
        public EstimateEntities ReadEntities()
        {
            return new EstimateEntities
            {
                ConnectionInfo = ConnectionInfo,
                ReadOptions = ReadOptions,
                Headers = ReadHeaderEntities()
            };
        }

        public EstimateHeaderEntities ReadHeaderEntities()
        {
            // The estimate info comes from a separate estimate-database strategy, built from this
            // estimate's database connection and looked up by the estimate's Identity.
            return new EstimateHeaderEntities
            {
                ConnectionInfo = ConnectionInfo,
                ReadOptions = ReadOptions,
                EstimateInfo = ServiceStrategyFactory.CreateEstimateDBServiceStrategy(ConnectionInfo.DBConnectionInfo, ReadOptions)
                    .ReadEstimateInfo(ConnectionInfo.Identity)
            };
        }

        public CoverPageInfoEntity ReadCoverPageInfo()
        {
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.CoverPageSelectStoredProcName, EstimateIdParameters(),
                reader => ReadCoverPageInfoEntity(ConnectionInfo, ReadOptions, reader));
        }

        public ProjectInfoEntity ReadProjectInfo()
        {
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.ProjectInfoSelectStoredProcName, EstimateIdParameters(),
                reader => ReadProjectInfoEntity(ConnectionInfo, ReadOptions, reader));
        }

        public TotalsInfoEntity ReadTotalsInfo()
        {
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.TotalsSelectStoredProcName, EstimateIdParameters(),
                reader => ReadTotalsInfoEntity(ConnectionInfo, ReadOptions, reader));
        }

        public TotalsInfoEntity ReadTotalsInfoStoredOnly()
        {
            // This differs from ReadTotalsInfo in both the procedure and the column reader
            // (_TotalsValues rather than _TotalsViewValues), so the two calls can fill
            // TotalsInfoEntity differently for the same estimate.
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.TotalsSelectOnlyStoredStoredProcName, EstimateIdParameters(),
                reader => ReadTotalsInfoStoredOnlyEntity(ConnectionInfo, ReadOptions, reader));
        }

        public NextItemSequenceNumberEntity ReadNextItemSequenceNumber()
        {
            // The next sequence number is the first column of the single row, read as an int.
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.EstimateSelectNextItemSequenceNumberStoredProcName, EstimateIdParameters(),
                reader => new NextItemSequenceNumberEntity { NextItemSequenceNumber = reader.GetInt32(0), ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
        }

        public NamedNoteEntityCollection ReadNamedNotes()
        {
            var result = new NamedNoteEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.NamedNoteSelectStoredProcName, EstimateIdParameters(), result,
                reader => ReadNamedNote(ConnectionInfo, ReadOptions, reader));
            return result;
        }

        public EstimateAddonEntityCollection ReadAddons()
        {
            var result = new EstimateAddonEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.AddonSelectStoredProcName, EstimateIdParameters(), result, ReadAddon);
            // Related bond entities are read once the whole list is loaded, so the call is given
            // every addon at once.
            ReadRelatedAddonBondEntities(result);
            return result;
        }

        public EstimateAddonEntity ReadAddonByNumber(int number)
        {
            // Looked up by estimate id plus addon number. When no addon matches, the result is
            // null: the bond read is skipped and null is returned.
            EstimateAddonEntity result = Helper.ReadSingleFromStoredProcedure(StandardDBEstimateDBNames.AddonSelectByAddonNumberStoredProcName,
                new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("AddonNumber", number) }, ReadAddon);
            if (result != null)
            {
                ReadRelatedAddonBondEntities(result);
            }
            return result;
        }

        public EstimateAddonBasisEntityCollection ReadAddonBases()
        {
            var result = new EstimateAddonBasisEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(StandardDBEstimateDBNames.AddonBasisSelectStoredProcName, EstimateIdParameters(), result,
                reader => new EstimateAddonBasisEntity(AddonBasisValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
            return result;
        }

        public BidGroupEntityCollection ReadBidGroups()
        {
            var result = new BidGroupEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.BidGroupSelectStoredProcName, EstimateIdParameters(), result,
                reader => new BidGroupEntity(BidGroupValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
            return result;
        }

        public OverlineEntityCollection ReadOverlines()
        {
            var result = new OverlineEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.OverlineSelectStoredProcName, EstimateIdParameters(), result,
                reader => new OverlineEntity(OverlineValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
            return result;
        }

        public ImageDataEntityCollection ReadImageData()
        {
            var result = new ImageDataEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.ImageDataSelectStoredProcName, EstimateIdParameters(), result,
                reader => new ImageDataEntity(ImageDataValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
            return result;
        }

        public SelfPerformEntityCollection ReadSelfPerforms()
        {
            var result = new SelfPerformEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.SelfPerformSelectStoredProcName, EstimateIdParameters(), result,
                reader => new SelfPerformEntity(SelfPerformValues2.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
            return result;
        }

        public CurrencyConversionEntityCollection ReadCurrencyConversions()
        {
            var result = new CurrencyConversionEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.MultiCurrencyConversionSelectStoredProcName, EstimateIdParameters(), result,
                reader => new CurrencyConversionEntity(MultiCurrencyConversionValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
            return result;
        }

        public BidGroupSelectionEntity ReadBidGroupSelectionByBidGroupId(int bidGroupId)
        {
            // The bid group id parameter takes its name from BidGroupValues' column name constant,
            // so that constant must match the procedure's parameter name.
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.BidGroupSelectionSelectByBidGroupIdStoredProcName,
                new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(BidGroupValues.BidGroupIdColumnName, bidGroupId) },
                reader => new BidGroupSelectionEntity(BidGroupSelectionValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions });
        }

        public SubcontractorBidEntity ReadSubcontractorBid(int subcontractorBidId)
        {
            return Helper.ReadSingleFromStoredProcedure(EstimateDBNames.SubcontractorBidSelectByIdStoredProcName,
                new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter("SubcontractorBidId", subcontractorBidId) },
                ReadSubcontractorBidEntity);
        }

        public SubcontractorBidEntityCollection ReadSubcontractorBidsByBidGroupId(int bidGroupId)
        {
            var result = new SubcontractorBidEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(EstimateDBNames.SubcontractorBidSelectByBidGroupIdStoredProcName,
                new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(BidGroupValues.BidGroupIdColumnName, bidGroupId) },
                result, ReadSubcontractorBidEntity);
            return result;
        }

        /// <summary>
        /// Copies the estimate in the database (est_Estimate_Copy) and returns the copy.
        /// </summary>
        public EstimateConnectionInfo CopyEstimate(string newEstimateName, EstimateCopyMode copyMode, EstimateCopyViewEditRightsMode copyViewEditRights, bool hideFromUser, bool isReadOnly, Guid? branchId, bool skipAutoAddToExternalReportConfigurations, bool copyAudits)
        {
            // The lock is checked before anything is written. If the check throws, no copy is made
            // and no configuration is touched.
            Helper.ValidateEstimateLock();
            // The procedure fills this output parameter with the new estimate's id, which is read
            // back after the call.
            DbParameter newEstimateIdParameter = Helper.CreateIntOutParameter("NewEstimateId");
            Helper.ExecuteNonReaderStoredProcedure(EstimateDBNames.EstimateCopyStoredProcName, new[]
            {
                Helper.CreateEstimateIdParameter(),
                Helper.CreateParameter(EstimateValues.NameColumnName, newEstimateName, CatalogEstimateMaximumNameLength),
                Helper.CreateParameter("CopyMode", (int)copyMode),
                Helper.CreateParameter("CopyViewEditRights", (int)copyViewEditRights),
                Helper.CreateParameter(EstimateValues.HideFromUserColumnName, hideFromUser),
                Helper.CreateParameter(EstimateValues.IsReadOnlyColumnName, isReadOnly),
                Helper.CreateNullableParameter(EstimateValues.BranchIdColumnName, branchId ?? Guid.Empty),
                Helper.CreateParameter("CopyAudits", copyAudits),
                newEstimateIdParameter
            });

            // The copy reuses this estimate's database connection info but carries the new id and
            // name. The output value must come back as an int, because it is unboxed directly.
            var copy = new EstimateConnectionInfo(ConnectionInfo.DBConnectionInfo) { Identity = (int)newEstimateIdParameter.Value, Name = newEstimateName };
            // A visible copy joins the external report configurations that add new estimates,
            // as a created estimate does (EstimateDBService.CreateEstimate).
            if (!skipAutoAddToExternalReportConfigurations && !hideFromUser)
            {
                // The configurations are read and written with the database-level connection info,
                // not the estimate's.
                ExternalReportDBConfigurationEntityCollection configurations =
                    ReportingService.ReadExternalReportDBConfigurations(ConnectionInfo.DBConnectionInfo);
                foreach (ExternalReportDBConfigurationEntity configuration in configurations)
                {
                    // Only configurations flagged to auto-add new estimates gain an entry for the
                    // copy. The others go to the writer unchanged.
                    if (configuration.AutoAddNewEstimatesForGeneration)
                    {
                        configuration.Estimates.Add(new ExternalReportDBEstimateEntity { EstimateConnectionInfo = copy });
                    }
                }
                // The whole configuration collection is written in one call after the loop,
                // flagged or not.
                SqlEntityWriter.WriteEntities(ServiceStrategyFactory, ConnectionInfo.DBConnectionInfo, configurations);
            }
            return copy;
        }

        public void RenameEstimate(string newEstimateName, bool skipLockCheck)
        {
            if (!skipLockCheck)
            {
                // Unlike CopyEstimate, this lock check can be skipped by the caller.
                Helper.ValidateEstimateLock();
            }

            // The command is inline text rather than a stored procedure. The name and the estimate
            // id are both sent as parameters, and the name is sized like the copy name.
            Helper.ExecuteNonReaderCommandText(
                "UPDATE [dbo].[Estimate] SET [Name] = @Name WHERE [EstimateId] = @EstimateId",
                new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(EstimateValues.NameColumnName, newEstimateName, CatalogEstimateMaximumNameLength) });
            // The in-memory name changes only after the UPDATE returns, so a command that throws
            // leaves ConnectionInfo.Name as it was.
            ConnectionInfo.Name = newEstimateName;
        }

        public void WriteEstimateBranch(Guid branchId)
        {
            // Only the branch id is written here, with no lock check, unlike copy and rename.
            Helper.ExecuteNonReaderStoredProcedure(EstimateDBNames.EstimateUpdateBranchStoredProcName,
                new[] { Helper.CreateEstimateIdParameter(), Helper.CreateParameter(EstimateValues.BranchIdColumnName, branchId) });
        }

        /// <summary>
        /// Recalculating prices and totals is the work of the native estimating engine, which is
        /// not part of this build.
        /// </summary>
        public void Recalculate()
        {
            throw new NativeEstimatingEngineException(DorriVia.Resources.EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg);
        }

        /// <summary>
        /// These readers are static, so they take the connection info and read options as arguments
        /// rather than using the instance's.
        /// </summary>
        internal static CoverPageInfoEntity ReadCoverPageInfoEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            return new CoverPageInfoEntity(_CoverPageValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        internal static ProjectInfoEntity ReadProjectInfoEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            return new ProjectInfoEntity(_ProjectInfoValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        internal static UserFieldNamesEntity ReadUserFieldNameEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            return new UserFieldNamesEntity(_UserFieldNamesValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        internal static TotalsInfoEntity ReadTotalsInfoEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            return new TotalsInfoEntity(_TotalsViewValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        internal static TotalsInfoEntity ReadTotalsInfoStoredOnlyEntity(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            return new TotalsInfoEntity(_TotalsValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        internal static NamedNoteEntity ReadNamedNote(EstimateConnectionInfo connectionInfo, EntityReadOptions readOptions, IDataRecord reader)
        {
            return new NamedNoteEntity(NamedNoteValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = connectionInfo, ReadOptions = readOptions };
        }

        /// <summary>
        /// Runs the procedure and parameters the caller chooses, then sorts by addon number before
        /// reading bonds. ReadAddons does not sort.
        /// </summary>
        internal EstimateAddonEntityCollection ReadAddonEntities(string storedProcedureName, System.Collections.Generic.IEnumerable<DbParameter> parameters)
        {
            var collection = new EstimateAddonEntityCollection();
            Helper.ReadMultipleFromStoredProcedure(storedProcedureName, parameters, collection, ReadAddon);
            // Ascending by AddonNumber: addons read as 5, 2, 9 end up as 2, 5, 9.
            collection.ItemsList.Sort((x, y) => x.CurrentValues.AddonNumber.CompareTo(y.CurrentValues.AddonNumber));
            ReadRelatedAddonBondEntities(collection);
            return collection;
        }

        /// <summary>
        /// Caps the name parameter's size in CopyEstimate and RenameEstimate.
        /// </summary>
        private const int CatalogEstimateMaximumNameLength = DorriVia.Catalog.CatalogEstimateEntity.MaximumNameLength;

        /// <summary>
        /// A new array is built on each call, so every command gets its own estimate id parameter
        /// object.
        /// </summary>
        private DbParameter[] EstimateIdParameters()
        {
            return new[] { Helper.CreateEstimateIdParameter() };
        }

        private EstimateAddonEntity ReadAddon(IDataRecord reader)
        {
            // The instance readers use this strategy's own connection info and options, which lets
            // them be passed to the helper as method groups.
            return new EstimateAddonEntity(EstimateAddonValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
        }

        private SubcontractorBidEntity ReadSubcontractorBidEntity(IDataRecord reader)
        {
            return new SubcontractorBidEntity(SubcontractorBidValues.EstimateDBRead(reader), EntityState.Unchanged) { ConnectionInfo = ConnectionInfo, ReadOptions = ReadOptions };
        }
    }
}
