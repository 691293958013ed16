using System;

namespace DorriVia.Data
{
  /// <summary>
  /// A collection of <see cref="ExternalReportDBErrorEntity"/> objects.
  /// </summary>
  [EntityCollectionType(typeof(ExternalReportDBErrorEntity))]
  public sealed class ExternalReportDBErrorEntityCollection : EntityCollection<ExternalReportDBErrorEntity>
  {
    // Transient values are not part of entity change detection, won't contribute to hash code, used for comparison, and use Deleted for deleted state.
    private ExternalReportDBConfigurationEntity parentEntity;

    internal ExternalReportDBConfigurationEntity ParentEntity
    {
      get { return parentEntity; }
      set
      {
        // A null parent is stored but items keep their parents; a non-null parent is applied to
        // every item.
        parentEntity = value;
        if (value != null)
        {
          foreach (ExternalReportDBErrorEntity entity in this)
          {
            entity.ParentEntity = parentEntity;
          }
        }
      }
    }

    /// <summary>
    /// Deleting is not supported on this entity type.
    /// </summary>
    public override void DeleteAll()
    {
      throw new NotSupportedException();
    }

    /// <inheritdoc/>
    protected override void InsertItem(int index, ExternalReportDBErrorEntity item)
    {
      // Null is refused here because an item needs a parent to be assigned and later read.
      if (item == null) throw new ArgumentNullException(nameof(item));
      if (ParentEntity != null)
      {
        item.ParentEntity = ParentEntity;
      }
      base.InsertItem(index, item);
    }

    /// <inheritdoc/>
    protected override void RemoveItem(int index)
    {
      if (ParentEntity != null)
      {
        // A removed error is detached so its foreign key no longer points at this configuration.
        this[index].ParentEntity = null;
      }
      base.RemoveItem(index);
    }

    /// <inheritdoc/>
    protected override void ClearItems()
    {
      if (ParentEntity != null)
      {
        // Parents are cleared before the base clear, while the items are still there to enumerate.
        foreach (ExternalReportDBErrorEntity entity in this)
        {
          entity.ParentEntity = null;
        }
      }
      base.ClearItems();
    }
  }
}
