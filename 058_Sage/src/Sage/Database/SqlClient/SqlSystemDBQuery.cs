namespace Sage.Database.SqlClient
{
    /// <summary>
    /// Column positions in SqlCommands' SELECT from [sys].[databases].
    /// </summary>
    internal enum SqlSystemDBQuery
    {
        State,
        CollationName,
        CompatibilityLevel,
        RecoveryModel
    }
}
