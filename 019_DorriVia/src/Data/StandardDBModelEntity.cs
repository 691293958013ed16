/*
 * Models a StandardDB model entity with typed values and change detection, and blocks deletion. It
 * can export itself into an estimate model. The export first loads related entities through a
 * model service strategy. That strategy is set to read attachments, fields, formulas, lines,
 * images, list items and variables. It then builds an AddPending estimate model and deep-copies
 * attachments, formulas and lines through one shared map seeded with this model.
 */
using Sage;
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Data;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data
{
    [EntityCollectionType(typeof(StandardDBModelEntityCollection))]
    public sealed class StandardDBModelEntity : ModelEntity
    {
        /// <summary>
        /// New models get a pseudo id first; default current values are then applied to the values
        /// object from the chained constructor.
        /// </summary>
        internal StandardDBModelEntity(): this(new StandardDBModelValues(), EntityState.AddPending)
        {
            this.Id = Entity.NextPseudoInt32Id;
            this.SetDefaultCurrentValues();
        }

        /// <summary>
        /// The values go to the base constructor and are assigned again through the typed
        /// CurrentValues setter.
        /// </summary>
        internal StandardDBModelEntity(StandardDBModelValues values, EntityState entityState) : base(values, entityState)
        {
            this.CurrentValues = values;
        }

        public new StandardDBConnectionInfo ConnectionInfo
        {
            get { return (StandardDBConnectionInfo)base.ConnectionInfo; }
            internal set { base.ConnectionInfo = value; }
        }
        internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.StandardDB; } }
        internal new StandardDBModelValues CurrentValues
        {
            get { return (StandardDBModelValues)base.CurrentValues; }
            set { base.CurrentValues = value; }
        }
        internal new StandardDBModelValues OriginalValues
        {
            get { return (StandardDBModelValues)base.OriginalValues; }
            set { base.OriginalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // As with add-ons, a missing original snapshot means unchanged, and no comparison
                // is made.
                if (this.AreOriginalValuesNull) return true;
                // fully serialize the current values to make sure that anything from UI is serialized to table fields
                this.SerializeToCurrentValues();
                return this.CurrentValues.ValuesEqual(this.OriginalValues);
            }
        }

        /// <summary>
        /// Single-model deletion throws, matching DeleteAll on the collection, which throws
        /// NotSupportedException.
        /// </summary>
        public override void Delete()
        {
            throw Entity.CreateDeleteNotSupportedException();
        }

        /// <summary>
        /// Exports (includes in copy) all child entities (through all collections).
        /// </summary>
        internal EstimateModelEntity CopyToEstimateModelEntity(StandardDBConnectionInfo standardDBConnectionInfo)
        {
            // The factory and strategy live only for the related-entity read; everything after
            // this block runs once the factory has been disposed.
            using (IServiceStrategyFactory serviceStrategyFactory = standardDBConnectionInfo.CreateServiceStrategyFactory())
            {   
                
                // The same options, listing the seven child types, configure both the read cache
                // set and the strategy, so both see the same types.
                EntityReadOptions readOptions = new EntityReadOptions();
                readOptions.ReadWithType(typeof(ModelAttachmentEntity));
                readOptions.ReadWithType(typeof(ModelFieldEntity));
                readOptions.ReadWithType(typeof(ModelFormulaEntity));
                readOptions.ReadWithType(typeof(ModelLineEntity));
                readOptions.ReadWithType(typeof(ModelImageEntity));
                readOptions.ReadWithType(typeof(ModelListItemEntity));
                readOptions.ReadWithType(typeof(ModelVariableEntity));
                EntityReadCacheSet readCaches = new EntityReadCacheSet(standardDBConnectionInfo, readOptions);
                
                // fully read the Model so all Lines and UsesModelEntities can all be evaluated
                IModelServiceStrategy modelServiceStrategy = serviceStrategyFactory.CreateModelServiceStrategy(
                    standardDBConnectionInfo, readOptions, readCaches);
                
                modelServiceStrategy.ReadRelatedModelEntities(this);
            }

            // export all the Lines to new Lines in the EstimateModelEntity
            EstimateModelEntity estimateEntity = new EstimateModelEntity(this.CurrentValues.ShallowCopyToEstimate(),
                EntityState.AddPending);
            // Outer keys are entity types; the inner map for this model's runtime type starts with
            // this model paired with the new estimate model, before any child copy runs.
            IDictionary<Type, IDictionary<Entity, Entity>> map = new Dictionary<Type, IDictionary<Entity, Entity>>();
            // always include the input keys in the map:
            IDictionary<Entity, Entity> entityKeyMap = new Dictionary<Entity, Entity>(new ReferenceEqualityComparer<Entity>()) {{this, estimateEntity}};
            map.Add(GetType(), entityKeyMap);
            
            // Attachments, formulas and lines are copied in this order and all share the one map.
            estimateEntity.Attachments = this.Attachments.DeepCopy(map);            
            estimateEntity.Formulas = this.Formulas.DeepCopy(map);
            estimateEntity.Lines = this.Lines.DeepCopy(map);

            // Called only after every child collection has been attached to the estimate model.
            estimateEntity.SetInvalidIdentity();

            return estimateEntity;
        }

        #region Base Class Overrides
        
        /// <summary>
        /// Snapshots a ShallowCopy of current values as the originals used by
        /// AreCurrentValuesEqualToOriginalValues.
        /// </summary>
        internal override void CopyCurrentValuesToOriginalValues()
        {
            this.OriginalValues = this.CurrentValues.ShallowCopy();
        }

        #endregion
    }
}
