using System;
using System.Collections.Generic;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// Provides methods that read and write address book and address book header-related data.
	/// </summary>
	public sealed class AddressBookDBService : EntityService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AddressBookDBService"/> class.
		/// </summary>
		/// <param name="connectionInfo">A <see cref="AddressBookDBConnectionInfo"></see></param>
		/// <exception cref="EntityServiceException">Thrown during instantiation if <paramref name="connectionInfo"/>
		/// is null  or cannot be validated, which prevents the <see cref="AddressBookDBService"/> from being created. 
		/// This lets the caller know that the service cannot be used.</exception>
		/// <exception cref="ArgumentException">Thrown if the <paramref name="connectionInfo"/> is not a type
		/// compatible with this <see cref="EntityService"/>-derived type.</exception>
		/// <exception cref="InvalidOperationException">Thrown if the DorriVia Sdk is not initialized.</exception>
		public AddressBookDBService(AddressBookDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		/// <summary>
		/// The constructor only accepts AddressBookDBConnectionInfo, so this cast always succeeds
		/// for this class.
		/// </summary>
		internal new AddressBookDBConnectionInfo ConnectionInfo
		{
			get { return (AddressBookDBConnectionInfo)base.ConnectionInfo; }
		}

		/// <summary>
		/// Reads build info from the Database and returns a BuildInfoEntity object.
		/// </summary>
		/// <returns>An BuildInfoEntity object which contains build info from the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		/// <remarks>The build info string from the database can be acquired from the <see cref="BuildInfoEntity.BuildInfo"/> property.
		/// This string has a max length of 150 characters and contains contains the DorriVia version, Build number and date/time Build occurred.
		/// Returns null if no build info is found.
		/// </remarks>
		public BuildInfoEntity ReadBuildInfo()
		{
			// Returns null when the database has no build info.
			return UseStrategy(strategy => strategy.ReadBuildInfo());
		}

		/// <summary>
		/// Reads all the companies in the Database and returns an collection of CompanyEntity objects found.
		/// </summary>
		/// <returns>A collection of CompanyEntity objects.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public CompanyEntityCollection ReadCompanies()
		{
			return UseStrategy(strategy => strategy.ReadCompanies());
		}

		/// <summary>
		/// Creates a CompanyEntity for the existing Company in the Database and returns it.
		/// </summary>
		/// <param name="companyId">A GUID that represents the company.</param>
		/// <returns>A CompanyEntity object of the loaded Company, or null if not found.</returns>
		/// <remarks>If a company is not found, and does not throw an exception, null is returned.</remarks>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public CompanyEntity ReadCompany(Guid companyId)
		{
			return UseStrategy(strategy => strategy.ReadCompany(companyId));
		}

		/// <summary>
		/// Gets the count of companies in the Database.
		/// </summary>
		/// <returns>The number of Company records contained in the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public int ReadCompanyCount()
		{
			return UseStrategy(strategy => strategy.ReadCompanyCount());
		}

		/// <summary>
		/// Reads all the persons or the contacts of the companies in the Database and returns an collection of PersonEntity objects found.
		/// </summary>
		/// <returns>A collection of PersonEntity objects.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public PersonEntityCollection ReadPersons()
		{
			return UseStrategy(strategy => strategy.ReadPersons());
		}

		/// <summary>
		///  Creates a PersonEntity for the Person contact of the existing Company in the Database and returns it.
		/// </summary>
		/// <param name="personId">A GUID that represents the person or the contact of the Company.</param>
		/// <returns>A PersonEntity object of the loaded person, or null if not found.</returns>
		/// <remarks>If a PersonEntity is not found, and does not throw an exception, null is returned.</remarks>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public PersonEntity ReadPerson(Guid personId)
		{
			return UseStrategy(strategy => strategy.ReadPerson(personId));
		}

		/// <summary>
		/// Gets the count of person or the contacts of the companies in the Database.
		/// </summary>
		/// <returns>The number of Person records contained in the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public int ReadPersonCount()
		{
			return UseStrategy(strategy => strategy.ReadPersonCount());
		}

		/// <summary>
		/// Reads all the regions in the Database and returns an collection of RegionEntity objects found.
		/// </summary>
		/// <returns>A collection of RegionEntity objects.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public RegionEntityCollection ReadRegions()
		{
			return UseStrategy(strategy => strategy.ReadRegions());
		}

		/// <summary>
		/// Creates a RegionEntity for the Region in the Database and returns it.
		/// </summary>
		/// <param name="regionName">The name of the region to read.</param>
		/// <returns>A RegionEntity object loaded with the found record, or null if not found.</returns>
		/// <remarks>If a region is not found, and does not throw an exception, null is returned.</remarks>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public RegionEntity ReadRegion(string regionName)
		{
			return UseStrategy(strategy => strategy.ReadRegion(regionName));
		}

		/// <summary>
		/// Gets the count of regions in the Database.
		/// </summary>
		/// <returns>The number of Region records contained in the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public int ReadRegionCount()
		{
			return UseStrategy(strategy => strategy.ReadRegionCount());
		}

		/// <summary>
		/// Reads all the trades in the Database and returns an collection of TradeEntity objects found.
		/// </summary>
		/// <returns>A collection of TradeEntity objects.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public TradeEntityCollection ReadTrades()
		{
			return UseStrategy(strategy => strategy.ReadTrades());
		}

		/// <summary>
		/// Creates a TradeEntity for the Trade in the Database and returns it.
		/// </summary>
		/// <param name="tradeName">The name of the trade to read.</param>
		/// <returns>A TradeEntity object with the loaded Trade, or null if not found.</returns>
		/// <remarks>If a trade is not found, and does not throw an exception, null is returned.</remarks>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public TradeEntity ReadTrade(string tradeName)
		{
			return UseStrategy(strategy => strategy.ReadTrade(tradeName));
		}

		/// <summary>
		/// Gets the count of trades in the Database.
		/// </summary>
		/// <returns>The number of Trade records contained in the Database.</returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public int ReadTradeCount()
		{
			return UseStrategy(strategy => strategy.ReadTradeCount());
		}

		/// <summary>
		/// Reads all the address book header entities and returns them in an AddressBookDBHeaderEntities instance.
		/// </summary>
		/// <returns>A AddressBookDBHeaderEntities object loaded with the existing region, trade and company entities.
		/// </returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public AddressBookDBHeaderEntities ReadHeaderEntities()
		{
			return UseStrategy(strategy => strategy.ReadHeaderEntities());
		}

		/// <summary>
		/// Reads all the address book entities and returns them in an AddressBookDBEntities instance.
		/// </summary>
		/// <returns>A AddressBookDBEntities object loaded with the existing region, trade and company entities.
		/// </returns>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the
		/// operation.</exception>
		public AddressBookDBEntities ReadEntities()
		{
			return UseStrategy(strategy => strategy.ReadEntities());
		}

		/// <summary>
		/// Updates the existing regions, trades and companies in the database with the entities provided in the <paramref name="headerEntities"/>.
		/// </summary>
		/// <param name="headerEntities">An AddressBookDBHeaderEntities object with the regions, trades and companies to write.</param>
		/// <exception cref="ArgumentNullException">Thrown when the supplied <paramref name="headerEntities"/> is null.</exception>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the operation.</exception>
		/// <exception cref="ValidationException">Thrown when an entity of the <paramref name="headerEntities"/> is empty or null, 
		///  or it failed validation.</exception>
		public void WriteEntities(AddressBookDBHeaderEntities headerEntities)
		{
			// Checked here so null is reported as ArgumentNullException instead of reaching the
			// shared container write.
			if (headerEntities == null)
			{
				throw new ArgumentNullException("headerEntities");
			}

			WriteEntityContainer(headerEntities);
		}

		/// <summary>
		/// Updates an AddressBookDB with the entities provided in the <paramref name="entities"/>.
		/// </summary>
		/// <param name="entities">An AddressBookDBEntities object with the entities to write.</param>
		/// <exception cref="ArgumentNullException">Thrown when the supplied <paramref name="entities"/> is null.</exception>
		/// <exception cref="EntityServiceException">Thrown when the service is in error and can't perform the operation.</exception>
		/// <exception cref="ValidationException">Thrown when an entity of the <paramref name="entities"/> is empty or null, 
		///  or it failed validation.</exception>
		public void WriteEntities(AddressBookDBEntities entities)
		{
			// Same null rule as the header overload.
			if (entities == null)
			{
				throw new ArgumentNullException("entities");
			}

			WriteEntityContainer(entities);
		}

		/// <summary>
		/// This method should only be called from <see cref="CompanyEntity.PrimaryContactPerson"/>.
		/// </summary>
		/// <param name="companyId">Id of the company to read the primary contact for.</param>
		/// <returns>The primary contact for the provided <paramref name="companyId"/>.</returns>
		internal PersonEntity ReadPrimaryContactPerson(Guid companyId)
		{
			return UseStrategy(strategy => strategy.ReadPrimaryContactPerson(companyId));
		}

		/// <summary>
		/// This method should only be called from <see cref="CompanyEntity.PrimaryContactPerson"/>,
		/// which is the only way to set the primary contact for a company.
		/// </summary>
		internal void WritePrimaryContactPerson(CompanyEntity company, PersonEntity person)
		{
			// Only the company is required; a null person clears the primary contact through the
			// second strategy call.
			if (company == null)
			{
				throw new ArgumentNullException("company");
			}

			UseStrategy(
				strategy =>
				{
					// Capacity 2 fits the company plus the optional person.
					var entities = new List<Entity>(2) { company };
					if (person != null)
					{
						// The person is tied to the company before the write, so both records are
						// saved with that link before the primary contact is set.
						person.Company = company;
						entities.Add(person);
					}
					// The entities are written first so the company and person exist in the
					// database when the primary contact link references them by id.
					strategy.WriteEntities(entities);
					strategy.WritePrimaryContactPerson(company.Id, person);

					// Arbitrary fixed return value to get around lack of type inference that would allow
					// void return value.
					return 0;
				});
		}

		/// <summary>
		/// This method should only be called from <see cref="CompanyEntity.Contacts"/>.
		/// </summary>
		internal PersonEntityCollection ReadCompanyPersons(CompanyEntity company)
		{
			return UseStrategy(strategy => strategy.ReadCompanyPersons(company));
		}

		/// <summary>
		/// This overload is included because address books have regions that aren't enclosed in header
		/// entities, and are referenced by company records.
		/// </summary>
		internal RegionEntity ReadRegionById(int regionId)
		{
			return UseStrategy(strategy => strategy.ReadRegionById(regionId));
		}

		/// <summary>
		/// Read the non-header Address entity associated with the given id.
		/// </summary>
		/// <param name="addressId">The id to read by.</param>
		/// <returns>The non-header address entity with the given id, if one exists,
		/// otherwise null.</returns>
		internal AddressEntity ReadAddress(int addressId)
		{
			return UseStrategy(strategy => strategy.ReadAddress(addressId));
		}

		/// <summary>
		/// This overload is included because address books have trades that aren't enclosed in header
		/// entities, which are associated with company records.
		/// </summary>
		internal TradeEntityCollection ReadCompanyTrades(CompanyEntity company)
		{
			return UseStrategy(strategy => strategy.ReadCompanyTrades(company));
		}

		/// <summary>
		/// Used by Auto Subscription
		/// </summary>
		/// <param name="trade">Trade with a primary key to read companies for.</param>
		/// <returns>The companies associated with the trade.</returns>
		internal CompanyEntityCollection ReadTradeCompanies(TradeEntity trade)
		{
			return UseStrategy(strategy => strategy.ReadTradeCompanies(trade));
		}

		/// <summary> 
		/// Used by Auto subscription.
		/// </summary>
		internal IList<CompanyTradeEntity> ReadCompanyTradeAssociations()
		{
			return UseStrategy(strategy => strategy.ReadCompanyTradeAssociations());
		}
		/// <summary>
		/// Gets a list of all addresses since there is no address table
		/// </summary>
		/// <returns>A list of addresses</returns>
		internal IList<AddressEntity> ReadAddresses()
		{
			return UseStrategy(strategy => strategy.ReadAddresses());
		}

		/// <summary>
		/// Uses the Address Book strategy and executes the specified function.
		/// </summary>
		/// <typeparam name="TResult">The type of result that will be returned by the function.</typeparam>
		/// <param name="func">The function that will be executed.</param>
		/// <returns>The result of executing the specified function.</returns>
		private TResult UseStrategy<TResult>(Func<IAddressBookDBServiceStrategy, TResult> func)
		{
			// Resolved once per call; see the formula service for the same per-call cache
			// lifetime.
			var readCache = GetNonNullReadCache();
			using (var strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				// Always uses the address book strategy directly, independent of the base class
				// type switch.
				var strategy =
					strategyFactory.CreateAddressBookDBServiceStrategy(ConnectionInfo, ReadOptions, readCache);
				return func(strategy);
			}
		}
	}
}
