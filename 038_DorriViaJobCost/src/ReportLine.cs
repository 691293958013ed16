using System;
using Sage;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Represents a line or row in a report.
	/// </summary>
	public sealed class ReportLine : IComparable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReportLine"/> class.
		/// </summary>
		/// <param name="strSortLevel2Value">Sort level2 value.</param>
		/// <param name="phase">Phase value.</param>
		/// <param name="category">Category value.</param>
		/// <param name="units">Number of units.</param>
		/// <param name="amount">Amount of money</param>
		public ReportLine(string strSortLevel2Value, string phase, string category, double units, double amount)
		{
			SortLevel2Value = strSortLevel2Value;
			Phase = phase;
			Category = category;
			Units = units;
			Amount = amount;
		}

		/// <summary>
		/// Gets or sets the sort level2 value.
		/// </summary>
		/// <value>The sort level2 value.</value>
		public string SortLevel2Value
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the phase value.
		/// </summary>
		/// <value>The phase value.</value>
		public string Phase
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the category value.
		/// </summary>
		/// <value>The category value.</value>
		public string Category
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the number of units.
		/// </summary>
		/// <value>The number of units.</value>
		public double Units
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the amount of money.
		/// </summary>
		/// <value>The amount of money.</value>
		public double Amount
		{
			get;
			set;
		}

		/// <summary>
		/// Determines whether the specified left value equals the specified right value.
		/// </summary>
		/// <param name="left">Left value.</param>
		/// <param name="right">Right value.</param>
		/// <returns><c>true</c> if left is the same as right; <c>false</c>, otherwise.</returns>
		public static bool operator ==(ReportLine left, ReportLine right)
		{
			// Casting to object compares references, so this check does not call this operator
			// again.
			if ((object)left == null)
			{
				return ((object)right == null);
			}

			// Equality means CompareTo returns 0. Units and Amount are ignored, which is what lets
			// ReportData merge lines with the same keys.
			return left.Equals(right);
		}

		/// <summary>
		/// Determines whether the specified left value does not equal the specified right value.
		/// </summary>
		/// <param name="left">Left value.</param>
		/// <param name="right">Right value.</param>
		/// <returns><c>true</c> if left is the same as right; <c>false</c>, otherwise.</returns>
		public static bool operator !=(ReportLine left, ReportLine right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Determines whether the specified left is less than the specified right value.
		/// </summary>
		/// <param name="left">The left value.</param>
		/// <param name="right">The right value.</param>
		/// <returns><c>true</c> if left is less than right; <c>false</c>, otherwise.</returns>
    public static bool operator <(ReportLine left, ReportLine right)
    {
			return Compare(left, right) < 0;
		}

		/// <summary>
		/// Determines whether the specified left is greater than the specified right value.
		/// </summary>
		/// <param name="left">The left value.</param>
		/// <param name="right">The right value.</param>
		/// <returns><c>true</c> if left is greater than right; <c>false</c>, otherwise.</returns>
    public static bool operator >(ReportLine left, ReportLine right)
    {
			return Compare(left, right) > 0;
		}

		/// <summary>
		/// Compares the specified left value to the right value.
		/// </summary>
		/// <param name="left">Left value.</param>
		/// <param name="right">Right value.</param>
		/// <returns>
		/// Less than zero if left is less than right; zero if left equals right; 
		/// greater than zero if left is greater than right.
		/// </returns>
		public static int Compare(ReportLine left, ReportLine right)
		{
			if (ReferenceEquals(left, right))
			{
				return 0;
			}

			if (ReferenceEquals(null, left))
			{
				// A null left operand sorts first. A null right operand reaches CompareTo, which
				// returns 1.
				return -1;
			}

			return left.CompareTo(right);
		}

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates 
		/// whether the current instance precedes, follows, or occurs in the same position in the sort order as the object.
		/// </summary>
		/// <param name="obj">Object to compare.</param>
		/// <returns>
		/// A signed integer that indicates the relative values of two objects.
		/// </returns>
		public int CompareTo(object obj)
		{
			var line = obj as ReportLine;
			if (line == null)
			{
				// Null, or any object that is not a ReportLine, sorts before this line.
				return 1;
			}

			// String == is ordinal, matching the CompareOrdinal calls. The keys are ordered sort
			// level 2 value, then phase, then category.
			if (SortLevel2Value == line.SortLevel2Value)
			{
				if (Phase == line.Phase)
				{
					// If the sort level 2 and phases are the same, then compare the category.
					return string.CompareOrdinal(Category, line.Category);
				}
				
				// Otherwise compare the phases and forget the category.
				return string.CompareOrdinal(Phase, line.Phase);
			}

			// Must be different, so do what's needed to sort by sort level 2 value.
			return string.CompareOrdinal(SortLevel2Value, line.SortLevel2Value);
		}

		/// <summary>
		/// Determines whether the specified Object is equal to this instance.
		/// </summary>
		/// <param name="obj">Object to compare.</param>
		/// <returns><c>true</c> if equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			var line = obj as ReportLine;
			if ((object)line == null)
			{
				return false;
			}

			return CompareTo(line) == 0;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// Lines equal under CompareTo share Phase and Category, so leaving out SortLevel2Value
			// still keeps equal lines hashing alike. ReportData changes Phase when padding, which
			// changes this hash for lines already built.
			var key = Phase + Category;
			return StringHelper.GetOrdinalHashCode(key);
		}
	}
}
