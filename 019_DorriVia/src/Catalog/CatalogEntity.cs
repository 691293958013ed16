using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlTypes;
using DorriVia.Data;

namespace DorriVia.Catalog
{
    /// <summary>
    /// The base of the catalog's records (databases, estimates, branches, reports): their
    /// identity, row version for concurrency, and a pending state the catalog services act on.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CatalogEntity : INotifyPropertyChanged
    {
        protected CatalogEntity(EntityState entityState)
        {
            EntityState = entityState;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public EntityState EntityState { get; internal set; }

        public abstract Guid GlobalRowIdentifier { get; internal set; }

        public abstract DateTime? LastModifiedDate { get; internal set; }

        public abstract Guid Id { get; internal set; }

        public abstract SqlBinary RowVersion { get; set; }

        public abstract Guid? ParentBranchId { get; set; }

        /// <summary>Marks the entity for deletion when the catalog is next written.</summary>
        public void Delete()
        {
            EntityState = EntityState.DeletePending;
        }

        internal void SetStateUnchanged()
        {
            EntityState = EntityState.Unchanged;
        }

        /// <summary>Sets a text field, trimmed at the end, and marks the entity modified when it changes.</summary>
        protected void CheckStringPropertyChanged(string propertyName, ref string field, string value)
        {
            CheckValuePropertyValue(propertyName, ref field, (value ?? string.Empty).TrimEnd());
        }

        /// <summary>Sets a field and marks the entity modified when the value changes.</summary>
        protected void CheckValuePropertyValue<T>(string propertyName, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            if (EntityState == EntityState.Unchanged)
                EntityState = EntityState.Modified;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Sets a reference field and marks the entity modified when the value changes.</summary>
        protected void CheckReferencePropertyChanged<T>(string propertyName, ref T field, T value) where T : class
        {
            CheckValuePropertyValue(propertyName, ref field, value);
        }

        /// <summary>Raises <see cref="PropertyChanged"/> without a change check.</summary>
        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A list of catalog entities.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CatalogEntityCollection<TEntity> : Collection<TEntity> where TEntity : CatalogEntity
    {
        protected CatalogEntityCollection()
        {
        }

        protected CatalogEntityCollection(IEnumerable<TEntity> entities)
            : base(new List<TEntity>(entities ?? throw new ArgumentNullException(nameof(entities))))
        {
        }

        public void AddRange(IEnumerable<TEntity> entities)
        {
            foreach (TEntity entity in entities)
                Add(entity);
        }
    }
}
