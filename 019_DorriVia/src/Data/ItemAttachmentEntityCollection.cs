namespace DorriVia.Data
{
  using System;

  /// <summary>
  /// Collection of <see cref="ItemAttachmentEntity"/>
  /// </summary>
  [EntityCollectionType(typeof(ItemAttachmentEntity))]
  public sealed class ItemAttachmentEntityCollection : EntityCollection<ItemAttachmentEntity>
  {
    /// <summary>
    /// Gets or sets the parent item entity.
    /// </summary>
    private ItemEntity parentEntity;

    /// <summary>
    /// Setting a parent pushes it to every current attachment. Setting null leaves the existing
    /// attachments' parents unchanged.
    /// </summary>
    internal ItemEntity ParentEntity
    {
      get
      {
        return this.parentEntity;
      }
      set
      {
        this.parentEntity = value;
        if (value != null)
        {
          foreach (var itemAttachmentEntity in this)
          {
            itemAttachmentEntity.ParentEntity = this.parentEntity;
          }
        }
      }
    }

    /// <summary>
    /// InsertItem handler.  This handler exists for the purpose of linking
    /// in the parent item detail to the new entity.
    /// </summary>
    /// <param name="index">The index of the new entity</param>
    /// <param name="item">The new entity</param>
    protected override void InsertItem(int index, ItemAttachmentEntity item)
    {
      if (item == null)
      {
        throw new ArgumentNullException("item");
      }

      if (this.ParentEntity != null)
      {
        // A new attachment inherits the parent only when the collection has one. Otherwise its own
        // parent is left as it is.
        item.ParentEntity = this.ParentEntity;
      }

      base.InsertItem(index, item);
    }

    /// <summary>
    /// A handler for remove item.  It removes the parent managed entity
    /// before calling the base class implementation.
    /// </summary>
    /// <param name="index">The index to remove.</param>
    protected override void RemoveItem(int index)
    {
      if (this.ParentEntity != null)
      {
        // The parent is cleared before base.RemoveItem because the index no longer points at this
        // attachment after removal.
        this[index].ParentEntity = null;
      }

      base.RemoveItem(index);
    }

    /// <summary>
    /// Handles the behavior required for the ClearItems method.  In this class, it
    /// will remove all managed parent entity references.
    /// </summary>
    protected override void ClearItems()
    {
      if (this.ParentEntity != null)
      {
        // Parents are cleared before base.ClearItems, because once it runs the collection is empty
        // and the attachments can't be reached.
        foreach (var detail in this)
        {
          detail.ParentEntity = null;
        }
      }

      base.ClearItems();
    }
  }
}
