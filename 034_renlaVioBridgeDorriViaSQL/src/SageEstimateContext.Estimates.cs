/*
 * Exposes the estimating database behind this context to the bridge. It lists estimates and branch
 * folders as flat EstimateInfo records, reports WBS descriptions and sort options, and runs
 * import, export, merge, delete and existence checks against the database returned by
 * EstimateDBService.ReadActiveEstimateDB on each call. The version gates CanSupportBackup and
 * CanSupportSageParallelRun both fill SageInstalledVersion on first use. Their results decide how
 * export handles the estimate lock and whether bulk takeoff mode and progress tabs are used at
 * all. Item attachments named by BuildElementIdField, BuildElementNameField and CadProjectIdField
 * carry the element and project links; InitItems rewrites them and CleanupAssignmentReference
 * removes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using renlaVio.Domain;
using CommonServiceLocator;
using DorriVia;
using DorriVia.Data;

namespace renlaVio.Bridge.DorriVia.SQL
{
    public partial class SageEstimateContext : EstimateContext
    {
        #region Methods
        /// <summary>
        /// Returns the estimates of one branch as leaf records sorted by name. With a null branch,
        /// ParentId is GetBranchPath(null), the same value GetEsimateBranchCollection gives its All
        /// Estimates root, so those rows sit under that root.
        /// </summary>
        public List<EstimateInfo> GetEstimatesByBranch(BranchEntity branch)
        {
            var items = new List<EstimateInfo>();
            var estimateService = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB());
            //filter a branch or all estimates
            IList<global::DorriVia.Data.EstimateInfo> branchEstimatesInfo = null;
            if (branch == null)
            {
                branchEstimatesInfo = estimateService.ReadEstimatesInfoByBranch(null);
            }
            else
            {
                branchEstimatesInfo = estimateService.ReadEstimatesInfoByBranch(branch);
            }
            
            // The path is computed once outside the loop because every estimate in the result
            // shares the same parent.
            var branchId = BranchEntity.GetBranchPath(branch);
            foreach (var estimateInfo in branchEstimatesInfo.OrderBy(a => a.Name))
            {
                var data = new EstimateInfo();
                data.ParentId = branchId;
                data.Name = estimateInfo.Name;
                // Id is the connection Guid as text. Methods such as GetBackupConfiguration and
                // MergeEstimates parse these strings back with new Guid, which throws on text that
                // is not a Guid.
                data.Id = estimateInfo.ConnectionInfo.Id.ToString();
                data.IsFolder = false;
                items.Add(data);
            }

            return items;
        }

        /// <summary>
        /// Builds the folder list: a fixed root record, plus one folder for each branch with a
        /// non-blank name, sorted by name. Each folder's Id and FullPath are "{parent
        /// path}\{name}", with the parent path taken from GetBranchPath of the parent entity;
        /// parent path P and name North give "P\North". MergeEstimates matches config.Branch
        /// against this FullPath.
        /// </summary>
        public List<EstimateInfo> GetEsimateBranchCollection()
        {
            // Holds the Ids already emitted. The first branch to produce a path, in name order, is
            // kept and later ones are only logged. The default string comparer is case-sensitive,
            // so "P\North" and "P\north" are both kept.
            var existingBranches = new HashSet<string>();

            var branchService = new global::DorriVia.Data.BranchService(EstimateDBService.ReadActiveEstimateDB());
            var branches = branchService.ReadBranches();
            // rootId is the path for a null branch. The root uses it as both Id and FullPath, so
            // estimates listed through GetEstimatesByBranch(null) point at it.
            var rootId = BranchEntity.GetBranchPath(null);
            //add root branch
            var items = new List<EstimateInfo>()
            {
                new EstimateInfo(){Name = "All Estimates", Id=rootId, FullPath = rootId, ParentId="-2", IsFolder = true }
            };
            foreach (var branchEntity in branches.OrderBy(a => a.Name))
            {
                if (!string.IsNullOrEmpty(branchEntity.Name)) //exclude blank names
                {
                    var data = new EstimateInfo();
                    data.ParentId = BranchEntity.GetBranchPath(branchEntity.ParentEntity);
                    data.FullPath = string.Format("{0}\\{1}", data.ParentId, branchEntity.Name);
                    data.Name = branchEntity.Name;
                    data.Id = data.FullPath;
                    data.IsFolder = true;
                    // The entity is kept on the record so that MergeEstimates can write the branch
                    // onto the merged estimate without reading the branches again.
                    data.BranchEntity = branchEntity;

                    if (existingBranches.Contains(data.Id))
                        _logger.Log(string.Format("duplicate branch found {0}", data.Id));
                    else
                    {
                        existingBranches.Add(data.Id);
                        items.Add(data);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Always returns false; no reconnection is attempted by this context.
        /// </summary>
        public override bool Reconnect()
        {
            return false;
        }

        /// <summary>
        /// Collects WBS descriptions from every database on the instance that hosts the active
        /// estimate database, not only from one estimate's database. Only Takeoff and Detail
        /// definitions with a non-empty description are kept. Distinct removes repeats across
        /// databases, so two databases that both define the same description yield one entry, in
        /// first-seen order.
        /// </summary>
        public override List<string> GetWbsFieldNames()
        {
            List<string> options = new List<string>();
            //get all databases that support WBS
            var _dbService = new DBService(EstimateDBService.ReadActiveEstimateDB().InstanceConnectionInfo);
            IList<string> dbNames = _dbService.ReadDBNames();
            // ReadDBInfo runs lazily, once per name, as the loop advances.
            foreach (var dbInfo in dbNames.Select(dbName => _dbService.ReadDBInfo(dbName)))
            {
                // The as-cast yields null for other connection types, so those databases are
                // skipped instead of causing a failure.
                if (dbInfo.IsSupported
                    && (dbInfo.ConnectionInfo as StandardDBConnectionInfo) != null)
                {
                    var service = new WbsService((dbInfo.ConnectionInfo as StandardDBConnectionInfo));

                    foreach (var item in service.ReadWbsDefinitions())
                    {
                        if (!string.IsNullOrEmpty(item.Description))
                        {
                            if (item.WbsType == WbsType.Takeoff
                                || item.WbsType == WbsType.Detail)
                            {
                                options.Add(item.Description);
                            }

                        }
                    }
                }
            }

            return options.Distinct().ToList();
        }

        /// <summary>
        /// Item resources get two fixed sort options; for non-items the list is empty.
        /// </summary>
        public override List<string> GetResourceSortOptions(bool isItem)
        {
            var options = new List<string>();

            if (isItem)
            {
                options.Add("Phase/Item");
                options.Add("Description");
            }
            return options;
        }

        /// <summary>
        /// Replaces the three link attachments on an item. For each field, the first live
        /// attachment with that name is marked deleted, and a new attachment carrying the current
        /// BuildingElementId, BuildingElementName or CadProjectId is then added. Attachments that
        /// are already deleted or pending deletion are ignored by the lookups.
        /// </summary>
        internal void InitItems(EstimateItemEntity item)
        {
            var itemAttachment = item.Attachments.FirstOrDefault(a => a.Name == BuildElementIdField && !a.IsEntityStateDeletedOrDeletePending);
            if (itemAttachment != null)
                itemAttachment.Delete();

            var buildElementNameAttachment = item.Attachments.FirstOrDefault(a => a.Name == BuildElementNameField && !a.IsEntityStateDeletedOrDeletePending);
            if (buildElementNameAttachment != null)
                buildElementNameAttachment.Delete();

            var cadProjectIdAttachment = item.Attachments.FirstOrDefault(a => a.Name == CadProjectIdField && !a.IsEntityStateDeletedOrDeletePending);
            if (cadProjectIdAttachment != null)
                cadProjectIdAttachment.Delete();

            // The new attachments are added only after all three lookups have run, so the lookups
            // cannot pick them up and delete them.
            var buildElementId = new ItemAttachmentEntity(BuildElementIdField, BuildingElementId);
            item.Attachments.Add(buildElementId);

            var buildElementName = new ItemAttachmentEntity(BuildElementNameField, BuildingElementName);
            item.Attachments.Add(buildElementName);

            var cadProjectId = new ItemAttachmentEntity(CadProjectIdField, CadProjectId);
            item.Attachments.Add(cadProjectId);
        }
        /// <summary>
        /// Ensures a unit exists in the standard database. A null or empty unit falls back to
        /// DefaultUnit, and WriteUnitEntity is called only when ReadUnit finds nothing for that
        /// name.
        /// </summary>
        internal void AddDefaultUnit(string unit)
        {
            //add unit or use the default unit
            if (string.IsNullOrEmpty(unit))
                unit = DefaultUnit;

            var unitService = new UnitService(StandardDbConnectionInfo);
            // The unit is read without related entities and with lazy reading, since the code only
            // checks whether it exists.
            unitService.ReadOptions = new EntityReadOptions { ReadWithAll = false, LazyReadingEnabled = true };

            var customUnit = unitService.ReadUnit(unit);
            if (customUnit == null)
            {
                WriteUnitEntity(unit);
            }
        }

        /// <summary>
        /// Delegates to the strategy currently selected in _takeoffFactory, which the
        /// PatchAssignmentContext methods set through Initialize.
        /// </summary>
        public override bool IsAnyItemAddedInFirstPass()
        {
            return _takeoffFactory.Current.IsAnyItemAddedInFirstPass();
        }

        /// <summary>
        /// Restores a backup as a new estimate. After the version gate, ImportHelper performs the
        /// import. The estimate identified by NewEstimateId is then renamed to EstimateName and,
        /// when BranchId names an existing branch, moved into that branch. An unknown BranchId
        /// leaves the branch unchanged. The returned value is the NewEstimateId string from the
        /// config.
        /// </summary>
        public async override Task<string> ImportEstimate(string filePath, EstimateBackupConfig backupConfig)
        {
            string error = string.Empty;
            if (!CanSupportBackup(out error))
                throw new Exception(error);


            var sqlBackupConfig = backupConfig as SageSqlBackupConfig;

            await new ImportHelper(this).ImportEstimate(filePath, sqlBackupConfig);

            // NewEstimateId must be Guid text; otherwise the Guid constructor throws
            // FormatException.
            EstimateConnectionInfo connectionInfo = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB()).ReadEstimateInfo(new Guid(sqlBackupConfig.NewEstimateId)).ConnectionInfo;
            var estimateService = new global::DorriVia.Data.EstimateService(connectionInfo);

            estimateService.RenameEstimate(sqlBackupConfig.EstimateName);
            //move to a branch
            if (!string.IsNullOrEmpty(sqlBackupConfig.BranchId))
            {
                var branchs = new global::DorriVia.Data.BranchService(EstimateDBService.ReadActiveEstimateDB()).ReadBranches();
                // Branch ids are compared as the text from Id.ToString(), so BranchId must use the
                // same format to match.
                var branch = branchs.FirstOrDefault(a => a.Id.ToString() == sqlBackupConfig.BranchId);
                if (branch != null)
                    estimateService.WriteEstimateBranch(branch);
            }

            return sqlBackupConfig.NewEstimateId;
        }

        /// <summary>
        /// Removes the element links from every item whose live CadProjectId attachment holds data
        /// not found in projectIdCollection. For each such item, the project attachment and any
        /// live build element id and name attachments are deleted, and each one is written with
        /// WriteEntity. Items without a project attachment are left alone even if they carry
        /// element attachments.
        /// </summary>
        public override void CleanupAssignmentReference(IEnumerable<string> projectIdCollection)
        {
            foreach (EstimateItemEntity item in EstimateItemService.ReadItems())
            {

                var itemAttachment = item.Attachments.FirstOrDefault(a => a.Name == CadProjectIdField && !a.IsEntityStateDeletedOrDeletePending);
                if (itemAttachment != null)
                {
                    // An empty projectIdCollection removes the links from every item that has a
                    // live project attachment.
                    if (!projectIdCollection.Contains(itemAttachment.Data))
                    {
                        itemAttachment.Delete();
                        WriteEntity(itemAttachment);
                        var buildElementIdAttachment = item.Attachments.FirstOrDefault(a => a.Name == BuildElementIdField && !a.IsEntityStateDeletedOrDeletePending);
                        if (buildElementIdAttachment != null)
                        {
                            buildElementIdAttachment.Delete();
                            WriteEntity(buildElementIdAttachment);
                        }
                        var buildElementNameAttachment = item.Attachments.FirstOrDefault(a => a.Name == BuildElementNameField && !a.IsEntityStateDeletedOrDeletePending);
                        if (buildElementNameAttachment != null)
                        {
                            buildElementNameAttachment.Delete();
                            WriteEntity(buildElementNameAttachment);
                        }
                    }
                }


            }
        }
        /// <summary>
        /// Writes an estimate backup to filePath. When CanSupportSageParallelRun is true, the
        /// estimate is closed in the running application before the export. Otherwise this
        /// context's own lock is released for the export and retaken in finally, so the lock is
        /// restored even if the export throws.
        /// </summary>
        public override void ExportEstimate(string filePath, string estimateId)
        {
            string error = string.Empty;

            if (CanSupportSageParallelRun())
            {
                if (!CanSupportBackup(out error))
                    throw new Exception(error);

                CloseEstimate(estimateId);

                var exportHelper = new ImportHelper(this);
                exportHelper.ExportEstimate(filePath, estimateId);
            }
            else
            {
                try
                {
                    if (!CanSupportBackup(out error))
                        throw new Exception(error);

                    // The lock held in _lockObj is disposed to free the estimate for export; a
                    // null _lockObj is skipped by the null-conditional call.
                    _lockObj?.Dispose();

                    var exportHelper = new ImportHelper(this);
                    exportHelper.ExportEstimate(filePath, estimateId);
                }
                finally
                {
                    // A new temporary lock is taken only when _estimateService exists; otherwise
                    // _lockObj keeps the disposed object.
                    if (_estimateService != null)
                        _lockObj = _estimateService.LockEstimateTemporarily();
                }
            }
        }

        /// <summary>
        /// Closes the estimate in the running application only when that application is running and
        /// the estimate's LockState is Locked.
        /// </summary>
        private void CloseEstimate(string estimateId)
        {
            global::DorriVia.Data.EstimateInfo estimateInfo = EstimateDbService.ReadEstimateInfo(new Guid(estimateId));
            if (EstimatingAutomationServer.IsEstimatingRunning() && estimateInfo.LockState == EstimateLockState.Locked)
                EstimatingAutomationServer.CloseEstimate(estimateInfo.ConnectionInfo);
        }

        /// <summary>
        /// Checks by name alone across the whole active database.
        /// </summary>
        public override bool EstimateExists(string estimateName)
        {
            return new EstimateDBService(EstimateDBService.ReadActiveEstimateDB()).EstimateExists(estimateName);
        }

        /// <summary>
        /// Resolves the branch by its id text. When branchId is empty or matches no branch,
        /// EstimateExists is called with a null branch instead.
        /// </summary>
        public override bool EstimateExists(string estimateName, string branchId)
        {
            var estimateDBConnection = EstimateDBService.ReadActiveEstimateDB();
            var estimateDbservice = new EstimateDBService(estimateDBConnection);

            BranchEntity branch = null;
            if (!string.IsNullOrEmpty(branchId))
            {
                var branchService = new BranchService(estimateDBConnection);
                branch = branchService.ReadBranches().FirstOrDefault(a => a.Id.ToString() == branchId);
            }

            if (branch != null)
                return estimateDbservice.EstimateExists(estimateName, branch);

            return estimateDbservice.EstimateExists(estimateName, null);
        }

        /// <summary>
        /// Builds a backup config for one estimate, using the estimate name plus ".zip" as the file
        /// name; "Tower A" gives "Tower A.zip". Throws EstimateEngineException when no estimate has
        /// that id, and an id that is not a Guid throws earlier from the Guid constructor.
        /// </summary>
        public override EstimateBackupConfig GetBackupConfiguration(string estimateProjectId)
        {
            var estimateService = new EstimateDBService(EstimateDBService.ReadActiveEstimateDB());
            var info = estimateService.ReadEstimateInfo(new Guid(estimateProjectId));
            if (info == null)
                throw new EstimateEngineException(string.Format("The estimate '{0}' does not exist.", estimateProjectId));

            var config = new SageSqlBackupConfig();
            config.FileName = string.Format("{0}.zip", info.Name);
            config.EstimateName = info.Name;
            config.BackupEstimateId = estimateProjectId;
            return config;
        }

        /// <summary>
        /// Resolves a view model through the service locator, initialises it with this context, and
        /// loads the requested estimate ids into the window it exposes. A null window or a null id
        /// collection is logged before Load is called.
        /// </summary>
        public override EstimateBackupConfigWindow GetBackupConfigurationWindow(IEnumerable<string> estimateProjectIdCollection)
        {
            BackupConfigWindow backupConfigWindow = default(BackupConfigWindow);

            BackupConfigViewModel viewModel = ServiceLocator.Current.GetInstance<BackupConfigViewModel>();

            viewModel.Init(this);
            backupConfigWindow = viewModel.View as BackupConfigWindow;
            if (backupConfigWindow == null)
                _logger.Log("backupConfigWindow is null");
            if(estimateProjectIdCollection == null)
                _logger.Log("estimateProjectIdCollection is null");
            backupConfigWindow.Load(estimateProjectIdCollection);
            return backupConfigWindow;
        }

        /// <summary>
        /// Same shape as the backup window, except the ids are passed both to the view model's Init
        /// and to the window's Load.
        /// </summary>
        public override EstimateMergeConfigWindow GetMergeConfigurationWindow(IEnumerable<string> estimateProjectIdCollection)
        {
            MergeConfigWindow mergeConfigWindow = default(MergeConfigWindow);

            MergeConfigViewModel viewModel = ServiceLocator.Current.GetInstance<MergeConfigViewModel>();
            viewModel.Init(this, estimateProjectIdCollection);
            mergeConfigWindow = viewModel.View as MergeConfigWindow;
            if (mergeConfigWindow == null)
                _logger.Log("mergeConfigWindow is null");
            if (estimateProjectIdCollection == null)
                _logger.Log("estimateProjectIdCollection is null");

            mergeConfigWindow.Load(estimateProjectIdCollection);
            return mergeConfigWindow;
        }

        /// <summary>
        /// Always produces a SageSqlBackupConfig, the type that ImportEstimate casts to, filled
        /// from the reader.
        /// </summary>
        public override EstimateBackupConfig ReadBackupStream(RStrmIn reader)
        {
            var config = new SageSqlBackupConfig();
            config.StreamIn(reader);
            return config;
        }

        public override EstimatingInterface.RestoreConfigWindow GetRestoreConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {

            RestoreConfigViewModel viewmodel = ServiceLocator.Current.GetInstance<RestoreConfigViewModel>();
            viewmodel.Init(this, backupConfigCollection);
            // Returns null when the view model's View is not a RestoreConfigWindow.
            return viewmodel.View as RestoreConfigWindow;
        }

        public override EstimatingInterface.RestoreParametersConfigWindow GetRestoreParamatersConfigurationWindow(IEnumerable<EstimateBackupConfig> backupConfigCollection)
        {

            RestoreParametersConfigViewModel viewmodel = ServiceLocator.Current.GetInstance<RestoreParametersConfigViewModel>();
            viewmodel.Init(this, backupConfigCollection);
            // Returns null when the view model's View is not a RestoreParametersConfigWindow.
            return viewmodel.View as RestoreParametersConfigWindow;
        }

        /// <summary>
        /// Backup and restore need DorriVia 19.11 or later. The installed version is read
        /// from settings on first use and cached.
        /// </summary>
        public override bool CanSupportBackup(out string error)
        {
            // error is cleared first, so callers get an empty string on success.
            error = string.Empty;
            var minVersion = new Version("19.11");

            // ReadSageSQLSettings is called only while the cached version is null; the CompareTo
            // below needs it to be set.
            if (SageInstalledVersion == null)
                ReadSageSQLSettings();
            // Version compares component by component, so 19.9 is below 19.11 because 9 < 11,
            // unlike a plain string comparison.
            if (SageInstalledVersion.CompareTo(minVersion) < 0)
            {
                error = "The installed version of Sage does not support the Backup Project function.\nPlease install the latest version of DorriVia. ";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Parallel run needs 23.1 or later, so 22.12 returns false. This gate chooses the export
        /// path and enables bulk takeoff mode and progress tabs.
        /// </summary>
        public override bool CanSupportSageParallelRun()
        {
            var minVersion = new Version("23.1");
            if (SageInstalledVersion == null)
                ReadSageSQLSettings();
            if (SageInstalledVersion.CompareTo(minVersion) < 0)
                return false;

            return true;
        }
        /// <summary>
        /// Merges the given estimates into a new estimate named config.EstimateName. Each source is
        /// added at Totals detail, and the master is set only when its id exists. The result is
        /// moved to the branch whose FullPath matches config.Branch, then linked to the standard
        /// database of the first source. The merge options are stored in user settings, and the new
        /// estimate's Guid is returned as text.
        /// </summary>
        public override string MergeEstimates(List<string> estimateIdCollection, object mergeConfig)
        {
            var config = mergeConfig as MergeConfig;
            var estimateDBConnection = EstimateDBService.ReadActiveEstimateDB();
            var standardDbService = new DBService(estimateDBConnection.InstanceConnectionInfo);
            var standardEstimateDB = standardDbService.ReadDBInfo(estimateDBConnection.Name);

            var estimateDBService = new EstimateDBService(estimateDBConnection);

            // Items are not combined and audits are merged. ClearAllQuantities takes its value
            // from ClearLumpsumQuantities, and ClearQuantityIfBlank from ClearQuantity.
            var mergeEstimatesInfo = new MergeEstimatesInfo(config.EstimateName)
            {
                CombineItems = false,
                MergeAudit = true,
                ApplyFactorsAfterMerge = config.ApplyFactors,
                ClearUnitIfBlank=config.ClearUnitIfBlank,
                ClearQuantityIfBlank=config.ClearQuantity,
                ClearAllQuantities=config.ClearLumpsumQuantities
            };

            Guid estimatingDatabaseId = Guid.Empty;
            string databaseName = string.Empty;

            foreach (var estimateId in estimateIdCollection)
            {
                var estimate = estimateDBService.ReadEstimateInfo(new Guid(estimateId));
                mergeEstimatesInfo.AddSourceEstimate(estimate.ConnectionInfo.Identity, EstimateDetailLevel.Totals);
                // Only the first estimate in the collection has its active standard database link
                // read. That link is written onto the merged estimate below.
                if (string.IsNullOrEmpty(databaseName))
                {
                    var estimateDBLinkService = new global::DorriVia.Data.StandardDBLinkService(estimate.ConnectionInfo);
                    var dbLink = estimateDBLinkService.ReadActivateStandardDBLink();
                    estimatingDatabaseId = dbLink.StandardDBId;
                    databaseName = dbLink.DBName;
                }
            }

            // An empty or unknown MasterEstimateId leaves the master unset.
            if (!string.IsNullOrEmpty(config.MasterEstimateId) && estimateDBService.EstimateExists(new Guid(config.MasterEstimateId)))
            {
                var masterEstimate = estimateDBService.ReadEstimateInfo(new Guid(config.MasterEstimateId));
                mergeEstimatesInfo.MasterEstimateId = masterEstimate.ConnectionInfo.Identity;
            }

            var mergedEstimate = estimateDBService.MergeEstimates(mergeEstimatesInfo);
            global::DorriVia.Data.EstimateInfo estimateInto = estimateDBService.ReadEstimateInfo(mergedEstimate.Id);

            if (!string.IsNullOrEmpty(config.Branch))
            {
                var branches = GetEsimateBranchCollection();
                // Matching ignores case, so a config value of "P\north" finds the folder
                // "P\North".
                EstimateInfo branch = branches.FirstOrDefault(a => string.Equals(a.FullPath, config.Branch, StringComparison.CurrentCultureIgnoreCase));
                if (branch != null)
                {
                    var estimateInfo = new global::DorriVia.Data.EstimateService(estimateInto.ConnectionInfo);
                    estimateInfo.WriteEstimateBranch(branch.BranchEntity);
                }

            }

            //ensure it uses the same database
            var newDBLink = new StandardDBLinkService(estimateInto.ConnectionInfo);
            newDBLink.WriteActiveStandardDBLink(new StandardDBLinkEntity(estimatingDatabaseId, databaseName));

            // These settings are saved only after the merge and branch steps have returned.
            // DeleteEstimateAfterMerge is stored here but is not acted on by this method.
            _bridgeSettings.User.Save("Sage:ApplyFactors", config.ApplyFactors.ToString());
            _bridgeSettings.User.Save("Sage:ClearUnitIfBlank", config.ClearUnitIfBlank.ToString());
            _bridgeSettings.User.Save("Sage:ClearLumpsumQuantities", config.ClearLumpsumQuantities.ToString());
            _bridgeSettings.User.Save("Sage:ClearQuantity", config.ClearQuantity.ToString());
            _bridgeSettings.User.Save("Sage:DeleteEstimateAfterMerge", config.DeleteEstimateAfterMerge.ToString());
            return mergedEstimate.Id.ToString();
        }

        /// <summary>
        /// Deletes by Guid in the active database; an id that is not a Guid throws from the Guid
        /// constructor.
        /// </summary>
        public override void DeleteEstimate(string estimateId)
        {
            var estimateDBConnection = EstimateDBService.ReadActiveEstimateDB();
            var standardDbService = new DBService(estimateDBConnection.InstanceConnectionInfo);
            var standardEstimateDB = standardDbService.ReadDBInfo(estimateDBConnection.Name);

            var estimateDBService = new EstimateDBService(estimateDBConnection);

            estimateDBService.DeleteEstimate(new Guid(estimateId));
        }

        /// <summary>
        /// Below 22.11, scans the estimate's items and sets a warning in error when any item has a
        /// positive takeoff quantity and an alternate, stopping at the first such item. Every path
        /// returns true, so the outcome is carried only by error. Unlike the other gates, this
        /// method does not call ReadSageSQLSettings, so SageInstalledVersion must already be set.
        /// </summary>
        public override bool CanMergeEstimate(string estimateId, out string error)
        {
            error = string.Empty;
            var minVersion = new Version("22.11");
            if (SageInstalledVersion.CompareTo(minVersion) < 0)
            {
                var estimateDBConnection = EstimateDBService.ReadActiveEstimateDB();
                var standardDbService = new DBService(estimateDBConnection.InstanceConnectionInfo);
                var standardEstimateDB = standardDbService.ReadDBInfo(estimateDBConnection.Name);

                var estimateDBService = new EstimateDBService(estimateDBConnection);
                var estimateinfo = estimateDBService.ReadEstimateInfo(new Guid(estimateId));
                // A missing estimate throws instead of returning a result.
                if (estimateinfo == null)
                    throw new Exception("The estimate does not exist, it may have been deleted.");

                EstimateItemService itemService = new EstimateItemService(estimateinfo.ConnectionInfo);
                foreach (var item in itemService.ReadItems())
                {
                    if (item.TakeoffQuantity > 0 && item.Alternate != null)
                    {
                        error = "The installed DorriVia version does not support merging Alternates. If you are using Alternates, please Cancel the MERGE operation. Sage Version 22.x will enable merging Alternates.";
                        break;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Records the item or resource mode and reinitialises the factory so that Current matches
        /// it, then lets that strategy patch the context. GetResourceDefaultNotes and
        /// IsAnyItemAddedInFirstPass use whichever strategy the last of these calls selected.
        /// </summary>
        public override AssignmentResult PatchAssignmentContextBeforeMerge(string context, bool isItem)
        {
            this._isItems = isItem;
            _takeoffFactory.Initialize(_isItems);

            var assignmentResult = _takeoffFactory.Current.PatchAssignmentContextBeforeMerge(context, isItem);

            return assignmentResult;
        }

        public override AssignmentResult PatchAssignmentContextAfterMerge(string context, bool isItem)
        {
            this._isItems = isItem;
            _takeoffFactory.Initialize(_isItems);

            return _takeoffFactory.Current.PatchAssignmentContextAfterMerge(context, isItem);
        }

        /// <summary>
        /// The isItem passed here does not reselect the strategy; only the PatchAssignmentContext
        /// methods call Initialize.
        /// </summary>
        public override string GetResourceDefaultNotes(string resourceId, bool isItem)
        {
            return _takeoffFactory.Current.GetResourceDefaultNotes(resourceId, isItem);
        }

        /// <summary>
        /// Waits for any pending database load, then reports the standard database name, the item
        /// count and the number of assemblies that are not groups. Any exception, including one
        /// from the load task, is swallowed and null is returned, so callers must handle null.
        /// </summary>
        public async override Task<CurrentEstimateInfo> GetEstimateInfo()
        {

            try
            {
                if(_loadDatabaseTask != null)
                {
                    await _loadDatabaseTask;
                }

                return new CurrentEstimateInfo()
                {
                    Database = StandardDbConnectionInfo.Name,
                    ItemCount = StandardDbEntities.Items.Count,
                    AssemblyCount = StandardDbEntities.Assemblies.Count(a => !a.IsGroup)
                };
            }
            catch(Exception)
            {
                //do nothnig
            }
            return null;

        }
        #region bulk operations

        /// <summary>
        /// Bulk takeoff mode is entered only on versions that allow parallel run: the estimate is
        /// temporarily locked and _bulkModeActivated is set. On older versions no lock is taken and
        /// the returned info has OpenEstimate false.
        /// </summary>
        public override EstimateLockInfo InitiateBulkTakeoffMode()
        {
            if (CanSupportSageParallelRun())
            {
                var info = AcquireTemporaryLockOnEstimate();

                this._bulkModeActivated = true;

                return info;
            }
            else
            {
                return new EstimateLockInfo() { OpenEstimate = false };
            }
        }

        public override void EndBulkTakeoffMode(EstimateLockInfo lockInfo)
        {
            // Only a lock info that holds a lock object ends the mode. The estimate is
            // recalculated before the lock is released, so the recalculation runs while the lock
            // is still held. Assigning null to lockInfo changes only the local parameter, not the
            // caller's reference.
            if (lockInfo != null && lockInfo.LockObj != null && CanSupportSageParallelRun())
            {
                this.EstimateService.Recalculate();

                ReleaseTemporaryEstimateLock(lockInfo);
                this._bulkModeActivated = false;
                lockInfo = null;
            }
        }
        #endregion
        #region progress window

        /// <summary>
        /// Opens a progress tab in the running application. On older versions, or when the call
        /// throws, Guid.Empty is returned and the error is logged. Update and Close follow the same
        /// gate and catch pattern, so progress errors do not propagate to the caller.
        /// </summary>
        public override Guid OpenProgressWindow(EstimateProgressWindow options)
        {
            if (!CanSupportSageParallelRun())
                return Guid.Empty;

            try
            {
                return EstimatingAutomationServer.OpenProgressTab(new EstimatingAutomationProgressTabOptions() { Detail = options.Detail, Heading = options.Heading, Title = options.Title, PercentCompleteIndeterminate = options.PercentCompleteIndeterminate, PercentComplete = options.PercentComplete });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return Guid.Empty;
            }
        }

        public override void UpdateProgressWindow(Guid tabId, EstimateProgressWindow options)
        {
            if (!CanSupportSageParallelRun())
                return;
            try
            {
                // The options are copied field by field into new tab options on each update.
                EstimatingAutomationServer.UpdateProgressTab(tabId, new EstimatingAutomationProgressTabOptions() { Detail = options.Detail, Heading = options.Heading, Title = options.Title, PercentCompleteIndeterminate = options.PercentCompleteIndeterminate, PercentComplete = options.PercentComplete });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        public override void CloseProgressWindow(Guid tabGuid)
        {
            if (!CanSupportSageParallelRun())
                return;
            try
            {
                EstimatingAutomationServer.CloseProgressTab(tabGuid);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

        }
        #endregion

        #endregion
    }
}
