/*
 * Two enums: an item variable's field kind, and which known field, if any, it fills.
 */
namespace renlaVio.Bridge.Common
{
    public enum ItemVariableFieldType
    {
        Checkbox,
        DropDownList,
        Text
    }

    public enum ItemVariableKnownFieldType
    {
        None,
        Quantity,
        Description,
        Phase,
        Unit,
    }
}
