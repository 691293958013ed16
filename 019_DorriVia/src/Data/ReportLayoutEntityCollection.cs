/*
 * Typed collection of ReportLayoutEntity items that refuses bulk deletion, just as the entity's
 * own Delete does.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace DorriVia.Data
{
  [EntityCollectionType(typeof(ReportLayoutEntity))]
  internal sealed class ReportLayoutEntityCollection : EntityCollection<ReportLayoutEntity>
  {
    public override void DeleteAll()
    {
      throw new NotSupportedException();
    }
  }
}
