/*
 * Owns one Entity Framework context over an address book database and answers company and person
 * lookups from it. It returns ABCompanyRecord and ABPersonRecord copies rather than entities.
 * Connect parses the connection string, builds an entity connection string, opens the context and
 * records the outcome in AddressBookConnectionStatus, tearing the context down again on failure.
 * Lookups return null, Guid.Empty or false while no context exists, whereas Refresh and the two
 * sort-as updates throw InvalidOperationException unless connected. The sort-as updates run an
 * AddressBookSortAsRefresher against another database, then reload companies and people. When
 * notify is set, errors appear in task dialogs owned by the window handle passed as parent.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Globalization;
using System.Linq;

using DorriVia.Algorithms;
using DorriVia.Data.SqlClient;
using DorriVia.Diagnostics;
using DorriVia.Messaging;
using DorriVia.Utilities;

using AB = DorriVia.AddressBook.Model;

namespace DorriVia.AddressBook
{
    public sealed class EstAddressBook
        : IDisposable
    {
        /// <summary>
        /// Null until Connect succeeds, and null again after Close or Dispose. The lookups use this
        /// null as their not-connected test.
        /// </summary>
        private AB.AddressBookEntities m_abEntityContext;
        /// <summary>
        /// Holds the parsed address book connection string. Connect clears it first, and the error
        /// dialogs and AddressBookConnection read from it.
        /// </summary>
        private SqlConnectionString m_abConnection = new SqlConnectionString();
        private bool m_disposed;

        /// <summary>
        /// Returns true only when the context is created and DatabaseExists reports the database.
        /// An empty or null string returns false without creating a context. The parent integer is
        /// cast to a window handle for any dialog.
        /// </summary>
        public bool Connect(string abConnectionString, bool notify, int parent)
        {
            // Reset up front so a failed reconnect never leaves the status showing an earlier
            // success.
            AddressBookConnectionStatus = false;
            m_abConnection.Clear();

            if (!String.IsNullOrEmpty(abConnectionString))
            {
                m_abConnection.SetConnectionString(abConnectionString);
                string entityConnectionString = AB.ConnectionStringConverter.EntityConnectionString((AddressBookDBConnectionInfo)m_abConnection.BuildConnectionInfo());

                try
                {
                    m_abEntityContext = new AB.AddressBookEntities(entityConnectionString);
                    // A missing database raises no exception here, so it is reported through the
                    // separate not-found dialog.
                    if (m_abEntityContext.DatabaseExists())
                        AddressBookConnectionStatus = true;
                    if ((AddressBookConnectionStatus == false) && notify)
                        AddressBookTaskDialog.ShowAddressBookNotFound(m_abConnection.BuildConnectionInfo(), (IntPtr)parent);
                }
                catch (EntityException e)
                {
                    // Both exception kinds share one handler. Other exception types are not caught
                    // and propagate after the finally block runs.
                    doShowConnectionExceptionMsg(notify, parent, e);
                }
                catch (DbException e)
                {
                    doShowConnectionExceptionMsg(notify, parent, e);
                }
                finally
                {
                    // Runs on every failure path, including caught exceptions. As a result,
                    // m_abEntityContext is disposed and null whenever the status is false.
                    if (AddressBookConnectionStatus == false)
                        this.Close();
                }
            }
            return AddressBookConnectionStatus;
        }

        /// <summary>
        /// Shows the connection-failed dialog only when notify is set, and forces the status false
        /// so the finally block in Connect closes the context.
        /// </summary>
        private void doShowConnectionExceptionMsg(bool notify, int parent, Exception exception)
        {
            if (notify)
                AddressBookTaskDialog.ShowAddressBookConnectionFailed(m_abConnection.BuildConnectionInfo(), exception.Message, (IntPtr)parent);
            AddressBookConnectionStatus = false;
        }

        /// <summary>
        /// Disposes the context if there is one. When the context is already gone, the call only
        /// resets the status.
        /// </summary>
        public void Close()
        {
            if (m_abEntityContext != null)
            {
                m_abEntityContext.Dispose();
                m_abEntityContext = null;
            }
            AddressBookConnectionStatus = false;
        }

        /// <summary>
        /// Serializes the stored connection string. It reflects the last Connect call even when
        /// that connection failed.
        /// </summary>
        public string AddressBookConnection
        {
            get
            {
                return m_abConnection.GetSerializedConnectionString();
            }
        }

        public bool AddressBookConnectionStatus { get; private set; }

        /// <summary>
        /// Enumerates the whole Companies set and compares ids in memory, stopping at the first
        /// match. Returns null when not connected or when nothing matches.
        /// </summary>
        public ABCompanyRecord GetCompanyByCompanyId(Guid companyId)
        {
            ABCompanyRecord company = null;

            if (m_abEntityContext != null)
            {
                foreach (AB.Company entityCompany in m_abEntityContext.Companies)
                {
                    if (entityCompany.CompanyId == companyId)
                    {
                        company = new ABCompanyRecord(entityCompany);
                        break;
                    }
                }
            }
            return (company);
        }

        /// <summary>
        /// Uses an exact, case-sensitive comparison under the current culture, done in memory over
        /// all companies. With duplicate names, whichever comes first in enumeration wins.
        /// </summary>
        public ABCompanyRecord GetCompanyByName(string companyName)
        {
            ABCompanyRecord company = null;

            if (m_abEntityContext != null)
            {
                foreach (AB.Company entityCompany in m_abEntityContext.Companies)
                {
                    if (String.Compare(entityCompany.Name, companyName, false, CultureInfo.CurrentCulture) == 0)
                    {
                        company = new ABCompanyRecord(entityCompany);
                        break;
                    }
                }
            }
            return (company);
        }

        /// <summary>
        /// Same in-memory, case-sensitive scan as GetCompanyByName, but on SortAs.
        /// </summary>
        public ABCompanyRecord GetCompanyBySortAsName(string sortAsName)
        {
            ABCompanyRecord company = null;

            if (m_abEntityContext != null)
            {
                foreach (AB.Company entityCompany in m_abEntityContext.Companies)
                {
                    if (String.Compare(entityCompany.SortAs, sortAsName, false, CultureInfo.CurrentCulture) == 0)
                    {
                        company = new ABCompanyRecord(entityCompany);
                        break;
                    }
                }
            }
            return (company);
        }

        /// <summary>
        /// Returns the first matching company's id, or Guid.Empty when not connected or nothing
        /// matches. Count, Any and First each execute the query separately.
        /// </summary>
        public Guid GetCompanyIdByCompanyName(string companyName)
        {
            Guid companyId = Guid.Empty;

            if (m_abEntityContext != null)
            {
                var companyQuery = from company in m_abEntityContext.Companies
                                   where String.Compare(company.Name, companyName, false, CultureInfo.CurrentCulture) == 0
                                   select company;
                int count = companyQuery.Count();
                if (companyQuery.Any())
                    companyId = companyQuery.First().CompanyId;
            }
            return (companyId);
        }

        /// <summary>
        /// Same as GetCompanyIdByCompanyName, but matched on SortAs.
        /// </summary>
        public Guid GetCompanyIdBySortAsName(string sortAsName)
        {
            Guid companyId = Guid.Empty;

            if (m_abEntityContext != null)
            {
                var companyQuery = from company in m_abEntityContext.Companies
                                   where String.Compare(company.SortAs, sortAsName, false, CultureInfo.CurrentCulture) == 0
                                   select company;
                int count = companyQuery.Count();
                if (companyQuery.Any())
                    companyId = companyQuery.First().CompanyId;
            }
            return (companyId);
        }

        /// <summary>
        /// True only when exactly one company has this id. Zero matches, duplicates and no context
        /// all give false.
        /// </summary>
        public bool CompanyByCompanyIdExists(Guid companyId)
        {
            if (m_abEntityContext != null)
            {
                var companyQuery = from company in m_abEntityContext.Companies
                                   where company.CompanyId == companyId
                                   select company;
                if (companyQuery.Count() == 1)
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// True when at least one company matches, unlike CompanyByCompanyIdExists, which requires
        /// exactly one.
        /// </summary>
        public bool CompanyBySortAsNameExists(string sortAsName)
        {
            if (m_abEntityContext != null)
            {
                var companyQuery = from company in m_abEntityContext.Companies
                                   where String.Compare(company.SortAs, sortAsName, false, CultureInfo.CurrentCulture) == 0
                                   select company;
                if (companyQuery.Any())
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Same at-least-one rule as CompanyBySortAsNameExists, applied to Name.
        /// </summary>
        public bool CompanyByNameExists(string companyName)
        {
            if (m_abEntityContext != null)
            {
                var companyQuery = from company in m_abEntityContext.Companies
                                   where String.Compare(company.Name, companyName, false, CultureInfo.CurrentCulture) == 0
                                   select company;
                if (companyQuery.Any())
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Returns null unless exactly one person has the id, so a duplicated id is treated like a
        /// missing one.
        /// </summary>
        public ABPersonRecord GetPersonByPersonId(Guid personId)
        {
            ABPersonRecord person = null;

            if (m_abEntityContext != null)
            {
                var personQuery = from p in m_abEntityContext.People
                                   where (p.PersonId == personId)
                                   select p;

                if (personQuery.Count() == 1)
                    person = new ABPersonRecord(personQuery.First<AB.Person>());
            }
            return (person);
        }

        /// <summary>
        /// Throws before any work when the estimate connection string is empty or the address book
        /// is not connected. It fills sort-as info from the address book, runs the refresher
        /// against the estimate database, then reloads the context. A DbException leaves the count
        /// at 0 and, when notify is set, appears in the sort-as failure dialog.
        /// </summary>
        public int UpdateEstimateSortAs(string estimateConnectionString, bool notify, int parent)
        {
            if (String.IsNullOrEmpty(estimateConnectionString))
                throw (new ArgumentNullException("estimateConnectionString"));
            if (AddressBookConnectionStatus == false)
                throw (new System.InvalidOperationException(Resources.Strings.InvalidAddressBookConnectionMsg));

            SqlConnectionString estConnection = new SqlConnectionString(estimateConnectionString);
            int count = 0;

            // The sort-as info is disposed only when the using block ends, after the context
            // reload as well.
            using (AddressBookSortAsInfo ai = new AddressBookSortAsInfo((AddressBookDBConnectionInfo)m_abConnection.BuildConnectionInfo()))
            {
                try
                {
                    // Passes true for the second flag, where the standard-database update passes
                    // false.
                    ai.FillSortAsInfo(true, true);
                    count = new AddressBookSortAsRefresher(ai).RefreshEstimateSortAs((EstimateConnectionInfo)estConnection.BuildConnectionInfo());
                    this.Refresh(notify, parent);
                }
                catch (DbException e)
                {
                    if (notify)
                        AddressBookTaskDialog.ShowSortAsUpdateFailure(m_abConnection.BuildConnectionInfo(), estConnection.BuildConnectionInfo(), e.Message, (IntPtr)parent);
                }
            }
            return (count);
        }

        /// <summary>
        /// Follows the same flow as UpdateEstimateSortAs, but against a standard database. Here the
        /// sort-as info is disposed before Refresh runs, and the DbException handler also covers
        /// its construction.
        /// </summary>
        public int UpdateStandardDBSortAs(string dbConnectionString, bool notify, int parent)
        {
            if (String.IsNullOrEmpty(dbConnectionString))
                throw (new ArgumentNullException("dbConnectionString"));
            if (AddressBookConnectionStatus == false)
                throw (new System.InvalidOperationException(Resources.Strings.InvalidAddressBookConnectionMsg));

            int count = 0;
            SqlConnectionString sdbConnection = new SqlConnectionString(dbConnectionString);

            try
            {
                using (AddressBookSortAsInfo ai = new AddressBookSortAsInfo((AddressBookDBConnectionInfo)m_abConnection.BuildConnectionInfo()))
                {
                    ai.FillSortAsInfo(true, false);
                    count = new AddressBookSortAsRefresher(ai).RefreshStandardDBSortAs((StandardDBConnectionInfo)sdbConnection.BuildConnectionInfo());
                }
                this.Refresh(notify, parent);
            }
            catch (DbException e)
            {
                if (notify)
                    AddressBookTaskDialog.ShowSortAsUpdateFailure(m_abConnection.BuildConnectionInfo(), sdbConnection.BuildConnectionInfo(), e.Message, (IntPtr)parent);
            }
            return (count);
        }

        /// <summary>
        /// Reloads every company and person entity in the context from the store. StoreWins
        /// discards in-memory changes to those entities. An EntityException or DbException is shown
        /// only when notify is set and is not rethrown.
        /// </summary>
        public void Refresh(bool notify, int parent)
        {
            if (AddressBookConnectionStatus == false)
                throw (new System.InvalidOperationException(Resources.Strings.InvalidAddressBookConnectionMsg));
            try
            {
                m_abEntityContext.Refresh(RefreshMode.StoreWins, m_abEntityContext.Companies);
                m_abEntityContext.Refresh(RefreshMode.StoreWins, m_abEntityContext.People);

            }
            catch (EntityException e)
            {
                doShowRefreshException(notify, parent, e);
            }
            catch (DbException e)
            {
                doShowRefreshException(notify, parent, e);
            }
        }

        /// <summary>
        /// Only reports the failure; it leaves the connection status and the context as they are.
        /// </summary>
        private void doShowRefreshException(bool notify, int parent, Exception exception)
        {
            if (notify)
                AddressBookTaskDialog.ShowAddressBookRefreshFailure(m_abConnection.BuildConnectionInfo(), exception.Message, (IntPtr)parent);
        }

        #region IDisposable Members

        /// <summary>
        /// Closes the context once and drops both references. Later calls do nothing because
        /// m_disposed is set.
        /// </summary>
        public void Dispose()
        {
            if (!m_disposed)
            {
                this.Close();
                m_abEntityContext = null;
                m_abConnection = null;
                m_disposed = true;
            }
        }

        #endregion
    }
}
