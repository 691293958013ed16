/*
 * Category entry for selection lists, compared and ordered by Id. The operators and
 * Equals(CategoryListData) go through CompareCategories, which uses an invariant-culture
 * comparison. CompareTo and Equals(object) use an ordinal comparison instead.
 */
using System;

namespace Sage.JobCostIntegration
{
    public class CategoryListData : ListData, IComparable
    {
        public CategoryListData() { }

        public CategoryListData(string id, string description)
            : base(id, description) { }

        public static bool operator <(CategoryListData x, CategoryListData y) => CompareCategories(x, y) < 0;
        public static bool operator >(CategoryListData x, CategoryListData y) => CompareCategories(x, y) > 0;
        public static bool operator <=(CategoryListData x, CategoryListData y) => CompareCategories(x, y) <= 0;
        public static bool operator >=(CategoryListData x, CategoryListData y) => CompareCategories(x, y) >= 0;
        public static bool operator ==(CategoryListData x, CategoryListData y) => CompareCategories(x, y) == 0;
        public static bool operator !=(CategoryListData x, CategoryListData y) => CompareCategories(x, y) != 0;

        /// <summary>
        /// Shows only the trimmed Id, without the description that ListData.ToString adds. A null
        /// Id throws here.
        /// </summary>
        public override string ToString() => Id.Trim();

        public int CompareTo(object obj)
        {
            CategoryListData cost = obj as CategoryListData;
            // Ordinal comparison of Ids. A null or non-category argument gives 1, so this instance
            // sorts after it.
            return !(cost == null) ? string.CompareOrdinal(this.Id, cost.Id) : 1;
        }

        public override bool Equals(object obj) => CompareTo(obj) == 0;

        public bool Equals(CategoryListData costCode) => CompareCategories(this, costCode) == 0;

        /// <summary>
        /// Hashes the Id with the default case-sensitive string hash, replacing the
        /// case-insensitive hash in ListData.
        /// </summary>
        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// Three-way comparison that tolerates nulls. Two missing Ids compare equal (0), a missing
        /// Id on x alone gives -1, and a missing Id on y alone gives 1. For example, null vs "100"
        /// gives -1 and "100" vs null gives 1.
        /// </summary>
        private static int CompareCategories(CategoryListData x, CategoryListData y)
        {            
            if (x?.Id == null)
            {
                if (y?.Id == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y?.Id == null)
                {
                    return 1;
                }
                else
                {
                    return string.Compare(x.Id, y.Id, StringComparison.InvariantCulture);
                }
            }
        }
    }
}
