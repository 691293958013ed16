/*
 * Reads the address book tables (companies, persons, regions, trades, addresses and company–trade
 * links) from SQL Server into entity objects, and holds the write policies that save them back.
 * Each read builds an entity per row, adds the result to the shared ReadCache, then fills in
 * related entities from that cache, guided by ReadOptions. Lookups between companies and trades
 * are answered in memory from the cached CompanyTrade rows rather than by SQL joins. Full reads
 * must load addresses, regions and trades before companies, and companies before persons, so later
 * steps resolve references from entries already in the cache. The nested writer policies send bulk
 * or single-row stored procedure calls inside a caller's transaction, and replace whole sets of
 * company–trade links with a delete followed by one insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DorriVia.Data.EntityValues;

namespace DorriVia.Data.SqlClient
{
	/// <summary>
	/// SQL Server strategy for the address book database; the Helper, ReadCache, ReadOptions and
	/// ServiceStrategyFactory it uses come from the base class.
	/// </summary>
	internal class SqlAddressBookDBServiceStrategy : SqlDBServiceStrategyBase, IAddressBookDBServiceStrategy
	{
		#region Queries

		/// <summary>
		/// Base SELECT texts. Each public read appends its own WHERE or ORDER BY, or puts a
		/// COUNT(*) batch in front of it, so every query returns columns in the order the matching
		/// *Values.AddressBookDBRead expects.
		/// </summary>
		private const string SelectCompanyQuery = @"
SELECT
    [CompanyId],
    [Name],
    [SortAs],
    [RegionId],
    [Location],
    [PrimaryPhone],
    [OtherPhone],
    [PrimaryFax],
    [EmailAddress],
    [WebAddress],
    [ShippingAddressId],
    [RemittanceAddressId],
    [StreetAddressId],
    [OtherAddressId],
    [IsMinorityBusinessEnterprise],
    [IsWomenBusinessEnterprise],
    [IsSmallBusinessEnterprise],
    [IsDisadvantagedBusinessEnterprise],
    [IsVeteranBusinessEnterprise],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Company]";

		private const string SelectPersonQuery = @"
SELECT
    [PersonId],
    [CompanyId],
    [PersonAddressId],
    [Name],
    [SortAs],
    [JobTitle],
    [Department],
    [BusinessPhone],
    [BusinessFax],
    [BusinessPhoneExtension],
    [MobilePhone],
    [OtherPhone1],
    [OtherPhone2],
    [OtherPhone3],
    [EmailAddress],
    [WebAddress],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName],
    [IsPrimaryEstimatingContact]
FROM
    [dbo].[Person]";

		private const string SelectRegionQuery = @"
SELECT
    [RegionId],
    [Name],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Region]";

		private const string SelectTradeQuery = @"
SELECT
    [TradeId],
    [Name],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Trade]";

		private const string SelectAddressQuery = @"
SELECT
    [AddressId],
    [Address],
    [City],
    [State],
    [PostalCode],
    [Country],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Address]";

		#endregion

		/// <summary>
		/// Passes every argument to the base class; this class keeps no state of its own beyond
		/// what the base holds.
		/// </summary>
		internal SqlAddressBookDBServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory, AddressBookDBConnectionInfo connectionInfo,
			EntityReadOptions readOptions, EntityReadCacheSet readCache)
			: base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
		{
		}

		/// <summary>
		/// Hides the base property so callers get the address-book type without casting; the cast
		/// throws if the base holds some other connection info type.
		/// </summary>
		internal new AddressBookDBConnectionInfo ConnectionInfo
		{
			get { return (AddressBookDBConnectionInfo) base.ConnectionInfo; }
		}

		#region IAddressBookDBServiceStrategy Members

		/// <summary>
		/// Builds a full snapshot: header, addresses, and then regions, trades, companies and
		/// persons when ReadOptions asks for each.
		/// </summary>
		public AddressBookDBEntities ReadEntities()
		{
			var result = new AddressBookDBEntities
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions,
				Headers = new AddressBookDBHeaderEntities{ConnectionInfo = ConnectionInfo,ReadOptions = ReadOptions}
			};

			ReadBuildInfo(result.Headers);
			// Addresses are read whatever the options say and go into AddressCache before
			// companies, so company and person address resolution can use them.
			ReadAddresses(result);
			ReadRegions(result);
			ReadTrades(result);
			// Companies come after regions and trades, because their Region and CompanyTrades are
			// resolved from those caches.
			ReadCompanies(result);
			// Persons come last, and this step runs no query of its own; it copies whatever
			// PersonCache holds.
			ReadPersons(result);

			return result;
		}

		public AddressBookDBHeaderEntities ReadHeaderEntities()
		{
			var result = new AddressBookDBHeaderEntities
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions
			};

			ReadBuildInfo(result);

			return result;
		}

		/// <summary>
		/// Reads every company ordered by SortAs, caches them, and attaches their related entities
		/// in one pass over the caches.
		/// </summary>
		public CompanyEntityCollection ReadCompanies()
		{
			// The batch's first result set is the row count, and
			// ReadMultipleFromCommandTextWithCount passes it to the capacity callback so the
			// collection is sized before the rows arrive.
			var query = "SELECT COUNT(*) FROM [dbo].[Company];";
			query += SelectCompanyQuery + " ";
			query += " ORDER BY  [SortAs]";
			var entities = new CompanyEntityCollection();

			Helper.ReadMultipleFromCommandTextWithCount(query, null, entities,
				capacity => entities.Capacity = capacity, 
				ReadCompanyEntity);

			// The companies are cached before related entities are resolved, so persons that
			// resolve their company through CompanyCache can find these instances.
			ReadCache.CompanyCache.AddAll(entities);

			ReadCompanyRelatedEntities(entities);

			return entities;
		}

		/// <summary>
		/// Fetches one company by id and resolves its related entities; Guid.Empty returns null
		/// without a query.
		/// </summary>
		public CompanyEntity ReadCompany(Guid companyId)
		{
			if (companyId == Guid.Empty)
				return null;

			DbParameter[] parameters = {
				Helper.CreateParameter("CompanyId", companyId)
			};

			var query = SelectCompanyQuery;
				query += @"
WHERE
    [CompanyId] = @CompanyId ";

			var result = Helper.ReadSingleFromCommandText<CompanyEntity>(query, parameters, ReadCompanyEntity);

			// The result goes into the cache even when no row matched; ReadCompanyRelatedEntities
			// then returns at once for a null company.
			ReadCache.CompanyCache.Add(result);
			ReadCompanyRelatedEntities(result);

			return result;
		}

		public int ReadCompanyCount()
		{
			return Helper.ReadEntityCount("Company");
		}

		/// <summary>
		/// Same pattern as ReadCompanies: count, then all rows ordered by SortAs, then cache, then
		/// resolve Address and Company per person.
		/// </summary>
		public PersonEntityCollection ReadPersons()
		{
			var query = "SELECT COUNT(*) FROM [dbo].[Person];";
			query += SelectPersonQuery + " ";
			query += " ORDER BY  [SortAs]";
			var entities = new PersonEntityCollection();

			Helper.ReadMultipleFromCommandTextWithCount(query, null, entities,
				capacity => entities.Capacity = capacity,
				ReadPersonEntity);

			ReadCache.PersonCache.AddAll(entities);

			ReadPersonRelatedEntities(entities);

			return entities;
		}

		/// <summary>
		/// Returns the persons belonging to one company, ordered by SortAs. A null company, an
		/// empty id or a company with no LastModifiedAt gets a new empty collection and no query is
		/// run.
		/// </summary>
		public PersonEntityCollection ReadCompanyPersons(CompanyEntity company)
		{
			if (company == null)
				return new PersonEntityCollection();

			if (company.Id == Guid.Empty)
				return new PersonEntityCollection();

			// The writer policies treat a missing LastModifiedAt as an entity that has not been
			// persisted, so there are no rows to look for.
			if (!company.LastModifiedAt.HasValue)
				return new PersonEntityCollection();

			var query = SelectPersonQuery;
				query += @"
WHERE
    [CompanyId] = @CompanyId ";
			query += " ORDER BY  [SortAs]";

			DbParameter[] parameters = {
				Helper.CreateParameter("CompanyId", company.Id)
			};

			var result = new PersonEntityCollection();
			Helper.ReadMultipleFromCommandText(query, parameters, result,ReadPersonEntity);

			// The company that was passed in is what gets cached here; the persons themselves are
			// not added to PersonCache.
			ReadCache.CompanyCache.Add(company);
			ReadPersonRelatedEntities(result);

			return result;
		}

		/// <summary>
		/// Single-person lookup; Guid.Empty returns null. Unlike ReadPersons, the related company
		/// is loaded with a fresh ReadCompany query.
		/// </summary>
		public PersonEntity ReadPerson(Guid personId)
		{
			if (personId == Guid.Empty)
				return null;

			DbParameter[] parameters ={
				Helper.CreateParameter("PersonId", personId)
			};

			var query = SelectPersonQuery;
				query += @"
WHERE
    [PersonId] = @PersonId ";

			var result = Helper.ReadSingleFromCommandText(query, parameters, ReadPersonEntity);

			ReadCache.PersonCache.Add(result);
			ReadPersonRelatedEntities(result);

			return result;
		}

		public int ReadPersonCount()
		{
			return Helper.ReadEntityCount("Person");
		}

		/// <summary>
		/// Finds the person flagged IsPrimaryEstimatingContact for a company.
		/// ReadSingleFromCommandText yields one entity, so if several rows carry the flag only one
		/// of them is returned. The result is not added to PersonCache.
		/// </summary>
		public PersonEntity ReadPrimaryContactPerson(Guid companyId)
		{
			if (companyId == Guid.Empty)
				return null;

			DbParameter[] parameters ={
				Helper.CreateParameter("CompanyId", companyId),
				Helper.CreateParameter("IsPrimaryEstimatingContact", true)
			};

			var query = SelectPersonQuery;
				query += @"
WHERE
    [CompanyId] = @CompanyId
    AND [IsPrimaryEstimatingContact] = @IsPrimaryEstimatingContact ";

			var result = Helper.ReadSingleFromCommandText(query, parameters, ReadPersonEntity);

			ReadPersonRelatedEntities(result);

			return result;
		}

		/// <summary>
		/// Moves the primary contact flag inside one command batch: the first UPDATE clears it for
		/// every person of the company, the second sets it on the chosen person, and only if that
		/// person belongs to the same company.
		/// </summary>
		public void WritePrimaryContactPerson(Guid companyId, PersonEntity person)
		{
			// A null person becomes Guid.Empty so both parameters can still be created; the
			// clearing UPDATE runs either way.
			var personId = (person == null) ? Guid.Empty : person.Id;

			DbParameter[] parameters ={
				Helper.CreateParameter("PersonId", personId),
				Helper.CreateParameter("CompanyId", companyId)
			};

			var statements = @"
UPDATE [dbo].[Person]
SET
    [IsPrimaryEstimatingContact] = 0
WHERE
    [CompanyId] = @CompanyId;

UPDATE [dbo].[Person]
SET
    [IsPrimaryEstimatingContact] = 1
WHERE
    [PersonId] = @PersonId AND
    [CompanyId] = @CompanyId";

			Helper.ExecuteNonReaderCommandText(statements, parameters);
		}

		/// <summary>
		/// Looks a region up by exact name and caches the hit; a null or empty name returns null
		/// without a query.
		/// </summary>
		public RegionEntity ReadRegion(string regionName)
		{
			if (String.IsNullOrEmpty(regionName))
				return null;

			DbParameter[] parameters = {
				Helper.CreateParameter("Name", regionName, 50)
			};

			var query = SelectRegionQuery;
				query += @"
WHERE
    [Name] = @Name ";

			var result = Helper.ReadSingleFromCommandText(query, parameters, ReadRegionEntity);

			ReadCache.RegionCache.Add(result);

			return result;
		}

		/// <summary>
		/// Ids below 1 return null without a query. Unlike ReadRegion, the result is returned
		/// without being added to RegionCache.
		/// </summary>
		public RegionEntity ReadRegionById(int regionId)
		{
			if (regionId < 1)
				return null;

			DbParameter[] parameters = {
				Helper.CreateParameter("RegionId", regionId)
			};

			var query = SelectRegionQuery;
				query += @"
WHERE
    [RegionId] = @RegionId ";

			return Helper.ReadSingleFromCommandText(query, parameters, ReadRegionEntity);
		}

		/// <summary>
		/// All regions ordered by Name, using the same count-then-rows batch to size the collection
		/// before it is cached.
		/// </summary>
		public RegionEntityCollection ReadRegions()
		{
			var query = "SELECT COUNT(*) FROM [dbo].[Region];";
			query += SelectRegionQuery + " ";
			query += " ORDER BY  [Name]";
			var entities = new RegionEntityCollection();

			Helper.ReadMultipleFromCommandTextWithCount(query, null, entities,
				capacity => entities.Capacity = capacity,
				ReadRegionEntity);

			ReadCache.RegionCache.AddAll(entities);

			return entities;
		}

		public int ReadRegionCount()
		{
			return Helper.ReadEntityCount("Region");
		}

		/// <summary>
		/// Trade lookup by name; once cached, it fills TradeCompanies if the options ask for it.
		/// </summary>
		public TradeEntity ReadTrade(string tradeName)
		{
			if (String.IsNullOrEmpty(tradeName))
				return null;

			DbParameter[] parameters ={
				Helper.CreateParameter("Name", tradeName, 250)
			};

			var query = SelectTradeQuery;
				query += @"
WHERE
    [Name] = @Name ";

			var result = Helper.ReadSingleFromCommandText(query, parameters, ReadTradeEntity);

			ReadCache.TradeCache.Add(result);
			ReadTradeRelatedEntities(result);

			return result;
		}

		/// <summary>
		/// Reads all trades by Name, caches them and builds every TradeCompanies in one pass over
		/// the association cache.
		/// </summary>
		public TradeEntityCollection ReadTrades()
		{
			var query = "SELECT COUNT(*) FROM [dbo].[Trade];";
			query += SelectTradeQuery + " ";
			query += " ORDER BY  [Name]";
			var entities = new TradeEntityCollection();

			Helper.ReadMultipleFromCommandTextWithCount(query, null, entities,
				capacity => entities.Capacity = capacity,
				ReadTradeEntity);

			ReadCache.TradeCache.AddAll(entities);
			ReadTradeRelatedEntities(entities);

			return entities;
		}

		public int ReadTradeCount()
		{
			return Helper.ReadEntityCount("Trade");
		}

		/// <summary>
		/// Ids below 1 return null without a query, and the result is not cached here.
		/// </summary>
		public AddressEntity ReadAddress(Int32 addressId)
		{
			if (addressId < 1)
				return null;

			DbParameter[] parameters ={
				Helper.CreateParameter("AddressId", addressId)
			};

			var query = SelectAddressQuery;
				query += @"
WHERE
    [AddressId] = @AddressId ";

			return Helper.ReadSingleFromCommandText(query, parameters, ReadAddressEntity);
		}

		/// <summary>
		/// Unlike the other list reads there is no ORDER BY, so addresses come back in whatever
		/// order the server gives them.
		/// </summary>
		public IList<AddressEntity> ReadAddresses()
		{
			var query = "SELECT COUNT(*) FROM [dbo].[Address];";
			query += SelectAddressQuery + " ";
			var entities = new List<AddressEntity>();

			Helper.ReadMultipleFromCommandTextWithCount(query, null, entities,
				capacity => entities.Capacity = capacity,
				ReadAddressEntity);

			return entities;
		}

		/// <summary>
		/// Answers in memory: gathers the company ids linked to the trade in CompanyTradeCache,
		/// then keeps the cached companies with those ids, in cache order. A null trade, an id
		/// below 1 or a trade being deleted gets an empty collection.
		/// </summary>
		public CompanyEntityCollection ReadTradeCompanies(TradeEntity trade)
		{
			if (trade == null)
				return new CompanyEntityCollection();

			if (trade.Id < 1)
				return new CompanyEntityCollection();

			if (trade.IsEntityStateDeletedOrDeletePending)
				return new CompanyEntityCollection();

			// GetAllEntities is given the factory, so the cache can load its full contents before
			// the loop runs.
			var companyTrades = ReadCache.CompanyTradeCache.GetAllEntities(ServiceStrategyFactory);
			var companyIds = new HashSet<Guid>();
			foreach (var entry in companyTrades)
			{
				if (entry.TradeId == trade.Id)
				{
					companyIds.Add(entry.CompanyId);
				}
			}

			// The HashSet means a company linked twice to the same trade is still added only once.
			var companies = ReadCache.CompanyCache.GetAllEntities(ServiceStrategyFactory);
			var result = new CompanyEntityCollection();
			foreach (var entry in companies)
			{
				if (companyIds.Contains(entry.Id))
				{
					result.Add(entry);
				}
			}

			return result;
		}

		/// <summary>
		/// Mirror of ReadTradeCompanies keyed by company. It also returns empty for a company that
		/// has not been persisted, which is judged by a missing LastModifiedAt.
		/// </summary>
		public TradeEntityCollection ReadCompanyTrades(CompanyEntity company)
		{
			if (company == null)
				return new TradeEntityCollection();

			if (company.Id == Guid.Empty)
				return new TradeEntityCollection();

			if (!company.LastModifiedAt.HasValue)
				return new TradeEntityCollection();

			if (company.IsEntityStateDeletedOrDeletePending)
				return new TradeEntityCollection();

			var companyTrades = ReadCache.CompanyTradeCache.GetAllEntities(ServiceStrategyFactory);
			var tradeIds = new HashSet<int>();
			foreach (var entry in companyTrades)
			{
				if (entry.CompanyId == company.Id)
				{
					tradeIds.Add(entry.TradeId);
				}
			}

			// The result keeps TradeCache order, not the order of the association rows.
			var allTrades = ReadCache.TradeCache.GetAllEntities(ServiceStrategyFactory);
			var result = new TradeEntityCollection();
			foreach (var entry in allTrades)
			{
				if (tradeIds.Contains(entry.Id))
				{
					result.Add(entry);
				}
			}

			return result;
		}

		/// <summary>
		/// Plain read of every link row, with no count prefix and no ordering; the list grows as
		/// rows are added.
		/// </summary>
		public IList<CompanyTradeEntity> ReadCompanyTradeAssociations()
		{
			var query = @"
SELECT
    [CompanyTradeId],
    [CompanyId],
    [TradeId],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[CompanyTrade];";
			var result = new List<CompanyTradeEntity>();

			Helper.ReadMultipleFromCommandText(query, null, result, ReadCompanyTradeEntity);

			return result;
		}

		#endregion

		#region DataReader

		/// <summary>
		/// Groups all cached persons by CompanyId in one pass, then gives every company its group,
		/// or a new empty collection if it has none. For example, persons A(c1), B(c1) and C(empty
		/// id) produce c1 → {A, B}, and C is skipped.
		/// </summary>
		private void ReadCompanyPersonRelatedEntities(ICollection<CompanyEntity> entities)
		{
			if (!CompanyEntity.ShouldReadWithPersons(ReadOptions))
				return;

			// Sized by the number of companies, because there is at most one bucket per company id
			// that appears.
			var personsByCompanyId = new Dictionary<Guid, PersonEntityCollection>(entities.Count);
			var persons = ReadCache.PersonCache.GetAllEntities(ServiceStrategyFactory);
			foreach (var person in persons)
			{
				var companyId = person.CompanyId;
				if (companyId == Guid.Empty)
					continue;

				PersonEntityCollection relatedPersons;
				if (!personsByCompanyId.TryGetValue(companyId, out relatedPersons))
				{
					relatedPersons = new PersonEntityCollection();
					personsByCompanyId.Add(companyId, relatedPersons);
				}

				relatedPersons.Add(person);
			}

			// Every company in the batch ends up with a non-null Persons collection, even when it
			// has no people.
			foreach (var entity in entities)
			{
				PersonEntityCollection relatedPersons;
				if (!personsByCompanyId.TryGetValue(entity.Id, out relatedPersons))
				{
					relatedPersons = new PersonEntityCollection();
				}

				entity.Persons = relatedPersons;
			}
		}

		/// <summary>
		/// Region is resolved through RegionCache.Resolve using each company's RegionId.
		/// </summary>
		private void ReadCompanyRegionRelatedEntities(IEnumerable<CompanyEntity> entities)
		{
			if (!CompanyEntity.ShouldReadWithRegion(ReadOptions))
				return;

			foreach (var entity in entities)
			{
				entity.Region = ReadCache.RegionCache.Resolve(ServiceStrategyFactory, entity.RegionId);
			}
		}

		/// <summary>
		/// The four option flags are read once, outside the loop; if none is set the method returns
		/// before touching the address cache.
		/// </summary>
		private void ReadCompanyAddressRelatedEntities(IEnumerable<CompanyEntity> entities)
		{
			bool readShippingAddress = CompanyEntity.ShouldReadWithShippingAddress(ReadOptions);
			bool readRemittanceAddress = CompanyEntity.ShouldReadWithRemittanceAddress(ReadOptions);
			bool readStreetAddress = CompanyEntity.ShouldReadWithStreetAddress(ReadOptions);
			bool readOtherAddress = CompanyEntity.ShouldReadWithOtherAddress(ReadOptions);

			if (!readShippingAddress && !readRemittanceAddress && !readStreetAddress && !readOtherAddress)
				return;

			var cache = ReadCache.AddressCache;
			foreach (var entity in entities)
			{
				if (readShippingAddress)
				{
					entity.ShippingAddress = cache.Resolve(ServiceStrategyFactory, entity.ShippingAddressId);
				}

				if (readRemittanceAddress)
				{
					entity.RemittanceAddress = cache.Resolve(ServiceStrategyFactory, entity.RemittanceAddressId);
				}

				if (readStreetAddress)
				{
					entity.StreetAddress = cache.Resolve(ServiceStrategyFactory, entity.StreetAddressId);
				}

				if (readOtherAddress)
				{
					entity.OtherAddress = cache.Resolve(ServiceStrategyFactory, entity.OtherAddressId);
				}
			}
		}

		/// <summary>
		/// Builds a company-id → trade-id set map from the association rows, then for each company
		/// scans all cached trades and keeps those whose id is in that company's set.
		/// </summary>
		private void ReadCompanyTradeRelatedEntities(ICollection<CompanyEntity> entities)
		{
			if (!CompanyEntity.ShouldReadWithCompanyTrades(ReadOptions))
				return;

			var companyTrades = ReadCache.CompanyTradeCache.GetAllEntities(ServiceStrategyFactory);
			// A HashSet per company drops duplicate link rows, so a trade appears at most once.
			var tradesByCompanyId = new Dictionary<Guid, ISet<int>>(entities.Count);
			foreach (var entry in companyTrades)
			{
				ISet<int> tradeIds;
				if (!tradesByCompanyId.TryGetValue(entry.CompanyId, out tradeIds))
				{
					tradeIds = new HashSet<int>();
					tradesByCompanyId.Add(entry.CompanyId, tradeIds);
				}

				tradeIds.Add(entry.TradeId);
			}

			var allTrades = ReadCache.TradeCache.GetAllEntities(ServiceStrategyFactory);
			foreach (var entity in entities)
			{
				// A company with no link rows still gets a CompanyTradesEntity, wrapping an empty
				// trade collection.
				TradeEntityCollection trades = new TradeEntityCollection();
				ISet<int> tradeIds;
				if (tradesByCompanyId.TryGetValue(entity.Id, out tradeIds))
				{
					foreach (var trade in allTrades)
					{
						if (tradeIds.Contains(trade.Id))
						{
							trades.Add(trade);
						}
					}
				}

				entity.CompanyTrades = new CompanyTradesEntity(entity, trades);
			}
		}

		/// <summary>
		/// Empty batches return early, so no cache is loaded just to resolve nothing.
		/// </summary>
		private void ReadCompanyRelatedEntities(ICollection<CompanyEntity> entities)
		{
			if (entities.Count == 0)
				return;

			ReadCompanyPersonRelatedEntities(entities);
			ReadCompanyRegionRelatedEntities(entities);
			ReadCompanyAddressRelatedEntities(entities);
			ReadCompanyTradeRelatedEntities(entities);
		}

		/// <summary>
		/// Single-trade version: reuses ReadTradeCompanies, which runs the cache lookup for this
		/// one trade.
		/// </summary>
		private void ReadTradeRelatedEntities(TradeEntity entity)
		{
			if (entity == null)
				return;

			if (TradeEntity.ShouldReadWithTradeCompanies(ReadOptions))
			{
				var companies = ReadTradeCompanies(entity);
				entity.TradeCompanies = new TradeCompaniesEntity(entity, companies);
			}
		}

		/// <summary>
		/// Batch version: one pass builds a trade-id → company-id set map, then each trade scans
		/// all cached companies once. Every trade gets a TradeCompaniesEntity, empty if it has no
		/// links.
		/// </summary>
		private void ReadTradeRelatedEntities(ICollection<TradeEntity> entities)
		{
			if (entities.Count == 0)
				return;

			if (!TradeEntity.ShouldReadWithTradeCompanies(ReadOptions))
				return;

			var companyTrades = ReadCache.CompanyTradeCache.GetAllEntities(ServiceStrategyFactory);
			var companiesByTradeId = new Dictionary<int, ISet<Guid>>(entities.Count);
			foreach (var entry in companyTrades)
			{
				ISet<Guid> companyIds;
				if (!companiesByTradeId.TryGetValue(entry.TradeId, out companyIds))
				{
					companyIds = new HashSet<Guid>();
					companiesByTradeId.Add(entry.TradeId, companyIds);
				}

				companyIds.Add(entry.CompanyId);
			}

			var allCompanies = ReadCache.CompanyCache.GetAllEntities(ServiceStrategyFactory);
			foreach (var entity in entities)
			{
				CompanyEntityCollection companies = new CompanyEntityCollection();
				ISet<Guid> companyIds;
				if (companiesByTradeId.TryGetValue(entity.Id, out companyIds))
				{
					foreach (var company in allCompanies)
					{
						if (companyIds.Contains(company.Id))
						{
							companies.Add(company);
						}
					}
				}

				entity.TradeCompanies = new TradeCompaniesEntity(entity, companies);
			}
		}

		/// <summary>
		/// Single-company version of the batch resolvers. It scans PersonCache for matching
		/// CompanyId, resolves region and the four addresses through their caches, and gets trades
		/// from ReadCompanyTrades, which returns empty for unsaved or deleted companies.
		/// </summary>
		private void ReadCompanyRelatedEntities(CompanyEntity entity)
		{
			if (entity == null)
				return;

			if (CompanyEntity.ShouldReadWithPersons(ReadOptions))
			{
				var persons = new PersonEntityCollection();
				foreach (var person in ReadCache.PersonCache.GetAllEntities(ServiceStrategyFactory))
				{
					if (person.CompanyId == entity.Id)
					{
						persons.Add(person);
					}
				}

				entity.Persons = persons;
			}

			if (CompanyEntity.ShouldReadWithRegion(ReadOptions))
			{
				entity.Region = ReadCache.RegionCache.
					Resolve(ServiceStrategyFactory, entity.RegionId);
			}

      if (CompanyEntity.ShouldReadWithShippingAddress(ReadOptions))
      {
        entity.ShippingAddress = ReadCache.AddressCache.
          Resolve(ServiceStrategyFactory, entity.ShippingAddressId);
      }

      if (CompanyEntity.ShouldReadWithRemittanceAddress(ReadOptions))
      {
        entity.RemittanceAddress = ReadCache.AddressCache.
          Resolve(ServiceStrategyFactory, entity.RemittanceAddressId);
      }

      if (CompanyEntity.ShouldReadWithStreetAddress(ReadOptions))
      {
        entity.StreetAddress = ReadCache.AddressCache.
          Resolve(ServiceStrategyFactory, entity.StreetAddressId);
      }

      if (CompanyEntity.ShouldReadWithOtherAddress(ReadOptions))
      {
        entity.OtherAddress = ReadCache.AddressCache.
          Resolve(ServiceStrategyFactory, entity.OtherAddressId);
      }

			if (CompanyEntity.ShouldReadWithCompanyTrades(ReadOptions))
			{
				var trades = ReadCompanyTrades(entity);
				entity.CompanyTrades = new CompanyTradesEntity(entity, trades);
			}
		}

		/// <summary>
		/// Resolves Address and Company for each person from the caches; the option flags are read
		/// once and the loop is skipped when neither is set.
		/// </summary>
		private void ReadPersonRelatedEntities(ICollection<PersonEntity> entities)
		{
			if (entities.Count == 0)
				return;

			bool readWithAddress = PersonEntity.ShouldReadWithAddress(ReadOptions);
			bool readWithCompany = PersonEntity.ShouldReadWithCompany(ReadOptions);
			
			if (!readWithAddress && !readWithCompany)
				return;

			foreach (var entity in entities)
			{
				if (readWithAddress)
				{
					entity.Address = ReadCache.AddressCache.Resolve(ServiceStrategyFactory, entity.AddressId);
				}

				if (readWithCompany)
				{
					// Here the company comes from CompanyCache.Resolve, whereas the single-person
					// overload runs a new ReadCompany query.
					entity.Company = ReadCache.CompanyCache.Resolve(ServiceStrategyFactory, entity.CompanyId);
				}
			}
		}

		/// <summary>
		/// Single-person resolver. Because ReadCompany also resolves the company's own related
		/// entities, reading one person with its company can lead to the company's persons and
		/// trades being read too.
		/// </summary>
		private void ReadPersonRelatedEntities(PersonEntity entity)
		{
			if (entity == null)
				return;

      if (PersonEntity.ShouldReadWithAddress(ReadOptions))
      {
        entity.Address = ReadCache.AddressCache.
          Resolve(ServiceStrategyFactory, entity.AddressId);
      }

      if (PersonEntity.ShouldReadWithCompany(ReadOptions))
      {
        // ReadCompany returns null for Guid.Empty, so a person with no company is left with a null
        // Company.
        entity.Company = ReadCompany(entity.CompanyId);
      }
		}

		/// <summary>
		/// Row mapper passed to the Helper read methods. Every row-reading factory in this region
		/// follows the same pattern: turn the record into values, wrap them in an entity marked
		/// Unchanged, and stamp it with this strategy's ConnectionInfo and ReadOptions.
		/// </summary>
		private CompanyEntity ReadCompanyEntity(IDataRecord reader)
		{
			var values = CompanyValues.AddressBookDBRead(reader);
			return new CompanyEntity(values, EntityState.Unchanged)
                 	                 {
                 	                 	ConnectionInfo = ConnectionInfo,
                 	                 	ReadOptions = ReadOptions
                 	                 };
		}

		private PersonEntity ReadPersonEntity(IDataRecord reader)
		{
			var values = PersonValues.AddressBookDBRead(reader);
			return new PersonEntity(values, EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions
			};
		}

		private RegionEntity ReadRegionEntity(IDataRecord reader)
		{
			var values = RegionValues.AddressBookDBRead(reader);
			return new RegionEntity(values, EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions
			};
		}

		private TradeEntity ReadTradeEntity(IDataRecord reader)
		{
			var values = TradeValues.AddressBookDBRead(reader);
			return new TradeEntity(values, EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions
			};
		}

		private AddressEntity ReadAddressEntity(IDataRecord reader)
		{
			var values = AddressValues.AddressBookDBRead(reader);
			return new AddressEntity(values, EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions
			};
		}

		private CompanyTradeEntity ReadCompanyTradeEntity(IDataRecord reader)
		{
			var values = CompanyTradeValues.AddressBookDBRead(reader);
			return new CompanyTradeEntity(values, EntityState.Unchanged)
			{
				ConnectionInfo = ConnectionInfo,
				ReadOptions = ReadOptions
			};
		}

		#endregion

		#region Lazy Load

		/// <summary>
		/// With no ReadOptions nothing is read that depends on this check; otherwise the options
		/// decide by container type, property type and property name.
		/// </summary>
		private bool ShouldReadWith<TContainer, TProperty>(string propertyName)
		{
			return ReadOptions != null && ReadOptions.ShouldReadWith(typeof(TContainer), typeof(TProperty), propertyName);
		}

		#endregion

		#region Entity Read/Write

		/// <summary>
		/// The BuildInfo header is filled only when the options ask for it.
		/// </summary>
		private void ReadBuildInfo(EstimateOrStandardDBOrAddressBookDBHeaderEntities result)
		{
			if (ShouldReadWith<AddressBookDBHeaderEntities, BuildInfoEntity>("BuildInfo"))
			{
				result.BuildInfo = ReadBuildInfo();
			}
		}

		/// <summary>
		/// Runs with no options check, unlike the other collection reads.
		/// </summary>
		private void ReadAddresses(AddressBookDBEntities result)
		{
			result.Addresses = ReadAddresses();

			ReadCache.AddressCache.AddAll(result.Addresses);
		}

		private void ReadRegions(AddressBookDBEntities result)
		{
			if (ShouldReadWith<AddressBookDBEntities, RegionEntityCollection>("Regions"))
			{
				result.Regions = ReadRegions();

				ReadCache.RegionCache.AddAll(result.Regions);
			}
		}

		private void ReadTrades(AddressBookDBEntities result)
		{
			if (ShouldReadWith<AddressBookDBEntities, TradeEntityCollection>("Trades"))
			{
				result.Trades = ReadTrades();

				ReadCache.TradeCache.AddAll(result.Trades);
			}
		}

		private void ReadCompanies(AddressBookDBEntities result)
		{
			if (ShouldReadWith<AddressBookDBEntities, CompanyEntityCollection>("Companies"))
			{
				result.Companies = ReadCompanies();

				ReadCache.CompanyCache.AddAll(result.Companies);
			}
		}

		/// <summary>
		/// Does not query the Person table; it copies whatever PersonCache.GetAllEntities returns,
		/// presizing the collection to that count.
		/// </summary>
		private void ReadPersons(AddressBookDBEntities result)
		{
			if (ShouldReadWith<AddressBookDBEntities, PersonEntityCollection>("Persons"))
			{
				var persons = ReadCache.PersonCache.GetAllEntities(ServiceStrategyFactory);
				result.Persons = new PersonEntityCollection {Capacity = persons.Count};
				result.Persons.AddRange(persons);
			}
		}

		#endregion

		#region Specialized Entity Write Policies

		/// <summary>
		/// This class assumes that its collection maintains a one-to-one relationship with the database table.
		/// Thus each entry is identified by a unique key; similar to a primary key.
		/// </summary>
		internal sealed class AddressEntityWriterPolicy : SqlEntityWriterPolicy<AddressEntity>
		{
			/// <summary>
			/// Passed to DeleteEntities together with the default batch size.
			/// </summary>
			internal const int BulkDeleteCount = 5;

			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Bulk path through table-valued parameters. Rows are built by
				// AddressBookDBAddTableValuedParameterRow, database ids are written back through
				// the id setter, and 20 is passed as the update-count threshold along with the
				// default batch size.
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Address_BulkUpdate]",
					"[dbo].[est_Address_BulkInsert]",
					null,
					AddressValues.AddressBookDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) => entity.CurrentValues.AddressBookDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			/// <summary>
			/// Bulk delete keyed on the integer Id, through the address bulk-delete procedure.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo, e=>e.Id,
					"[dbo].[est_Address_BulkDelete]",
					BulkDeleteCount, DefaultMaximumInsertOrUpdateBatchSize);
			}

			/// <summary>
			/// Single-row path; the callback stores the id that the base method obtains for a new
			/// row.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, AddressEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Address", null, entity.CurrentValues.AddressBookDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Null arguments throw. An entity with an Id of 0 or below has no row yet, so nothing
			/// is sent.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, AddressEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				if(entity.Id > 0)
				{
					DbParameter[] parameters ={
						helper.CreateParameter("AddressId", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Address_Delete]", parameters);
				}
			}
		}

		/// <summary>
		/// This class assumes that its collection maintains a one-to-one relationship with the database table.
		/// Thus each entry is identified by a unique key; similar to a primary key.
		/// </summary>
		internal sealed class TradeEntityWriterPolicy : SqlEntityWriterPolicy<TradeEntity>
		{
			internal const int BulkDeleteCount = 5;

			/// <summary>
			/// Like the address policy, except the threshold and batch size depend on how many
			/// trades in the batch have a renamed Name.
			/// </summary>
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Detect the only known deadlock with this table in SQL Server. That deadlock occurs when updating two or more rows in the same batch.
				var twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
				// With two or more renames the threshold drops from 20 to 0 and the batch cap
				// rises to int.MaxValue. For example, three trades with only one renamed keep 20
				// and the default cap.
				int updateEntityCountForDatabaseDeleteThreshold = twoOrMoreNamesModified ? 0 : 20;
				int maximumInsertOrUpdateBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Trade_BulkUpdate]",
					"[dbo].[est_Trade_BulkInsert]",
					null,
					TradeValues.AddressBookDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) => entity.CurrentValues.AddressBookDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					updateEntityCountForDatabaseDeleteThreshold, maximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo, e=>e.Id,
					"[dbo].[est_Trade_BulkDelete]",
					BulkDeleteCount, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, TradeEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Trade", null, entity.CurrentValues.AddressBookDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TradeEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				if (entity.Id > 0)
				{
					DbParameter[] parameters = {
						helper.CreateParameter("TradeId", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Trade_Delete]", parameters);
				}
			}

			/// <summary>
			/// Counts entities with IsNameModified and stops at the second one. For the flags
			/// false, true, true it returns true on the third entity; for false, true it returns
			/// false. The cast assumes every entry holds a TradeEntity.
			/// </summary>
			private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int deadlockRiskWriteCount = 0;
				foreach (var entityInfo in entitiesInfo)
				{
					var entity = (TradeEntity) entityInfo.Entity;
					if (entity.IsNameModified)
					{
						deadlockRiskWriteCount++;
						if (deadlockRiskWriteCount >= 2)
						{
							// A second entity has its name modified.
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// This class assumes that its collection maintains a one-to-one relationship with the database table.
		/// Thus each entry is identified by a unique key; similar to a primary key.
		/// </summary>
		internal sealed class RegionEntityWriterPolicy : SqlEntityWriterPolicy<RegionEntity>
		{
			internal const int BulkDeleteCount = 5;

			/// <summary>
			/// Same deadlock handling as the trade policy, applied to region names.
			/// </summary>
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// Detect the only known deadlock with this table in SQL Server. That deadlock occurs when updating two or more rows in the same batch.
				var twoOrMoreNamesModified = TwoOrMoreNamesModified(entitiesInfo);
				int updateEntityCountForDatabaseDeleteThreshold = twoOrMoreNamesModified ? 0 : 20;
				int maximumInsertOrUpdateBatchSize = twoOrMoreNamesModified ? int.MaxValue : DefaultMaximumInsertOrUpdateBatchSize;

				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Region_BulkUpdate]",
					"[dbo].[est_Region_BulkInsert]",
					null,
					RegionValues.AddressBookDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) => entity.CurrentValues.AddressBookDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					updateEntityCountForDatabaseDeleteThreshold, maximumInsertOrUpdateBatchSize);
			}

			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo, e=>e.Id,
					"[dbo].[est_Region_BulkDelete]",
					BulkDeleteCount, DefaultMaximumInsertOrUpdateBatchSize);
			}

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, RegionEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, id => entity.Id = id, entity, "Region", null, entity.CurrentValues.AddressBookDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, RegionEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				if (entity.Id > 0)
				{
					DbParameter[] parameters = {
						helper.CreateParameter("RegionId", entity.Id)
					};

					helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Region_Delete]", parameters);
				}
			}

			/// <summary>
			/// Same early-exit counting as the trade version; the cast assumes every entry holds a
			/// RegionEntity.
			/// </summary>
			private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int deadlockRiskWriteCount = 0;
				foreach (var entityInfo in entitiesInfo)
				{
					var entity = (RegionEntity)entityInfo.Entity;
					if (entity.IsNameModified)
					{
						deadlockRiskWriteCount++;
						if (deadlockRiskWriteCount >= 2)
						{
							// A second entity has its name modified.
							return true;
						}
					}
				}

				return false;
			}
		}

		/// <summary>
		/// This class assumes that its collection maintains a one-to-one relationship with the database table.
		/// Thus each entry is identified by a unique key; similar to a primary key.
		/// </summary>
		internal sealed class CompanyEntityWriterPolicy : SqlEntityWriterPolicy<CompanyEntity>
		{
			internal const int BulkDeleteCount = 5;

			/// <summary>
			/// Bulk path for companies. The id setter is passed as a typed null, because company
			/// ids are Guids rather than identities returned by the database.
			/// </summary>
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				base.InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Company_BulkUpdate]",
					"[dbo].[est_Company_BulkInsert]",
					null,
					CompanyValues.AddressBookDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) => entity.CurrentValues.AddressBookDBAddTableValuedParameterRow(rowId, rows), (Action<CompanyEntity, long>) null,
					20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			/// <summary>
			/// Single-row save through the company insert or update procedure, chosen by entity
			/// state.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, CompanyEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				// Runs before the state and id checks below, so any changes it makes are in place
				// when the parameters are built.
				entity.BeforeInsertOrUpdate(context);

				// EntityStateNoUpdate is compared with AddPending: a pending add inserts, and any
				// other state updates.
				var isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
				var procedure = isInsert ? "[dbo].[est_Company_Insert]" : "[dbo].[est_Company_Update]";
				// A new Guid is assigned only when the id is empty. This must happen before the
				// parameters are created so the insert carries the new id.
				entity.Id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
				var parameters = entity.CurrentValues.AddressBookDBCreateInsertUpdateParameters(isInsert);

				int rowCount = helper.ExecuteCommand(transaction, procedure, CommandType.StoredProcedure, parameters, command => command.ExecuteNonQuery());

				// An update that touches zero rows means the row no longer exists, and this is
				// reported through CreateEntityDeletedException. Inserts are not checked.
				if (!isInsert && rowCount < 1)
				{
					throw CreateEntityDeletedException(entity);
				}
			}

			/// <summary>
			/// Deletes only rows that have an id and a LastModifiedAt; an unsaved company makes no
			/// database call.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CompanyEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				if (entity.Id != Guid.Empty)
				{
					if (entity.LastModifiedAt != null)
					{
						DbParameter[] parameters = {
							helper.CreateParameter("CompanyId", entity.Id)
						};

						helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Company_Delete]", parameters);
					}
				}
			}
		}

		/// <summary>
		/// This class assumes that its collection maintains a one-to-one relationship with the database table.
		/// Thus each entry is identified by a unique key; similar to a primary key.
		/// </summary>
		internal sealed class PersonEntityWriterPolicy : SqlEntityWriterPolicy<PersonEntity>
		{
			internal const int BulkDeleteCount = 5;

			/// <summary>
			/// Bulk path for persons, with the same typed-null id setter as companies because ids
			/// are Guids.
			/// </summary>
			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				base.InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Person_BulkUpdate]",
					"[dbo].[est_Person_BulkInsert]",
					null,
					PersonValues.AddressBookDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) => entity.CurrentValues.AddressBookDBAddTableValuedParameterRow(rowId, rows), (Action<PersonEntity, long>) null,
					20, DefaultMaximumInsertOrUpdateBatchSize);
			}

			/// <summary>
			/// Same sequence as the company save: BeforeInsertOrUpdate, choose the procedure from
			/// AddPending, assign a Guid if empty, run, and treat a zero-row update as a deleted
			/// row.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, PersonEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

        entity.BeforeInsertOrUpdate(context);

				var isInsert = entity.EntityStateNoUpdate == EntityState.AddPending;
				var procedure = isInsert ? "[dbo].[est_Person_Insert]" : "[dbo].[est_Person_Update]";
				// Set before AddressBookDBCreateInsertUpdateParameters so the generated id is
				// among the parameters.
				entity.Id = (entity.Id == Guid.Empty) ? Guid.NewGuid() : entity.Id;
				var parameters = entity.CurrentValues.AddressBookDBCreateInsertUpdateParameters(isInsert);

				int rowCount = helper.ExecuteCommand(transaction, procedure, CommandType.StoredProcedure, parameters, command => command.ExecuteNonQuery());

				if (!isInsert && rowCount < 1)
				{
					throw CreateEntityDeletedException(entity);
				}
			}

			/// <summary>
			/// No procedure is called unless the person has both a non-empty id and a
			/// LastModifiedAt.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, PersonEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				if (entity.Id != Guid.Empty)
				{
					if (entity.LastModifiedAt != null)
					{
						DbParameter[] parameters = {
							helper.CreateParameter("PersonId", entity.Id)
						};

						helper.ExecuteNonReaderStoredProcedure(transaction, "[dbo].[est_Person_Delete]", parameters);
					}
				}
			}
		}

		/// <summary>
		/// This is an aggregate entity that was created to support lazy-read for the child entities. It doesn't actually
		/// represent an individual database table.
		/// </summary>
		internal sealed class CompanyTradesEntityWriterPolicy : SqlEntityWriterPolicy<CompanyTradesEntity>
		{
			/// <summary>
			/// Replaces every link row for one company with the current set of trades in one
			/// command batch. Unsaved or deleting companies are skipped before BeforeInsertOrUpdate
			/// runs.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, CompanyTradesEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				// The three guards return quietly, so a save of links for a company that cannot
				// take them is not an error.
				if (entity.Company.Id == Guid.Empty)
					return;

				if (!entity.Company.LastModifiedAt.HasValue)
					return;

				if (entity.Company.IsEntityStateDeletedOrDeletePending)
					return;

			  entity.BeforeInsertOrUpdate(context);

        // Note the set will filter out duplicates.
        var trades = entity.Trades.ToHashSet();

        // Build INSERT VALUES clause.
        var valuesBuilder = new StringBuilder(128);
        // An empty trade set builds no INSERT, so the batch is only the DELETE and the company
        // ends up with no links.
        if (trades.Count > 0)
        {
          bool isNewTradesDefined = false;
          valuesBuilder.Append(" INSERT INTO [dbo].[CompanyTrade] ([CompanyId], [TradeId], [AuditDate], [AuditName]) VALUES");
          foreach (var trade in trades)
          {
            if (trade.Id <= 0)
              continue; // An invalid identifier.
              
            if (trade.IsEntityStateDeletedOrDeletePending)
              continue; // The associated trade is getting deleted.

            isNewTradesDefined = true;
            // For trades 3 and 7 this gives "VALUES (@CompanyId, 3, GETDATE(), SUSER_SNAME()),
            // (@CompanyId, 7, …)," and the trailing comma is then trimmed. Audit columns are
            // filled on the server.
            valuesBuilder.AppendFormat(" (@CompanyId, {0}, GETDATE(), SUSER_SNAME()),", trade.Id);
          }

          if (isNewTradesDefined)
          {
            // Remove the last comma.
            --valuesBuilder.Length;
          }
          else
          {
            // All of the defined trades were deleted manually.
            valuesBuilder.Clear();
          }
        }

        // Delete existing associations and insert new ones.
        var statements = "DELETE FROM [dbo].[CompanyTrade] WHERE [CompanyId] = @CompanyId;" + valuesBuilder;
        // DELETE and INSERT run as one command inside the caller's transaction, so both are
        // committed or rolled back with it.
        DbParameter[] parameters = { helper.CreateParameter("CompanyId", entity.Company.Id) };
				helper.ExecuteNonReaderCommandText(transaction, statements, parameters);
			}

			/// <summary>
			/// Link sets are replaced through InsertOrUpdate only; deleting this aggregate throws.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, CompanyTradesEntity entity)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// This is an aggregate entity that was created to support lazy-read for the child entities. It doesn't actually
		/// represent an individual database table.
		/// </summary>
		internal sealed class TradeCompaniesEntityWriterPolicy : SqlEntityWriterPolicy<TradeCompaniesEntity>
		{
			/// <summary>
			/// Mirror of the company-side writer keyed on the trade: it deletes every link for the
			/// trade, then inserts one row per valid company. It also skips companies with no
			/// LastModifiedAt.
			/// </summary>
			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper, SqlTransaction transaction, TradeCompaniesEntity entity)
			{
				if (helper == null)
					throw new ArgumentNullException("helper");
				if (entity == null)
					throw new ArgumentNullException("entity");

				// Integer trade ids of 0 or below mean the trade has not been saved, so nothing is
				// written.
				if (entity.Trade.Id <= 0)
					return;

				if (entity.Trade.IsEntityStateDeletedOrDeletePending)
					return;

			  entity.BeforeInsertOrUpdate(context);

			  // Note the set will filter out duplicates.
        var companies = entity.Companies.ToHashSet();

        // Build INSERT VALUES clause.
        var valuesBuilder = new StringBuilder(128);
        if (companies.Count > 0)
        {
          bool isNewCompanyDefined = false;
          valuesBuilder.Append(" INSERT INTO [dbo].[CompanyTrade] ([CompanyId], [TradeId], [AuditDate], [AuditName]) VALUES");
          foreach (var company in companies)
          {
            if (company.Id == Guid.Empty)
              continue; // An invalid identifier.

            if (!company.LastModifiedAt.HasValue)
              continue; // Entity hasn't been persisted.

            if (company.IsEntityStateDeletedOrDeletePending)
              continue; // The associated company is getting deleted.

            isNewCompanyDefined = true;
            // Here the company Guid is formatted into the text as a quoted literal, and the trade
            // comes in through @TradeId.
            valuesBuilder.AppendFormat(" ('{0}', @TradeId, GETDATE(), SUSER_SNAME()),", company.Id);
          }

          if (isNewCompanyDefined)
          {
            // Remove the last comma.
            --valuesBuilder.Length;
          }
          else
          {
            // All of the defined companies were deleted manually.
            valuesBuilder.Clear();
          }
        }

        // Delete existing associations and insert new ones.
				var statements = "DELETE FROM [dbo].[CompanyTrade] WHERE [TradeId] = @TradeId;" + valuesBuilder;
				// Only @TradeId is bound; the same value is used by both the DELETE and every
				// inserted row.
				DbParameter[] parameters = { helper.CreateParameter("TradeId", entity.Trade.Id) };
				helper.ExecuteNonReaderCommandText(transaction, statements, parameters);
			}

			/// <summary>
			/// Like the company-side aggregate, deleting is not supported and throws
			/// NotSupportedException.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, TradeCompaniesEntity entity)
			{
				throw new NotSupportedException();
			}
		}

		#endregion
	}
}
