/*
 * Bundles a crew pricing method with hours per day, week and month. Create takes each hours value
 * from the rate table. Wherever that value is exactly 0, including when there is no rate table, it
 * falls back to the crew info's value.
 */
using System;
using DorriVia.Data;

namespace DorriVia.Algorithms
{
    internal sealed class WorkHoursCalculationInfo
    {
        internal WorkHoursCalculationInfo(CrewPricingMethod crewPricingMethod, WorkHoursPerDuration hoursPerDuration)
        {
            CrewPricingMethod = crewPricingMethod;
            // Rejecting null here means HoursPerDuration is never null.
            HoursPerDuration = hoursPerDuration ?? throw new ArgumentNullException(nameof(hoursPerDuration));
        }

        internal CrewPricingMethod CrewPricingMethod { get; }

        internal WorkHoursPerDuration HoursPerDuration { get; }

        internal static WorkHoursCalculationInfo Create(CrewInfoEntity crewInfo, RateTableEntity rateTable)
        {
            if (crewInfo == null)
            {
                throw new ArgumentNullException(nameof(crewInfo));
            }

            var hoursPerDuration = new WorkHoursPerDuration();

            // Start with the rates from the rate table, if there is one
            if (rateTable != null)
            {
                hoursPerDuration.HoursPerDay = rateTable.HoursPerDay;
                hoursPerDuration.HoursPerWeek = rateTable.HoursPerWeek;
                hoursPerDuration.HoursPerMonth = rateTable.HoursPerMonth;
            }

            // Fall back to the rates from the crew info where the rate table supplies none
            if (hoursPerDuration.HoursPerDay == 0d)
            {
                // Example: rate table 8, 0, 0 and crew info 10, 50, 200 give 8, 50, 200. A
                // negative rate table value is kept.
                hoursPerDuration.HoursPerDay = crewInfo.HoursPerDay;
            }

            if (hoursPerDuration.HoursPerWeek == 0d)
            {
                hoursPerDuration.HoursPerWeek = crewInfo.HoursPerWeek;
            }

            if (hoursPerDuration.HoursPerMonth == 0d)
            {
                hoursPerDuration.HoursPerMonth = crewInfo.HoursPerMonth;
            }

            // Values still 0 after the fallback stay 0, and CrewMath's time conversions return 0
            // for a period whose hours are 0.
            return new WorkHoursCalculationInfo(crewInfo.CrewPricingMethod, hoursPerDuration);
        }
    }
}
