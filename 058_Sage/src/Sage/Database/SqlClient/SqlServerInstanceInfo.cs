using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

using Sage.Net;

namespace Sage.Database.SqlClient
{
	/// <summary>
	/// This object identifies a SQL Server and its instance name, if any.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class SqlServerInstanceInfo
	{
		/// <summary>
		/// Regular expression used to split the combination of the server and instance names
		/// within a data source (server name) string.
		/// </summary>
		private static readonly Regex SqlServerRegex = new Regex(@"(?<ServerName>.+)\\(?<InstanceName>.+)");

		/// <summary>
		/// The default period on its own, typically used as a local machine.
		/// </summary>
		private const string DotServer = ".";

		/// <summary>
		/// The 'local' alias.
		/// </summary>
		private const string LocalServer = "local";

		/// <summary>
		/// The '(local)' alias.
		/// </summary>
		private const string LocalServerWithParens = "(local)";

		/// <summary>
		/// The 'localhost' alias.
		/// </summary>
		private const string LocalhostServer = "localhost";

		/// <summary>
		/// List of null and blank values that can be assumed to mean the local server and the default instance.
		/// </summary>
		private static readonly string[] LocalOrDefaultDataSourceNames = new[] {
			DotServer, LocalServer, LocalServerWithParens, LocalhostServer, string.Empty
		};

		/// <summary>
		/// Constructor.
		/// </summary>
		public SqlServerInstanceInfo() : this(string.Empty) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataSource">Data source to parse (it should be in the same format as the Data Source setting of a SQL Server connection string.</param>
		public SqlServerInstanceInfo(string dataSource)
		{
			// Parse throws ArgumentNullException for null, so this constructor does too;
			// string.Empty means the local default instance.
			Parse(dataSource);
		}

		/// <summary>
		/// The SQL Server name or IP address.
		/// </summary>
		public string Server { get; private set; }

		/// <summary>
		/// The SQL Server instance name.
		/// </summary>
		public string Instance { get; private set; }

		/// <summary>
		/// True if the instance name represents the default instance for SQL Server.
		/// </summary>
		public bool IsInstanceNameDefault
		{
			// Null and "" both mean the default instance; Parse always leaves Instance non-null.
			get { return string.IsNullOrEmpty(Instance); }
		}

		/// <summary>
		/// True if the server name represents an alternate name for the local machine.
		/// </summary>
		public bool IsServerLocal { get; private set; }

		/// <summary>
		/// Formats a server and instance name into a single data source string that can be used
		/// to connect or test connectivity to SQL Server.
		/// </summary>
		/// <param name="server">The name or IP address of the SQL Server.</param>
		/// <param name="instanceName">The instance name to create the combined string with.</param>
		/// <returns>Returns the combined string, in the format expected by SQL Server connections</returns>
		public static string Format(string server, string instanceName)
		{
			// Only trailing whitespace is trimmed. ("srv ", null) gives "srv"; ("srv",
			// "SQLEXPRESS") gives "srv\SQLEXPRESS"; an empty server with an instance gives
			// "\SQLEXPRESS".
			server = (server ?? string.Empty).TrimEnd();
			instanceName = (instanceName ?? string.Empty).TrimEnd();

			if (string.IsNullOrEmpty(instanceName))
				return server;

			return string.Format(CultureInfo.CurrentCulture, @"{0}\{1}", server, instanceName);
		}

		/// <summary>
		/// Parses the specified data source and populates the specified SQL Server instance information object.
		/// </summary>
		/// <param name="dataSource">Data source to parse (it should be in the same format as the Data Source setting of a SQL Server connection string.</param>
		/// <param name="info">The information object to populate with the data source's values.</param>
		public static void Parse(string dataSource, SqlServerInstanceInfo info)
		{
			if (dataSource == null)
				throw new ArgumentNullException("dataSource");

			if (info == null)
				throw new ArgumentNullException("info");

			// Clear out any previous values from the structure.
			info.Clear();

			// Split up the data source into its individual parts.
			if (!string.IsNullOrEmpty(dataSource))
			{
				string server, instance;
				// Server and Instance are stored untrimmed, exactly as SplitDataSource returns
				// them.
				SplitDataSource(dataSource, out server, out instance);
				info.Server = server;
				info.Instance = instance;
				// Locality is judged on the server part alone, after the instance has been split
				// off.
				info.IsServerLocal = IsDataSourceLocal(info.Server);
			}

			// If the data source was empty, then assume the server and instance names
			// are empty, and assume the local machine.
			else
			{
				// An empty data source becomes "(local)" with the default instance and is flagged
				// as local.
				info.Server = LocalServerWithParens;
				info.Instance = string.Empty;
				info.IsServerLocal = true;
			}
		}

		/// <summary>
		/// Returns `true` if the specified server name should be assumed to be the local machine, or `false` otherwise.
		/// </summary>
		/// <param name="server">The server name to determine the type of.</param>
		/// <returns>`True` if the name is a local server alias, or `false` otherwise.</returns>
		public static bool IsServerLocalAlias(string server)
		{
			var aliases = new[] { DotServer, LocalServer, LocalServerWithParens, LocalhostServer };
			// Only the four aliases match, ignoring case; a blank server is not an alias here,
			// unlike in IsDataSourceLocal.
			return Array.Exists(aliases, x => string.Compare(x, server, true, CultureInfo.CurrentCulture) == 0);
		}

		/// <summary>
		/// Returns `true` if the specified server name is the current machine, or `false` otherwise.
		/// </summary>
		/// <param name="server">The IP address or server name to determine the type of.</param>
		/// <returns>`True` if the server name is the current machine, or `false` otherwise.</returns>
		public static bool IsServerCurrentMachine(string server)
		{
			return string.Compare(server, Environment.MachineName, true, CultureInfo.CurrentCulture) == 0;
		}

		/// <summary>
		/// Returns `true` if the specified data source should be assumed to be the local machine,
		/// or `false` otherwise.
		/// </summary>
		/// <param name="dataSource">The data source to determine the type of.</param>
		/// <returns>`True` if the name is a local server alias or the name of the current machine, or `false` otherwise.</returns>
		public static bool IsDataSourceLocal(string dataSource)
		{
			// Split up the data source into its parts.
			string server, instance;
			// The list used below includes string.Empty, so a blank server counts as local. A null
			// data source throws from Regex.Match.
			SplitDataSource(dataSource, out server, out instance);

			// Check to see if the server name is a special value that can be assumed to mean the current machine.
			if (Array.Exists(LocalOrDefaultDataSourceNames, name => string.Compare(name, server, true, CultureInfo.CurrentCulture) == 0))
				return true;

			// Check to see if the server name is equal to the name of the current machine.
			return IsServerCurrentMachine(server);
		}

		/// <summary>
		/// Returns `true` if the specified data source should be assumed to be the current running machine,
		/// or `false` otherwise.
		/// </summary>
		/// <param name="dataSource">The data source name to check..</param>
		/// <returns>`True` if the data source refers to that current machine, or `false` otherwise.</returns>
		public static bool IsDataSourceCurrentMachine(string dataSource)
		{
			// Null or empty counts as the current machine. Otherwise only a case-insensitive match
			// with Environment.MachineName does, not aliases such as "localhost".
			if (string.IsNullOrEmpty(dataSource))
				return true;

			string server, instance;
			SplitDataSource(dataSource, out server, out instance);
			return IsServerCurrentMachine(server);
		}

		/// <summary>
		/// Clears out the structure's data.
		/// </summary>
		public void Clear()
		{
			Server = string.Empty;
			Instance = string.Empty;
			IsServerLocal = false;
		}

		/// <summary>
		/// Compares the specified data source with this information object; if the server and instance names
		/// are found to be the same, then `True` is returned, otherwise `false`.
		/// </summary>
		/// <param name="dataSource">The data source to be compared.</param>
		/// <returns>`True` if the specified data source string matches this information object, otherwise `false`.</returns>
		public bool Compare(string dataSource)
		{
			return Compare(new SqlServerInstanceInfo(dataSource));
		}

		/// <summary>
		/// Compares the specified object with this information object; if the server and instance names
		/// are found to be the same, then `True` is returned, otherwise `false`.
		/// </summary>
		/// <param name="info">The other server and instance information object to be compared.</param>
		/// <returns>`True` if the specified information object matches this information object, otherwise `false`.</returns>
		public bool Compare(SqlServerInstanceInfo info)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			// Both sides swap local aliases for the machine name and are then compared ignoring
			// case. On a machine named PC1, "localhost\SQLEXPRESS" and "pc1\sqlexpress" both
			// normalize to "PC1\SQLEXPRESS" and compare equal.
			var x = Normalize(true);
			var y = info.Normalize(true);
			return string.Compare(x, y, true, CultureInfo.CurrentCulture) == 0;
		}

		/// <summary>
		/// Parses the specified data source as a SQL Server server and instance name.
		/// </summary>
		/// <param name="dataSource">Data source to parse (it should be in the same format as the Data Source setting of a SQL Server connection string.</param>
		public void Parse(string dataSource)
		{
			Parse(dataSource, this);
		}

		/// <summary>
		/// Normalizes the server and instance name values into a data source string;
		/// this method does not replace local server aliases.
		/// </summary>
		/// <returns>The formatted data source.</returns>
		public string Normalize()
		{
			return Normalize(false);
		}

		/// <summary>
		/// Normalizes the server and instance name values into a data source string.
		/// </summary>
		/// <param name="replaceLocalAliases">Determines whether local server aliases (i.e. localhost) are
		/// replaced with the local computer's network name.</param>
		/// <returns>The formatted data source.</returns>
		public string Normalize(bool replaceLocalAliases)
		{
			// Make sure both the server and instance names are non-null.
			var instance = (Instance ?? string.Empty).TrimEnd();
			// Any server flagged as local, including the machine's own name, is rewritten to
			// "(local)" first. Every spelling of the local machine therefore normalizes to one
			// string: "(local)", or Environment.MachineName when replaceLocalAliases is true.
			var server = (Server ?? string.Empty).TrimEnd();

			// If both values are null or blank, then return a blank value immediately.
			if (string.IsNullOrEmpty(server) && string.IsNullOrEmpty(instance))
				return string.Empty;

			// If the server is flagged as a local server name, then force "(LOCAL)" as the server name.
			if (IsServerLocal)
				server = LocalServerWithParens;

			// If specified, attempt to replace local server aliases with the local network name
			// (computer name).
			if (replaceLocalAliases && IsServerLocalAlias(server))
				server = Environment.MachineName;

			// Combine the server and server names and return the combination.
			return Format(server, instance);
		}

		/// <summary>
		/// See if server is the local machine.
		/// </summary>
		public bool PerformLocalServerTest()
		{
			// This is an address check on the raw Server string, separate from IsServerLocal,
			// which is decided by name alone.
			return IPCompare.IsLocalAddress(Server);
		}

		/// <summary>
		/// Gets a friendly, human readable string describing the server and instance name.
		/// </summary>
		/// <returns>Returns a display string that can be used to inform the user without confusion as to what is being held by this object.</returns>
		public override string ToString()
		{
			if (IsInstanceNameDefault)
			{
				if (string.IsNullOrEmpty(Instance))
					return string.Format(CultureInfo.CurrentCulture, "Server={0} (default instance)", Server);

				return string.Format(CultureInfo.CurrentCulture, "Server={0}, Instance={1} (default instance)", Server, Instance);
			}

			return string.Format(CultureInfo.CurrentCulture, "Server={0}, Instance={1} (named instance)", Server, Instance);
		}

		/// <summary>
		/// Splits the specified data source string into its main components.  If the data source is `null` or empty,
		/// then both of the return values are set to empty strings.
		/// </summary>
		/// <param name="dataSource">The data source string to identify the components of.</param>
		/// <param name="server">Receives the server name as a string.</param>
		/// <param name="instance">Receives the instance name as a string; if the specified data source does not specify
		/// an instance name, then this value is set to an empty string.</param>
		private static void SplitDataSource(string dataSource, out string server, out string instance)
		{
			server = string.Empty;
			instance = string.Empty;

			// The greedy ServerName group splits at the last backslash: "srv\inst" gives ("srv",
			// "inst") and "a\b\c" gives ("a\b", "c"). Both groups need at least one character, so
			// "srv\" and "\inst" do not match and the whole string becomes the server.
			var match = SqlServerRegex.Match(dataSource);
			if (!match.Success)
			{
				server = dataSource;
				instance = string.Empty;
				return;
			}

			if (match.Groups["ServerName"] != null)
				server = match.Groups["ServerName"].Value;

			if (match.Groups["InstanceName"] != null)
				instance = match.Groups["InstanceName"].Value;
		}
	}
}
