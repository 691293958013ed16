using System.Collections.Generic;

namespace DorriVia.Data
{
    /// <summary>
    ///   Pairs a WBS definition with its values, keyed by value code.
    ///   Defined as a class since "KeyValuePair" as a struct does not support assignment of the Key and Value
    ///   properties.
    /// </summary>
    internal sealed class WbsDefinitionAndValueMap
    {
        /// <summary>
        ///   The definition of WBS detail tracking.
        /// </summary>
        internal WbsDefinitionEntity Definition { get; set; }
        /// <summary>
        ///   The values for which WBS detail is tracked by.
        /// </summary>
        internal IDictionary<string, WbsValueEntity> Values { get; set; }
    }
}
