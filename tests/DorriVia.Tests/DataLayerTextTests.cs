using System;
using DorriVia.Data;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Jobs: the data layer's resource texts take the arguments their callers pass; a new
    /// standard database holds the sample variables its sample formulas use.
    /// </summary>
    public class DataLayerTextTests
    {
        [Fact]
        public void NewStandardDatabaseHasUserFieldNames()
        {
            var info = new StandardDBCreationInfo("Concrete2025");

            Assert.Equal(16, info.UserFieldNames.Names.Count);
            Assert.Equal(string.Empty, info.UserFieldNames.Names[15]);
        }

        [Fact]
        public void NewStandardDatabaseWithSamples_HoldsTheRoofSlopeVariableItsFormulasUse()
        {
            var info = new StandardDBCreationInfo("Concrete2025") { IncludeSampleFormulasAndVariables = true };

            var entities = info.GetEntities(null);

            Assert.Contains(entities, e => e is VariableEntity v && v.Name == "Roof slope (#:12)");
        }

        [Fact]
        public void ReadWithPropertyRejectsExpressionsItCannotReadWith()
        {
            var options = new EntityReadOptions();

            Assert.Throws<ArgumentException>(() => options.ReadWithProperty<EstimateItemEntity>(x => x.ToString()));
            Assert.Throws<ArgumentException>(() => options.ReadWithProperty<EstimateItemEntity>(x => x.Description));
        }
    }
}
