using System.Collections.Generic;
using System.Globalization;
using DorriVia.Collections.ObjectModel;

namespace DorriVia.Data
{
    /// <summary>
    ///   Represents a collection of user defined field names.
    /// </summary>
    public sealed class UserFieldNameCollection : FixedSizeCollection<string>
    {
        /// <summary>
        ///   Identifies the number of field names.
        /// </summary>
        public const int FixedCount = 16;

        /// <summary>
        ///   Initializes a new instance of the <see cref = "UserFieldNameCollection" /> class.
        /// </summary>
        internal UserFieldNameCollection()
            : base(InitialValues)
        {
        }

        /// <summary>
        /// Builds the default names by filling the resource pattern with one-based numbers, so the
        /// first slot gets 1 and the sixteenth gets 16.
        /// </summary>
        private static IList<string> InitialValues
        {
            get
            {
                var names = new List<string>(FixedCount);
                for (int i = 0; i < FixedCount; i++)
                {
                    // The invariant culture keeps the numbering identical whatever the current
                    // culture is.
                    string name =
                        string.Format(CultureInfo.InvariantCulture, Resources.Strings.InitialUserDefinableFieldName,
                            i + 1);
                    names.Add(name);
                }

                return names;
            }
        }

        /// <summary>Sets the element at the specified index.</summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1" />.</exception>
        /// <exception cref="System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1" /> is read-only.</exception>
        protected override void SetItem(int index, string item)
        {
            // Guard against setting null values.
            item = item ?? string.Empty;
            // Null becomes an empty string first, so the collection never holds null entries.
            base.SetItem(index, item);
        }
    }
}
