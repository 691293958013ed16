/*
 * Identifies an item by phase code, item code and item id, and gives it both equality and an
 * ordering. Equality compares all three parts, and the ordering compares them in that order:
 * ordinal text first, then the number. The static Compare method and the comparison operators send
 * null operands to a fixed place in that order. The operators rely on CompareTo, so a change to
 * the ordering changes them too.
 */
using System;
using System.Globalization;

namespace DorriVia.Data
{
    /// <summary>
    /// Immutable data structure that identifies an item by phase code, item code and item id.
    /// </summary>
    internal sealed class PhaseCodeItemCodeItemId : IComparable, IComparable<PhaseCodeItemCodeItemId>, IEquatable<PhaseCodeItemCodeItemId>
    {
        /// <summary>
        /// Null codes become empty strings, so an id built with null compares and hashes the same
        /// as one built with an empty string.
        /// </summary>
        public PhaseCodeItemCodeItemId(string phaseCode, string itemCode, int itemId)
        {
            PhaseCode = phaseCode ?? string.Empty;
            ItemCode = itemCode ?? string.Empty;
            ItemId = itemId;
        }

        #region Properties

        public string PhaseCode { get; }

        public string ItemCode { get; }

        public int ItemId { get; }

        #endregion Properties

        #region Operators

        /// <summary>
        /// The casts to object force reference comparison; comparing the operands directly would
        /// call this operator again and recurse without end.
        /// </summary>
        public static bool operator ==(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            if ((object)left == null)
            {
                return ((object)right == null);
            }
            return (left.Equals(right));
        }

        public static bool operator !=(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            return (!(left == right));
        }

        public static bool operator <(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            return (Compare(left, right) < 0);
        }

        public static bool operator <=(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            return (Compare(left, right) <= 0);
        }

        public static bool operator >(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            return (Compare(left, right) > 0);
        }

        public static bool operator >=(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            return (Compare(left, right) >= 0);
        }

        /// <summary>
        /// Two nulls, or the same instance twice, give 0. A null left operand sorts before
        /// everything else, and a null right operand gives 1 through CompareTo.
        /// </summary>
        public static int Compare(PhaseCodeItemCodeItemId left, PhaseCodeItemCodeItemId right)
        {
            if ((object)left == (object)right)
            {
                return 0;
            }

            return ((object)left == null) ? -1 : left.CompareTo(right);
        }

        #endregion Operators

        #region Comparison and Equality

        /// <summary>
        /// An argument that is null or of another type becomes null here, so the result is 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as PhaseCodeItemCodeItemId;
            return CompareTo(other);
        }

        /// <summary>
        /// Phase code decides first, then item code, then id. For example, ("A","B",5) against
        /// ("A","C",1) is negative, because "B" precedes "C" and the ids are never reached.
        /// </summary>
        public int CompareTo(PhaseCodeItemCodeItemId other)
        {
            if ((object)other == null)
            {
                return 1;
            }

            int returnValue = string.CompareOrdinal(PhaseCode, other.PhaseCode);
            if (returnValue != 0)
            {
                return returnValue;
            }

            returnValue = string.CompareOrdinal(ItemCode, other.ItemCode);
            return (returnValue == 0) ? ItemId.CompareTo(other.ItemId) : returnValue;
        }

        public override bool Equals(object obj)
        {
            var other = obj as PhaseCodeItemCodeItemId;
            return ((other != null) && Equals(other));
        }

        public bool Equals(PhaseCodeItemCodeItemId other)
        {
            if ((object)other == null)
            {
                return false;
            }

            if ((object)this == (object)other)
            {
                return true;
            }

            return ((other.PhaseCode == PhaseCode) && (other.ItemCode == ItemCode) && (other.ItemId == ItemId));
        }

        /// <summary>
        /// Only ItemId is hashed. Equal instances always share it, so this agrees with Equals, but
        /// ids that differ only in their codes share a hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return ItemId.GetHashCode();
        }

        #endregion Comparison and Equality

        #region Overrides

        /// <summary>
        /// Returns a string that describes this instance.
        /// </summary>
        /// <returns>
        /// A string containing the type name, phase code, item code and item id.
        /// </returns>
        public override string ToString()
        {
            return "<" + GetType().Name + "> PhaseCode='" + PhaseCode + "' ItemCode='" + ItemCode + "' ItemId=" + ItemId.ToString(CultureInfo.CurrentCulture);
        }

        #endregion Overrides
    }
}
