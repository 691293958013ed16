/*
 * Opens and manages a c-tree session over the bridge tables. Open first has Build describe every
 * table against the first data file name. It then decides whether to use the existing files,
 * create a new database or report that an upgrade is needed. After that it logs on and either
 * creates the database, stamped with the newest registered version, or checks the stored version
 * before opening the tables. CreateRecord, GetCtIndex and GetRecordCount rely on the tables Build
 * added, so they belong after Open, and Close releases what Connect set up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.DataProvider
{
    public class BridgeDbContext
    {
        /// <summary>
        /// GetRequiredDbVersion treats the last entry in this register as the version a database
        /// must have, so with these entries that is "4.21".
        /// </summary>
        public static readonly Dictionary<string, string> DbRegister = new Dictionary<string, string>
        {
            { "2.15", "raldaVo.0Data.ctr" },
            { "2.16", "raldaVo.216Data.ctr" },
            { "4.21", "raldaVo.421Data.ctr" }
        };

        // Table numbers, in the order Build adds the tables. Internal, so that classes deriving from
        // this one in other assemblies still see System.Guid and the renlaVio.Bridge namespace.
        internal const int BridgeIDSingleton = 0, Guid = 1, Bridge = 2, BridgeAssignment = 3, BridgePreference = 4, AssignmentHistory = 5, AssignmentHistoryCatalog = 6, VersionTable = 7;

        private readonly CTSession _session;
        private readonly PDataBase _dataBase;
        private readonly PConnection _connection;
        /// <summary>
        /// Set by Connect and cleared by Close, so Close only releases a session that was actually
        /// logged on.
        /// </summary>
        private bool _sessionInitDone;
        /// <summary>
        /// When true, Open skips both the client upgrade check and the stored-version comparison.
        /// </summary>
        private bool _dbMigrationMode;

        /// <summary>
        /// The session and database objects are only created here; nothing is logged on or opened
        /// until Open runs.
        /// </summary>
        public BridgeDbContext(PConnection connection, bool dbMigrationMode = false)
        {
            _dbMigrationMode = dbMigrationMode;
            if (connection is null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            _connection = connection;
            _sessionInitDone = false;
            _session = new CTSession(SESSION_TYPE.CTREE_SESSION);
            _dataBase = new PDataBase();
        }

        public PDataBase DataBase
        {
            get { return _dataBase; }
        }

        public PConnection Connection
        {
            get { return _connection; }
        }

        /// <summary>
        /// Returns false as soon as any table lacks huge-file support, and returns true for an
        /// empty table list, as before Build has run.
        /// </summary>
        public bool IsHugeFileSupportEnabled()
        {
            foreach (PDataTable eachTableObject in DataBase.TableList)
            {
                if (!eachTableObject.IsHugeFileSupportEnabled())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Relies on the register's enumeration order, taking its last key rather than comparing
        /// the version strings.
        /// </summary>
        public string GetRequiredDbVersion()
        {
            var lastDbVersionKvp = DbRegister.Last();
            return lastDbVersionKvp.Key;
        }

        /// <summary>
        /// DataType values outside the three cases keep the VARCHAR default, and fieldId does not
        /// affect the result; fields get their position from the order of the AddPField calls.
        /// </summary>
        protected void AddPField(PDataTable table, int fieldId, string fieldName, DataType dataType, int length)
        {
            var fieldType = FIELD_TYPE.VARCHAR;
            switch (dataType)
            {
                case DataType.String:
                    {
                        fieldType = FIELD_TYPE.VARCHAR;
                        break;
                    }

                case DataType.Integer:
                    {
                        fieldType = FIELD_TYPE.INTEGER;
                        break;
                    }

                case DataType.Blob:
                    {
                        fieldType = FIELD_TYPE.LVB;
                        break;
                    }
            }

            var pField = new PDataField(fieldName, fieldType, length, -1);
            table.AddPField(pField);
        }

        /// <summary>
        /// Every table shares filePath, and the numbers passed to PDataIndex.AddPField are field
        /// positions in the order added above, for example BridgePreference's index is BridgeID,
        /// UserID, PrefKey.
        /// </summary>
        public virtual void Build(PDataBase database, CTSession session, string filePath)
        {
            var table = new PDataTable(session, "BridgeIDSingleton", filePath);
            AddPField(table, 0, "Dummy", DataType.String, 1);
            AddPField(table, 1, "LastID", DataType.Integer, 0);
            var pindex = new PDataIndex(table, "Dummy");
            pindex.AddPField(0);
            table.AddPIndex(pindex);
            database.AddPTable(table, BridgeIDSingleton);
            table = new PDataTable(session, "Guid", filePath);
            AddPField(table, 0, "GUID", DataType.String, 50);
            AddPField(table, 1, "Type", DataType.String, 1);
            AddPField(table, 2, "RecordID", DataType.Blob, 0);
            pindex = new PDataIndex(table, "Guid");
            pindex.AddPField(0);
            table.AddPIndex(pindex);
            database.AddPTable(table, Guid);
            table = new PDataTable(session, "Bridge", filePath);
            AddPField(table, 0, "BridgeID", DataType.String, 9);
            AddPField(table, 1, "LastID", DataType.Integer, 0);
            AddPField(table, 2, "Data", DataType.Blob, 0);
            pindex = new PDataIndex(table, "BridgeID");
            pindex.AddPField(0);
            table.AddPIndex(pindex);
            database.AddPTable(table, Bridge);
            table = new PDataTable(session, "BridgeAssignment", filePath);
            AddPField(table, 0, "BridgeID", DataType.String, 9);
            AddPField(table, 1, "AssignmentID", DataType.String, 9);
            AddPField(table, 2, "Data", DataType.Blob, 0);
            pindex = new PDataIndex(table, "BridgeID");
            pindex.AddPField(0);
            pindex.AddPField(1);
            table.AddPIndex(pindex);
            database.AddPTable(table, BridgeAssignment);
            table = new PDataTable(session, "BridgePreference", filePath);
            AddPField(table, 0, "BridgeID", DataType.String, 9);
            AddPField(table, 1, "UserID", DataType.String, 40);
            AddPField(table, 2, "PrefKey", DataType.String, 60);
            AddPField(table, 3, "Data", DataType.Blob, 0);
            pindex = new PDataIndex(table, "Preference");
            pindex.AddPField(0);
            pindex.AddPField(1);
            pindex.AddPField(2);
            table.AddPIndex(pindex);
            database.AddPTable(table, BridgePreference);
            table = new PDataTable(session, "AssignmentHistory", filePath);
            AddPField(table, 0, "AssignmentHistoryCatalogId", DataType.String, 50);
            AddPField(table, 1, "EstSystemID", DataType.String, 9);
            AddPField(table, 2, "EstResourceType", DataType.String, 1);
            AddPField(table, 3, "EstResourceID", DataType.String, 255);
            AddPField(table, 4, "TakeoffSystem", DataType.String, 9);
            AddPField(table, 5, "TakeoffObjectType", DataType.String, 255);
            AddPField(table, 6, "Data", DataType.Blob, 0);
            pindex = new PDataIndex(table, "ResourcrenlaVio");
            pindex.AddPField(0);
            pindex.AddPField(1);
            pindex.AddPField(2);
            pindex.AddPField(3);
            pindex.AddPField(4);
            pindex.AddPField(5);
            table.AddPIndex(pindex);
            // The same six fields as the previous index, reordered so lookups by catalog id and
            // takeoff system/object type come before the estimating resource fields.
            pindex = new PDataIndex(table, "TakeoffResource");
            pindex.AddPField(0);
            pindex.AddPField(4);
            pindex.AddPField(5);
            pindex.AddPField(1);
            pindex.AddPField(2);
            pindex.AddPField(3);
            table.AddPIndex(pindex);
            database.AddPTable(table, AssignmentHistory);
            table = new PDataTable(session, "AssignmentHistoryCatalog", filePath);
            AddPField(table, 0, "AssignmentHistoryCatalogID", DataType.String, 50);
            AddPField(table, 1, "Data", DataType.Blob, 0);
            pindex = new PDataIndex(table, "AssignmentHistoryCatalogID");
            pindex.AddPField(0);
            table.AddPIndex(pindex);
            database.AddPTable(table, AssignmentHistoryCatalog);
            // DbVersion gets no index, so GetRecordCount reports 0 for it regardless of its
            // contents.
            table = new PDataTable(session, "DbVersion", filePath);
            AddPField(table, 0, "Version", DataType.String, 50);
            database.AddPTable(table, VersionTable);
        }

        /// <summary>
        /// A server connection logs on with the stored credentials, while a local one logs on with
        /// empty credentials after setting the application mode. Both paths return true, so a
        /// failed Logon can only surface as whatever it throws.
        /// </summary>
        private bool Connect()
        {
            if (_connection.ServerUsed)
            {
                _session.SetParam(SESSION_PARAM.CT_NONETWORK, 0);
                _session.Logon(_connection.ServerName, _connection.ServerUser, _connection.ServerPassword);
                _sessionInitDone = true;
                return true;
            }

            _session.SetParam(SESSION_PARAM.CT_APPMODE, 128);
            _session.SetParam(SESSION_PARAM.CT_NONETWORK, 64);
            _session.Logon(string.Empty, string.Empty, string.Empty);
            _sessionInitDone = true;
            return true;
        }

        /// <summary>
        /// Copies nothing: it only reports whether the first listed file exists in the server or
        /// client data folder, whichever the connection uses.
        /// </summary>
        private bool CopyIfRequired()
        {
            string dataFolder = _connection.ServerUsed ? _connection.ServerDataFolder : _connection.ClientDataFolder;
            string firstFile = Path.Combine(dataFolder, _connection.ArrFilenames[0]);
            if (File.Exists($"{firstFile}"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless Connect ran, and clearing the flag makes a second call a no-op.
        /// </summary>
        public void Close()
        {
            if (_sessionInitDone)
            {
                _dataBase.Close();
                _session.Dispose();
                _sessionInitDone = false;
            }
        }

        /// <summary>
        /// The table number must be one that Build registered, otherwise GetPTable has nothing to
        /// bind the record to.
        /// </summary>
        public CTRecord CreateRecord(int tableNumber, int indexNumber = PTableBase.FirstIndexNumber)
        {
            var record = new CTRecord(_dataBase.GetPTable(tableNumber));
            record.Clear();
            record.SetDefaultIndex(indexNumber);
            return record;
        }

        /// <summary>
        /// True only when the first listed file is missing but a later one exists. For example,
        /// with names {"a","b"} and only "b" present the result is true, and with neither present
        /// it is false.
        /// </summary>
        public bool IsUpdateRequired()
        {
            var dataFolder = _connection.ServerUsed ? _connection.ServerDataFolder : _connection.ClientDataFolder;
            var firstFile = Path.Combine(dataFolder, _connection.ArrFilenames[0]);
            if (File.Exists($"{firstFile}"))
            {
                return false;
            }

            for (var index = 1; index < _connection.ArrFilenames.Length; index++)
            {
                if (File.Exists($"{Path.Combine(dataFolder, _connection.ArrFilenames[index])}"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as IsUpdateRequired, but always false on a server connection because only the
        /// client folder is inspected.
        /// </summary>
        private bool IsClientDbUpgradeRequired()
        {
            if (_connection.ServerUsed)
            {
                return false;
            }

            var dataFolder = _connection.ClientDataFolder;
            var firstFile = Path.Combine(dataFolder, _connection.ArrFilenames[0]);
            if (File.Exists($"{firstFile}"))
            {
                return false;
            }

            for (var index = 1; index < _connection.ArrFilenames.Length; index++)
            {
                if (File.Exists($"{Path.Combine(dataFolder, _connection.ArrFilenames[index])}"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Migrates files in the client data folder only, and reports true whatever the migration
        /// does short of throwing.
        /// </summary>
        public bool UpgradeDatabase()
        {
            var conversionObject = new DbMigration();
            conversionObject.MigrateDatabase(_connection.ClientDataFolder, null);
            return true;
        }

        /// <summary>
        /// Translates a table number and field position from Build into the c-tree field index that
        /// CTRecord setters need.
        /// </summary>
        public int GetCtIndex(int ptableIndex, int pfieldIndex)
        {
            return _dataBase.GetPTable(ptableIndex).GetCTFieldIndex(pfieldIndex);
        }

        public DatabaseStatus Open(bool createOk, DBConnectionParameter connectionParameter = null)
        {
            if (connectionParameter is null)
            {
                connectionParameter = new DBConnectionParameter
                {
                    IgnoreDbVersionError = false
                };
            }

            var dataFolder = _connection.ServerUsed ? _connection.ServerDataFolder : _connection.ClientDataFolder;
            // The same name is passed to every table as the file path in Build.
            var firstFile = $"{Path.Combine(dataFolder, _connection.ArrFilenames[0])}!";
            Build(_dataBase, _session, firstFile);
            var result = false;
            var newDbCreateRequired = false;
            // A server connection always proceeds, and a client proceeds if its first file exists.
            // Otherwise it proceeds only when createOk allows creating a new database. If none
            // apply, result stays false and Open returns UnknownError without logging on.
            if (_connection.ServerUsed)
            {
                result = true;
            }
            else if (CopyIfRequired())
            {
                result = true;
            }
            else if (createOk)
            {
                result = true;
                newDbCreateRequired = true;
            }

            if (result)
            {
                var dbVersionUpdateRequired = false;
                // This client check happens before logon, so an older file set is reported without
                // opening a session.
                if (!_dbMigrationMode)
                {
                    if (!_connection.ServerUsed)
                    {
                        dbVersionUpdateRequired = IsClientDbUpgradeRequired();
                        if (dbVersionUpdateRequired)
                        {
                            return DatabaseStatus.ClientUpdgradeRequired;
                        }
                    }
                }

                // Reset so the final status depends only on the logon, create, test and open steps
                // below.
                result = false;

                if (Connect())
                {
                    // A new database is created, given one DbVersion row holding the newest
                    // registered version, and reported as NewDbCreated without opening the tables.
                    if (newDbCreateRequired)
                    {
                        result = _dataBase.Create();
                        if (!result)
                        {
                            return DatabaseStatus.UnknownError;
                        }

                        var dbVersionString = GetRequiredDbVersion();

                        var record = CreateRecord(VersionTable, PTableBase.FirstIndexNumber);
                        var fieldIndex = GetCtIndex(VersionTable, 0);
                        record.SetFieldAsString(fieldIndex, dbVersionString);
                        record.Write();
                        // The tables are not opened afterwards.
                        return DatabaseStatus.NewDbCreated;
                    }

                    // If the required version is later than the stored one, Open returns an
                    // upgrade status for client or server instead of opening. For example, it does
                    // this when "4.21" is required but "2.16" is stored.
                    if (!_dbMigrationMode)
                    {
                        dbVersionUpdateRequired = false;
                        result = _dataBase.TestConnection();
                        if (!result)
                        {
                            return DatabaseStatus.UnknownError;
                        }

                        var reqDbVersionString = GetRequiredDbVersion();
                        var oldDbVersionString = _dataBase.GetCurrentVersion(true);
                        if (PDataBase.IsLaterVersion(reqDbVersionString, oldDbVersionString))
                        {
                            dbVersionUpdateRequired = true;
                        }

                        if (dbVersionUpdateRequired && !_connection.ServerUsed)
                        {
                            return DatabaseStatus.ClientUpdgradeRequired;
                        }

                        if (dbVersionUpdateRequired && _connection.ServerUsed)
                        {
                            return DatabaseStatus.ServerUpgradeRequired;
                        }
                    }

                    result = _dataBase.Open(connectionParameter);
                }
            }

            if (result)
            {
                return DatabaseStatus.OK;
            }

            return DatabaseStatus.UnknownError;
        }

        /// <summary>
        /// Walks the table's first index from start to end counting steps, so it returns 0 for a
        /// table without an index. Three records give First true, then Next true, true and false,
        /// ending with the count at 3.
        /// </summary>
        public long GetRecordCount(int tableIndex)
        {
            long numberOfRecords = 0;
            PDataTable currentTable = DataBase.GetPTable(tableIndex);
            if (currentTable.GetIndexCount() == 0)
            {
                return 0;
            }

            using (var tableIterator = new PDataIterator(currentTable, 0))
            {
                bool tableNotEOF = tableIterator.First(false);
                while (tableNotEOF)
                {
                    tableNotEOF = tableIterator.Next(false);
                    numberOfRecords++;
                }

                return numberOfRecords;
            }
        }
    }
}
