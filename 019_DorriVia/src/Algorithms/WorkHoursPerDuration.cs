/*
 * Holds mutable hours per day, week and month; Create treats 0 as unset.
 */
namespace DorriVia.Algorithms
{
    internal sealed class WorkHoursPerDuration
    {
        public double HoursPerDay { get; set; }

        public double HoursPerWeek { get; set; }

        public double HoursPerMonth { get; set; }
    }
}
