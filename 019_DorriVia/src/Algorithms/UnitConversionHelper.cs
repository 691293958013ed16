/*
 * Conversion applies only when the order unit has a name differing, ignoring case, from the
 * takeoff unit's; "ea" and "EA" do not.
 */
using System;
using DorriVia.Data;


namespace DorriVia.Algorithms
{
    internal static class UnitConversionHelper
    {
        internal static bool IsConversionApplicable(
            UnitEntity takeoffUnit,
            UnitEntity orderUnit)
        {
            if (string.IsNullOrEmpty(orderUnit?.Name))
            {
                return false;
            }

            return string.Compare(takeoffUnit?.Name, orderUnit.Name, StringComparison.OrdinalIgnoreCase) != 0;
        }
    }
}
