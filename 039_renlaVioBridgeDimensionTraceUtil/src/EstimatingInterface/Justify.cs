using System;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    ///  A field's justification
    /// </summary>
    [Serializable]
    public enum Justify
    {
        /// <summary>
        /// Left is 0, so the default justification is Left.
        /// </summary>
        Left,
        Right,
        Center
    }
}
