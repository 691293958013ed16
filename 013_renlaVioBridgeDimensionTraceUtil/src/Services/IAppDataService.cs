/*
 * Declares the data operations for trace items (DimensionTraceInfo): their attributes and
 * assignment history, the extension variables derived from them, the automatic item and resource
 * variable mappings, the WBS and alternate codes, and the databases the items belong to. Most
 * mapping and format updates return a bool and accept an optional flag to limit the change to new
 * records.
 */
using renlaVio.Bridge.DimensionTraceUtility.Model;
using renlaVio.Bridge.DimensionTraceUtility.Sage;
using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    public interface IAppDataService
    {
        List<HistoryVariable> GetAllTkoVariables();

        void UpdateTraceAttributes(DimensionTraceInfo record);
        void InitTraceItem(DimensionTraceInfo record);
        void LoadAssignmentHistory(DimensionTraceInfo item);
        void UpdateNoFormulaItemMapping(DimensionTraceInfo item);

        void AddExtensionVariables(DimensionTraceInfo item);
        void AddExtensionVariables(AssignmentHistory assignmentHistory);

        System.Collections.Generic.ICollection<ExtensionVariable> GetExtensionVariables(DimensionTraceInfo item);

        void RemoveExtensionVariables(DimensionTraceInfo item);

        /// <summary>
        /// The bool result and the optional applyOnlyToNewRecords flag, false by default, recur on
        /// the four mapping methods below, so callers that omit the flag get the default.
        /// </summary>
        bool UpdateExtensionVariableFormat(DimensionTraceInfo record, bool applyOnlyToNewRecords = false);

        bool RemoveAutoItemVariableMapping(
            DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> removedAutoVariableMapping, bool applyOnlyToNewRecords = false);

        bool AddAutoItemVariableMapping(
            DimensionTraceInfo record, IEnumerable<ItemVariableAssignment> removedAutoVariableMapping, bool applyOnlyToNewRecords = false);

        IEnumerable<WbsCode> GetAlternateAndWbsCodes();

        /// <summary>
        /// Takes a List where the matching Add method takes an IEnumerable, so callers must pass a
        /// concrete list here.
        /// </summary>
        bool RemoveAutoResourceVariableMapping(
            DimensionTraceInfo record, List<ResourceVariableAssignment> removedAutoResourceVariableMapping, bool applyOnlyToNewRecords = false);

        bool AddAutoResourceVariableMapping(
            DimensionTraceInfo record, IEnumerable<ResourceVariableAssignment> newAutoResourceVariableMapping, bool applyOnlyToNewRecords = false);

        void AddTraceItem(DimensionTraceInfo traceItem);
        void UpdateTraceItem(DimensionTraceInfo traceItem);
        /// <summary>
        /// Selects items by a database id string; AddDatabase and GetDatabase each take a database
        /// name and return a string.
        /// </summary>
        IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId);

        string AddDatabase(string dbName);
        string GetDatabase(string dbName);

        void UpdateAssignmentHistory(DimensionTraceInfo item);
        /// <summary>
        /// The error code comes back through an out parameter, which the language requires every
        /// implementation to assign before returning, even when the result is true.
        /// </summary>
        bool CanCompleteAssignmentHistory(AssignmentHistory AssignmentHistory, out String errorCode);

        /// <summary>
        /// Formats the extension variable.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="useUnderScoreForExtensionVariable">use _ instead of space</param>
        string FormatExtensionVariableName(
            string input, bool? useUnderScoreForExtensionVariable = null);

        /// <summary>
        /// Takes no arguments, so an implementation must rely on state it already holds.
        /// </summary>
        void OnDatabaseChanged();
    }
}
