/*
 * Holds the entities produced by committing a takeoff session, in one of two shapes: estimate
 * items with an assembly and audit, or a model with an optional group model.
 */
using System;
using System.Collections.Generic;
using DorriVia.Data;

namespace DorriVia.Takeoff
{
    internal sealed class CommittedTakeoffSessionEntities
    {
        // This is a list and not a collection because I need it to be s.t. I
        // can manipulate it.

        internal IList<EstimateItemEntity> Items { get; } = new List<EstimateItemEntity>();

        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later changes through either
        /// reference are shared; assembly may be null, but items and audit may not.
        /// </summary>
        internal CommittedTakeoffSessionEntities(IList<EstimateItemEntity> items,
                                                 EstimateAssemblyEntity    assembly,
                                                 TakeoffAuditEntity        audit)
        {
            this.Items    = items    ?? throw new ArgumentNullException(nameof(items));
            this.Assembly = assembly;
            this.Audit    = audit    ?? throw new ArgumentNullException(nameof(audit));
        }

        /// <summary>
        /// Leaves Items as its empty default list and Assembly and Audit null; only model is
        /// required here.
        /// </summary>
        internal CommittedTakeoffSessionEntities(EstimateModelEntity groupModel,
                                                 EstimateModelEntity model)
        {
            this.GroupModel = groupModel;
            this.Model      = model ?? throw new ArgumentNullException(nameof(model));
        }

        internal EstimateModelEntity GroupModel { get; }

        internal EstimateModelEntity Model { get; }

        internal EstimateAssemblyEntity Assembly { get; }

        internal TakeoffAuditEntity Audit { get; }
    }
}
