/*
 * Checks the estimating arithmetic helpers with literal inputs: rounding, tolerant comparison of
 * doubles, back-calculation of a conversion factor, conversion between crew hours, man-hours and
 * time units, and when a conversion between two units applies. Every test calls static or
 * extension methods directly and builds its own units, so no state is shared.
 */
using DorriVia.Algorithms;
using DorriVia.Data;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: estimating arithmetic (EstMath, CrewMath, UnitConversionHelper).
    /// </summary>
    public class ArithmeticTests
    {
        [Fact]
        public void Round_MidpointGoesAwayFromZero()
        {
            // Midpoints round away from zero on both signs: 2.5 gives 3 and -2.5 gives -3.
            Assert.Equal(3.0, EstMath.Round(2.5, 0));
            Assert.Equal(-3.0, EstMath.Round(-2.5, 0));
            Assert.Equal(1.25, EstMath.Round(1.245, 2));
        }

        [Fact]
        public void CompareDoubles_IsRelative()
        {
            // 1e-16 relative difference counts as equal, 1e-13 does not.
            Assert.Equal(0, EstMath.CompareDoubles(1000, 1000 + 1e-13));
            // Here the gap is 1e-10, a relative difference of 1e-13, so the values differ and the
            // smaller first argument gives -1.
            Assert.Equal(-1, EstMath.CompareDoubles(1000, 1000.0000000001));
            Assert.Equal(1, EstMath.CompareDoubles(2, 1));
            // Plain == sees the classic sum error while IsEqual absorbs it; IsZero's threshold
            // lies between 1e-15 and 1e-13.
            Assert.True(0.1 + 0.2 == 0.30000000000000004);
            Assert.True((0.1 + 0.2).IsEqual(0.3));
            Assert.True(1e-15.IsZero());
            Assert.False(1e-13.IsZero());
        }

        [Fact]
        public void CompareDoubles_Absolute_ExactToleranceIsNotEqual()
        {
            // With an absolute tolerance of 0.1, a gap of 0.05 counts as equal; a gap of 0.5
            // against a tolerance of 0.5 does not.
            Assert.Equal(0, EstMath.CompareDoubles(1.0, 1.05, 0.1));
            Assert.Equal(-1, EstMath.CompareDoubles(1.0, 1.5, 0.5));
        }

        [Fact]
        public void BackCalculate_FindsShortestFactor()
        {
            // 3 times 2.5 gives 7.5, so the factor is 2.5; a zero first value gives 0 rather than
            // a division by zero; 1 divided by the factor must give 3, so the factor is one third,
            // expected as 0.3333.
            Assert.Equal(2.5, EstMath.BackCalculate(3, 7.5, 2, 4, ConversionOperator.Multiply, true));
            Assert.Equal(0, EstMath.BackCalculate(0, 7.5, 2, 4, ConversionOperator.Multiply, true));
            Assert.Equal(0.3333, EstMath.BackCalculate(1, 3, 2, 4, ConversionOperator.Divide, false));
        }

        [Fact]
        public void CrewMath_ManHoursAndCrewHours()
        {
            var crewHour = new UnitEntity("ch", UnitEntityType.CrewHour);
            var hour = new UnitEntity("hr", UnitEntityType.Hour);
            var manHour = new UnitEntity("mh", UnitEntityType.ManHour);

            // Under Average pricing, 8 crew hours times 3 workers gives 24 man-hours, and 24
            // man-hours divided by 3 gives back 8 crew hours further down.
            Assert.Equal(24, 8.0.ConvertToManHours(crewHour, 3, CrewPricingMethod.Average));
            // A count of one leaves the hours as they are.
            Assert.Equal(8, 8.0.ConvertToManHours(crewHour, 1, CrewPricingMethod.Average));
            // Common time units are crew units only under Total pricing.
            Assert.Equal(24, 8.0.ConvertToManHours(hour, 3, CrewPricingMethod.Total));
            Assert.Equal(8, 8.0.ConvertToManHours(hour, 3, CrewPricingMethod.Average));

            Assert.Equal(8, 24.0.ConvertToCrewHours(manHour, 3, CrewPricingMethod.Average));
            Assert.Equal(24, 24.0.ConvertToCrewHours(crewHour, 3, CrewPricingMethod.Average));
        }

        [Fact]
        public void CrewMath_HourConversions()
        {
            var day = new UnitEntity("day", UnitEntityType.Day);
            var week = new UnitEntity("wk", UnitEntityType.Week);
            var each = new UnitEntity("ea");

            // 40 hours at 8 per day are 5 days, 2 weeks at 40 per week are 80 hours, and 400 per
            // day over 8 hours is 50 per hour.
            Assert.Equal(5, CrewMath.ConvertFromHours(40, day, 8, 40, 160));
            Assert.Equal(80, 2.0.ConvertToHours(week, 8, 40, 160));
            Assert.Equal(50, CrewMath.ConvertToPricePerHour(400, day, 8, 40, 160));
            // A missing rate, a non-time unit or no unit gives 0.
            Assert.Equal(0, CrewMath.ConvertFromHours(40, day, 0, 40, 160));
            Assert.Equal(0, CrewMath.ConvertFromHours(40, each, 8, 40, 160));
            Assert.Equal(0, CrewMath.ConvertFromHours(40, null, 8, 40, 160));
        }

        [Fact]
        public void IsConversionApplicable()
        {
            var ft = new UnitEntity("ft");
            Assert.True(UnitConversionHelper.IsConversionApplicable(ft, new UnitEntity("lf")));
            // A name that differs only in case is treated as the same unit, so no conversion
            // applies; an empty or null target blocks conversion, while a null source does not.
            Assert.False(UnitConversionHelper.IsConversionApplicable(ft, new UnitEntity("FT")));
            Assert.False(UnitConversionHelper.IsConversionApplicable(ft, new UnitEntity("")));
            Assert.False(UnitConversionHelper.IsConversionApplicable(ft, null));
            Assert.True(UnitConversionHelper.IsConversionApplicable(null, new UnitEntity("lf")));
        }
    }
}
