using System.Globalization;
using Sage;

namespace DorriVia.JobCost
{
	/// <summary>
	/// Pass data about jobs back and forth 
	/// </summary>
	public class ListData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ListData"/> class.
		/// </summary>
		public ListData()
		{
			// The parameterless form starts both values as empty strings. The two-argument form
			// stores its arguments as given, including null.
			Id = string.Empty;
			Description = string.Empty;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ListData"/> class.
		/// </summary>
		/// <param name="id">job ID</param>
		/// <param name="description">job description</param>
		public ListData(string id, string description)
		{
			Id = id;
			Description = description;
		}

		/// <summary>
		/// Gets or sets the ID.
		/// </summary>
		/// <value>The ID.</value>
		public string Id
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the associated tag for this item.
		/// </summary>
		public object Tag
		{
			get;
			set;
		}

		/// <summary>
		/// Formats to the ID - Description format (the format used in the lookup lists).
		/// </summary>
		/// <param name="id">ID to format.</param>
		/// <param name="description">Description to format.</param>
		/// <returns>Formatted value.</returns>
		public static string Format(string id, string description)
		{
			// e.g. ("10-303", "Concrete") gives "10-303 - Concrete". A null argument is written as
			// empty text.
			return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", id, description);
		}

		/// <summary>
		/// Formats valid list data.
		/// </summary>
		/// <param name="listData">List data to format.</param>
		/// <returns>Formatted value.</returns>
		public static string Format(ListData listData)
		{
			return (listData == null) ? string.Empty : Format(listData.Id, listData.Description);
		}

		/// <summary>
		/// Parses the value to valid list data.
		/// </summary>
		/// <param name="formattedListData">Formatted list data.</param>
		/// <returns>Valid list data.</returns>
		public static ListData Parse(string formattedListData)
		{
			var listData = new ListData();
			if (!string.IsNullOrEmpty(formattedListData))
			{
				// Splits at the first " - " only, so "A - B - C" gives Id "A" and Description "B -
				// C". An Id that itself contains " - " does not survive a Format and Parse round
				// trip.
				var parts = formattedListData.Split(new[] { " - " }, 2, System.StringSplitOptions.None);
				if (parts.Length > 0 && !string.IsNullOrEmpty(parts[0]))
				{
					listData.Id = parts[0].Trim();
				}

				if (parts.Length > 1 && !string.IsNullOrEmpty(parts[1]))
				{
					listData.Description = parts[1].Trim();
				}
			}

			return listData;
		}

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>String value.</returns>
		public override string ToString()
		{
			return Format(Id, Description);
		}

		/// <summary>
		/// Determines whether the specified Object is equal to this instance.
		/// </summary>
		/// <param name="obj">Object to compare.</param>
		/// <returns><c>true</c> if equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return ReferenceEquals(this, obj) || Equals(obj as ListData);
		}

		/// <summary>
		/// Determines whether the specified ListData is equal to this instance.
		/// </summary>
		/// <param name="row">Object to compare.</param>
		/// <returns><c>true</c> if equal; otherwise, <c>false</c>.</returns>
		public bool Equals(ListData row)
		{
			if (row == null)
			{
				return false;
			}

			if (ReferenceEquals(this, row))
			{
				return true;
			}

			// Rows match on Id alone, ignoring case under the current culture. Description and Tag
			// play no part. Two null Ids compare equal.
			return string.Compare(Id, row.Id, true, CultureInfo.CurrentCulture) == 0;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// Uses the same case-insensitive current-culture rule as Equals, so equal rows hash
			// alike. A null Id hashes as the empty string.
			return System.StringComparer.CurrentCultureIgnoreCase.GetHashCode(Id ?? string.Empty);
		}
	}
}
