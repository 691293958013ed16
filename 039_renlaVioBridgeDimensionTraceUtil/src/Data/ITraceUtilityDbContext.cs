using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    /// <summary>
    /// Trace Utility Data Base Context
    /// </summary>
    public interface ITraceUtilityDbContext
    {
        #region Data Types Dictionary

        /// <summary>
        /// Gets the unit collection.
        /// </summary>        
        IEnumerable<ImageItem> GetUnitCollection();

        /// <summary>
        /// Gets the extention unit collection.
        /// </summary>
        IEnumerable<StringImageItem> GetExtensionUnitCollection();

        /// <summary>
        /// Separate from the extension unit collection above. Both return string-keyed image items.
        /// </summary>
        IEnumerable<StringImageItem> GetExtensionVariableUnitCollection();

        /// <summary>
        /// Gets the line style item collection.
        /// </summary>        
        IEnumerable<ImageItem> GetLineStyleItemCollection();

        /// <summary>
        /// Gets the fill style item collection.
        /// </summary>        
        IEnumerable<ImageItem> GetFillStyleItemCollection();

        /// <summary>
        /// Gets the point style item collection.
        /// </summary>        
        IEnumerable<ImageItem> GetPointStyleItemCollection();

        /// <summary>
        /// Gets the show quantity options.
        /// </summary>        
        IEnumerable<ImageItem> GetShowQuantityOptions();

        /// <summary>
        /// Gets the boolean text collection.
        /// </summary>        
        IEnumerable<BooleanText> GetBooleanTextCollection();

        /// <summary>
        /// Gets the show quantity option collection.
        /// </summary>        
        IEnumerable<string> GetShowQuantityOptionCollection();

        /// <summary>
        /// Gets the desc quantity item collection.
        /// </summary>        
        IEnumerable<ImageItem> GetDescQuantityItemCollection();

        /// <summary>
        /// Gets the increment key collection.
        /// </summary>
        IEnumerable<ImageItem> GetIncrementKeyCollection();

        /// <summary>
        /// Gets the hide if not used collection.
        /// </summary>        
        IEnumerable<StringImageItem> GetHideIfNotUsedCollection();

        #endregion

        #region Database management Members

        /// <summary>
        /// createOk is passed to the context on open. The result reports creation, success, an
        /// upgrade needed on the client or server side, or an unknown error.
        /// </summary>
        DatabaseStatus Open(bool createOk);
        #endregion

        #region TraceUtility items Members

        /// <summary>
        /// The add, delete and update calls each take a whole trace record rather than an id.
        /// </summary>
        void AddTraceItem(DimensionTraceInfo data);
        void DeleteTraceItem(DimensionTraceInfo data);
        /// <summary>
        /// Returns the trace items for one database id, which comes from AddDatabase or
        /// GetDatabase.
        /// </summary>
        IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId);
        #endregion

        #region Database Members
        /// <summary>
        /// Both calls return a database id string that scopes trace items and assignment history.
        /// </summary>
        string AddDatabase(string dbName);
        string GetDatabase(string dbName);
        void UpdateTraceItem(DimensionTraceInfo traceItem);
        #endregion

        #region  Assignment history Members

        /// <summary>
        /// Assignment history is looked up and changed through the trace record it belongs to.
        /// </summary>
        void AddAssignmentHistory(DimensionTraceInfo data);
        AssignmentHistory GetAssignmentHistory(DimensionTraceInfo data);
        void UpdateAssignmentHistory(DimensionTraceInfo data);
        void DeleteAssignmentHistory(DimensionTraceInfo record);
        #endregion

        /// <summary>
        /// Looks up a single trace item by its id string.
        /// </summary>
        DimensionTraceInfo GetTraceItem(string traceItemId);
        void Clear();
        /// <summary>
        /// There are two overloads: one builds quantities from standard traces and the other from
        /// extensions.
        /// </summary>
        IEnumerable<DimensionQuantity> AddDataTypeCollection(List<StandardTrace> stdTraceCollection);
        IEnumerable<DimensionQuantity> AddDataTypeCollection(List<DimensionExtension> extensionCollection);
    }
}
