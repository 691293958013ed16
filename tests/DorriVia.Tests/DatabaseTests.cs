/*
 * Tests ImportExportService.ReadExportDataKind on zip packages built in memory, and a DBManifest
 * round trip through XmlUtilities. Metadata builds an ImportExportMetadata from a version text and
 * item names, Item fills each entry with the same Estimate database fields, and Package writes the
 * result as one zip entry and rewinds the stream. The cases change the version, the item names and
 * whether Metadata.xml is present, to see which packages the reader accepts.
 */
using System.IO;
using System.Xml.Serialization;
using DorriVia.Database;
using DorriVia.ImportExport;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace DorriVia.Tests
{
    /// <summary>
    /// Jobs: read an export package's metadata, and the DB manifest XML.
    /// </summary>
    public class DatabaseTests
    {
        private static ImportExportItemMetadata Item(string name)
        {
            // Only the name differs between items, so the cases below vary nothing but the item
            // names.
            return new ImportExportItemMetadata { ContentItemName = name, DatabaseTypeText = "Estimate", DatabaseName = "Estimates" };
        }

        /// <summary>A zip package as an export writes it: Metadata.xml (left out when metadata is null).</summary>
        private static MemoryStream Package(ImportExportMetadata metadata)
        {
            var stream = new MemoryStream();
            // IsStreamOwner false lets disposing the zip writer finish the archive without closing
            // the MemoryStream, which is still read afterwards.
            using (var zip = new ZipOutputStream(stream) { IsStreamOwner = false })
            {
                // With null metadata the single entry gets another name, so the package has no
                // Metadata.xml; an empty metadata is still written into that entry.
                zip.PutNextEntry(new ZipEntry(metadata == null ? "Contents 0.xml" : "Metadata.xml"));
                new XmlSerializer(typeof(ImportExportMetadata)).Serialize(zip, metadata ?? new ImportExportMetadata());
                zip.CloseEntry();
            }

            stream.Position = 0;
            return stream;
        }

        private static ImportExportMetadata Metadata(string version, params string[] itemNames)
        {
            var metadata = new ImportExportMetadata { MetadataVersionText = version, Description = "Job 12" };
            foreach (var name in itemNames)
                metadata.Items.Add(Item(name));
            return metadata;
        }

        [Fact]
        public void ReadExportDataKind_EstimatePackage_IsEstimate()
        {
            using (var stream = Package(Metadata("1.0.0.2", "Contents 0.xml")))
            {
                Assert.Equal(ExportDataKind.Estimate, ImportExportService.ReadExportDataKind(stream));
                // The reader leaves the stream at position 0, so the caller can read the package
                // again from the start.
                Assert.Equal(0, stream.Position);
            }
        }

        [Theory]
        [InlineData(null)]
        [InlineData("1.0.0.1", "Contents 0.xml")]
        [InlineData("1.0.0.2", "")]
        [InlineData("1.0.0.2", "Contents 0.xml", "Contents 0.xml")]
        public void ReadExportDataKind_InvalidMetadata_ThrowsImportException(string version, params string[] itemNames)
        {
            using (var stream = Package(version == null ? null : Metadata(version, itemNames)))
            {
                Assert.Throws<ImportException>(() => ImportExportService.ReadExportDataKind(stream));
            }
        }

        [Fact]
        public void DBManifest_XmlRoundTrip()
        {
            // The three versions are the Standard, Estimate and address book database versions, in
            // the order the assertion below reads them back, followed by the locale id.
            var manifest = new DBManifest(new DBVersion("17.1.0.5"), new DBVersion("17.1.0.9"), new DBVersion("3.0.0.1"), "1033");
            var category = new DBManifestCategory("Commercial", "Packages.Commercial", true);
            category.DBManifests.Add(new DBManifestInfo { Name = "Concrete", SerialNumber = "SN-1", DefaultDatabaseName = "Concrete", Package = 2001, DatabaseType = (int)EstimatingDBKind.Standard, PackageFileName = "concrete.pkg" });
            manifest.DBManifestCategories.Add(category);

            var written = new MemoryStream();
            XmlUtilities.Serialize(written, manifest);
            // Reading from a new stream over the written bytes starts at position 0 without
            // rewinding written.
            var read = XmlUtilities.Deserialize<DBManifest>(new MemoryStream(written.ToArray()));

            Assert.Equal(new[] { manifest.StandardDBVersion, manifest.EstimateDBVersion, manifest.AddressBookDBVersion, "1033" }, new[] { read.StandardDBVersion, read.EstimateDBVersion, read.AddressBookDBVersion, read.LocaleId });
            var readCategory = Assert.Single(read.DBManifestCategories);
            Assert.Equal(("Commercial", "Packages.Commercial", true), (readCategory.Name, readCategory.Assembly, readCategory.IsInstallable));
            var info = Assert.Single(readCategory.DBManifests);
            Assert.Equal(("Concrete", "SN-1", 2001, (int)EstimatingDBKind.Standard, "concrete.pkg"), (info.Name, info.SerialNumber, info.Package, info.DatabaseType, info.PackageFileName));
        }
    }
}
