/*
 * Packs the contents of one or more database connections into a zip archive and reads them back.
 * Serialize walks the connections in order and has a caller-supplied callback fill a DataSet for
 * each one, holding a temporary estimate lock when the connection is an estimate. Each DataSet is
 * written with its schema as a numbered XML entry, and a metadata entry listing every item is
 * appended last. DeserializeMetadata and DeserializeDataSet scan the archive through
 * IterateZipEntries, which rewinds the stream afterwards so the same stream can be read more than
 * once; the validated metadata supplies the item names that locate the content entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using DorriVia.Data.SqlClient;
using DorriVia.Database.SqlClient;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Internal helper to serialize and deserialize imports and exports.
	/// </summary>
	internal static class ImportExportSerializer
	{
		#region Private constants

		/// <summary>
		/// Filled with the item's zero-based position, so the first item's entry is "Contents
		/// 0.xml".
		/// </summary>
		private const string DataSetContentEntryFormatName = @"Contents {0}.xml";

		private const string MetadataEntryName = @"Metadata.xml";
		#endregion

		#region Internal methods

		internal static void Serialize(string description, ICollection<ConnectionInfo> connectionsInfo, Stream destination,
			Action<System.Data.Common.DbConnection, ConnectionInfo, DataSet> fillDataSet)
		{
			if (connectionsInfo == null)
			{
				throw new ArgumentNullException("connectionsInfo");
			}
			if (destination == null)
			{
				throw new ArgumentNullException("destination");
			}
			if (fillDataSet == null)
			{
				throw new ArgumentNullException("fillDataSet");
			}

			// The login is read once, from the instance of the first connection only, before any
			// zip output is written.
			string loginName = ReadLoginName(connectionsInfo);

			using (ZipOutputStream stream = new ZipOutputStream(destination))
			{
				stream.IsStreamOwner = false; // stream is owned and disposed by caller
				// Zip64 extensions are not written, and level 9 is the strongest compression.
				stream.UseZip64 = UseZip64.Off;
				stream.SetLevel(9);

				// Items are added to this object as each connection is written, and the object is
				// serialized only after all content entries.
				ImportExportMetadata metadata = new ImportExportMetadata()
				{
					Description = description,
					ExportDate = DateTime.Now,
					ExportedFromMachineName = Environment.MachineName,
					UserName = loginName
				};

				EntityReadOptions readOptionsTemplate = new EntityReadOptions();

				using (SqlServiceStrategyFactory sqlFactory = new SqlServiceStrategyFactory())
				{
					foreach (ConnectionInfo connectionInfo in connectionsInfo)
					{
						using (DataSet decompressedDataSet = new DataSet())
						{
							decompressedDataSet.Locale = CultureInfo.InvariantCulture;
							decompressedDataSet.CaseSensitive = true;
							// Stays null for connections that are not estimates; a using block
							// accepts null, so such connections are filled without a lock.
							EstimateTemporaryLock exportLock = null;

							//use EstimateConnectionInfo where relevant - for locking purposes
							if((connectionInfo as EstimateConnectionInfo) != null)
							{
								EntityReadCacheSet simpleReportReadCaches = new EntityReadCacheSet((EstimateConnectionInfo)connectionInfo,
									readOptionsTemplate);

								exportLock = sqlFactory.CreateEstimateServiceStrategy((EstimateConnectionInfo)connectionInfo, readOptionsTemplate,
									simpleReportReadCaches).LockEstimateTemporarily(EstimateLockState.LockedToPreventModification);
							}

							// The lock covers only the filling of the DataSet, not the compression
							// and writing that follow.
							using (exportLock)
							{
								var sqlConnection = sqlFactory.
									GetOrCreateOpenConnection(connectionInfo);
								fillDataSet(sqlConnection, connectionInfo, decompressedDataSet);
							}

							// AddItemMetadata appends the item and derives the entry name from its
							// position, so the third connection is written as "Contents 2.xml".
							ZipEntry contentEntry = new ZipEntry(AddItemMetadata(connectionInfo, metadata).ContentItemName);
							contentEntry.DateTime = DateTime.Now;
							stream.PutNextEntry(contentEntry);
							// The schema is written with the data so a reader can rebuild the
							// tables without a predefined schema.
							decompressedDataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
							stream.CloseEntry();
						}
					}
				}

				// Readers locate this entry by name, so placing it after the content entries does
				// not affect reading.
				ZipEntry metadataEntry = new ZipEntry(ImportExportSerializer.MetadataEntryName);
				metadataEntry.DateTime = DateTime.Now;
				stream.PutNextEntry(metadataEntry);
				XmlSerializer serializer = new XmlSerializer(metadata.GetType());
				serializer.Serialize(stream, metadata);
				stream.CloseEntry();
			}
		}

		internal static void DeserializeDataSet(Stream source, ImportExportItemMetadata sourceItem, DataSet decompressedDataSet)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (decompressedDataSet == null)
			{
				throw new ArgumentNullException("decompressedDataSet");
			}

			// The callback's return value only stops the scan, so this flag records whether the
			// named entry was actually read.
			bool deserializedData = false;
			IterateZipEntries(source, (stream, entry) =>
			{
				bool result = entry.Name == sourceItem.ContentItemName && entry.IsFile;
				if (result)
				{
					decompressedDataSet.ReadXml(stream);
					deserializedData = true;
				}
				return result;
			});

			if (!deserializedData)
			{
				string message = Strings.ImportMissingItemContentExceptionMsg;
				throw new ImportException(string.Format(CultureInfo.CurrentCulture, message, sourceItem.ContentItemName));
			}

			// Commits the loaded rows as the DataSet's baseline state.
			decompressedDataSet.AcceptChanges();
		}

		internal static ImportExportMetadata DeserializeMetadata(Stream source)
		{
			ImportExportMetadata metadata = null;
			// If no entry is named Metadata.xml, metadata stays null and ValidateMetadata throws
			// an ImportException.
			IterateZipEntries(source, (stream, entry) =>
			{
				bool result = entry.Name == MetadataEntryName && entry.IsFile;
				if (result)
				{
					XmlSerializer serializer = new XmlSerializer(typeof(ImportExportMetadata));
					metadata = (ImportExportMetadata)serializer.Deserialize(stream);
				}
				return result;
			});
			ValidateMetadata(metadata);
			return metadata;
		}

		#endregion

		#region Private methods

		private static string ReadLoginName(IEnumerable<ConnectionInfo> connectionsInfo)
		{
			InstanceConnectionInfo instanceInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionsInfo.FirstOrDefault());
			if (instanceInfo == null)
			{
				return "<none>";
			}
			InstanceService instanceService = new InstanceService(instanceInfo);
			string result = instanceService.ReadLoginName();
			return result;
		}

		private static void ValidateMetadata(ImportExportMetadata metadata)
		{
			if (metadata == null)
			{
				throw new ImportException(Strings.ImportMetadataNullExceptionMsg);
			}

			// Only an exact version match is accepted; the message shows both versions with four
			// components.
			if (metadata.MetadataVersion != ImportExportMetadata.CurrentMetadataVersion)
			{
				string message = Strings.ImportMismatchMetadataVersionExceptionMsg;
				string exportedMetadata = metadata.MetadataVersion.ToString(4);
				string expectedMetadata = ImportExportMetadata.CurrentMetadataVersion.ToString(4);
				throw new ImportException(string.Format(CultureInfo.CurrentCulture, message, exportedMetadata, expectedMetadata));
			}

			// Every item needs a non-empty name that is unique, because DeserializeDataSet finds
			// content by name; two items both named "Contents 0.xml" are rejected.
			ISet<string> uniqueItemNames = new HashSet<string>();
			for (int i = 0; i < metadata.Items.Count; i++)
			{
				ImportExportItemMetadata item = metadata.Items[i];
				if (string.IsNullOrEmpty(item.ContentItemName))
				{
					string message = Strings.ImportEmptyItemNameExceptionMsg;
					throw new ImportException(string.Format(CultureInfo.CurrentCulture, message, i));
				}
				if (!uniqueItemNames.Add(item.ContentItemName))
				{
					string message = Strings.ImportDuplicateNameItemExceptionMsg;
					throw new ImportException(string.Format(CultureInfo.CurrentCulture, message, item.ContentItemName));
				}
			}
		}

		private static ImportExportItemMetadata AddItemMetadata(ConnectionInfo connectionInfo, ImportExportMetadata metadata)
		{
			//create metadata to add to the metadata object that will be serialized.
			ImportExportItemMetadata item = new ImportExportItemMetadata();

			// The count is taken before the add, so successive items are numbered 0, 1, 2 in the
			// order they are written.
			int index = metadata.Items.Count;
			item.ContentItemName = string.Format(CultureInfo.InvariantCulture, DataSetContentEntryFormatName, index);
			item.DataSchemaVersion = SqlDBEstimatingEnvironment.CurrentEstimateDBSchemaVersion;
			DBConnectionInfo dbInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo);
			InstanceConnectionInfo instanceInfo = dbInfo.InstanceConnectionInfo;
			item.ServerName = instanceInfo.Name;
			item.DatabaseName = dbInfo.Name;
			item.DatabaseTypeText = ConnectionInfoNavigator.GetDatabaseType(connectionInfo).ToString();
			EstimateConnectionInfo estimateInfo = connectionInfo as EstimateConnectionInfo;
			// Items from connections that are not estimates get an empty estimate name.
			item.EstimateName = estimateInfo == null ? string.Empty : estimateInfo.Name;

			metadata.Items.Add(item);
			return item;
		}

		/// <summary>
		/// Hands the callback the decompressed stream of each entry in archive order and stops at
		/// the first entry for which it returns true.
		/// </summary>
		private static void IterateZipEntries(Stream stream, Func<Stream, ZipEntry, bool> function)
		{
			long startPosition = stream.Position;
			try
			{
				using (ZipInputStream inputStream = new ZipInputStream(stream))
				{
					inputStream.IsStreamOwner = false; // stream is owned and disposed by caller

					ZipEntry entry;
					while ((entry = inputStream.GetNextEntry()) != null)
					{
						// Execute the function on the stream. If it returns true, return since we found what we wanted.
						if (function(inputStream, entry))
						{
							return;
						}
					}
				}
			}
			finally
			{
				// Runs on a normal end, on an early stop and on an exception, so the caller's
				// stream is always put back where scanning began; this needs a seekable stream.
				stream.Seek(startPosition, SeekOrigin.Begin);
			}
		}

		#endregion
	}
}
