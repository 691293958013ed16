/*
 * What was dropped on a column: the takeoff variable, target variable name, item table name and
 * append flag.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class TkoDropInfo
    {
        public TakeoffVariableDto TakeoffVariable { get; set; }

        public bool AppendVariableValue { get; set; }

        public string ItemTableName { get; set; }

        public string ToVariableName { get; set; }
    }
}
