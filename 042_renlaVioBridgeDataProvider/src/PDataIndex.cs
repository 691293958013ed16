/*
 * Describes a table index as a name plus an ordered list of field numbers, and builds that index
 * on its table. AddPField collects the field numbers, and Create then adds the index to the table.
 * The other methods map between positions in this list and field numbers.
 */
using System;
using System.Collections.Generic;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.DataProvider
{
	public class PDataIndex : CTIndex
    {
        private readonly String _name;
        private readonly PDataTable _table;
        private readonly List<Int32> _fieldList;

        public PDataIndex(PDataTable table, String name)
        {
            _name = name;
            _table = table;
            _fieldList = new List<Int32>();
        }

        public void AddPField(Int32 indexField)
        {
            _fieldList.Add(indexField);
        }

        /// <summary>
        /// Each stored field number becomes one segment, in the order it was added, so that order
        /// sets the key order. All fields must be added before this is called.
        /// </summary>
        public void Create()
        {
            var fieldCount = _fieldList.Count;
            var index = _table.AddIndex(_name, KEY_TYPE.FIXED_INDEX, false, false);
            for (var j = 0; j < fieldCount; j++)
            {
                var field = _table.GetField(_fieldList[j]);
                index.AddSegment(field, SEG_MODE.VSCHSEG_SEG);
            }
        }

        /// <summary>
        /// Takes a position in this index's field list, looks up the field number stored there, and
        /// asks the table for that field's c-tree field index.
        /// </summary>
        public Int32 GetCTFieldIndex(Int32 idx)
        {
            return _table.GetCTFieldIndex(_fieldList[idx]);
        }

        public Int32 GetFieldIndexCount()
        {
            return this._fieldList.Count;
        }

        public Int32 GetFieldNum(Int32 idx)
        {
            return _fieldList[idx];
        }
    }
}
