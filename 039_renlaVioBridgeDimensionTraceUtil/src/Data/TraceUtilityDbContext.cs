/*
 * Opens an embedded record database in a folder under the common application-data path, and stores
 * dimension trace items and their assignment history as rows. Each row has searchable key columns
 * beside a serialized Data blob. The constructor sets up the folder, connection, session and the
 * fixed option lists. Open then declares the tables through Build, logs on, and either creates the
 * file with a version record or checks the stored version before opening it. Keyed reads and all
 * writes build their records through CreateRecord and find named columns through GetCtIndex.
 * GetAllTraceItems caches what it reads, and GetTraceItem, DeleteTraceItem and Clear work on that
 * cache.
 */
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using FairCom.CtreeDb;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Data
{
    /// <summary>
    /// Opens the embedded trace database and supplies the fixed option lists the editor binds to.
    /// All four tables share one data file, and table numbers 0 to 3 in Build must match the
    /// Tables values used everywhere else.
    /// </summary>
    public class TraceUtilityDbContext : ITraceUtilityDbContext
    {
        /// <summary>
        /// Split on ';' in the constructor, so several names could be listed; Open uses only the
        /// first entry of the connection's list as the data file that every table in Build shares.
        /// </summary>
        private string _dbFileNames = "renlaVioTraceUtility.0Data.ctr";
        private readonly CommonApplicationDataFolderHelper _appDataFolderHelper;
        /// <summary>
        /// Folder that holds the data file; the constructor creates it when it is absent.
        /// </summary>
        private readonly string _databaseFolderPath;
        private PConnection _dbConnection;
        /// <summary>
        /// Logged on only when Open calls Connect, and Build, called only from Open, is what
        /// registers the tables GetPTable returns, so the record methods depend on Open having run
        /// first.
        /// </summary>
        private readonly CTSession _session;
        /// <summary>
        /// Holds the table definitions Build adds under numbers 0 to 3; GetPTable and GetCtIndex
        /// resolve through it.
        /// </summary>
        private readonly PDataBase _dataBase;
        /// <summary>
        /// The option lists below are filled once in the constructor and returned by the getters as
        /// the same instances, not copies.
        /// </summary>
        private List<ImageItem> _unitCollection;
        private List<ImageItem> _lineStyleItemCollection;
        private List<ImageItem> _fillStyleItemCollection;
        private List<ImageItem> _pointStyleItemCollection;
        private List<ImageItem> _showQuantityOptions;
        private List<string> _showQuantityOptionCollection;
        private List<BooleanText> _booleanTextCollection;
        private List<DimensionQuantity> _dataTypeCollection;
        private List<ImageItem> _descQuantityItemCollection;
        private List<ImageItem> _incrementKeyCollection;
        private List<StringImageItem> _hideIfNotUsedCollection;
        private List<StringImageItem> _extensionVariableUnitCollection;
        private List<StringImageItem> _extensionUnitCollection;
        /// <summary>
        /// Starts empty so GetTraceItem and Clear work before the first read; GetAllTraceItems
        /// replaces it with a new list instead of filling this one.
        /// </summary>
        private List<DimensionTraceInfo> _dimensionTraceCollection = new List<DimensionTraceInfo>();

        /// <summary>
        /// Creates everything except the live connection: folder, connection, session and database
        /// objects, then the option lists. The style list ids are what GetAllTraceItems matches
        /// stored style ids against.
        /// </summary>
        public TraceUtilityDbContext()
        {
            _appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");
            _databaseFolderPath = Path.Combine(_appDataFolderHelper.CommonApplicationFolderPath, "TraceUtilityDatabase");
            // CreateDirectory also creates any missing parent folders; the check only skips the
            // call when the folder already exists.
            if (!Directory.Exists(_databaseFolderPath))
            {
                Directory.CreateDirectory(_databaseFolderPath);
            }
            // A name without ';' yields a one-element array, which is the case for the single data
            // file here.
            var fileNames = _dbFileNames.Split(';');
            _dbConnection = new PConnection(_databaseFolderPath, fileNames);
            _session = new CTSession(SESSION_TYPE.CTREE_SESSION);
            _dataBase = new PDataBase();

            _appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

            // Length units numbered 1 to 8 from Inches to Kilometers; a bound control shows them
            // in list order.
            _unitCollection = new List<ImageItem>();
            _unitCollection.Add(new ImageItem() { Id = 1, Name = "Inches" });
            _unitCollection.Add(new ImageItem() { Id = 2, Name = "Feet" });
            _unitCollection.Add(new ImageItem() { Id = 3, Name = "Yards" });
            _unitCollection.Add(new ImageItem() { Id = 4, Name = "Miles" });
            _unitCollection.Add(new ImageItem() { Id = 5, Name = "Millimeters" });
            _unitCollection.Add(new ImageItem() { Id = 6, Name = "Centimeters" });
            _unitCollection.Add(new ImageItem() { Id = 7, Name = "Meters" });
            _unitCollection.Add(new ImageItem() { Id = 8, Name = "Kilometers" });

            // The same eight unit names as _unitCollection in the same order, but keyed by short
            // string codes instead of numbers.
            _extensionUnitCollection = new List<StringImageItem>();
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LIn", Name = "Inches" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LFt", Name = "Feet" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LYd", Name = "Yards" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LMi", Name = "Miles" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LMm", Name = "Millimeters" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LCm", Name = "Centimeters" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LMt", Name = "Meters" });
            _extensionUnitCollection.Add(new StringImageItem() { Id = "LKm", Name = "Kilometers" });

            // Inverts the mapping: each entry's Value becomes the Id and its Key the displayed
            // Name, in the mapping's enumeration order.
            _extensionVariableUnitCollection = new List<StringImageItem>();
            foreach (var item in UnitConverter.ExtensionVariableUnitMapping)
            {
                _extensionVariableUnitCollection.Add(new StringImageItem() { Id = item.Value, Name = item.Key });
            }

            #region LineStyleItemCollection

            // Entries run alphabetically by name, so the ids appear out of numeric order (3, 4, 1,
            // 2, 0); GetAllTraceItems finds entries by Id, so reordering the list does not change
            // what a stored id resolves to.
            _lineStyleItemCollection = new List<ImageItem>();
            _lineStyleItemCollection.Add(new ImageItem() { Id = 3, Name = "Dash-dot line" });
            _lineStyleItemCollection.Add(new ImageItem() { Id = 4, Name = "Dash-dot-dot line" });
            _lineStyleItemCollection.Add(new ImageItem() { Id = 1, Name = "Dashed line" });
            _lineStyleItemCollection.Add(new ImageItem() { Id = 2, Name = "Dotted line" });
            _lineStyleItemCollection.Add(new ImageItem() { Id = 0, Name = "Solid line" });

            #endregion LineStyleItemCollection

            #region DescQuantityItemCollection

            // Ids 0 to 4 run from no display up to details number only; 3 combines the displays of
            // 1 and 2.
            _descQuantityItemCollection = new List<ImageItem>();
            _descQuantityItemCollection.Add(new ImageItem() { Id = 0, Name = "No description or quantity display" });
            _descQuantityItemCollection.Add(new ImageItem() { Id = 1, Name = "Display description" });
            _descQuantityItemCollection.Add(new ImageItem() { Id = 2, Name = "Display quantity" });
            _descQuantityItemCollection.Add(new ImageItem() { Id = 3, Name = "Display description and quantity" });
            _descQuantityItemCollection.Add(new ImageItem() { Id = 4, Name = "Display details number only" });

            #endregion DescQuantityItemCollection

            #region FillStyleItemCollection

            // Also sorted by name, with ids 5, 4, 2, 6, 3, 1, 7; each entry carries a WPF pack URI
            // to an image resource in the DimensionTraceUtility assembly.
            _fillStyleItemCollection = new List<ImageItem>();
            _fillStyleItemCollection.Add(new ImageItem() { Id = 5, Name = "Backward diagonal", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/backward-diagonal.png" });
            _fillStyleItemCollection.Add(new ImageItem() { Id = 4, Name = "Diagonal cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross-fill.png" });
            _fillStyleItemCollection.Add(new ImageItem() { Id = 2, Name = "Forward diagonal", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/forward-diagonal.png" });
            _fillStyleItemCollection.Add(new ImageItem() { Id = 6, Name = "Horizontal lines", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/horizontal-lines.png" });
            _fillStyleItemCollection.Add(new ImageItem() { Id = 3, Name = "Horz/vert cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross-fill.png" });
            _fillStyleItemCollection.Add(new ImageItem() { Id = 1, Name = "Solid color", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/solid-color.png" });
            _fillStyleItemCollection.Add(new ImageItem() { Id = 7, Name = "Vertical lines", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/vertical-lines.png" });

            #endregion FillStyleItemCollection

            #region PointStyleItemCollection

            // Unlike the line and fill lists, point styles are in id order 1 to 8; a stored
            // PointStyleId of "3" resolves to Square-filled in GetAllTraceItems.
            _pointStyleItemCollection = new List<ImageItem>();
            _pointStyleItemCollection.Add(new ImageItem() { Id = 1, Name = "Horz/vert cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 2, Name = "Diagonal cross", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 3, Name = "Square-filled", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/Square-filled.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 4, Name = "Circle-filled", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/circle-filled.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 5, Name = "Triangle-filled", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/triangle-filled.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 6, Name = "Square frame", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/square-frame.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 7, Name = "Circular frame", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/circular-frame.png" });
            _pointStyleItemCollection.Add(new ImageItem() { Id = 8, Name = "Triangular frame", ImageSource = @"pack://application:,,,/DimensionTraceUtility;Component/Images/tiangular-frame.png" });

            #endregion PointStyleItemCollection

            #region ShowQuantityOptions

            // Numbered 0 to 3 as Count, Length, Perimeter, Area, which differs from
            // _dataTypeCollection, where Area is 1 and Count is 2, so an id from one list does not
            // name the same quantity in the other.
            _showQuantityOptions = new List<ImageItem>();
            _showQuantityOptions.Add(new ImageItem() { Id = 0, Name = "Count" });
            _showQuantityOptions.Add(new ImageItem() { Id = 1, Name = "Length" });
            _showQuantityOptions.Add(new ImageItem() { Id = 2, Name = "Perimeter" });
            _showQuantityOptions.Add(new ImageItem() { Id = 3, Name = "Area" });

            #endregion ShowQuantityOptions

            // The same four names as plain strings in the same order, for bindings that need the
            // text without an id.
            _showQuantityOptionCollection = new List<string>();
            _showQuantityOptionCollection.Add("Count");
            _showQuantityOptionCollection.Add("Length");
            _showQuantityOptionCollection.Add("Perimeter");
            _showQuantityOptionCollection.Add("Area");

            // Pairs true with Yes and false with No for yes/no choices.
            _booleanTextCollection = new List<BooleanText>();
            _booleanTextCollection.Add(new BooleanText() { Id = true, Name = "Yes" });
            _booleanTextCollection.Add(new BooleanText() { Id = false, Name = "No" });

            // Numbered 1 to 4 in alphabetical order; GetDataTypeCollection and both
            // AddDataTypeCollection overloads return this list unchanged.
            _dataTypeCollection = new List<DimensionQuantity>();
            _dataTypeCollection.Add(new DimensionQuantity() { Id = 1, Name = "Area" });
            _dataTypeCollection.Add(new DimensionQuantity() { Id = 2, Name = "Count" });
            _dataTypeCollection.Add(new DimensionQuantity() { Id = 3, Name = "Length" });
            _dataTypeCollection.Add(new DimensionQuantity() { Id = 4, Name = "Perimeter" });

            #region IncrementKeyCollection

            // Id 0 means no key; ids 1 to 3 name the keys offered.
            _incrementKeyCollection = new List<ImageItem>();
            _incrementKeyCollection.Add(new ImageItem() { Id = 0, Name = "None" });
            _incrementKeyCollection.Add(new ImageItem() { Id = 1, Name = "Space Key" });
            _incrementKeyCollection.Add(new ImageItem() { Id = 2, Name = "Tab Key" });
            _incrementKeyCollection.Add(new ImageItem() { Id = 3, Name = "\"1\" Key" });

            #endregion IncrementKeyCollection

            #region HideIfNotUsedCollection

            // Ids are strings; the four approximation entries use the quantity names Area, Count,
            // Length and Perimeter as their ids.
            _hideIfNotUsedCollection = new List<StringImageItem>();
            _hideIfNotUsedCollection.Add(new StringImageItem() { Id = "Unsafe", Name = "Unsafe, enter manually" });
            _hideIfNotUsedCollection.Add(new StringImageItem() { Id = "Sage", Name = "Safe to use as is" });
            _hideIfNotUsedCollection.Add(new StringImageItem() { Id = "Area", Name = "Approximate via Area" });
            _hideIfNotUsedCollection.Add(new StringImageItem() { Id = "Count", Name = "Approximate via Count" });
            _hideIfNotUsedCollection.Add(new StringImageItem() { Id = "Length", Name = "Approximate via Length" });
            _hideIfNotUsedCollection.Add(new StringImageItem() { Id = "Perimeter", Name = "Approximate via Perimeter" });

            #endregion HideIfNotUsedCollection
        }

        #region Build Database

        /// <summary>
        /// Maps the provider-neutral DataType to the library field type and adds one field to the
        /// table; a DataType that matches no case keeps the CHARS default. Build passes field
        /// numbers 0 upward in the same order as its calls, and the rest of the class addresses
        /// fields by those numbers.
        /// </summary>
        protected void AddPField(PDataTable table, int fieldId, string fieldName, DataType dataType, int length)
        {
            FIELD_TYPE ctFieldType = FIELD_TYPE.CHARS;
            switch (dataType)
            {
                case DataType.String:
                    ctFieldType = FIELD_TYPE.CHARS;
                    break;

                case DataType.Integer:
                    ctFieldType = FIELD_TYPE.INTEGER;
                    break;

                case DataType.Blob:
                    ctFieldType = FIELD_TYPE.LVB;
                    break;
            }
            // Length is the declared character width for CHARS fields, for example 50 for id
            // columns, and Build passes 0 for its INTEGER and LVB fields.
            PDataField pField = new PDataField(fieldName, ctFieldType, length, -1);
            table.AddPField(pField);
        }

        /// <summary>
        /// Declares the four tables and their fields, and an index for every table but DbVersion,
        /// all in the data file named by filePath. CreateRecord selects index 0, so each index's
        /// field list is the key that Find and the iterators match on. Adding, removing or
        /// reordering fields here shifts the field numbers that every reader and writer passes to
        /// GetCtIndex, so those call sites must change together.
        /// </summary>
        public virtual void Build(PDataBase database, CTSession session, string filePath)
        {
            #region Db Version Table
            var tableNumber = 0;
            PDataTable pTable = new PDataTable(session, "DbVersion", filePath);
            // Holds the version string that Open writes when it creates the file.
            AddPField(pTable, 0, "Version", DataType.String, 50);
            database.AddPTable(pTable, tableNumber);
            #endregion
            #region Database Table
            tableNumber = 1;
            pTable = new PDataTable(session, "SageDatabase", filePath);
            AddPField(pTable, 0, "Name", DataType.String, 255);
            AddPField(pTable, 1, "Id", DataType.String, 50);
            // Index on Name alone, which GetDatabase uses to find an id by database name.
            PDataIndex pIndex = new PDataIndex(pTable, "Name");
            pIndex.AddPField(0);
            pTable.AddPIndex(pIndex);
            database.AddPTable(pTable, tableNumber);
            #endregion
            #region TraceItem Table
            tableNumber = 2;
            pTable = new PDataTable(session, "DimensionTraceItem", filePath);
            AddPField(pTable, 0, "DatabaseId", DataType.String, 50);
            // IsGroup and IsItem are one-character text columns that AddTraceItem and
            // UpdateTraceItem fill with "0" or "1".
            AddPField(pTable, 1, "IsGroup", DataType.String, 1);
            AddPField(pTable, 2, "IsItem", DataType.String, 1);
            AddPField(pTable, 3, "Level", DataType.Integer, 0);
            AddPField(pTable, 4, "ParentId", DataType.String, 50);
            AddPField(pTable, 5, "Id", DataType.String, 50);
            AddPField(pTable, 6, "ResourceId", DataType.String, 50);
            AddPField(pTable, 7, "SageId", DataType.String, 50);
            // Data holds the whole DimensionTraceInfo serialized through CTBlobEx; the other
            // columns are set from properties of the same object.
            AddPField(pTable, 8, "Data", DataType.Blob, 0);
            // Key is DatabaseId, IsGroup, IsItem and Id, in that order; DeleteTraceItem and
            // UpdateTraceItem fill all four to find a row, while GetAllTraceItems sets only
            // DatabaseId to scan one database's items.
            pIndex = new PDataIndex(pTable, "Id");
            pIndex.AddPField(0);
            pIndex.AddPField(1);
            pIndex.AddPField(2);
            pIndex.AddPField(5);
            pTable.AddPIndex(pIndex);
            database.AddPTable(pTable, tableNumber);
            #endregion TraceItem Table
            #region TraceAssignment History Table
            tableNumber = 3;
            pTable = new PDataTable(session, "AssignmentHistory", filePath);
            AddPField(pTable, 0, "DatabaseId", DataType.String, 50);
            AddPField(pTable, 1, "TraceItemId", DataType.String, 50);
            // Widths cap the stored text; the resource type column takes the single-character code
            // written by AddAssignmentHistory.
            AddPField(pTable, 2, "EstSystemID", DataType.String, 9);
            AddPField(pTable, 3, "EstResourceType", DataType.String, 1);
            AddPField(pTable, 4, "EstResourceID", DataType.String, 255);
            AddPField(pTable, 5, "TakeoffSystem", DataType.String, 9);
            AddPField(pTable, 6, "TakeoffObjectType", DataType.String, 255);
            AddPField(pTable, 7, "Data", DataType.Blob, 0);
            // Key is DatabaseId plus TraceItemId, the pair each DimensionTraceInfo carries as
            // DatabaseId and Id.
            pIndex = new PDataIndex(pTable, "TraceItem");
            pIndex.AddPField(0);
            pIndex.AddPField(1);
            pTable.AddPIndex(pIndex);
            database.AddPTable(pTable, tableNumber);
            #endregion
        }
        #endregion

        /// <summary>
        /// Sets the client buffer sizes and logs the session on. It returns true whenever Logon
        /// returns, so a Logon failure that is raised as an exception propagates out of Open
        /// instead of becoming UnknownError.
        /// </summary>
        private bool Connect()
        {
            _session.SetParam(SESSION_PARAM.SESSION_CLIENTDEFRECVBUFSIZE, 128);
            _session.SetParam(SESSION_PARAM.SESSION_CLIENTDEFSENDBUFSIZE, 64);
            _session.Logon(string.Empty, string.Empty, string.Empty);

            return true;
        }

        /// <summary>
        /// Returns NewDbCreated, OK, ClientUpdgradeRequired or UnknownError. When the file is
        /// missing and createOk is false, it returns UnknownError without logging on. Build runs
        /// before the file check, so the table definitions are registered even when the open fails.
        /// </summary>
        public DatabaseStatus Open(bool createOk)
        {
            bool result = false;
            bool bNewDb = false;

            // The path handed to Build has '!' appended, while the existence check below uses the
            // plain path.
            var fileName = string.Format("{0}!", Path.Combine(_databaseFolderPath, _dbConnection.ArrFilenames[0]));
            // Populating Database
            Build(_dataBase, _session, fileName);

            // An existing file takes priority over createOk, which matters only when the file is
            // missing.
            if (File.Exists(Path.Combine(_databaseFolderPath, _dbConnection.ArrFilenames[0])))
            {
                result = true;
            }
            else if (createOk)
            {
                result = true;
                bNewDb = true;
            }

            if (result)
            {
                bool clientUpgradeRequired = false;

                // Reset so that a failure at any later step falls through to UnknownError.
                result = false;
                if (Connect())
                {
                    // Set only when the file was missing and createOk was true.
                    if (bNewDb)
                    {
                        // A new file gets its version record written at once, so later opens can
                        // compare versions. A failed Create returns UnknownError.
                        result = _dataBase.Create();
                        if (!result)
                        {
                            return DatabaseStatus.UnknownError;
                        }

                        string strVersion = GetRequiredDbVersion();
                        // DbVersion has a single field, so logical field 0 is its Version column.
                        var dbRecord = CreateRecord((int)Tables.DbVersion, 0);
                        var index = GetCtIndex((int)Tables.DbVersion, 0);
                        dbRecord.SetFieldAsString(index, strVersion);
                        dbRecord.Write();

                        return DatabaseStatus.NewDbCreated;
                    }

                    // Checks the existing file before its stored version is read.
                    result = _dataBase.TestConnection();

                    if (!result)
                    {
                        return DatabaseStatus.UnknownError;
                    }
                    string dbVersion = GetRequiredDbVersion();
                    // The stored version is read only for this comparison; when IsLaterVersion
                    // returns true for (required, stored), Open returns before _dataBase.Open,
                    // leaving the session logged on but the database not opened.
                    string userVersion = _dataBase.GetCurrentVersion(true);
                    if (PDataBase.IsLaterVersion(dbVersion, userVersion))
                        clientUpgradeRequired = true;

                    if (clientUpgradeRequired)
                    {
                        return DatabaseStatus.ClientUpdgradeRequired;
                    }

                    // Only this path can lead to OK; the new-file path returns NewDbCreated
                    // without calling _dataBase.Open.
                    result = _dataBase.Open();
                }
            }

            if (result)
            {
                return DatabaseStatus.OK;
            }
            else
            {
                return DatabaseStatus.UnknownError;
            }
        }

        /// <summary>
        /// The version written into new files and compared against existing ones, so changing it
        /// affects both paths of Open.
        /// </summary>
        private string GetRequiredDbVersion()
        {
            return ("2.19");
        }

        /// <summary>
        /// Translates a table number and a logical field number from Build into the field index the
        /// record API expects; for example (DimensionTraceItem, 8) resolves the Data blob column.
        /// </summary>
        public int GetCtIndex(int ptableIndex, int pfieldIndex)
        {
            return _dataBase.GetPTable(ptableIndex).GetCTFieldIndex(pfieldIndex);
        }

        /// <summary>
        /// Returns a cleared record on the given table with indexNumber as the index Find uses.
        /// Callers in this class then either set that index's key fields and call Find, or set
        /// fields and call Write.
        /// </summary>
        public CTRecord CreateRecord(int tableNumber, int indexNumber)
        {
            var record = new CTRecord(_dataBase.GetPTable(tableNumber));
            record.Clear();
            record.SetDefaultIndex(indexNumber);
            return record;
        }

        /// <summary>
        /// Returns the list built in the constructor, not a copy, so every caller sees the same
        /// entries in the same order.
        /// </summary>
        public IEnumerable<ImageItem> GetUnitCollection()
        {
            return _unitCollection;
        }

        public IEnumerable<StringImageItem> GetExtensionVariableUnitCollection()
        {
            return _extensionVariableUnitCollection;
        }

        public IEnumerable<StringImageItem> GetExtensionUnitCollection()
        {
            return _extensionUnitCollection;
        }

        public IEnumerable<ImageItem> GetDescQuantityItemCollection()
        {
            return _descQuantityItemCollection;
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

        public IEnumerable<DimensionQuantity> GetDataTypeCollection(List<StandardTrace> stdTraceCollection)
        {
            return _dataTypeCollection;
        }

        public IEnumerable<ImageItem> GetIncrementKeyCollection()
        {
            return _incrementKeyCollection;
        }

        public IEnumerable<StringImageItem> GetHideIfNotUsedCollection()
        {
            return _hideIfNotUsedCollection;
        }

        /// <summary>
        /// Stores a new database row with a fresh Guid.ToString() value as its Id and returns that
        /// id; for example AddDatabase("Main") writes Name "Main" beside the generated id.
        /// </summary>
        public string AddDatabase(string dbName)
        {
            string Id = System.Guid.NewGuid().ToString();
            CTRecord dbRecord = CreateRecord((int)Tables.SageDatabase, 0);
            // Field 1 is Id and field 0 is Name, as declared in Build; the order of the two sets
            // does not matter before Write.
            Int32 index = GetCtIndex((int)Tables.SageDatabase, 1);
            dbRecord.SetFieldAsString(index, Id);
            index = GetCtIndex((int)Tables.SageDatabase, 0);
            dbRecord.SetFieldAsString(index, dbName);
            dbRecord.Write();
            dbRecord.Dispose();
            return Id;
        }

        /// <summary>
        /// Looks a name up through index 0 and returns the stored Id, or an empty string when First
        /// finds no record; the using block disposes the iterator on both paths.
        /// </summary>
        public string GetDatabase(string dbName)
        {
            using (PDataIterator iterator = new PDataIterator(_dataBase.GetPTable((int)Tables.SageDatabase), 0))
            {
                iterator.SetFieldValue(0, dbName);
                if (iterator.First(false))
                {
                    var dbRecord = iterator.Record;
                    var index = GetCtIndex((int)Tables.SageDatabase, 1);
                    return dbRecord.GetFieldAsString(index);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes one trace row whose key and text columns come from data and whose Data column
        /// holds data serialized through CTBlobEx, then adds the item's assignment history row. A
        /// null ParentId, ResourceId or SageId is stored as the literal text of its column name, so
        /// readers of those columns see, for example, "ParentId" instead of an empty value.
        /// </summary>
        public void AddTraceItem(DimensionTraceInfo data)
        {
            var record = CreateRecord((int)Tables.DimensionTraceItem, 0);
            var index = GetCtIndex((int)Tables.DimensionTraceItem, 0);
            record.SetFieldAsString(index, data.DatabaseId);

            index = GetCtIndex((int)Tables.DimensionTraceItem, 1);
            // IsGroup is "0" for a Level 0 item and "1" for any other level; for example Level 2
            // stores "1" here and "2" in Level.
            record.SetFieldAsString(index, (data.Level == 0 ? 0 : 1).ToString());

            index = GetCtIndex((int)Tables.DimensionTraceItem, 3);
            // Level is declared INTEGER but is written through SetFieldAsString from its decimal
            // text.
            record.SetFieldAsString(index, data.Level.ToString());

            index = GetCtIndex((int)Tables.DimensionTraceItem, 2);
            record.SetFieldAsString(index, (data.IsItem ? 1 : 0).ToString());

            index = GetCtIndex((int)Tables.DimensionTraceItem, 4);
            record.SetFieldAsString(index, data.ParentId ?? "ParentId");

            index = GetCtIndex((int)Tables.DimensionTraceItem, 5);
            record.SetFieldAsString(index, data.Id);

            index = GetCtIndex((int)Tables.DimensionTraceItem, 6);
            record.SetFieldAsString(index, data.ResourceId ?? "ResourceId");

            index = GetCtIndex((int)Tables.DimensionTraceItem, 7);
            record.SetFieldAsString(index, data.SageId ?? "SageId");

            index = GetCtIndex((int)Tables.DimensionTraceItem, 8);
            // The wrapper stays alive until after Write, which stores its Blob value, and is
            // disposed only then.
            var blobData = new CTBlobEx(data);
            record.SetFieldValue(index, blobData.Blob);

            record.Write();

            blobData.Dispose();
            record.Dispose();

            // Runs after the trace row is written, and returns at once when data.AssignmentHistory
            // is null.
            AddAssignmentHistory(data);
        }

        /// <summary>
        /// Reads every trace item of one database from its Data blob and keeps the list, so
        /// GetTraceItem and Clear work on what was read last. Style objects are resolved for level
        /// 0 items only.
        /// </summary>
        public IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId)
        {
            // A fresh list is built, so the cache is replaced as a whole only after the scan
            // completes.
            var items = new List<DimensionTraceInfo>();
            using (var iterator = new PDataIterator(_dataBase.GetPTable((int)Tables.DimensionTraceItem), 0))
            {
                // Only key field 0 is set, so the scan starts at the first row for this
                // DatabaseId; the loop ends when Next returns false.
                iterator.SetFieldValue(0, databaseId);
                var success = iterator.First(false);
                while (success)
                {
                    // Each row gets a new CTBlob filled from the Data column, which is cleared
                    // once the item has been loaded.
                    var blob = new CTBlob();
                    iterator.Record.GetFieldValue(GetCtIndex((int)Tables.DimensionTraceItem, 8), blob);
                    // The item takes databaseId from the constructor argument before LoadFromBlob
                    // fills it; a row with an empty Data blob leaves the item as the constructor
                    // made it.
                    var item = new DimensionTraceInfo(databaseId);
                    LoadFromBlob(item, blob);

                    if (item.Level == 0)
                    {
                        // TryParse skips ids that are empty or not numeric, leaving that style
                        // property as it was, and a numeric id with no matching entry sets it to
                        // null; for example LineStyleId "0" resolves to Solid line and "9" to
                        // null.
                        int value;
                        if (int.TryParse(item.DefaultPointStyleId, out value))
                            item.DefaultPointStyle = _pointStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        if (int.TryParse(item.DefaultLineStyleId, out value))
                            item.DefaultLineStyle = _lineStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        if (int.TryParse(item.DefaultFillStyleId, out value))
                            item.DefaultFillStyle = _fillStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        if (int.TryParse(item.PointStyleId, out value))
                            item.PointStyle = _pointStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        if (int.TryParse(item.LineStyleId, out value))
                            item.LineStyle = _lineStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        if (int.TryParse(item.FillStyleId, out value))
                            item.FillStyle = _fillStyleItemCollection.FirstOrDefault(a => a.Id == value);
                    }

                    blob.Clear();
                    items.Add(item);
                    success = iterator.Next(false);
                }
            }

            // Replaces the cache used by GetTraceItem, DeleteTraceItem and Clear, so after another
            // database is read they see only its items.
            _dimensionTraceCollection = items;
            return items;
        }

        /// <summary>
        /// Looks the id up among the items GetAllTraceItems read last; null when it is not there.
        /// </summary>
        public DimensionTraceInfo GetTraceItem(string traceItemId)
        {
            return _dimensionTraceCollection.FirstOrDefault(a => a.Id == traceItemId);
        }

        /// <summary>
        /// Removes the item's row, found by the same four key fields as UpdateTraceItem, and its
        /// assignment history, then drops it from the list read last.
        /// </summary>
        public void DeleteTraceItem(DimensionTraceInfo data)
        {
            // The key fields must match what AddTraceItem wrote; an item whose Level has moved
            // between 0 and non-zero, or whose IsItem has changed, since it was stored no longer
            // matches, and nothing is deleted.
            var record = CreateRecord((int)Tables.DimensionTraceItem, 0);
            record.SetFieldAsString(GetCtIndex((int)Tables.DimensionTraceItem, 0), data.DatabaseId);
            record.SetFieldAsString(GetCtIndex((int)Tables.DimensionTraceItem, 1), (data.Level == 0 ? 0 : 1).ToString());
            record.SetFieldAsString(GetCtIndex((int)Tables.DimensionTraceItem, 2), (data.IsItem ? 1 : 0).ToString());
            record.SetFieldAsString(GetCtIndex((int)Tables.DimensionTraceItem, 5), data.Id);

            if (record.Find(FIND_MODE.Eq))
            {
                // Locks the found row for update before Delete.
                record.Lock(LOCK_MODE.Update);
                record.Delete();
            }
            record.Dispose();

            // History deletion and cache removal happen whether or not the row was found;
            // List.Remove takes out the first entry that Equals data and does nothing when none
            // does.
            DeleteAssignmentHistory(data);
            _dimensionTraceCollection.Remove(data);
        }

        /// <summary>
        /// Finds the row by the same four key fields, then rewrites every column, the Data blob
        /// included, from data; when Find fails nothing is written. The assignment history row is
        /// left alone, because UpdateAssignmentHistory writes it separately.
        /// </summary>
        public void UpdateTraceItem(DimensionTraceInfo data)
        {
            var record = CreateRecord((int)Tables.DimensionTraceItem, 0);
            var index = GetCtIndex((int)Tables.DimensionTraceItem, 0);
            record.SetFieldAsString(index, data.DatabaseId);

            index = GetCtIndex((int)Tables.DimensionTraceItem, 1);
            record.SetFieldAsString(index, (data.Level == 0 ? 0 : 1).ToString());

            index = GetCtIndex((int)Tables.DimensionTraceItem, 2);
            record.SetFieldAsString(index, (data.IsItem ? 1 : 0).ToString());

            index = GetCtIndex((int)Tables.DimensionTraceItem, 5);
            record.SetFieldAsString(index, data.Id);

            if (record.Find(FIND_MODE.Eq))
            {
                // Every column is set after Find, so the row that Write stores takes all its
                // values from data.
                index = GetCtIndex((int)Tables.DimensionTraceItem, 0);
                record.SetFieldAsString(index, data.DatabaseId);

                index = GetCtIndex((int)Tables.DimensionTraceItem, 1);
                record.SetFieldAsString(index, (data.Level == 0 ? 0 : 1).ToString());

                index = GetCtIndex((int)Tables.DimensionTraceItem, 3);
                record.SetFieldAsString(index, data.Level.ToString());

                index = GetCtIndex((int)Tables.DimensionTraceItem, 2);
                record.SetFieldAsString(index, (data.IsItem ? 1 : 0).ToString());

                index = GetCtIndex((int)Tables.DimensionTraceItem, 4);
                record.SetFieldAsString(index, data.ParentId ?? "ParentId");

                index = GetCtIndex((int)Tables.DimensionTraceItem, 5);
                record.SetFieldAsString(index, data.Id);

                index = GetCtIndex((int)Tables.DimensionTraceItem, 6);
                record.SetFieldAsString(index, data.ResourceId ?? "ResourceId");

                index = GetCtIndex((int)Tables.DimensionTraceItem, 7);
                record.SetFieldAsString(index, data.SageId ?? "SageId");

                index = GetCtIndex((int)Tables.DimensionTraceItem, 8);
                var blobData = new CTBlobEx(data);
                record.SetFieldValue(index, blobData.Blob);

                record.Write();

                blobData.Dispose();
                record.Dispose();
            }
        }

        /// <summary>
        /// Finds the history row by DatabaseId and trace id and rebuilds an AssignmentHistory from
        /// its Data blob, returning null when no row matches; a row with an empty blob gives a new
        /// AssignmentHistory left as constructed.
        /// </summary>
        public AssignmentHistory GetAssignmentHistory(DimensionTraceInfo data)
        {
            AssignmentHistory history = null;

            var record = CreateRecord((int)Tables.AssignmentHistory, 0);
            var index = GetCtIndex((int)Tables.AssignmentHistory, 0);
            record.SetFieldAsString(index, data.DatabaseId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 1);
            record.SetFieldAsString(index, data.Id);

            if (record.Find(FIND_MODE.Eq))
            {
                CTBlob blobData = new CTBlob();

                index = GetCtIndex((int)Tables.AssignmentHistory, 7);
                record.GetFieldValue(index, blobData);

                history = new AssignmentHistory();
                LoadFromBlob(history, blobData);
            }
            return history;
        }

        /// <summary>
        /// Writes one history row keyed by data.DatabaseId and data.Id, with the history's values
        /// copied into columns 2 to 6 and the whole history serialized into the Data blob; it does
        /// nothing when the item has no history.
        /// </summary>
        public void AddAssignmentHistory(DimensionTraceInfo data)
        {
            if (null == data.AssignmentHistory)
            {
                return;
            }
            AssignmentHistory history = data.AssignmentHistory;
            var record = CreateRecord((int)Tables.AssignmentHistory, 0);
            var index = GetCtIndex((int)Tables.AssignmentHistory, 0);
            record.SetFieldAsString(index, data.DatabaseId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 1);
            record.SetFieldAsString(index, data.Id);

            index = GetCtIndex((int)Tables.AssignmentHistory, 2);
            record.SetFieldAsString(index, history.EstSystemId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 3);
            // The stored code is a single character: Item gives 'I', Assembly gives 'A', and
            // every other resource type gives 'S'. The invariant culture keeps the character fixed
            // across locales.
            char resourceType;
            if (history.EstResourceType == Common.ResourceType.Item)
            {
                resourceType = 'I';
            }
            else if (history.EstResourceType == Common.ResourceType.Assembly)
            {
                resourceType = 'A';
            }
            else
            {
                resourceType = 'S';
            }
            record.SetFieldAsString(index, resourceType.ToString(CultureInfo.InvariantCulture));

            index = GetCtIndex((int)Tables.AssignmentHistory, 4);
            record.SetFieldAsString(index, history.EstResourceId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 5);
            record.SetFieldAsString(index, history.TakeoffSystemId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 6);
            record.SetFieldAsString(index, history.TakeoffObjectType);

            index = GetCtIndex((int)Tables.AssignmentHistory, 7);
            var blobData = new CTBlobEx(data.AssignmentHistory);
            record.SetFieldValue(index, blobData.Blob);

            record.Write();
            blobData.Dispose();
            record.Dispose();
        }

        /// <summary>
        /// Uses the same column mapping as AddAssignmentHistory but only rewrites an existing row
        /// found by DatabaseId and trace id; when no row matches nothing is written, so a history
        /// that was never added is not created here.
        /// </summary>
        public void UpdateAssignmentHistory(DimensionTraceInfo data)
        {
            if (null == data.AssignmentHistory)
            {
                return;
            }
            AssignmentHistory history = data.AssignmentHistory;
            var record = CreateRecord((int)Tables.AssignmentHistory, 0);
            var index = GetCtIndex((int)Tables.AssignmentHistory, 0);
            record.SetFieldAsString(index, data.DatabaseId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 1);
            record.SetFieldAsString(index, data.Id);

            if (record.Find(FIND_MODE.Eq))
            {
                index = GetCtIndex((int)Tables.AssignmentHistory, 2);
                record.SetFieldAsString(index, history.EstSystemId);

                index = GetCtIndex((int)Tables.AssignmentHistory, 3);
                // The resource type code uses the same I, A or S mapping as AddAssignmentHistory.
                char resourceType;
                if (history.EstResourceType == Common.ResourceType.Item)
                {
                    resourceType = 'I';
                }
                else if (history.EstResourceType == Common.ResourceType.Assembly)
                {
                    resourceType = 'A';
                }
                else
                {
                    resourceType = 'S';
                }
                record.SetFieldAsString(index, resourceType.ToString(CultureInfo.InvariantCulture));

                index = GetCtIndex((int)Tables.AssignmentHistory, 4);
                record.SetFieldAsString(index, history.EstResourceId);

                index = GetCtIndex((int)Tables.AssignmentHistory, 5);
                record.SetFieldAsString(index, history.TakeoffSystemId);

                index = GetCtIndex((int)Tables.AssignmentHistory, 6);
                record.SetFieldAsString(index, history.TakeoffObjectType);

                index = GetCtIndex((int)Tables.AssignmentHistory, 7);
                var blobData = new CTBlobEx(data.AssignmentHistory);
                record.SetFieldValue(index, blobData.Blob);

                record.Write();
                blobData.Dispose();
                record.Dispose();
            }
        }

        /// <summary>
        /// Turns a blob back into an object: copies size bytes from the blob's unmanaged data
        /// pointer into a managed array, decodes them as UTF-8, and lets the object read itself
        /// from that text through StreamIn. The text must be in the format the object's own
        /// serialization produced, because LoadFromBlob does no format check of its own.
        /// </summary>
        public void LoadFromBlob(Domain.IRStreamable input, CTBlob blob)
        {
            int size = blob.GetSize();
            if (size == 0)
            {
                return; //happens when a blob is null
            }
            byte[] buffer = new byte[size];
            Marshal.Copy(blob.GetBlobData(), buffer, 0, size);
            string blobStringData = Encoding.UTF8.GetString(buffer);
            Domain.RStringReader reader = new Domain.RStringReader(ref blobStringData);
            input.StreamIn(reader);
        }

        /// <summary>
        /// Removes the history row keyed by DatabaseId and trace id, after first returning when
        /// data carries no history object.
        /// </summary>
        public void DeleteAssignmentHistory(DimensionTraceInfo data)
        {
            if (null == data.AssignmentHistory)
            {
                return;
            }
            AssignmentHistory history = data.AssignmentHistory;
            var record = CreateRecord((int)Tables.AssignmentHistory, 0);
            var index = GetCtIndex((int)Tables.AssignmentHistory, 0);
            record.SetFieldAsString(index, data.DatabaseId);

            index = GetCtIndex((int)Tables.AssignmentHistory, 1);
            record.SetFieldAsString(index, data.Id);

            if (record.Find(FIND_MODE.Eq))
            {
                record.Lock(LOCK_MODE.Update);
                record.Delete();
            }
            record.Dispose();
        }

        /// <summary>
        /// Empties the cached list in place, so GetTraceItem returns null for every id until
        /// GetAllTraceItems runs again.
        /// </summary>
        public void Clear()
        {
            if (_dimensionTraceCollection != null)
            {
                _dimensionTraceCollection.Clear();
            }
        }

        /// <summary>
        /// Both overloads return the constructor's data-type list as it is.
        /// </summary>
        public IEnumerable<DimensionQuantity> AddDataTypeCollection(List<StandardTrace> stdTraceCollection)
        {
            return _dataTypeCollection;
        }

        public IEnumerable<DimensionQuantity> AddDataTypeCollection(List<renlaVio.Bridge.DimensionTraceUtility.Core.Model.DimensionExtension> extensionCollection)
        {
            return _dataTypeCollection;
        }
    }
}
