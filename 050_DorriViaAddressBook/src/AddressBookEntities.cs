#pragma warning disable 1591

namespace DorriVia.AddressBook
{
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Data.EntityClient;
    
    /// <summary>
    /// There are no comments for DorriVia.AddressBook.AddressBookEntities in the schema.
    /// </summary>
    public class AddressBookEntities : ObjectContext
    {
        /// <summary>
        /// Initializes a new AddressBookEntities object using the connection string found in the 'AddressBookEntities' section of the application configuration file.
        /// </summary>
        public AddressBookEntities() : 
                base("name=AddressBookEntities", "AddressBookEntities")
        {
            // Every constructor has to set this. The base default leaves lazy loading off, so a
            // constructor that skipped it would leave navigation properties such as
            // Company.ShippingAddress empty until they are loaded explicitly.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new AddressBookEntities object.
        /// </summary>
        public AddressBookEntities(string connectionString) : 
                base(connectionString, "AddressBookEntities")
        {
            // The string must be a full entity connection string that carries model metadata as
            // well as the provider connection, not a plain database connection string.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Initialize a new AddressBookEntities object.
        /// </summary>
        public AddressBookEntities(EntityConnection connection) : 
                base(connection, "AddressBookEntities")
        {
            // The second base argument names the default container. The entity set names used
            // below, such as "Addresses", are resolved against it.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        
        #region Entity Sets

        /// <summary>
        /// There are no comments for Addresses in the schema.
        /// </summary>
        public ObjectSet<Address> Addresses
        {
            get
            {
                // The set is created on first access and then reused for the life of this context.
                // The name passed must match an entity set in the container, or CreateObjectSet
                // throws.
                if ((this._Addresses == null))
                {
                    this._Addresses = base.CreateObjectSet<Address>("Addresses");
                }
                return this._Addresses;
            }
        }
        private ObjectSet<Address> _Addresses;

        /// <summary>
        /// There are no comments for Companies in the schema.
        /// </summary>
        public ObjectSet<Company> Companies
        {
            get
            {
                if ((this._Companies == null))
                {
                    this._Companies = base.CreateObjectSet<Company>("Companies");
                }
                return this._Companies;
            }
        }
        private ObjectSet<Company> _Companies;

        /// <summary>
        /// There are no comments for CompanyTrades in the schema.
        /// </summary>
        public ObjectSet<CompanyTrade> CompanyTrades
        {
            get
            {
                if ((this._CompanyTrades == null))
                {
                    this._CompanyTrades = base.CreateObjectSet<CompanyTrade>("CompanyTrades");
                }
                return this._CompanyTrades;
            }
        }
        private ObjectSet<CompanyTrade> _CompanyTrades;

        /// <summary>
        /// There are no comments for People in the schema.
        /// </summary>
        public ObjectSet<Person> People
        {
            get
            {
                if ((this._People == null))
                {
                    this._People = base.CreateObjectSet<Person>("People");
                }
                return this._People;
            }
        }
        private ObjectSet<Person> _People;

        /// <summary>
        /// There are no comments for Regions in the schema.
        /// </summary>
        public ObjectSet<Region> Regions
        {
            get
            {
                if ((this._Regions == null))
                {
                    this._Regions = base.CreateObjectSet<Region>("Regions");
                }
                return this._Regions;
            }
        }
        private ObjectSet<Region> _Regions;

        /// <summary>
        /// There are no comments for Trades in the schema.
        /// </summary>
        public ObjectSet<Trade> Trades
        {
            get
            {
                if ((this._Trades == null))
                {
                    this._Trades = base.CreateObjectSet<Trade>("Trades");
                }
                return this._Trades;
            }
        }
        private ObjectSet<Trade> _Trades;

        #endregion

        #region AddTo Methods

        /// <summary>
        /// Deprecated Method for adding a new object to the Addresses EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAddresses(Address address)
        {
            // The object is attached in the Added state under the named entity set, and it is
            // inserted only when SaveChanges runs. The set name must match the one used by the
            // Addresses property.
            base.AddObject("Addresses", address);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Companies EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCompanies(Company company)
        {
            base.AddObject("Companies", company);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the CompanyTrades EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCompanyTrades(CompanyTrade companyTrade)
        {
            base.AddObject("CompanyTrades", companyTrade);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the People EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToPeople(Person person)
        {
            base.AddObject("People", person);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Regions EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToRegions(Region region)
        {
            base.AddObject("Regions", region);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Trades EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToTrades(Trade trade)
        {
            base.AddObject("Trades", trade);
        }

        #endregion

    }
    
}

#pragma warning restore 1591
