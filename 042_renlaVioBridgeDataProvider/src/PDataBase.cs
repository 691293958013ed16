/*
 * Keeps an ordered list of PDataTable objects and runs create, open and close across it by
 * position. Some methods rely on fixed positions: position 1 is used to test the connection, and
 * position 7 holds the parameters that include the stored version. Create and Open stop at the
 * first table that fails, and the tables handled before it stay created or open. GetCurrentVersion
 * reads the version from table 7 and falls back to BASE_VERSION.
 */
using System;
using System.Collections.Generic;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.DataProvider
{
	public class PDataBase
    {
        private readonly List<PDataTable> _tableList;

        private const String BASE_VERSION = "2.15";

        public PDataBase()
        {
            this._tableList = new List<PDataTable>();
        }

        public List<PDataTable> TableList
        {
            get { return _tableList; }
        }

        /// <summary>
        /// tableIndex is ignored and the table is appended to the end. Its position is therefore
        /// the list count before the call, so tables must be added in the order the fixed positions
        /// expect.
        /// </summary>
        public void AddPTable(PDataTable table, Int32 tableIndex)
        {
            this._tableList.Add(table);
        }

        public void Close()
        {
            var tableCount = _tableList.Count;
            // Closes and then disposes each table, but leaves them all in the list.
            for (var i = 0; i < tableCount; i++)
            {
                _tableList[i].Close();
                _tableList[i].Dispose();
            }
        }

        public void Close(Int32 tableIndex)
        {
            _tableList[tableIndex].Close();
        }

        public Boolean Create()
        {
            var tableCount = _tableList.Count;
            var succeeded = true;
            // succeeded is tested before each step, so once one table fails, no later table is
            // created.
            for (var i = 0; succeeded && i < tableCount; i++)
            {
                succeeded = _tableList[i].Create();
            }
            return succeeded;
        }

        public Boolean Create(Int32 tableIndex)
        {
            return _tableList[tableIndex].Create();
        }

        public PDataTable GetPTable(Int32 tableIndex)
        {
            return _tableList[tableIndex];
        }

        public Boolean Open(DBConnectionParameter connectionParameter = null)
        {
            var ignoreDbVersionError = false;
            if (connectionParameter != null)
            {
                ignoreDbVersionError = connectionParameter.IgnoreDbVersionError;
            }

            var tableCount = _tableList.Count;
            var succeeded = true;
            for (var i = 0; succeeded && i < tableCount; i++)
            {
                // When IgnoreDbVersionError is set, the table at position 7 is opened with any
                // exception swallowed and its result ignored, so it cannot make Open fail.
                if (ignoreDbVersionError && i == 7)
                {
                    try
                    {
                        _tableList[i].Open();
                    }
                    catch {   // Do nothing 
                    }
                }
                else
                {
                    succeeded = _tableList[i].Open();
                }
            }
            return succeeded;
        }

        public Boolean TestConnection()
        {
            // Opens and then closes the table at position 1, and returns false if it cannot be
            // opened.
            var table = _tableList[1];
            var record = new CTRecord(table);
            if (!table.Open())
            {
                return false;
            }
            table.Close();
            return true;
        }

        public String GetCurrentVersion(Boolean openAndCloseTable = false)
        {
            try
            {
                var eTkparametersTable = _tableList[7];
                var record = new CTRecord(eTkparametersTable);
                // When openAndCloseTable is false, the table must already be open.
                if (openAndCloseTable && !eTkparametersTable.Open())
                {
                    return BASE_VERSION;
                }
                record.Clear();
                // With index 0 selected, First() fetches the first record in that key order, and
                // its field 0 is taken as the version text.
                record.SetDefaultIndex(0);
                var result = record.First();
                var version = String.Empty;
                if (result)
                {
                    version = record.GetFieldAsString(0);
                }
                if (openAndCloseTable)
                {
                    eTkparametersTable.Close();
                }
                // No record, an empty field or any exception all give BASE_VERSION.
                if (String.IsNullOrEmpty(version))
                {
                    return BASE_VERSION;
                }
                return version;
            }
            catch {   // Do nothing 
            }
            return BASE_VERSION;
        }

        /// <summary>
        /// True when the required version is later than the current one: compared part by part as
        /// numbers when both parse, and as strings otherwise. For example, "2.19" is later than "2.9".
        /// </summary>
        public static Boolean IsLaterVersion(String requiredVersion, String currentVersion)
        {
            Version required;
            Version current;
            // Version.TryParse needs two to four numeric parts, so "3" alone fails to parse.
            // Comparing "3" with "2.15" therefore falls back to a string comparison, where "3"
            // sorts after "2.15".
            return Version.TryParse(requiredVersion, out required) && Version.TryParse(currentVersion, out current)
                ? required.CompareTo(current) > 0
                : requiredVersion.CompareTo(currentVersion) > 0;
        }
    }
}
