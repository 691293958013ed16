/*
 * Stores dimension trace data in a local CtreeDb database file kept under the common application
 * data folder, and hands out fixed lookup lists (units, line, fill and point styles, quantity
 * options, yes/no texts, data types) built in the constructor. Open registers four tables through
 * Build (version, database names, trace items, assignment history), then creates the file or opens
 * it after a version check. The Add, Get, Update and Delete methods all share one session and one
 * database object, and they address tables and fields by the numbers Build assigns. They cannot
 * work until Open has run. Each trace item and assignment history is written both as key columns
 * and as a serialized blob in its Data field; reads rebuild objects from that blob.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Data
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;

    using renlaVio.Bridge.Common;
    using renlaVio.Bridge.DimensionTraceUtility.Model;
    using renlaVio.Bridge.DimensionTraceUtility.Services;
    using renlaVio.Domain;

    using FairCom.CtreeDb;

    public class TraceUtilityDbContext : ITraceUtilityDbContext
    {
        private readonly CommonApplicationDataFolderHelper _appDataFolderHelper;
        /// <summary>
        /// Several file names can be listed here, separated by ';'. With the single name shown, the
        /// split gives a one-element array, and Open only uses its first entry as the database
        /// file.
        /// </summary>
        private string _dbFileNames = "renlaVioTraceUtility.0Data.ctr";
        private readonly string _databaseFolderPath;
        /// <summary>
        /// Session and database object shared by every method. Tables exist on _dataBase only after
        /// Build has registered them, which Open does.
        /// </summary>
        private PConnection _dbConnection;
        private readonly CTSession _session;
        private readonly PDataBase _dataBase;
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
        /// Makes sure the database folder exists and prepares the connection, session and database
        /// objects, but opens nothing; Open does that. The lookup lists below are fixed in code and
        /// never read from the database.
        /// </summary>
        public TraceUtilityDbContext()
        {
            _appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");
            this._databaseFolderPath = Path.Combine(_appDataFolderHelper.CommonApplicationFolderPath, "TraceUtilityDatabase");
            if (!Directory.Exists(this._databaseFolderPath))
            {
                Directory.CreateDirectory(this._databaseFolderPath);
            }

            // With no ';' in _dbFileNames, this yields one element holding the whole name.
            var filesNames = _dbFileNames.Split(';');
            this._dbConnection = new PConnection(this._databaseFolderPath, filesNames);
            this._session = new CTSession(SESSION_TYPE.CTREE_SESSION);
            this._dataBase = new PDataBase();

            this._appDataFolderHelper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");

            this._unitCollection = new List<ImageItem>();
            this._unitCollection.Add(new ImageItem { Id = 1, Name = "Inches" });
            this._unitCollection.Add(new ImageItem { Id = 2, Name = "Feet" });
            this._unitCollection.Add(new ImageItem { Id = 3, Name = "Yards" });
            this._unitCollection.Add(new ImageItem { Id = 4, Name = "Miles" });
            this._unitCollection.Add(new ImageItem { Id = 5, Name = "Millimeters" });
            this._unitCollection.Add(new ImageItem { Id = 6, Name = "Centimeters" });
            this._unitCollection.Add(new ImageItem { Id = 7, Name = "Meters" });
            this._unitCollection.Add(new ImageItem { Id = 8, Name = "Kilometers" });

            this._lineStyleItemCollection = new List<ImageItem>();
            // Entries are in alphabetical order by name, not by Id; Id 0 is the solid line.
            // Lookups elsewhere match on Id with FirstOrDefault, so list order only affects how
            // the list is displayed.
            this._lineStyleItemCollection.Add(new ImageItem { Id = 3, Name = "Dash-dot line" });
            this._lineStyleItemCollection.Add(new ImageItem { Id = 4, Name = "Dash-dot-dot line" });
            this._lineStyleItemCollection.Add(new ImageItem { Id = 1, Name = "Dashed line" });
            this._lineStyleItemCollection.Add(new ImageItem { Id = 2, Name = "Dotted line" });
            this._lineStyleItemCollection.Add(new ImageItem { Id = 0, Name = "Solid line" });

            this._fillStyleItemCollection = new List<ImageItem>();
            // Also alphabetical by name, with Ids 1 to 7 out of order. Stored FillStyleId values
            // are resolved against these Ids.
            this._fillStyleItemCollection.Add(new ImageItem { Id = 5, Name = "Backward diagonal", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/backward-diagonal.png" });
            this._fillStyleItemCollection.Add(new ImageItem { Id = 4, Name = "Diagonal cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross-fill.png" });
            this._fillStyleItemCollection.Add(new ImageItem { Id = 2, Name = "Forward diagonal", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/forward-diagonal.png" });
            this._fillStyleItemCollection.Add(new ImageItem { Id = 6, Name = "Horizontal lines", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/horizontal-lines.png" });
            this._fillStyleItemCollection.Add(new ImageItem { Id = 3, Name = "Horz/vert cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross-fill.png" });
            this._fillStyleItemCollection.Add(new ImageItem { Id = 1, Name = "Solid color", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/solid-color.png" });
            this._fillStyleItemCollection.Add(new ImageItem { Id = 7, Name = "Vertical lines", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/vertical-lines.png" });

            // Point styles are listed in Id order 1 to 8. A stored PointStyleId of "4" resolves to
            // "Circle-filled".
            this._pointStyleItemCollection = new List<ImageItem>();
            this._pointStyleItemCollection.Add(new ImageItem { Id = 1, Name = "Horz/vert cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/Horz-vert-cross.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 2, Name = "Diagonal cross", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/diagonal-cross.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 3, Name = "Square-filled", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/Square-filled.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 4, Name = "Circle-filled", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/circle-filled.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 5, Name = "Triangle-filled", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/triangle-filled.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 6, Name = "Square frame", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/square-frame.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 7, Name = "Circular frame", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/circular-frame.png" });
            this._pointStyleItemCollection.Add(new ImageItem { Id = 8, Name = "Triangular frame", ImageSource = "pack://application:,,,/DimensionTraceUtility;Component/Images/tiangular-frame.png" });

            // Ids 0 to 3 equal each name's position in _showQuantityOptionCollection below, so an
            // Id can index the string list directly.
            this._showQuantityOptions = new List<ImageItem>();
            this._showQuantityOptions.Add(new ImageItem { Id = 0, Name = "Count" });
            this._showQuantityOptions.Add(new ImageItem { Id = 1, Name = "Length" });
            this._showQuantityOptions.Add(new ImageItem { Id = 2, Name = "Perimeter" });
            this._showQuantityOptions.Add(new ImageItem { Id = 3, Name = "Area" });

            this._showQuantityOptionCollection = new List<string>();
            this._showQuantityOptionCollection.Add("Count");
            this._showQuantityOptionCollection.Add("Length");
            this._showQuantityOptionCollection.Add("Perimeter");
            this._showQuantityOptionCollection.Add("Area");

            this._booleanTextCollection = new List<BooleanText>();
            this._booleanTextCollection.Add(new BooleanText { Id = true, Name = "Yes" });
            this._booleanTextCollection.Add(new BooleanText { Id = false, Name = "No" });

            // These Ids start at 1 and order the same names differently from the quantity options.
            // For example, "Area" is 1 here but 3 there, so the two Id sets must not be mixed.
            this._dataTypeCollection = new List<ImageItem>();
            this._dataTypeCollection.Add(new ImageItem { Id = 1, Name = "Area" });
            this._dataTypeCollection.Add(new ImageItem { Id = 2, Name = "Count" });
            this._dataTypeCollection.Add(new ImageItem { Id = 3, Name = "Length" });
            this._dataTypeCollection.Add(new ImageItem { Id = 4, Name = "Perimeter" });
        }

        /// <summary>
        /// Maps the DataType value to a CtreeDb field type: String to FCHAR, Integer to FSHORT4,
        /// Blob to FBLOB. Any other DataType value keeps the FCHAR default. Fields are appended to
        /// the table in the order of the calls.
        /// </summary>
        protected void AddPField(PDataTable table, int fieldId, string fieldName, DataType dataType, int length)
        {
            var ctFieldType = FIELD_TYPE.FCHAR;
            switch (dataType)
            {
                case DataType.String:
                    ctFieldType = FIELD_TYPE.FCHAR;
                    break;
                case DataType.Integer:
                    ctFieldType = FIELD_TYPE.FSHORT4;
                    break;
                case DataType.Blob:
                    ctFieldType = FIELD_TYPE.FBLOB;
                    break;
            }

            var pField = new PDataField(fieldName, ctFieldType, length, -1);
            table.AddPField(pField);
        }

        /// <summary>
        /// Describes the schema on the database object: table numbers 0 to 3 passed to AddPTable,
        /// and fields in the order added. The numbers passed to CreateRecord, GetCtIndex and
        /// GetPTable throughout this class rely on this order. For example, table 2 field 8 is the
        /// trace item's Data blob. Reordering calls here changes what those numbers address.
        /// </summary>
        public virtual void Build(PDataBase database, CTSession session, string filePath)
        {
            var pTable = new PDataTable(session, "DbVersion", filePath);
            this.AddPField(pTable, 0, "Version", DataType.String, 50);
            database.AddPTable(pTable, 0);

            pTable = new PDataTable(session, "SageDatabase", filePath);
            this.AddPField(pTable, 0, "Name", DataType.String, 255);
            this.AddPField(pTable, 1, "Id", DataType.String, 50);
            // Index 0 of SageDatabase has Name as its only key field, which GetDatabase seeds to
            // search by name.
            var pIndex = new PDataIndex(pTable, "Name");
            pIndex.AddPField(0);
            pTable.AddPIndex(pIndex);
            database.AddPTable(pTable, 1);

            pTable = new PDataTable(session, "DimensionTraceItem", filePath);
            this.AddPField(pTable, 0, "DatabaseId", DataType.String, 50);
            // IsGroup and IsItem are one-character text fields that hold "0" or "1".
            this.AddPField(pTable, 1, "IsGroup", DataType.String, 1);
            this.AddPField(pTable, 2, "IsItem", DataType.String, 1);
            this.AddPField(pTable, 3, "Level", DataType.Integer, 0);
            this.AddPField(pTable, 4, "ParentId", DataType.String, 50);
            this.AddPField(pTable, 5, "Id", DataType.String, 50);
            this.AddPField(pTable, 6, "ResourceId", DataType.String, 50);
            this.AddPField(pTable, 7, "SageId", DataType.String, 50);
            this.AddPField(pTable, 8, "Data", DataType.Blob, 0);
            // The trace item key combines DatabaseId, IsGroup, IsItem and Id. UpdateTraceItem must
            // set all four before Find, and GetAllTraceItems seeds only its leading DatabaseId
            // part.
            pIndex = new PDataIndex(pTable, "Id");
            pIndex.AddPField(0);
            pIndex.AddPField(1);
            pIndex.AddPField(2);
            pIndex.AddPField(5);
            pTable.AddPIndex(pIndex);
            database.AddPTable(pTable, 2);

            pTable = new PDataTable(session, "AssignmentHistory", filePath);
            this.AddPField(pTable, 0, "DatabaseId", DataType.String, 50);
            this.AddPField(pTable, 1, "TraceItemId", DataType.String, 50);
            this.AddPField(pTable, 2, "EstSystemID", DataType.String, 9);
            this.AddPField(pTable, 3, "EstResourceType", DataType.String, 1);
            this.AddPField(pTable, 4, "EstResourceID", DataType.String, 255);
            this.AddPField(pTable, 5, "TakeoffSystem", DataType.String, 9);
            this.AddPField(pTable, 6, "TakeoffObjectType", DataType.String, 255);
            this.AddPField(pTable, 7, "Data", DataType.Blob, 0);
            // The assignment history key is DatabaseId plus TraceItemId, which links a history row
            // to one trace item.
            pIndex = new PDataIndex(pTable, "TraceItem");
            pIndex.AddPField(0);
            pIndex.AddPField(1);
            pTable.AddPIndex(pIndex);
            database.AddPTable(pTable, 3);
        }

        /// <summary>
        /// Sets the session parameters and logs on with empty strings. It returns true
        /// unconditionally, so Open's check on it always proceeds.
        /// </summary>
        private bool Connect()
        {
            this._session.SetParam(SESSION_PARAM.CLIENT_TYPE, 128);
            this._session.SetParam(SESSION_PARAM.TIMEOUT_LOGON, 64);
            this._session.Logon(string.Empty, string.Empty, string.Empty);

            return true;
        }

        /// <summary>
        /// Outcomes: the file exists, so the version is checked and the file opened; the file is
        /// missing and createOk is true, so a new file is created and stamped with the required
        /// version; the file is missing and createOk is false, so UnknownError is returned. A
        /// stored version lower than the required one returns ClientUpdgradeRequired without
        /// opening. A higher or equal one opens normally.
        /// </summary>
        public DatabaseStatus Open(bool createOk)
        {
            var success = false;
            var buildNow = false;
            // The path passed to Build is the database file path with a trailing '!'. The
            // existence check below uses the same path without it.
            string dbName = $"{Path.Combine(this._databaseFolderPath, this._dbConnection.ArrFilenames[0])}!";
            // Build runs before the file check on every call, so the table definitions exist for
            // both the create and the open paths.
            Build(this._dataBase, this._session, dbName);

            if (File.Exists(Path.Combine(this._databaseFolderPath, this._dbConnection.ArrFilenames[0])))
            {
                success = true;
            }
            else if (createOk)
            {
                success = true;
                buildNow = true;
            }

            if (success)
            {
                Boolean bUpGrade = false;
                success = false;

                if (Connect())
                {
                    if (buildNow)
                    {
                        // Creation goes through the tables Build registered. If it fails,
                        // UnknownError is returned before any version record is written.
                        success = this._dataBase.Create();
                        if (!success)
                        {
                            return DatabaseStatus.UnknownError;
                        }

                        //save version
                        var requiredVersion = this.GetRequiredDbVersion();
                        // Table 0 field 0 is the Version text. A new file therefore starts at the
                        // required version, and the next Open finds no upgrade needed.
                        var dbVersionPRecord = this.CreateRecord(0, 0);
                        var dbVersionCtIndex = this.GetCtIndex(0, 0);
                        dbVersionPRecord.SetFieldAsString(dbVersionCtIndex, requiredVersion);
                        dbVersionPRecord.Write();

                        return DatabaseStatus.NewDbCreated;
                    }

                    // Only reached for an existing file. TestConnection must succeed before the
                    // stored version is read.
                    success = this._dataBase.TestConnection();
                    if (!success)
                    {
                        return DatabaseStatus.UnknownError;
                    }

                    string requiredDbVersion = this.GetRequiredDbVersion();
                    string currentDbVersion = this._dataBase.GetCurrentVersion(true);
                    // Versions are compared part by part as numbers when both parse, and as strings
                    // otherwise. For example, "2.19" against a stored "2.9" gives a positive
                    // result, so an upgrade is reported.
                    Version requiredParsed;
                    Version currentParsed;
                    if ((Version.TryParse(requiredDbVersion, out requiredParsed) && Version.TryParse(currentDbVersion, out currentParsed))
                            ? requiredParsed.CompareTo(currentParsed) > 0
                            : requiredDbVersion.CompareTo(currentDbVersion) > 0)
                    {
                        bUpGrade = true;
                    }

                    // Returns before _dataBase.Open is called, so the database stays unopened when
                    // an upgrade is required.
                    if (bUpGrade)
                    {
                        return DatabaseStatus.ClientUpdgradeRequired;
                    }

                    // Open
                    success = this._dataBase.Open();
                }
            }

            if (success)
            {
                return DatabaseStatus.OK;
            }

            return DatabaseStatus.UnknownError;
        }

        /// <summary>
        /// Raising this value makes every file stamped with a lower version report
        /// ClientUpdgradeRequired. For example, "2.20" against a stored "2.19" compares as minor 20
        /// against 19, which is greater.
        /// </summary>
        private string GetRequiredDbVersion()
        {
            return "2.19";
        }

        /// <summary>
        /// Converts the table number and field position used in Build into the field index CtreeDb
        /// record calls expect.
        /// </summary>
        public int GetCtIndex(int ptableIndex, int pfieldIndex)
        {
            return this._dataBase.GetPTable(ptableIndex).GetCTFieldIndex(pfieldIndex);
        }

        /// <summary>
        /// Returns an empty record for the table with the given index as its default, ready for key
        /// fields to be set before Find or for all fields to be set before Write. Callers dispose
        /// it.
        /// </summary>
        public CTRecord CreateRecord(int tableNumber, int indexNumber)
        {
            var rec = new CTRecord(this._dataBase.GetPTable(tableNumber));
            rec.Clear();
            rec.SetDefaultIndex(indexNumber);
            return rec;
        }

        /// <summary>
        /// Each getter returns the list instance built in the constructor, so every caller shares
        /// the same objects.
        /// </summary>
        public IEnumerable<ImageItem> GetUnitCollection()
        {
            return this._unitCollection;
        }

        public IEnumerable<ImageItem> GetLineStyleItemCollection()
        {
            return this._lineStyleItemCollection;
        }

        public IEnumerable<ImageItem> GetFillStyleItemCollection()
        {
            return this._fillStyleItemCollection;
        }

        public IEnumerable<ImageItem> GetPointStyleItemCollection()
        {
            return this._pointStyleItemCollection;
        }

        public IEnumerable<ImageItem> GetShowQuantityOptions()
        {
            return this._showQuantityOptions;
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
        /// Generates a new GUID as the database Id, stores it with the name and returns it. Nothing
        /// here looks for an existing row with the same name; GetDatabase can be used for that.
        /// </summary>
        public string AddDatabase(string dbName)
        {
            string databaseId = Guid.NewGuid().ToString();
            var rec = this.CreateRecord(1, 0);
            var index = this.GetCtIndex(1, 1);
            rec.SetFieldAsString(index, databaseId);

            index = this.GetCtIndex(1, 0);
            rec.SetFieldAsString(index, dbName);

            rec.Write();
            rec.Dispose();

            return databaseId;
        }

        /// <summary>
        /// Seeds the Name key with dbName and returns the Id field of the first record the iterator
        /// positions on. When First finds nothing, string.Empty is returned, which callers can test
        /// instead of null.
        /// </summary>
        public string GetDatabase(string dbName)
        {
            using (var iterator = new PDataIterator(this._dataBase.GetPTable(1), 0))
            {
                iterator.SetFieldValue(0, dbName);
                if (iterator.First(false))
                {
                    var record = iterator.Record;
                    var index = this.GetCtIndex(1, 1);
                    return record.GetFieldAsString(index);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes one trace item row and then its assignment history row, if it has one. Key
        /// columns are filled from the object's properties, and the whole object is serialized into
        /// the Data blob, which is what GetAllTraceItems reads back.
        /// </summary>
        public void AddTraceItem(DimensionTraceInfo data)
        {
            var rec = this.CreateRecord(2, 0);
            var index = this.GetCtIndex(2, 0);
            rec.SetFieldAsString(index, data.DatabaseId);

            index = this.GetCtIndex(2, 1);
            // IsGroup is derived from Level: "0" when Level is 0 and "1" for any other level.
            // UpdateTraceItem and the index key depend on the same rule.
            rec.SetFieldAsString(index, data.Level == 0 ? 0.ToString() : 1.ToString());

            index = this.GetCtIndex(2, 3);
            rec.SetFieldAsString(index, data.Level.ToString());

            index = this.GetCtIndex(2, 2);
            rec.SetFieldAsString(index, data.IsItem ? 1.ToString() : 0.ToString());

            index = this.GetCtIndex(2, 4);
            // Null ParentId, ResourceId and SageId are stored as the literal texts "ParentId",
            // "ResourceId" and "SageId", never as empty fields.
            rec.SetFieldAsString(index, data.ParentId ?? "ParentId");

            index = this.GetCtIndex(2, 5);
            rec.SetFieldAsString(index, data.Id);

            index = this.GetCtIndex(2, 6);
            rec.SetFieldAsString(index, data.ResourceId ?? "ResourceId");

            index = this.GetCtIndex(2, 7);
            rec.SetFieldAsString(index, data.SageId ?? "SageId");

            index = this.GetCtIndex(2, 8);
            // CTBlobEx serializes data into the blob that is attached to field 8. It is disposed
            // only after Write, because the record still refers to it until then.
            var blob = new CTBlobEx(data);
            rec.SetFieldValue(index, blob.Blob);

            rec.Write();
            blob.Dispose();
            rec.Dispose();

            // Runs after the trace item row is written, and returns at once when AssignmentHistory
            // is null.
            this.AddAssignmentHistory(data);
        }

        /// <summary>
        /// Walks index 0 of the trace item table starting from the databaseId key and rebuilds each
        /// item from its Data blob, not from the key columns. An empty result is returned as an
        /// empty list.
        /// </summary>
        public IEnumerable<DimensionTraceInfo> GetAllTraceItems(string databaseId)
        {
            List<DimensionTraceInfo> items = new List<DimensionTraceInfo>();
            using (var iterator = new PDataIterator(this._dataBase.GetPTable(2), 0))
            {
                iterator.SetFieldValue(0, databaseId);
                var success = iterator.First(false);
                while (success == true)
                {
                    var record = iterator.Record;
                    var blob = new CTBlob();
                    var index = this.GetCtIndex(2, 8);
                    record.GetFieldValue(index, blob);
                    // The item is created with the requested databaseId. If the blob is empty,
                    // LoadFromBlob leaves it as constructed.
                    var item = new DimensionTraceInfo(databaseId);
                    this.LoadFromBlob(item, blob);

                    // Only level 0 items get their style Id texts resolved to lookup entries. A
                    // non-numeric or empty Id leaves the property unset, and an unknown number
                    // sets it to null through FirstOrDefault. For example, LineStyleId "0"
                    // resolves to "Solid line".
                    if (item.Level == 0)
                    {
                        var value = 0;
                        if (!string.IsNullOrEmpty(item.DefaultPointStyleId) &&
                           int.TryParse(item.DefaultPointStyleId, out value))
                        {
                            item.DefaultPointStyle = _pointStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        }

                        if (!string.IsNullOrEmpty(item.DefaultLineStyleId) &&
                           int.TryParse(item.DefaultLineStyleId, out value))
                        {
                            item.DefaultLineStyle = _lineStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        }

                        if (!string.IsNullOrEmpty(item.DefaultFillStyleId) &&
                           int.TryParse(item.DefaultFillStyleId, out value))
                        {
                            item.DefaultFillStyle = _fillStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        }

                        if (!string.IsNullOrEmpty(item.PointStyleId) &&
                           int.TryParse(item.PointStyleId, out value))
                        {
                            item.PointStyle = _pointStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        }

                        if (!string.IsNullOrEmpty(item.LineStyleId) &&
                           int.TryParse(item.LineStyleId, out value))
                        {
                            item.LineStyle = _lineStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        }

                        if (!string.IsNullOrEmpty(item.FillStyleId) &&
                           int.TryParse(item.FillStyleId, out value))
                        {
                            item.FillStyle = _fillStyleItemCollection.FirstOrDefault(a => a.Id == value);
                        }
                    }

                    blob.Clear();
                    // The next position is read before the current item is added, so the loop ends
                    // once Next reports no further record.
                    success = iterator.Next(false);
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Looks the row up by its full key (DatabaseId, IsGroup, IsItem, Id), built from the new
        /// data, and rewrites every field and the blob when found. If no row matches, nothing is
        /// written and no row is added. Because IsGroup comes from Level, a row stored at Level 0
        /// is not found if data now has Level 2. Assignment history is not touched here.
        /// </summary>
        public void UpdateTraceItem(DimensionTraceInfo data)
        {
            var rec = this.CreateRecord(2, 0);
            var index = this.GetCtIndex(2, 0);
            rec.SetFieldAsString(index, data.DatabaseId);

            index = this.GetCtIndex(2, 1);
            rec.SetFieldAsString(index, data.Level == 0 ? 0.ToString() : 1.ToString());

            index = this.GetCtIndex(2, 2);
            rec.SetFieldAsString(index, data.IsItem ? 1.ToString() : 0.ToString());

            index = this.GetCtIndex(2, 5);
            rec.SetFieldAsString(index, data.Id);

            // FIND_MODE.EQ requires an exact match on the key fields set above.
            if (rec.Find(FIND_MODE.EQ))
            {
                index = this.GetCtIndex(2, 0);
                rec.SetFieldAsString(index, data.DatabaseId);

                index = this.GetCtIndex(2, 1);
                rec.SetFieldAsString(index, data.Level == 0 ? 0.ToString() : 1.ToString());

                index = this.GetCtIndex(2, 3);
                rec.SetFieldAsString(index, data.Level.ToString());

                index = this.GetCtIndex(2, 2);
                rec.SetFieldAsString(index, data.IsItem ? 1.ToString() : 0.ToString());

                index = this.GetCtIndex(2, 4);
                rec.SetFieldAsString(index, data.ParentId ?? "ParentId");

                index = this.GetCtIndex(2, 5);
                rec.SetFieldAsString(index, data.Id);

                index = this.GetCtIndex(2, 6);
                rec.SetFieldAsString(index, data.ResourceId ?? "ResourceId");

                index = this.GetCtIndex(2, 7);
                rec.SetFieldAsString(index, data.SageId ?? "SageId");

                index = this.GetCtIndex(2, 8);
                var blob = new CTBlobEx(data);
                rec.SetFieldValue(index, blob.Blob);

                rec.Write();
                blob.Dispose();
                rec.Dispose();
            }
        }

        /// <summary>
        /// Finds the history row by DatabaseId and the trace item's Id and rebuilds an
        /// AssignmentHistory from its blob. It returns null when no row matches.
        /// </summary>
        public AssignmentHistory GetAssignmentHistory(DimensionTraceInfo data)
        {
            AssignmentHistory assignment = null;
            var rec = this.CreateRecord(3, 0);
            var index = this.GetCtIndex(3, 0);
            rec.SetFieldAsString(index, data.DatabaseId);
            index = this.GetCtIndex(3, 1);
            rec.SetFieldAsString(index, data.Id);

            if (rec.Find(FIND_MODE.EQ))
            {
                var blob = new CTBlob();
                index = this.GetCtIndex(3, 7);
                rec.GetFieldValue(index, blob);
                
                assignment = new AssignmentHistory();
                this.LoadFromBlob(assignment, blob);
            }

            return assignment;
        }

        /// <summary>
        /// Does nothing when the item has no AssignmentHistory. Otherwise it writes a new row keyed
        /// by DatabaseId and the trace item's Id, with the history's columns and its serialized
        /// blob.
        /// </summary>
        public void AddAssignmentHistory(DimensionTraceInfo data)
        {
            if (data.AssignmentHistory == null)
            {
                return;
            }

            var assignment = data.AssignmentHistory;
            var rec = this.CreateRecord(3, 0);
            var index = this.GetCtIndex(3, 0);
            rec.SetFieldAsString(index, data.DatabaseId);
            index = this.GetCtIndex(3, 1);
            rec.SetFieldAsString(index, data.Id);
            index = this.GetCtIndex(3, 2);
            rec.SetFieldAsString(index, assignment.EstSystemId);
            index = this.GetCtIndex(3, 3);
            // Resource type is stored as one character: Index becomes 'I', Assembly becomes 'A',
            // and any other value becomes 'S'.
            var resourceType = assignment.EstResourceType == ResourceType.Index
                                   ? 'I'
                                   : (assignment.EstResourceType == ResourceType.Assembly ? 'A' : 'S');
            rec.SetFieldAsString(index, resourceType.ToString(CultureInfo.InvariantCulture));
            index = this.GetCtIndex(3, 4);
            rec.SetFieldAsString(index, assignment.EstResourceId);
            index = this.GetCtIndex(3, 5);
            rec.SetFieldAsString(index, assignment.TakeoffSystemId);
            index = this.GetCtIndex(3, 6);
            rec.SetFieldAsString(index, assignment.TakeoffObjectType);

            index = this.GetCtIndex(3, 7);
            var blob = new CTBlobEx(data.AssignmentHistory);
            rec.SetFieldValue(index, blob.Blob);

            rec.Write();
            blob.Dispose();
            rec.Dispose();
        }

        /// <summary>
        /// Same key and columns as AddAssignmentHistory, but it only rewrites an existing row. The
        /// key fields stay unchanged, and a missing row means nothing is written.
        /// </summary>
        public void UpdateAssignmentHistory(DimensionTraceInfo data)
        {
            if (data.AssignmentHistory == null)
            {
                return;
            }

            var assignment = data.AssignmentHistory;
            var rec = this.CreateRecord(3, 0);
            var index = this.GetCtIndex(3, 0);
            rec.SetFieldAsString(index, data.DatabaseId);
            index = this.GetCtIndex(3, 1);
            rec.SetFieldAsString(index, data.Id);

            if (rec.Find(FIND_MODE.EQ))
            {
                index = this.GetCtIndex(3, 2);
                rec.SetFieldAsString(index, assignment.EstSystemId);
                index = this.GetCtIndex(3, 3);
                var resourceType = assignment.EstResourceType == ResourceType.Index
                                       ? 'I'
                                       : (assignment.EstResourceType == ResourceType.Assembly ? 'A' : 'S');
                rec.SetFieldAsString(index, resourceType.ToString(CultureInfo.InvariantCulture));
                index = this.GetCtIndex(3, 4);
                rec.SetFieldAsString(index, assignment.EstResourceId);
                index = this.GetCtIndex(3, 5);
                rec.SetFieldAsString(index, assignment.TakeoffSystemId);
                index = this.GetCtIndex(3, 6);
                rec.SetFieldAsString(index, assignment.TakeoffObjectType);

                index = this.GetCtIndex(3, 7);
                var blob = new CTBlobEx(data.AssignmentHistory);
                rec.SetFieldValue(index, blob.Blob);

                rec.Write();
                blob.Dispose();
                rec.Dispose();
            }
        }

        /// <summary>
        /// Copies the blob's bytes out of unmanaged memory, decodes them as UTF-8 text and lets the
        /// object read its own properties from that text. A zero-size blob returns early and leaves
        /// the object's values unchanged.
        /// </summary>
        public void LoadFromBlob(IRStreamable input, CTBlob blob)
        {
            var size = blob.GetSize();
            if (size == 0)
            {
                return;
            }

            var destination = new byte[size];
            Marshal.Copy(blob.GetBlobData(), destination, 0, size);
            var data = Encoding.UTF8.GetString(destination);
            var reader = new RStringReader(ref data);
            input.StreamIn(reader);
        }

        /// <summary>
        /// Returns without deleting when the in-memory AssignmentHistory is null, even if a row
        /// exists. Otherwise the row is located by DatabaseId and the item's Id only.
        /// </summary>
        public void DeleteAssignmentHistory(DimensionTraceInfo data)
        {
            if (data.AssignmentHistory == null)
            {
                return;
            }

            var rec = this.CreateRecord(3, 0);
            var index = this.GetCtIndex(3, 0);
            rec.SetFieldAsString(index, data.DatabaseId);
            index = this.GetCtIndex(3, 1);
            rec.SetFieldAsString(index, data.Id);

            if (rec.Find(FIND_MODE.EQ) == true)
            {
                // The found record is locked for update before Delete is called on it.
                rec.Lock(LOCK_MODE.FORUPDATE);
                rec.Delete();
            }

            rec.Dispose();
        }
    }
}
