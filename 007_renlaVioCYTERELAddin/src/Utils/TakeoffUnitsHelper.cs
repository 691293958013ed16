/*
 * Turns a TakeoffUnits value into the short label shown for it. A static map holds one label per
 * listed unit, grouped by length, area, volume, mass, angle, time and currency. GetStrUnits
 * returns the label when the value is both a declared enum member and a key in the map. Otherwise
 * it returns the empty label stored for NoUnit, so callers always get a string and never an
 * exception for an unknown unit.
 */
using Autodesk.Navisworks.Api.Takeoff;
using System.Collections.Generic;

namespace renlaVio.CYTEREL.Addin.Utils
{
    public class TakeoffUnitsHelper
    {
        /// <summary>
        /// Built once when the type is first used. A duplicate key in this initializer would throw
        /// from Dictionary.Add and make the whole type unusable. The NoUnit entry must stay,
        /// because GetStrUnits reads it as the fallback.
        /// </summary>
        static Dictionary<TakeoffUnits, string> takeoffUnitsMap = new Dictionary<TakeoffUnits, string>()
        {
            { TakeoffUnits.NoUnit, "" },
            { TakeoffUnits.CountUnitless, "count (unit less)" },

            // Length units
            { TakeoffUnits.Meter, "m" },
            { TakeoffUnits.Kilometer, "km" },
            { TakeoffUnits.Centimeter, "cm" },
            { TakeoffUnits.Millimeter, "mm" },
            { TakeoffUnits.Micrometer, "mic" },
            { TakeoffUnits.Inch, "inch" },
            { TakeoffUnits.Foot, "ft" },
            { TakeoffUnits.Yard, "yd" },
            { TakeoffUnits.Mile, "mi" },
            { TakeoffUnits.Microinch, "uin" },
            { TakeoffUnits.Mil, "mil" },

            // Area units
            { TakeoffUnits.SquareMeter, "sq m" },
            { TakeoffUnits.SquareInch, "sq inch" },
            { TakeoffUnits.SquareFoot, "sq ft" },
            { TakeoffUnits.SquareYard, "sq yd" },
            { TakeoffUnits.SquareKilometer, "sq km" },
            { TakeoffUnits.SquareMile, "sq mi" },
            { TakeoffUnits.SquareCentimeter, "sq cm" },
            { TakeoffUnits.SquareMillimeter, "sq mm" },
            { TakeoffUnits.SquareMicrometer, "sq mic" },
            { TakeoffUnits.SquareMil, "sq mil" },
            { TakeoffUnits.SquareMicroinch, "sq uinch" },

            // Volume units
            { TakeoffUnits.CubicCentimeter, "cu cm" },
            { TakeoffUnits.GallonUS, "gallon" },
            { TakeoffUnits.CubicFoot, "cu ft" },
            { TakeoffUnits.CubicInch, "cu inch" },
            { TakeoffUnits.CubicMeter, "cu m" },
            { TakeoffUnits.CubicYard, "cu yd" },
            { TakeoffUnits.CubicMillimeter, "cu mm" },
            { TakeoffUnits.CubicMil, "cu mil" },
            { TakeoffUnits.CubicMile, "cu mi" },
            { TakeoffUnits.CubicMicroinch, "cu uinch" },
            { TakeoffUnits.CubicMicrometer, "cu mic" },
            { TakeoffUnits.CubicKilometer, "cu km" },

            // Mass units
            { TakeoffUnits.Kilogram, "kg" },
            { TakeoffUnits.Gram, "g" },
            { TakeoffUnits.Pound, "lb" },
            { TakeoffUnits.Ounce, "ounce" },
            { TakeoffUnits.MetricTon, "t" },
            { TakeoffUnits.Ton, "ton" },

            // Angle units
            { TakeoffUnits.Radian, "radian" },
            { TakeoffUnits.Degree, "arc degree" },

            // Time units
            { TakeoffUnits.Second, "s" },
            { TakeoffUnits.Minute, "min" },
            { TakeoffUnits.Hour, "h" },
            { TakeoffUnits.Day, "day" },
            { TakeoffUnits.Week, "week" },
            { TakeoffUnits.Month, "month" },
            { TakeoffUnits.Year, "year" },

            // Currency units
            { TakeoffUnits.Currency, "currency" }
        };

        public static string GetStrUnits(TakeoffUnits unitCode)
        {
            // IsDefined rejects integers cast to the enum that name no member. ContainsKey catches
            // declared members that have no entry here. Either case falls through to the empty
            // label.
            if (System.Enum.IsDefined(typeof(TakeoffUnits), unitCode)
                && takeoffUnitsMap.ContainsKey(unitCode))
            {
                    return takeoffUnitsMap[unitCode];
            }
            // For example, a member that is declared but not listed, or a value such as
            // (TakeoffUnits)9999 that names no member, both return "".
            return takeoffUnitsMap[TakeoffUnits.NoUnit];
        }
    }
}
