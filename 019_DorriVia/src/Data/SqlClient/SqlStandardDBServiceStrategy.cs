/*
 * Reads the entities of a standard database from SQL Server and writes several of them back.
 * ReadEntities builds one StandardDBEntities graph through a fixed chain of private Read helpers.
 * Each helper runs only when ShouldReadWith finds the property requested in ReadOptions. Many
 * helpers hand off to other service strategies made by ServiceStrategyFactory and register what
 * they read in the shared ReadCache, so later steps resolve references from entities read earlier.
 * The public single-purpose reads fetch rows through Helper and then fill related entities through
 * the ReadRelatedEntities overloads. The nested writer policy classes give the base bulk insert,
 * update and delete routines their procedure names, parameter builders and batch limits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using DorriVia.Data.EntityValues;
using Sage.Linq;

namespace DorriVia.Data.SqlClient
{
	#region Class SqlStandardDBServiceStrategy

	/// <summary>
	/// Every read here shares the ConnectionInfo, ReadOptions and ReadCache held by the base class.
	/// ReadCache is filled as ReadEntities goes on, so a later step or a Resolve call can return an
	/// entity that an earlier step already read, instead of querying for it again.
	/// </summary>
	internal sealed class SqlStandardDBServiceStrategy : SqlDBServiceStrategyBase, IStandardDBServiceStrategy

	{
		#region Constructors

		/// <summary>
		/// Keeps no state of its own; the factory, connection info, read options and cache all go
		/// to the base class.
		/// </summary>
		internal SqlStandardDBServiceStrategy(SqlServiceStrategyFactory serviceStrategyFactory,
			StandardDBConnectionInfo connectionInfo, EntityReadOptions readOptions,
			EntityReadCacheSet readCache)
			: base(serviceStrategyFactory, connectionInfo, readOptions, readCache)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hides the base property with a typed view. The constructor accepts only a
		/// StandardDBConnectionInfo, so the explicit cast matches what was passed in; if the base
		/// held any other type, the cast would throw InvalidCastException.
		/// </summary>
		internal StandardDBConnectionInfo ConnectionInfo
		{
			get { return (StandardDBConnectionInfo) base.ConnectionInfo; }
		}

		#endregion

		#region Methods

		#region IStandardDBServiceStrategy Members

		#region ReadEntities

		/// <summary>
		/// Fills only the sections the read options ask for; any property not requested is left as
		/// the new object had it. The order of calls matters: phases, subcategories and rate tables
		/// are added to ReadCache before the addons and crew info that resolve against those
		/// caches. Assemblies are read before items, and both come before item tables and models,
		/// which are linked to the already-read instances through lookup maps.
		/// </summary>
		public StandardDBEntities ReadEntities()
		{
			// Gives the aggregate the same connection and options as every entity read below, so
			// all parts of the graph are tied to one source.
			StandardDBEntities result = new StandardDBEntities();
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			// Header sections go into a separate container that carries its own copy of the
			// connection info and options.
			result.Headers = new StandardDBHeaderEntities();
			result.Headers.ConnectionInfo = ConnectionInfo;
			result.Headers.ReadOptions = ReadOptions;

			// These four calls are the same header reads that ReadHeaderEntities performs, aimed
			// at result.Headers instead of a standalone header object.
			ReadBuildInfo(result.Headers);
			ReadConstructInfo(result.Headers);

			ReadGeneralSettingsInfo(result.Headers);
			ReadUserFieldNames(result.Headers);
			ReadStandardDBItemSequences(result);
			ReadDefaultEstimateSpreadsheetSequences(result);
			// Units and subcategories also fill UnitByNameCache and SubcategoryCache, and the
			// addons read further down resolve their subcategory through that cache.
			ReadUnits(result);
			ReadAlternateStatuses(result);
			ReadXmlValues(result);
			ReadSubcategories(result);

			// Crew resources, crews, rate tables and phases each fill their own cache here.
			// ReadCrewInfo comes after ReadRateTables so that its equipment and labor rate tables
			// resolve from RateTableCache rather than triggering a separate read.
			ReadCrewResources(result);
			ReadCrews(result);
			ReadCityCostIndexes(result);
			ReadWbsDefinitions(result);
			ReadRateTables(result);
			ReadPhases(result);
			ReadCrewInfo(result.Headers);
			ReadNoRateTableColumnHeadings(result);

			// The flag records whether assemblies were requested, not whether any rows came back.
			// ReadItems runs after this call because it inspects result.Assemblies to decide how
			// items are read.
			bool assembliesRead = ReadAssemblies(result);
			ReadVariables(result);
			ReadFormula(result);
			ReadFormulaTables(result);
			// ReadItems may merge items taken from assembly details with items read directly, so
			// result.Items can hold entities that are shared with the assemblies.
			bool itemsRead = ReadItems(result);
			ReadMaterialClasses(result);
			ReadAddons(result);
			ReadAddonBases(result);
			ReadItemAttachments(result);
			ReadAssemblyAttachments(result);

			// The map is built only when items were read. Otherwise it stays null, and
			// ReadItemTables and ReadModels skip linking to items.
			System.Collections.Generic.Dictionary<PhaseCodeItemCode, StandardDBItemEntity> sortedItems = null;
			if (itemsRead)
			{
				// Keyed by the pair of phase code and item code, the same key that item table
				// details and model lines carry, so those details and lines can be pointed at
				// these exact instances.
				sortedItems = result.Items.ToDictionarySetCapacityIgnoreDuplicates(
					e => new PhaseCodeItemCode(e.PhaseCode, e.ItemCode));
			}

			// Keyed by assembly name, because model lines refer to assemblies by AssemblyName. The
			// map stays null when assemblies were not requested.
			IDictionary<string, StandardDBAssemblyEntity> sortedAssemblies = null;
			if (assembliesRead)
			{
				sortedAssemblies = result.Assemblies.ToDictionarySetCapacityIgnoreDuplicates(e => e.Name);
			}

			// Both calls rely on the maps above. They must come after items and assemblies, or
			// there would be nothing to link details and model lines to.
			ReadItemTables(result, sortedItems);
			ReadModels(result, sortedAssemblies, sortedItems);

			// Totals page templates resolve their detail addons through
			// StandardDBAddonByNumberCache, so they are read after the addons.
			ReadTotalsPageTemplates(result);

			return result;
		}

		#endregion

		#region ReadHeaderEntities

		/// <summary>
		/// Reads only the header sections: build, construct, general settings, user field names and
		/// crew info. The same per-section read options gate each one, as in ReadEntities.
		/// </summary>
		public StandardDBHeaderEntities ReadHeaderEntities()
		{
			StandardDBHeaderEntities result = new StandardDBHeaderEntities();
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			ReadBuildInfo(result);
			ReadConstructInfo(result);
			ReadGeneralSettingsInfo(result);
			ReadUserFieldNames(result);
			// Crew info can resolve rate tables through RateTableCache; with nothing cached yet,
			// Resolve is handed the factory so it has a way to read them.
			ReadCrewInfo(result);
			return result;
		}

		#endregion

		#region ReadConstructInfo

		/// <summary>
		/// Takes no parameters; each row is mapped by ReadConstructInfoEntity.
		/// </summary>
		public ConstructInfoEntity ReadConstructInfo()
		{
			return Helper.ReadSingleFromStoredProcedure<ConstructInfoEntity>("[dbo].[est__Construct_Select]", null,
				ReadConstructInfoEntity);
		}

		#endregion

		#region ReadTotalsPageTemplates

		/// <summary>
		/// Reads every template, sorts the list by name without regard to case using the current
		/// culture, and then loads the details of all templates in one pass through
		/// ReadRelatedEntities.
		/// </summary>
		public TotalsPageTemplateEntityCollection ReadTotalsPageTemplates()
		{
			TotalsPageTemplateEntityCollection collection = new TotalsPageTemplateEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_TotalsPageTemplate_Select]",
				null,
				collection,
				ReadTotalsPageTemplate);

			// The sort happens in memory, so the order follows the .NET culture comparison and not
			// whatever order the procedure returns.
			collection.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			ReadRelatedEntities(collection);
			return collection;
		}

		#endregion

		#region ReadTotalsPageTemplateByName

		/// <summary>
		/// When no template has this name, the result may be null. The single-entity
		/// ReadRelatedEntities returns early for null or a non-positive Id, so the call is safe
		/// either way.
		/// </summary>
		public TotalsPageTemplateEntity ReadTotalsPageTemplateByName(string name)
		{
			var parameters = new[]
			{
				Helper.CreateParameter("Name", name),
			};

			TotalsPageTemplateEntity result = Helper.ReadSingleFromStoredProcedure(
				"[dbo].[est_TotalsPageTemplate_SelectByName]",
				parameters,
				ReadTotalsPageTemplate);
			ReadRelatedEntities(result);
			return result;
		}

		#endregion

		#region ReadTotalsPageTemplateDetails

		/// <summary>
		/// Delegates to the private overload, which also orders the details by Row and resolves
		/// each detail's addon when the options ask for it.
		/// </summary>
		public TotalsPageTemplateDetailEntityCollection ReadTotalsPageTemplateDetails(int totalsPageTemplateId)
		{
			var parameters = new[]
			{
				Helper.CreateParameter("TemplateId", totalsPageTemplateId),
			};

			return ReadTotalsPageTemplateDetails(
				"[dbo].[est_TotalsPageTemplateDetail_SelectByTemplateId]",
				parameters);
		}

		#endregion

		#region ReadDataImportLogs

		/// <summary>
		/// Rows are kept in the order the procedure returns them; nothing related is loaded for
		/// import logs.
		/// </summary>
		public StandardDBDataImportLogEntityCollection ReadDataImportLogs()
		{
			StandardDBDataImportLogEntityCollection collection = new StandardDBDataImportLogEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_DataImportLog_Select]",
				null,
				collection,
				ReadDataImportLog);
			return collection;
		}

		#endregion

		#region ReadAddons

		/// <summary>
		/// ReadAddonEntities sorts the result by AddonNumber ascending and then loads the related
		/// bonds, phases and subcategories.
		/// </summary>
		public StandardDBAddonEntityCollection ReadAddons()
		{
			return ReadAddonEntities("[dbo].[est_Addon_Select]", null);
		}

		#endregion

		#region ReadAddonByNumber

		/// <summary>
		/// Reads at most one addon by its number.
		/// </summary>
		public StandardDBAddonEntity ReadAddonByNumber(int number)
		{
			var parameters = new[]
			{
				Helper.CreateParameter("AddonNumber", number),
			};

			StandardDBAddonEntity result = Helper.ReadSingleFromStoredProcedure<StandardDBAddonEntity>(
				"[dbo].[est_Addon_SelectByAddonNumber]",
				parameters,
				ReadAddon);

			// The null check is needed because wrapping a null in a one-element array would send
			// it down the single-entity branch of ReadRelatedEntities.
			if (result == null)
			{
				return null;
			}

			// A one-element array takes the Count == 1 branch, which reads the bonds of that
			// single addon.
			ReadRelatedEntities(new[] {result});

			return result;
		}

		#endregion

		#region ReadAddonBases

		/// <summary>
		/// After reading all addon bases, ReadRelatedEntities resolves their parent and child
		/// addons by number through StandardDBAddonByNumberCache when the options ask for it.
		/// </summary>
		public StandardDBAddonBasisEntityCollection ReadAddonBases()
		{
			StandardDBAddonBasisEntityCollection collection = new StandardDBAddonBasisEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_AddonBasis_Select]",
				null,
				collection,
				ReadAddonBasisEntity);

			ReadRelatedEntities(collection);

			return collection;
		}

		#endregion

		#region ReadItemTable

		/// <summary>
		/// Looks the table up by name. The single-entity ReadRelatedEntities returns early on null,
		/// so a name with no match gives null and no details.
		/// </summary>
		public ItemTableEntity ReadItemTable(string itemTableName)
		{
			var parameters = new[]
			{
				Helper.CreateParameter("Name", itemTableName),
			};

			ItemTableEntity result = Helper.ReadSingleFromStoredProcedure<ItemTableEntity>(
				"[dbo].[est_ItemTable_SelectByName]",
				parameters,
				ReadItemTable);
			ReadRelatedEntities(result);
			return result;
		}

		#endregion

		#region ReadItemTables

		/// <summary>
		/// Reads every item table with one batch of two statements and then loads the details of
		/// all tables together.
		/// </summary>
		public ItemTableEntityCollection ReadItemTables()
		{
			// The first statement returns the row count and the second returns the rows ordered by
			// Name. ReadMultipleFromCommandTextWithCount hands the count to the capacity callback,
			// so the collection is sized before the rows are added.
			const string SQL =
				"SELECT COUNT(*) FROM " +
				"[dbo].[ItemTable];" +
				"\r\n" +
				"SELECT\r\n" +
				"    [ItemTableId],\r\n" +
				"    [Name],\r\n" +
				"    [RowSelector],\r\n" +
				"    [ColSelector],\r\n" +
				"    [Note]\r\n" +
				"FROM\r\n" +
				"    [dbo].[ItemTable] " +
				" ORDER BY " +
				" [Name]";

			ItemTableEntityCollection entities = new ItemTableEntityCollection();
			Helper.ReadMultipleFromCommandTextWithCount(SQL, null, entities,
				capacity => { entities.Capacity = capacity; }, ReadItemTable);
			// Sorting again in memory gives the order defined by the culture-aware comparison,
			// whatever collation the server used for ORDER BY.
			entities.ItemsList.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

			// Loads the details of all tables with one query over their ids, instead of one query
			// per table.
			ReadRelatedEntities(entities);

			return entities;
		}

		#endregion

		#region ReadItemTables(ISet<String>)

		/// <summary>
		/// Sends the requested names as a table-valued parameter so that one procedure call returns
		/// every matching table. Names with no match are simply missing from the result.
		/// </summary>
		public ItemTableEntityCollection ReadItemTables(ISet<string> itemTableNames)
		{
			using (var namesTable = new DataTable())
			{
				// The invariant locale keeps the table's string handling independent of the
				// current thread culture.
				namesTable.Locale = CultureInfo.InvariantCulture;
				// A single Name column capped at 70 characters. DataTable rejects a longer value
				// when the row is added, so an oversized name throws here, before any query runs.
				namesTable.Columns.Add("Name", typeof(string)).MaxLength = 70;
				// Presizes the table for one row per requested name.
				namesTable.MinimumCapacity = itemTableNames.Count;

				foreach (string itemTableName in itemTableNames)
				{
					namesTable.Rows.Add(itemTableName);
				}

				// The structured parameter carries the whole DataTable to the procedure as
				// InputTable.
				DbParameter inputTable = Helper.CreateStructuredParameter("InputTable", namesTable);

				ItemTableEntityCollection itemTables = new ItemTableEntityCollection();
				var parameters = new[] { inputTable };
				Helper.ReadMultipleFromStoredProcedure("[dbo].[est_ItemTable_SelectByNames]", parameters, itemTables,
					ReadItemTable);
				// Same culture-aware, case-insensitive name order as the parameterless overload.
				itemTables.ItemsList.Sort((x, y) => String.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));

				ReadRelatedEntities(itemTables);
				// Returning inside the using block still disposes the DataTable; the entities read
				// from it do not depend on it.
				return itemTables;
			}
		}

		#endregion

		#region ReadItemTableDetails

		/// <summary>
		/// A non-positive id returns an empty collection without a database call.
		/// </summary>
		public ItemTableDetailEntityCollection ReadItemTableDetails(int itemTableId)
		{
			if (itemTableId <= 0)
			{
				return new ItemTableDetailEntityCollection();
			}

			// The procedure gets the estimate id parameter from Helper along with the item table
			// id.
			var parameters = new[]
			{
				Helper.CreateEstimateIdParameter(),
				Helper.CreateParameter("ItemTableId", itemTableId),
			};

			ItemTableDetailEntityCollection collection = new ItemTableDetailEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_ItemTableDetail_SelectByItemTableId]",
				parameters,
				collection,
				ReadItemTableDetail);

			// Resolves the item of each detail in one batch when the options ask for it.
			ReadRelatedEntities(collection);

			return collection;
		}

		#endregion

		#region ReadCheckoutInfo

		/// <summary>
		/// Runs the security procedure as command text; each row is mapped by the private
		/// ReadCheckoutInfo overload.
		/// </summary>
		public StandardDBCheckoutInfo ReadCheckoutInfo()
		{
			return Helper.ReadSingleFromCommandText(
				"EXECUTE [Security].[GetCheckoutInfo]",
				null,
				ReadCheckoutInfo);
		}

		#endregion

		#region ReadCheckoutEditInfo

		public StandardDBCheckedOutUserEditInfo ReadCheckedOutUserEditInfo()
		{
			// READUNCOMMITTED lets the query read the mutex row without waiting on locks held by
			// other transactions, at the cost of possibly seeing uncommitted data.
			const string SQL =
				"\r\n" +
				"SELECT\r\n" +
				"    [UserName],\r\n" +
				"    [HostName],\r\n" +
				"    [ApplicationName],\r\n" +
				"    [GlobalRowIdentifier]\r\n" +
				"FROM\r\n" +
				"    [Security].[DBMutex]\r\n" +
				"WITH (READUNCOMMITTED)\r\n" +
				"WHERE\r\n" +
				"    [Name] = @Name;\r\n";

			// The mutex name is a fixed literal sent with a declared size of 450.
			var parameters = new[]
			{
				Helper.CreateParameter("Name", "EditStandardDB", 450),
			};

			// The private mapper reads the four columns by position, so their order must match the
			// SELECT list.
			return Helper.ReadSingleFromCommandText(SQL,
				parameters,
				ReadCheckedOutUserEditInfo);
		}

		#endregion

		#region WriteCheckoutInfo

		/// <summary>
		/// Throws ArgumentNullException for a null info. Each value is sent as a string of size
		/// 128, including the two Guids, which ReadCheckoutInfo later parses back with
		/// Guid.TryParse.
		/// </summary>
		public void WriteCheckoutInfo(StandardDBCheckoutInfo info)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			var parameters = new[]
			{
				Helper.CreateParameter("OriginalDBName", info.OriginalDBName, 128),
				Helper.CreateParameter("OriginalDBGlobalDataSourceId", info.OriginalDBGlobalDataSourceId.ToString(),
					128),
				Helper.CreateParameter("CheckedOutDBName", info.CheckedOutDBName, 128),
				Helper.CreateParameter("CheckedOutDBGlobalDataSourceId",
					info.CheckedOutDBGlobalDataSourceId.ToString(), 128),
			};

			Helper.ExecuteNonReaderStoredProcedure(
				"[Security].[SetCheckoutInfo]",
				parameters);
		}

		#endregion

		#region SetCrewPriceMethod

		/// <summary>
		/// The pricing method is turned into the encoded form CrewInfoEntity uses and sent as a
		/// one-character parameter.
		/// </summary>
		public void SetCrewPriceMethod(
			CrewPricingMethod pricingMethod)
		{
			string encodedValue = CrewInfoEntity.ConvertCrewPriceMethod(pricingMethod);

			var parameters = new[]
			{
				Helper.CreateParameter("NewCrewPriceMethod", encodedValue, 1),
			};

			Helper.ExecuteNonReaderStoredProcedure(
				"[dbo].[est_ChangeCrewPriceMethod]",
				parameters);
		}

		#endregion

		#endregion

		#region Internal Methods

		#region ReadAddonEntities

		/// <summary>
		/// Shared by ReadAddons and any caller that supplies another procedure and parameters.
		/// Whatever the procedure's order, the list ends up sorted by AddonNumber ascending before
		/// related entities are read.
		/// </summary>
		internal StandardDBAddonEntityCollection ReadAddonEntities(string storedProcedureName,
			IEnumerable<DbParameter> parameters)
		{
			StandardDBAddonEntityCollection collection = new StandardDBAddonEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				parameters,
				collection,
				ReadAddon);

			// Sorts by the number in CurrentValues, so any number edits already applied to the
			// current values decide the order.
			collection.ItemsList.Sort((x, y) => x.CurrentValues.AddonNumber.CompareTo(y.CurrentValues.AddonNumber));

			ReadRelatedEntities(collection);

			return collection;
		}

		#endregion

		#endregion

		#region Helpers

		#region GetSortedItems

		/// <summary>
		/// Merges the items already attached to assembly details with a separately read item list
		/// into one collection, ordered by the key comparison of SortedDictionary. The first entity
		/// seen for a key wins, so an assembly's item instance is kept over an equal key from
		/// items. For example, an assembly detail holding item (P1, I1) and an items entry with the
		/// same codes give one entry, the assembly's instance.
		/// </summary>
		private static StandardDBItemEntityCollection GetSortedItems(IEnumerable<AssemblyEntity> assemblies,
			IEnumerable<StandardDBItemEntity> items)
		{
			// SortedDictionary both removes duplicate keys and orders the values by
			// PhaseCodeItemCode's comparison.
			var sortedItemsMap = new SortedDictionary<PhaseCodeItemCode, StandardDBItemEntity>();
			// A null assemblies argument just skips this part; the plain items are still added.
			if (assemblies != null)
			{
				foreach (AssemblyEntity assembly in assemblies)
				{
					foreach (AssemblyDetailEntity detail in assembly.Details)
					{
						StandardDBAssemblyItemDetailEntity itemDetail =
							detail as StandardDBAssemblyItemDetailEntity;
						// Have to use this check of IsItemEntityReadPending because in some
						// cases command selects are not in the result-set, but the command is
						// physically in the entity with a default item.
						if (itemDetail != null && !itemDetail.IsItemEntityReadPending
							&& itemDetail.ItemEntity != null)
						{
							// Only details whose item was actually loaded reach here, so no
							// pending placeholder item ends up in the result.
							StandardDBItemEntity item = itemDetail.ItemEntity;
							PhaseCodeItemCode key = new PhaseCodeItemCode(item.PhaseCode, item.ItemCode);
							// The key check keeps the first instance seen and avoids the exception
							// Add would throw on a duplicate key.
							if (!sortedItemsMap.ContainsKey(key))
							{
								sortedItemsMap.Add(key, item);
							}
						}

						StandardDBAssemblySelectAtTakeoffDetailEntity selectAtTakeoffDetail =
							detail as StandardDBAssemblySelectAtTakeoffDetailEntity;
						// Select-At-Takeoff commands have to be handled separately since they
						// not only have a default item but also a set of alternate items referenced
						// in the description with the custom style. Using
						// the flag for the pending code is much more efficient for processing the
						// reads than trying to parse the description for every assembly.
						if (selectAtTakeoffDetail != null
							&& !selectAtTakeoffDetail.IsDefaultItemEntityReadPending
							&& selectAtTakeoffDetail.DefaultItemEntity != null)
						{
							// Only the default item of a select-at-takeoff detail is merged here;
							// the alternate items named in its description are not.
							StandardDBItemEntity item = selectAtTakeoffDetail.DefaultItemEntity;
							PhaseCodeItemCode key = new PhaseCodeItemCode(item.PhaseCode, item.ItemCode);
							if (!sortedItemsMap.ContainsKey(key))
							{
								sortedItemsMap.Add(key, item);
							}
						}
					}
				}
			}

			// Plain items come last, so they fill in only the keys that the assemblies did not
			// already supply.
			if (items != null)
			{
				foreach (StandardDBItemEntity item in items)
				{
					PhaseCodeItemCode key = new PhaseCodeItemCode(item.PhaseCode, item.ItemCode);
					if (!sortedItemsMap.ContainsKey(key))
					{
						sortedItemsMap.Add(key, item);
					}
				}
			}

			// Values are copied in ascending key order.
			StandardDBItemEntityCollection sortedItems = new StandardDBItemEntityCollection();
			sortedItems.AddRange(sortedItemsMap.Values);

			return sortedItems;
		}

		#endregion

		#region ReadCheckedOutUserEditInfo

		/// <summary>
		/// Reads the four columns by position and trims trailing spaces from the three strings. It
		/// does not check for NULL, unlike ReadCheckoutInfo.
		/// </summary>
		private static StandardDBCheckedOutUserEditInfo ReadCheckedOutUserEditInfo(IDataRecord reader)
		{
			return new StandardDBCheckedOutUserEditInfo(
				(reader.GetString(0)).TrimEnd(),
				(reader.GetString(1)).TrimEnd(),
				(reader.GetString(2)).TrimEnd(),
				reader.GetGuid(3));
		}

		#endregion

		#region OrderByRow

		/// <summary>
		/// Sorts in place by Row ascending. List.Sort is not stable, so details that share a Row
		/// value have no fixed relative order.
		/// </summary>
		private static void OrderByRow(TotalsPageTemplateDetailEntityCollection collection)
		{
			collection.ItemsList.Sort((x, y) => x.Row.CompareTo(y.Row));
		}

		#endregion

		#region ReadCheckoutInfo

		/// <summary>
		/// Every column is optional; a NULL leaves the matching property at its default value.
		/// </summary>
		private StandardDBCheckoutInfo ReadCheckoutInfo(IDataRecord reader)
		{
			StandardDBCheckoutInfo result = new StandardDBCheckoutInfo();
			result.ConnectionInfo = ConnectionInfo;

			if (!reader.IsDBNull(0))
			{
				result.OriginalDBName = (reader.GetString(0)).TrimEnd();
			}

			Guid originalDBGlobalDataSourceId;
			// Guid ids are stored as strings. A value that does not parse, after trimming, is
			// skipped rather than thrown, so the property keeps its default.
			if (!reader.IsDBNull(1) && Guid.TryParse((reader.GetString(1)).TrimEnd(), out originalDBGlobalDataSourceId))
			{
				result.OriginalDBGlobalDataSourceId = originalDBGlobalDataSourceId;
			}

			if (!reader.IsDBNull(2))
			{
				result.CheckedOutDBName = (reader.GetString(2)).TrimEnd();
			}

			Guid checkedOutDBGlobalDataSourceId;
			if (!reader.IsDBNull(3) &&
				Guid.TryParse((reader.GetString(3)).TrimEnd(), out checkedOutDBGlobalDataSourceId))
			{
				result.CheckedOutDBGlobalDataSourceId = checkedOutDBGlobalDataSourceId;
			}

			// The user name column is the fifth column, read by position like the rest.
			if (!reader.IsDBNull(4))
			{
				result.CheckedOutByUserName = reader.GetString(4).TrimEnd();
			}

			return result;
		}

		#endregion

		#region ReadConstructInfo

		/// <summary>
		/// This mapper and the ones after it share one pattern: build the values object from the
		/// current row, wrap it in an entity marked Unchanged so it starts with no pending write,
		/// and stamp this strategy's connection info and read options on it.
		/// </summary>
		private ConstructInfoEntity ReadConstructInfoEntity(IDataRecord reader)
		{
			ConstructInfoEntity result = new ConstructInfoEntity(_ConstructValues.StandardDBRead(reader),
				EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		#endregion

		#region ReadDataImportLogs

		/// <summary>
		/// Uses the fully qualified EntityValues.DataImportLogValues.StandardDBRead for the values,
		/// then the same Unchanged, connection and options pattern.
		/// </summary>
		private StandardDBDataImportLogEntity ReadDataImportLog(IDataRecord reader)
		{
			StandardDBDataImportLogEntity result = new StandardDBDataImportLogEntity(
				EntityValues.DataImportLogValues.StandardDBRead(reader), EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		#endregion

		#region ReadAddons

		/// <summary>
		/// Used by both ReadAddonByNumber and ReadAddonEntities.
		/// </summary>
		private StandardDBAddonEntity ReadAddon(IDataRecord reader)
		{
			StandardDBAddonEntity result = new StandardDBAddonEntity(
				StandardDBAddonValues.StandardDBRead(reader), EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		#endregion

		#region ReadAddonBases

		private StandardDBAddonBasisEntity ReadAddonBasisEntity(IDataRecord reader)
		{
			StandardDBAddonBasisEntity result = new StandardDBAddonBasisEntity(
				AddonBasisValues.StandardDBRead(reader), EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		#endregion

		#region ReadItemTables

		/// <summary>
		/// Used by the name lookup, the all-tables read and the read by a set of names.
		/// </summary>
		private ItemTableEntity ReadItemTable(IDataRecord reader)
		{
			ItemTableEntity result = new ItemTableEntity(ItemTableValues.StandardDBRead(reader),
				EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		/// <summary>
		/// Used both for a single table's details and for the batched read keyed by table ids.
		/// </summary>
		private ItemTableDetailEntity ReadItemTableDetail(IDataRecord reader)
		{
			ItemTableDetailEntity result = new ItemTableDetailEntity(ItemTableDetailValues.StandardDBRead(reader),
				EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		#endregion

		#region ReadTotalsPageTemplates

		private TotalsPageTemplateEntity ReadTotalsPageTemplate(IDataRecord reader)
		{
			TotalsPageTemplateEntity result = new TotalsPageTemplateEntity(
				TotalsPageTemplateValues.StandardDBRead(reader),
				EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		/// <summary>
		/// Used by all three totals page template detail reads.
		/// </summary>
		private TotalsPageTemplateDetailEntity ReadTotalsPageTemplateDetail(IDataRecord reader)
		{
			TotalsPageTemplateDetailEntity result = new TotalsPageTemplateDetailEntity(
				TotalsPageTemplateDetailValues.StandardDBRead(reader),
				EntityState.Unchanged);
			result.ConnectionInfo = ConnectionInfo;
			result.ReadOptions = ReadOptions;

			return result;
		}

		#endregion

		#region ReadBuildInfo

		/// <summary>
		/// The parameter is the shared header base type, but the option check names
		/// StandardDBHeaderEntities as the container, so the standard database's options decide.
		/// </summary>
		private void ReadBuildInfo(EstimateOrStandardDBOrAddressBookDBHeaderEntities result)
		{
			if (ShouldReadWith<StandardDBHeaderEntities, BuildInfoEntity>(nameof(result.BuildInfo)))
			{
				result.BuildInfo = ReadBuildInfo();
			}
		}

		#endregion

		#region ReadStandardDBItemSequences

		/// <summary>
		/// Item sequences are read only when the options request that property.
		/// </summary>
		private void ReadStandardDBItemSequences(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, StandardDBItemSequenceEntity>(
				nameof(result.StandardDBItemSequences)))
			{
				result.StandardDBItemSequences = ReadStandardDBItemSequences();
			}
		}

		#endregion

		#region ReadDefaultEstimateSpreadsheetSequences

		/// <summary>
		/// Sets DefaultEstimateSpreadsheetSequences from the spreadsheet sequence read.
		/// </summary>
		private void ReadDefaultEstimateSpreadsheetSequences(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, SpreadsheetSequenceEntity>(
				nameof(result.DefaultEstimateSpreadsheetSequences)))
			{
				result.DefaultEstimateSpreadsheetSequences = ReadSpreadsheetSequences();
			}
		}

		#endregion

		#region ReadConstructInfo

		/// <summary>
		/// Skipped unless the options list ConstructInfo for the header entities.
		/// </summary>
		private void ReadConstructInfo(StandardDBHeaderEntities result)
		{
			if (ShouldReadWith<StandardDBHeaderEntities, ConstructInfoEntity>(nameof(result.ConstructInfo)))
			{
				result.ConstructInfo = ReadConstructInfo();
			}
		}

		#endregion

		#region ReadGeneralSettingsInfo

		/// <summary>
		/// As with the other header sections, the container checked is StandardDBHeaderEntities,
		/// even though the parameter type is broader.
		/// </summary>
		private void ReadGeneralSettingsInfo(EstimateOrStandardDBHeaderEntities result)
		{
			if (ShouldReadWith<StandardDBHeaderEntities, GeneralSettingsInfoEntity>(
				nameof(result.GeneralSettingsInfo)))
			{
				result.GeneralSettingsInfo = ReadGeneralSettingsInfo();
			}
		}

		#endregion

		#region ReadUserFieldNames

		/// <summary>
		/// Reads user field names only when requested.
		/// </summary>
		private void ReadUserFieldNames(EstimateOrStandardDBHeaderEntities result)
		{
			if (ShouldReadWith<StandardDBHeaderEntities, UserFieldNamesEntity>(
				nameof(result.UserFieldNames)))
			{
				result.UserFieldNames = ReadUserFieldNames();
			}
		}

		#endregion

		#region ReadUnits

		/// <summary>
		/// Reads the units through a unit strategy and adds them to UnitByNameCache, so later name
		/// lookups in this read are served from the cache.
		/// </summary>
		private void ReadUnits(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, UnitEntityCollection>(nameof(result.Units)))
			{
				IUnitServiceStrategy strategy = ServiceStrategyFactory.CreateUnitServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.Units = strategy.ReadUnits();
				ReadCache.UnitByNameCache.AddAll(result.Units);
			}
		}

		#endregion

		#region ReadAlternateStatuses

		/// <summary>
		/// Alternate statuses are not cached; they are only stored on the result.
		/// </summary>
		private void ReadAlternateStatuses(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, AlternateStatusEntityCollection>(nameof(result.AlternateStatuses)))
			{
				IAlternateServiceStrategy strategy = ServiceStrategyFactory.CreateAlternateServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.AlternateStatuses = strategy.ReadAlternateStatuses();
			}
		}

		#endregion

		#region ReadXmlValues

		/// <summary>
		/// XML values come from their own strategy and are not cached.
		/// </summary>
		private void ReadXmlValues(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, XmlValueEntityCollection>(nameof(result.XmlValues)))
			{
				IXmlValueServiceStrategy strategy = ServiceStrategyFactory.CreateXmlValueServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.XmlValues = strategy.ReadXmlValues();
			}
		}

		#endregion

		#region ReadSubcategories

		/// <summary>
		/// Filling SubcategoryCache here lets the addon subcategories resolved later in
		/// ReadEntities come from the cache.
		/// </summary>
		private void ReadSubcategories(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, SubcategoryEntityCollection>(nameof(result.Subcategories)))
			{
				ISubcategoryServiceStrategy strategy = ServiceStrategyFactory.CreateSubcategoryServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.Subcategories = strategy.ReadSubcategories();
				ReadCache.SubcategoryCache.AddAll(result.Subcategories);
			}
		}

		#endregion

		#region ReadCrewResources

		/// <summary>
		/// Registers the crew resources in two caches, one keyed by id and one by name, so lookups
		/// of either kind are served from them.
		/// </summary>
		private void ReadCrewResources(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, CrewResourceEntityCollection>(nameof(result.CrewResources)))
			{
				ICrewServiceStrategy strategy = ServiceStrategyFactory.CreateCrewServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.CrewResources = strategy.ReadCrewResources();

				ReadCache.CrewResourceByIdCache.AddAll(result.CrewResources);
				ReadCache.CrewResourceByNameCache.AddAll(result.CrewResources);
			}
		}

		#endregion

		#region ReadCrews

		/// <summary>
		/// Crews go into CrewCache once read.
		/// </summary>
		private void ReadCrews(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, CrewEntityCollection>(nameof(result.Crews)))
			{
				ICrewServiceStrategy strategy = ServiceStrategyFactory.CreateCrewServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.Crews = strategy.ReadCrews();

				ReadCache.CrewCache.AddAll(result.Crews);
			}
		}

		#endregion

		#region ReadCityCostIndexes

		/// <summary>
		/// City cost indexes are read through their own strategy and are not cached.
		/// </summary>
		private void ReadCityCostIndexes(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, CityCostIndexEntityCollection>(nameof(result.CityCostIndexes)))
			{
				ICityCostIndexServiceStrategy strategy =
					ServiceStrategyFactory.CreateCityCostIndexServiceStrategy(ConnectionInfo, ReadOptions, ReadCache);
				result.CityCostIndexes = strategy.ReadCityCostIndexes();
			}
		}

		#endregion

		#region ReadWbsDefinitions

		/// <summary>
		/// Takes the definitions from ReadCache itself, which is given the factory for when it has
		/// to read them.
		/// </summary>
		private void ReadWbsDefinitions(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, WbsDefinitionEntityCollection>(nameof(result.WbsDefinitions)))
			{
				result.WbsDefinitions = ReadCache.GetWbsDefinitions(ServiceStrategyFactory);
			}
		}

		#endregion

		#region ReadRateTables

		/// <summary>
		/// Filling RateTableCache here is what lets ReadCrewInfo resolve its rate tables without
		/// another read.
		/// </summary>
		private void ReadRateTables(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, RateTableEntityCollection>(nameof(result.RateTables)))
			{
				ICrewServiceStrategy strategy = ServiceStrategyFactory.CreateCrewServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.RateTables = strategy.ReadRateTables();

				ReadCache.RateTableCache.AddAll(result.RateTables);
			}
		}

		#endregion

		#region ReadPhases

		private void ReadPhases(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, PhaseEntityCollection>(nameof(result.Phases)))
			{
				IPhaseServiceStrategy strategy = ServiceStrategyFactory.CreatePhaseServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.Phases = strategy.ReadPhases();

				ReadCache.PhaseCache.AddAll(result.Phases);
			}
		}

		#endregion

		#region ReadCrewInfo

		/// <summary>
		/// The rate tables are resolved only when crew info exists and the options ask for each
		/// table on its own; each table is looked up by its id in RateTableCache.
		/// </summary>
		private void ReadCrewInfo(EstimateOrStandardDBHeaderEntities result)
		{
			if (ShouldReadWith<StandardDBHeaderEntities, CrewInfoEntity>(nameof(result.CrewInfo)))
			{
				result.CrewInfo = ReadCrewInfo();
				if (result.CrewInfo != null)
				{
					if (CrewInfoEntity.ShouldReadWithEquipmentRateTable(ReadOptions))
					{
						result.CrewInfo.EquipmentRateTable =
							ReadCache.RateTableCache.Resolve(ServiceStrategyFactory, result.CrewInfo.EquipmentRateTableId);
					}

					if (CrewInfoEntity.ShouldReadWithLaborRateTable(ReadOptions))
					{
						result.CrewInfo.LaborRateTable =
							ReadCache.RateTableCache.Resolve(ServiceStrategyFactory, result.CrewInfo.LaborRateTableId);
					}
				}
			}
		}

		#endregion

		#region ReadNoRateTableColumnHeadings

		/// <summary>
		/// These headings are read through the crew strategy and stored without caching.
		/// </summary>
		private void ReadNoRateTableColumnHeadings(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, RateTableColumnHeadingEntityCollection>(
				nameof(result.NoRateTableColumnHeadings)))
			{
				ICrewServiceStrategy strategy = ServiceStrategyFactory.CreateCrewServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.NoRateTableColumnHeadings = strategy.ReadNoRateTableColumnHeadings();
			}
		}

		#endregion

		#region ReadAssemblies

		/// <summary>
		/// Returns whether assemblies were requested, not whether any exist; ReadEntities uses this
		/// to decide whether to build the assembly name map.
		/// </summary>
		private bool ReadAssemblies(StandardDBEntities result)
		{
			bool shouldRead = ShouldReadWith<StandardDBEntities, StandardDBAssemblyEntityCollection>
				(nameof(result.Assemblies));

			if (shouldRead)
			{
				IStandardDBAssemblyServiceStrategy strategy = ServiceStrategyFactory.CreateStandardDBAssemblyServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.Assemblies = strategy.ReadAssemblies();
				// Adding the assemblies to StandardDBAssemblyCache lets later steps resolve
				// assemblies from what was just read.
				ReadCache.StandardDBAssemblyCache.AddAll(result.Assemblies);
			}

			return shouldRead;
		}

		#endregion

		#region ReadVariables

		/// <summary>
		/// Pulls every variable from VariableCache, which is given the factory for reading, and
		/// sorts by Name with the default string comparer before copying into a new collection.
		/// </summary>
		private void ReadVariables(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, VariableEntityCollection>(nameof(result.Variables)))
			{
				result.Variables = new VariableEntityCollection();
				result.Variables.AddRange(ReadCache.VariableCache.GetAllEntities(ServiceStrategyFactory)
					.OrderBy(v => v.Name));
			}
		}

		#endregion

		#region ReadFormula

		/// <summary>
		/// Formulas come from FormulaCache and are sorted by Name.
		/// </summary>
		private void ReadFormula(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, FormulaEntityCollection>(nameof(result.Formulas)))
			{
				result.Formulas = new FormulaEntityCollection();
				result.Formulas.AddRange(ReadCache.FormulaCache.GetAllEntities(ServiceStrategyFactory)
					.OrderBy(f => f.Name));
			}
		}

		#endregion

		#region ReadFormulaTables

		/// <summary>
		/// Formula tables come straight from the formula strategy and are not cached.
		/// </summary>
		private void ReadFormulaTables(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, FormulaTableEntityCollection>(nameof(result.FormulaTables)))
			{
				IFormulaServiceStrategy strategy = ServiceStrategyFactory.CreateFormulaServiceStrategy(
					ConnectionInfo, ReadOptions, ReadCache);
				result.FormulaTables = strategy.ReadFormulaTables();
			}
		}

		#endregion

		#region ReadItems

		/// <summary>
		/// Returns whether items were requested. There are two paths: when assemblies were read
		/// with their details, it reads only the items not used by assemblies and merges them with
		/// the items already attached to assembly details; otherwise it reads every item, sizing
		/// the collection from the count the strategy reports.
		/// </summary>
		private bool ReadItems(StandardDBEntities result)
		{
			bool shouldRead = ShouldReadWith<StandardDBEntities, StandardDBItemEntityCollection>(nameof(result.Items));

			if (shouldRead)
			{
				IStandardDBItemServiceStrategy strategy = ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(
					ConnectionInfo,
					ReadOptions, ReadCache);

				StandardDBItemEntityCollection items;

				// Assemblies that are still pending count as absent, which forces the full read.
				StandardDBAssemblyEntityCollection assemblies = result.IsAssembliesReadPending
					? null
					: result.Assemblies;

				// Only the first assembly is checked for loaded details, as a sign for the whole
				// collection. An empty collection also takes the full read.
				if (assemblies != null && assemblies.Count > 0 &&
					!assemblies[0].IsDetailsReadPending)
				{
					// The items from assembly details plus these non-assembly items make up
					// result.Items, ordered by key through GetSortedItems.
					items = strategy.ReadNonAssemblyItems();
					result.Items = GetSortedItems(assemblies, items);
				}
				else
				{
					items = new StandardDBItemEntityCollection();
					// The strategy calls the callback with the capacity to use before adding the
					// items.
					strategy.ReadItems(items, capactiy => items.Capacity = capactiy);
					result.Items = items;
				}
			}

			return shouldRead;
		}

		#endregion

		#region ReadMaterialClasses

		private void ReadMaterialClasses(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, MaterialClassEntityCollection>(nameof(result.MaterialClasses)))
			{
				result.MaterialClasses = new MaterialClassEntityCollection();
				result.MaterialClasses.AddRange(
					ReadCache.MaterialClassCache.GetAllEntities(ServiceStrategyFactory).OrderBy(e => e.Name));
			}
		}

		#endregion

		#region ReadAddons

		private void ReadAddons(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, StandardDBAddonEntityCollection>(nameof(result.Addons)))
			{
				result.Addons = ReadAddons();
			}
		}

		#endregion

		#region ReadAddonBases

		private void ReadAddonBases(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, StandardDBAddonBasisEntityCollection>(nameof(result.AddonBases)))
			{
				result.AddonBases = ReadAddonBases();
			}
		}

		#endregion

		#region ReadItemAttachments

		private void ReadItemAttachments(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, ItemAttachmentEntityCollection>(nameof(result.ItemAttachments)))
			{
				result.ItemAttachments = new ItemAttachmentEntityCollection();
				result.ItemAttachments.AddRange(ReadCache.ItemAttachmentCache.GetAllEntities(ServiceStrategyFactory));
			}
		}

		#endregion

		#region ReadAssemblyAttachments

		private void ReadAssemblyAttachments(EstimateOrStandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, AssemblyAttachmentEntityCollection>(nameof(result.AssemblyAttachments)))
			{
				result.AssemblyAttachments = new AssemblyAttachmentEntityCollection();
				result.AssemblyAttachments.AddRange(ReadCache.AssemblyAttachmentCache.GetAllEntities(ServiceStrategyFactory));
			}
		}

		#endregion

		#region ReadItemTables

		/// <summary>
		/// Reads all item tables, then points each detail's ItemEntity at the matching instance in
		/// sortedItems. This replaces any item ReadRelatedEntities loaded, so the tables share
		/// instances with result.Items. Details with no match keep what they had.
		/// </summary>
		private void ReadItemTables(StandardDBEntities result,
			IDictionary<PhaseCodeItemCode, StandardDBItemEntity> sortedItems)
		{
			if (ShouldReadWith<StandardDBEntities, ItemTableEntityCollection>(nameof(result.ItemTables)))
			{
				// This call already loads details and, when the options ask for it, their items.
				result.ItemTables = ReadItemTables();

				foreach (ItemTableEntity itemTable in result.ItemTables)
				{
					foreach (ItemTableDetailEntity detail in itemTable.Details)
					{
						PhaseCodeItemCode key = new PhaseCodeItemCode(detail.PhaseCode, detail.ItemCode);
						StandardDBItemEntity item;
						if (sortedItems != null && sortedItems.TryGetValue(key, out item))
						{
							detail.ItemEntity = item;
						}
					}
				}

				// If assemblies are being read, connect item tables to assembly item table details.
				if (!result.IsAssembliesReadPending && result.ItemTables.Count > 0)
				{
					// Maps item tables by name for the assembly item table details, which refer to
					// a table by name.
					Dictionary<string, ItemTableEntity> itemTablesMap =
						result.ItemTables.ToDictionarySetCapacity(e => e.Name);

					// The whole loop needs assemblies that are loaded rather than pending, as the
					// check above guarantees.
					foreach (StandardDBAssemblyEntity assembly in result.Assemblies)
					{
						if (!assembly.IsDetailsReadPending)
						{
							foreach (AssemblyDetailEntity assemblyDetail in assembly.Details)
							{
								StandardDBAssemblyItemTableDetailEntity itemDetail =
									assemblyDetail as StandardDBAssemblyItemTableDetailEntity;
								// Details whose item is still pending are left alone.
								if (itemDetail != null && !itemDetail.IsItemEntityReadPendingInternal)
								{
									ItemTableEntity itemTable;
									// TryGetValue sets itemTable to null when the name is unknown,
									// so such a detail's ItemTable is cleared rather than left as
									// it was.
									itemTablesMap.TryGetValue(itemDetail.ItemTableName, out itemTable);
									itemDetail.ItemTable = itemTable;
								}
							}
						}
					}
				}
			}
		}

		#endregion

		#region ReadModels

		/// <summary>
		/// Reads the models with options that may leave out assemblies and items, then links each
		/// model line to the assembly and item instances already in the result maps.
		/// </summary>
		private void ReadModels(StandardDBEntities result, IDictionary<string, StandardDBAssemblyEntity> sortedAssemblies,
			IDictionary<PhaseCodeItemCode, StandardDBItemEntity> sortedItems)
		{
			if (!ShouldReadWith<StandardDBEntities, StandardDBModelEntityCollection>(nameof(result.Models)))
			{
				return;
			}

			// These options decide whether the model strategy loads line assemblies and items
			// itself or leaves them pending for the linking below.
			EntityReadOptions readModelEntityReadOptions = GetReadModelEntityReadOptions();

			// Read the models with the connect parts item details that have pending item read,
			// which will later be connected up to the items after they are read.
			IModelServiceStrategy strategy = ServiceStrategyFactory.CreateModelServiceStrategy(
				ConnectionInfo, readModelEntityReadOptions, ReadCache);
			result.Models = strategy.ReadStandardDBModels();

			// Return early if items were not read as part of the model read to hook up to the model connect part details.
			if (sortedAssemblies == null && sortedItems == null)
			{
				// With neither map there is nothing to link, so the lines keep whatever the model
				// strategy set.
				return;
			}

			foreach (StandardDBModelEntity model in result.Models)
			{
				foreach (ModelLineEntity line in model.Lines)
				{
					if (sortedAssemblies != null)
					{
						StandardDBAssemblyEntity assembly;
						// A line whose assembly name is missing from the map keeps its current
						// Assembly.
						if (sortedAssemblies.TryGetValue(line.AssemblyName, out assembly))
						{
							line.Assembly = assembly;
						}
					}

					// Items are matched on the same pair of phase code and item code used for
					// sortedItems.
					PhaseCodeItemCode key = new PhaseCodeItemCode(line.PhaseCode, line.ItemCode);
					StandardDBItemEntity item;
					if (sortedItems != null && sortedItems.TryGetValue(key, out item))
					{
						line.ItemEntity = item;
					}
				}
			}
		}

		#endregion

		#region GetReadModelEntityReadOptions

		/// <summary>
		/// When neither assemblies nor items are read in this pass, the model strategy gets the
		/// caller's options unchanged. Otherwise a fresh option set is built that copies only the
		/// model's own child types: attachments, formulas, lines, fields, images, list items and
		/// variables. Assemblies and items are left out, so ReadModels can attach the instances
		/// this pass already read.
		/// </summary>
		private EntityReadOptions GetReadModelEntityReadOptions()
		{
			bool assembliesRead = ShouldReadWith<StandardDBEntities, StandardDBAssemblyEntityCollection>(
				nameof(StandardDBEntities.Assemblies));
			bool itemsRead = ShouldReadWith<StandardDBEntities, StandardDBItemEntityCollection>(
				nameof(StandardDBEntities.Items));
			// Neither collection will exist to link against, so the models resolve their
			// references with the full options.
			if (!assembliesRead && !itemsRead)
			{
				return ReadOptions;
			}

			// A new EntityReadOptions starts empty here; only the ReadWithType calls below add
			// types to it.
			EntityReadOptions readOptions = new EntityReadOptions();

			if (ModelEntity.ShouldReadWithAttachments(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelAttachmentEntity));
			}

			if (ModelEntity.ShouldReadWithFormulas(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelFormulaEntity));
			}

			if (ModelEntity.ShouldReadWithLines(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelLineEntity));
			}

			// Line-level children are checked against the line entity's rules, but still against
			// the caller's ReadOptions.
			if (ModelLineEntity.ShouldReadWithFields(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelFieldEntity));
			}

			if (ModelLineEntity.ShouldReadWithLineImage(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelImageEntity));
			}

			if (ModelLineEntity.ShouldReadWithListItems(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelListItemEntity));
			}

			if (ModelLineEntity.ShouldReadWithVariables(ReadOptions))
			{
				readOptions.ReadWithType(typeof(ModelVariableEntity));
			}

			return readOptions;
		}

		#endregion

		#region ReadTotalsPageTemplates

		/// <summary>
		/// Templates are read only when requested, through the public ReadTotalsPageTemplates.
		/// </summary>
		private void ReadTotalsPageTemplates(StandardDBEntities result)
		{
			if (ShouldReadWith<StandardDBEntities, TotalsPageTemplateEntityCollection>(
				nameof(result.TotalsPageTemplates)))
			{
				result.TotalsPageTemplates = ReadTotalsPageTemplates();
			}
		}

		#endregion

		#region ShouldReadWith

		/// <summary>
		/// A null ReadOptions answers false for everything, so with no options ReadEntities leaves
		/// every section unread.
		/// </summary>
		private bool ShouldReadWith<TContainer, TProperty>(string propertyName)
		{
			return ReadOptions != null &&
				ReadOptions.ShouldReadWith(typeof(TContainer), typeof(TProperty), propertyName);
		}

		#endregion

		#region ReadTotalsPageTemplateDetails

		/// <summary>
		/// Shared by the public read by template id. After reading it orders the details by Row
		/// and, when asked, resolves each detail's addon by its number through
		/// StandardDBAddonByNumberCache.
		/// </summary>
		private TotalsPageTemplateDetailEntityCollection ReadTotalsPageTemplateDetails(
			string storedProcedureName,
			IEnumerable<DbParameter> parameters)
		{
			TotalsPageTemplateDetailEntityCollection collection = new TotalsPageTemplateDetailEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				storedProcedureName,
				parameters,
				collection,
				ReadTotalsPageTemplateDetail);

			// Have to sort the items in the collection, since the '[dbo].[est_TotalsPageTemplateDetail_Select]'
			// and '[dbo].[est_TotalsPageTemplateDetail_SelectByTemplateId]'
			// stored procedures both only provide sorting by template name and id.
			// But also need the values read in the same order regardless in the entity collection regardless
			// of stored procedure ordering.
			OrderByRow(collection);

			// Resolve is given the factory so it can read an addon that is not yet cached.
			if (TotalsPageTemplateDetailEntity.ShouldReadWithAddon(ReadOptions))
			{
				foreach(TotalsPageTemplateDetailEntity detailEntity in collection)
				{
					detailEntity.Addon = ReadCache.StandardDBAddonByNumberCache.Resolve(ServiceStrategyFactory,
						detailEntity.AddonNumber);
				}
			}

			return collection;
		}

		#endregion

		#region ReadRelatedEntities
		
		#region ReadRelatedEntities(IList<StandardDBAddonEntity>)

		/// <summary>
		/// An empty list returns at once. One addon uses the single-entity bond read and several
		/// use the collection form. Phases and the subcategory are then resolved only for entities
		/// that still report them as pending, and only when the options ask for them.
		/// </summary>
		private void ReadRelatedEntities(IList<StandardDBAddonEntity> entities)
		{
			if (entities.Count == 0)
			{
				return;
			}

			// Separate single and collection calls let a single addon use the overload meant for
			// one entity.
			if (entities.Count == 1)
			{
				ReadRelatedAddonBondEntities(entities[0]);
			}
			else
			{
				ReadRelatedAddonBondEntities(entities);
			}

			bool readRangeMaximumPhase = AddonEntity.ShouldReadWithRangeMaximumPhase(ReadOptions);
			bool readRangeMinimumPhase = AddonEntity.ShouldReadWithRangeMinimumPhase(ReadOptions);
			bool readSubcategories = AddonEntity.ShouldReadWithSubcategory(ReadOptions);
			// When none of the three references is requested, the loop is skipped.
			if (!readRangeMaximumPhase && !readRangeMinimumPhase && !readSubcategories)
			{
				return;
			}

			foreach (StandardDBAddonEntity entity in entities)
			{
				if (readRangeMaximumPhase && entity.IsRangeMaximumPhaseReadPending)
				{
					// Phases resolve by code through PhaseCache, which ReadEntities filled earlier
					// when phases were read.
					entity.RangeMaximumPhase = ReadCache.PhaseCache.Resolve(ServiceStrategyFactory,
						entity.RangeMaximumPhaseCode);
				}
				if (readRangeMinimumPhase && entity.IsRangeMinimumPhaseReadPending)
				{
					entity.RangeMinimumPhase = ReadCache.PhaseCache.Resolve(ServiceStrategyFactory,
						entity.RangeMinimumPhaseCode);
				}
				if (readSubcategories && entity.IsSubcategoryReadPending)
				{
					entity.Subcategory = ReadCache.SubcategoryCache.Resolve(ServiceStrategyFactory,
						entity.SubcategoryId);
				}
			}
		}

		#endregion

		#region ReadRelatedEntities(ICollection<StandardDBAddonBasisEntity>)

		/// <summary>
		/// Resolves parent and child addons by number through StandardDBAddonByNumberCache, only
		/// for entities that still report them as pending.
		/// </summary>
		private void ReadRelatedEntities(ICollection<StandardDBAddonBasisEntity> entities)
		{
			if (entities.Count == 0)
			{
				return;
			}

			bool readParentAddon = StandardDBAddonBasisEntity.ShouldReadWithParentAddon(ReadOptions);
			bool readChildAddon = StandardDBAddonBasisEntity.ShouldReadWithChildAddon(ReadOptions);
			if (!readParentAddon && !readChildAddon)
			{
				return;
			}

			foreach (StandardDBAddonBasisEntity entity in entities)
			{
				if (readParentAddon && entity.IsParentAddonReadPending)
				{
					entity.ParentAddon = ReadCache.StandardDBAddonByNumberCache.Resolve(ServiceStrategyFactory,
						entity.ParentAddonNumber);
				}
				if (readChildAddon && entity.IsChildAddonReadPending)
				{
					entity.ChildAddon = ReadCache.StandardDBAddonByNumberCache.Resolve(ServiceStrategyFactory,
						entity.ChildAddonNumber);
				}
			}
		}

		#endregion

		#region ReadRelatedEntities(ItemTableEntity)

		/// <summary>
		/// For one table, details are read by its id; a non-positive id gives an empty collection
		/// from ReadItemTableDetails.
		/// </summary>
		private void ReadRelatedEntities(ItemTableEntity entity)
		{
			if (entity == null)
			{
				return;
			}

			if (ItemTableEntity.ShouldReadWithDetails(ReadOptions))
			{
				entity.Details = ReadItemTableDetails(entity.Id);
			}
		}

		#endregion

		#region ReadRelatedEntities(ICollection<ItemTableEntity>)

		/// <summary>
		/// Gives every table a new empty Details collection first, then loads the details of all
		/// distinct ids with one call.
		/// </summary>
		private void ReadRelatedEntities(ICollection<ItemTableEntity> entities)
		{
			if (entities.Count == 0)
			{
				return;
			}

			if (ItemTableEntity.ShouldReadWithDetails(ReadOptions))
			{
				Dictionary<int, ItemTableEntity> mainEntities =
					new Dictionary<int, ItemTableEntity>(entities.Count);

				foreach (ItemTableEntity entity in entities)
				{
					// Starting from an empty collection means the detail callbacks in
					// ReadItemTableDetails can add rows without checking for null.
					entity.Details = new ItemTableDetailEntityCollection();
					// Groups that have the same item table can occur, and
					// this would cause issues if the item table were read multiple times.
					if (!mainEntities.ContainsKey(entity.Id))
					{
						mainEntities.Add(entity.Id, entity);
					}
				}
				// Only the first table with a given Id is passed on and gets its Details filled.
				ReadItemTableDetails(mainEntities);
			}
		}

		#endregion

		#region ReadItemTableDetails(IDictionary<Int32, ItemTableEntity>)

		/// <summary>
		/// Sends the table ids as a table-valued identity parameter and reads every detail in one
		/// procedure call. Each row is added both to its table's Details, found by ParentId, and to
		/// a flat list, which then has its items resolved in one batch.
		/// </summary>
		private void ReadItemTableDetails(IDictionary<int, ItemTableEntity> mainEntities)
		{
			if (mainEntities.Count == 0)
			{
				return;
			}

			ItemTableDetailEntityCollection details = new ItemTableDetailEntityCollection();
			// ToHashSet removes duplicate ids before they are sent.
			UseIdentityTableParameter(mainEntities.Keys.ToHashSet(), idsParameter =>
			{
				var parameters = new[]
				{
					idsParameter,
				};

				// Read the details and hook them up to the item tables.
				Helper.ReadMultipleFromStoredProcedure(
					"[dbo].[est_ItemTableDetail_SelectByItemTableIdentitiesTable]",
					parameters,
					mainEntities,
					ReadItemTableDetail,
					(collection, value) =>
					{
						ItemTableEntity entity;
						// A row whose ParentId matches no requested table is dropped and also left
						// out of the flat list.
						if (collection.TryGetValue(value.ParentId, out entity))
						{
							details.Add(value);
							entity.Details.Add(value);
						}
					},
					collection =>
					{
						// This delegate empties the Details of every table in the map.
						foreach (ItemTableEntity entity in collection.Values)
						{
							entity.Details.Clear();
						}
					});
				// The lambda has to return a value; the result of UseIdentityTableParameter is not
				// used here.
				return 0;
			});

			// Resolves the items of all details just read with one strategy call, instead of one
			// per table.
			ReadRelatedEntities(details);
		}

		#endregion

		#region ReadRelatedEntities(ICollection<ItemTableDetailEntity>)

		/// <summary>
		/// Gathers the distinct keys of phase code and item code, skipping details where either
		/// code is null or empty. It reads those items in one call and sets each detail's
		/// ItemEntity, to null when no item was returned for its key.
		/// </summary>
		private void ReadRelatedEntities(ICollection<ItemTableDetailEntity> entities)
		{
			if (!ItemTableDetailEntity.ShouldReadWithItemEntity(ReadOptions))
			{
				return;
			}

			HashSet<PhaseCodeItemCode> phaseCodeItemCodes = new HashSet<PhaseCodeItemCode>();
			foreach (ItemTableDetailEntity entity in entities)
			{
				if (!String.IsNullOrEmpty(entity.PhaseCode) && !String.IsNullOrEmpty(entity.ItemCode))
				{
					phaseCodeItemCodes.Add(new PhaseCodeItemCode(entity.PhaseCode, entity.ItemCode));
				}
			}

			IStandardDBItemServiceStrategy strategy = ServiceStrategyFactory.CreateStandardDBItemServiceStrategy(
				ConnectionInfo, ReadOptions, ReadCache);
			// The returned items are keyed by the same pair so each detail can find its item by
			// lookup.
			var items = strategy.ReadItems(phaseCodeItemCodes).ToDictionarySetCapacity(
				e => new PhaseCodeItemCode(e.PhaseCode, e.ItemCode));

			foreach (ItemTableDetailEntity entity in entities)
			{
				var key = new PhaseCodeItemCode(entity.PhaseCode, entity.ItemCode);
				StandardDBItemEntity item;
				// TryGetValue leaves item null on a miss, so any ItemEntity from before is
				// overwritten.
				items.TryGetValue(key, out item);
				entity.ItemEntity = item;
			}
		}

		#endregion

		#region ReadRelatedEntities(ICollection<TotalsPageTemplateEntity>)

		/// <summary>
		/// Loads the details of all templates in one read and sorts each template's details by Row.
		/// When asked, it then resolves every detail's addon by number through the cache.
		/// </summary>
		private void ReadRelatedEntities(ICollection<TotalsPageTemplateEntity> entities)
		{
			if (entities.Count == 0 || !TotalsPageTemplateEntity.ShouldReadWithDetails(ReadOptions))
			{
				return;
			}

			foreach (TotalsPageTemplateEntity entity in entities)
			{
				entity.Details = new TotalsPageTemplateDetailEntityCollection();
			}

			// Maps templates by Id so that each detail row can find its template from TemplateId.
			Dictionary<int, TotalsPageTemplateEntity> entityMap =
				entities.ToDictionarySetCapacity(e => e.Id);

			// Read all of the details and hook them up to the main entities.
			Helper.ReadMultipleFromCommandText(
				"[dbo].[est_TotalsPageTemplateDetail_Select]",
				null,
				entityMap,
				ReadTotalsPageTemplateDetail,
				(collection, value) =>
				{
					TotalsPageTemplateEntity entity;
					// Details of templates not in the map are dropped, since the procedure returns
					// every template's details.
					if (collection.TryGetValue(value.CurrentValues.TemplateId, out entity))
					{
						entity.Details.Add(value);
					}
				},
				collection =>
				{
					// This delegate empties the Details of every mapped template.
					foreach (TotalsPageTemplateEntity entity in collection.Values)
					{
						entity.Details.Clear();
					}
				});

			// Have to sort the items in the collection, since the '[dbo].[est_TotalsPageTemplateDetail_Select]'
			// and '[dbo].[est_TotalsPageTemplateDetail_SelectByTemplateId]'
			// stored procedures both only provide sorting by template name and id.
			// But also need the values read in the same order regardless in the entity collection regardless
			// of stored procedure ordering.
			foreach (TotalsPageTemplateEntity entity in entities)
			{
				OrderByRow(entity.Details);
			}

			if (TotalsPageTemplateDetailEntity.ShouldReadWithAddon(ReadOptions))
			{
				foreach (TotalsPageTemplateEntity entity in entities)
				foreach(TotalsPageTemplateDetailEntity detailEntity in entity.Details)
				{
					// The addon of each detail is found by AddonNumber in
					// StandardDBAddonByNumberCache, which reads through the factory when needed.
					detailEntity.Addon = ReadCache.StandardDBAddonByNumberCache.Resolve(ServiceStrategyFactory,
						detailEntity.AddonNumber);
				}
			}
		}

		#endregion

		#region ReadRelatedEntities(TotalsPageTemplateEntity)

		/// <summary>
		/// Returns without reading for a null entity, a non-positive Id, or options that do not ask
		/// for details.
		/// </summary>
		private void ReadRelatedEntities(TotalsPageTemplateEntity entity)
		{
			if (entity == null || entity.Id <= 0 || !TotalsPageTemplateEntity.ShouldReadWithDetails(ReadOptions))
			{
				return;
			}

			var parameters = new[]
			{
				Helper.CreateParameter("TemplateId", entity.Id),
			};

			TotalsPageTemplateDetailEntityCollection entityCollection = new TotalsPageTemplateDetailEntityCollection();
			Helper.ReadMultipleFromStoredProcedure(
				"[dbo].[est_TotalsPageTemplateDetail_SelectByTemplateId]",
				parameters,
				entityCollection,
				ReadTotalsPageTemplateDetail);

			// Have to sort the items in the collection, since the '[dbo].[est_TotalsPageTemplateDetail_Select]'
			// and '[dbo].[est_TotalsPageTemplateDetail_SelectByTemplateId]'
			// stored procedures both only provide sorting by template name and id.
			// But also need the values read in the same order regardless in the entity collection regardless
			// of stored procedure ordering.
			OrderByRow(entityCollection);

			if (TotalsPageTemplateDetailEntity.ShouldReadWithAddon(ReadOptions))
			{
				foreach(TotalsPageTemplateDetailEntity detailEntity in entityCollection)
				{
					detailEntity.Addon = ReadCache.StandardDBAddonByNumberCache.Resolve(ServiceStrategyFactory,
						detailEntity.AddonNumber);
				}
			}

			// Details are assigned only once they are fully loaded, sorted and resolved.
			entity.Details = entityCollection;
		}

		#endregion

		#endregion

		#endregion

		#region ConstructInfoEntityWriterPolicy Class

		/// <summary>
		/// Writer policy for the header table named by the first argument. Insert and update
		/// parameters come from the current values, and the new id is written back to the entity.
		/// </summary>
		internal sealed class ConstructInfoEntityWriterPolicy
			: SqlHeaderEntityWriterPolicy<ConstructInfoEntity>
		{
			#region Constructors

			internal ConstructInfoEntityWriterPolicy() :
				base("_Construct",
					null,
					(entity, isInsert) => entity.CurrentValues.StandardDBCreateInsertUpdateParameters(isInsert),
					(entity, id) => entity.Id = id)
			{
			}

			#endregion
		}

		#endregion

		#region StandardDBDataImportLogEntityWriterPolicy Class

		/// <summary>
		/// Supports insert and update one entity at a time; deleting an import log throws
		/// NotSupportedException.
		/// </summary>
		internal sealed class StandardDBDataImportLogEntityWriterPolicy
			: SqlEntityWriterPolicy<StandardDBDataImportLogEntity>
		{
			#region Methods

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, StandardDBDataImportLogEntity entity)
			{
				// The id callback stores the database id on the entity after the insert.
				InsertOrUpdate(context, helper, transaction, (id => entity.Id = id),
					entity, "DataImportLog",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBDataImportLogEntity entity)
			{
				throw new NotSupportedException();
			}

			#endregion
		}

		#endregion

		#region StandardDBAddonEntityWriterPolicy Class

		/// <summary>
		/// Bulk procedures for insert and update, with single-entity writes as well. The 20 and
		/// DefaultMaximumInsertOrUpdateBatchSize fill the slots that the totals page template
		/// policies name the minimum modified batch size and the maximum bulk batch size. Delete is
		/// not supported.
		/// </summary>
		internal sealed class StandardDBAddonEntityWriterPolicy
			: SqlEntityWriterPolicy<StandardDBAddonEntity>
		{
			#region Methods

			#region InsertOrUpdateEntities

			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_Addon_BulkUpdate]",
					"[dbo].[est_Addon_BulkInsert]",
					null,
					StandardDBAddonValues.StandardDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) =>
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					20,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			#endregion

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, StandardDBAddonEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (id => entity.Id = id),
					entity, "Addon",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, StandardDBAddonEntity entity)
			{
				throw new NotSupportedException();
			}

			#endregion
		}

		#endregion

		#region ItemTableEntityWriterPolicy Class

		/// <summary>
		/// Same bulk and single-entity layout as the addon policy, for item tables; delete throws
		/// NotSupportedException.
		/// </summary>
		internal sealed class ItemTableEntityWriterPolicy
			: SqlEntityWriterPolicy<ItemTableEntity>
		{
			#region Methods

			#region InsertOrUpdateEntities

			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_ItemTable_BulkUpdate]",
					"[dbo].[est_ItemTable_BulkInsert]",
					null,
					ItemTableValues.StandardDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) =>
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					20,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			#endregion

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ItemTableEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (id => entity.Id = id),
					entity, "ItemTable",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, ItemTableEntity entity)
			{
				throw new NotSupportedException();
			}
			#endregion
		}

		#endregion

		#region ItemTableDetailEntityWriterPolicy Class

		/// <summary>
		/// Same bulk and single-entity layout for item table details; GetIsEntityWritable decides
		/// which details are written at all.
		/// </summary>
		internal sealed class ItemTableDetailEntityWriterPolicy
			: SqlEntityWriterPolicy<ItemTableDetailEntity>
		{
			#region Methods

			#region InsertOrUpdateEntities

			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_ItemTableDetail_BulkUpdate]",
					"[dbo].[est_ItemTableDetail_BulkInsert]",
					null,
					ItemTableDetailValues.StandardDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) =>
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					20,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			#endregion

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ItemTableDetailEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (id => entity.Id = id),
					entity, "ItemTableDetail",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// A detail needs a positive ParentId to be written. With no ItemEntity attached it is
			/// writable; with one, both codes must be non-empty. For example, ParentId 4 with an
			/// item but an empty ItemCode is not written, and ParentId 0 is never written.
			/// </summary>
			internal override bool GetIsEntityWritable(ItemTableDetailEntity entity)
			{
				if (entity == null || entity.ParentId <= 0)
				{
					return false;
				}

				if (entity.ItemEntity == null)
				{
					return true;
				}

				return !String.IsNullOrEmpty(entity.PhaseCode) && !String.IsNullOrEmpty(entity.ItemCode);
			}

			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction, ItemTableDetailEntity entity)
			{
				throw new NotSupportedException();
			}

			#endregion
		}

		#endregion

		#region TotalsPageTemplateEntityWriterPolicy Class

		internal sealed class TotalsPageTemplateEntityWriterPolicy
			: SqlEntityWriterPolicy<TotalsPageTemplateEntity>
		{
			#region Methods

			#region InsertOrUpdateEntities

			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// The '[dbo].[est_TotalsPageTemplate_BulkInsert]' stored procedure uses the following unique
				// character index on the '[dbo].[TotalsPageTemplate]' table:
				// CREATE UNIQUE NONCLUSTERED INDEX [UIX_TotalsPageTemplate_Name]
				// ON [dbo].[TotalsPageTemplate] ([Name] ASC)
				//
				// The bulk operation therefore needs to set the maximum batch size to reduce risk of duplicate key violations
				// in scenario where a current name is renamed to the name of another template
				// where the current instance has a name that compares less than the name of item of the rename.
				// In this scenario the current instance would be renamed and the single-row update executed, which would
				// succeed, but then following an insert of an entity of its new name would fail since the first has not
				// yet been renamed.
				// An example of this is where there are two instances and in UI the first (selected) instance name
				// becomes the name of the second instance and the second instance name becomes a new name unique
				// to all templates.
				// To resolve this, when modified entities are renamed, the entire set need to be divided into different
				// batches since the renamed items are processed last in the the bulk operation stored procedure.
				// This divides the entire set into one batch called before and another called after the renamed entities.
				// In the paradigmatic case where two entities each rename each other, there will be three batches,
				// but the modified entities will be processed in two sets.
				// An alternative solution would be to allow the update with a temporary name, but that would cause
				// a replication from Standard that was not requires and is error prone in case the temporary name
				// accidentally exists in a custom database as well.

				bool multipleModifiedNames = TwoOrMoreNamesModified(entitiesInfo);
				// Two or more renamed templates switch to a minimum of 0 and a maximum of
				// Int32.MaxValue. Otherwise the usual 20 and the default maximum apply. For
				// example, two templates that swap names set the flag, while one renamed template
				// does not.
				int minimumModifiedBatchSize = multipleModifiedNames ? 0 : 20;
				int maximimumBulkBatchSize = multipleModifiedNames
					? Int32.MaxValue
					: DefaultMaximumInsertOrUpdateBatchSize;
				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_TotalsPageTemplate_BulkUpdate]",
					"[dbo].[est_TotalsPageTemplate_BulkInsert]",
					null,
					TotalsPageTemplateValues.StandardDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) =>
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					minimumModifiedBatchSize,
					maximimumBulkBatchSize);
			}

			#endregion
			#region DeleteEntities


			/// <summary>
			/// Bulk delete by Id through the bulk procedure, with 5 and the default maximum as the
			/// batch limits.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo,
					entity => entity.Id,
					"[dbo].[est_TotalsPageTemplate_BulkDelete]",
					5,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			#endregion

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, TotalsPageTemplateEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (id => entity.Id = id),
					entity, "TotalsPageTemplate",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Throws on a null helper or entity. A non-positive Id sends nothing, since no stored
			/// row matches it.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction,
				TotalsPageTemplateEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				int id = entity.Id;
				if (id > 0)
				{
					var parameter0 = helper.CreateParameter("TotalsPageTemplateId", id);
					var parameters = new[] { parameter0 };
					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_TotalsPageTemplate_Delete]",
						parameters);
				}
			}

			#endregion

			#region TwoOrMoreNamesModified

			/// <summary>
			/// Counts the entities whose name changed and stops at the second. The cast through
			/// object lets Entity be treated as a template whatever its static type; another entity
			/// type would throw InvalidCastException.
			/// </summary>
			private static bool TwoOrMoreNamesModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int modifiedCount = 0;
				foreach (EntityWriteInfo info in entitiesInfo)
				{
					if (((TotalsPageTemplateEntity)(object)info.Entity).IsNameModified)
					{
						modifiedCount++;
						if (modifiedCount >= 2)
						{
							return true;
						}
					}
				}

				return false;
			}

			#endregion
		}

		#endregion

		#region TotalsPageTemplateDetailEntityWriterPolicy Class

		/// <summary>
		/// Same batching rule as the template policy, applied to changes of Row against the unique
		/// index on template id and row.
		/// </summary>
		internal sealed class TotalsPageTemplateDetailEntityWriterPolicy
			: SqlEntityWriterPolicy<TotalsPageTemplateDetailEntity>
		{
			#region Methods

			#region InsertOrUpdateEntities

			public override void InsertOrUpdateEntities(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, ICollection<EntityWriteInfo> entitiesInfo)
			{
				// The '[dbo].[est_TotalsPageTemplateDetail_BulkInsert]' stored procedure uses the following unique
				// index on the '[dbo].[TotalsPageTemplateDetail]' table:
				// CREATE UNIQUE CLUSTERED INDEX [UIX_TotalsPageTemplateDetail_TemplateIdRow]
				// ON [dbo].[TotalsPageTemplateDetail] ([TemplateId] ASC, [Row] ASC) ON [PRIMARY]
				//
				// The bulk operation therefore needs to set the maximum batch size to reduce risk of duplicate key violations
				// in scenario where a current row is changed to the row of another detail of the same template.
				// To resolve this, when rows of modified entities change, the entire set need to be divided into different
				// batches since the modified rows are processed last in the the bulk operation stored procedure.

				bool multipleModifiedRows = TwoOrMorRowsModified(entitiesInfo);
				// Two or more changed rows give batch limits of 0 and Int32.MaxValue, as for
				// renamed templates; otherwise 20 and the default maximum.
				int minimumModifiedBatchSize = multipleModifiedRows ? 0 : 20;
				int maximimumBulkBatchSize = multipleModifiedRows
					? Int32.MaxValue
					: DefaultMaximumInsertOrUpdateBatchSize;

				InsertOrUpdateEntities(context, helper, transaction, entitiesInfo,
					"[dbo].[est_TotalsPageTemplateDetail_BulkUpdate]",
					"[dbo].[est_TotalsPageTemplateDetail_BulkInsert]",
					null,
					TotalsPageTemplateDetailValues.StandardDBCreateTableValuedParameterColumns,
					null,
					(entity, rowId, rows) =>
						entity.CurrentValues.StandardDBAddTableValuedParameterRow(rowId, rows),
					(entity, id) => entity.Id = id,
					minimumModifiedBatchSize,
					maximimumBulkBatchSize);
			}

			#endregion

			#region DeleteEntities

			/// <summary>
			/// Bulk delete of details by Id, with the same limits as the template bulk delete.
			/// </summary>
			public override void DeleteEntities(SqlCrudHelper helper, SqlTransaction transaction,
				ICollection<EntityWriteInfo> entitiesInfo)
			{
				DeleteEntities(helper, transaction, entitiesInfo,
					entity => entity.Id,
					"[dbo].[est_TotalsPageTemplateDetail_BulkDelete]",
					5,
					DefaultMaximumInsertOrUpdateBatchSize);
			}

			#endregion

			internal override void InsertOrUpdate(EntityWriteContext context, SqlCrudHelper helper,
				SqlTransaction transaction, TotalsPageTemplateDetailEntity entity)
			{
				InsertOrUpdate(context, helper, transaction, (id => entity.Id = id),
					entity, "TotalsPageTemplateDetail",
					null,
					entity.CurrentValues.StandardDBCreateInsertUpdateParameters);
			}

			/// <summary>
			/// Only details tied to a template with a positive ParentId are written.
			/// </summary>
			internal override bool GetIsEntityWritable(TotalsPageTemplateDetailEntity entity)
			{
				return entity != null && entity.ParentId > 0;
			}

			/// <summary>
			/// Null checks match the template Delete, and a non-positive Id likewise skips the
			/// procedure call.
			/// </summary>
			protected override void Delete(SqlCrudHelper helper, SqlTransaction transaction,
				TotalsPageTemplateDetailEntity entity)
			{
				if (helper == null)
				{
					throw new ArgumentNullException("helper");
				}

				if (entity == null)
				{
					throw new ArgumentNullException("entity");
				}

				int id = entity.Id;
				if (id > 0)
				{
					var parameter0 = helper.CreateParameter("TotalsPageTemplateDetailId", id);
					var parameters = new[] { parameter0 };
					helper.ExecuteNonReaderStoredProcedure(
						transaction,
						"[dbo].[est_TotalsPageTemplateDetail_Delete]",
						parameters);
				}
			}

			#endregion

			#region TwoOrMorRowsModified

			/// <summary>
			/// Stops at the second detail whose Row changed, the threshold that switches
			/// InsertOrUpdateEntities to the batch limits for changed rows.
			/// </summary>
			private static bool TwoOrMorRowsModified(IEnumerable<EntityWriteInfo> entitiesInfo)
			{
				int modifiedCount = 0;
				foreach (EntityWriteInfo info in entitiesInfo)
				{
					if (((TotalsPageTemplateDetailEntity)(object)info.Entity).IsRowModified)
					{
						modifiedCount++;
						if (modifiedCount >= 2)
						{
							return true;
						}
					}
				}

				return false;
			}

			#endregion
		}

		#endregion

		#endregion
	}

	#endregion
}
