/*
 * Serves trace items and their assignment histories. It builds a trace item from an estimate row
 * for a given database id, adds, updates, deletes and lists trace items, and manages extension
 * variables and automatic item and resource variable mappings. It also handles WBS codes and
 * secondary trace items registered under a primary one. Init takes the DatabaseSource to work
 * from.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public interface IAppDataService
    {        
        #region TraceUtility methods
        DimensionTraceInfo GetDimensionTraceItem(EstRowData item, string databaseId);
        List<HistoryVariable> GetAllTkoVariables();
        void UpdateTraceAttributes(DimensionTraceInfo record);
        /// <summary>
        /// Callers that omit secondaryTraceItem pass false, so the one-argument call is the
        /// non-secondary case.
        /// </summary>
        void InitTraceItem(DimensionTraceInfo record, bool secondaryTraceItem = false);
        void LoadAssignmentHistory(DimensionTraceInfo item);
        void UpdateNoFormulaItemMapping(DimensionTraceInfo item);
        void AddAllExtensionVariables(DimensionTraceInfo item);
        void AddGenericExtensionVariables(DimensionTraceInfo item);
        void AddExtensionVariables(AssignmentHistory assignmentHistory, List<ExtensionVariable> extensionVariableCollection);
        ICollection<ExtensionVariable> GetAllExtensionVariables(DimensionTraceInfo item);
        void RemoveExtensionVariables(DimensionTraceInfo item);
        /// <summary>
        /// This update and the four auto-mapping methods below each take applyOnlyToNewRecords,
        /// which defaults to false, and each returns a bool to the caller.
        /// </summary>
        bool UpdateExtensionVariableFormat(DimensionTraceInfo record, bool applyOnlyToNewRecords = false);
        bool RemoveAutoItemVariableMapping(DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> removedAutoVariableMapping, bool applyOnlyToNewRecords = false);
        bool AddAutoItemVariableMapping(DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> removedAutoVariableMapping, bool applyOnlyToNewRecords = false);
        IEnumerable<WbsCode> GetAlternateAndWbsCodes();
        /// <summary>
        /// Takes a List, not an IEnumerable like its add counterpart, so callers must pass a
        /// concrete list.
        /// </summary>
        bool RemoveAutoResourceVariableMapping(DimensionTraceInfo record, List<ResourceVariableAssignment> removedAutoResourceVariableMapping, bool applyOnlyToNewRecords = false);
        bool AddAutoResourceVariableMapping(DimensionTraceInfo record, IEnumerable<ResourceVariableAssignment> newAutoResourceVariableMapping, bool applyOnlyToNewRecords = false);
        #endregion

        #region Data base methods
        void AddTraceItem(DimensionTraceInfo traceItem);
        void DeleteTraceItem(DimensionTraceInfo traceItem);
        void UpdateTraceItem(DimensionTraceInfo traceItem);
        IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId);
        IEnumerable<DimensionTraceInfo> GetAllTsxTraceItems(string databaseId);
        string AddDatabase(string dbName);
        string GetDatabase(string dbName);
        #endregion

        #region Assignment history methods
        void UpdateAssignmentHistory(DimensionTraceInfo item);
        /// <summary>
        /// Reports through a bool and an out error code. The caller must supply a variable for the
        /// code even when only the bool is used.
        /// </summary>
        bool CanCompleteAssignmentHistory(DimensionTraceInfo item, out string errorCode);
        #endregion

        /// <summary>
        /// The nullable parameter defaults to null, so callers can pass true or false, or leave it
        /// out as a third case.
        /// </summary>
        string FormatExtensionVariableName(string input, bool? useUnderScoreForExtensionVariable = null);
        void OnDatabaseChanged();
        Dictionary<string, List<SecondaryTraceItemRequestParam>> GetSecondaryTraceItemRegister();
        void UpdateSecondaryTraceItem(DimensionTraceInfo currentTraceItem, string variableName, DimensionTraceInfo traceItem);
        /// <summary>
        /// Besides returning the request parameter, it sets the out flag secondaryTraceItemExists.
        /// </summary>
        SecondaryTraceItemRequestParam RegisterSecondaryTraceItem(DimensionTraceInfo primaryTraceItem, string variableName, out bool secondaryTraceItemExists);        
        List<SecondaryTraceItemRequestParam> GetAllSecondaryTraceItems(string primaryTraceItemId);
        DimensionTraceInfo GetTraceItem(string traceItem);
        void UpdateSecondaryTraceItemAssignmentHistory(DimensionTraceInfo currentTraceItem, string variableName, AssignmentHistory assignmentHistory);
        string GetDataType1(int dimensionQuantityRefId);
        void Clear();
        void Init(DatabaseSource databaseSource);
        void AddNewWbsValue(string description, string displayText, string empty);
        void UpdateExtensionReference(DimensionTraceInfo item);
    }
}
