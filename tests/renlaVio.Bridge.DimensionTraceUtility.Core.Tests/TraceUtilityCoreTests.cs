/*
 * Tests the .tsx trace reader and the unit conversion. Each reader test writes text to a temporary
 * .tsx file, loads it with a TsxFileReader over TsxDbContext.Instance, and checks what the
 * reader's getters return. One test streams a TraceCollection straight from a string instead. A
 * static constructor installs an empty service locator before any test runs, and a theory checks
 * the unit-description mapping in both directions, including how unknown text passes through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using Xunit;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Tests
{
    /// <summary>
    /// What runs under Mono: the .tsx reader and the unit mapping. The trace model, the in-memory
    /// and c-tree stores and the app data service hold WPF colours (PresentationCore), and
    /// TsxDbContext calls PresentationFramework, so those are compiled and followed, not run.
    /// </summary>
    public class TraceUtilityCoreTests
    {
        /// <summary>
        /// Runs once before the first test of the class, so the provider is in place whichever test
        /// runs first.
        /// </summary>
        static TraceUtilityCoreTests()
        {
            // The reader asks the locator for IReferenceDataService and only keeps it. That
            // interface returns a WPF Color, so no implementation loads here: the locator has none.
            ServiceLocator.SetLocatorProvider(() => new EmptyLocator());
        }

        /// <summary>
        /// Holds one of each block the reader keeps: a breakdown category with a default value, a
        /// layer, a bid code and a trace. WBS("1,A") ties the trace to category 1, value A. The
        /// Text field is comma-separated, uses an escaped comma inside "Door\\, single", and gives
        /// its folders as "Items|Doors".
        /// </summary>
        private const string Tsx = @"Brkdn {
Cat {
ID(""1"")
Desc(""Phase"")
MLen(10)
}
Dflt(""A,Alpha"")
}
Layer {
ID(""1"")
Desc(""Walls"")
}
BidCode {
Code(""B1"")
Desc(""Base bid"")
}
TraceAll {
Text(""2,1,0xFF,,5,3,0xFF0000,0,0,WN,0xFFFFFF,Door\\, single,1,0,,B1,Items|Doors,-1,-1,-255,110,65,0,0,0,0,0,0,0xff0000,116,0,1,0,0,0"")
WBS(""1,A"")
}
";

        [Fact]
        public void TsxFileReaderReadsTracesWbsCodesLayersAndBidCodes()
        {
            var file = WriteTsx(Tsx);
            var reader = new TsxFileReader(TsxDbContext.Instance);

            var result = reader.Load(file);

            Assert.True(result.Success);
            Assert.Equal((1, 1), (result.TotalItems, result.TotalWbs));
            // The standard database is named after the file, without the .tsx extension.
            Assert.Equal(Path.GetFileNameWithoutExtension(file), reader.CurrentStandardDatabase);
            var wbs = Assert.Single(reader.GetAllWbsCodes());
            Assert.Equal(("1", "Phase", "A"), (wbs.Id, wbs.Description, Assert.Single(wbs.Values).Name));
            Assert.Equal((1, "Walls"), (Assert.Single(reader.GetAllLayers()).ID, reader.GetAllLayers()[0].Desc));
            Assert.Equal("Base bid", Assert.Single(reader.GetBidCodeCollection()).Desc);
            Assert.Empty(reader.GetAllAssemblies());

            var item = (EstRowDataTsxItem)Assert.Single(reader.GetAllItems());
            Assert.Equal("Door, single", item.FullDescription);
            // The leading 2 in Text is the data type, which the reader labels as a Count
            // dimension.
            Assert.Equal(("Count", 2), (item.DimensionQuantity, item.DataType));
            Assert.Equal(("Walls", "B1", "0xFF"), (item.Layer, item.BidCode, item.PointColor));
            // The "|" separators become "/" paths. Items|Doors gives the folder Items/Doors, the
            // parent folder Doors, and a row parent id that wraps the path in ROWId_<...>.
            Assert.Equal(("Items/Doors", "Doors", "ROWId_<Items/Doors>"), (item.Folder, item.ParentFolder, item.RowParentId));
            var wbsDefault = Assert.Single(item.WbsDefaultCollection);
            Assert.Equal(("1", "Phase", "A"), (wbsDefault.Id, wbsDefault.Description, wbsDefault.Value));
            // Folders come deepest first under "ALL", and the trace hangs under its own folder row.
            var folders = reader.GetAllItemFolders();
            Assert.Equal(new[] { "ALL", "Doors", "Items" }, folders.Select(a => a.Description));
            // folders[1] is the Doors row. Its RowId equals the trace's RowParentId, and its
            // parent is the Items row.
            Assert.Equal((item.RowParentId, "ROWId_<Items>"), (folders[1].RowId, folders[1].RowParentId));
        }

        [Fact]
        public void CustomDataTypeCarriesItsVariableNameIntoTheTracesExtension()
        {
            // Data type 5 carries an extra field, Depth, right after it. The trace's extension id
            // 7 points at the StdExt block with ID 7, whose Num variable supplies the min, max and
            // increment.
            var file = WriteTsx(@"StdExt {
Desc(""Wall"")
ID(""7"")
Var {
UomLn(""LFt"")
Num {
Desc(""Height"")
Name(""Height"")
Min(""1"")
Max(""20"")
Incr(2)
}
}
}
TraceAll {
Text(""5,Depth,0,0xFF,,5,3,0xFF0000,0,0,WN,0xFFFFFF,Wall,,0,7,,Walls"")
}
");
            var reader = new TsxFileReader(TsxDbContext.Instance);
            reader.Load(file);

            // The variable name after type 5 does not shift the fields that follow it.
            var item = (EstRowDataTsxItem)Assert.Single(reader.GetAllItems());
            Assert.Equal(("Depth", "Wall", "Walls"), (item.DataType1, item.ExtensionName, item.Folder));
            var extension = Assert.Single(reader.GetAllExtensions());
            var height = extension.ExtensionVariableCollection[0];
            Assert.Equal(("number", "1", "20", 2), (height.Type, height.MinValue, height.MaxValue, height.IncrementKey));
            // Depth is named by the trace but not declared in the StdExt. It still appears among
            // the extension's variables, marked to be ignored.
            Assert.True(extension.ExtensionVariableCollection.Single(a => a.Name == "Depth").IgnoreExtensionVariable);
        }

        [Fact]
        public void TextVariableOfAnExtensionIsRead()
        {
            var file = WriteTsx("StdExt {\nDesc(\"Wall\")\nID(\"7\")\nVar {\nTxt {\nDesc(\"Finish\")\nName(\"Finish\")\n}\n}\n}\n");
            var reader = new TsxFileReader(TsxDbContext.Instance);
            reader.Load(file);

            var finish = Assert.Single(Assert.Single(reader.GetAllExtensions()).ExtensionVariableCollection);
            Assert.Equal(("Finish", "text"), (finish.Name, finish.Type));
        }

        [Fact]
        public void LoadFailsOnALayerWhoseIdIsNotANumber()
        {
            var file = WriteTsx("Layer {\nID(\"first\")\nDesc(\"Walls\")\n}\n");

            // Layer IDs are parsed as numbers. The FormatException escapes Load instead of turning
            // into a failed result.
            Assert.Throws<FormatException>(() => new TsxFileReader(TsxDbContext.Instance).Load(file));
        }

        [Fact]
        public void StdExtInsideABreakdownIsSkippedAndTheFileReadOn()
        {
            // The StdExt nested inside Brkdn is skipped as a whole. The Dflt after it still
            // reaches the category, and the Layer block after the breakdown still loads.
            var file = WriteTsx("Brkdn {\nCat {\nID(\"1\")\nDesc(\"Phase\")\n}\nStdExt {\nDesc(\"Wall\")\n}\nDflt(\"A,Alpha\")\n}\nLayer {\nID(\"1\")\nDesc(\"Walls\")\n}\n");
            var reader = new TsxFileReader(TsxDbContext.Instance);
            reader.Load(file);

            Assert.Equal("A", Assert.Single(Assert.Single(reader.GetAllWbsCodes()).Values).Name);
            Assert.Equal("Walls", Assert.Single(reader.GetAllLayers()).Desc);
        }

        [Fact]
        public void StandardTraceSkipsAnUnknownObjectAndTheNextTraceIsRead()
        {
            // As ReferenceDataService reads its embedded trace.tsx.
            string buffer = "TraceAll {\r\nText(\"2,1,0xFF,,5,3,0xFF0000,0,0,WN,0xFFFFFF,Door,1,0,,B1\")\r\nExtra {\r\nVal(1)\r\n}\r\nHelp(\"Doors\")\r\n}\r\nTraceAll {\r\nText(\"3,1,0xFF,,5,3,0xFF0000,0,0,WN,0xFFFFFF,Wall,1,0,,B1\")\r\n}\r\n".Replace("\r\n", "");
            var traceCollection = new TraceCollection();
            traceCollection.StreamIn(new renlaVio.Domain.RStringReader(ref buffer));

            Assert.Equal(new[] { ("Door", "Doors"), ("Wall", null) }, traceCollection.Items.Select(a => (a.Name, a.Help)));
        }

        [Theory]
        [InlineData("Square Feet", "AFt")]
        [InlineData("meters", "LMt")]
        [InlineData("Metric Tons", "WMt")]
        public void UnitConverterMapsDescriptionsToUnitCodesAndBack(string description, string unit)
        {
            Assert.Equal(unit, UnitConverter.GetExtensionVariableUnit(description));
            // The way back is compared ignoring case, so the mapping need not keep the
            // description's casing.
            Assert.Equal(description, UnitConverter.GetExtensionVariableDescription(unit), StringComparer.OrdinalIgnoreCase);
            // A description with no mapping comes back unchanged as the unit.
            Assert.Equal("Furlongs", UnitConverter.GetExtensionVariableUnit("Furlongs"));
        }

        private static string WriteTsx(string text)
        {
            // A unique name per call keeps the files of different tests apart. The reader later
            // reports this name, without the extension, as the database name.
            var file = Path.Combine(Path.GetTempPath(), "trace-" + Guid.NewGuid().ToString("N") + ".tsx");
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Answers every request with null or an empty sequence, so lookups do not throw but give
        /// the caller nothing.
        /// </summary>
        private class EmptyLocator : ServiceLocatorImplBase
        {
            protected override object DoGetInstance(Type serviceType, string key) => null;

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => Enumerable.Empty<object>();
        }
    }
}
