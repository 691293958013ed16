using System.Collections.Generic;
using DorriVia.Collections.ObjectModel;

namespace DorriVia.Data
{
    /// <summary>
    ///   Represents a collection of user defined job class for
    ///   job costing.
    /// </summary>
    public sealed class UserJobClassCollection : FixedSizeCollection<string>
    {
	    /// <summary>
	    /// Identifies the number of job classes.
	    /// </summary>
	    public const int FixedCount = 16;

	    /// <summary>
	    /// All sixteen slots start as empty strings, so the collection never holds null entries
	    /// from the outset.
	    /// </summary>
	    internal UserJobClassCollection()
			: base(FixedCount, string.Empty)
		{
		}

		/// <summary>Sets the element at the specified index.</summary>
		/// <exception cref="System.ArgumentOutOfRangeException">The <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1" />.</exception>
		/// <exception cref="System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1" /> is read-only.</exception>
		protected override void SetItem(int index, string item)
		{
			// Guard against setting null values.
			item = item ?? string.Empty;
			base.SetItem(index, item);
		}
	}
}
