using System.Collections;

namespace Sage.IO
{
	using System;
	using System.IO;
	using System.Security.Cryptography;

	using Sage.Diagnostics;

	/// <summary>
	/// File contents from a file or path are read, by file type.
	/// </summary>
	public class FileContentsReader : IDataStreamProvider
	{
		private readonly FileContentsReaderInfo info;
		private readonly SortedList streamCache;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileContentsReader"/> class.
		/// </summary>
		/// <param name="file">The source file to read – must exist and must not be a directory, valid file with the proper permissions.</param>
		public FileContentsReader(string file)
		{
			this.info = new FileContentsReaderInfo(file);
			if (this.info.CacheFileStream)
			{
				this.streamCache = new SortedList();
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FileContentsReader"/> class.
		/// </summary>
		/// <param name="info">The <see cref="FileContentsReaderInfo"/> that describes the file to be read.</param>
		public FileContentsReader(FileContentsReaderInfo info)
		{
			this.info = info;
			// With a null info no cache is made, and caching stays off unless CacheFileStream is
			// true.
			if (this.info?.CacheFileStream == true)
			{
				this.streamCache = new SortedList();
			}
		}

		/// <summary>
		/// Occurs immediately before data reading begins, giving the chance to inhibit reading for the data source or to cancel all further data source reads.
		/// </summary>
		public event BeforeDataReadEventArgs.BeforeDataReadEventHandler BeforeDataRead;

		/// <summary>
		/// Occurs after each data source is read, giving the chance to take action on the raw data obtained.
		/// </summary>
		public event DataReadEventArgs.DataReadEventHandler DataRead;

		/// <summary>
		/// Notifies subscribers than another data source has been added to the collection of items that can be read from this provider.
		/// </summary>
		public event DataSourceEventHandler DataSourceAdded;

		/// <summary>
		/// Notifies subscribers when another data source has been deleted from the collection of items that can be read from this provider.
		/// </summary>
		public event DataSourceEventHandler DataSourceDeleted;

		/// <summary>
		/// Gets a list of the unique identifiers from the stream cache.
		/// </summary>
		public ICollection CachedDataSourceIds
		{
			get
			{
				// When caching is off this returns null, not an empty collection.
				ICollection streams = null;
				if (this.streamCache != null)
				{
					streams = this.streamCache.Keys;
				}

				return streams;
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="Stream"/>s from the stream cache.
		/// </summary>
		public ICollection CachedDataStreams
		{
			get
			{
				ICollection streams = null;
				if (this.streamCache != null)
				{
					streams = this.streamCache.Values;
				}

				return streams;
			}
		}

		/// <summary>
		/// Read the file from which this stream provider was instantiated.
		/// </summary>
		public void Read()
		{
			// Every Read empties the cache first, so only the target file read here stays cached
			// afterwards.
			this.ClearStreamCache();

			// Extensions are compared ignoring case, and Path.GetExtension keeps the leading dot,
			// so configured extensions need the dot too. The unencrypted check runs first and wins
			// if both extensions are equal. A file matching neither extension raises no events and
			// is not read.
			if (this.info.ProcessUnEncryptedFiles && string.Compare(Path.GetExtension(this.info.TargetFile), this.info.UnEncryptedFileExtension, true) == 0)
			{
				var args = new BeforeDataReadEventArgs(this.info.TargetFile);
				this.ReadFile(args);
			}
			else if (this.info.ProcessEncryptedFiles && string.Compare(Path.GetExtension(this.info.TargetFile), this.info.EncryptedFileExtension, true) == 0)
			{
				var args = new BeforeDataReadEventArgs(this.info.TargetFile);
				this.ReadFile(args);
			}
		}

		/// <summary>
		/// Returns the contents of the file specified by the <paramref name="dataSourceId"/> in a <see cref="Stream"/> to the caller (if caching is enabled, this method will either return the cached <see cref="Stream"/> or if the <see cref="Stream"/> is not cached, read and cache it first).  In this current implementation the <paramref name="dataSourceId"/> is analagous to the fully qualified name of the file to read and must be an absolute path.
		/// </summary>
		/// <param name="dataSourceId">The fully qualified file name to read.</param>
		/// <returns>The file's contents in a <see cref="Stream"/>.</returns>
		public Stream ReadDataStream(string dataSourceId)
		{
			// No extension filter applies here, so any file is read. Decryption is still decided
			// by the extension in ReadFileStream.
			var beforeDataReadEventArgs = new BeforeDataReadEventArgs(dataSourceId);
			return this.ReadFile(beforeDataReadEventArgs);
		}

		/// <summary>
		/// Clear the stream cache.
		/// </summary>
		public void ClearStreamCache()
		{
			this.streamCache?.Clear();
		}

		/// <summary>
		/// Returns the <see cref="Stream"/> contents of the file specified by the <paramref name="dataSourceId"/> from the stream cache, or <b>null</b> if the item specified is not in the cache.
		/// </summary>
		/// <param name="dataSourceId">The identifier for the item that was cached.</param>
		/// <returns>A <see cref="Stream"/>, or <b>null</b>.</returns>
		public Stream GetCachedDataStream(string dataSourceId)
		{
			ArgumentValidator.ValidateNonEmptyString(dataSourceId, "dataSourceId", this.GetType().Name);

			Stream streamCacheItem = null;
			if (this.streamCache != null && this.streamCache.Contains(dataSourceId))
			{
				// The cache only ever holds non-null streams produced by ReadFileStream.
				streamCacheItem = (Stream)this.streamCache[dataSourceId];
			}

			return streamCacheItem;
		}

		/// <summary>
		/// Remove the <see cref="Stream"/> specified by the <paramref name="dataSourceId"/> from the stream cache.
		/// </summary>
		/// <param name="dataSourceId">The identifier for the item that was cached.</param>
		public void RemoveCachedDataStream(string dataSourceId)
		{
			ArgumentValidator.ValidateNonEmptyString(dataSourceId, "dataSourceId", this.GetType().Name);

			if (this.streamCache != null && this.streamCache.Contains(dataSourceId))
			{
				this.streamCache.Remove(dataSourceId);
			}
		}

		/// <summary>
		/// Execute the process of reading data from the specified file.
		/// </summary>
		/// <param name="args"><see cref="BeforeDataReadEventArgs"/>.</param>
		/// <returns>A <see cref="Stream"/> containing the data read.</returns>
		private Stream ReadFile(BeforeDataReadEventArgs args)
		{
			Stream returnStream = null;

			// Give subscribers a chance to perform custom processing
			if (this.BeforeDataRead != null)
			{
				this.BeforeDataRead(this, args);
			}

			// Either flag leaves the file unread, so null is returned and nothing is cached.
			if (!args.CancelAllRemainingDataSourceReads && !args.SkipThisDataSource)
			{
				returnStream = this.ReadFileStream(args.DataSourceId);

				// Cache the stream read if needed.
				if (this.streamCache != null)
				{
					if (this.streamCache.Contains(args.DataSourceId))
					{
						// The previous cached stream is replaced without being closed.
						this.streamCache[args.DataSourceId] = returnStream;
					}
					else
					{
						this.streamCache.Add(args.DataSourceId, returnStream);
					}
				}
			}

			return returnStream;
		}

		// ReadFileStream reads the specified file into a memory stream, processing
		// it based on the file's extension.  If the file name ends with the encrypted
		// file extension then the file will be decrypted.
		private Stream ReadFileStream(string filePath)
		{
			ArgumentValidator.ValidateNonEmptyString(filePath, "filePath", this.GetType().Name);

			// Load up file contents.
			var fileContents = this.ReadBytes(filePath);

			// if this is an encrypted file then decrypt it.
			if (Path.GetExtension(filePath).ToLower() == Path.GetExtension(this.info.EncryptedFileExtension))
			{
				fileContents = this.Crypto(fileContents, EncryptionAction.Decrypt);
			}

			// This one MemoryStream instance goes to DataRead subscribers, to the cache and to the
			// caller. Any reads by one party move the position the others see.
			var returnStream = new MemoryStream(fileContents, 0, fileContents.Length);

			// let subscribers know that the stream is ready for processing
			this.OnFileRead(filePath, returnStream, fileContents.Length);

			return returnStream;
		}

		private byte[] ReadBytes(string path)
		{
			var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
			var bytesReader = new BinaryReader(fileStream);

			// Load up file contents.
			var fileContents = bytesReader.ReadBytes((int)fileStream.Length);

			// Close and release references
			bytesReader.Close();
			fileStream.Close();

			return fileContents;
		}

		private byte[] Crypto(byte[] data, EncryptionAction action)
		{
			byte[] desKey = { 1, 2, 3, 4, 5, 6, 7, 8 };
			byte[] desVector = { 8, 7, 6, 5, 4, 3, 2, 1 };

			using (DES des = DES.Create())
			{
				using (ICryptoTransform descrypt = action == EncryptionAction.Encrypt ? des.CreateEncryptor(desKey, desVector) : des.CreateDecryptor(desKey, desVector))
				{
					// The whole buffer is transformed in one call. With the default padding, 20
					// plaintext bytes become 24 ciphertext bytes and decrypt back to 20. Input
					// that is not a multiple of 8 bytes, or has bad padding, throws
					// CryptographicException.
					return descrypt.TransformFinalBlock(data, 0, data.Length);
				}
			}
		}

		private void OnFileRead(string file, Stream fileStream, int streamSize)
		{
			if (this.DataRead != null)
			{
				this.DataRead(this, new DataReadEventArgs(file, fileStream, streamSize));
			}
		}

		private void OnFileAdded(object sender, FileSystemEventArgs args)
		{
			if (this.info.CacheFileStream)
			{
				// The file is read and cached before DataSourceAdded fires, so subscribers can
				// fetch it from the cache. BeforeDataRead and DataRead also fire first.
				this.ReadDataStream(args.FullPath);
			}

			this.DataSourceAdded?.Invoke(this, new DataSourceEventArgs(args.FullPath));
		}

		private void OnFileDeleted(object sender, FileSystemEventArgs args)
		{
			if (this.info.CacheFileStream)
			{
				// The cache entry is removed before subscribers hear of the deletion. The stream
				// itself is not closed.
				this.RemoveCachedDataStream(args.FullPath);
			}

			this.DataSourceDeleted?.Invoke(this, new DataSourceEventArgs(args.FullPath));
		}

		/// <summary>
		/// The mode of operation when crypting data.
		/// </summary>
		private enum EncryptionAction
		{
			/// <summary>
			/// Instructs a routine to encrypt data.
			/// </summary>
			Encrypt,

			/// <summary>
			/// Instructs a routine to decrypt data.
			/// </summary>
			Decrypt
		}
	}
}
