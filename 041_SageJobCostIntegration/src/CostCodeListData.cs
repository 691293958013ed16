using System;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Cost code entry for selection lists that also carries a unit description. Ordering and
    /// equality work on the Id alone: the operators and Equals(CostCodeListData) use the
    /// null-tolerant invariant-culture CompareCostCodes, while CompareTo and Equals(object) compare
    /// ordinally.
    /// </summary>
    public class CostCodeListData : ListData, IComparable
    {
        public CostCodeListData() { }

        public CostCodeListData(string id, string description, string unitDescription)
            : base(id, description)
        {
            UnitDescription = unitDescription;
        }

        /// <summary>
        /// Set only by the three-argument constructor or directly. It takes no part in comparison,
        /// equality or hashing.
        /// </summary>
        public string UnitDescription { get; set; }

        public static bool operator <(CostCodeListData x, CostCodeListData y) => CompareCostCodes(x, y) < 0;
        public static bool operator >(CostCodeListData x, CostCodeListData y) => CompareCostCodes(x, y) > 0;
        public static bool operator <=(CostCodeListData x, CostCodeListData y) => CompareCostCodes(x, y) <= 0;
        public static bool operator >=(CostCodeListData x, CostCodeListData y) => CompareCostCodes(x, y) >= 0;
        public static bool operator ==(CostCodeListData x, CostCodeListData y) => CompareCostCodes(x, y) == 0;
        public static bool operator !=(CostCodeListData x, CostCodeListData y) => CompareCostCodes(x, y) != 0;

        /// <summary>
        /// Trims only the Id. For example, Id "0100  " with Description "Concrete" gives "0100 -
        /// Concrete". A null Id throws.
        /// </summary>
        public override string ToString() => Id.Trim() + " - " + Description;

        public int CompareTo(object obj)
        {
            CostCodeListData cost = obj as CostCodeListData;
            // A null or non-cost-code argument returns 1, so this instance sorts after it.
            return !(cost == null) ? string.CompareOrdinal(this.Id, cost.Id) : 1;
        }

        public override bool Equals(object obj) => CompareTo(obj) == 0;

        public bool Equals(CostCodeListData costCode) => CompareCostCodes(this, costCode) == 0;

        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// Missing objects or Ids rank lowest: both missing gives 0, only x missing gives -1, only
        /// y missing gives 1. Otherwise Ids are compared with invariant culture.
        /// </summary>
        private static int CompareCostCodes(CostCodeListData x, CostCodeListData y)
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
