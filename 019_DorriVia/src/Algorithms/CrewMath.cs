/*
 * Converts crew prices and hours between a per-resource and a whole-crew basis, and between hourly
 * values and values per day, week or month. The crew conversions multiply or divide by the
 * resource count only when IsCrewUnit and the unit's type call for it. The time conversions scale
 * by the supplied hours per day, week or month. The price wrappers delegate to the hour methods
 * because a price per unit converts by the same factor.
 */
using DorriVia.Data;

namespace DorriVia.Algorithms
{
    internal static class CrewMath
    {
        /// <summary>
        /// Delegates to ConvertToCrewHours, so a price on a non-crew time unit is divided by the
        /// resource count.
        /// </summary>
        internal static double ConvertToAverageCrewPrice(this double price,
                                                         UnitEntity fromUnit,
                                                         double resourceCount,
                                                         CrewPricingMethod crewPricingMethod)
        {
            return ConvertToCrewHours(price, fromUnit, resourceCount, crewPricingMethod);
        }

        /// <summary>
        /// Delegates to ConvertToManHours, so a price on a crew unit is multiplied by the resource
        /// count.
        /// </summary>
        internal static double ConvertToTotalCrewPrice(double price,
                                                       UnitEntity fromUnit,
                                                       double resourceCount,
                                                       CrewPricingMethod crewPricingMethod)
        {
            return ConvertToManHours(price, fromUnit, resourceCount, crewPricingMethod);
        }

        internal static double ConvertToManHours(this double hours,
                                                 UnitEntity fromUnit,
                                                 double resourceCount,
                                                 CrewPricingMethod crewPricingMethod)
        {
            double retVal = hours;

            // The value passes through unchanged for a count of 0 or less, a count EstMath treats
            // as 1, a zero value, or a null or non-crew unit. Example: 8 crew hours with 3
            // resources gives 24.
            if (resourceCount > 0.0 
                && EstMath.IsNotEqual(resourceCount, 1.0)
                && EstMath.IsNotZero(hours) 
                && IsCrewUnit(fromUnit, crewPricingMethod))
            {
                retVal = hours * resourceCount;
            }

            return retVal;
        }

        internal static double ConvertToCrewHours(this double hours,
                                                  UnitEntity fromUnit,
                                                  double resourceCount,
                                                  CrewPricingMethod crewPricingMethod)
        {
            double retVal = hours;

            // This is the inverse case: only a time-type unit that is not a crew unit is divided.
            // Example: 24 hours over 3 resources gives 8, while a null unit, a count of 1 or zero
            // hours pass through.
            if (fromUnit != null 
                && resourceCount > 0.0 
                && EstMath.IsNotEqual(resourceCount, 1.0) 
                && EstMath.IsNotZero(hours) 
                && !IsCrewUnit(fromUnit, crewPricingMethod)
                && fromUnit.IsTimeType)
            {
                retVal = hours/resourceCount;
            }

            return retVal;
        }

        internal static bool IsCrewUnit(UnitEntity unit, CrewPricingMethod crewPricingMethod)
        {
            if (unit != null)
            {
                // Crew-time units always count, while common-time units count only under Total
                // pricing, so the same common-time unit flips between the multiply and divide
                // paths with the pricing method.
                if (unit.IsCrewTimeType || (unit.IsCommonTimeType && crewPricingMethod == CrewPricingMethod.Total))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This divides like hours to units: a price of 800 per day at 8 hours per day gives 100
        /// per hour.
        /// </summary>
        internal static double ConvertToPricePerHour(double pricePerUnit,
                                                     UnitEntity unit,
                                                     double hoursPerDay,
                                                     double hoursPerWeek,
                                                     double hoursPerMonth)
        {
            return ConvertFromHours(pricePerUnit, unit, hoursPerDay, hoursPerWeek, hoursPerMonth);
        }

        /// <summary>
        /// This multiplies like units to hours: 100 per hour at 40 hours per week gives 4000 per
        /// week.
        /// </summary>
        internal static double ConvertToPricePerUnit(this double pricePerHour,
                                                     UnitEntity unit,
                                                     double hoursPerDay,
                                                     double hoursPerWeek,
                                                     double hoursPerMonth)
        {
            return ConvertToHours(pricePerHour, unit, hoursPerDay, hoursPerWeek, hoursPerMonth);
        }

        internal static double ConvertFromHours(double hours,
                                                UnitEntity toUnit,
                                                double hoursPerDay,
                                                double hoursPerWeek,
                                                double hoursPerMonth)
        {
            // When no branch applies, as with a null unit or no matching type whose hours value is
            // positive, the result is 0 rather than the input.
            double retVal = 0D;
            if (toUnit != null)
            {
                if (toUnit.IsHourType)
                {
                    retVal = hours;
                }
                else if (toUnit.IsDayType
                         && hoursPerDay > 0d)
                {
                    retVal = hours/hoursPerDay;
                }
                else if (toUnit.IsWeekType
                         && hoursPerWeek > 0d)
                {
                    retVal = hours/hoursPerWeek;
                }
                else if (toUnit.IsMonthType
                         && hoursPerMonth > 0d)
                {
                    retVal = hours/hoursPerMonth;
                }
            }
            return retVal;
        }

        internal static double ConvertToHours(this double fromValue,
                                              UnitEntity fromUnit,
                                              double hoursPerDay,
                                              double hoursPerWeek,
                                              double hoursPerMonth)
        {
            // This has the same fallback to 0 as ConvertFromHours. Example: 2 days at 8 hours per
            // day gives 16.
            double retVal = 0D;
            if (fromUnit != null)
            {
                if (fromUnit.IsHourType)
                {
                    retVal = fromValue;
                }
                else if (fromUnit.IsDayType 
                         && hoursPerDay > 0d)
                {
                    retVal = fromValue*hoursPerDay;
                }
                else if (fromUnit.IsWeekType
                         && hoursPerWeek > 0d)
                {
                    retVal = fromValue * hoursPerWeek;
                }
                else if (fromUnit.IsMonthType
                         && hoursPerMonth > 0d)
                {
                    retVal = fromValue * hoursPerMonth;
                }
            }
            return retVal;
        }
    }
}
