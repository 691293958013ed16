using System;
using System.Globalization;
using System.Linq;
using System.Text;
using DorriVia.Licensing.Internal;
using DorriVia.Database.Resources;

namespace DorriVia.Database
{
    /// <summary>
    /// Defines a class which provides database package management functionality including
    /// creation, extraction, installation and activation of Estimating database packages.
    /// </summary>
    internal sealed class DBPackageTool : IDisposable
    {
		#region Fields

		private const int BufferSize = 100;
		private readonly ServerAuthentication serverAuthentication;
		private bool disposed;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DBPackageTool()
		{
			serverAuthentication = ServerAuthentication.BuildSqlDBPackagerServer();
			serverAuthentication.Setup();
		}

		#endregion

		#region Properties

		/// <summary>
		/// CurrentUsername property
		/// </summary>
		private static string CurrentUsername
		{
			get
			{
				string username;
				if (!string.IsNullOrEmpty(Environment.UserDomainName))
				{
					username = string.Format(
						CultureInfo.CurrentCulture,
						"{0}\\{1}",
						Environment.UserDomainName,
						Environment.UserName);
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

		/// <summary>
		/// Releases the unmanaged resources used by the remote object and optionally releases
		/// the managed resources.
		/// </summary>
		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

			serverAuthentication?.Dispose();

			disposed = true;
		}

		/// <summary>
		/// Create a database package
		/// </summary>
		/// <param name="fullPathSqlScript">Returned SQL server scripts for the Database (Create Database, table, storedproc, udf, index, data and Permission)</param>
		/// <param name="fullPathEmbeddedDatabaseManifest">Database manifest xml file for includes in the zip package.  EstimatingDatabasePackages.Manifest - PackageInfo values</param>
		/// <param name="databaseVersion">DBVersion from the database</param>
		/// <param name="fullPathPackage">The database package to be namded and created</param>
		/// <exception cref="DBPackageException">If the user is not authorized to artifact the database or if the database package could not be created.</exception>
		public void Create(string fullPathSqlScript, string fullPathEmbeddedDatabaseManifest, DBVersion databaseVersion, string fullPathPackage)
		{
			serverAuthentication.AuthenticateClient();

			if (string.IsNullOrEmpty(fullPathSqlScript))
			{
				throw new ArgumentNullException("fullPathSqlScript");
			}
			if (string.IsNullOrEmpty(fullPathEmbeddedDatabaseManifest))
			{
				throw new ArgumentNullException("fullPathEmbeddedDatabaseManifest");
			}
			if (databaseVersion == null)
			{
				throw new ArgumentNullException("databaseVersion");
			}
			if (string.IsNullOrEmpty(fullPathPackage))
			{
				throw new ArgumentNullException("fullPathPackage");
			}
			if (!System.IO.File.Exists(fullPathSqlScript))
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabasePackageEntryFileNotFound, fullPathSqlScript, System.IO.Path.GetFileName(fullPathSqlScript)));
			}
			if (!System.IO.File.Exists(fullPathEmbeddedDatabaseManifest))
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.DatabasePackageEntryFileNotFound, fullPathEmbeddedDatabaseManifest, System.IO.Path.GetFileName(fullPathEmbeddedDatabaseManifest)));
			}

			var pwd = new StringBuilder(BufferSize);
			SafeNativeMethods.GetPkgPwd(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray()).GetHashCode(), pwd, BufferSize);
		    var zipper = new Sage.IO.ZipArchive {
		        Flatten = true,
		        FullPathZip = fullPathPackage,
		        Comment = string.Format(CultureInfo.CurrentCulture, Strings.PackageCreatedMsg, DateTime.Now.ToShortDateString(), CurrentUsername, databaseVersion),
		        Password = pwd.ToString()
		    };
		    zipper.Paths.Add(fullPathSqlScript);
		    zipper.Paths.Add(fullPathEmbeddedDatabaseManifest);
			try
			{
			    zipper.Zip();
			}
            catch (Exception ex)
            {
                throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.CreateDatabasePackageZipExceptionMsg, ex.Message), ex);
            }
        }

		/// <summary>
		/// Extract an embedded database package.
		/// </summary>
		/// <param name="fullPathPackage">The full path to a database package</param>
		/// <param name="fullPathDestination">The full path to output extraction to.  Folder must exist.</param>
		/// <exception cref="DBPackageException">If the user is not authorized to artifact the database or the package could not be extracted.</exception>
		/// <returns></returns>
		public DBEmbeddedManifestInfo Extract(string fullPathPackage, string fullPathDestination)
		{
			using (var stream = System.IO.File.OpenRead(fullPathPackage))
			{
				return Extract(stream, fullPathDestination);
			}
		}

		/// <summary>
		/// Extract a database package, embedded in the calling assembly as an embedded resource
		/// </summary>
		/// <param name="package">The full path to a database package</param>
		/// <param name="fullPathDestination">The full path to output extraction to.  Folder must exist.</param>
		/// <exception cref="DBPackageException">If the user is not authorized to artifact the database or the package could not be extracted.</exception>
		/// <returns></returns>
		public DBEmbeddedManifestInfo Extract(int package, string fullPathDestination)
		{
			using (var stream = GetDatabasePackageStream(package))
			{
				return Extract(stream, fullPathDestination);
			}
		}

		/// <summary>
		/// Extract an embedded database package, provided by the caller as a Stream.
		/// </summary>
		/// <param name="stream">A Stream which represents an embedded database package stream</param>
		/// <param name="fullPathDestination">The full path to output extraction to.  Folder must exist.</param>
		/// <exception cref="DBPackageException">If the user is not authorized to artifact the database or the package could not be extracted.</exception>
		/// <returns></returns>
		public DBEmbeddedManifestInfo Extract(System.IO.Stream stream, string fullPathDestination)
		{
			serverAuthentication.AuthenticateClient();

			if (string.IsNullOrEmpty(fullPathDestination))
			{
				throw new ArgumentNullException("fullPathDestination");
			}
			try
			{
				var pwd = new StringBuilder(BufferSize);
				SafeNativeMethods.GetPkgPwd(new string(Strings.ELHValue.ToCharArray().Reverse().ToArray()).GetHashCode(), pwd, BufferSize);
                Sage.IO.UnzipHelper.UnzipToDirectory(stream, fullPathDestination, pwd.ToString());
                return DBManifestManager.ReadDBEmbeddedManifestInfo(fullPathDestination);
			}
			catch (Exception ex)
			{
				throw new DBPackageException(string.Format(CultureInfo.CurrentCulture, Strings.ExtractDatabasePackageZipExceptionMsg, fullPathDestination, ex.Message), ex);
			}
		}

		/// <summary>
		/// Gets a stream for the embedded database package resource designated by the 'package' argument.
		/// </summary>
		/// <param name="package">package Id</param>
		/// <returns>Stream</returns>
		/// <exception cref="DBPackageException">If the database package stream could not be created.</exception>
		private static System.IO.Stream GetDatabasePackageStream(int package)
		{
			var databaseManifestInfo = DBManifestManager.ReadDBManifestInfo(package);
			if (databaseManifestInfo == null)
			{
				return null;
			}
			return databaseManifestInfo.Package >= 4000 && databaseManifestInfo.Package <= 4005 || databaseManifestInfo.Package >= 5000 && databaseManifestInfo.Package <= 5005 ?
				GetKnowledgebasePackageStream(package) : GetDatabasePackageStream(DBPackageHelper.DatabasePackageAssemblyFullName(package), databaseManifestInfo);
		}

		/// <summary>
		/// Gets a stream for the embedded database package resource designated by the 'package' argument.
		/// </summary>
		/// <param name="packageAssemblyFullName">Full assembly name.</param>
		/// <param name="databaseManifestInfo">DBManifestInfo</param>
		/// <returns>Stream</returns>
		/// <exception cref="DBPackageException">If the database package stream could not be created.</exception>
		private static System.IO.Stream GetDatabasePackageStream(string packageAssemblyFullName, DBManifestInfo databaseManifestInfo)
		{
			try
			{
				var assembly = System.Reflection.Assembly.Load(packageAssemblyFullName);

				var manifestResourceName = "DorriVia.Database.Resources." + databaseManifestInfo.PackageFileName;
				var databaseStream = assembly.GetManifestResourceStream(manifestResourceName);
				if (databaseStream == null)
				{
					throw new DBPackageException(string.Format(CultureInfo.CurrentCulture,
						Strings.ReadEmbeddedPackageExceptionMsg, manifestResourceName));
				}
				return databaseStream;
			}
			catch (System.IO.FileLoadException ex)
			{
				var assemblyName = new System.Reflection.AssemblyName(packageAssemblyFullName);
				throw new DBPackageException(string.Format(
					CultureInfo.CurrentCulture,
					Strings.ReadEmbeddedPackageFileLoadExceptionMsg,
					databaseManifestInfo.Name,
					ex.Message,
					assemblyName.Name),
					ex);
			}
		}

		private static System.IO.Stream GetKnowledgebasePackageStream(int package)
		{
			var packageInfo = DBManifestManager.ReadDBManifestInfo(package);
			if (packageInfo == null)
			{
				return null;
			}

			var assemblyName = new System.Reflection.AssemblyName(DBPackageHelper.DatabasePackageAssemblyFullName(package));
			System.IO.Stream stream;
			while (true)
			{
				try {
					stream = GetDatabasePackageStream(assemblyName.FullName, packageInfo);
				}
				catch (DBPackageException) {
					if (assemblyName.Version.Minor > 11) {
						assemblyName.Version = new Version(assemblyName.Version.Major, assemblyName.Version.Minor - 1);
						continue;
					}
					if (assemblyName.Version.Major > 17) {
						assemblyName.Version = new Version(assemblyName.Version.Major - 1, 14);
						continue;
					}
					throw;
				}
				break;
			}
			return stream;
		}
		#endregion
	}
}
