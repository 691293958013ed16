using System.Linq;
using DorriVia.Linq;


namespace DorriVia.Data
{
  /// <summary>
  /// Lines of a standard database model. While the collection has a ParentEntity, each line's
  /// ParentEntity is kept pointing at that model.
  /// </summary>
  [EntityCollectionType(typeof(StandardDBModelLineEntity))]
  internal sealed class StandardDBModelLineEntityCollection : EntityCollection<StandardDBModelLineEntity>
  {
    internal StandardDBModelEntity ParentEntity
    {
      get
      {
        return this.parentEntity;
      }

      set
      {
        this.parentEntity = value;
        // Assigning null leaves existing lines' parents untouched. Only a non-null model is pushed
        // down to every line already held.
        if (value != null)
        {
          foreach (StandardDBModelLineEntity line in this)
          {
            line.ParentEntity = this.parentEntity;
          }
        }
      }
    }

    private StandardDBModelEntity parentEntity;

    public override void DeleteAll()
    {
      // don't allow this, StandardJob is derived from IModelEntity. DeleteAll needs to be available through
      // that interface. In absence of direct public DB support for deleting a collection of (all) lines,
      // throwing the exception is the better choice rather than looping over one at a time.
      throw new System.NotSupportedException();
    }

    protected override void InsertItem(int index, StandardDBModelLineEntity item)
    {
      if (item == null)
      {
        throw new System.ArgumentNullException(nameof(item));
      }

      if (ParentEntity != null)
      {
        item.ParentEntity = this.ParentEntity;
      }

      base.InsertItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
      if (ParentEntity != null)
      {
        // The line is detached before removal so it no longer refers to the model.
        this[index].ParentEntity = null;
      }
      base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
      if (ParentEntity != null)
      {
        foreach (StandardDBModelLineEntity line in this)
        {
          line.ParentEntity = null;
        }
      }
      base.ClearItems();
    }
  }
}
