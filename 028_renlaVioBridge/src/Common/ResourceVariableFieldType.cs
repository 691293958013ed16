/*
 * Resource variable input kinds: drop-down list or free text, in that order.
 */
namespace renlaVio.Bridge.Common
{
    public enum ResourceVariableFieldType
    {
        DropDownList,
        Text
    }
}
