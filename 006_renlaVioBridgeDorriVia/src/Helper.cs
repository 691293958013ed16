/*
 * Builds and splits the composite ids used for items, and maps category types to single-letter
 * codes.
 */
using System;
using Interop.PEDataObj;

namespace renlaVio.Bridge.DorriVia
{
    public class Helper
    {
        public static string CreateItemId(string phase, string itemCode)
        {
            // Example: phase 01 and item code 1000 give 01|1000, which GetPhase and GetItemCode
            // split back into its parts.
            return string.Format("{0}|{1}", phase, itemCode);
        }

        public static string CreateAssemblyId(string assembly)
        {
            return assembly;
        }

        public static string GetPhase(string id)
        {
            return id.Split('|')[0];
        }

        public static string GetItemCode(string id)
        {
            // An id without a separator splits into one piece, so index 1 throws
            // IndexOutOfRangeException.
            return id.Split('|')[1];
        }

        public static string GetCategory(eCATEGORY_TYPE type)
        {
            switch (type)
            {
                case eCATEGORY_TYPE.CatTypeMatCostAvgLabCost:
                    return "E";
                case eCATEGORY_TYPE.CatTypeMatCostLabHrs:
                    return "L";
                case eCATEGORY_TYPE.CatTypeMatCostLabAvgCost:
                    return "M";
                case eCATEGORY_TYPE.CatTypeMatLabAvgCost:
                    return "O";
                case eCATEGORY_TYPE.CatTypeMatCostOnly:
                    return "S";
                case eCATEGORY_TYPE.CatTypeNone:
                    return string.Empty;
                default:
                    // Any category type not listed above, including undefined values, throws.
                    throw new Exception(string.Format("The type {0} is not valid", type));
            }
        }
    }
}
