namespace DorriVia.Database
{
	/// <summary>
	/// Represents an exception that is raised when installing a database package fails.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class DBInstallerException : System.Exception
	{
		public DBInstallerException(string message) : base(message) {}

		public DBInstallerException(string message, System.Exception innerException) : base(message, innerException) {}
	}
}
