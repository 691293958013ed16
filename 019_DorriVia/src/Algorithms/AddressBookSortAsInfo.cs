/*
 * Loads company and person rows, each with an id, SortAs value and name, from the address book
 * database into two in-memory DataTables. The constructor checks the connection info and creates
 * the empty tables. FillSortAsInfo then fills the tables the caller asks for over one connection
 * and marks the object filled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DorriVia.Resources;

namespace DorriVia.Algorithms
{
  #region AddressBookSortAsInfo class

  // Assists in the retrieval of the sort as values stored in the address book.
  internal sealed class AddressBookSortAsInfo : IDisposable
  {
    #region Internals

    #region Constructors

    /// <summary>
    /// Throws ArgumentNullException for null and ArgumentException when IsValid is false, both
    /// before any table exists.
    /// </summary>
    internal AddressBookSortAsInfo(AddressBookDBConnectionInfo connectionInfo) :
      base()
    {
      if (connectionInfo is null)
        throw new ArgumentNullException(paramName: nameof(connectionInfo));
      if (!connectionInfo.IsValid)
        throw new ArgumentException(message: Strings.ConnectionInfoNotValidExceptionMsg, paramName: nameof(connectionInfo));

      AddressBookConnectionInfo = connectionInfo;
      CompanyTable = new DataTable();
      PersonTable = new DataTable();
      // Current-culture Locale makes sorting, filtering and Select on these tables compare strings
      // by the user's culture.
      CompanyTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
      PersonTable.Locale = System.Globalization.CultureInfo.CurrentCulture;
      IsFilled = false;
    }
    #endregion // Constructors

    #region Properties

    internal ConnectionInfo AddressBookConnectionInfo { get; }
    internal DataTable CompanyTable { get; }
    internal DataTable PersonTable { get; }
    internal bool IsFilled { get; private set; }
    #endregion // Properties

    #region IDisposable implementation

    /// <summary>
    /// Disposes only the two tables, because no connection outlives FillSortAsInfo.
    /// </summary>
    public void Dispose()
    {
      CompanyTable.Dispose();
      PersonTable.Dispose();
    }
    #endregion // IDisposable implementation

    #region Methods

    internal void FillSortAsInfo(bool retrieveCompanyInfo, bool retrievePersonInfo)
    {
      // Both queries share this connection. Each reader is disposed before the next command runs,
      // since a SqlConnection allows one open reader at a time unless multiple active result sets
      // are enabled.
      using (SqlConnection sqlConnection = AddressBookConnectionInfo.CreateOpenConnection())
      {
        if (retrieveCompanyInfo)
        {
          using (SqlCommand sqlCommand = AddressBookConnectionInfo.CreateCommand(sqlConnection))
          {
            sqlCommand.CommandText = "SELECT [CompanyId],[SortAs],[Name] FROM [dbo].[Company]";
            using (SqlDataReader reader = sqlCommand.ExecuteReader())
            {
              CompanyTable.Load(reader);
            }
          }
        }

        if (retrievePersonInfo)
        {
          using (SqlCommand sqlCommand = AddressBookConnectionInfo.CreateCommand(sqlConnection))
          {
            sqlCommand.CommandText = "SELECT [PersonId],[SortAs],[Name] FROM [dbo].[Person]";
            using (SqlDataReader reader = sqlCommand.ExecuteReader())
            {
              PersonTable.Load(reader);
            }
          }
        }

        // This is set even when both flags are false and nothing loaded. An exception from either
        // query skips it, leaving IsFilled false.
        IsFilled = true;
      }
    }
    #endregion // Methods
    #endregion // Internals
  }
  #endregion // AddressBookSortAsInfo class
}
