/*
 * Tests the enum helpers that convert to and from single database characters and look enum values
 * up by their description text.
 */
using System;
using renlaVio.Bridge.Common;
using Xunit;

namespace renlaVio.Bridge.Common.Tests
{
    public class EnumHelperTests
    {
        [Fact]
        public void DatabaseCharactersRoundTrip()
        {
            // Converting each value to its character and back gives the same value.
            Assert.Equal(ResourceType.Assembly, ResourceType.Assembly.ToDbChar().GetResourceTypeFromDbChar());
            Assert.Equal(AssignmentHistoryType.Manual, AssignmentHistoryType.Manual.ToDbChar().GetAssignmentHistoryTypeFromDbChar());
        }

        [Fact]
        public void UnknownCharactersAndDescriptionsThrow()
        {
            // Unknown characters throw `ArgumentException` instead of falling back to a default.
            Assert.Throws<ArgumentException>(() => 'x'.GetResourceTypeFromDbChar());
            Assert.Throws<ArgumentException>(() => 'n'.GetAssignmentHistoryTypeFromDbChar());
            // A close but different wording of a description is refused.
            Assert.Throws<ArgumentException>(() => "Export and Delete".GetValueFromDescription<AssignmentHistoryExportOption>());
        }

        [Fact]
        public void DescriptionsMatchExactlyAndNamesIgnoreCase()
        {
            Assert.Equal(AssignmentHistoryExportOption.ExportAndDelete, "Export & Delete".GetValueFromDescription<AssignmentHistoryExportOption>());
            // " item " with spaces and lower case still resolves by name, while the description
            // lookup above needs the exact text.
            Assert.Equal(ResourceType.Item, " item ".GetValueFromDescription<ResourceType>());
        }
    }
}
