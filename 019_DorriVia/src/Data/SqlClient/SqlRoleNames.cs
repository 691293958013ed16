namespace DorriVia.Data.SqlClient
{
   /// <summary>
   /// Names of SQL Server database roles. DataReader and DataWriter are roles specific to this
   /// product's database, while Owner is the built-in db_owner role, so its value must stay
   /// unchanged.
   /// </summary>
   internal static class SqlRoleNames
   {
      /// <summary>
      /// The DorriVia-specific Sql Server role granting read-only access to the DorriVia-specific Sql Server database.
      /// </summary>
      internal const string DataReader = "SageDataReader";

      /// <summary>
      /// The DorriVia-specific Sql Server role granting read/write access to the DorriVia-specific Sql Server database.
      /// </summary>
      internal const string DataWriter = "SageDataWriter";

      /// <summary>
      /// The built-in Sql Server role granting owner-level privileges on the DorriVia-specific Sql Server database.
      /// </summary>
      internal const string Owner = "db_owner";
   }
}
