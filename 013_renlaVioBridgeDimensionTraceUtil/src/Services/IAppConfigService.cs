/*
 * Declares the configuration service. It holds a Settings object read by Load and written by Save.
 * It has get and save calls for automatic item and resource variable mappings, and for flags on
 * extension-variable underscores, default mappings and auto-mapping activity.
 */
using renlaVio.Bridge.DimensionTraceUtility.Model;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    public interface IAppConfigService
    {
        SQLTraceUtilitySettings Settings { get; set; }
        void Load();
        void Save();
        List<ItemVariableAssignment> GetAutoItemVariableMappingCollection();
        void SaveAutoItemVariableMappingCollection(IEnumerable<ItemVariableAssignment> data);
        List<ResourceVariableAssignment> GetAutoResourceVariableMappingCollection();
        void SaveAutoResourceVariableMappingCollection(IEnumerable<ResourceVariableAssignment> data);
        void SaveUseUnderScoreForExtVarSetting(bool value);
        bool GetUseUnderScoreForExtVarSetting();
        bool IsDefaultMappingAdded();
        void UpdateDefaultMappingAdded(bool value);
        void OnDatabaseChanged();
        void CancelVariableMappingChanges();
        void SaveAutoMappingActiveSetting(bool value);
        bool GetAutoMappingActiveSetting();
        /// <summary>
        /// Only item mappings have a removed list and a remove call; resource mappings have
        /// neither.
        /// </summary>
        List<ItemVariableAssignment> GetRemovedAutoItemVariableMappingCollection();
        void RemoveAutoItemVariableMappingCollection(ItemVariableAssignment data);
    }
}
