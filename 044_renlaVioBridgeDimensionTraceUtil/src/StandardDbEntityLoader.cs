/*
 * Builds and caches the browse rows for a standard estimating database: item groups → phases →
 * items, and assembly groups → assemblies. InitAsync must finish before the dictionary-backed
 * lookups (GetItems, GetItemResource, GetAssemblyGroups, GetAssemblies) are used. It indexes every
 * item by phase code and item code, then calls ReadAllAssemblies, which puts each non-group
 * assembly under the group whose name range holds it. GetItemGroupPhases and GetItemPhases read
 * phases from the phase service on each call. Row ids link child rows to parents, and the
 * synthetic ids "-1", "-2", "-3", "-4" and "-999" pick out the root and "not found" rows.
 */
using DorriVia.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using System.Threading.Tasks;
using System.Reflection;

namespace renlaVio.Bridge.DimensionTraceUtility.DorriVia.SQL
{
    public class StandardDbEntityLoader
    {
        protected readonly SageEstimateDbContext _dbContext;
        /// <summary>
        /// Outer key is the untrimmed phase code; inner key is the untrimmed item code. For a
        /// duplicate pair, the first entity read is kept.
        /// </summary>
        private Dictionary<string, Dictionary<string, StandardDBItemEntity>> _dbItemDictionary;
        /// <summary>
        /// Keyed by an assembly group row's SageId ("-4" for the root, "-2" for the ungrouped row,
        /// otherwise the group name), then by assembly name.
        /// </summary>
        private Dictionary<string, Dictionary<string, EstRowDataAsm>> _dbAssemblyGroupDictionary;
        /// <summary>
        /// Initialised here so GetAssemblyGroups returns an empty collection rather than throwing
        /// if it is called before InitAsync.
        /// </summary>
        private List<EstRowDataAGrp> _assemblyGroupCollection = new List<EstRowDataAGrp>();
        /// <summary>
        /// Holds every assembly row once, by untrimmed assembly name, whichever group it fell
        /// under.
        /// </summary>
        private Dictionary<string, EstRowDataAsm> _dbAssemblyDictionary;

        public StandardDbEntityLoader(SageEstimateDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// The work runs as a started task, so callers must await it before any lookup that reads
        /// the dictionaries; until then _dbItemDictionary is null and GetItems or GetItemResource
        /// would throw.
        /// </summary>
        internal virtual Task InitAsync()
        {
            return Task.Factory.StartNew(() => {
                var items = _dbContext.StandardDbEntities.Items;
                _dbItemDictionary = new Dictionary<string, Dictionary<string, StandardDBItemEntity>>();
                // ReadAllAssemblies replaces these three fields again at the end, so only the item
                // dictionary built in this loop survives as created here.
                _dbAssemblyGroupDictionary = new Dictionary<string, Dictionary<string, EstRowDataAsm>>();
                _assemblyGroupCollection = new List<EstRowDataAGrp>();
                _dbAssemblyDictionary = new Dictionary<string, EstRowDataAsm>();

                Dictionary<string, StandardDBItemEntity> itemDictionary = null;
                foreach (StandardDBItemEntity entity in items)
                {
                    // Each entity is filed under its phase code, and a phase dictionary is created
                    // the first time that code is seen.
                    itemDictionary = null;
                    if (_dbItemDictionary.ContainsKey(entity.Phase.PhaseCode))
                    {
                        itemDictionary = _dbItemDictionary[entity.Phase.PhaseCode];
                    }
                    else
                    {
                        itemDictionary = new Dictionary<string, StandardDBItemEntity>();
                        _dbItemDictionary.Add(entity.Phase.PhaseCode, itemDictionary);
                    }

                    // Dictionary keys use ordinal, case-sensitive equality, so item codes that
                    // differ only in case or padding are stored as separate entries.
                    if (!itemDictionary.ContainsKey(entity.ItemCode))
                    {
                        itemDictionary.Add(entity.ItemCode, entity);
                    }
                }

                // Runs inside the same task, so the assembly tables are ready as soon as the
                // returned task completes.
                ReadAllAssemblies();
            });
        }

        /// <summary>
        /// Reads group phases from the phase service on every call; it does not use the cached
        /// dictionaries.
        /// </summary>
        public EstRowDataCollection GetItemGroupPhases()
        {
            List<PhaseEntity> groupPhases = _dbContext.PhaseService.ReadGroupPhases().ToList();
            EstRowDataCollection estRowDataCollection = new EstRowDataCollection();

            // Root row with RowId "-1", which every other row here names as its parent. Its SageId
            // "-4" is the value GetItemPhases answers with an empty collection.
            EstRowDataIGrp all = new EstRowDataIGrp();
            all.Description = "ALL";
            all.FullDescription = "ALL";
            all.Code = "ALL";
            all.Level = 3;
            all.RowId = "-1";
            all.SageId = "-4";
            all.RowParentId = null;
            estRowDataCollection.Add(all);

            // Holder for phases that belong to no group. Its SageId "-999" makes GetItemPhases ask
            // for ungrouped phases and makes GetItems leave the group prefix off the folder path.
            EstRowDataIGrp notFound = new EstRowDataIGrp();
            notFound.RowId = "-999";
            notFound.SageId = "-999";
            notFound.RowParentId = "-1";
            notFound.Description = "Group Phase not found";
            notFound.FullDescription = "Group Phase not found";
            estRowDataCollection.Add(notFound);

            bool addZeroPadding = false;
            string maxLengthPhaseCode = string.Empty;
            if (groupPhases.Any())
            {
                // Only the length of the longest trimmed code is used. For example, codes "5",
                // "12" and "100" give length 3, so the display codes become "005", "012" and
                // "100".
                maxLengthPhaseCode = groupPhases.Select(a => a.PhaseCode.Trim()).OrderByDescending(s => s.Length).First();
                addZeroPadding = true;
            }

            groupPhases.ForEach(group =>
            {
                string code = group.PhaseCode.Trim();
                if (addZeroPadding)
                {
                    code = code.PadLeft(maxLengthPhaseCode.Length, '0');
                }

                EstRowDataIGrp phase = new EstRowDataIGrp();
                // RowId and SageId keep the untrimmed phase code, while Code holds the trimmed,
                // zero-padded form that is used only for display.
                phase.RowId = group.PhaseCode;
                phase.RowParentId = "-1";
                phase.GroupPhaseCode = group.PhaseCode.Trim();
                phase.Description = group.Description.Trim();
                // Display text is the padded code, three spaces, then the untrimmed description.
                phase.FullDescription = string.Format("{0}   {1}", code, group.Description);
                phase.Code = code;
                phase.SageId = group.PhaseCode;
                estRowDataCollection.Add(phase);
            });

            return estRowDataCollection;
        }

        public virtual EstRowDataCollection GetItemPhases(string groupPhaseCode)
        {
            EstRowDataCollection estRowDataCollection = new EstRowDataCollection();

            List<AssemblyGroupPhase> phases = null;
            // "-4" is the SageId of the root "ALL" row, which lists no phases of its own.
            if (groupPhaseCode == "-4")
            {
                return estRowDataCollection;
            }

            // "-999" is the "Group Phase not found" row; its phases come from ReadPhasesInGroup
            // with a null group.
            if (groupPhaseCode == "-999")
            {
                var phaseEntities = _dbContext.PhaseService.ReadPhasesInGroup(null).ToList();
                if (phaseEntities.Any())
                {
                    phases = phaseEntities
                        .Select(a => new AssemblyGroupPhase() { Description = a.Description, PhaseCode = a.PhaseCode })
                        .ToList();
                }
            }
            else
            {
                var phaseEntities = _dbContext.PhaseService.ReadPhasesInGroup(groupPhaseCode).ToList();
                phases = new List<AssemblyGroupPhase>();
                foreach (var phaseEntity in phaseEntities)
                {
                    phases.Add(new AssemblyGroupPhase() { Description = phaseEntity.Description, PhaseCode = phaseEntity.PhaseCode });
                }

            }

            if (phases != null && phases.Any())
            {
                // Sorted by code ordinally, ignoring case, before padding. The order therefore
                // follows the raw codes, so "10" comes before "9" even though they display as "10"
                // and "09".
                phases.Sort((x, y) => string.Compare(x.PhaseCode, y.PhaseCode, StringComparison.OrdinalIgnoreCase));

                bool addZeroPadding = false;
                string maxLengthPhaseCode = string.Empty;
                if (phases.Any())
                {
                    maxLengthPhaseCode = phases.Select(a => a.PhaseCode.Trim()).OrderByDescending(s => s.Length).First();
                    addZeroPadding = true;
                }

                foreach (AssemblyGroupPhase phase in phases)
                {
                    string code = phase.PhaseCode.Trim();
                    if (addZeroPadding)
                    {
                        code = code.PadLeft(maxLengthPhaseCode.Length, '0');
                    }

                    EstRowDataIPhase newPhase = new EstRowDataIPhase(_dbContext);
                    // Trimmed so that RowId, RowParentId and GroupPhaseCode match across rows. For
                    // example, group "01 " and phase "0100" give RowId "010100" under parent "01".
                    groupPhaseCode = groupPhaseCode.Trim();
                    newPhase.RowParentId = groupPhaseCode;
                    newPhase.RowId = groupPhaseCode + phase.PhaseCode;
                    newPhase.PhaseCode = phase.PhaseCode;
                    newPhase.GroupPhaseCode = groupPhaseCode;
                    // Description carries the trimmed phase code; the phase's own description
                    // appears only in FullDescription.
                    newPhase.Description = phase.PhaseCode.Trim();
                    newPhase.FullDescription = string.Format("{0}   {1}", code, phase.Description);
                    newPhase.Code = code;
                    // SageId is the untrimmed phase code because GetItems uses it as the key into
                    // _dbItemDictionary, which was built from untrimmed codes.
                    newPhase.SageId = phase.PhaseCode;
                    estRowDataCollection.Add(newPhase);
                }
            }

            return estRowDataCollection;
        }

        /// <summary>
        /// Returns an empty collection when the phase's SageId has no items. Items are sorted by
        /// item code, ordinally and ignoring case.
        /// </summary>
        public virtual EstRowDataCollection GetItems(EstRowData groupPhase, EstRowData phase)
        {
            var estRowDataCollection = new EstRowDataCollection();
            if (_dbItemDictionary.ContainsKey(phase.SageId))
            {
                List<StandardDBItemEntity> items = _dbItemDictionary[phase.SageId].Select(a => a.Value).ToList();
                items.Sort((x, y) => string.Compare(x.ItemCode, y.ItemCode, StringComparison.OrdinalIgnoreCase));
                foreach (StandardDBItemEntity item in items)
                {
                    EstRowDataItem estRow = new EstRowDataItem();
                    estRow.GroupId = groupPhase.SageId;
                    // Ids concatenate the group SageId, phase code and item code, so an item's
                    // RowParentId equals the RowId that GetItemPhases gave its phase when the
                    // group code matches.
                    estRow.RowId = groupPhase.SageId + item.Phase.PhaseCode + item.ItemCode;
                    estRow.RowParentId = groupPhase.SageId + item.Phase.PhaseCode;
                    estRow.PhaseCode = item.Phase.PhaseCode;
                    estRow.ItemCode = item.ItemCode;
                    estRow.HasFormula = item.Formula != null;
                    estRow.TakeoffUnit = item.TakeoffUnit?.Name;
                    estRow.Description = item.Description.Trim();
                    estRow.FullDescription = string.Format("{0}   {1}", item.ItemCode.Trim(), item.Description.Trim());
                    estRow.Code = item.ItemCode.Trim();
                    // SageId is the trimmed phase code and trimmed item code separated by a single
                    // space, for example "0100 A1".
                    estRow.SageId = string.Format("{0} {1}", item.Phase.PhaseCode.Trim(), item.ItemCode.Trim());
                    estRow.ParentFolder = string.Format("{0}   {1}", phase.Code.Trim(), item.Phase.Description.Trim());
                    // Folder uses one space between code and description, while ParentFolder uses
                    // three, matching the FullDescription format of the phase rows.
                    estRow.Folder = string.Format("{0} {1}", phase.Code, item.Phase.Description.Trim());
                    // For real groups the group is prepended with a "|" separator. For example,
                    // group "01"/"Site" and phase "0100"/"Clearing" give "01 Site|0100 Clearing".
                    // The "-999" and empty group ids get no prefix.
                    if (!string.IsNullOrEmpty(groupPhase.SageId) && groupPhase.SageId != "-999")
                    {
                        estRow.Folder = string.Format("{0} {1}|", groupPhase.Code?.Trim(), groupPhase.Description?.Trim()) + estRow.Folder;
                    }

                    estRowDataCollection.Add(estRow);
                }
            }

            return estRowDataCollection;
        }

        /// <summary>
        /// Copies the cached rows into a new collection in build order: the root first, then the
        /// ungrouped row if one was made, then the groups in list order.
        /// </summary>
        public virtual EstRowDataCollection GetAssemblyGroups()
        {
            var estRowDataCollection = new EstRowDataCollection();
            foreach (var item in _assemblyGroupCollection)
            {
                estRowDataCollection.Add(item);
            }

            return estRowDataCollection;
        }

        public virtual EstRowDataCollection GetAssemblies(string group)
        {
            // The indexer throws KeyNotFoundException for a group that ReadAllAssemblies did not
            // register. Valid keys are "-4" (always empty), "-2" when the ungrouped row exists,
            // and group names.
            List<EstRowDataAsm> items = _dbAssemblyGroupDictionary[group].Values.ToList();
            
            EstRowDataCollection estRowDataCollection = new EstRowDataCollection();

            foreach (EstRowDataAsm item in items)
            {
                estRowDataCollection.Add(item);
            }

            return estRowDataCollection;
        }

        /// <summary>
        /// Runs Count on the assembly source each time it is called, independent of the cached
        /// rows.
        /// </summary>
        internal int GetTotalAssemblyCount()
        {
            return _dbContext.StandardDbEntities.Assemblies.Count();
        }

        internal int GetTotalItemCount()
        {
            return _dbContext.StandardDbEntities.Items.Count();
        }

        /// <summary>
        /// Assembly groups act as named boundaries. Each non-group assembly is placed under the
        /// group whose name sorts directly at or below it, going by the order of groups in the
        /// list.
        /// </summary>
        protected void ReadAllAssemblies()
        {
            // Materialised once because the entities are filtered several times below, once per
            // group row.
            var assemblyEntities = _dbContext.StandardDbEntities.Assemblies.ToList();

            _dbAssemblyGroupDictionary = new Dictionary<string, Dictionary<string, EstRowDataAsm>>();
            _dbAssemblyDictionary = new Dictionary<string, EstRowDataAsm>();
            _assemblyGroupCollection = new List<EstRowDataAGrp>();

            // Root row "-3" that every group row points to. It is skipped during assignment, so
            // its dictionary entry stays empty.
            EstRowDataAGrp notFoundAssemblyGroup = new EstRowDataAGrp(_dbContext);
            notFoundAssemblyGroup.Level = 3;
            notFoundAssemblyGroup.RowId = "-3";
            notFoundAssemblyGroup.RowParentId = null;
            notFoundAssemblyGroup.Description = "ALL";
            notFoundAssemblyGroup.FullDescription = "ALL";
            notFoundAssemblyGroup.Code = "ALL";
            notFoundAssemblyGroup.SageId = "-4";
            _assemblyGroupCollection.Add(notFoundAssemblyGroup);

            // The ungrouped row is added only when the first entity is a plain assembly. That row
            // takes assemblies whose names sort before the first group's name.
            if (assemblyEntities.FirstOrDefault() != null && assemblyEntities.FirstOrDefault().IsGroup == false)
            {
                EstRowDataAGrp notAssignedAssemblyGroup = new EstRowDataAGrp(_dbContext);
                notAssignedAssemblyGroup.RowId = "-2";
                notAssignedAssemblyGroup.SageId = "-2";
                notAssignedAssemblyGroup.RowParentId = "-3";
                notAssignedAssemblyGroup.GroupPhaseCode = null;
                notAssignedAssemblyGroup.Description = "Group not found";
                notAssignedAssemblyGroup.FullDescription = "Group not found";
                notAssignedAssemblyGroup.Code = "Group not found";
                _assemblyGroupCollection.Add(notAssignedAssemblyGroup);
            }

            List<StandardDBAssemblyEntity> assemblyGroups = assemblyEntities.Where(assembly => assembly.IsGroup == true).ToList();
            bool addZeroPadding = false;
            string maxLengthAssemblyGroupName = string.Empty;
            if (assemblyGroups.Any())
            {
                // Zero-pads group names to the longest trimmed name, in the same way as the phase
                // codes, but only for Code, FullDescription and Folder; RowId and SageId keep the
                // raw name.
                maxLengthAssemblyGroupName = assemblyGroups.Select(a => a.Name.Trim()).OrderByDescending(s => s.Length).First();
                addZeroPadding = true;
            }

            assemblyGroups.ForEach(assemblyGroupEntity =>
            {
                EstRowDataAGrp assemblyGroupRow = new EstRowDataAGrp(_dbContext);
                string code = assemblyGroupEntity.Name.Trim();
                if (addZeroPadding)
                {
                    code = code.PadLeft(maxLengthAssemblyGroupName.Length, '0');
                }

                assemblyGroupRow.RowId = assemblyGroupEntity.Name;
                assemblyGroupRow.RowParentId = "-3";
                assemblyGroupRow.SageId = assemblyGroupEntity.Name;
                assemblyGroupRow.GroupPhaseCode = assemblyGroupEntity.Name;

                assemblyGroupRow.Description = assemblyGroupEntity.Description;
                assemblyGroupRow.FullDescription = string.Format("{0}   {1}", code, assemblyGroupEntity.Description);
                assemblyGroupRow.Code = code;
                assemblyGroupRow.Folder = string.Format("{0} {1}", code, assemblyGroupEntity.Description.Trim());


                // The root row is always present, so LastOrDefault never returns null here. Each
                // group name becomes the upper bound (NextGroupPhaseCode) of the row added before
                // it, so the last group has no upper bound.
                if (_assemblyGroupCollection.LastOrDefault() != null)
                {
                    _assemblyGroupCollection.LastOrDefault().NextGroupPhaseCode = assemblyGroupEntity.Name;
                }

                _assemblyGroupCollection.Add(assemblyGroupRow);
            });

            // Every row gets a dictionary entry, including the root, so GetAssemblies finds a key
            // for each SageId listed by GetAssemblyGroups.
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

                if (assemblyGroupRow.Description != "ALL")
                {
                    List<StandardDBAssemblyEntity> assemblies = new List<StandardDBAssemblyEntity>();
                    // Three range cases, all compared lowercase and ordinal with strict bounds.
                    // The last group takes names above its own, the ungrouped row takes names
                    // below the first group, and the others take names between their own and the
                    // next group. For example, with groups "A100" and "B200", "a150" falls under
                    // A100 and "c1" falls under B200.
                    if (string.IsNullOrEmpty(assemblyGroupRow.NextGroupPhaseCode))
                    {
                        // When there are no groups, the ungrouped row reaches this branch with a
                        // null bound. Any non-null name compares greater than null, so it receives
                        // every plain assembly.
                        string groupPhaseCode = assemblyGroupRow.GroupPhaseCode?.ToLower();
                        assemblies = assemblyEntities
                        .Where(assembly => assembly.IsGroup == false && string.Compare(assembly.Name.ToLower(), groupPhaseCode, StringComparison.Ordinal) > 0).ToList();
                    }
                    else if (string.IsNullOrEmpty(assemblyGroupRow.GroupPhaseCode))
                    {
                        string nextGroupPhaseCode = assemblyGroupRow.NextGroupPhaseCode?.ToLower();
                        assemblies = assemblyEntities
                        .Where(assembly => assembly.IsGroup == false && string.Compare(assembly.Name.ToLower(), nextGroupPhaseCode, StringComparison.Ordinal) < 0).ToList();
                    }
                    else
                    {
                        string groupPhaseCode = assemblyGroupRow.GroupPhaseCode?.ToLower();
                        string nextGroupPhaseCode = assemblyGroupRow.NextGroupPhaseCode?.ToLower();
                        assemblies = assemblyEntities
                        .Where(assembly => assembly.IsGroup == false
                            && string.Compare(assembly.Name.ToLower(), groupPhaseCode, StringComparison.Ordinal) > 0
                            && string.Compare(assembly.Name.ToLower(), nextGroupPhaseCode, StringComparison.Ordinal) < 0).ToList();
                    }

                    assemblies.ForEach(assemblyEntity =>
                    {
                        // The ungrouped row has no group code, so it takes "-2" here, and only
                        // once it has at least one assembly. Its assemblies then get Group, RowId
                        // and RowParentId built from "-2".
                        if (string.IsNullOrEmpty(assemblyGroupRow.GroupPhaseCode))
                        {
                            assemblyGroupRow.GroupPhaseCode = "-2";
                        }

                        EstRowDataAsm assembly = new EstRowDataAsm(_dbContext)
                        {
                            Group = assemblyGroupRow.GroupPhaseCode,
                            Assembly = assemblyEntity.Name
                        };
                        assembly.RowId = assemblyGroupRow.GroupPhaseCode + assemblyEntity.Name;
                        assembly.RowParentId = assemblyGroupRow.GroupPhaseCode ?? "-999";
                        assembly.Code = assemblyEntity.Name.Trim();
                        assembly.SageId = assemblyEntity.Name.Trim();
                        assembly.Description = assemblyEntity.Description;
                        assembly.FullDescription = string.Format("{0}   {1}", assemblyEntity.Name.Trim(), assemblyEntity.Description.Trim());
                        // ParentFolder takes the group's FullDescription, while Folder takes the
                        // group's trimmed Folder text.
                        assembly.ParentFolder = assemblyGroupRow.FullDescription;
                        assembly.HasFormula = true;
                        assembly.TakeoffUnit = assemblyEntity.Unit?.Name;
                        assembly.Folder = assemblyGroupRow?.Folder?.Trim();
                        // Names use ordinal, case-sensitive keys; if a name repeats, the first row
                        // built for it is kept in each dictionary.
                        if (!_dbAssemblyDictionary.ContainsKey(assemblyEntity.Name))
                        {
                            _dbAssemblyDictionary.Add(assemblyEntity.Name, assembly);
                        }

                        if (!valueDictionary.ContainsKey(assemblyEntity.Name))
                        {
                            valueDictionary.Add(assemblyEntity.Name, assembly);
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Returns null unless both the phase code and the item code match stored keys exactly,
        /// untrimmed and with the same case.
        /// </summary>
        public StandardDBItemEntity GetItemResource(string phaseCode, string itemCode)
        {
            if (_dbItemDictionary.ContainsKey(phaseCode) && _dbItemDictionary[phaseCode].ContainsKey(itemCode))
            {
                return _dbItemDictionary[phaseCode][itemCode];
            }

            return null;
        }

        public StandardDBAssemblyEntity GetAssemblyResource(string assemblyId)
        {
            return null;
        }
    }
}
