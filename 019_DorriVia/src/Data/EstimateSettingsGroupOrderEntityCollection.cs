using System;

namespace DorriVia.Data
{
	/// <summary>
	/// Collection of <see cref="EstimateSettingsGroupOrderEntity">EstimateSettingsGroupOrderEntity</see> objects.
	/// </summary>
	[EntityCollectionType(typeof(EstimateSettingsGroupOrderEntity))]
	internal sealed class EstimateSettingsGroupOrderEntityCollection : EntityCollection<EstimateSettingsGroupOrderEntity>
	{
		/// <summary>
		/// Not supported.
		/// </summary>
		/// <exception cref="NotSupportedException">always.</exception>
		public override void DeleteAll()
		{
			// Group orders can be reordered but never removed in bulk.
			throw new NotSupportedException();
		}
	}
}
