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
        /// A new model gets a temporary id and default values, and is AddPending until saved.
        /// </summary>
        internal EstimateModelEntity() : this(new EstimateModelValues(), EntityState.AddPending)
        {
            this.Id = Entity.NextPseudoInt32Id;
            this.SetDefaultCurrentValues();
        }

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
            throw Entity.CreateDeleteNotSupportedException();
        }

        internal override void CopyCurrentValuesToOriginalValues()
        {
            this.OriginalValues = this.CurrentValues.ShallowCopy();
        }
    }
}
