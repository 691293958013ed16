/*
 * Holds the ModelVariableEntity children of one ModelLineEntity and keeps each variable's
 * ParentEntity matched to the collection's parent. Assigning a non-null parent walks every member;
 * inserts attach the parent, and removals or clears detach it, but only while the collection has
 * one. Each hand-off goes through the variable's setter, which marks an Unchanged variable
 * Modified when its parent key changes. Deletion through the collection is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorriVia.Data
{
    /// <summary>
    /// Model Variable entity collection.
    /// </summary>
    [EntityCollectionType(typeof(ModelVariableEntity))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Fine.")]
    public sealed class ModelVariableEntityCollection : EntityCollection<ModelVariableEntity>
    {
		#region Public relationship entities

		/// <summary>
		/// Gets or sets the parent entity.
		/// </summary>
		/// <remarks>
		/// Applies to all <see cref="ModelVariableEntity"/> objects in this collection.
		/// </remarks>
		internal ModelLineEntity ParentEntity
		{
			get { return this.parentEntity; }

			set
			{
				// The field is written even when null, but members are re-pointed only for a
				// non-null parent.
				this.parentEntity = value;

				if (value != null)
				{
					foreach (ModelVariableEntity entity in this)
					{
						entity.ParentEntity = this.parentEntity;
					}
				}
			}
		}

		#endregion

		#region Protected, private, and internal fields

		private ModelLineEntity parentEntity;

        #endregion

        #region Public methods

        /// <summary>
        /// Throws <see cref="NotSupportedException"/>.
        /// </summary>
        public override void DeleteAll()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Items are deep-copied and added before the parent copy is assigned; that assignment then
        /// runs the setter loop, binding each copy to the copied parent.
        /// </summary>
        internal ModelVariableEntityCollection DeepCopy(IDictionary<System.Type, IDictionary<Entity, Entity>> map)
        {
            var copyOfThis = new ModelVariableEntityCollection() { IsReadOnlyInternal = this.IsReadOnlyInternal };

            // Add a copy of each item to ensure entity collection is put into add pending state.
            foreach (ModelVariableEntity entity in this.Select(entity => Entity.DeepCopy<ModelVariableEntity>(entity, map)))
            {
                copyOfThis.AddIgnoreReadOnly(entity);
            }

            // Copy of the parent.
            copyOfThis.ParentEntity = Entity.DeepCopy<ModelLineEntity>(this.ParentEntity, map);

            return copyOfThis;
        }

		#endregion

		#region Protected methods

		protected override void InsertItem(int index, ModelVariableEntity item)
		{
			if (item == null)
			{
				// Null items are rejected before the parent is touched, so nothing is
				// half-applied.
				throw new ArgumentNullException(nameof(item));
			}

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
				// Detaching happens before base.RemoveItem, since afterwards the index no longer
				// refers to the removed variable.
				this[index].ParentEntity = null;
			}

			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			if (this.ParentEntity != null)
			{
				// The loop only clears parent links; emptying the list is left to base.ClearItems.
				foreach (ModelVariableEntity item in this)
				{
					item.ParentEntity = null;
				}
			}

			base.ClearItems();
		}

        #endregion
    }
}
