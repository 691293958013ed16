/*
 * Declares staging of estimate report data: writing it, deleting it by staged data id, and listing
 * it per connection.
 */
namespace DorriVia.Data;

public interface IReportingService {
	int WriteStagedEstimateReportData(EstimateConnectionInfo connectionInfo, StageEstimateReportOptions options);
	void DeleteEstimateStagedData(EstimateDBConnectionInfo connectionInfo, int stagedEstimateDataId);
	StagedEstimateReportInfoCollection ReadStagedEstimateDataInfo(DBConnectionInfo connectionInfo);
}
