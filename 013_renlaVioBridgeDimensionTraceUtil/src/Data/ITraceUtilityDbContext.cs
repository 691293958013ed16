/*
 * Defines the data-access contract for the trace utility's store. It covers lookup lists for
 * units, line, fill and point styles, quantity options, yes/no text and data types. It also covers
 * opening the store, registering or selecting a database by name, and adding, listing and updating
 * trace items and their assignment history.
 */
using System.Collections.Generic;
using renlaVio.Bridge.DimensionTraceUtility.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Data
{
    public interface ITraceUtilityDbContext
    {
        IEnumerable<ImageItem> GetUnitCollection();
        IEnumerable<ImageItem> GetLineStyleItemCollection();
        IEnumerable<ImageItem> GetFillStyleItemCollection();
        IEnumerable<ImageItem> GetPointStyleItemCollection();
        IEnumerable<ImageItem> GetShowQuantityOptions();
        IEnumerable<BooleanText> GetBooleanTextCollection();
        IEnumerable<string> GetShowQuantityOptionCollection();
        IEnumerable<ImageItem> GetDataTypeCollection();
        /// <summary>
        /// createOk is passed in and a DatabaseStatus comes back; the in-memory implementation
        /// reports OK for any argument.
        /// </summary>
        DatabaseStatus Open(bool createOk);
        void AddTraceItem(DimensionTraceInfo data);
        IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId);
        string AddDatabase(string dbName);
        string GetDatabase(string dbName);
        void UpdateTraceItem(DimensionTraceInfo traceItem);
        void AddAssignmentHistory(DimensionTraceInfo data);
        AssignmentHistory GetAssignmentHistory(DimensionTraceInfo data);
        void UpdateAssignmentHistory(DimensionTraceInfo data);
        void DeleteAssignmentHistory(DimensionTraceInfo record);
    }
}
