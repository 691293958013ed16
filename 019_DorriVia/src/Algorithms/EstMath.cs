/*
 * Double helpers: away-from-zero rounding, and tolerance-based comparisons that every Is*
 * predicate routes through. BackCalculate derives a conversion factor between two values, then
 * shortens its decimals while it still reproduces the end value.
 */
using System;
using DorriVia.Data;

namespace DorriVia.Algorithms
{
  #region EstMath class

  internal static class EstMath
  {
    #region Public

    #region Static methods

    // Rounding function to insulate SDK code from mid-point rounding. 
    // In particular double rounding on certain decimal factors, such as 
    // 1.015 when need to use midpoint awayFromZero for desired results 
    public static double Round(double value, int digits)
    {
      return Math.Round(value, digits, MidpointRounding.AwayFromZero);
    }

    public static bool IsZero(this double value)
    {
      return (CompareDoubles(value, 0) == 0);
    }

    public static bool IsNotZero(double value)
    {
      return (CompareDoubles(value, 0) != 0);
    }

    public static bool IsEqual(this double firstValue, double secondValue)
    {
      return (CompareDoubles(firstValue, secondValue) == 0);
    }

    public static bool IsNotEqual(this double firstValue, double secondValue)
    {
      return (CompareDoubles(firstValue, secondValue) != 0);
    }

    public static bool IsGreaterThanOrEqual(double firstValue, double secondValue)
    {
      return (CompareDoubles(firstValue, secondValue) >= 0);
    }

    public static bool IsGreaterThan(double firstValue, double secondValue)
    {
      return (CompareDoubles(firstValue, secondValue) > 0);
    }

    public static bool IsLessThanOrEqual(double firstValue, double secondValue)
    {
      return (CompareDoubles(firstValue, secondValue) <= 0);
    }

    public static bool IsLessThan(double firstValue, double secondValue)
    {
      return (CompareDoubles(firstValue, secondValue) < 0);
    }

    /// <summary>
    /// The tolerance is the smaller magnitude divided by 1e14, or 1e-14 absolute when that
    /// magnitude is at most Double.Epsilon. So IsZero(1e-15) is true, while 100 vs 100.0000001
    /// gives -1 because 1e-7 exceeds 1e-12.
    /// </summary>
    public static int CompareDoubles(double firstValue, double secondValue)
    {
      var difference = firstValue - secondValue;
      var min = Math.Min(Math.Abs(firstValue), Math.Abs(secondValue));
      if (min <= Double.Epsilon)
        min = 1;
      var epsilon = min / 100000000000000.0;
      if (Math.Abs(difference) <= epsilon)
        return 0;
      return (difference < 0 ? -1 : +1);
    }

    public static int CompareDoubles(double firstValue, double secondValue, double maxAbsoluteError)
    {
      var difference = firstValue - secondValue;
      // The comparison is strict: (1.0, 1.5, 0.5) returns -1, because a difference equal to the
      // bound counts as unequal.
      if (Math.Abs(difference) < maxAbsoluteError)
        return 0;
      return (difference < 0 ? -1 : +1);
    }

    public static double BackCalculate(double startValue, double endValue, byte endDecimal, byte middleDecimal, ConversionOperator conversionOperator, bool doRound)
    {
      if (IsZero(startValue) || IsZero(endValue))
        return 0;

      var cf = Round(conversionOperator == ConversionOperator.Divide ? startValue / endValue : endValue / startValue, middleDecimal);
      if (doRound == false)
        return cf;

      var cfMax = cf;
      var tmpCf = cf;
      var multiplier = Math.Pow(10.0, middleDecimal);

      // Example with Multiply, start 3, end 10, middleDecimal 4 and endDecimal 0. cf begins at
      // 3.3333. The shorter candidates 3.333, 3.33 and 3.3 still give Round(3*c,0) = 10, but 3
      // gives 9, so 3.3 is returned.
      while (true)
      {
        if (IsZero(tmpCf) ||
            IsNotEqual(endValue, Round(conversionOperator == ConversionOperator.Divide ? startValue / tmpCf : startValue * tmpCf, endDecimal)))
          return cf;
        cf = tmpCf;
        while (IsEqual(cf, tmpCf))
        {
          multiplier /= 10.0;
          // Candidates always round the original cfMax, not the last accepted cf. Once multiplier
          // falls below 1 they round to tens and beyond, and a zero candidate ends the search.
          tmpCf = Round(cfMax * multiplier, 0) / multiplier;
        }
      }
    }

    #endregion // Static methods
    #endregion // Public
  }
  #endregion // EstMath class
}
