/*
 * Describes one table field by its name, its c-tree field type, its length and its position
 * number. Name, type and length are fixed when the field is built, while Index can be reassigned
 * later.
 */
using System;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.DataProvider
{
	public class PDataField
    {
        private readonly String _name;
        private readonly FIELD_TYPE _dataType;
        private readonly Int32 _length;

        public PDataField(String name, FIELD_TYPE dataType, Int32 length, Int32 index)
        {
            _name = name;
            _dataType = dataType;
            _length = length;
            Index = index;
        }

        public String Name
        {
            get { return _name; }
        }

        public FIELD_TYPE DataType
        {
            get { return _dataType; }
        }

        public Int32 Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Unlike the other members, Index has a public setter.
        /// </summary>
        public Int32 Index { get; set; }
    }
}
