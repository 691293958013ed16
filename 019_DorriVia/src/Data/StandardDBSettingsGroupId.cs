/*
 * Internal ids of standard database settings groups, with zero meaning none.
 */
namespace DorriVia.Data
{
	internal enum StandardDBSettingsGroupId
	{
		None = 0, 
		General = 1, 
		JobClassifications = 2, 
		JobCostInformation = 3, 
		YourCompanyInformation = 4, 
		CrewInformation = 5,
		TimeConversions = 6,
		Miscellaneous = 7
	}
}
