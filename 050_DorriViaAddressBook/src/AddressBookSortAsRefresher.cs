using System;
using System.Data.Common;

using DorriVia.Algorithms;
using DorriVia.Data.SqlClient;

namespace DorriVia.Utilities
{
    /// <summary>
    /// Sends the sort-as names read from an address book (an <see cref="AddressBookSortAsInfo"/>)
    /// to an estimate or standard database through its update stored procedure.
    /// </summary>
    internal sealed class AddressBookSortAsRefresher
    {
        private readonly AddressBookSortAsInfo sortAsInfo;

        internal AddressBookSortAsRefresher(AddressBookSortAsInfo sortAsInfo)
        {
            this.sortAsInfo = sortAsInfo ?? throw new ArgumentNullException(nameof(sortAsInfo));
        }

        /// <summary>Returns the number of rows updated in the estimate.</summary>
        internal int RefreshEstimateSortAs(EstimateConnectionInfo connectionInfo)
        {
            return Refresh(connectionInfo);
        }

        /// <summary>Returns the number of rows updated in the standard database.</summary>
        internal int RefreshStandardDBSortAs(StandardDBConnectionInfo connectionInfo)
        {
            return Refresh(connectionInfo);
        }

        private int Refresh(ConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
                throw new ArgumentNullException(nameof(connectionInfo));

            var helper = new SqlCrudHelper(connectionInfo);
            // The estimate id is null for a standard database, and the person table is left off
            // when it was not filled (no columns); null parameters are not sent.
            return helper.ExecuteNonReaderStoredProcedure(StandardDBEstimateDBNames.UpdateSortAsFromAddressBookStoredProcName, new DbParameter[]
            {
                helper.CreateEstimateIdParameter(),
                helper.CreateStructuredParameter("CompanyTable", sortAsInfo.CompanyTable),
                sortAsInfo.PersonTable.Columns.Count == 0 ? null : helper.CreateStructuredParameter("PersonTable", sortAsInfo.PersonTable),
            });
        }
    }
}
