/*
 * Keeps each ModelVariablePassEntity's ParentEntity in step with the takeoff pass that owns this
 * collection: inserting an item points it at that parent, removing or clearing detaches it, and
 * assigning a non-null parent pushes it onto every item already held.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DorriVia.Data
{
	/// <summary>
	/// Collection of <see cref="ModelVariablePassEntity">ModelVariablePassEntity</see> objects.
	/// </summary>
	[EntityCollectionType(typeof(ModelVariablePassEntity))]
	public sealed class ModelVariablePassEntityCollection : EntityCollection<ModelVariablePassEntity>
	{
		private ModelTakeoffPassEntity parentEntity;

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <exception cref="NotSupportedException">always.</exception>
		public override void DeleteAll()
		{
			throw new NotSupportedException();
		}

		internal ModelVariablePassEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var collection = new ModelVariablePassEntityCollection { IsReadOnlyInternal = IsReadOnlyInternal };
			// AddIgnoreReadOnly is used so the read-only flag copied just above does not block
			// filling the new collection.
			foreach (var entity in this.Select(entity => Entity.DeepCopy(entity, map))) collection.AddIgnoreReadOnly(entity);
			// The parent is set after the items are added so the setter's loop hands the copied
			// parent to each copied item.
			collection.ParentEntity = Entity.DeepCopy(ParentEntity, map);
			return collection;
		}

		protected override void InsertItem(int index, ModelVariablePassEntity item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			if (ParentEntity != null) item.ParentEntity = ParentEntity;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			// Detached while still reachable by index; an unchanged item whose parent key was
			// nonzero becomes Modified.
			if (ParentEntity != null) this[index].ParentEntity = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			if (ParentEntity != null)
			{
				foreach (var entity in this)
				{
					entity.ParentEntity = null;
				}
			}

			base.ClearItems();
		}

		/// <summary>
		/// Parent entity for each item in this collection.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal ModelTakeoffPassEntity ParentEntity
		{
			get { return parentEntity; }
			set
			{
				parentEntity = value;
				// A null parent leaves existing items pointing at their old parent.
				if (value == null) return;
				foreach (var entity in this) entity.ParentEntity = parentEntity;
			}
		}
	}
}
