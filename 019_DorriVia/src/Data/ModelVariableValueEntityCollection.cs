/*
 * Ties every ModelVariableValueEntity it holds to the owning variable pass, which assigns itself
 * here when its VariableValues property is set: inserts adopt that parent, removals and clears
 * drop it, and a new non-null parent is copied onto all current items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DorriVia.Data
{
	/// <summary>
	/// Collection of <see cref="ModelVariableValueEntity">ModelVariableValueEntity</see> objects.
	/// </summary>
	[EntityCollectionType(typeof(ModelVariableValueEntity))]
	public sealed class ModelVariableValueEntityCollection : EntityCollection<ModelVariableValueEntity>
	{
		private ModelVariablePassEntity parentEntity;

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <exception cref="NotSupportedException">always.</exception>
		public override void DeleteAll()
		{
			throw new NotSupportedException();
		}

		internal ModelVariableValueEntityCollection DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			var collection = new ModelVariableValueEntityCollection { IsReadOnlyInternal = IsReadOnlyInternal };
			// Items go in through AddIgnoreReadOnly so the inherited read-only flag does not block
			// them.
			foreach (var entity in this.Select(entity => Entity.DeepCopy(entity, map))) collection.AddIgnoreReadOnly(entity);
			// Assigned last so the setter's loop reaches the items just copied.
			collection.ParentEntity = Entity.DeepCopy(ParentEntity, map);
			return collection;
		}

		protected override void InsertItem(int index, ModelVariableValueEntity item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));
			if (ParentEntity != null) item.ParentEntity = ParentEntity;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			// Clearing the parent sets the item's parent key to 0, so an unchanged item whose key
			// was nonzero becomes Modified.
			if (ParentEntity != null) this[index].ParentEntity = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			if (ParentEntity != null)
			{
				foreach (var entity in this)
				{
					// Items are detached before the base clear, after which they could no longer
					// be enumerated.
					entity.ParentEntity = null;
				}
			}

			base.ClearItems();
		}

		/// <summary>
		/// Parent entity for each item in this collection.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal ModelVariablePassEntity ParentEntity
		{
			get { return parentEntity; }
			set
			{
				parentEntity = value;
				// A null parent is stored without touching the items.
				if (value == null) return;
				foreach (var entity in this) entity.ParentEntity = parentEntity;
			}
		}
	}
}
