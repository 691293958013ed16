namespace DorriVia.Data
{
	/// <summary>
	/// Entity collection for SecurityEstimateUserPermissionsEntity
	/// </summary>
	[EntityCollectionType(typeof(SecurityEstimateUserPermissionsEntity))]
	public sealed class SecurityEstimateUserPermissionsEntityCollection : EntityCollection<SecurityEstimateUserPermissionsEntity>
	{
	}
}
