namespace DorriVia.Data
{
  #region Namespaces

  using System.Diagnostics.CodeAnalysis;

  #endregion

  /// <summary>
  /// A collection of <see cref="UnitConversionSystemEntity"/> objects.
  /// </summary>
  /// <remarks>Unlike most entity collections, deleting from this collection is not supported</remarks>
  [EntityCollectionType(typeof(UnitConversionSystemEntity))]
  public sealed class UnitConversionSystemEntityCollection : EntityCollection<UnitConversionSystemEntity>
  {
    /// <summary>
    /// Deleting from this collection is not supported.
    /// </summary>
    /// <exception cref="System.NotSupportedException">This method always throws <see cref="System.NotSupportedException"/>.</exception>
    public override void DeleteAll()
    {
      // Overriding DeleteAll with a throw keeps unit conversion systems from being cleared through
      // the shared collection API.
      throw new System.NotSupportedException();
    }
  }
}
