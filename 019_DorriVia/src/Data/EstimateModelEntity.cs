/*
 * Represents a takeoff model held in an estimate, built on ModelEntity with EstimateModelValues as
 * its current and original values. Status, Number and Reference go through SetPropertyValue so
 * their changes are tracked. The Standard DB link is read lazily from ParentDataSourceId.
 * CreateCopyForInterview first reads every related entity of the model, then builds an AddPending
 * copy whose attachments, formulas and lines are deep-copied through one shared map. Models cannot
 * be deleted one at a time.
 */
using System;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    /// <summary>
    /// A takeoff model of an estimate, copied from a Standard DB model or made in the estimate;
    /// besides the model it keeps its status, hold and change flags and its number.
    /// </summary>
    [EntityCollectionType(typeof(EstimateModelEntityCollection))]
    public sealed class EstimateModelEntity : ModelEntity
    {
        /// <summary>
        /// A new model gets a pseudo id first, and then its default current values.
        /// </summary>
        internal EstimateModelEntity() : this(new EstimateModelValues(), EntityState.AddPending)
        {
            this.Id = Entity.NextPseudoInt32Id;
            this.SetDefaultCurrentValues();
        }

        /// <summary>
        /// The values go to the base constructor and are also assigned through the typed
        /// CurrentValues property, which stores them in base.CurrentValues.
        /// </summary>
        internal EstimateModelEntity(EstimateModelValues values, EntityState entityState) : base(values, entityState)
        {
            this.CurrentValues = values;
        }

        public new EstimateConnectionInfo ConnectionInfo
        {
            get { return (EstimateConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }

        internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.Estimate; } }

        private StandardDBLinkEntity standardDBLink;

        public ModelStatus Status
        {
            get { return (ModelStatus)this.CurrentValues.ModelStatus; }
            // ModelStatus is stored as an int and converted to and from the enum by cast.
            internal set { this.SetPropertyValue(nameof(this.Status), ref this.CurrentValues.ModelStatus, (int)value, this.OriginalValues.ModelStatus); }
        }

        public int Number
        {
            get { return this.CurrentValues.Number; }
            internal set { this.SetPropertyValue(nameof(this.Number), ref this.CurrentValues.Number, value, this.OriginalValues.Number); }
        }

        public string Reference
        {
            get { return this.CurrentValues.ModelReference; }
            internal set { this.SetPropertyValue(nameof(this.Reference), ref this.CurrentValues.ModelReference, value, this.OriginalValues.ModelReference); }
        }

        /// <summary>
        /// The link to the Standard DB the model was taken from, read on first use from its id.
        /// </summary>
        internal StandardDBLinkEntity StandardDBLinkInternal
        {
            get
            {
                // An id of 0 is treated as no link, so nothing is read. A read that returns null
                // leaves the field null, so a later get tries again.
                if (this.standardDBLink == null && this.CurrentValues.ParentDataSourceId != 0 && this.IsLazyReadingEnabled)
                {
                    var service = new StandardDBLinkService(this.ConnectionInfo) { ReadOptions = this.ReadOptions };
                    this.standardDBLink = service.ReadStandardDBLinkById(this.CurrentValues.ParentDataSourceId);
                }

                return this.standardDBLink;
            }
            set
            {
                this.standardDBLink = value;
                // The setter keeps the cached link and its id in CurrentValues together, using
                // StandardDBLinkEntity.GetKey to get the id.
                this.CurrentValues.ParentDataSourceId = StandardDBLinkEntity.GetKey(value);
            }
        }

        /// <summary>
        /// A new, unsaved copy of this model with all its lines, formulas and attachments, for an
        /// interview that must leave this model as it is.
        /// </summary>
        internal EstimateModelEntity CreateCopyForInterview()
        {
            // The factory is disposed once the read is done. With ReadWithAll, the read fills the
            // model's related entities before anything is copied.
            using (IServiceStrategyFactory serviceStrategyFactory = this.ConnectionInfo.CreateServiceStrategyFactory())
            {
                var readOptions = new EntityReadOptions { ReadWithAll = true };
                var readCaches = new EntityReadCacheSet(this.ConnectionInfo, readOptions);
                serviceStrategyFactory.CreateModelServiceStrategy(this.ConnectionInfo, readOptions, readCaches).ReadRelatedModelEntities(this);
            }

            // The copy starts from a ShallowCopy of the current values and the AddPending state.
            var copy = new EstimateModelEntity(this.CurrentValues.ShallowCopy(), EntityState.AddPending);
            // The map is seeded with this model mapped to its copy under this type, and it
            // compares by reference, so entities whose Equals compares ids are never merged.
            var map = new System.Collections.Generic.Dictionary<Type, System.Collections.Generic.IDictionary<Entity, Entity>>
            {
                { this.GetType(), new System.Collections.Generic.Dictionary<Entity, Entity>(new Sage.ReferenceEqualityComparer<Entity>()) { { this, copy } } }
            };
            // Attachments, formulas and lines share the one map.
            copy.Attachments = this.Attachments.DeepCopy(map);
            copy.Formulas = this.Formulas.DeepCopy(map);
            copy.Lines = this.Lines.DeepCopy(map);
            // The Standard DB link is shared with the copy, not copied.
            copy.standardDBLink = this.standardDBLink;
            copy.SetInvalidIdentity();
            return copy;
        }

        internal new EstimateModelValues CurrentValues
        {
            get { return (EstimateModelValues)base.CurrentValues; }
            set { base.CurrentValues = value; }
        }

        internal new EstimateModelValues OriginalValues
        {
            get { return (EstimateModelValues)base.OriginalValues; }
            set { base.OriginalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // Without an original snapshot the model counts as unchanged.
                // SerializeToCurrentValues runs first so that values backed by references are
                // written into CurrentValues before the comparison.
                if (this.AreOriginalValuesNull) return true;
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        /// <summary>
        /// Models are removed with their model-only data through
        /// <see cref="EstimateService.DeleteModelsAndModelOnlyData"/>, not one by one.
        /// </summary>
        public override void Delete()
        {
            // Delete always throws.
            throw Entity.CreateDeleteNotSupportedException();
        }

        internal override void CopyCurrentValuesToOriginalValues()
        {
            // The snapshot is a ShallowCopy of the current values at the moment of the call.
            this.OriginalValues = this.CurrentValues.ShallowCopy();
        }
    }
}
