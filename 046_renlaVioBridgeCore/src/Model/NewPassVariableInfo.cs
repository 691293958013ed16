/*
 * Links a pass id to a list of VariableAssignment entries that the constructor creates empty.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.Core.Model
{
    public class NewPassVariableInfo
    {
        public NewPassVariableInfo()
        {
            VariableAssignmentCollection = new List<VariableAssignment>();
        }

        public string PassId { get; set; }

        public List<VariableAssignment> VariableAssignmentCollection { get; set; }
    }
}
