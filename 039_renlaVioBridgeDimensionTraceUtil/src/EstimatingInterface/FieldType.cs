using System;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// A field's type
    /// </summary>
    [Serializable]
    public enum FieldType
    {
        /// <summary>
        /// Checkbox is 0 and is the default value.
        /// </summary>
        Checkbox,
        DropDownList,
        Text
    }
}
