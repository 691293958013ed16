namespace DorriVia.JobCost
{
  /// <summary>
  ///   Presents status text to the user while an integration is working.
  /// </summary>
  public interface IStatusPresenter
  {
    /// <summary>
    ///   Updates the displayed status.
    /// </summary>
    /// <param name="strText">The status text to display.</param>
    void UpdateStatus(string strText);
  }
}
