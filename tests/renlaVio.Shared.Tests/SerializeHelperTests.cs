/*
 * Checks that a SerializableDataObject survives a round trip through SerializeHelper's byte
 * conversion, and that FormatStrUtility formats numbers as the cases below show.
 */
using System;
using renlaVio.Shared.Models;
using renlaVio.Shared.Utils;
using Xunit;

namespace renlaVio.Shared.Tests
{
    public class SerializeHelperTests
    {
        [Fact]
        public void DataObjectRoundTripsThroughBytes()
        {
            var item = new TakeoffObjectItem(Guid.NewGuid()) { Description = "Wall", ProjectId = "P1" };
            var data = new SerializableDataObject();
            data.SetData(item);

            // The round trip produces a separate object; GetData with the item's type returns what
            // SetData stored.
            var copy = (SerializableDataObject)SerializeHelper.ByteArrayToObject(SerializeHelper.ObjectToByteArray(data));
            var back = (TakeoffObjectItem)copy.GetData(typeof(TakeoffObjectItem));

            Assert.Equal(item.Id, back.Id);
            Assert.Equal("Wall", back.Description);
            Assert.Equal("P1", back.ProjectId);
        }

        [Fact]
        public void NumbersFormatInvariantAndRounded()
        {
            Assert.Equal("1.5", FormatStrUtility.DoubleToString(1.5));
            // 2.123456789 becomes "2.123", three decimals in this case.
            Assert.Equal("2.123", FormatStrUtility.DoubleToRoundedString(2.123456789));
        }
    }
}
