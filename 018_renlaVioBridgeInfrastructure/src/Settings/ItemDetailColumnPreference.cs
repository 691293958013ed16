using System.Runtime.Serialization;

namespace renlaVio.Bridge.Infrastructure.Settings
{
	/// <summary>
	/// Defines the column preference of an item details column.
	/// </summary>
	[DataContract]
	public class ItemDetailColumnPreference
	{
		/// <summary>
		/// Gets or sets the name of the column.
		/// </summary>
		/// <value>
		/// The name of the column.
		/// </value>
		[DataMember]
		public string ColumnName { get; set; }

		/// <summary>
		/// Gets or sets the width of the column.
		/// </summary>
		/// <value>
		/// The width of the column.
		/// </value>
		[DataMember]
		public double ColumnWidth { get; set; }
	}
}
