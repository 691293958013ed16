/*
 * Enums for estimating fields: how a field is edited, how its text is aligned, and which known
 * role, from None to Item, it has.
 */
using System;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    [Serializable]
    public enum FieldType
    {
        Checkbox,
        DropDownList,
        Text
    }

    [Serializable]
    public enum Justify
    {
        Left,
        Right,
        Center
    }
    public enum KnownFieldType
    {
        None,
        Quantity,
        Description,
        Phase,
        Unit,
        Location,
        Wbs,
        Item
    };

}
