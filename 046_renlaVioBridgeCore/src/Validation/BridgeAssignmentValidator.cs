/*
 * Checks whether a takeoff variable that names a dimension (area, count, length or perimeter) fits
 * the unit of measurement of the variable it is assigned to. A static table maps lowercase unit
 * names to the quantity types each unit allows, and the check lowercases both names before
 * comparing. Anything the check cannot judge passes: no unit, a variable that is not a dimension,
 * or a unit missing from the table. It fails only when a known unit is paired with a dimension
 * outside that unit's list.
 */
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Core.Validation
{
	public class BridgeAssignmentValidator
	{
		/// <summary>
		/// These constants are lowercase so that they match the lowercased variable name at lookup.
		/// </summary>
		private const string CountQuantityType = "count";
		private const string LengthQuantityType = "length";
		private const string PerimeterQuantityType = "perimeter";
		private const string AreaQuantityType = "area";

		/// <summary>
		/// Only these four variable names are judged; any other name passes.
		/// </summary>
		private static List<string> _dimensionQuanityList = new List<string>
		{
			"area",
			"count",
			"length",
			"perimeter"
		};

		/// <summary>
		/// Keys must be lowercase, because the unit is lowercased before lookup; the ToLower calls
		/// make the mixed-case literals fit. Length units allow both length and perimeter. A
		/// duplicate key would make the initializer throw when the class is first used.
		/// </summary>
		private static Dictionary<string, string[]> _dimensionQuantityUnitMapping = new Dictionary<string, string[]>
        {
            #region Count Quantity Type

            {
				"each", new string[] { CountQuantityType }
			},
			{
				"ea", new string[] { CountQuantityType }
			},
			{
				"door", new string[] { CountQuantityType }
			},
			{
				"ea-", new string[] { CountQuantityType }
			},
			{
				"fl", new string[] { CountQuantityType }
			},
			{
				"flgt", new string[] { CountQuantityType }
			},
			{
				"flr", new string[] { CountQuantityType }
			},
			{
				"flts", new string[] { CountQuantityType }
			},
			{
				"leaf", new string[] { CountQuantityType }
			},
			{
				"opng", new string[] { CountQuantityType }
			},
			{
				"pail", new string[] { CountQuantityType }
			},
			{
				"pair", new string[] { CountQuantityType }
			},
			{
				"pick", new string[] { CountQuantityType }
			},
			{
				"pr", new string[] { CountQuantityType }
			},
			{
				"room", new string[] { CountQuantityType }
			},
			{
				"rows", new string[] { CountQuantityType }
			},
			{
				"rsr", new string[] { CountQuantityType }
			},
			{
				"set", new string[] { CountQuantityType }
			},
			{
				"stop", new string[] { CountQuantityType }
			},
			{
				"unit", new string[] { CountQuantityType }
			},
			{
				"bag", new string[] { CountQuantityType }
			},
			{
				"c", new string[] { CountQuantityType }
			},
			{
				"car", new string[] { CountQuantityType }
			},
			{
				"drum", new string[] { CountQuantityType }
			},
			{
				"flgh", new string[] { CountQuantityType }
			},
			{
				"fxtr", new string[] { CountQuantityType }
			},
			{
				"hdr", new string[] { CountQuantityType }
			},
			{
				"sctn", new string[] { CountQuantityType }
			},
			{
				"sgnl", new string[] { CountQuantityType }
			},
			{
				"shlf", new string[] { CountQuantityType }
			},
			{
				"spkr", new string[] { CountQuantityType }
			},
			{
				"trd", new string[] { CountQuantityType }
			},
			{
				"trss", new string[] { CountQuantityType }
			},
			{
				"risr", new string[] { CountQuantityType }
			},

			#endregion

			#region Linear Feet

			{
				"Feet".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"Ft".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"Lf".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"Linear feet".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"Centimeters".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"cm".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"m".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"lm".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"linm".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"l.m".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},
			{
				"lnft".ToLower(), new string[] { LengthQuantityType, PerimeterQuantityType }
			},

			#endregion

			#region Area Quantity Type

			{
				"Sqft".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Sq ft".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Sf".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Square feet".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Square centimeters".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Sq cm".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Sq km".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Acres".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Hectares".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Square meters".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"Sq m".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"m2".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"sqm".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"msq".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"sq.m".ToLower(), new string[] { AreaQuantityType }
			},
			{
				"sm".ToLower(), new string[] { AreaQuantityType }
			}

			#endregion

		};

		#region Methods        

		/// <summary>
		/// Checks the dimension unit compatibility.
		/// </summary>
		/// <param name="variable">The variable.</param>
		/// <param name="newValue">The new value.</param>
		/// <returns>True, if the unit of measurement is compatible with the dimension variable</returns>
		public static bool CheckDimensionUnitCompatibility(VariableAssignment variable, TakeoffVariableDto newValue)
		{
			// A null or empty unit, or a variable name outside the four dimensions, passes at
			// once. Once the unit is non-empty, VariableName is lowercased here, so it must not be
			// null.
			if (string.IsNullOrEmpty(variable.UnitOfMeasurement) || !_dimensionQuanityList.Contains(newValue.VariableName.ToLowerInvariant()))
				return true;

			var unitOfMeasurement = variable.UnitOfMeasurement.ToLowerInvariant();

			// Units missing from the table are not judged and pass.
			if (!_dimensionQuantityUnitMapping.ContainsKey(unitOfMeasurement)) return true;

			// Example: unit "LF" becomes "lf", which allows length and perimeter. Variable
			// "Length" then gives true, while "Area" becomes "area", is not in the list, and gives
			// false.
			if (_dimensionQuantityUnitMapping[unitOfMeasurement].Contains(newValue.VariableName.ToLowerInvariant()))
				return true;
			else
				return false;
		}

		#endregion
	}
}
