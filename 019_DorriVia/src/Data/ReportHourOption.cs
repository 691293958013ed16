/*
 * Chooses whether reported hours are man hours or crew hours.
 */
namespace DorriVia.Data
{
	public enum ReportHourOption : int
	{
		ManHours = 0, 
		CrewHours = 1
	}
}
