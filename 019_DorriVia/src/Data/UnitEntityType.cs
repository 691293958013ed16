/*
 * Time units coded as period times ten plus basis, so CrewDay, 23, is day (2) and crew (3).
 */
namespace DorriVia.Data
{
	public enum UnitEntityType
	{
		None = 0,
		Hour = 11,
		ManHour = 12,
		CrewHour = 13,
		Day = 21,
		ManDay = 22,
		CrewDay = 23,
		Week = 31,
		ManWeek = 32,
		CrewWeek = 33,
		Month = 41,
		ManMonth = 42,
		CrewMonth = 43
	}
}
