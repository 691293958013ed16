using System;
using System.Linq;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
    /// <summary>
    /// Represents a takeoff pass entry for a <see cref="ModelInterviewLine"/> that is being edited.
    /// </summary>
    [CLSCompliant(true)]
	public sealed class ModelInterviewTakeoffPass : ModelInterviewObject<ModelTakeoffPassEntity>
	{
        /// <summary>
        /// Builds a wrapper over an existing pass entity. The session is required because new
        /// variable passes are created through it, not here.
        /// </summary>
        internal ModelInterviewTakeoffPass(ModelInterviewSession session, ModelTakeoffPassEntity entity)
            : base(entity)
        {
            this.Session = session ?? throw new ArgumentNullException(nameof(session));

            // Sizing to the entity's count avoids regrowth, since every field value gets exactly
            // one wrapper.
            this.FieldValues.Capacity = this.Entity.FieldValues.Count;
            foreach (var field in this.Entity.FieldValues)
            {
                // The collection is read-only to callers, so the initial fill goes through
                // AddIgnoreReadOnly.
                this.FieldValues.AddIgnoreReadOnly(new ModelInterviewFieldValue(field));
            }

            this.VariablePasses.Capacity = this.Entity.VariablePasses.Count;
            // Variable passes are wrapped in ascending Number order, whatever order the entity
            // holds them in.
            foreach (var variablePass in this.Entity.VariablePasses.OrderBy(vp => vp.Number))
            {
                this.VariablePasses.AddIgnoreReadOnly(new ModelInterviewVariablePass(variablePass));
            }
        }

        private ModelInterviewSession Session { get; }

        /// <summary>
        /// Gets the collection of field values associated with the takeoff pass.
        /// </summary>
        public ModelInterviewFieldValueCollection FieldValues { get; } = new ModelInterviewFieldValueCollection { IsReadOnlyInternal = true };

        /// <summary>
        /// Gets the collection of variable passes associated with the takeoff pass.
        /// </summary>
        public ModelInterviewVariablePassCollection VariablePasses { get; } = new ModelInterviewVariablePassCollection { IsReadOnlyInternal = true };

        /// <summary>
        /// Adds a variable pass to the takeoff pass.
        /// </summary>
        /// <returns>The <see cref="ModelInterviewVariablePass"/> that was added.</returns>
        public ModelInterviewVariablePass AddVariablePass() => this.Session.AddVariablePass(this);
	}
}
