/*
 * Builds and unpacks password-protected database package archives. Create zips a SQL script and
 * its embedded manifest into one archive. Extract unzips an archive from a file, a stream or a
 * resource inside a library DLL, then returns the embedded manifest read from the destination
 * folder. Create and Extract derive the archive password the same way through a native call, so
 * archives made here can be opened here. Server authentication is set up in the constructor,
 * checked at the start of Create and of Extract(Stream, string), and disposed by Dispose.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Sage;
using Sage.IO;
using DorriVia.Licensing;
using DorriVia.Licensing.Internal;
using DorriVia.Resources;

namespace DorriVia.Database
{
	internal sealed class DBPackageTool : IDisposable
	{
		#region Members

		/// <summary>
		/// Capacity of the StringBuilder the native call writes the archive password into, also
		/// passed to that call as its size limit.
		/// </summary>
		const int BufferSize = 100;

		private bool disposed = false;
        /// <summary>
        /// Field initializers run before the constructor body, so Setup has a server object to work
        /// on.
        /// </summary>
        private readonly ServerAuthentication serverAuthentication = ServerAuthentication.BuildSqlDBPackagerServer(); 
		#endregion

		#region Constructors

		public DBPackageTool()
        { 
			//This authenticates with the server on object construction. 
			serverAuthentication.Setup(); 
		}
		
		#endregion

		#region Properties

		private static string CurrentUsername
		{
			get
			{
				string username;
				if (!string.IsNullOrEmpty(Environment.UserDomainName))
				{
					// Joins domain and user with a backslash, so domain "CORP" and user "ann" give
					// CORP\ann; with no domain, only the user name is used.
					username = string.Format(CultureInfo.CurrentCulture, @"{0}\{1}", Environment.UserDomainName, Environment.UserName);
				}
				else
				{
					username = Environment.UserName;
				}
				return username;
			}
		}

		#endregion

		#region Methods

		public void Dispose()
		{
			// After the first call, further calls do nothing.
			if (disposed)
			{
				return;
			}

			if (serverAuthentication != null)
			{
				serverAuthentication.Dispose();
			}

			this.disposed = true;
		}

		public void Create(string fullPathSqlScript, string fullPathEmbeddedDatabaseManifest, DBVersion databaseVersion, string fullPathPackage)
		{
			// This authenticates the caller with the server.
			serverAuthentication.AuthenticateClient();
			// Empty strings are rejected with ArgumentNullException, the same as null.
			if (string.IsNullOrEmpty(fullPathSqlScript))
			{
				throw new System.ArgumentNullException("fullPathSqlScript");
			}

			if (string.IsNullOrEmpty(fullPathEmbeddedDatabaseManifest))
			{
				throw new System.ArgumentNullException("fullPathEmbeddedDatabaseManifest");
			}

			if (databaseVersion == null)
			{
				throw new System.ArgumentNullException("databaseVersion");
			}

			if (string.IsNullOrEmpty(fullPathPackage))
			{
				throw new System.ArgumentNullException("fullPathPackage");
			}

			// Both input files must exist before the archive is started, and a missing one is
			// reported by its path.
			if (!System.IO.File.Exists(fullPathSqlScript))
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabasePackageEntryFileNotFound, fullPathSqlScript));
			}

			if (!System.IO.File.Exists(fullPathEmbeddedDatabaseManifest))
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabasePackageEntryFileNotFound, fullPathEmbeddedDatabaseManifest));
			}

			var notEH = new StringBuilder(BufferSize);
			// Same password derivation as in Extract; changing only one side produces archives
			// that the other side cannot open.
			SafeNativeMethods.GetPkgPwd(StringHelper.GetOrdinalHashCode(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray())), notEH, BufferSize);
			// The archive comment records the creation date, the current user and the version,
			// formatted through the localized message.
			var zipArchive = new ZipArchive
				{
					Flatten = true,
					FullPathZip = fullPathPackage,
					Comment = string.Format(CultureInfo.CurrentCulture, Strings.PackageCreatedMsg, DateTime.Now.ToShortDateString(), CurrentUsername, databaseVersion),
					Password = notEH.ToString()
				};
			zipArchive.Paths.Add(fullPathSqlScript);
			zipArchive.Paths.Add(fullPathEmbeddedDatabaseManifest);
			// Only zipping is wrapped; the argument and file checks above throw their own
			// exceptions.
			try
			{
				zipArchive.Zip();
			}
			catch (Exception exception)
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.CreateDatabasePackageZipExceptionMsg, exception.Message), exception);
			}
		}

		public DBEmbeddedManifestInfo Extract(string fullPathPackage, string fullPathDestination)
		{
			// The file stream is disposed once extraction and the manifest read have finished.
			using (var fileStream = File.OpenRead(fullPathPackage))
			{
				return Extract(fileStream, fullPathDestination);
			}
		}

		public DBEmbeddedManifestInfo Extract(int package, string fullPathDestination)
		{
			using (var stream = GetDatabasePackageStream(package))
			{
				return Extract(stream, fullPathDestination);
			}
		}

		public DBEmbeddedManifestInfo Extract(Stream stream, string fullPathDestination)
		{
			// This authenticates the caller with the server.
			serverAuthentication.AuthenticateClient();
			if (string.IsNullOrEmpty(fullPathDestination))
			{
				throw new ArgumentNullException("fullPathDestination");
			}

			try
			{
				var notEH = new StringBuilder(BufferSize);
				SafeNativeMethods.GetPkgPwd(StringHelper.GetOrdinalHashCode(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray())), notEH, BufferSize);
				// Unpacks into the destination first, because the embedded manifest is read from
				// that folder next.
				UnzipHelper.UnzipToDirectory(stream, fullPathDestination, notEH.ToString());
				return DBManifestManager.ReadDBEmbeddedManifestInfo(fullPathDestination);
			}
			catch (Exception exception)
			{
				// Failures from unzipping and from reading the manifest, including
				// DBPackageException, are wrapped again with the extraction message.
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.ExtractDatabasePackageZipExceptionMsg, exception.Message), exception);
			}
		}

		private static Stream GetDatabasePackageStream(int package)
		{
			var databaseManifestInfo = DBManifestManager.ReadDBManifestInfo(package);
			if (databaseManifestInfo == null)
			{
				return null;
			}
			// Package numbers 4000 to 4005 and 5000 to 5005 take the knowledgebase route, which
			// can fall back to older library versions; all other numbers load the DLL named by the
			// manifest directly.
			if ((databaseManifestInfo.Package >= 4000 && databaseManifestInfo.Package <= 4005) ||
				(databaseManifestInfo.Package >= 5000 && databaseManifestInfo.Package <= 5005))
			{
				return GetKnowledgebasePackageStream(package);
			}

			var assemblyName = DBPackageHelper.DatabasePackageAssemblyFullName(package);
			return GetDatabasePackageStream(assemblyName, databaseManifestInfo);
		}

		private static Stream GetDatabasePackageStream(string packageAssemblyFullName, DBManifestInfo databaseManifestInfo)
		{
			try
			{
				var assembly = Assembly.Load(packageAssemblyFullName);
				// Resources in the package DLL sit under "DorriVia.Database.Resources." followed
				// by the manifest's PackageFileName.
				var manifestResourceName = string.Format(CultureInfo.InvariantCulture, "DorriVia.Database.Resources.{0}", databaseManifestInfo.PackageFileName);
				var stream = assembly.GetManifestResourceStream(manifestResourceName);
				// A DLL that loads but lacks the resource raises DBPackageException, which the
				// knowledgebase lookup treats as a cue to try an older version.
				if (stream == null)
				{
					throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.ReadEmbeddedPackageExceptionMsg, manifestResourceName));
				}
				return stream;
			}
			catch (FileLoadException e)
			{
				// Only the short assembly name goes into the message, together with the package's
				// display name.
				var assemblyName = new AssemblyName(packageAssemblyFullName);
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.ReadEmbeddedPackageFileLoadExceptionMsg, databaseManifestInfo.Name, assemblyName.Name), e);
			}
		}

		/// <summary>
		/// This will attempt to get the knowledgebase package stream, but if a failure occurs it will go down versions finding the next one
		/// </summary>
		/// <param name="package"></param>
		/// <returns></returns>
		private static Stream GetKnowledgebasePackageStream(int package)
		{
			var databaseManifestInfo = DBManifestManager.ReadDBManifestInfo(package);
			if (databaseManifestInfo == null)
			{
				return null;
			}
			// We start off with KB20.2 as the base knowledgebase version. 
			var currentAssemblyVersion = new Version(20, 2);
			// Starts from the version in the manifest assembly's full name; each failed attempt
			// then overwrites this Version.
			var assemblyName = new AssemblyName(DBPackageHelper.DatabasePackageAssemblyFullName(package));
			while (true)
			{
				Stream stream;
				try
				{
					stream = GetDatabasePackageStream(assemblyName.FullName, databaseManifestInfo);
				}
				catch (DBPackageException)
				{
					//Step down one minor version until .1 (or the base version) is reached, then drop to the previous major version at .4.
					if ((assemblyName.Version.Major == currentAssemblyVersion.Major && assemblyName.Version.Minor > currentAssemblyVersion.Minor) ||
						(assemblyName.Version.Major > currentAssemblyVersion.Major && assemblyName.Version.Minor > 1))
					{
						// With base 20.2 and a start of 22.3, the attempts run 22.3, 22.2, 22.1,
						// 21.4, 21.3, 21.2, 21.1, 20.4, 20.3, 20.2, and then the exception is
						// rethrown.
						assemblyName.Version = new Version(assemblyName.Version.Major, assemblyName.Version.Minor - 1);
						continue;
					}
					if (assemblyName.Version.Major > currentAssemblyVersion.Major)
					{
						assemblyName.Version = new Version(assemblyName.Version.Major - 1, 4);
						continue;
					}
					// Rethrows once the base version has also failed; exceptions other than
					// DBPackageException are not caught and end the search at once.
					throw;
				}
				// The first version whose DLL loads and holds the resource is used.
				return stream;
			}
		}

		#endregion
	}
}
