/*
 * Settings holder for repricing: labor and equipment repricing default to on, and the two
 * standard-database update flags default to off.
 */
namespace DorriVia.Algorithms
{
	public sealed class RepriceEstimateFromCrewsParameters
	{
		public bool RepriceLaborCategory { get; set; } = true;
		public bool RepriceEquipmentCategory { get; set; } = true;
		public StandardDBConnectionInfo StandardDBConnectionInfo { get; set; }
		public bool UpdateRateTablesFromStandardDB { get; set; }
		public bool UpdateCrewsFromStandardDB { get; set; }
	}
}
