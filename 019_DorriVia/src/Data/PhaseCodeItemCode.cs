/*
 * Pairs a phase code with an item code as an immutable value usable as a key. Null parts become
 * empty strings, and the item code is normalized through ItemEntity.FormatItemCode, so equality,
 * ordering and hashing all work on the stored forms. Ordering compares the phase code first and
 * the item code second, both ordinally, and a null instance sorts before any non-null one.
 */
using Sage;
using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Defines an immutable Item specification expressed as a Phase Code joined with Item Code.
	/// </summary>
	/// <remarks>
	/// This type allows for easier transfer of the Phase Code and Item Code combinations.
	/// </remarks>
	public sealed class PhaseCodeItemCode : IComparable, IComparable<PhaseCodeItemCode>, IEquatable<PhaseCodeItemCode>
	{
		/// <summary>
		/// Shared instance with both parts empty; it equals any instance built from null or empty
		/// parts, since they go through the same normalization.
		/// </summary>
		public static PhaseCodeItemCode Empty { get; } = new PhaseCodeItemCode(string.Empty, string.Empty);

		public PhaseCodeItemCode() : this(string.Empty, string.Empty) { }

		public PhaseCodeItemCode(string phaseCode) : this(phaseCode, string.Empty) { }

		public PhaseCodeItemCode(string phaseCode, string itemCode)
		{
			this.PhaseCode = phaseCode ?? string.Empty;
			this.ItemCode = ItemEntity.FormatItemCode(itemCode ?? string.Empty);
		}

		/// <summary>
		/// Gets the Phase Code for this Item Specification.
		/// </summary>
		public string PhaseCode { get; }

		/// <summary>
		/// Gets the Item Code for this Item Specification.
		/// </summary>
		public string ItemCode { get; }

		public static bool operator ==(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			// Null-safe: two nulls are equal, while a null and a non-null are not.
			if (ReferenceEquals(left, null))
				return ReferenceEquals(right, null);
			return left.Equals(right);
		}

		public static bool operator !=(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			return !(left == right);
		}

		public static bool operator <(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			var result = Compare(left, right);
			return result < 0;
		}

		public static bool operator <=(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			var result = Compare(left, right);
			return result <= 0;
		}

		public static bool operator >(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			var result = Compare(left, right);
			return result > 0;
		}

		public static bool operator >=(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			var result = Compare(left, right);
			return result >= 0;
		}

		public static int Compare(PhaseCodeItemCode left, PhaseCodeItemCode right)
		{
			// The same reference, including both null, gives 0, and a null left sorts first; a
			// null right reaches CompareTo, which returns 1.
			if (ReferenceEquals(left, right)) return 0;
			if (ReferenceEquals(left, null)) return -1;
			return left.CompareTo(right);
		}

		public int CompareTo(object obj)
		{
			// An argument of any other type becomes null here, so this instance sorts after it.
			var other = obj as PhaseCodeItemCode;
			return this.CompareTo(other);
		}

		public int CompareTo(PhaseCodeItemCode other)
		{
			if (ReferenceEquals(other, null)) return 1;
			// Ordinal comparison uses character codes: phase 'B' against 'a' is negative, so
			// uppercase sorts before lowercase.
			var result = string.CompareOrdinal(this.PhaseCode, other.PhaseCode);
			return result != 0 ? result : string.CompareOrdinal(this.ItemCode, other.ItemCode);
		}

		public override bool Equals(object obj)
		{
			var other = obj as PhaseCodeItemCode;
			return !ReferenceEquals(other, null) && this.Equals(other);
		}

		public bool Equals(PhaseCodeItemCode other)
		{
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(this, other)) return true;
			// String == is ordinal and case-sensitive, so it agrees with CompareTo: equal
			// instances compare as 0.
			return other.PhaseCode == this.PhaseCode && other.ItemCode == this.ItemCode;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying the phase hash by 397 before the XOR keeps swapped parts from
				// hashing alike; unchecked lets the product wrap on overflow.
				return StringHelper.GetOrdinalHashCode(this.PhaseCode) * 397 ^ StringHelper.GetOrdinalHashCode(this.ItemCode);
			}
		}

		public override string ToString()
		{
			return $"<{this.GetType().Name}> PhaseCode='{this.PhaseCode}' ItemCode='{this.ItemCode}'";
		}
	}
}
