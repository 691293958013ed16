/*
 * Loads the standard database's items and assemblies into in-memory maps and turns them into row
 * objects for two trees: group phase, phase and item, and assembly group and assembly. InitAsync
 * has to finish before the methods that read the maps are called. It groups items by phase code
 * and item code, then calls ReadAllAssemblies, which builds the assembly-group rows and the
 * assembly maps. GetItemGroupPhases and GetItemPhases query the phase service on every call
 * instead. Codes shown in the trees are left-padded with zeros to the length of the longest code
 * in their list, so they line up.
 */
using renlaVio.Bridge.Core.UI.Interfaces;
using renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Model;
using renlaVio.Bridge.DimensionTraceUtility.StandardDBServices;
using renlaVio.Bridge.Services;
using DorriVia.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace renlaVio.Bridge.DimensionTraceUtility.Sage
{
    public class StandardDbEntityLoader
    {
        protected readonly StandardDbContext _dbContext;
        /// <summary>
        /// Items keyed by the untrimmed phase code and then by item code, rebuilt by InitAsync.
        /// </summary>
        private Dictionary<string, Dictionary<string, StandardDBItemEntity>> _dbItemDictionary;
        /// <summary>
        /// Assembly rows keyed by the SageId of their group row ("-4" for ALL, "-2" for Group not
        /// found, or the group name), then by assembly name.
        /// </summary>
        private Dictionary<string, Dictionary<string, EstRowDataAsm>> _dbAssemblyGroupDictionary;
        /// <summary>
        /// One assembly row per name, the first one built wins, used by GetAssemblyResource.
        /// </summary>
        private Dictionary<string, EstRowDataAsm> _dbAssemblyDictionary;
        /// <summary>
        /// Assembly group rows in build order: ALL, then the optional Group not found row, then
        /// each group entity in source order.
        /// </summary>
        private List<EstRowDataAGrp> _assemblyGroupCollection = new List<EstRowDataAGrp>();

        public StandardDbEntityLoader(StandardDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        #region API Methods

        /// <summary>
        /// Runs the load on a task started with Task.Factory.StartNew, so callers await the
        /// returned task. All four collections are replaced, so calling it again rebuilds them from
        /// scratch.
        /// </summary>
        internal virtual Task InitAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // load items
                StandardDBItemEntityCollection dbItems = _dbContext.StandardDbEntities.Items;
                _dbItemDictionary = new Dictionary<string, Dictionary<string, StandardDBItemEntity>>();
                _dbAssemblyGroupDictionary = new Dictionary<string, Dictionary<string, EstRowDataAsm>>();
                _assemblyGroupCollection = new List<EstRowDataAGrp>();
                _dbAssemblyDictionary = new Dictionary<string, EstRowDataAsm>();
                Dictionary<string, StandardDBItemEntity> phaseDictionary = null;
                foreach (var item in dbItems)
                {
                    phaseDictionary = null;
                    if (_dbItemDictionary.ContainsKey(item.Phase.PhaseCode))
                    {
                        phaseDictionary = _dbItemDictionary[item.Phase.PhaseCode];
                    }
                    else
                    {
                        phaseDictionary = new Dictionary<string, StandardDBItemEntity>();
                        _dbItemDictionary.Add(item.Phase.PhaseCode, phaseDictionary);
                    }
                    // When an item code appears twice within the same phase, the first item is
                    // kept and later ones are dropped.
                    if (!phaseDictionary.ContainsKey(item.ItemCode))
                    {
                        phaseDictionary.Add(item.ItemCode, item);
                    }
                }
                // load assemblies
                ReadAllAssemblies();
            });
        }

        #endregion API Methods

        #region Public Methods

        /// <summary>
        /// Builds the group-phase list: a root "ALL" row (RowId "-1", SageId "-4"), a "Group Phase
        /// not found" child (SageId "-999"), and one child per group phase. These SageIds are the
        /// values GetItemPhases branches on.
        /// </summary>
        public EstRowDataCollection GetItemGroupPhases()
        {
            var phaseCollection = _dbContext.PhaseService.ReadGroupPhases().ToList();
            EstRowDataCollection rowDataCollection = new EstRowDataCollection(0);
            EstRowDataIGrp row = new EstRowDataIGrp(_dbContext);
            row.Description = "ALL";
            row.FullDescription = "ALL";
            row.Code = "ALL";
            row.Level = 3;
            row.RowId = "-1";
            row.SageId = "-4";
            row.RowParentId = null;
            rowDataCollection.Add(row);
            EstRowDataIGrp row1 = new EstRowDataIGrp(_dbContext);
            row1.RowId = "-999";
            row1.SageId = "-999";
            row1.RowParentId = "-1";
            row1.Description = "Group Phase not found";
            row1.FullDescription = "Group Phase not found";
            rowDataCollection.Add(row1);
            bool addZeroPadding = false;
            string maxLengthPhaseCode = string.Empty;
            if (phaseCollection.Any())
            {
                // The longest trimmed code sets the pad width. For example, codes "5" and "120"
                // make "5" display as "005".
                maxLengthPhaseCode = phaseCollection.Select(a => a.PhaseCode.Trim())
                    .OrderByDescending(s => s.Length).First();
                addZeroPadding = true;
            }
            phaseCollection.ForEach(group =>
            {
                string text = group.PhaseCode.Trim();
                if (addZeroPadding)
                {
                    text = text.PadLeft(maxLengthPhaseCode.Length, '0');
                }
                EstRowDataIGrp estRowParent = new EstRowDataIGrp(_dbContext);
                // RowId and SageId keep the raw code, while GroupPhaseCode and the displayed Code
                // are trimmed.
                estRowParent.RowId = group.PhaseCode;
                estRowParent.RowParentId = "-1";
                estRowParent.GroupPhaseCode = group.PhaseCode.Trim();
                estRowParent.Description = group.Description.Trim();
                estRowParent.FullDescription = $"{text}   {group.Description}";
                estRowParent.Code = text;
                estRowParent.SageId = group.PhaseCode;
                rowDataCollection.Add(estRowParent);
            });
            return rowDataCollection;
        }

        /// <summary>
        /// "-4" (the ALL root) returns an empty collection. "-999" lists phases with no group, and
        /// when there are none the collection also stays empty. Any other value lists the phases in
        /// that group.
        /// </summary>
        public virtual EstRowDataCollection GetItemPhases(string groupPhaseCode)
        {
            EstRowDataCollection rowCollection = new EstRowDataCollection(0);
            List<AssemblyGroupPhase> phaseCollection = null;
            if (groupPhaseCode == "-4")
            {
                return rowCollection;
            }
            else if (groupPhaseCode == "-999")
            {
                List<PhaseEntity> items = _dbContext.PhaseService.ReadPhasesInGroup(null).ToList();
                if (items.Any())
                {
                    phaseCollection = items.Select(a => new AssemblyGroupPhase
                    {
                        Description = a.Description,
                        PhaseCode = a.PhaseCode
                    }).ToList();
                }
            }
            else
            {
                List<PhaseEntity> items = _dbContext.PhaseService.ReadPhasesInGroup(groupPhaseCode).ToList();
                phaseCollection = new List<AssemblyGroupPhase>();
                foreach (PhaseEntity i in items)
                {
                    phaseCollection.Add(new AssemblyGroupPhase
                    {
                        Description = i.Description,
                        PhaseCode = i.PhaseCode
                    });
                }
            }
            if (phaseCollection != null)
            {
                if (phaseCollection.Any())
                {
                    // Sorts on the raw code with a case-insensitive ordinal compare before
                    // padding, so "10" comes before "9".
                    phaseCollection.Sort((x, y) => String.Compare(x.PhaseCode, y.PhaseCode, StringComparison.OrdinalIgnoreCase));
                    bool addZeroPadding = false;
                    string maxLengthPhaseCode = string.Empty;
                    if (phaseCollection.Any())
                    {
                        maxLengthPhaseCode = phaseCollection.Select(a => a.PhaseCode.Trim())
                            .OrderByDescending(s => s.Length).First();
                        addZeroPadding = true;
                    }
                    foreach (var phaseEntity in phaseCollection)
                    {
                        string text = phaseEntity.PhaseCode.Trim();
                        if (addZeroPadding)
                        {
                            text = text.PadLeft(maxLengthPhaseCode.Length, '0');
                        }
                        EstRowDataIPhase estRowDataPhase = new EstRowDataIPhase(_dbContext);
                        // The trimmed group code is the parent id and the RowId prefix. For
                        // example, group "A" and phase "01" give RowId "A01".
                        groupPhaseCode = groupPhaseCode.Trim();
                        estRowDataPhase.RowParentId = groupPhaseCode;
                        estRowDataPhase.RowId = groupPhaseCode + phaseEntity.PhaseCode;
                        estRowDataPhase.PhaseCode = phaseEntity.PhaseCode;
                        estRowDataPhase.GroupPhaseCode = groupPhaseCode;
                        // Description holds the trimmed phase code, while the phase's own
                        // description appears only in FullDescription.
                        estRowDataPhase.Description = phaseEntity.PhaseCode.Trim();
                        estRowDataPhase.FullDescription = $"{text}   {phaseEntity.Description}";
                        estRowDataPhase.Code = text;
                        estRowDataPhase.SageId = phaseEntity.PhaseCode;
                        rowCollection.Add(estRowDataPhase);
                    }
                }
            }
            return rowCollection;
        }

        /// <summary>
        /// Looks items up by phase.SageId, which GetItemPhases sets to the raw phase code, the same
        /// key InitAsync used. An unknown phase gives an empty collection. Items are sorted by item
        /// code, ignoring case.
        /// </summary>
        public virtual EstRowDataCollection GetItems(EstRowData groupPhase, EstRowData phase)
        {
            //Phase
            EstRowDataCollection rowCollection = new EstRowDataCollection(0);
            if (_dbItemDictionary.ContainsKey(phase.SageId))
            {
                //Items
                List<StandardDBItemEntity> itemCollection = _dbItemDictionary[phase.SageId].Select(a => a.Value).ToList();
                itemCollection.Sort((x, y) => String.Compare(x.ItemCode, y.ItemCode, StringComparison.OrdinalIgnoreCase));
                foreach (var item in itemCollection)
                {
                    EstRowDataItem estRowDataItem = new EstRowDataItem(_dbContext);
                    estRowDataItem.GroupId = groupPhase.SageId;
                    // RowParentId follows the same pattern as the phase RowId in GetItemPhases,
                    // trimmed group id plus phase code, so each item hangs under its phase row.
                    estRowDataItem.RowId = groupPhase.SageId?.Trim() + item.Phase.PhaseCode + item.ItemCode;
                    estRowDataItem.RowParentId = groupPhase.SageId?.Trim() + item.Phase.PhaseCode;
                    estRowDataItem.PhaseCode = item.Phase.PhaseCode;
                    estRowDataItem.ItemCode = item.ItemCode;
                    estRowDataItem.HasFormula = (item.Formula != null);
                    estRowDataItem.TakeoffUnit = item.TakeoffUnit?.Name;
                    estRowDataItem.Description = item.Description.Trim();
                    estRowDataItem.FullDescription = $"{item.ItemCode.Trim()}   {item.Description.Trim()}";
                    estRowDataItem.Code = item.ItemCode.Trim();
                    // SageId joins the trimmed phase code and item code with a single space.
                    estRowDataItem.SageId = $"{item.Phase.PhaseCode.Trim()} {item.ItemCode.Trim()}";
                    // ParentFolder separates code and description with three spaces, and Folder
                    // uses one.
                    estRowDataItem.ParentFolder = $"{phase.Code.Trim()}   {item.Phase.Description.Trim()}";
                    estRowDataItem.Folder = $"{phase.Code} {item.Phase.Description.Trim()}";
                    // Unless the group is missing or is the "-999" not-found row, Folder gets the
                    // group code and description in front, joined with "|", for example "A
                    // Walls|01 Framing".
                    if (!string.IsNullOrEmpty(groupPhase.SageId) && groupPhase.SageId != "-999")
                    {
                        estRowDataItem.Folder = $"{groupPhase.Code?.Trim()} {groupPhase.Description?.Trim()}" + "|" + estRowDataItem.Folder;
                    }
                    rowCollection.Add(estRowDataItem);
                }
            }

            return rowCollection;
        }

        public virtual EstRowDataCollection GetAssemblyGroups()
        {
            EstRowDataCollection rowCollection = new EstRowDataCollection(0);
            // The returned collection holds the same cached row objects, so changes to them show
            // up in later calls.
            foreach (EstRowDataAGrp row in _assemblyGroupCollection)
            {
                rowCollection.Add(row);
            }
            return rowCollection;
        }

        public virtual EstRowDataCollection GetAssemblies(string group)
        {
            // The dictionary indexer throws KeyNotFoundException for a group that is not a key, so
            // only SageIds of rows from GetAssemblyGroups are valid.
            List<EstRowDataAsm> itemCollection = _dbAssemblyGroupDictionary[group].Values.ToList();
            EstRowDataCollection rowCollection = new EstRowDataCollection(0);
            foreach (EstRowDataAsm item in itemCollection)
            {
                rowCollection.Add(item);
            }
            return rowCollection;
        }

        #endregion Public Methods

        #region Utility Methods

        /// <summary>
        /// Counts straight from the context, so assemblies and items that were dropped as
        /// duplicates are still included.
        /// </summary>
        internal int GetTotalAssemblyCount()
        {
            var dbAssemblies = _dbContext.StandardDbEntities.Assemblies;
            return dbAssemblies.Count();
        }

        internal int GetTotalItemCount()
        {
            var dbItems = _dbContext.StandardDbEntities.Items;
            return dbItems.Count();
        }

        /// <summary>
        /// Assemblies come as one flat list in which group entries are mixed with plain assemblies.
        /// An assembly belongs to a group when its lower-cased name sorts strictly after that
        /// group's name and before the next group's name.
        /// </summary>
        protected void ReadAllAssemblies()
        {
            var dbAssemblies = _dbContext.StandardDbEntities.Assemblies.ToList();
            _dbAssemblyGroupDictionary = new Dictionary<string, Dictionary<string, EstRowDataAsm>>();
            _dbAssemblyDictionary = new Dictionary<string, EstRowDataAsm>();
            _assemblyGroupCollection = new List<EstRowDataAGrp>();
            EstRowDataAGrp row = new EstRowDataAGrp(_dbContext);
            row.Level = 3;
            row.RowId = "-3";
            row.RowParentId = null;
            row.Description = "ALL";
            row.FullDescription = "ALL";
            row.Code = "ALL";
            row.SageId = "-4";
            _assemblyGroupCollection.Add(row);
            // The "Group not found" row is added only when the first entry is not a group, meaning
            // some assemblies come before any group.
            if (dbAssemblies.FirstOrDefault() != null)
            {
                if (!dbAssemblies.FirstOrDefault().IsGroup)
                {
                    EstRowDataAGrp row1 = new EstRowDataAGrp(_dbContext);
                    row1.RowId = "-2";
                    row1.SageId = "-2";
                    row1.RowParentId = "-3";
                    row1.GroupPhaseCode = null;
                    row1.Description = "Group not found";
                    row1.FullDescription = "Group not found";
                    row1.Code = "Group not found";
                    _assemblyGroupCollection.Add(row1);
                }
            }
            List<StandardDBAssemblyEntity> dbAssemblyGroups = dbAssemblies.Where(assembly => assembly.IsGroup).ToList();
            bool addZeroPadding = false;
            string maxLengthAssemblyGroupName = string.Empty;
            if (dbAssemblyGroups.Any())
            {
                maxLengthAssemblyGroupName = dbAssemblyGroups.Select(a => a.Name.Trim())
                    .OrderByDescending(s => s.Length).First();
                addZeroPadding = true;
            }
            dbAssemblyGroups.ForEach(assemblyGroupEntity =>
            {
                EstRowDataAGrp estRowData = new EstRowDataAGrp(_dbContext);
                string text = assemblyGroupEntity.Name.Trim();
                if (addZeroPadding)
                {
                    text = text.PadLeft(maxLengthAssemblyGroupName.Length, '0');
                }
                estRowData.RowId = assemblyGroupEntity.Name;
                estRowData.RowParentId = "-3";
                estRowData.SageId = assemblyGroupEntity.Name;
                estRowData.GroupPhaseCode = assemblyGroupEntity.Name;
                estRowData.Description = assemblyGroupEntity.Description;
                estRowData.FullDescription = $"{text}   {assemblyGroupEntity.Description}";
                estRowData.Code = text;
                estRowData.Folder = $"{text} {assemblyGroupEntity.Description.Trim()}";
                // The last row is never null because ALL is always added first. Each group sets
                // itself as the NextGroupPhaseCode of the row before it, which chains the rows
                // into name ranges.
                if (_assemblyGroupCollection.LastOrDefault() != null)
                {
                    _assemblyGroupCollection.LastOrDefault().NextGroupPhaseCode = assemblyGroupEntity.Name;
                }
                _assemblyGroupCollection.Add(estRowData);
            });
            _assemblyGroupCollection.ForEach(assemblyGroupRow =>
            {
                Dictionary<string, EstRowDataAsm> valueDictionary = null;
                if (_dbAssemblyGroupDictionary.ContainsKey(assemblyGroupRow.SageId))
                {
                    valueDictionary = _dbAssemblyGroupDictionary[assemblyGroupRow.SageId];
                }
                else
                {
                    valueDictionary = new Dictionary<string, EstRowDataAsm>();
                    _dbAssemblyGroupDictionary.Add(assemblyGroupRow.SageId, valueDictionary);
                }
                List<StandardDBAssemblyEntity> dbAssembliesWithGroupPhase = null;
                // A row with no next group takes every assembly after its own code. A null code
                // compares lower than any string, so ALL does this when a Group not found row
                // follows it or when there are no groups, and then it collects every assembly.
                if (string.IsNullOrEmpty(assemblyGroupRow.NextGroupPhaseCode))
                {
                    string groupPhaseCode = assemblyGroupRow.GroupPhaseCode?.ToLower();
                    dbAssembliesWithGroupPhase = dbAssemblies.Where(assembly =>
                        !assembly.IsGroup && string.Compare(assembly.Name.ToLower(), groupPhaseCode,
                            StringComparison.Ordinal) > 0).ToList();
                }
                else if (string.IsNullOrEmpty(assemblyGroupRow.GroupPhaseCode))
                {
                    // Rows with no code that come directly before the first group take the
                    // assemblies that sort before that group's name.
                    string nextGroupPhaseCode = assemblyGroupRow.NextGroupPhaseCode?.ToLower();
                    dbAssembliesWithGroupPhase = dbAssemblies.Where(assembly =>
                        !assembly.IsGroup && string.Compare(assembly.Name.ToLower(), nextGroupPhaseCode,
                            StringComparison.Ordinal) < 0).ToList();
                }
                else
                {
                    string groupPhaseCode = assemblyGroupRow.GroupPhaseCode?.ToLower();
                    string nextGroupPhaseCode = assemblyGroupRow.NextGroupPhaseCode?.ToLower();
                    dbAssembliesWithGroupPhase = dbAssemblies.Where(assembly =>
                        !assembly.IsGroup && string.Compare(assembly.Name.ToLower(), groupPhaseCode,
                            StringComparison.Ordinal) > 0 && string.Compare(assembly.Name.ToLower(), nextGroupPhaseCode,
                            StringComparison.Ordinal) < 0).ToList();
                }
                dbAssembliesWithGroupPhase.ForEach(assemblyEntity =>
                {
                    // A row with no code gets "-2" the first time it matches an assembly, and this
                    // changes the cached row. ALL can therefore end up with GroupPhaseCode "-2".
                    if (string.IsNullOrEmpty(assemblyGroupRow.GroupPhaseCode)) { assemblyGroupRow.GroupPhaseCode = "-2"; }
                    EstRowDataAsm estRowDataAssembly = new EstRowDataAsm(_dbContext)
                    {
                        Group = assemblyGroupRow.GroupPhaseCode,
                        Assembly = assemblyEntity.Name
                    };
                    estRowDataAssembly.RowId = assemblyGroupRow.GroupPhaseCode + assemblyEntity.Name;
                    estRowDataAssembly.RowParentId = (assemblyGroupRow.GroupPhaseCode ?? "-999");
                    estRowDataAssembly.Code = assemblyEntity.Name.Trim();
                    estRowDataAssembly.SageId = assemblyEntity.Name.Trim();
                    estRowDataAssembly.Description = assemblyEntity.Description;
                    estRowDataAssembly.FullDescription = $"{assemblyEntity.Name.Trim()}   {assemblyEntity.Description.Trim()}";
                    estRowDataAssembly.ParentFolder = assemblyGroupRow.FullDescription;
                    estRowDataAssembly.HasFormula = true;
                    estRowDataAssembly.TakeoffUnit = assemblyEntity.Unit?.Name;
                    estRowDataAssembly.Folder = assemblyGroupRow?.Folder?.Trim();
                    estRowDataAssembly.StandardDBAssemblyEntity = assemblyEntity;
                    // When an assembly falls under more than one row, ALL is processed first and
                    // its row is the one kept here. Both rows refer to the same entity.
                    if (!_dbAssemblyDictionary.ContainsKey(assemblyEntity.Name))
                    {
                        _dbAssemblyDictionary.Add(assemblyEntity.Name, estRowDataAssembly);
                    }
                    if (!valueDictionary.ContainsKey(assemblyEntity.Name))
                    {
                        valueDictionary.Add(assemblyEntity.Name, estRowDataAssembly);
                    }
                });
            });
        }

        #endregion Utility Methods

        #region Resources

        public StandardDBItemEntity GetItemResource(string phaseCode, string itemCode)
        {
            // Writes to the console on every call.
            Console.WriteLine("reading item");
            // Uses raw phase and item codes as keys, and returns null when either is missing.
            if (_dbItemDictionary.ContainsKey(phaseCode) && _dbItemDictionary[phaseCode].ContainsKey(itemCode))
            {
                return _dbItemDictionary[phaseCode][itemCode];
            }

            return null;
        }

        public StandardDBAssemblyEntity GetAssemblyResource(string assemblyId)
        {
            // Keyed by the untrimmed assembly name, and returns null when the name is unknown.
            if (_dbAssemblyDictionary.ContainsKey(assemblyId))
            {
                return _dbAssemblyDictionary[assemblyId].StandardDBAssemblyEntity;
            }

            return null;
        }

        #endregion Resources
    }
}
