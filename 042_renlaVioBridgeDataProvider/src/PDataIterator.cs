namespace renlaVio.Bridge.DataProvider
{
    #region " using "
    using FairCom.CtreeDb;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Class PDataIterator.
    /// Implements the <see cref="renlaVio.Bridge.DataProvider.DisposableBase" />
    /// </summary>
    /// <seealso cref="renlaVio.Bridge.DataProvider.DisposableBase" />
    public class PDataIterator : DisposableBase
    {
        /// <summary>
        /// The record
        /// </summary>
        private readonly CTRecord _record;
        /// <summary>
        /// The field value collection
        /// </summary>
        private readonly Dictionary<int, string> _fieldValueCollection;
        /// <summary>
        /// The disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDataIterator"/> class.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="indexNumber">The index number.</param>
        public PDataIterator(PDataTable table, int indexNumber = PTableBase.FirstIndexNumber)
        {
            // The key fields come from the index definition, so the iterator can only filter on
            // fields that index covers.
            PDataIndex index = table.GetPIndex(indexNumber);
            _fieldValueCollection = new Dictionary<int, string>();

            // Each key field starts out empty, meaning no filter on that field until SetFieldValue
            // fills it in.
            for (int i = 0; i < index.GetFieldIndexCount(); i++)
            {
                _fieldValueCollection[index.GetCTFieldIndex(i)] = string.Empty;
            }
            // The record is bound to the given index, so Find and Next walk in that index's key
            // order.
            _record = new CTRecord(table);
            _record.Clear();
            _record.SetDefaultIndex(indexNumber);
        }

        /// <summary>
        /// Gets the record.
        /// </summary>
        /// <value>The record.</value>
        public CTRecord Record => _record;

        /// <summary>
        /// Firsts the specified lock object.
        /// </summary>
        /// <param name="lockObj">if set to <c>true</c> [lock object].</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        public bool First(bool lockObj)
        {
            bool rv = false;
            _record.Clear();
            // Only the leading run of non-empty values is copied into the search key; the first
            // empty value stops the copy, so later values are not used to position the cursor.
            foreach (KeyValuePair<int, string> pair in _fieldValueCollection)
            {
                if (string.IsNullOrEmpty(pair.Value))
                    break;
                _record.SetFieldAsString(pair.Key, pair.Value);
            }

            // A GE find lands on the first key at or after the prefix, which may not match, so
            // ValueCheck confirms the match afterwards.
            if (_record.Find(FIND_MODE.GE))
            {
                if (lockObj)
                    _record.Lock();
                // If the found record does not match, ValueCheck releases the lock taken just
                // above.
                rv = ValueCheck(lockObj);
            }
            return rv;
        }
        /// <summary>
        /// Nexts the specified lock object.
        /// </summary>
        /// <param name="lockObj">if set to <c>true</c> [lock object].</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        public bool Next(bool lockObj = false)
        {
            bool rv = false;
            // Next returns false at the first record past the prefix, not only at the end of the
            // table. Callers therefore stop when the matching range ends.
            if (_record.Next())
            {
                if (lockObj)
                    _record.Lock();
                rv = ValueCheck(lockObj);
            }
            return rv;
        }

        /// <summary>
        /// Sets the field value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        public void SetFieldValue(int index, string value)
        {
            // Keys that are not part of the index are ignored silently, so a wrong field number
            // never filters.
            if (_fieldValueCollection.ContainsKey(index))
            {
                _fieldValueCollection[index] = value;
            }
        }

        /// <summary>
        /// Values the check.
        /// </summary>
        /// <param name="lockObj">if set to <c>true</c> [lock object].</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        public bool ValueCheck(bool lockObj = false)
        {
            bool rv = true;
            // Every non-empty value must equal the stored field exactly, using ordinal string
            // comparison. For example, with values "7" and "" only the first field is compared.
            foreach (KeyValuePair<int, string> pair in _fieldValueCollection)
            {
                if (pair.Value != string.Empty)
                {
                    string value = _record.GetFieldAsString(pair.Key);
                    if (string.Equals(pair.Value, value) == false)
                    {
                        rv = false;
                        break;
                    }
                }
            }

            // The lock is released only on a mismatch, so a matching record stays locked for the
            // caller.
            if (rv == false && lockObj == true)
                _record.UnlockRecord();

            return rv;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes a repeated Dispose harmless and stops the record from being released
            // twice.
            if (_disposed == false)
            {
                // dispose managed resources
                if (_record != null)
                    _record.Dispose();

                _disposed = true;
            }
            // call dispose in base class
            base.Dispose(disposing);
        }
    }
}
