namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Column positions in SqlCommands' SELECT from [sys].[master_files].
    /// </summary>
    internal enum SqlMasterFilesQuery
    {
        Name
    }
}
