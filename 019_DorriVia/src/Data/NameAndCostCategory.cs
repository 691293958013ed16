using Sage;
using System;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a combined <see cref="Name"/> and <see cref="CostCategory"/>.
    /// </summary>
    public sealed class NameAndCostCategory : IComparable, IComparable<NameAndCostCategory>, IEquatable<NameAndCostCategory>
    {
        #region Constructors
        /// <summary>
        /// Creates a new <see cref="NameAndCostCategory"/> instance for an empty name and <see cref="CostCategory.None"/>
        /// </summary>
        public NameAndCostCategory() : this(string.Empty, CostCategory.None)
        {
        }

        /// <summary>
        /// Creates a new <see cref="NameAndCostCategory"/> instance
        /// </summary>
        /// <param name="name">the name</param>
        /// <param name="costCategory">the <see cref="CostCategory"/></param>
        public NameAndCostCategory(string name, CostCategory costCategory)
        {
            // Null names become empty so comparisons and hashing never meet a null.
            Name = name ?? string.Empty;
            CostCategory = costCategory;
        }
        #endregion

        /// <summary>
        /// Gets a <see cref="NameAndCostCategory"/> representing an empty value with <see cref="CostCategory.None"/>
        /// </summary>
        public static NameAndCostCategory Empty { get; } = new NameAndCostCategory(string.Empty, CostCategory.None);

        /// <summary>
        /// Gets the name
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Gets the <see cref="CostCategory"/>
        /// </summary>
        public CostCategory CostCategory { get; }

        #region Operators
        /// <summary>
        /// Checks for equality between the given <see cref="NameAndCostCategory"/> instances
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns><c>true</c> if the two values are equal, otherwise <c>false</c></returns>
        public static bool operator ==(NameAndCostCategory left, NameAndCostCategory right)
        {
            // Two nulls are equal; a null and a non-null never are.
            return (ReferenceEquals(left, null)) ? ReferenceEquals(right, null) : left.Equals(right);
        }
        /// <summary>
        /// Checks for inequality between the given <see cref="NameAndCostCategory"/> instances
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns><c>true</c> if the two values are inequal, otherwise <c>false</c></returns>
        public static bool operator !=(NameAndCostCategory left, NameAndCostCategory right)
        {
            return !(left == right);
        }
        /// <summary>
        /// Compares given <see cref="NameAndCostCategory"/> instances for ordering less than
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns><c>true</c> if the first instance is ordered less than the second, otherwise <c>false</c></returns>
        public static bool operator <(NameAndCostCategory left, NameAndCostCategory right)
        {
            return Compare(left, right) < 0;
        }
        /// <summary>
        /// Compares given <see cref="NameAndCostCategory"/> instances for ordering less than or equal
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns><c>true</c> if the first instance is ordered less than or equal to the second, otherwise <c>false</c></returns>
        public static bool operator <=(NameAndCostCategory left, NameAndCostCategory right)
        {
            return Compare(left, right) <= 0;
        }
        /// <summary>
        /// Compares given <see cref="NameAndCostCategory"/> instances for ordering greater than
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns><c>true</c> if the first instance is ordered greater than the second, otherwise <c>false</c></returns>
        public static bool operator >(NameAndCostCategory left, NameAndCostCategory right)
        {
            return Compare(left, right) > 0;
        }
        /// <summary>
        /// Compares given <see cref="NameAndCostCategory"/> instances for ordering greater than or equal
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns><c>true</c> if the first instance is ordered greater than or equal to the second, otherwise <c>false</c></returns>
        public static bool operator >=(NameAndCostCategory left, NameAndCostCategory right)
        {
            return Compare(left, right) >= 0;
        }
        #endregion

        /// <summary>
        /// Compares the given instances.
        /// </summary>
        /// <param name="left">the first instance to compare</param>
        /// <param name="right">the second instance to compare</param>
        /// <returns>A standard .Net compare value, <c>0</c> if the given instances are the same or equal, <c>-1</c> if the second instance is greater, and <c>1</c> if the first instance is greater</returns>
        public static int Compare(NameAndCostCategory left, NameAndCostCategory right)
        {
            if (ReferenceEquals(left, right))
            {
                return 0;
            }
            // Null orders before any instance, matching CompareTo returning 1 for a null other.
            if (ReferenceEquals(left, null))
            {
                return -1;
            }
            return left.CompareTo(right);
        }

        /// <summary>
        /// Compares this instance to the given object
        /// </summary>
        /// <param name="obj">the instance to compare</param>
        /// <returns>A standard .Net compare value, <c>0</c> if the given instances are the same or equal, <c>-1</c> if the second instance is greater, and <c>1</c> if the first instance is greater</returns>
        public int CompareTo(object obj)
        {
            return CompareTo(obj as NameAndCostCategory);
        }
        /// <summary>
        /// Compares this instance to the given <see cref="NameAndCostCategory"/>
        /// </summary>
        /// <param name="other">the instance to compare</param>
        /// <returns>A standard .Net compare value, <c>0</c> if the given instances are the same or equal, <c>-1</c> if the second instance is greater, and <c>1</c> if the first instance is greater</returns>
        public int CompareTo(NameAndCostCategory other)
        {
            if (other == null)
            {
                return 1;
            }

            // Names compare ordinally and case-sensitively, then the cost category breaks ties, so
            // "a" sorts after "B".
            int compare = StringComparer.Ordinal.Compare(Name, other.Name);
            if (compare == 0)
            {
                compare = CostCategory.CompareTo(other.CostCategory);
            }
            return compare;
        }
        /// <summary>
        /// Checks for equality with the given object instance
        /// </summary>
        /// <param name="obj">the other object instance to check for equality</param>
        /// <returns><c>true</c> if the given object equals this instance, otherwise <c>false</c></returns>
        public override bool Equals(object obj)
        {
            return (obj is NameAndCostCategory value) && Equals(value);
        }
        /// <summary>
        /// Checks for equality with the given <see cref="NameAndCostCategory"/> instance
        /// </summary>
        /// <param name="other">the instance to check for equality</param>
        /// <returns><c>true</c> if the given <paramref name="other"/> instance equals this instance, otherwise <c>false</c></returns>
        public bool Equals(NameAndCostCategory other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Uses the same ordinal, case-sensitive name rule as CompareTo, so equal values always
            // compare as 0.
            return (other.Name == Name) && (other.CostCategory == CostCategory);
        }
        /// <summary>
        /// Gets the hash code for this instance
        /// </summary>
        /// <returns>the hash code for this instance</returns>
        public override int GetHashCode()
        {
            // The name hash is scaled by 397 before mixing in the category so swapped parts rarely
            // collide.
            return StringHelper.GetOrdinalHashCode(Name) * 397 ^ CostCategory.GetHashCode();
        }
        /// <summary>
        /// Gets the string representation of this instance
        /// </summary>
        /// <returns>string representation of this instance</returns>
        public override string ToString()
        {
            return $"<{GetType().Name}> Name='{Name}' CostCategory={CostCategory.ToString()}";
        }
    }
}
