/*
 * Internal city cost index status, Uninitialized being 0.
 */
namespace DorriVia.Data
{
  internal enum CityCostIndexStatus
  {
    Uninitialized,
    UserDefinedMeans,
    MeansRecord
  }
}
