/*
 * Translates between spelled-out unit names and short unit codes in both directions using one
 * fixed table. Both lookups scan every entry, compare case-insensitively, and return null for null
 * or empty input. On a miss they differ: name-to-code returns its input unchanged, while
 * code-to-name returns null.
 */
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    public static class UnitConverter
    {
        /// <summary>
        /// Every code starts with a letter shared by its kind of measure, for example every length
        /// code starts with L and every area code with A.
        /// </summary>
        private static Dictionary<string, string> _extensionVariableUnitMapping =
            new Dictionary<string, string>()
            {
                {"Each", "CEa"},
                {"Inches", "LIn"},
                {"Feet", "LFt"},
                {"Yards", "LYd"},
                {"Miles", "LMi"},
                {"Millimeters", "LMm"},
                {"Centimeters", "LCm"},
                {"Meters", "LMt"},
                {"Kilometers", "LKm"},
                {"Square Inches", "AIn"},
                {"Square Feet", "AFt"},
                {"Square Yards", "AYd"},
                {"Square Miles", "AMi"},
                {"Square Millimeters", "AMm"},
                {"Square Centimeters", "ACm"},
                {"Square Meters", "AMt"},
                {"Square Kilometers", "AKm"},
                {"Acres", "AAc"},
                {"Hectares", "AHc"},
                {"Cubic Inches", "VIn"},
                {"Cubic Feet", "VFt"},
                {"Cubic Yards", "VYd"},
                {"Cubic Miles", "VMi"},
                {"Cubic Millimeters", "VMm"},
                {"Cubic Centimeters", "VCm"},
                {"Cubic Meters", "VMt"},
                {"Cubic Killometers", "VKm"},
                {"Pints", "VPt"},
                {"Quarts", "VQt"},
                {"Gallons", "VGl"},
                {"Liters", "VLt"},
                {"Ounces", "WOz"},
                {"Pounds", "WLb"},
                {"Tons", "WTn"},
                {"Grams", "WGr"},
                {"Kilograms", "WKg"},
                {"Metric Tons", "WMt"},
            };

        /// <summary>
        /// Returns the same dictionary instance, so entries added through it also change what both
        /// lookups find.
        /// </summary>
        public static Dictionary<string, string> ExtensionVariableUnitMapping => _extensionVariableUnitMapping;

        /// <summary>
        /// Example: "square feet" lowercases to match the "Square Feet" key and yields "AFt". An
        /// unknown name such as "Rods" comes back as "Rods".
        /// </summary>
        public static string GetExtensionVariableUnit(string unitDescription)
        {
            if (string.IsNullOrEmpty(unitDescription))
            {
                return null;
            }

            foreach (var unit in _extensionVariableUnitMapping)
            {
                if (string.Equals(unit.Key.ToLower(), unitDescription.ToLower()))
                {
                    return unit.Value;
                }
            }

            return unitDescription;
        }

        /// <summary>
        /// Example: "aft" matches the "AFt" value and yields "Square Feet". If two keys ever shared
        /// one code, the first one enumerated would win.
        /// </summary>
        public static string GetExtensionVariableDescription(string unit)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return null;
            }

            foreach (var unitMapping in _extensionVariableUnitMapping)
            {
                if (string.Equals(unitMapping.Value.ToLower(), unit.ToLower()))
                {
                    return unitMapping.Key;
                }
            }

            return null;
        }
    }
}
