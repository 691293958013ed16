using System;

namespace renlaVio.Domain
{
	/// <summary>
	/// Descriptive class for units of measure.
	/// </summary>
	public class RUom
	{
		public enum MeasUnit
		{
			Each,
			LnIn, LnFt, LnYd, LnMm, LnCm, LnMt, LnKm,
			SqIn, SqFt, SqYd, SqMm, SqCm, SqMt, Acre, Hect,
			CuIn, CuFt, CuYd, CuMm, CuCm, CuMt, CuPt, CuQt, CuGl, CuLt,
			WtOz, WtLb, WtTn, WtGr, WtKg, WtMt,
			Error
		};
		public enum MeasSys
		{
			Imperial,
			Metric,
		};
		public enum MeasDim
		{
			Cnt,    // Count
			Len,    // Length
			Area,   // Square
			Vol,    // Cubic
			Wt,     // Weight
		};

		/* Table contains equates between measurement units and descriptive information.
		 * Each entry in the table should contain:
		 *		uom		- MeasUnit of measurement
		 *		dim		- Dimension
		 *		sys		- System of measurement (Imperial or Metric)
		 *		factor	- Conversion (normalization) factor
		 *		abbrv	- An abbreviation of the unit of measure
		 *		descS	- Short description
		 *		descL	- Long description
		 */
		private static readonly RUom[] UomArray = new RUom[]
		{
			new RUom(MeasUnit.Each,  MeasDim.Cnt, MeasSys.Imperial,  1.0,				"CEa", "Ea",	 "Each"),
			new RUom(MeasUnit.LnIn,  MeasDim.Len, MeasSys.Imperial, 12.0,				"LIn", "In",	 "Inches"),
			new RUom(MeasUnit.LnFt,  MeasDim.Len, MeasSys.Imperial,  1.0,				"LFt", "Ft",	 "Feet"),
			new RUom(MeasUnit.LnYd,  MeasDim.Len, MeasSys.Imperial,  0.33333,			"LYd", "Yd",	 "Yards"),
			new RUom(MeasUnit.LnMm,  MeasDim.Len, MeasSys.Metric,   304.8,				"LMm", "Mm",	 "Millimeters"),
			new RUom(MeasUnit.LnCm,  MeasDim.Len, MeasSys.Metric,    30.48,				"LCm", "Cm",	 "Centimeters"),
			new RUom(MeasUnit.LnMt,  MeasDim.Len, MeasSys.Metric,     0.3048,			"LMt", "Mt",	 "Meters"),
			new RUom(MeasUnit.LnKm,  MeasDim.Len, MeasSys.Metric,     0.0003048,		"LKm", "Km",	 "Kilometers"),
			new RUom(MeasUnit.SqIn,  MeasDim.Area, MeasSys.Imperial, 144.0,				"AIn", "SqIn",	 "Square Inches"),
			new RUom(MeasUnit.SqFt,  MeasDim.Area, MeasSys.Imperial,  1.0,				"AFt", "SqFt",	 "Square Feet"),
			new RUom(MeasUnit.SqYd,  MeasDim.Area, MeasSys.Imperial,  0.111111,			"AYd", "SqYd",	 "Square Yards"),
			new RUom(MeasUnit.SqMm,  MeasDim.Area, MeasSys.Metric,   92903.0,			"AMm", "SqMm",	 "Square Millimeters"),
			new RUom(MeasUnit.SqCm,  MeasDim.Area, MeasSys.Metric,     929.03,			"ACm", "SqCm",	 "Square Centimeters"),
			new RUom(MeasUnit.SqMt,  MeasDim.Area, MeasSys.Metric,       0.092903,		"AMt", "SqMt",	 "Square Meters"),
			new RUom(MeasUnit.Acre,  MeasDim.Area, MeasSys.Imperial,     0.000022957,	"AAc", "Acre",	 "Acres"),
			new RUom(MeasUnit.Hect,  MeasDim.Area, MeasSys.Metric,       9.2903e-06,	"AHc", "Hect",	 "Hectares"),
			new RUom(MeasUnit.CuIn,  MeasDim.Vol, MeasSys.Imperial, 1728.0,				"VIn", "CuIn", "Cubic Inches"),
			new RUom(MeasUnit.CuFt,  MeasDim.Vol, MeasSys.Imperial,  1.0,				"VFt", "CuFt", "Cubic Feet"),
			new RUom(MeasUnit.CuYd,  MeasDim.Vol, MeasSys.Imperial,  0.037037,			"VYd", "CuYd", "Cubic Yards"),
			new RUom(MeasUnit.CuMm,  MeasDim.Vol, MeasSys.Metric,    28316834.0,		"VMm", "CuMm", "Cubic Millimeters"),
			new RUom(MeasUnit.CuCm,  MeasDim.Vol, MeasSys.Metric,       28316.834,		"VCm", "CuCm", "Cubic Centimeters"),
			new RUom(MeasUnit.CuMt,  MeasDim.Vol, MeasSys.Metric,        0.028316834,	"VMt", "CuMt", "Cubic Meters"),
			new RUom(MeasUnit.CuPt,  MeasDim.Vol, MeasSys.Imperial,     59.8442,		"VPt", "Pint", "Pints"),
			new RUom(MeasUnit.CuQt,  MeasDim.Vol, MeasSys.Imperial,     29.9221,		"VQt", "Quart", "Quarts"),
			new RUom(MeasUnit.CuGl,  MeasDim.Vol, MeasSys.Imperial,      7.4805,		"VGl", "Gal", "Gallons"),
			new RUom(MeasUnit.CuLt,  MeasDim.Vol, MeasSys.Metric,       28.3168,		"VLt", "Liter", "Liters"),
			new RUom(MeasUnit.WtOz,  MeasDim.Wt, MeasSys.Imperial, 16.0,				"WOz", "Oz", "Ounces"),
			new RUom(MeasUnit.WtLb,  MeasDim.Wt, MeasSys.Imperial,  1.0,				"WLb", "Lb", "Pounds"),
			new RUom(MeasUnit.WtTn,  MeasDim.Wt, MeasSys.Imperial,  0.0005,				"WTn", "Ton", "Tons"),
			new RUom(MeasUnit.WtGr,  MeasDim.Wt, MeasSys.Metric,  453.592,				"WGr", "Grm", "Grams"),
			new RUom(MeasUnit.WtKg,  MeasDim.Wt, MeasSys.Metric,    0.453592,			"WKg", "KGrm","Kilograms"),
			new RUom(MeasUnit.WtMt,  MeasDim.Wt, MeasSys.Metric,    0.000453592,		"WMt", "MTon","Metric Tons"),
			new RUom(MeasUnit.Error, MeasDim.Cnt, MeasSys.Imperial, 1.0, "", "", "") // Default, leave last.
		};
		#region Construction
		private RUom(MeasUnit uom, MeasDim dim, MeasSys sys, double factor, string abbrv, string descShort, string descLong)
		{
			Uom = uom;
			Dim = dim;
			Sys = sys;
			Factor = factor;
			Abbrv = abbrv;
			DescShort = descShort;
			DescLong = descLong;
		}
		#endregion

		#region Properties
		public string Abbrv { get; private set; }
		public string DescLong { get; private set; }
		public string DescShort { get; private set; }
		public MeasDim Dim { get; private set; }
		public double Factor { get; private set; }
		public MeasSys Sys { get; private set; }
		public MeasUnit Uom { get; private set; }
		#endregion

		#region Statics
		/// <summary>
		/// Returns "" both for the Error entry and for values outside the enum.
		/// </summary>
		public static string AbbrvGet(MeasUnit uom)
		{
			if ((int)uom < (int)MeasUnit.Each || (int)uom >= (int)MeasUnit.Error)
				return "";
			return RUomGet(uom).Abbrv;
		}
		/// <summary>
		/// Calculate the conversion factor between a source and destination units of measure.
		/// </summary>
		/// <param name="uomFrom">[in] - Source units of measure.</param>
		/// <param name="uomTo">[in] - Target units of measure.</param>
		/// <returns>Conversion factor.</returns>
		public static double FactorGet(MeasUnit uomFrom, MeasUnit uomTo)
		{
			double factor = 1.0;

			if (uomFrom != uomTo && uomFrom >= MeasUnit.Each && uomTo >= MeasUnit.Each)
			{
				RUom uc = RUomGet(uomFrom);
				factor = RUomGet(uomTo).Factor / uc.Factor;
			}
			return factor;
		}
		/// <summary>
		/// Get the Uom class for a primary unit of measure.
		/// </summary>
		/// <param name="uom">[in] - Primary unit of measure.</param>
		/// <returns>Class with details.</returns>
		/// <remarks>If the unit of measure is unknown, the 'Error' instance is
		/// returned.
		/// </remarks>
		public static RUom RUomGet(MeasUnit uom)
		{
			// Make sure we have a good one.
			if (uom < MeasUnit.Each || uom > MeasUnit.Error)
				uom = MeasUnit.Error;
			return UomArray[(int)uom];
		}
		/// <summary>
		/// Returns the base unit whose Factor is 1.0 for the dimension.
		/// </summary>
		public static MeasUnit UomDefaultGet(MeasDim dim)
		{
			MeasUnit uc = RUom.MeasUnit.Error;
			switch (dim)
			{
			case RUom.MeasDim.Cnt:
				uc = RUom.MeasUnit.Each;
				break;
			case RUom.MeasDim.Len:
				uc = RUom.MeasUnit.LnFt;
				break;
			case RUom.MeasDim.Area:
				uc = RUom.MeasUnit.SqFt;
				break;
			case RUom.MeasDim.Vol:
				uc = RUom.MeasUnit.CuFt;
				break;
			case RUom.MeasDim.Wt:
				uc = RUom.MeasUnit.WtLb;
				break;
			}
			return uc;
		}
		/// <summary>
		/// Find the Uom by a description.
		/// </summary>
		/// <param name="desc">[in] - A descriptor that should equal either
		/// the short description or the long description of a
		/// unit of measurement.</param>
		/// <returns>An MeasUnit associated with the description or MeasUnit.Error
		/// if no match found.</returns>
		public static MeasUnit UomFindByDesc(string desc)
		{
			int i;
			MeasUnit uom = MeasUnit.Error;

			for (i = 0; i < (int)MeasUnit.Error; i++)
			{
				if (String.Compare(desc, RUomGet((MeasUnit)i).DescLong, true) == 0 ||
					String.Compare(desc, RUomGet((MeasUnit)i).DescShort, true) == 0)
				{
					uom = (MeasUnit)i;
					break;
				}
			}
			return uom;
		}
		/// <summary>
		/// Get the appropriate uom for the dimension given it's previous unit of measure length.
		/// </summary>
		/// <param name="uomLn">[in] - Unit of measure of the length.</param>
		/// <param name="dim">[in] - Dimension of interest.</param>
		/// <returns>Unit of measure for the given dimension associated with it's
		/// length.  Returns MeasUnit.Error if parameters aren't correct.</returns>
		public static MeasUnit UomGet(MeasUnit uomLn, MeasDim dim)
		{
			MeasUnit uomOut = MeasUnit.Error;

			if (uomLn >= MeasUnit.Each)
			{
				switch (dim)
				{
				case MeasDim.Cnt:
					uomOut = MeasUnit.Each;
					break;
				case MeasDim.Len:
					uomOut = uomLn;
					break;
				case MeasDim.Area:
					uomOut = (MeasUnit)((int)MeasUnit.SqIn + ((int)uomLn - 1));
					break;
				case MeasDim.Vol:
					uomOut = (MeasUnit)((int)MeasUnit.CuIn + ((int)uomLn - 1));
					break;
				case MeasDim.Wt:
					uomOut = MeasUnit.WtLb;
					break;
				}
			}
			return uomOut;
		}
		/// <summary>
		/// Find a unit of measure by it's abbreviation.
		/// </summary>
		/// <param name="abbrv">[in] - Abbreviation (see Abbrv).</param>
		/// <returns>MeasUnit of a match or MeasUnit.Error if no match.</returns>
		public static MeasUnit UomGet(string abbrv)
		{
			int i;
			MeasUnit uom = MeasUnit.Error;

			for (i = 0; i < (int)MeasUnit.Error; i++)
			{
				if (abbrv == RUomGet((MeasUnit)i).Abbrv)
				{
					uom = (MeasUnit)i;
					break;
				}
			}
			return uom;
		}
		/// <summary>
		/// Get the appropriate length measure given it's measurement.
		/// </summary>
		/// <param name="uom">[in] - Unit of measure (ie. area, volume).</param>
		/// <returns>Unit of measure for the associated length.  Returns
		/// MeasUnit.Error if parameters aren't correct.</returns>
		public static MeasUnit UomLnGet(MeasUnit uom)
		{
			MeasUnit uomOut = MeasUnit.Error;
			if (uom >= MeasUnit.Each)
			{
				switch (RUomGet(uom).Dim)
				{
				case RUom.MeasDim.Cnt:
					uomOut = RUom.MeasUnit.LnFt;
					break;
				case RUom.MeasDim.Len:
					uomOut = uom;
					break;
				case RUom.MeasDim.Area:
					uomOut = uom > RUom.MeasUnit.SqMt ? (RUomGet(uom).Sys == RUom.MeasSys.Metric ? RUom.MeasUnit.LnMt : RUom.MeasUnit.LnFt) : (RUom.MeasUnit)(1 + (int)uom - (int)RUom.MeasUnit.SqIn);
					break;
				case RUom.MeasDim.Vol:
					uomOut = uom > RUom.MeasUnit.CuMt ? (RUomGet(uom).Sys == RUom.MeasSys.Metric ? RUom.MeasUnit.LnMt : RUom.MeasUnit.LnFt) : (RUom.MeasUnit)(1 + (int)uom - (int)RUom.MeasUnit.CuIn);
					break;
				case RUom.MeasDim.Wt:
					uomOut = RUom.MeasUnit.LnFt;
					break;
				}
			}
			return uomOut;
		}
		#endregion
	}
}
