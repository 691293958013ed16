namespace renlaVio.Bridge.DataProvider
{
    using FairCom.CtreeDb;
    using System.Collections.Generic;

    /// <summary>
    /// Class PDataTable.
    /// Implements the <see cref="CTTable" />
    /// </summary>
    /// <seealso cref="CTTable" />
    public class PDataTable : CTTable
    {
        /// <summary>
        /// The table name
        /// </summary>
        private readonly string _tableName;
        /// <summary>
        /// The field list
        /// </summary>
        private readonly List<PDataField> _fieldList;
        /// <summary>
        /// The index list
        /// </summary>
        private readonly List<PDataIndex> _indexList;
        /// <summary>
        /// The path
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDataTable"/> class.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="name">The name.</param>
        /// <param name="path">The path.</param>
        public PDataTable(CTSession session, string name, string path) : base(session)
        {
            _tableName = name;
            _path = path;
            _fieldList = new List<PDataField>();
            _indexList = new List<PDataIndex>();
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int FieldCount => _fieldList.Count;

        /// <summary>
        /// Adds the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void AddPField(PDataField field)
        {
            _fieldList.Add(field);
        }

        /// <summary>
        /// Adds the index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void AddPIndex(PDataIndex index)
        {
            _indexList.Add(index);
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        public bool Create()
        {
            bool rv = true;
            // CREATE TABLE
            try
            {
                // Field positions are assigned in the order the fields were added. Indexes that
                // refer to fields by position depend on this order.
                int fieldCount = _fieldList.Count;
                for (int i = 0; i < fieldCount; i++)
                {
                    PDataField f = _fieldList[i];
                    AddField(f.Name, f.DataType, f.Length);
                    // The stored position is what GetCTFieldIndex returns, so it must be set
                    // before any iterator is built.
                    f.Index = i;
                }
                fieldCount = _indexList.Count;
                for (int i = 0; i < fieldCount; i++)
                {
                    // Indexes are defined after all fields exist, because they refer to field
                    // positions.
                    _indexList[i].Create();
                }

                // The path is set again before Open because Create may not leave it in place for
                // the following call.
                SetPath(_path);
                // The table is always created with huge-file support. IsHugeFileSupportEnabled
                // reports this flag for tables that were opened.
                Create(_tableName, CREATE_MODE.CREATMODE_HUGEFILES);

                SetPath(_path);
                Open(_tableName);
            }
            catch
            {
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// This reads the create mode of the table that is currently open.
        /// </summary>
        internal bool IsHugeFileSupportEnabled()
        {
            return GetCreateMode().HasFlag(CREATE_MODE.CREATMODE_HUGEFILES);
        }
        /// <summary>
        /// Gets the ct field index.
        /// </summary>
        /// <param name="pfieldIndex">Index of the pfield.</param>
        /// <returns>System.Int32.</returns>
        public int GetCTFieldIndex(int pfieldIndex)
        {
            return _fieldList[pfieldIndex].Index;
        }

        /// <summary>
        /// Gets the field.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>PDataField.</returns>
        public PDataField GetPField(int index)
        {
            return _fieldList[index];
        }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>PDataIndex.</returns>
        public PDataIndex GetPIndex(int index)
        {
            return _indexList[index];
        }

        /// <summary>
        /// Opens this instance.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        public bool Open()
        {
            bool rv = true;

            // Opening an existing table takes field positions from the stored schema rather than
            // from the order in which fields were added.
            int fieldCount = _fieldList.Count;

            SetPath(_path);
            Open(_tableName);

            for (int i = 0; i < fieldCount; i++)
            {
                PDataField f = _fieldList[i];
                CTField ctf = GetField(f.Name);
                // Old BINARY fields are converted to BINARY_BLOB when the table is opened, and
                // Alter applies the change to the stored table.
                if (ctf.GetType() == FIELD_TYPE.BINARY)
                {
                    ctf.SetType(FIELD_TYPE.BINARY_BLOB, 0);
                    Alter(ALTER_TABLE.ALTERTABLE); // empty alter to check if field type change required flag is set in ctree API
                }
                // A field name that is missing from the table makes GetField fail, so the defined
                // fields must match the stored schema.
                f.Index = ctf.GetNumber();
            }

            return rv;
        }
    }
}
