/*
 * Checks RUom conversion factors and unit lookups by abbreviation and by dimension, and RVar's
 * typed setters, getters, type changes and cross-type comparisons.
 */
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Domain.Tests
{
    public class UnitAndVariantTests
    {
        [Fact]
        public void UnitsConvertAndResolveByAbbreviationAndDimension()
        {
            // The factor multiplies a value in the first unit to give the second: 1 foot times 12
            // gives 12 inches.
            Assert.Equal(12.0, RUom.FactorGet(RUom.MeasUnit.LnFt, RUom.MeasUnit.LnIn));
            Assert.Equal(RUom.MeasUnit.SqMt, RUom.UomGet("AMt"));
            // An unknown abbreviation yields MeasUnit.Error rather than throwing.
            Assert.Equal(RUom.MeasUnit.Error, RUom.UomGet("nope"));
            // Moving to the area dimension keeps the measuring system: feet become square feet.
            Assert.Equal(RUom.MeasUnit.SqFt, RUom.UomGet(RUom.MeasUnit.LnFt, RUom.MeasDim.Area));
        }

        [Fact]
        public void AreaAndVolumeUnitsGiveTheirLengthUnit()
        {
            // Imperial area and volume units map to feet, and metric ones map to metres.
            Assert.Equal(RUom.MeasUnit.LnFt, RUom.UomLnGet(RUom.MeasUnit.Acre));
            Assert.Equal(RUom.MeasUnit.LnMt, RUom.UomLnGet(RUom.MeasUnit.Hect));
            Assert.Equal(RUom.MeasUnit.LnFt, RUom.UomLnGet(RUom.MeasUnit.CuGl));
            Assert.Equal(RUom.MeasUnit.LnMt, RUom.UomLnGet(RUom.MeasUnit.CuLt));
        }

        [Fact]
        public void PoundsConvertToMetricTons()
        {
            // 2204.62 lb times the factor is about 1 metric ton, checked to 4 decimals.
            Assert.Equal(1.0, 2204.62 * RUom.FactorGet(RUom.MeasUnit.WtLb, RUom.MeasUnit.WtMt), 4);
        }

        [Fact]
        public void VariantConvertsTypesAndComparesAcrossThem()
        {
            var text = new RVar();
            text.SetString("42.5");
            Assert.True(text.TypeChange(RVar.VarType.Double));
            Assert.Equal(42.5, text.GetDouble());

            var number = new RVar();
            number.SetDouble(40);
            // After TypeChange the text holds 42.5, so it ranks above 40 from either side.
            Assert.Equal(RVar.CmpResult.GT, text.Compare(number));
            Assert.Equal(RVar.CmpResult.LT, number.Compare(text));
        }

        [Fact]
        public void VariantGettersConvertAndBadTextNeitherThrows()
        {
            var flag = new RVar();
            flag.SetBoolean(true);
            Assert.Equal(1.0, flag.GetDouble());

            var number = new RVar();
            number.SetDouble(2);
            Assert.Equal("2", number.GetString());
            Assert.True(number.GetBoolean());

            var text = new RVar();
            text.SetString("abc");
            // Non-numeric text compared with a number neither throws nor ranks above it: the
            // number comes out GT.
            Assert.Equal(RVar.CmpResult.GT, number.Compare(text));

            // The C# literal is a, backslash, 1; the escape character is dropped, giving "a1".
            text.StringSetEsc("a\\1");
            Assert.Equal("a1", text.GetString());
        }
    }
}
