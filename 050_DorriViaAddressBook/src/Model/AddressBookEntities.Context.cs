namespace DorriVia.AddressBook.Model
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    public class AddressBookEntities : ObjectContext
    {
        public AddressBookEntities()
            : base("name=AddressBookEntities", "AddressBookEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public AddressBookEntities(string connectionString)
            : base(connectionString, "AddressBookEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public AddressBookEntities(System.Data.Entity.Core.EntityClient.EntityConnection connection)
            : base(connection, "AddressBookEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    	private ObjectSet<Address> _Addresses;
    	
    	public ObjectSet<Address> Addresses
    	{
    		get
    		{
    			if ((_Addresses == null))
    			{
    				_Addresses = base.CreateObjectSet<Address>("Addresses");
    			}
    			return _Addresses;
    		}
    	}
    	private ObjectSet<Company> _Companies;
    	
    	public ObjectSet<Company> Companies
    	{
    		get
    		{
    			if ((_Companies == null))
    			{
    				_Companies = base.CreateObjectSet<Company>("Companies");
    			}
    			return _Companies;
    		}
    	}
    	private ObjectSet<CompanyTrade> _CompanyTrades;
    	
    	public ObjectSet<CompanyTrade> CompanyTrades
    	{
    		get
    		{
    			if ((_CompanyTrades == null))
    			{
    				_CompanyTrades = base.CreateObjectSet<CompanyTrade>("CompanyTrades");
    			}
    			return _CompanyTrades;
    		}
    	}
    	private ObjectSet<Person> _People;
    	
    	public ObjectSet<Person> People
    	{
    		get
    		{
    			if ((_People == null))
    			{
    				_People = base.CreateObjectSet<Person>("People");
    			}
    			return _People;
    		}
    	}
    	private ObjectSet<Region> _Regions;
    	
    	public ObjectSet<Region> Regions
    	{
    		get
    		{
    			if ((_Regions == null))
    			{
    				_Regions = base.CreateObjectSet<Region>("Regions");
    			}
    			return _Regions;
    		}
    	}
    	private ObjectSet<Trade> _Trades;
    	
    	public ObjectSet<Trade> Trades
    	{
    		get
    		{
    			if ((_Trades == null))
    			{
    				_Trades = base.CreateObjectSet<Trade>("Trades");
    			}
    			return _Trades;
    		}
    	}

        public void AddToAddresses(Address address)
        {
            base.AddObject("Addresses", address);
        }
    
        public void AddToCompanies(Company company)
        {
            base.AddObject("Companies", company);
        }
    
        public void AddToCompanyTrades(CompanyTrade companyTrade)
        {
            base.AddObject("CompanyTrades", companyTrade);
        }
    
        public void AddToPeople(Person person)
        {
            base.AddObject("People", person);
        }
    
        public void AddToRegions(Region region)
        {
            base.AddObject("Regions", region);
        }
    
        public void AddToTrades(Trade trade)
        {
            base.AddObject("Trades", trade);
        }
    }
}
