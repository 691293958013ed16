using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using DorriVia.AddressBook;
using DorriVia.Data.SqlClient;
using Sage.Database.SqlClient;
using Xunit;
using AB = DorriVia.AddressBook.Model;

namespace DorriVia.AddressBook.Tests
{
    public class EstAddressBookTests
    {
        // The serialized address-book connection string the native host hands to Connect.
        private static string AddressBookConnectionString(string server) =>
            new SqlConnectionString(new AddressBookDBConnectionInfo(new InstanceConnectionInfo(server), "AddressBook1")).GetSerializedConnectionString();

        [Fact]
        public void EntityConnectionString_carries_provider_store_and_model_metadata()
        {
            // As Connect does: serialized string -> connection info -> entity connection string.
            var info = (AddressBookDBConnectionInfo)new SqlConnectionString(AddressBookConnectionString(@"srv\SQL1")).BuildConnectionInfo();

            var entity = new EntityConnectionStringBuilder(AB.ConnectionStringConverter.EntityConnectionString(info));
            var store = new SqlConnectionStringBuilder(entity.ProviderConnectionString);

            Assert.Equal("System.Data.SqlClient", entity.Provider);
            Assert.Equal("res://DorriVia.AddressBook/Model.AddressBookEntityDataModel.csdl|res://DorriVia.AddressBook/Model.AddressBookEntityDataModel.ssdl|res://DorriVia.AddressBook/Model.AddressBookEntityDataModel.msl", entity.Metadata);
            Assert.Equal(@"srv\SQL1", store.DataSource);
            Assert.Equal("AddressBook1", store.InitialCatalog);
            Assert.True(store.IntegratedSecurity && store.MultipleActiveResultSets);
            Assert.Throws<ArgumentNullException>(() => AB.ConnectionStringConverter.EntityConnectionString(null));
        }

        [Fact]
        public void Model_maps_a_company_query_onto_the_address_book_tables()
        {
            // The context as Connect builds it, on this machine's server; the query is only
            // translated, so nothing is opened.
            var info = (AddressBookDBConnectionInfo)new SqlConnectionString(AddressBookConnectionString(".")).BuildConnectionInfo();
            using (var context = new AB.AddressBookEntities(AB.ConnectionStringConverter.EntityConnectionString(info)))
            {
                var query = context.Companies.Where(c => c.Name == "Acme").Select(c => c.ShippingAddress.Address1);
                var sql = ((ObjectQuery)query).ToTraceString();

                Assert.Contains("FROM  [dbo].[Company] AS [Extent1]", sql);
                Assert.Contains("[dbo].[Address] AS [Extent2] ON [Extent1].[ShippingAddressId] = [Extent2].[AddressId]", sql);
                Assert.Contains("[Extent2].[Address] AS [Address]", sql);
            }
        }

        [Fact]
        public void Company_record_keeps_the_entity_audit_date()
        {
            // A company as the context hands it over; nothing is loaded from a server.
            var info = (AddressBookDBConnectionInfo)new SqlConnectionString(AddressBookConnectionString(".")).BuildConnectionInfo();
            using (var context = new AB.AddressBookEntities(AB.ConnectionStringConverter.EntityConnectionString(info)))
            {
                context.ContextOptions.LazyLoadingEnabled = false;
                var audited = new DateTime(2024, 3, 5, 12, 0, 0);
                var company = new AB.Company { Name = "Acme", AuditDate = audited };
                context.Companies.Attach(company);

                Assert.Equal(audited.ToOADate(), new ABCompanyRecord(company).AuditDate);
            }
        }

        [Fact]
        public void Connect_failure_leaves_book_closed_and_sort_as_updates_refused()
        {
            // The model loads, so Connect reaches for the server: none runs here, and each try
            // gives up after a second instead of the default minute.
            SqlDBSettings.Settings.SqlConnectionTimeout = 1;
            using (var book = new EstAddressBook())
            {
                Assert.False(book.Connect(AddressBookConnectionString("."), false, 0));
                Assert.False(book.AddressBookConnectionStatus);
                Assert.Null(book.GetCompanyByName("Acme"));

                // The missing argument is reported before the missing connection.
                Assert.Throws<ArgumentNullException>(() => book.UpdateEstimateSortAs("", false, 0));
                var e = Assert.Throws<InvalidOperationException>(() => book.UpdateStandardDBSortAs("Data Source=x", false, 0));
                Assert.Equal("There is no address book connection configured.", e.Message);
            }
        }
    }
}
