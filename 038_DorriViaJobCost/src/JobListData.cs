namespace DorriVia.JobCost
{
  /// <summary>Data for a job that's in JC</summary>
  public sealed class JobListData : ListData
  {
    /// <summary>Initializes a new instance of the <see cref="JobListData"/> class.</summary>
    public JobListData()
    {
			// Nothing to do here.
		}

    /// <summary>
    /// Initializes a new instance of the <see cref="JobListData"/> class.
    /// </summary>
    /// <param name="id">job ID</param>
    /// <param name="description">job description</param>
    public JobListData(string id, string description) : base(id, description)
    {
			// Nothing to do here.
		}
  }
}
