/*
 * Tests two model rules: a fill-column cache value cleared after a save stays cleared, and a merge
 * brings back a removed variable mapping with the newly read value.
 */
using System.Collections.ObjectModel;
using System.Linq;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.Core.Model;
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Bridge.Core.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ClearedManualFillValueStaysClearedAfterSave()
        {
            var pref = new ItemDetailPref();
            pref.AddFillColumnCacheEntry("Length", "12");
            // Streaming out between setting and clearing the value is the step under test: the
            // clear must hold even after a save.
            pref.StreamOut(new RStringWriter());
            pref.AddFillColumnCacheEntry("Length", null);

            Assert.False(pref.HasFillColumnCacheValue("Length"));
        }

        [Fact]
        public void RemovedMappingComesBackWithTheValueReadFromTheFile()
        {
            var stored = new Collection<VariableAssignment> { new VariableAssignment { ToVariableName = "Length", VariableValue = "12", VariableDisplayValue = "12" } };
            // Merging an empty collection stands for the mapping being removed. Merging Length = 5
            // afterwards must restore it with 5, and the display value must follow, not keep the
            // old "12".
            stored.Merge(new Collection<VariableAssignment>());
            stored.Merge(new Collection<VariableAssignment> { new VariableAssignment { ToVariableName = "Length", VariableValue = "5" } });

            var variable = stored.Single();
            Assert.Equal("5", variable.VariableValue);
            Assert.Equal("5", variable.GetVariableDisplayValue());
        }
    }
}
