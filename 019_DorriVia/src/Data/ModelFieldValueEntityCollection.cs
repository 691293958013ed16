/*
 * Ties a list of model field value entities to one takeoff pass: while the collection has a
 * parent, inserting an item points it at that parent, and removing or clearing items sets their
 * parent to null. Assigning a non-null parent re-points every item already held, so items can be
 * added first and the parent attached afterwards. Deleting the whole collection is refused.
 */
namespace DorriVia.Data
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   /// <summary>
   /// Provides the implementation of a collection of model field value entities.
   /// </summary>
   [EntityCollectionType(typeof(ModelFieldValueEntity))]
   public sealed class ModelFieldValueEntityCollection : EntityCollection<ModelFieldValueEntity>
   {
      private ModelTakeoffPassEntity parentEntity;

      internal ModelTakeoffPassEntity ParentEntity
      {
         get
         {
            return this.parentEntity;
         }

         set
         {
            this.parentEntity = value;

            // A null parent is stored without touching the items, so they keep whatever parent
            // they already had.
            if (value != null)
            {
               foreach (var item in this)
               {
                  item.ParentEntity = this.parentEntity;
               }
            }
         }
      }

      /// <summary>
      /// Marks all entities in this collection to be deleted.
      /// </summary>
      /// <exception cref="NotSupportedException">This collection does not support deleting all entities.</exception>
      /// <remarks>Collections of entities of type <see cref="ModelFieldValueEntityCollection"/> do not support deleting all entities.</remarks>
      public override void DeleteAll()
      {
         throw new NotSupportedException();
      }

      internal ModelFieldValueEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
      {
         var deepCopy = new ModelFieldValueEntityCollection()
         {
            IsReadOnlyInternal = this.IsReadOnlyInternal
         };
         // Each item is copied through the shared map, so an entity reached more than once gets
         // one copy; AddIgnoreReadOnly lets items in even though the copied read-only flag may
         // already be set.
         foreach (var itemCopy in this.Select(entity => Entity.DeepCopy(entity, map)))
         {
            deepCopy.AddIgnoreReadOnly(itemCopy);
         }
         // The parent is assigned after the items so that its setter re-points every copied item
         // to the copied parent.
         deepCopy.ParentEntity = Entity.DeepCopy(this.ParentEntity, map);

         return deepCopy;
      }

      protected override void InsertItem(int index, ModelFieldValueEntity item)
      {
         if (item == null)
            throw new ArgumentNullException(nameof(item));
         if (this.ParentEntity != null)
         {
            item.ParentEntity = this.ParentEntity;
         }

         base.InsertItem(index, item);
      }

      protected override void RemoveItem(int index)
      {
         if (this.ParentEntity != null)
         {
            // The item is detached before the base removal, while the index still refers to it.
            this[index].ParentEntity = null;
         }

         base.RemoveItem(index);
      }

      protected override void ClearItems()
      {
         if (this.ParentEntity != null)
         {
            foreach (var item in this)
            {
               item.ParentEntity = null;
            }
         }

         base.ClearItems();
      }
   }
}
