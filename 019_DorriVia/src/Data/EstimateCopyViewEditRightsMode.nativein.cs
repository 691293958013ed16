/*
 * Whether an estimate copy carries over view and edit rights.
 */
namespace DorriVia.Data
{
  public enum EstimateCopyViewEditRightsMode
  {
    DoNotCopy,
    Copy
  }
}
