using System;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using DorriVia.AddressBook;
using DorriVia.Data.SqlClient;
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
        public void Connect_failure_leaves_book_closed_and_sort_as_updates_refused()
        {
            using (var book = new EstAddressBook())
            {
                Assert.False(book.Connect(AddressBookConnectionString("no-such-server"), false, 0));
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
