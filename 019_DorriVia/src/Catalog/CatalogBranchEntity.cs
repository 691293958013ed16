/*
 * A branch of the catalog tree and a typed list of branches. The entity keeps all its data in a
 * CatalogBranchValues object. Editable properties go through CatalogEntity's change check, which
 * raises PropertyChanged and moves an Unchanged entity to Modified. Identity and audit properties
 * write straight into the values object without that check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using DorriVia.Catalog.EntityValues;
using DorriVia.Data;

namespace DorriVia.Catalog
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class CatalogBranchEntityCollection : CatalogEntityCollection<CatalogBranchEntity>
    {
        public CatalogBranchEntityCollection()
        {
        }

        public CatalogBranchEntityCollection(IEnumerable<CatalogBranchEntity> entities)
            : base(entities)
        {
        }
    }

    /// <summary>
    /// A branch of the catalog tree, holding databases, estimates or reports of one kind.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class CatalogBranchEntity : CatalogEntity
    {
        /// <summary>
        /// A newly made branch is AddPending, so the catalog inserts it on its next write.
        /// </summary>
        public CatalogBranchEntity()
            : this(new CatalogBranchValues(), EntityState.AddPending)
        {
        }

        /// <summary>
        /// Used for rows that already exist, with the state given by the caller, e.g. Unchanged
        /// after a read.
        /// </summary>
        internal CatalogBranchEntity(CatalogBranchValues values, EntityState entityState)
            : base(entityState)
        {
            // The entity writes into this object directly, so any other holder of the same object
            // sees each change.
            CurrentValues = values;
        }

        internal CatalogBranchValues CurrentValues { get; set; }

        public override Guid GlobalRowIdentifier
        {
            get { return CurrentValues.GlobalRowIdentifier; }
            // This write skips the change check: the state stays the same and no PropertyChanged
            // is raised.
            internal set { CurrentValues.GlobalRowIdentifier = value; }
        }

        public override DateTime? LastModifiedDate
        {
            get { return CurrentValues.LastModifiedDate; }
            internal set { CurrentValues.LastModifiedDate = value; }
        }

        public override Guid Id
        {
            get { return CurrentValues.Id; }
            internal set { CurrentValues.Id = value; }
        }

        public override SqlBinary RowVersion
        {
            get { return CurrentValues.RowVersion; }
            set { CurrentValues.RowVersion = value; }
        }

        public override Guid? ParentBranchId
        {
            get { return CurrentValues.ParentBranchId; }
            // Setting the same value does nothing. A new value marks an Unchanged entity Modified,
            // while an AddPending entity stays AddPending.
            set { CheckValuePropertyValue(nameof(ParentBranchId), ref CurrentValues.ParentBranchId, value); }
        }

        public string Name
        {
            get { return CurrentValues.BranchName; }
            // The name is trimmed at the end only and null becomes empty: "Main " is stored as
            // "Main", but " Main" keeps its leading space.
            set { CheckStringPropertyChanged(nameof(Name), ref CurrentValues.BranchName, value); }
        }

        public CatalogBranchType BranchType
        {
            get { return CurrentValues.BranchType; }
            set { CheckValuePropertyValue(nameof(BranchType), ref CurrentValues.BranchType, value); }
        }

        public bool IsExpanded
        {
            get { return CurrentValues.IsExpanded; }
            set { CheckValuePropertyValue(nameof(IsExpanded), ref CurrentValues.IsExpanded, value); }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>A branch path with surrounding white space removed.</summary>
        internal static string NormalizeBranchPath(string path)
        {
            // Unlike the Name setter, this trims both ends: null gives "", and "  Bids " gives
            // "Bids".
            return (path ?? string.Empty).Trim();
        }
    }
}
