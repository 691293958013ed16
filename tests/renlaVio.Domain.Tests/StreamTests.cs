/*
 * Exercises the text stream pair. RStrmTxtOut writes an object and its properties. RStrmTxtIn
 * reads them back one property at a time: MoveNext advances, GetPropertyId maps the property name
 * to an id through RKwdMap, and a Read call takes the value. Parse problems show up afterwards in
 * ErrorCount, Terminated and GetErrorNumber.
 */
using System.IO;
using renlaVio.Domain;
using Xunit;

namespace renlaVio.Domain.Tests
{
    public class StreamTests
    {
        /// <summary>
        /// Enum values double as keyword ids, so the switch cases match the RKwd entries.
        /// </summary>
        private enum Prop { Item, Name, Count, Price, Active }

        private static readonly RKwd[] Keywords =
        {
            new RKwd((int)Prop.Item, "Item"),
            new RKwd((int)Prop.Name, "Name"),
            new RKwd((int)Prop.Count, "Count"),
            new RKwd((int)Prop.Price, "Price"),
            new RKwd((int)Prop.Active, "Active"),
        };

        [Fact]
        public void WrittenPropertiesReadBackThroughTheKeywordMap()
        {
            string file = Path.GetTempFileName();
            var output = new RStrmTxtOut();
            Assert.True(output.Open(file));
            output.ObjectBegin("Item");
            // Embedded double quotes check that escaping survives the round trip.
            output.WriteString("Name", "Wall \"A\"");
            output.WriteInteger("Count", 3);
            output.WriteDouble("Price", 12.5, 2);
            output.WriteBoolean("Active", true);
            output.ObjectEnd();
            output.Close();

            var map = new RKwdMap(Keywords);
            var input = new RStrmTxtIn();
            Assert.True(input.Open(file));
            string name = null; int count = 0; double price = 0; bool active = false; bool item = false;
            // Loops until MoveNext returns false; ids that no case handles are passed over.
            while (input.MoveNext())
            {
                switch (input.GetPropertyId(map))
                {
                    // The "Item" entry is the object header, so IsObject should be true there.
                    case (int)Prop.Item: item = input.IsObject; break;
                    case (int)Prop.Name: name = input.ReadString(); break;
                    case (int)Prop.Count: count = input.ReadInteger(); break;
                    case (int)Prop.Price: price = input.ReadDouble(); break;
                    case (int)Prop.Active: active = input.ReadBoolean(); break;
                }
            }
            input.Close();
            File.Delete(file);

            // Read after Close, so the error count must still be available once the reader is
            // closed.
            Assert.Equal(0, input.ErrorCount);
            Assert.True(item);
            Assert.Equal("Wall \"A\"", name);
            Assert.Equal(3, count);
            Assert.Equal(12.5, price);
            Assert.True(active);
        }

        [Fact]
        public void ValuesKeepTheirParenthesesSuffixesAndContinuations()
        {
            string file = Path.GetTempFileName();
            // Traced through the reader: "(a+b)" keeps its parentheses as the value, "=" and ";"
            // are not part of it, the suffixes in "10u" and "2.5f" are dropped, the quoted
            // "ab\ncd" keeps its newline, and backslash-newline joins "wall" and "type".
            File.WriteAllText(file, "Name = (a+b);\nCount (10u) Price (2.5f)\nItem (\"ab\ncd\") Active (\"x\")\nName (wall\\\ntype)\n");
            var map = new RKwdMap(Keywords);
            var input = new RStrmTxtIn();
            Assert.True(input.Open(file));
            var values = new System.Collections.Generic.List<string>();
            while (input.MoveNext())
            {
                switch (input.GetPropertyId(map))
                {
                    case (int)Prop.Count: values.Add(input.ReadInteger().ToString()); break;
                    case (int)Prop.Price: values.Add(input.ReadDouble().ToString(System.Globalization.CultureInfo.InvariantCulture)); break;
                    // Name, Item and Active all land here and are read as text.
                    default: values.Add(input.PropertyName + "=" + input.ReadString()); break;
                }
            }
            input.Close();
            File.Delete(file);

            Assert.Equal(0, input.ErrorCount);
            Assert.Equal(new[] { "Name=(a+b)", "10", "2.5", "Item=ab\ncd", "Active=x", "Name=walltype" }, values);
        }

        [Fact]
        public void UnclosedQuoteStopsTheReaderWithAnError()
        {
            string file = Path.GetTempFileName();
            // The opening quote has no closing quote before the end of the file.
            File.WriteAllText(file, "Name \"no end\n");
            var input = new RStrmTxtIn();
            Assert.True(input.Open(file));
            // Drains the reader; the unclosed quote must end it with Terminated set.
            while (input.MoveNext()) { }
            input.Close();
            File.Delete(file);

            Assert.True(input.Terminated);
            Assert.Equal((int)RStrmIn.Error.UnclsDblQt, input.GetErrorNumber());
        }
    }
}
