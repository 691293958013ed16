/*
 * Marks a staged estimate report as valid, or invalid while it is being generated or deleted.
 */
namespace DorriVia.Data
{
	public enum StagedEstimateReportState
	{
		Valid = 0,
		InvalidGenerating = 1,
		InvalidDeleting = 2
	}
}
