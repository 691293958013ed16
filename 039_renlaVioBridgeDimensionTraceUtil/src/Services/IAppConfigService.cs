/*
 * Keeps application settings behind a read-write Settings property with Load and Save. It also
 * stores lists of automatic item and resource variable mappings and several boolean flags, each
 * flag with its own getter and saver. Removed item mappings have their own get and remove calls.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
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
        List<ItemVariableAssignment> GetRemovedAutoItemVariableMappingCollection();
        void RemoveAutoItemVariableMappingCollection(ItemVariableAssignment data);
        void Clear();
    }
}
