using Sage;

namespace DorriVia.JobCost
{
    using System;

    /// <summary>
    /// A cost code entry; equality, ordering and hashing all use an ordinal comparison of Id, so
    /// UnitDescription and Description are ignored.
    /// </summary>
    public sealed class CostCodeListData : ListData, IComparable
    {
        public CostCodeListData()
        {
        }

        public CostCodeListData(string id, string description, string unitDescription)
        : base(id, description)
        {
            this.UnitDescription = unitDescription;
        }

        public string UnitDescription { get; set; }

        #region Comparable operators

        public static bool operator <(CostCodeListData x, CostCodeListData y)
        {
            return (CompareCostCodes(x, y) < 0);
        }

        public static bool operator >(CostCodeListData x, CostCodeListData y)
        {
            return (CompareCostCodes(x, y) > 0);
        }

        public static bool operator <=(CostCodeListData x, CostCodeListData y)
        {
            return (CompareCostCodes(x, y) <= 0);
        }

        public static bool operator >=(CostCodeListData x, CostCodeListData y)
        {
            return (CompareCostCodes(x, y) >= 0);
        }

        /// <summary>
        /// == runs the comparer, so null == null is true, and a null instance equals an instance
        /// whose Id is null.
        /// </summary>
        public static bool operator ==(CostCodeListData x, CostCodeListData y)
        {
            return (CompareCostCodes(x, y) == 0);
        }

        public static bool operator !=(CostCodeListData x, CostCodeListData y)
        {
            return (CompareCostCodes(x, y) != 0);
        }

        #endregion Comparable operators

        /// <summary>
        /// Example: an Id of " 01-100 " with a Description of "Concrete" gives "01-100 - Concrete".
        /// Throws when Id is null.
        /// </summary>
        public override string ToString()
        {
            return this.Id.Trim() + " - " + this.Description;
        }

        /// <summary>
        /// Any object that is not a CostCodeListData, null included, sorts after this one.
        /// </summary>
        public int CompareTo(object obj)
        {
            CostCodeListData x = obj as CostCodeListData;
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

        public bool Equals(CostCodeListData costCode)
        {
            return (CompareCostCodes(this, costCode) == 0);
        }

        public override int GetHashCode()
        {
            return StringHelper.GetOrdinalHashCode(this.Id);
        }

        /// <summary>
        /// Compares two <see cref="CostCodeListData"/>s and return an integer indicating their position in the
        /// sort order.
        /// </summary>
        /// <param name="x">The first <see cref="CostCodeListData"/>.</param>
        /// <param name="y">The second <see cref="CostCodeListData"/>.</param>
        /// <returns>A 32-bit signed integer indicating the position in the sort order. Less than zero if x precedes y,
        /// zero if x is equal to y, greater than zero if x follows y.</returns>
        private static int CompareCostCodes(CostCodeListData x, CostCodeListData y)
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

            // Ordinal comparison, so it is case-sensitive and does not depend on culture.
            return string.Compare(x.Id, y.Id, StringComparison.Ordinal);
        }
    }
}
