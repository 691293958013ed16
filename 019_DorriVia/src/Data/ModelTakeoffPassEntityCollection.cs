/*
 * Ties a list of takeoff pass entities to one model line: while the collection has a parent,
 * inserting a pass points it at that line, and removing or clearing passes sets their parent to
 * null. Assigning a non-null parent re-points every pass already held, which lets DeepCopy add
 * passes first and attach the copied line afterwards. Deleting the whole collection is refused.
 */
namespace DorriVia.Data
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   /// <summary>
   /// Provides the implementation of a collection of model pass entities.
   /// </summary>
   [EntityCollectionType(typeof(ModelTakeoffPassEntity))]
   public sealed class ModelTakeoffPassEntityCollection : EntityCollection<ModelTakeoffPassEntity>
   {
      private ModelLineEntity parentEntity;

      internal ModelLineEntity ParentEntity
      {
         get
         {
            return this.parentEntity;
         }

         set
         {
            this.parentEntity = value;

            // A null parent leaves the held passes untouched, so they keep their previous line.
            if (value != null)
            {
               foreach (var item in this)
               {
                  // A pass moves from Unchanged to Modified only when the line's key differs from
                  // the one it already stored.
                  item.ParentEntity = this.parentEntity;
               }
            }
         }
      }

      /// <summary>
      /// Marks all entities in this collection to be deleted.
      /// </summary>
      /// <exception cref="NotSupportedException">This collection does not support deleting all entities.</exception>
      /// <remarks>Collections of entities of type <see cref="ModelTakeoffPassEntityCollection"/> do not support deleting all entities.</remarks>
      public override void DeleteAll()
      {
         throw new NotSupportedException();
      }

      internal ModelTakeoffPassEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
      {
         var deepCopy = new ModelTakeoffPassEntityCollection()
         {
            IsReadOnlyInternal = this.IsReadOnlyInternal
         };
         // Copies go through the shared map, so a pass reached twice yields one copy;
         // AddIgnoreReadOnly bypasses the read-only flag copied above.
         foreach (var itemCopy in this.Select(entity => Entity.DeepCopy(entity, map)))
         {
            deepCopy.AddIgnoreReadOnly(itemCopy);
         }
         // Done last so the parent setter re-points every copied pass to the copied line.
         deepCopy.ParentEntity = Entity.DeepCopy(this.ParentEntity, map);

         return deepCopy;
      }

      protected override void InsertItem(int index, ModelTakeoffPassEntity item)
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
            // Detached before the base removal, while the index still refers to this pass.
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
