/*
 * Packs data sets from one or more database connections into a zip archive and reads them back.
 * Serialize fills one DataSet per connection through the caller's callback and writes each set as
 * a numbered XML entry with its schema. It also records a matching item in the metadata, which is
 * written last as its own entry. On import, DeserializeMetadata reads and validates that metadata
 * entry, and DeserializeDataSet loads the entry an item names. Both scan the same source through
 * IterateZipEntries, which rewinds the stream after each scan so either can be called repeatedly
 * in any order.
 */
using ICSharpCode.SharpZipLib.Zip;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SQL = System.Data.SqlClient;

namespace DorriVia.ImportExport
{
    internal static class ImportExportSerializer
    {
        private const string DataSetContentEntryFormatName = "Contents {0}.xml";
        private const string MetadataEntryName = "Metadata.xml";

        internal static void Serialize(string description, IList<ConnectionInfo> connectionsInfo, Stream destination, Action<DbConnection, int, DataSet> fillDataSet)
        {
            if (connectionsInfo == null)
            {
                throw new ArgumentNullException(nameof (connectionsInfo));
            }

            if (destination == null)
            {
                throw new ArgumentNullException(nameof (destination));
            }

            if (fillDataSet == null)
            {
                throw new ArgumentNullException(nameof (fillDataSet));
            }

            // The login name comes only from the instance of the first connection, and it is read
            // before the archive is opened.
            string loginName = ReadLoginName(connectionsInfo);

            // IsStreamOwner false leaves the destination open after the zip stream is disposed, so
            // the caller still owns it; Zip64 lets entries and archives grow past the classic 4 GB
            // limits.
            using (ZipOutputStream outputStream = new ZipOutputStream(destination) { IsStreamOwner = false, UseZip64 = UseZip64.On })
            {
                // Level 9 is the strongest deflate setting, which trades speed for size.
                outputStream.SetLevel(9);

                ImportExportMetadata metadata = new ImportExportMetadata
                {
                    Description = description,
                    ExportDate = DateTime.Now,
                    ExportedFromMachineName = Environment.MachineName,
                    UserName = loginName
                };

                EntityReadOptions readOptions = new EntityReadOptions();

                // One factory serves every connection in the loop and is disposed after all data
                // sets are written.
                using (SqlServiceStrategyFactory strategyFactory = new SqlServiceStrategyFactory())
                {
                    for (int connectionInfoIndex = 0; connectionInfoIndex < connectionsInfo.Count; connectionInfoIndex++)
                    {
                        ConnectionInfo connectionInfo = connectionsInfo[connectionInfoIndex];

                        using (DataSet dataSet = new DataSet())
                        {
                            // Invariant locale and case-sensitive comparison keep the data set's
                            // behaviour independent of the exporting machine's culture.
                            dataSet.Locale = CultureInfo.InvariantCulture;
                            dataSet.CaseSensitive = true;

                            EstimateTemporaryLock estimateLock = null;

                            // For an estimate connection, the estimate is locked against
                            // modification while the callback reads it, so the exported data stays
                            // consistent; other connections leave the lock null.
                            if (connectionInfo is EstimateConnectionInfo dbEstimateConnectionInfo)
                            {
                                EntityReadCacheSet readCacheSet = new EntityReadCacheSet(dbEstimateConnectionInfo, readOptions);

                                IEstimateServiceStrategy estimateStrategy = strategyFactory.CreateEstimateServiceStrategy(dbEstimateConnectionInfo, readOptions, readCacheSet);
                                estimateLock = estimateStrategy.LockEstimateTemporarily(EstimateLockState.LockedToPreventModification);
                            }

                            // A using on null is allowed and does nothing, and the lock is
                            // released as soon as the callback returns, before the XML is
                            // compressed.
                            using (estimateLock)
                            {
                                SQL.SqlConnection sqlConnection = strategyFactory.GetOrCreateOpenConnection(connectionInfo);
                                // The callback receives the open connection, that connection's
                                // position in the list and the empty data set to fill.
                                fillDataSet(sqlConnection, connectionInfoIndex, dataSet);
                            }

                            // Add the item to the zip file we are building
                            ZipEntry itemZipEntry = new ZipEntry(AddItemMetadata(connectionInfo, metadata).ContentItemName) { DateTime = DateTime.Now };
                            // AddItemMetadata runs in the entry constructor above, so each entry
                            // name comes from the item count before the add. The first connection
                            // therefore becomes "Contents 0.xml" and the second "Contents 1.xml",
                            // matching the loop index.
                            outputStream.PutNextEntry(itemZipEntry);

                            // WriteSchema embeds the table definitions, so the reader can rebuild
                            // columns and types without a separate schema.
                            dataSet.WriteXml(outputStream, XmlWriteMode.WriteSchema);
                            outputStream.CloseEntry();
                        }
                    }
                }

                // Now add the metadata file
                ZipEntry zipEntry = new ZipEntry(MetadataEntryName) { DateTime = DateTime.Now };
                // The metadata goes last because its item list is complete only after the loop.
                outputStream.PutNextEntry(zipEntry);

                XmlSerializer serializer = new XmlSerializer(metadata.GetType());
                serializer.Serialize(outputStream, metadata);

                outputStream.CloseEntry();
            }
        }

        internal static void DeserializeDataSet(Stream source, ImportExportItemMetadata sourceItem, DataSet decompressedDataSet)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof (source));
            }

            if (decompressedDataSet == null)
            {
                throw new ArgumentNullException(nameof (decompressedDataSet));
            }

            bool deserializedData = false;

            IterateZipEntries(source, (stream, entry) =>
            {
                // The callback returns true once the named file entry has been read, which stops
                // the scan; directory entries with the same name are passed over.
                bool entryIsComplete = entry.Name == sourceItem.ContentItemName && entry.IsFile;
                if (entryIsComplete)
                {
                    decompressedDataSet.ReadXml(stream);
                    deserializedData = true;
                }

                return entryIsComplete;
            });

            // If no entry matches, the archive lacks content that its metadata lists, and this is
            // an import error.
            if (!deserializedData)
            {
                string exceptionMessage = Strings.ImportMissingItemContentExceptionMsg;
                throw new ImportException(string.Format(CultureInfo.CurrentCulture, exceptionMessage, sourceItem.ContentItemName));
            }

            // We want to back out any changes made to the data set by ADO.NET while reading the XML serialized text.
            decompressedDataSet.AcceptChanges();
        }

        internal static ImportExportMetadata DeserializeMetadata(Stream source)
        {
            // The value stays null when no metadata entry exists, and ValidateMetadata then
            // rejects it.
            ImportExportMetadata metadata = null;

            IterateZipEntries(source, (stream, entry) =>
            {
                bool entryFound = entry.Name == MetadataEntryName && entry.IsFile;
                if (entryFound)
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportExportMetadata));

                    // Tells the XML reader not to resolve any external resources
                    XmlReaderSettings xmlReaderSettings = new XmlReaderSettings { XmlResolver = null };
                    XmlReader xmlReader = XmlReader.Create(stream, xmlReaderSettings);

                    // Only the first entry named Metadata.xml is read, because the scan stops
                    // there.
                    metadata = (ImportExportMetadata)serializer.Deserialize(xmlReader);
                }

                return entryFound;
            });

            ValidateMetadata(metadata);
            return metadata;
        }

        private static string ReadLoginName(IEnumerable<ConnectionInfo> connectionsInfo)
        {
            InstanceConnectionInfo instanceConnectionInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionsInfo.FirstOrDefault());
            if (instanceConnectionInfo == null)
            {
                return "<none>";
            }

            InstanceService instanceStrategy = new InstanceService(instanceConnectionInfo);
            return instanceStrategy.ReadLoginName();
        }

        private static void ValidateMetadata(ImportExportMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ImportException(Strings.ImportMetadataNullExceptionMsg);
            }

            // Any version other than the current one is refused, older and newer alike.
            if (metadata.MetadataVersion != ImportExportMetadata.CurrentMetadataVersion)
            {
                string exceptionMessage = Strings.ImportMismatchMetadataVersionExceptionMsg;
                // The message receives the archive's version first and the current version second,
                // each formatted with all four components.
                string currentMetadataVersion = metadata.MetadataVersion.ToString(4);
                string sourceMetadataVersion = ImportExportMetadata.CurrentMetadataVersion.ToString(4);
                throw new ImportException(string.Format(CultureInfo.CurrentCulture, exceptionMessage, currentMetadataVersion, sourceMetadataVersion));
            }

            // Names are checked in item order using the default, case-sensitive string comparer.
            HashSet<string> allItemNames = new HashSet<string>();

            for (int itemIndex = 0; itemIndex < metadata.Items.Count; itemIndex++)
            {
                ImportExportItemMetadata item = metadata.Items[itemIndex];

                if (string.IsNullOrEmpty(item.ContentItemName))
                {
                    string exceptionMessage = Strings.ImportEmptyItemNameExceptionMsg;
                    // The message reports the zero-based index of the item whose name is empty.
                    throw new ImportException(string.Format(CultureInfo.CurrentCulture, exceptionMessage, itemIndex));
                }

                // HashSet.Add returns false for a name already seen, so the second of two equal
                // names is the one reported.
                bool noDuplicates = allItemNames.Add(item.ContentItemName);
                if (!noDuplicates)
                {
                    string exceptionMessage = Strings.ImportDuplicateNameItemExceptionMsg;
                    throw new ImportException(string.Format(CultureInfo.CurrentCulture, exceptionMessage, item.ContentItemName));
                }
            }
        }

        private static ImportExportItemMetadata AddItemMetadata(ConnectionInfo connectionInfo, ImportExportMetadata metadata)
        {
            ImportExportItemMetadata item = new ImportExportItemMetadata();

            // The current item count is the new item's zero-based index, so names stay unique as
            // long as items are added only here.
            int itemIndex = metadata.Items.Count;
            item.ContentItemName = string.Format(CultureInfo.InvariantCulture, DataSetContentEntryFormatName, itemIndex);
            // The schema version recorded is the one this program currently expects for the
            // connection's database type.
            item.DataSchemaVersion = Database.SqlDBEstimatingEnvironment.GetCurrentDBSchemaVersion(ConnectionInfoNavigator.GetDatabaseType(connectionInfo));

            DBConnectionInfo dbConnection = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo);

            InstanceConnectionInfo instanceConnectionInfo = dbConnection.InstanceConnectionInfo;
            item.ServerName = instanceConnectionInfo.Name;
            item.DatabaseName = dbConnection.Name;
            item.DatabaseTypeText = ConnectionInfoNavigator.GetDatabaseType(connectionInfo).ToString();

            EstimateConnectionInfo dbEstimateConnectionInfo = connectionInfo as EstimateConnectionInfo;
            // Connections that are not estimates get an empty estimate name and no branch names.
            item.EstimateName = dbEstimateConnectionInfo == null ? string.Empty : dbEstimateConnectionInfo.Name;

            if (dbEstimateConnectionInfo != null)
            {
                EstimateDBService estimateStrategy = new EstimateDBService(dbEstimateConnectionInfo.DBConnectionInfo);
                EstimateInfo estimateInfo = estimateStrategy.ReadEstimateInfoInternal(dbEstimateConnectionInfo.Identity);
                item.SerializeBranchNames = BranchEntity.GetBranchNames(estimateInfo?.Branch, false).ToArray();
            }

            // Adding the item to the metadata here advances the index used for the next entry
            // name.
            metadata.Items.Add(item);

            return item;
        }

        private static void IterateZipEntries(Stream stream, Func<Stream, ZipEntry, bool> function)
        {
            // The start position is saved so the finally block can return to it, which means the
            // source must support Position and Seek.
            long streamStartPosition = stream.Position;
            try
            {
                // Not owning the stream keeps the caller's source open after the zip reader is
                // disposed.
                using (ZipInputStream zipStream = new ZipInputStream(stream) { IsStreamOwner = false })
                {
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        // The callback reads the current entry's data from zipStream; returning
                        // true ends the scan, and false moves on to the next entry.
                        bool keepSearching = function(zipStream, entry);
                        if (keepSearching)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Reset the stream position so that it can be used again.
                stream.Seek(streamStartPosition, SeekOrigin.Begin);
            }
        }
    }
}
