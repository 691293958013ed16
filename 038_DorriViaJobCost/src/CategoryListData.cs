using Sage;

namespace DorriVia.JobCost
{
    using System;

    /// <summary>
    /// A job cost category entry; equality, ordering and hashing all use an ordinal comparison of
    /// Id, and Description is ignored.
    /// </summary>
    public sealed class CategoryListData : ListData, IComparable
    {
        public CategoryListData()
        { }

        public CategoryListData(string id, string description)
: base(id, description)
        {
        }

        #region Comparable operators

        public static bool operator <(CategoryListData x, CategoryListData y)
        {
            return (CompareCategories(x, y) < 0);
        }

        public static bool operator >(CategoryListData x, CategoryListData y)
        {
            return (CompareCategories(x, y) > 0);
        }

        public static bool operator <=(CategoryListData x, CategoryListData y)
        {
            return (CompareCategories(x, y) <= 0);
        }

        public static bool operator >=(CategoryListData x, CategoryListData y)
        {
            return (CompareCategories(x, y) >= 0);
        }

        /// <summary>
        /// == runs the comparer, so null == null is true, and a null instance equals an instance
        /// whose Id is null.
        /// </summary>
        public static bool operator ==(CategoryListData x, CategoryListData y)
        {
            return (CompareCategories(x, y) == 0);
        }

        public static bool operator !=(CategoryListData x, CategoryListData y)
        {
            return (CompareCategories(x, y) != 0);
        }

        #endregion Comparable operators

        /// <summary>
        /// Throws when Id is null.
        /// </summary>
        public override string ToString()
        {
            return this.Id.Trim();
        }

        /// <summary>
        /// Any object that is not a CategoryListData, null included, sorts after this one.
        /// </summary>
        public int CompareTo(object obj)
        {
            CategoryListData x = obj as CategoryListData;
            if (x != null)
            {
                return string.CompareOrdinal(this.Id, x.Id);
            }

            return 1;
        }

        public override bool Equals(object obj)
        {
            return this.CompareTo(obj) == 0;
        }

        public bool Equals(CategoryListData costCode)
        {
            return (CompareCategories(this, costCode) == 0);
        }

        /// <summary>
        /// Uses the same ordinal key as Equals, so hashing matches equality.
        /// </summary>
        public override int GetHashCode()
        {
            return StringHelper.GetOrdinalHashCode(this.Id);
        }

        /// <summary>
        /// Compares two <see cref="CategoryListData"/>s and return an integer indicating their position in the
        /// sort order.
        /// </summary>
        /// <param name="x">The first <see cref="CategoryListData"/>.</param>
        /// <param name="y">The second <see cref="CategoryListData"/>.</param>
        /// <returns>A 32-bit signed integer indicating the position in the sort order. Less than zero if x precedes y,
        /// zero if x is equal to y, greater than zero if x follows y.</returns>
        private static int CompareCategories(CategoryListData x, CategoryListData y)
        {
            // A null instance and a null Id are treated the same; both sort before any entry that
            // has an Id.
            if (x?.Id == null)
            {
                if (y?.Id == null)
                {
                    return 0;
                }
            }

            if (y?.Id == null)
            {
                return 1;
            }

            if (x?.Id == null)
            {
                return -1;
            }

            // Ordinal comparison, so "A10" sorts before "A2" and case matters.
            return string.Compare(x.Id, y.Id, StringComparison.Ordinal);
        }
    }
}
