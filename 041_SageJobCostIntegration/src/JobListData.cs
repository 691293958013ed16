/*
 * Job entry that adds nothing to ListData and compares by Id, ignoring case.
 */
namespace Sage.JobCostIntegration
{
    public class JobListData : ListData
    {
        public JobListData() { }

        public JobListData(string id, string description)
            : base(id, description) { }
    }
}
