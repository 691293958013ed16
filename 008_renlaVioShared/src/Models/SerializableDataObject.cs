namespace renlaVio.Shared.Models
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     Serializable container for user data and keeps the data type for serialization.
    /// </summary>
    [Serializable]
    public class SerializableDataObject : IDataObject
    {
        /// <summary>
        /// Holds a single payload. Every SetData overload replaces it, so only the last stored
        /// object can be read.
        /// </summary>
        private object m_Data;
        private Type m_Format;

        #region IDataObject Members

        /// <summary>
        ///     Get the stored instance of the type next argument.
        /// </summary>
        public object GetData(Type format)
        {
            // The requested format is not checked. The one stored object is returned whatever type
            // is asked for, or null before any SetData.
            return m_Data;
        }

        /// <summary>
        ///     Get the stored instance of the type next argument.
        /// </summary>
        public object GetData(string format)
        {
            return m_Data;
        }

        /// <summary>
        ///     Get the stored instance of the type next argument.
        /// </summary>
        public object GetData(string format, bool autoConvert)
        {
            return m_Data;
        }

        /// <summary>
        ///     Returns true if there is an instance of the type specified by the given argument in this DataObject.
        /// </summary>
        public bool GetDataPresent(Type format)
        {
            if (m_Format == null)
            {
                return false;
            }

            // Only the short type names are compared, so same-named types in different namespaces
            // match. A null format throws NullReferenceException.
            return m_Format.Name == format.Name;
        }

        /// <summary>
        ///     Returns true if there is an instance of the type specified by the given argument in this DataObject.
        /// </summary>
        public bool GetDataPresent(string format)
        {
            if (m_Format == null)
            {
                return false;
            }

            // The string must be the short type name, e.g. "QueryInfo", not a full type name.
            return m_Format.Name == format;
        }

        /// <summary>
        ///     Returns true if there is an instance of the type specified by the given argument in this DataObject.
        /// </summary>
        public bool GetDataPresent(string format, bool autoConvert)
        {
            if (m_Format == null)
            {
                return false;
            }

            return m_Format.Name == format;
        }

        /// <summary>
        ///     Returns the format of the contained instance.
        /// </summary>
        public string[] GetFormats()
        {
            // Always returns exactly one entry, which is an empty string while nothing has been
            // stored.
            return new[] {m_Format == null ? string.Empty : m_Format.Name};
        }

        /// <summary>
        ///     Returns the format of the contained instance.
        /// </summary>
        public string[] GetFormats(bool autoConvert)
        {
            return new[] {m_Format == null ? string.Empty : m_Format.Name};
        }

        /// <summary>
        ///     Stores an instance of an object in this DataObject.
        /// </summary>
        public void SetData(object data)
        {
            // Null is ignored rather than clearing, so previously stored data stays.
            if (data == null)
            {
                return;
            }

            m_Data = data;
            m_Format = data.GetType();
        }

        /// <summary>
        ///     Stores an instance of an object in this DataObject.
        /// </summary>
        public void SetData(Type format, object data)
        {
            if (data == null)
            {
                return;
            }

            m_Data = data;
            // In this overload the given type, not the runtime type, becomes the format that
            // GetDataPresent matches against.
            m_Format = format;
        }

        /// <summary>
        ///     Stores an instance of an object in this DataObject.
        /// </summary>
        public void SetData(string format, object data)
        {
            if (data == null)
            {
                return;
            }

            m_Data = data;
            // The string format argument is not stored; the format always comes from the runtime
            // type of the data.
            m_Format = data.GetType();
        }

        /// <summary>
        ///     Stores an instance of an object in this DataObject.
        /// </summary>
        public void SetData(string format, bool autoConvert, object data)
        {
            if (data == null)
            {
                return;
            }

            m_Data = data;
            m_Format = data.GetType();
        }

        #endregion
    }
}
