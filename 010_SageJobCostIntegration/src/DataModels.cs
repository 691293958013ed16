namespace Sage.JobCostIntegration
{
}
