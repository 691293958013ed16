/*
 * Compares VariableAssignment objects by runtime type and ToVariableName, and hashes by the name
 * alone, for use in hash sets and dictionaries.
 */
using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public sealed class VariableAssignmentEqualityComparer : IEqualityComparer<VariableAssignment>
    {
        public bool Equals(VariableAssignment x, VariableAssignment y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null)) return false;
            if (ReferenceEquals(y, null)) return false;
            // Matching names in different subclasses still count as unequal.
            if (x.GetType() != y.GetType()) return false;
            return string.Equals(x.ToVariableName, y.ToVariableName);
        }

        public int GetHashCode(VariableAssignment obj)
        {
            // A null obj or a null name throws here.
            return (obj.ToVariableName).GetHashCode();
        }
    }
}
