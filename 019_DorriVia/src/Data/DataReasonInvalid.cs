/*
 * Serializable reasons data becomes invalid, with None as 0.
 */
using System;

namespace DorriVia.Data
{
  [Serializable]
  public enum DataReasonInvalid
  {
    None,
    DataMigration,
    Copy,
    Merge,
    Import,
    SoftDelete,
    PermanentDelete
  }
}
