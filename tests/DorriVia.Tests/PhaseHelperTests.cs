using DorriVia.Algorithms;
using DorriVia.Data;
using DorriVia.Data.EntityValues;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Job: an item's group phase is the group phase whose code comes last at or before the
    /// item's phase code.
    /// </summary>
    public class PhaseHelperTests
    {
        [Fact]
        public void ItemWithPunctuatedPhaseCode_GetsTheGroupPhaseJustBeforeIt()
        {
            var phases = new[]
            {
                new PhaseEntity(new PhaseValues { PhaseCode = "1000", IsGroup = true }, EntityState.Unchanged),
                new PhaseEntity(new PhaseValues { PhaseCode = "1-500", IsGroup = true }, EntityState.Unchanged),
            };
            var item = new StandardDBItemEntity(new StandardDBItemValues { PhaseCode = "1-700" }, EntityState.Unchanged);

            PhaseHelper.SetGroupPhase(phases, item);

            Assert.Equal("1-500", item.GroupPhaseCode);
        }
    }
}
