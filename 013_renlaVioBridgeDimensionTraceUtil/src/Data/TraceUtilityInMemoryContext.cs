/*
 * Implements the data context purely in memory. The constructor fills fixed lookup lists, and the
 * getters return those same list instances. Trace items live in one list that AddTraceItem appends
 * to, GetAllTraceItems returns and GetDatabase empties. AddDatabase only records a new GUID and
 * the name. Open reports OK, history reads yield null, and the update and add-history methods do
 * nothing, so calling GetDatabase after AddTraceItem discards what was added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using renlaVio.Bridge.DimensionTraceUtility.Model;
using renlaVio.Bridge.DimensionTraceUtility.Services;
using Newtonsoft.Json;

namespace renlaVio.Bridge.DimensionTraceUtility.Data
{
    /// <summary>
    /// MEF exports this as the ITraceUtilityDbContext part with a shared creation policy, so one
    /// container gives every importer the same instance, and with it the same trace list.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ITraceUtilityDbContext))]
    public class TraceUtilityInMemoryContext : ITraceUtilityDbContext
    {
        #region Private Fields

        /// <summary>
        /// Holds every item added since construction or the last GetDatabase call; it starts empty
        /// rather than null, so GetAllTraceItems never returns null.
        /// </summary>
        private List<DimensionTraceInfo> _dimensionTraceCollection = new List<DimensionTraceInfo>();
        private List<ImageItem> _unitCollection;
        private List<ImageItem> _lineStyleItemCollection;
        private List<ImageItem> _fillStyleItemCollection;
        private List<ImageItem> _pointStyleItemCollection;
        private List<ImageItem> _showQuantityOptions;
        private List<string> _showQuantityOptionCollection;
        private List<BooleanText> _booleanTextCollection;
        private List<ImageItem> _dataTypeCollection;
        /// <summary>
        /// Overwritten by each AddDatabase call, so only the latest id and name are kept.
        /// </summary>
        private string _databaseId;
        private string _dbName;

        #endregion

        #region Fields
        private readonly CommonApplicationDataFolderHelper _appDataFolderHelper;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Builds each lookup list once; Ids are chosen per list, so the same number means
        /// different things in different lists, and list order is the order of the Add calls.
        /// </summary>
        public TraceUtilityInMemoryContext()
        {
            //initialize common folder
            _appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

            //Add Unit collection
            _unitCollection = new List<ImageItem>();
            // Units run from Id 1 Inches to Id 8 Kilometers, imperial first, then metric.
            _unitCollection.Add(new ImageItem { Id = 1, Name = "Inches" });
            _unitCollection.Add(new ImageItem { Id = 2, Name = "Feet" });
            _unitCollection.Add(new ImageItem { Id = 3, Name = "Yards" });
            _unitCollection.Add(new ImageItem { Id = 4, Name = "Miles" });
            _unitCollection.Add(new ImageItem { Id = 5, Name = "Millimeters" });
            _unitCollection.Add(new ImageItem { Id = 6, Name = "Centimeters" });
            _unitCollection.Add(new ImageItem { Id = 7, Name = "Meters" });
            _unitCollection.Add(new ImageItem { Id = 8, Name = "Kilometers" });

            //Add line style collection
            _lineStyleItemCollection = new List<ImageItem>();
            // Entries are alphabetical by Name while Ids follow the LineStyle enum, e.g. Solid
            // line is Id 0 = SolidLine yet comes last; callers enumerating the list see this
            // alphabetical order, not Id order.
            _lineStyleItemCollection.Add(new ImageItem { Id = 3, Name = "Dash-dot line" });
            _lineStyleItemCollection.Add(new ImageItem { Id = 4, Name = "Dash-dot-dot line" });
            _lineStyleItemCollection.Add(new ImageItem { Id = 1, Name = "Dashed line" });
            _lineStyleItemCollection.Add(new ImageItem { Id = 2, Name = "Dotted line" });
            _lineStyleItemCollection.Add(new ImageItem { Id = 0, Name = "Solid line" });

            //Add fill style collection
            _fillStyleItemCollection = new List<ImageItem>();
            // Also alphabetical by Name with Ids 1 to 7 out of order; each entry carries a WPF
            // pack URI to an image resource in the DimensionTraceUtility assembly.
            _fillStyleItemCollection.Add(new ImageItem { Id = 5, Name = "Backward diagonal", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/backward-diagonal.png" });
            _fillStyleItemCollection.Add(new ImageItem { Id = 4, Name = "Diagonal cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross-fill.png" });
            _fillStyleItemCollection.Add(new ImageItem { Id = 2, Name = "Forward diagonal", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/forward-diagonal.png" });
            _fillStyleItemCollection.Add(new ImageItem { Id = 6, Name = "Horizontal lines", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/horizontal-lines.png" });
            _fillStyleItemCollection.Add(new ImageItem { Id = 3, Name = "Horz/vert cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross-fill.png" });
            _fillStyleItemCollection.Add(new ImageItem { Id = 1, Name = "Solid color", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/solid-color.png" });
            _fillStyleItemCollection.Add(new ImageItem { Id = 7, Name = "Vertical lines", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/vertical-lines.png" });

            //Add point style collection
            _pointStyleItemCollection = new List<ImageItem>();
            // Point styles are in Id order, 1 to 8, each with a pack URI image.
            _pointStyleItemCollection.Add(new ImageItem { Id = 1, Name = "Horz/vert cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 2, Name = "Diagonal cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 3, Name = "Square-filled", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/Square-filled.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 4, Name = "Circle-filled", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/circle-filled.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 5, Name = "Triangle-filled", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/triangle-filled.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 6, Name = "Square frame", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/square-frame.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 7, Name = "Circular frame", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/circular-frame.png" });
            _pointStyleItemCollection.Add(new ImageItem { Id = 8, Name = "Triangular frame", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/tiangular-frame.png" });

            //Add display quantity options
            _showQuantityOptions = new List<ImageItem>();
            // Ids start at 0 in the order Count, Length, Perimeter, Area, unlike the data type
            // list where Count is 2 and Area is 1, so an Id from one list cannot be used as the
            // other.
            _showQuantityOptions.Add(new ImageItem { Id = 0, Name = "Count" });
            _showQuantityOptions.Add(new ImageItem { Id = 1, Name = "Length" });
            _showQuantityOptions.Add(new ImageItem { Id = 2, Name = "Perimeter" });
            _showQuantityOptions.Add(new ImageItem { Id = 3, Name = "Area" });

            //Add display quantity options
            _showQuantityOptionCollection = new List<string>();
            // The same four names as plain strings, in the same order as the list above.
            _showQuantityOptionCollection.Add("Count");
            _showQuantityOptionCollection.Add("Length");
            _showQuantityOptionCollection.Add("Perimeter");
            _showQuantityOptionCollection.Add("Area");

            //Add boolean text collection
            _booleanTextCollection = new List<BooleanText>();
            _booleanTextCollection.Add(new BooleanText { Id = true, Name = "Yes" });
            _booleanTextCollection.Add(new BooleanText { Id = false, Name = "No" });

            //Add data type collection
            _dataTypeCollection = new List<ImageItem>();
            // Ids 1 to 4 match DimensionQuantityType: Area 1, Count 2, Length 3, Perimeter 4.
            _dataTypeCollection.Add(new ImageItem { Id = 1, Name = "Area" });
            _dataTypeCollection.Add(new ImageItem { Id = 2, Name = "Count" });
            _dataTypeCollection.Add(new ImageItem { Id = 3, Name = "Length" });
            _dataTypeCollection.Add(new ImageItem { Id = 4, Name = "Perimeter" });
        }

        #endregion

        #region Implementation of ITraceUtilityDbContext

        /// <summary>
        /// Each getter returns the stored list object itself typed as IEnumerable, so all callers
        /// share one instance per list and see the constructor's order.
        /// </summary>
        public IEnumerable<ImageItem> GetUnitCollection()
        {
            return _unitCollection;
        }
        public IEnumerable<ImageItem> GetLineStyleItemCollection()
        {
            return _lineStyleItemCollection;
        }
        public IEnumerable<ImageItem> GetFillStyleItemCollection()
        {
            return _fillStyleItemCollection;
        }
        public IEnumerable<ImageItem> GetPointStyleItemCollection()
        {
            return _pointStyleItemCollection;
        }
        public IEnumerable<ImageItem> GetShowQuantityOptions()
        {
            return _showQuantityOptions;
        }
        public IEnumerable<BooleanText> GetBooleanTextCollection()
        {
            return _booleanTextCollection;
        }
        public IEnumerable<string> GetShowQuantityOptionCollection()
        {
            return _showQuantityOptionCollection;
        }
        public IEnumerable<ImageItem> GetDataTypeCollection()
        {
            return _dataTypeCollection;
        }
        /// <summary>
        /// Makes a fresh GUID string on every call, so two calls with the same name return two
        /// different ids; the trace list is left as is.
        /// </summary>
        public string AddDatabase(string dbName)
        {
            _databaseId = Guid.NewGuid().ToString();
            _dbName = dbName;
            return _databaseId;
        }
        /// <summary>
        /// Ignores dbName, empties the trace list and returns an empty string instead of an id, so
        /// items added before this call no longer appear in GetAllTraceItems.
        /// </summary>
        public string GetDatabase(string dbName)
        {
            _dimensionTraceCollection.Clear();
            return string.Empty;
        }
        /// <summary>
        /// Appends without checking for null or duplicates; adding the same item twice lists it
        /// twice.
        /// </summary>
        public void AddTraceItem(DimensionTraceInfo data)
        {
            _dimensionTraceCollection.Add(data);
        }
        /// <summary>
        /// Ignores databaseId and returns the live list; adding or clearing while a caller is still
        /// enumerating makes the List enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId)
        {
            return _dimensionTraceCollection;
        }
        /// <summary>
        /// Does nothing; the list keeps the item objects as they were added.
        /// </summary>
        public void UpdateTraceItem(DimensionTraceInfo data)
        {
        }
        /// <summary>
        /// Always returns null, so callers get no stored history from this context.
        /// </summary>
        public AssignmentHistory GetAssignmentHistory(DimensionTraceInfo data)
        {
            return null;
        }
        /// <summary>
        /// Does nothing; a following GetAssignmentHistory call still returns null.
        /// </summary>
        public void AddAssignmentHistory(DimensionTraceInfo data)
        {
        }
        public void UpdateAssignmentHistory(DimensionTraceInfo data)
        {
        }
        /// <summary>
        /// Returns OK whatever createOk is, never NewDbCreated or an error status.
        /// </summary>
        public DatabaseStatus Open(bool createOk)
        {
            return DatabaseStatus.OK;
        }

        /// <summary>
        /// Clears the history only on the passed record by setting its AssignmentHistory to null;
        /// the trace list is not touched, and a null record throws NullReferenceException.
        /// </summary>
        public void DeleteAssignmentHistory(DimensionTraceInfo record)
        {
            record.AssignmentHistory = null;
        }
        #endregion
    }
}
