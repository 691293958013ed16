/*
 * Collects model answer errors in three separate lists, one each for lines, field values and
 * variable values, where each error pairs an entity with an error code. ErrorCount sums the sizes
 * of the three lists. Sort orders each list in place with its own comparer, and each comparer
 * climbs the entity's parent chain so errors are ordered by their line's display sequence first,
 * then by deeper keys, and last by error code.
 */
namespace DorriVia.Takeoff
{
    using System;
    using System.Collections.Generic;
    using DorriVia.Data;

    /// <summary>
    /// Describes errors found while setting lines on a model answer.
    /// </summary>
    public sealed class ModelAnswerErrors
    {
        private readonly List<EntityError<ModelLineEntity, ModelLineAnswerError>> lineErrors =
            new List<EntityError<ModelLineEntity, ModelLineAnswerError>>();

        private readonly List<EntityError<ModelFieldValueEntity, ModelFieldValueAnswerError>> fieldValueErrors =
            new List<EntityError<ModelFieldValueEntity, ModelFieldValueAnswerError>>();

        private readonly List<EntityError<ModelVariableValueEntity, ModelVariableValueAnswerError>> variableValueErrors =
            new List<EntityError<ModelVariableValueEntity, ModelVariableValueAnswerError>>();

        /// <summary>
        /// Internal, so instances are created only within this assembly; all three lists start
        /// empty.
        /// </summary>
        internal ModelAnswerErrors()
        {
        }

        /// <summary>
        /// Gets a collection that describes lines that could not be applied.
        /// </summary>
        public System.Collections.Generic.IList<EntityError<ModelLineEntity, ModelLineAnswerError>> LineErrors
        {
            // Returns the backing list itself, so anything a caller adds is counted by ErrorCount
            // and reordered by Sort.
            get { return this.lineErrors; }
        }

        /// <summary>
        /// Gets a collection that describes field values that could not be applied.
        /// </summary>
        public System.Collections.Generic.IList<EntityError<ModelFieldValueEntity, ModelFieldValueAnswerError>> FieldValueErrors
        {
            get { return this.fieldValueErrors; }
        }

        /// <summary>
        /// Gets a collection that describes variable values that could not be applied.
        /// </summary>
        public System.Collections.Generic.IList<EntityError<ModelVariableValueEntity, ModelVariableValueAnswerError>> VariableValueErrors
        {
            get { return this.variableValueErrors; }
        }

        internal int ErrorCount
        {
            // Zero here means all three lists are empty.
            get { return this.lineErrors.Count + this.fieldValueErrors.Count + this.variableValueErrors.Count; }
        }

        internal void Sort()
        {
            // Each call binds to the CompareErrors overload for that list's element type;
            // List.Sort is unstable, so errors that tie on every key may change relative order.
            this.lineErrors.Sort(ModelAnswerErrors.CompareErrors);
            this.fieldValueErrors.Sort(ModelAnswerErrors.CompareErrors);
            this.variableValueErrors.Sort(ModelAnswerErrors.CompareErrors);
        }

        private static int CompareErrors(
            EntityError<ModelLineEntity, ModelLineAnswerError> error1,
            EntityError<ModelLineEntity, ModelLineAnswerError> error2)
        {
            ModelLineEntity entity1 = error1.Entity;
            ModelLineEntity entity2 = error2.Entity;

            // Sort by line display sequence and then by error code.
            int diff = entity1.DisplaySequence.CompareTo(entity2.DisplaySequence);
            // On a tie, such as both lines at DisplaySequence 3, the error codes decide; otherwise
            // the sign of diff alone sets the order.
            if (diff == 0)
            {
                return error1.Error.CompareTo(error2.Error);
            }

            return diff;
        }

        private static int CompareErrors(
            EntityError<ModelFieldValueEntity, ModelFieldValueAnswerError> error1,
            EntityError<ModelFieldValueEntity, ModelFieldValueAnswerError> error2)
        {
            ModelFieldValueEntity entity1 = error1.Entity;
            ModelFieldValueEntity entity2 = error2.Entity;

            // Sort by line display sequence, pass number, field kind, and then by error code.
            ModelTakeoffPassEntity pass1 = entity1.ParentEntity;
            ModelTakeoffPassEntity pass2 = entity2.ParentEntity;
            // A field value hangs under a takeoff pass, which hangs under a line, so each parent
            // must be non-null or the dereference throws.
            ModelLineEntity line1 = pass1.ParentEntity;
            ModelLineEntity line2 = pass2.ParentEntity;
            int diff = line1.DisplaySequence.CompareTo(line2.DisplaySequence);
            if (diff != 0)
            {
                return diff;
            }

            // Reached only when both lines share a DisplaySequence; pass 1 then sorts before pass
            // 2.
            diff = pass1.Number.CompareTo(pass2.Number);
            if (diff != 0)
            {
                return diff;
            }

            // FieldKind breaks ties within the same pass, and the error code breaks any tie that
            // remains.
            diff = entity1.FieldKind.CompareTo(entity2.FieldKind);
            if (diff == 0)
            {
                return error1.Error.CompareTo(error2.Error);
            }

            return diff;
        }

        private static int CompareErrors(
            EntityError<ModelVariableValueEntity, ModelVariableValueAnswerError> error1,
            EntityError<ModelVariableValueEntity, ModelVariableValueAnswerError> error2)
        {
            ModelVariableValueEntity entity1 = error1.Entity;
            ModelVariableValueEntity entity2 = error2.Entity;

            // Sort by line display sequence, pass number, variable number, variable type, variable name, and then by error code.
            ModelVariablePassEntity variablePass1 = entity1.ParentEntity;
            ModelVariablePassEntity variablePass2 = entity2.ParentEntity;
            // A variable value sits one level deeper: value, then variable pass, then takeoff
            // pass, then line.
            ModelTakeoffPassEntity pass1 = variablePass1.ParentEntity;
            ModelTakeoffPassEntity pass2 = variablePass2.ParentEntity;
            ModelLineEntity line1 = pass1.ParentEntity;
            ModelLineEntity line2 = pass2.ParentEntity;

            int diff = line1.DisplaySequence.CompareTo(line2.DisplaySequence);
            if (diff != 0)
            {
                return diff;
            }

            diff = pass1.Number.CompareTo(pass2.Number);
            if (diff != 0)
            {
                return diff;
            }

            // The variable pass Number is a separate key from the takeoff pass Number compared
            // above.
            diff = variablePass1.Number.CompareTo(variablePass2.Number);
            if (diff != 0)
            {
                return diff;
            }

            // The quantity flag is compared before the name, so name order applies only among
            // variables with the same flag.
            diff = entity1.VariableIsQuantity.CompareTo(entity2.VariableIsQuantity);
            if (diff != 0)
            {
                return diff;
            }

            // Ordinal comparison is case-sensitive and culture-independent, so "B" sorts before
            // "a" because 'B' is 0x42 and 'a' is 0x61.
            diff = string.Compare(entity1.VariableName, entity2.VariableName, StringComparison.Ordinal);
            if (diff == 0)
            {
                return error1.Error.CompareTo(error2.Error);
            }

            // A nonzero name difference is returned as is; only identical names reach the error
            // code comparison.
            return diff;
        }
    }
}
