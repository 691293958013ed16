/*
 * Serializable enum of field kinds, each pinned to an explicit integer.
 */
using System;

namespace renlaVio.Bridge.EstimatingInterface
{
    [Serializable]
    public enum FieldType
    {
        Checkbox = 0,
        DropDownList = 1,
        Text = 2
    }
}
