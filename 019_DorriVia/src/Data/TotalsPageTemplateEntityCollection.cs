namespace DorriVia.Data
{
  #region Namespaces

  using System.Diagnostics.CodeAnalysis;

  #endregion

  /// <summary>
  /// A collection of <see cref="TotalsPageTemplateEntity"/> objects.
  /// </summary>
  /// <remarks>Unlike most entity collections, deleting from this collection is not supported</remarks>
  [EntityCollectionType(typeof(TotalsPageTemplateEntity))]
  public sealed class TotalsPageTemplateEntityCollection : EntityCollection<TotalsPageTemplateEntity>
  {
    /// <summary>
    /// Deleting from this collection is not supported.
    /// </summary>
    /// <exception cref="System.NotSupportedException">This method always throws <see cref="System.NotSupportedException"/>.</exception>
    public override void DeleteAll()
    {
      // The override replaces the base bulk delete, so callers that clear collections generically
      // must expect this exception for totals page templates.
      throw new System.NotSupportedException();
    }
  }
}
