namespace DorriVia.Data
{
	/// <summary>
	/// Collection class for zero or more <see cref="ExternalToolEntity"/>
	/// instances.
	/// </summary>
	[EntityCollectionType(typeof(ExternalToolEntity))]
	internal sealed class ExternalToolEntityCollection : EntityCollection<ExternalToolEntity>
	{
	}
}
