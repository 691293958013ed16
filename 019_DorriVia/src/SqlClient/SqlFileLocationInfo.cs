using DorriVia.SqlClient;
using System;
using System.Data.SqlClient;

namespace DorriVia.SqlClient
{
	/// <summary>
	/// Two values are equal only when both Data and Log match. Two default instances have null
	/// paths and compare equal.
	/// </summary>
	internal struct SqlFileLocationInfo : IEquatable<SqlFileLocationInfo>
	{
		#region Data

		public string Data { get; set; }

		#endregion Data

		#region Log

		public string Log { get; set; }

		#endregion Log

		#region IEquatable

		/// <summary>
		/// Determines if the SqlFileLocationInfo objects are equal.
		/// </summary>
		/// <param name="info1">The first SqlFileLocationInfo object.</param>
		/// <param name="info2">The second SqlFileLocationInfo object to compare to the first.</param>
		/// <returns><see langword="true" /> if the objects are equal; otherwise, <see langword="false" />.</returns>
		public static bool operator ==(SqlFileLocationInfo info1, SqlFileLocationInfo info2)
		{
			return info1.Equals(info2);
		}

		/// <summary>
		/// Determines if the SqlFileLocationInfo objects are not equal.
		/// </summary>
		/// <param name="info1">The first SqlFileLocationInfo object.</param>
		/// <param name="info2">The second SqlFileLocationInfo object to compare to the first.</param>
		/// <returns><see langword="true" /> if the objects are not equal; otherwise, <see langword="false" />.</returns>
		public static bool operator !=(SqlFileLocationInfo info1, SqlFileLocationInfo info2)
		{
			return !info1.Equals(info2);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current
		/// <see cref="SqlFileLocationInfo"/>.
		/// </summary>
		/// <param name="other">The <see cref="Object"/> to compare with the current <see cref="SqlFileLocationInfo"/>.</param>
		/// <returns><see langword="true" /> if the specified <see cref="Object"/> is equal to the current
		/// <see cref="SqlFileLocationInfo"/>; otherwise, <see langword="false" />.</returns>
		public bool Equals(SqlFileLocationInfo other)
		{
			// String equality here is ordinal and case-sensitive, so "C:\Data" and "c:\data"
			// differ. A null path equals only another null.
			return (Data == other.Data) && (Log == other.Log);
		}

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
		/// <returns><see langword="true" /> if the specified <see cref="Object"/> is equal to the current
		/// <see cref="Object"/>; otherwise, <see langword="false" />.</returns>
		public override bool Equals(object obj)
		{
			// A boxed SqlFileLocationInfo is compared by value. Null or any other type gives
			// false.
			if (obj is SqlFileLocationInfo locationInfo)
				return Equals(locationInfo);
			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode()
		{
			// XOR is order-free, so swapping Data and Log gives the same hash, but Equals still
			// tells them apart. Equal values always hash the same, as Dictionary keys require.
			return StringHelper.GetOrdinalHashCode(Data) ^ StringHelper.GetOrdinalHashCode(Log);
		}

		#endregion IEquatable
	}
}
