namespace DorriVia.Takeoff
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Globalization;
	using System.Runtime.ExceptionServices;
	using System.Security;
	using System.Linq;
	using DorriVia.Algorithms;
	using DorriVia.Data;
	using DorriVia.Resources;

	/// <summary>
	/// The <see cref="TakeoffSessionCache"/> stores a cache of information used within a
	/// takeoff session.
	/// </summary>
	public sealed class TakeoffSessionCache : IDisposable
	{
		/// <summary>
		/// Cache keyed by phase code and item code. The first entity stored for a key is kept for
		/// the rest of the session.
		/// </summary>
		private readonly IDictionary<PhaseCodeItemCode, StandardDBItemEntity> standardDBItems = new Dictionary<PhaseCodeItemCode, StandardDBItemEntity>();

		/// <summary>
		/// Committed sets are kept in commit order until a successful write clears them.
		/// </summary>
		private readonly List<CommittedTakeoffSessionEntities> takeoffSessionCommittedEntities = new List<CommittedTakeoffSessionEntities>();

		/// <summary>
		/// Null until the first group assembly lookup, unless it was set from StandardDBEntities
		/// during construction.
		/// </summary>
		private SortedDictionary<string, StandardDBAssemblyEntity> groupAssemblies;

		private NextItemSequenceNumberEntity nextItemSequenceNumberEntity;

		private HashSet<string> estimateAssemblyNames;

		private HashSet<string> estimateCrewNames;

		/// <summary>
		/// Null until the formula engine is first accessed.
		/// </summary>
		private int? lastFormulaEngineStandardDBAssemblyId;

		private IStandardDBProxy standardDBProxy;

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeoffSessionCache"/> class.
		/// </summary>
		/// <param name="estimateConnectionInfo">
		/// The <see cref="EstimateConnectionInfo"/> that specifies the location of the
		/// estimate database.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="estimateConnectionInfo"/> is null.
		/// </exception>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the estimate database could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The estimate database could not be accessed.
		/// </exception>
		public TakeoffSessionCache(EstimateConnectionInfo estimateConnectionInfo)
			: this(estimateConnectionInfo, (StandardDBConnectionInfo)null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeoffSessionCache"/> class.
		/// </summary>
		/// <param name="estimateConnectionInfo">
		/// The <see cref="EstimateConnectionInfo"/> that specifies the location of the estimate
		/// database.
		/// </param>
		/// <param name="standardDBConnectionInfo">
		/// The <see cref="StandardDBConnectionInfo"/> that specifies the location of the standard
		/// database.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="estimateConnectionInfo"/> is null.
		/// </exception>
		/// <exception cref="EstimateConnectionException">
		/// The connection(s) could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The estimate database could not be accessed.
		/// </exception>
		/// <exception cref="StandardDBConnectionException">
		/// The standard database connection could not be opened.
		/// </exception>
		/// <exception cref="StandardDBDatabaseException">
		/// The standard database could not be accessed.
		/// </exception>
		public TakeoffSessionCache(EstimateConnectionInfo estimateConnectionInfo, StandardDBConnectionInfo standardDBConnectionInfo)
		{
			// The null check runs before any connection is created.
			this.EstimateConnectionInfo = estimateConnectionInfo ?? throw new ArgumentNullException(nameof(estimateConnectionInfo));
			this.StandardDBConnectionInfo = standardDBConnectionInfo;

			// The factory is disposed when construction ends. Later methods create their own
			// factories or receive one from the caller.
			using(IServiceStrategyFactory serviceStrategyFactory = estimateConnectionInfo.CreateServiceStrategyFactory())
			{
				this.ReadEstimateData(serviceStrategyFactory);
				this.ReadStandardDBData(serviceStrategyFactory);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TakeoffSessionCache"/> class.
		/// </summary>
		/// <param name="estimateConnectionInfo">
		/// The <see cref="EstimateConnectionInfo"/> that specifies the location of the
		/// estimate database.
		/// </param>
		/// <param name="standardDBEntities">
		/// The <see cref="StandardDBEntities"/> object to use for the standard database
		/// entities. Note that entities are not copied during construction.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="estimateConnectionInfo"/> is null.
		/// </exception>
		/// <exception cref="EstimateConnectionException">
		/// The estimate database connection could not be opened.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The estimate database could not be accessed.
		/// </exception>
		public TakeoffSessionCache(EstimateConnectionInfo estimateConnectionInfo, StandardDBEntities standardDBEntities)
		{
			// This argument is checked before estimateConnectionInfo, so when both are null this
			// exception is the one thrown.
			if(standardDBEntities == null)
				throw new ArgumentNullException(nameof(standardDBEntities));

			this.EstimateConnectionInfo = estimateConnectionInfo ?? throw new ArgumentNullException(nameof(estimateConnectionInfo));
			this.StandardDBConnectionInfo = standardDBEntities.ConnectionInfo;

			using(IServiceStrategyFactory serviceStrategyFactory = estimateConnectionInfo.CreateServiceStrategyFactory())
			{
				this.ReadEstimateData(serviceStrategyFactory);
				this.SetStandardDBData(serviceStrategyFactory, standardDBEntities);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this session has been disposed.
		/// </summary>
		/// <value>
		/// A value indicating whether this session has been disposed.
		/// </value>
		public bool IsDisposed { get; private set; }

		/// <summary>
		/// Gets the <see cref="EstimateConnectionInfo"/> used by this session.
		/// </summary>
		/// <value>
		/// The <see cref="EstimateConnectionInfo"/> used by this session.
		/// </value>
		public EstimateConnectionInfo EstimateConnectionInfo { get; }

		/// <summary>
		/// Gets the <see cref="StandardDBConnectionInfo"/> used by this session.
		/// </summary>
		/// <value>
		/// The <see cref="StandardDBConnectionInfo"/> used by this session.
		/// </value>
		public StandardDBConnectionInfo StandardDBConnectionInfo { get; }

		internal TakeoffSessionBase AttachedTakeoffSession { get; set; }

		internal BuildInfoEntity EstimateBuildInfo { get; private set; }

		internal CoverPageInfoEntity EstimateCoverPageInfo { get; private set; }

		internal CrewInfoEntity EstimateCrewInfo { get; private set; }

		internal CityCostIndexEntity EstimateCityCostIndex { get; private set; }

		internal GeneralSettingsInfoEntity EstimateGeneralSettingsInfo { get; private set; }

		/// <summary>
		/// Gets a dictionary of <see cref="WbsDefinitionEntity.Description"/> and
		/// <see cref="WbsDefinitionAndValueMap"/> pairs for the estimate database.
		/// </summary>
		/// <value>
		/// A dictionary of <see cref="WbsDefinitionEntity.Description"/> and
		/// <see cref="WbsDefinitionAndValueMap"/> pairs for the estimate database.
		/// </value>
		internal IDictionary<string, WbsDefinitionAndValueMap> EstimateWbsDefinitions { get; private set; }

		internal GeneralSettingsInfoEntity StandardDBGeneralSettingsInfo { get; private set; }

		internal IList<PhaseEntity> StandardDBGroupPhases { get; private set; }

		internal SortedDictionary<string, CrewEntity> StandardDBGroupCrews { get; private set; }

		internal StandardDBLinkEntity StandardDBLink { get; private set; }

		internal IDictionary<ConnectionInfo, EntityReadCacheSet> StandardDBReadCaches { get; } = new Dictionary<ConnectionInfo, EntityReadCacheSet>();

		/// <summary>
		/// One map per entity type, each pairing a source entity with its copy.
		/// </summary>
		internal IDictionary<Type, IDictionary<Entity, Entity>> DeepCopyMap { get; } = new Dictionary<Type, IDictionary<Entity, Entity>>();

		/// <inheritdoc/>
		public void Dispose()
		{
			// Disposing more than once is harmless. Only WritrenlaVioSessionCommittedEntities and
			// AccessFormulaEngine check this flag.
			this.IsDisposed = true;

			this.DisposeStandardDBProxy();
		}

		/// <summary>
		/// Writes the takeoff entities committed to this session cache to the estimate database.
		/// </summary>
		/// <exception cref="ObjectDisposedException">
		/// This session cache has been disposed.
		/// </exception>
		/// <exception cref="EntityValidationException">
		/// A committed item uses a group phase code.
		/// </exception>
		public void WritrenlaVioSessionCommittedEntities()
		{
			this.VerifyNotDisposed();

			// With nothing committed, no connection is opened and nothing is written, not even the
			// sequence number entity.
			if(this.takeoffSessionCommittedEntities.Count == 0) return;

			// The items of every committed set are flattened into one list in commit order, sized
			// to the total item count.
			var items = new List<EstimateItemEntity>(this.takeoffSessionCommittedEntities.Sum(e => e.Items.Count));
			foreach(CommittedTakeoffSessionEntities committedEntities in this.takeoffSessionCommittedEntities)
				items.AddRange(committedEntities.Items);

			using(IServiceStrategyFactory serviceStrategyFactory = this.EstimateConnectionInfo.CreateServiceStrategyFactory())
			{
				// Group assemblies are gathered first, while the estimate name cache still
				// reflects the database. Assemblies the estimate already holds are excluded from
				// this list.
				IList<EstimateAssemblyEntity> committedGroupAssemblies = this.GetGroupAssembliesForCommittedEntities(serviceStrategyFactory);
				SortedDictionary<string, PhaseEntity> groupPhases = this.GetGroupPhases(serviceStrategyFactory);
				// Validation runs before group phases are assigned. If it throws, none of the
				// items has been changed yet.
				ValidatePhaseCodesCompatibility(items, groupPhases.Keys);
				PhaseHelper.SetGroupPhases(groupPhases, items);

				// Group phases were already applied by SetGroupPhases, so the per-item step before
				// insert or update is told to skip them.
				foreach(EstimateItemEntity item in items)
					item.SkipSetGroupPhaseBeforeInsertOrUpdate = true;

				// City cost index factors are applied after group phases are set, using the same
				// group phase dictionary.
				CityCostIndexHelper.SetCityCostIndexFactors(this.EstimateCityCostIndex, groupPhases, items, false);

				var entities = new List<Entity>();
				ICollection<CrewEntity> committedGroupCrews = this.GetGroupCrews(serviceStrategyFactory, items);
				// entities is empty at this point, so Count adds nothing. The extra 10 slots are
				// headroom for the audit, model and sequence number entities. For example, 40
				// items, 3 crews and 2 assemblies give a capacity of 55. The list still grows if
				// more entities are added.
				int capacity = entities.Count + items.Count + committedGroupCrews.Count + committedGroupAssemblies.Count + 10;
				entities.Capacity = Math.Max(entities.Capacity, capacity);
				entities.AddRange(items);
				entities.AddRange(committedGroupAssemblies);
				entities.AddRange(committedGroupCrews);

				foreach(CommittedTakeoffSessionEntities committedEntities in this.takeoffSessionCommittedEntities)
				{
					if(committedEntities.Audit != null)
						entities.Add(committedEntities.Audit);
					if(committedEntities.GroupModel != null)
						entities.Add(committedEntities.GroupModel);
					if(committedEntities.Model != null)
						entities.Add(committedEntities.Model);
				}

				// Copied standard database entities must carry the link before the resolver runs,
				// because the resolver receives the same link and works on these entities.
				this.SetStandardDBLinkOnCopiedEntities();

				var resolver = new EntityResolver(this.EstimateConnectionInfo, this.StandardDBConnectionInfo, this.StandardDBLink, this.EstimateWbsDefinitions);
				resolver.ResolveEntities(serviceStrategyFactory, entities);
				// The sequence number entity is added after resolving, so it is written with the
				// batch but never passed to the resolver.
				entities.Add(this.nextItemSequenceNumberEntity);

				// Combined assembly ids are assigned after resolving and before the write, so the
				// committed assemblies go to the database with their ids set.
				this.SetCombinedAssemblyIdForCommittedEntities();

				var readOptions = new EntityReadOptions();
				var readCacheSet = new EntityReadCacheSet(this.EstimateConnectionInfo, readOptions);
				IEntityServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
				serviceStrategy.WriteEntities(entities);

				// This runs after the write and before the pending list is cleared, because it
				// walks the committed entities to update the name caches.
				this.AddGroupAssemblyAndCrewNames(serviceStrategyFactory, committedGroupAssemblies, committedGroupCrews);
			}

			// The list is cleared only after a write that did not throw. On failure the committed
			// entities stay queued and are written again on the next call.
			this.takeoffSessionCommittedEntities.Clear();
		}

		/// <summary>
		/// Verifies that none of the <paramref name="entities"/> uses one of the
		/// <paramref name="groupPhaseCodes"/>.
		/// </summary>
		/// <param name="entities">
		/// The <see cref="ItemEntity"/> objects to check.
		/// </param>
		/// <param name="groupPhaseCodes">
		/// The group phase codes.
		/// </param>
		/// <exception cref="EntityValidationException">
		/// An item uses a group phase code.
		/// </exception>
		internal static void ValidatePhaseCodesCompatibility(IEnumerable<ItemEntity> entities, ICollection<string> groupPhaseCodes)
		{
			// The loop stops at the first item whose phase code is a group phase code. Null
			// entries are skipped.
			foreach(ItemEntity entity in entities)
			{
				if(entity == null) continue;

				try
				{
					// The ValidationException is thrown here and caught just below. It is rethrown
					// wrapped in an EntityValidationException that names the offending entity,
					// with the phase code kept in the inner exception.
					if(groupPhaseCodes.Contains(entity.PhaseCode))
						throw new ValidationException(string.Format(CultureInfo.CurrentCulture, Strings.IncompatibleItemPhaseCodeErrorMsg, entity.PhaseCode), null, entity.PhaseCode);
				}
				catch(ValidationException ex)
				{
					string message = string.Format(CultureInfo.CurrentCulture, ValidationStrings.InvalidEntityExceptionMsg, entity);
					throw new EntityValidationException(entity, message, ex);
				}
			}
		}

		/// <summary>
		/// Commits certain committed takeoff entities to this session cache. These entities are
		/// committed to the estimate database when <see cref="WritrenlaVioSessionCommittedEntities"/>
		/// is called.
		/// </summary>
		/// <param name="entities">
		/// The <see cref="CommittedTakeoffSessionEntities"/> containing the committed estimate entities.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="entities"/> is null.
		/// </exception>
		internal void CommitTakeoffSessionEntitiesToCache(CommittedTakeoffSessionEntities entities)
		{
			if(entities == null) throw new ArgumentNullException(nameof(entities));

			this.takeoffSessionCommittedEntities.Add(entities);
		}

		/// <summary>
		/// Sets the <see cref="StandardDBLinkEntity"/> on any entities copied from the
		/// <see cref="StandardDBConnectionInfo"/> for the <see cref="EstimateConnectionInfo"/>.
		/// </summary>
		internal void SetStandardDBLinkOnCopiedEntities()
		{
			// Without a link there is nothing to set, and the copy map is left untouched.
			if(this.StandardDBLink == null) return;

			// Each map pairs a source entity (key) with its copy (value). Only types that
			// implement the link interface are visited.
			foreach(KeyValuePair<Type, IDictionary<Entity, Entity>> pair in this.DeepCopyMap)
			{
				if(typeof(IStandardDBLinkEntityInternal).IsAssignableFrom(pair.Key))
				{
					foreach(KeyValuePair<Entity, Entity> entry in pair.Value)
					{
						// Only copies whose source was read through this session's standard
						// database connection receive the link. Entries from any other connection
						// keep their current link.
						if(entry.Key.ConnectionInfo == this.StandardDBConnectionInfo)
							((IStandardDBLinkEntityInternal)entry.Value).StandardDBLinkInternal =
								this.StandardDBLink;
					}
				}
			}
		}

		/// <summary>
		/// Accesses the <see cref="ISdkFormulaEngine"/>.
		/// </summary>
		/// <typeparam name="TResult">
		/// The type of the return value of the <paramref name="function"/>.
		/// </typeparam>
		/// <param name="standardDBAssemblyId">
		/// The <see cref="StandardDBAssemblyEntity.Id"/> making the access. This id is used to
		/// determine if the <see cref="ISdkFormulaEngine"/> needs to be flushed and has no other
		/// meaning or use.
		/// </param>
		/// <param name="function">
		/// The <see cref="Func{T1,TResult}"/> that uses the formula engine.
		/// </param>
		/// <returns>
		/// A <typeparamref name="TResult"/> containing the return value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="function"/> is null.
		/// </exception>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		/// <exception cref="StandardDBConnectionException">
		/// A connection to the internal <see cref="StandardDBConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="StandardDBDatabaseException">
		/// The internal <see cref="StandardDBConnectionInfo"/> database could not be accessed.
		/// </exception>
		internal TResult AccessFormulaEngine<TResult>(int? standardDBAssemblyId, Func<ISdkFormulaEngine, TResult> function)
		{
			this.VerifyNotDisposed();

			// The engine cache is flushed only when a previous assembly id was recorded and the
			// new id differs from it. For the id sequence 5, 5, 7 the first call never flushes,
			// the second call reuses the cache, and the third call flushes. A null id after a
			// non-null id also counts as different and flushes.
			bool flushCache = this.lastFormulaEngineStandardDBAssemblyId != null
				&& this.lastFormulaEngineStandardDBAssemblyId != standardDBAssemblyId;
			// The id is recorded before the proxy is opened or flushed, so the next call compares
			// against this call's id.
			this.lastFormulaEngineStandardDBAssemblyId = standardDBAssemblyId;
			// The proxy is built and opened once, on first access, and reused for the rest of the
			// session until Dispose. A freshly opened proxy has nothing to flush, so flushing is
			// only considered on the else branch.
			if(this.standardDBProxy == null)
			{
				this.standardDBProxy = DBService.BuildStandardDBProxy();
				this.standardDBProxy.Open(this.StandardDBConnectionInfo,
					OpenDBOptions.IgnoreDifferentWbsDefinitions | OpenDBOptions.BypassActivation);
			}
			else if(flushCache)
				this.standardDBProxy.FlushTakeoffCache();

			var formulaEngine = this.standardDBProxy.BuildSdkFormulaEngine();
			return function(formulaEngine);
		}

		/// <summary>
		/// Reads or gets the items for a collection of <see cref="PhaseCodeItemCode"/>.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading items.
		/// </param>
		/// <param name="readCacheSet">
		/// The <see cref="EntityReadCacheSet"/> to use for reading items from the standard database.
		/// </param>
		/// <param name="phaseCodeItemCodes">
		/// The <see cref="IList{PhaseCodeItemCode}"/>.
		/// </param>
		/// <returns>
		/// A <see cref="IDictionary{PhaseCodeItemCode,TResult}"/> where
		/// <see cref="StandardDBItemEntity.PhaseCode"/> is the dictionary key and
		/// <see cref="StandardDBItemEntity.ItemCode"/> is the object value.
		/// </returns>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		/// <exception cref="StandardDBConnectionException">
		/// A connection to the <see cref="StandardDBConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="StandardDBDatabaseException">
		/// The <see cref="StandardDBConnectionInfo"/> database could not be accessed.
		/// </exception>
		internal IDictionary<PhaseCodeItemCode, StandardDBItemEntity> ReadOrGetItems(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCacheSet, IList<PhaseCodeItemCode> phaseCodeItemCodes)
		{
			// Repeated codes in the input are looked up once. For the input A, B, A with A cached,
			// the result holds A from the cache and only B is read.
			var result = new Dictionary<PhaseCodeItemCode, StandardDBItemEntity>(phaseCodeItemCodes.Count);
			var pending = new HashSet<PhaseCodeItemCode>();
			foreach(PhaseCodeItemCode phaseCodeItemCode in phaseCodeItemCodes)
			{
				if(result.ContainsKey(phaseCodeItemCode)) continue;

				if(this.standardDBItems.TryGetValue(phaseCodeItemCode, out StandardDBItemEntity item))
					result.Add(phaseCodeItemCode, item);
				else
					pending.Add(phaseCodeItemCode);
			}

			if(pending.Count > 0)
			{
				var readOptions = new EntityReadOptions {ReadWithAll = true};
				IStandardDBItemServiceStrategy serviceStrategy = serviceStrategyFactory.CreateStandardDBItemServiceStrategy(this.StandardDBConnectionInfo, readOptions, readCacheSet);
				// Results are keyed by each returned item's own phase and item codes. A requested
				// code that the database does not return is simply absent from the result; no null
				// value is stored for it.
				StandardDBItemEntityCollection items = serviceStrategy.ReadItems(pending);
				foreach(StandardDBItemEntity item in items)
				{
					var phaseCodeItemCode = new PhaseCodeItemCode(item.PhaseCode, item.ItemCode);
					// The first entity cached for a code wins, so an item already handed out is
					// never replaced by a later read.
					if(!this.standardDBItems.ContainsKey(phaseCodeItemCode))
						this.standardDBItems.Add(phaseCodeItemCode, item);
					if(!result.ContainsKey(phaseCodeItemCode))
						result.Add(phaseCodeItemCode, item);
				}
			}

			return result;
		}

		/// <summary>
		/// Adds an item to the cache if it does not already exist in the cache.
		/// </summary>
		/// <param name="item">
		/// The <see cref="StandardDBItemEntity"/> to add.
		/// </param>
		internal void AddStandardDBItem(StandardDBItemEntity item)
		{
			// Items without a phase code or an item code cannot form a key and are ignored. An
			// item whose key is already cached is also ignored, keeping the first instance.
			if(item == null || string.IsNullOrEmpty(item.PhaseCode) || string.IsNullOrEmpty(item.ItemCode)) return;

			var phaseCodeItemCode = new PhaseCodeItemCode(item.PhaseCode, item.ItemCode);
			if(!this.standardDBItems.ContainsKey(phaseCodeItemCode))
				this.standardDBItems.Add(phaseCodeItemCode, item);
		}

		/// <summary>
		/// Gets a group <see cref="StandardDBAssemblyEntity"/> matching <paramref name="name"/>
		/// from the group assemblies of the <see cref="StandardDBConnectionInfo"/>.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading group assemblies.
		/// </param>
		/// <param name="readCacheSet">
		/// The <see cref="EntityReadCacheSet"/> to use for reading group assemblies from the standard database.
		/// </param>
		/// <param name="name">
		/// The <see cref="StandardDBAssemblyEntity.Name"/> to search for.
		/// </param>
		/// <returns>
		/// The <see cref="StandardDBAssemblyEntity"/> for the specified
		/// <paramref name="name"/>, or null if a group assembly with <paramref name="name"/>
		/// cannot be found.
		/// </returns>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		/// <exception cref="StandardDBConnectionException">
		/// A connection to the <see cref="StandardDBConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="StandardDBDatabaseException">
		/// The <see cref="StandardDBConnectionInfo"/> database could not be accessed.
		/// </exception>
		internal StandardDBAssemblyEntity GetGroupAssembly(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCacheSet, string name)
		{
			// Group assemblies are read only once per session. When the cache was built from
			// StandardDBEntities, this field is already set and no read happens.
			if(this.groupAssemblies == null)
			{
				var readOptions = new EntityReadOptions { ReadWithAll = true };
				IStandardDBAssemblyServiceStrategy serviceStrategy = serviceStrategyFactory.CreateStandardDBAssemblyServiceStrategy(this.StandardDBConnectionInfo, readOptions, readCacheSet);
				StandardDBAssemblyEntityCollection groupAssemblies = serviceStrategy.ReadGroupAssemblies();

				var result = new SortedDictionary<string, StandardDBAssemblyEntity>(StringComparer.Ordinal);
				foreach(StandardDBAssemblyEntity groupAssembly in groupAssemblies)
				{
					// If several assemblies share a name, only the first one returned is kept.
					if(!result.ContainsKey(groupAssembly.Name))
						result.Add(groupAssembly.Name, groupAssembly);
				}

				this.groupAssemblies = result;
			}

			return EntityHelper.ComputeGroupEntity(name, this.groupAssemblies);
		}

		/// <summary>
		/// Adds <paramref name="name"/> to the cached estimate assembly names of the
		/// <see cref="EstimateConnectionInfo"/> database.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading assemblies.
		/// </param>
		/// <param name="name">
		/// The assembly name to add.
		/// </param>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		internal void AddEstimateAssemblyName(IServiceStrategyFactory serviceStrategyFactory, string name)
		{
			// The names are loaded from the database before the new name is added. This keeps the
			// set a superset of the stored names, rather than holding only names added here.
			this.EnsureEstimateAssemblyNamesLoaded(serviceStrategyFactory);

			this.estimateAssemblyNames.Add(name);
		}

		/// <summary>
		/// Adds <paramref name="name"/> to the cached estimate crew names of the
		/// <see cref="EstimateConnectionInfo"/> database.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading crews.
		/// </param>
		/// <param name="name">
		/// The crew name to add.
		/// </param>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		internal void AddEstimateCrewName(IServiceStrategyFactory serviceStrategyFactory, string name)
		{
			this.EnsureEstimateCrewNamesLoaded(serviceStrategyFactory);

			this.estimateCrewNames.Add(name);
		}

		/// <summary>
		/// Adds any new wbs values and definitions from the collection of
		/// <paramref name="values"/>.
		/// </summary>
		/// <param name="values">
		/// The <see cref="ICollection{WbsValueEntity}"/> to add. Note that the
		/// <see cref="WbsValueEntity.ParentEntity"/> must be set.
		/// </param>
		internal void AddEstimateWbsValues(ICollection<WbsValueEntity> values)
		{
			if(values == null) return;

			foreach(WbsValueEntity value in values)
			{
				// Values with no text cannot be keyed and are skipped. So are values whose parent
				// has no description.
				if(string.IsNullOrEmpty(value.Value)) continue;

				// Check the definition
				string definition = value.ParentEntity?.Description;
				if(string.IsNullOrEmpty(definition)) continue;
				// For an unknown definition, the whole parent definition is added together with
				// its own values. The current value is recorded only if it is among those values.
				if(!this.EstimateWbsDefinitions.TryGetValue(definition, out var map))
				{
					this.AddEstimateWbsDefinition(value.ParentEntity);
					continue;
				}

				// Check the value
				if(map.Values.ContainsKey(value.Value)) continue;
				// The new value is added both to the definition entity and to the lookup map, so
				// that the two stay in step.
				map.Definition.Values.Add(value);
				map.Values.Add(value.Value, value);
			}
		}

		/// <summary>
		/// Gets the <see cref="NextItemSequenceNumberEntity"/> from the
		/// <see cref="EstimateConnectionInfo"/> database.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading next item sequence numbers.
		/// </param>
		internal NextItemSequenceNumberEntity GetItemSequenceNumberEntity(IServiceStrategyFactory serviceStrategyFactory)
		{
			// The entity is read once and the same instance is returned afterwards.
			// WritrenlaVioSessionCommittedEntities writes this instance, so changes callers make
			// to it are persisted by that write.
			if(this.nextItemSequenceNumberEntity == null)
			{
				var readOptions = new EntityReadOptions();
				var readCacheSet = new EntityReadCacheSet(this.EstimateConnectionInfo, readOptions);
				IEstimateServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
				this.nextItemSequenceNumberEntity = serviceStrategy.ReadNextItemSequenceNumber();
			}

			return this.nextItemSequenceNumberEntity;
		}

		/// <summary>
		/// Gets a sorted dictionary of phases with <see cref="PhaseEntity.PhaseCode"/> as the
		/// dictionary key and the <see cref="PhaseEntity"/> as the object value. This
		/// includes the group phases from the estimate database and the group phases from the
		/// standard database.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading estimate and standard database phases.
		/// </param>
		/// <returns>
		/// A <see cref="SortedDictionary{String,TResult}"/> containing the group phases in the
		/// estimate and standard databases.
		/// </returns>
		internal SortedDictionary<string, PhaseEntity> GetGroupPhases(IServiceStrategyFactory serviceStrategyFactory)
		{
			var result = new SortedDictionary<string, PhaseEntity>(StringComparer.Ordinal);

			// Estimate phases come from the DeepCopyMap entry, so the estimate is read at most
			// once. The result dictionary itself is rebuilt on every call.
			IDictionary<Entity, Entity> phases = this.GetEstimatePhases(serviceStrategyFactory);
			var estimatePhases = new Dictionary<string, PhaseEntity>(phases.Count);
			foreach(PhaseEntity phase in phases.Values)
			{
				if(!estimatePhases.ContainsKey(phase.PhaseCode))
					estimatePhases.Add(phase.PhaseCode, phase);
				if(phase.IsGroup && !result.ContainsKey(phase.PhaseCode))
					result.Add(phase.PhaseCode, phase);
			}

			if(this.StandardDBConnectionInfo != null)
			{
				foreach(PhaseEntity phase in this.StandardDBGroupPhases)
				{
					// Estimate phase codes take precedence. A standard database group phase is
					// added only when the estimate has no phase with that code at all, group or
					// not. If the estimate has a non-group phase P1, a standard database group
					// phase P1 is left out.
					if(!result.ContainsKey(phase.PhaseCode) && !estimatePhases.ContainsKey(phase.PhaseCode))
						result.Add(phase.PhaseCode, phase);
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the <see cref="PhaseEntity"/> objects from the estimate database using the
		/// <see cref="EstimateConnectionInfo"/> and returns them in a dictionary.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading estimate database phases.
		/// </param>
		/// <returns>
		/// A <see cref="IDictionary{Entity,Entity}"/> where the key is the
		/// <see cref="PhaseEntity"/> object read from the estimate database and the value is the
		/// copy stored in the deep copy dictionary.
		/// </returns>
		internal IDictionary<Entity, Entity> GetEstimatePhases(IServiceStrategyFactory serviceStrategyFactory)
		{
			// If a PhaseEntity map already exists in DeepCopyMap, it is returned as is and the
			// estimate is not read again.
			this.DeepCopyMap.TryGetValue(typeof(PhaseEntity), out var map);
			if(map == null)
			{
				var readOptions = new EntityReadOptions();
				var readCacheSet = new EntityReadCacheSet(this.EstimateConnectionInfo, readOptions);
				IPhaseServiceStrategy serviceStrategy = serviceStrategyFactory.CreatePhaseServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
				PhaseEntityCollection estimatePhases = serviceStrategy.ReadPhases();
				map = new Dictionary<Entity, Entity>(estimatePhases.Count);
				this.DeepCopyMap.Add(typeof(PhaseEntity), map);
				// Estimate phases map to themselves, since they need no copy.
				foreach(PhaseEntity phase in estimatePhases) map.Add(phase, phase);
			}

			return map;
		}

		/// <summary>
		/// Gets a collection of group <see cref="CrewEntity"/> objects based on the
		/// <see cref="CrewEntity.Name"/> found in a collection of <see cref="EstimateItemEntity"/>
		/// objects. These are group crews of the standard database
		/// <see cref="StandardDBConnectionInfo"/>. If a crew of the same <see cref="CrewEntity.Name"/>
		/// exists in the estimate database <see cref="EstimateConnectionInfo"/>, it is not added
		/// to the result. Also removes duplicates based on <see cref="CrewEntity.Name"/>.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading crews.
		/// </param>
		/// <param name="items">
		/// The <see cref="EstimateItemEntity"/> collection to use for finding group crews.
		/// </param>
		/// <returns>
		/// An <see cref="ICollection{CrewEntity}"/> of unique group crews by
		/// <see cref="CrewEntity.Name"/> found in the standard database.
		/// </returns>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		internal ICollection<CrewEntity> GetGroupCrews(IServiceStrategyFactory serviceStrategyFactory, IEnumerable<EstimateItemEntity> items)
		{
			// Without a standard database, or when no item has a crew, an empty array is returned
			// and nothing is read.
			if(this.StandardDBConnectionInfo == null) return Array.Empty<CrewEntity>();

			ICollection<string> crewNames = GetCrewNames(items);
			if(crewNames.Count == 0) return Array.Empty<CrewEntity>();

			SortedDictionary<string, CrewEntity> listCrews = this.StandardDBGroupCrews;
			var crewByName = new Dictionary<string, CrewEntity>();
			foreach(string crewName in crewNames)
			{
				CrewEntity crew = EntityHelper.ComputeGroupEntity(crewName, listCrews);
				// Several item crew names can resolve to the same group crew. The name check keeps
				// one entry per resolved crew.
				if(crew == null || crewByName.ContainsKey(crew.Name)) continue;
				// A crew the estimate already has is not handed out again.
				if(EstimateCrewExists(serviceStrategyFactory, crew.Name))
					continue;
				crewByName.Add(crew.Name, crew);
			}

			return crewByName.Values;
		}

		/// <summary>
		/// Gets the <see cref="EntityReadCacheSet"/> used for reading entities from the
		/// <see cref="StandardDBConnectionInfo"/>. Note that if the StandardDBConnectionInfo is
		/// null this method will return null.
		/// </summary>
		internal EntityReadCacheSet GetStandardDBReadCache()
		{
			if(this.StandardDBConnectionInfo == null) return null;
			// One read cache is kept per standard database connection and created lazily with
			// ReadWithAll. The same dictionary is passed to assembly copying, so copying shares
			// these caches.
			if(!this.StandardDBReadCaches.TryGetValue(this.StandardDBConnectionInfo, out EntityReadCacheSet readCacheSet))
			{
				var readOptions = new EntityReadOptions { ReadWithAll = true };
				readCacheSet = new EntityReadCacheSet(this.StandardDBConnectionInfo, readOptions);
				this.StandardDBReadCaches.Add(this.StandardDBConnectionInfo, readCacheSet);
			}

			return readCacheSet;
		}

		/// <summary>
		/// Gets a copy of a group <see cref="EstimateAssemblyEntity"/> with a
		/// <see cref="EstimateAssemblyEntity.Name"/> that matches
		/// <paramref name="assemblyName"/> from the <see cref="StandardDBConnectionInfo"/> cache.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading assemblies.
		/// </param>
		/// <param name="assemblyName">
		/// The name to search for.
		/// </param>
		/// <returns>
		/// The <see cref="EstimateAssemblyEntity"/> if found, otherwise nothing.
		/// </returns>
		internal EstimateAssemblyEntity GetGroupAssembly(IServiceStrategyFactory serviceStrategyFactory, string assemblyName)
		{
			// Null is returned in three cases: there is no standard database, no group assembly
			// matches, or the estimate already has an assembly with the matched name. In all three
			// cases the caller must not add an assembly.
			if(this.StandardDBConnectionInfo == null) return null;

			EntityReadCacheSet readCacheSet = this.GetStandardDBReadCache();
			StandardDBAssemblyEntity groupAssembly = this.GetGroupAssembly(serviceStrategyFactory, readCacheSet, assemblyName);
			if(groupAssembly == null) return null;

			if(this.EstimateAssemblyExists(serviceStrategyFactory, groupAssembly.Name)) return null;

			// The copy is made with the session's DeepCopyMap and per-connection read caches, so
			// it shares those structures with every other copy made in this session.
			EstimateAssemblyEntity result = groupAssembly.CopyToEstimateAssemblyEntity(serviceStrategyFactory, this.DeepCopyMap, this.StandardDBReadCaches);
			// The link is set directly on the returned copy, because that copy goes straight into
			// the write.
			result.StandardDBLinkInternal = this.StandardDBLink;
			return result;
		}

		/// <summary>
		/// Gets a sorted dictionary of crews with <see cref="CrewEntity.Name"/> as the dictionary
		/// key and the <see cref="CrewEntity"/> as the object value. This includes the group
		/// crews from the standard database.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading standard database crews.
		/// </param>
		/// <param name="connectionInfo">
		/// The <see cref="StandardDBConnectionInfo"/> specifying the location of the standard database.
		/// </param>
		/// <param name="readCache">
		/// The <see cref="EntityReadCacheSet"/> to use for reading entities from the standard
		/// database.
		/// </param>
		/// <returns>
		/// A <see cref="SortedDictionary{String,TResult}"/> containing the group crews in the
		/// standard database.
		/// </returns>
		private static SortedDictionary<string, CrewEntity> ReadStandardDBGroupCrews(IServiceStrategyFactory serviceStrategyFactory, StandardDBConnectionInfo connectionInfo, EntityReadCacheSet readCache)
		{
			var readOptions = new EntityReadOptions { ReadWithAll = true };
			ICrewServiceStrategy serviceStrategy = serviceStrategyFactory.CreateCrewServiceStrategy(connectionInfo, readOptions, readCache);
			CrewEntityCollection crews = serviceStrategy.ReadCrews();

			var result = new SortedDictionary<string, CrewEntity>(StringComparer.Ordinal);
			foreach(CrewEntity crew in crews)
			{
				if(crew.IsGroup && !result.ContainsKey(crew.Name))
					result.Add(crew.Name, crew);
			}

			return result;
		}

		/// <summary>
		/// Reads the <see cref="StandardDBLinkEntity"/> from the specified databases.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading standard database links.
		/// </param>
		/// <param name="estimateConnectionInfo">
		/// The <see cref="EstimateConnectionInfo"/>.
		/// </param>
		/// <param name="standardDBConnectionInfo">
		/// The <see cref="StandardDBConnectionInfo"/>.
		/// </param>
		/// <param name="standardDBBuildInfo">
		/// The standard database <see cref="BuildInfoEntity"/>.
		/// </param>
		/// <returns>
		/// The <see cref="StandardDBLinkEntity"/> that points to associated estimate and standard
		/// databases.
		/// </returns>
		private static StandardDBLinkEntity ReadStandardDBLink(IServiceStrategyFactory serviceStrategyFactory, EstimateConnectionInfo estimateConnectionInfo, StandardDBConnectionInfo standardDBConnectionInfo, BuildInfoEntity standardDBBuildInfo)
		{
			var readOptions = new EntityReadOptions();
			var readCacheSet = new EntityReadCacheSet(estimateConnectionInfo, readOptions);
			IStandardDBLinkServiceStrategy serviceStrategy = serviceStrategyFactory.CreateStandardDBLinkServiceStrategy(estimateConnectionInfo, readOptions, readCacheSet);
			// The link is looked up by the standard database's global data source id. When none
			// exists, a new link entity is created for this pair of databases.
			StandardDBLinkEntity result = serviceStrategy.ReadStandardDBLink(standardDBBuildInfo.GlobalDataSourceId);
			result ??= new StandardDBLinkEntity(standardDBBuildInfo.GlobalDataSourceId, standardDBConnectionInfo);
			return result;
		}

		/// <summary>
		/// Gets a collection of the <see cref="CrewEntity.Name"/> for each
		/// <see cref="EstimateItemEntity"/> in <paramref name="items"/>. The names are unique.
		/// </summary>
		/// <param name="items">
		/// An <see cref="IEnumerable{EstimateItemEntity}"/> of items.
		/// </param>
		/// <returns>
		/// An <see cref="ICollection{String}"/> containing the <see cref="CrewEntity"/> name of
		/// each item contained in <paramref name="items"/>.
		/// </returns>
		private static ICollection<string> GetCrewNames(IEnumerable<EstimateItemEntity> items)
		{
			var result = new HashSet<string>();
			// Items without a crew are skipped, and repeated names are collapsed by the set.
			foreach(EstimateItemEntity item in items)
				if(item.Crew != null)
					result.Add(item.Crew.Name);

			return result;
		}

		/// <summary>
		/// Updates the estimate database cache values with any new assembly and crew
		/// names contained in the committed estimate entities.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading assemblies and crews.
		/// </param>
		/// <param name="committedGroupAssemblies">
		/// The committed group <see cref="EstimateAssemblyEntity"/> objects.
		/// </param>
		/// <param name="committedGroupCrews">
		/// The committed group <see cref="CrewEntity"/> objects.
		/// </param>
		/// <exception cref="EstimateConnectionException">
		/// A connection to the <see cref="EstimateConnectionInfo"/> could not be created.
		/// </exception>
		/// <exception cref="EstimateDatabaseException">
		/// The <see cref="EstimateConnectionInfo"/> database could not be accessed.
		/// </exception>
		private void AddGroupAssemblyAndCrewNames(IServiceStrategyFactory serviceStrategyFactory, IEnumerable<EstimateAssemblyEntity> committedGroupAssemblies, IEnumerable<CrewEntity> committedGroupCrews)
		{
			// Names are recorded both for the assemblies and crews committed by sessions and for
			// the group ones added by this write. Later GetGroupAssembly and GetGroupCrews calls
			// then treat them as existing in the estimate.
			foreach(var committedTakeoffSessionEntities in this.takeoffSessionCommittedEntities)
			{
				if(committedTakeoffSessionEntities.Assembly != null)
					this.AddEstimateAssemblyName(serviceStrategyFactory, committedTakeoffSessionEntities.Assembly.Name);

				foreach(EstimateItemEntity item in committedTakeoffSessionEntities.Items)
				{
					if(item.Crew != null)
						this.AddEstimateCrewName(serviceStrategyFactory, item.Crew.Name);
				}
			}

			foreach(EstimateAssemblyEntity groupAssembly in committedGroupAssemblies)
				this.AddEstimateAssemblyName(serviceStrategyFactory, groupAssembly.Name);

			foreach(CrewEntity groupCrew in committedGroupCrews)
				this.AddEstimateCrewName(serviceStrategyFactory, groupCrew.Name);
		}

		/// <summary>
		/// Using cached estimate assemblies, determines if a <see cref="EstimateAssemblyEntity"/>
		/// with <see cref="EstimateAssemblyEntity.Name"/> of <paramref name="assemblyName"/>
		/// exists.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading assemblies.
		/// </param>
		/// <param name="assemblyName">
		/// The name of the assembly to search for.
		/// </param>
		/// <returns>
		/// True, if an estimate assembly with a <see cref="EstimateAssemblyEntity.Name"/> of
		/// <paramref name="assemblyName"/> exists; otherwise, false.
		/// </returns>
		private bool EstimateAssemblyExists(IServiceStrategyFactory serviceStrategyFactory, string assemblyName)
		{
			this.EnsureEstimateAssemblyNamesLoaded(serviceStrategyFactory);
			return this.estimateAssemblyNames.Contains(assemblyName);
		}

		/// <summary>
		/// Using cached estimate crews, determines if an estimate <see cref="CrewEntity"/> with
		/// <see cref="CrewEntity.Name"/> of <paramref name="crewName"/> exists.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading crews.
		/// </param>
		/// <param name="crewName">
		/// The name of the crew to search for.
		/// </param>
		/// <returns>
		/// True, if an estimate crew with a <see cref="CrewEntity.Name"/> of
		/// <paramref name="crewName"/> exists; otherwise, false.
		/// </returns>
		private bool EstimateCrewExists(IServiceStrategyFactory serviceStrategyFactory, string crewName)
		{
			this.EnsureEstimateCrewNamesLoaded(serviceStrategyFactory);
			return this.estimateCrewNames.Contains(crewName);
		}

		/// <summary>
		/// Reads the needed estimate database data.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies.
		/// </param>
		private void ReadEstimateData(IServiceStrategyFactory serviceStrategyFactory)
		{
			var readOptions = new EntityReadOptions { ReadWithAll = true };
			var readCacheSet = new EntityReadCacheSet(this.EstimateConnectionInfo, readOptions);

			IEstimateServiceStrategy estimateStrategy = serviceStrategyFactory.CreateEstimateServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
			this.EstimateBuildInfo = estimateStrategy.ReadBuildInfo();
			this.EstimateCrewInfo = estimateStrategy.ReadCrewInfo();

			var indexStrategy = serviceStrategyFactory.CreateCityCostIndexServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
			// Only the first city cost index is kept. It is null when the estimate has none.
			this.EstimateCityCostIndex = indexStrategy.ReadCityCostIndexes().FirstOrDefault();

			this.EstimateGeneralSettingsInfo = estimateStrategy.ReadGeneralSettingsInfo();
			this.EstimateCoverPageInfo = estimateStrategy.ReadCoverPageInfo();

			IWbsServiceStrategy wbsStrategy = serviceStrategyFactory.CreateWbsServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
			WbsDefinitionEntityCollection definitions = wbsStrategy.ReadWbsDefinitions();
			// The map is keyed by definition description. When two definitions share a
			// description, only the first is kept.
			this.EstimateWbsDefinitions = new Dictionary<string, WbsDefinitionAndValueMap>(definitions.Count);
			foreach(WbsDefinitionEntity definition in definitions)
				this.AddEstimateWbsDefinition(definition);
		}

		/// <summary>
		/// Adds a <paramref name="definition"/> and its <see cref="WbsValueEntity"/> objects to
		/// the <see cref="EstimateWbsDefinitions"/>.
		/// </summary>
		/// <param name="definition">
		/// The <see cref="WbsDefinitionEntity"/> to add.
		/// </param>
		private void AddEstimateWbsDefinition(WbsDefinitionEntity definition)
		{
			// Definitions that are null, have no description, or have a description already mapped
			// are ignored.
			if(string.IsNullOrEmpty(definition?.Description) ||
			   this.EstimateWbsDefinitions.ContainsKey(definition.Description))
				return;

			var values = new Dictionary<string, WbsValueEntity>(definition.Values.Count);
			foreach(WbsValueEntity value in definition.Values)
			{
				// Empty and repeated values are left out of the lookup map but remain in
				// definition.Values.
				if(!string.IsNullOrEmpty(value.Value) && !values.ContainsKey(value.Value))
					values.Add(value.Value, value);
			}

			var map = new WbsDefinitionAndValueMap {Definition = definition, Values = values};
			this.EstimateWbsDefinitions.Add(definition.Description, map);
		}

		/// <summary>
		/// Ensures the list of estimate assembly names has been loaded. Names will only be loaded
		/// once for the takeoff session.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading assemblies.
		/// </param>
		private void EnsureEstimateAssemblyNamesLoaded(IServiceStrategyFactory serviceStrategyFactory)
		{
			// Names are read once per session. After that the set changes only through
			// AddEstimateAssemblyName, so assemblies added to the estimate by other means are not
			// seen.
			if(this.estimateAssemblyNames != null) return;

			var readOptions = new EntityReadOptions();
			var readCacheSet = new EntityReadCacheSet(this.EstimateConnectionInfo, readOptions);
			IEstimateAssemblyServiceStrategy serviceStrategy = serviceStrategyFactory.CreateEstimateAssemblyServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
			EstimateAssemblyEntityCollection assemblies = serviceStrategy.ReadAssemblies();

			var assemblyNames = new HashSet<string>();
			foreach(EstimateAssemblyEntity assembly in assemblies)
				assemblyNames.Add(assembly.Name);

			this.estimateAssemblyNames = assemblyNames;
		}

		/// <summary>
		/// Ensures the list of estimate crew names has been loaded. Names will only be loaded
		/// once for the takeoff session.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies for reading crews.
		/// </param>
		private void EnsureEstimateCrewNamesLoaded(IServiceStrategyFactory serviceStrategyFactory)
		{
			// Names are read once per session. After that the set changes only through
			// AddEstimateCrewName.
			if(this.estimateCrewNames != null) return;

			var readOptions = new EntityReadOptions();
			var readCacheSet = new EntityReadCacheSet(this.EstimateConnectionInfo, readOptions);
			ICrewServiceStrategy strategy = serviceStrategyFactory.CreateCrewServiceStrategy(this.EstimateConnectionInfo, readOptions, readCacheSet);
			CrewEntityCollection crews = strategy.ReadCrews();

			var crewNames = new HashSet<string>();
			foreach(CrewEntity crew in crews)
				crewNames.Add(crew.Name);

			this.estimateCrewNames = crewNames;
		}

		/// <summary>
		/// Reads the needed standard database data.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies.
		/// </param>
		private void ReadStandardDBData(IServiceStrategyFactory serviceStrategyFactory)
		{
			// With no standard database, the standard database group phases, group crews and link
			// stay null. GetGroupPhases and GetGroupCrews check StandardDBConnectionInfo before
			// using them.
			if(this.StandardDBConnectionInfo == null) return;

			var readOptions = new EntityReadOptions { ReadWithAll = true };
			var readCacheSet = new EntityReadCacheSet(this.StandardDBConnectionInfo, readOptions);
			var entityReadOptions = new EntityReadOptions();
			var entityReadCacheSet = new EntityReadCacheSet(this.StandardDBConnectionInfo, entityReadOptions);

			// Build info and general settings are read without ReadWithAll. Phases and crews share
			// the ReadWithAll read cache.
			IStandardDBServiceStrategy strategy = serviceStrategyFactory.CreateStandardDBServiceStrategy(this.StandardDBConnectionInfo, entityReadOptions, entityReadCacheSet);
			BuildInfoEntity buildInfo = strategy.ReadBuildInfo();
			this.StandardDBGeneralSettingsInfo = strategy.ReadGeneralSettingsInfo();

			IPhaseServiceStrategy phaseStrategy = serviceStrategyFactory.CreatePhaseServiceStrategy(this.StandardDBConnectionInfo, readOptions, readCacheSet);
			this.StandardDBGroupPhases = phaseStrategy.ReadGroupPhases(true);
			this.StandardDBGroupCrews = ReadStandardDBGroupCrews(serviceStrategyFactory, this.StandardDBConnectionInfo, readCacheSet);
			// The link depends on the standard database build info read above, so it is read last.
			this.StandardDBLink = ReadStandardDBLink(serviceStrategyFactory, this.EstimateConnectionInfo, this.StandardDBConnectionInfo, buildInfo);
		}

		/// <summary>
		/// Sets the standard database cache values.
		/// </summary>
		/// <param name="serviceStrategyFactory">
		/// An <see cref="IServiceStrategyFactory"/> instance used to create needed service
		/// strategies.
		/// </param>
		/// <param name="standardDBEntities">
		/// The <see cref="StandardDBEntities"/> containing the standard database entities.
		/// </param>
		private void SetStandardDBData(IServiceStrategyFactory serviceStrategyFactory, StandardDBEntities standardDBEntities)
		{
			// The supplied entities are used as they are, not copied. Later changes to them are
			// visible through this cache.
			this.StandardDBGeneralSettingsInfo = standardDBEntities.Headers.GeneralSettingsInfo;

			this.StandardDBGroupPhases = standardDBEntities.Phases.Where(e => e.IsGroup).ToList();

			this.SetStandardDBGroupCrews(standardDBEntities);
			this.SetStandardDBGroupAssemblies(standardDBEntities);
			// Preloading items and group assemblies lets ReadOrGetItems and GetGroupAssembly serve
			// these entries without reading the standard database.
			this.SetStandardDBItems(standardDBEntities);

			BuildInfoEntity standardDBBuildInfo = standardDBEntities.Headers.BuildInfo;
			// The link is still read from the estimate database, using the supplied build info.
			this.StandardDBLink = ReadStandardDBLink(serviceStrategyFactory, this.EstimateConnectionInfo, this.StandardDBConnectionInfo, standardDBBuildInfo);
		}

		/// <summary>
		/// Sets the standard database items cache values from the specified
		/// <paramref name="standardDBEntities"/>.
		/// </summary>
		/// <param name="standardDBEntities">
		/// The <see cref="StandardDBEntities"/> containing the standard database entities.
		/// </param>
		private void SetStandardDBItems(StandardDBEntities standardDBEntities)
		{
			foreach(StandardDBItemEntity item in standardDBEntities.Items)
			{
				var phaseCodeItemCode = new PhaseCodeItemCode(item.PhaseCode, item.ItemCode);
				// The first item for each phase and item code pair wins.
				if(!this.standardDBItems.ContainsKey(phaseCodeItemCode))
					this.standardDBItems.Add(phaseCodeItemCode, item);
			}
		}

		/// <summary>
		/// Sets the standard database group crew cache values from the specified
		/// <paramref name="standardDBEntities"/>.
		/// </summary>
		/// <param name="standardDBEntities">
		/// The <see cref="StandardDBEntities"/> containing the standard database entities.
		/// </param>
		private void SetStandardDBGroupCrews(StandardDBEntities standardDBEntities)
		{
			var groupCrews = new SortedDictionary<string, CrewEntity>(StringComparer.Ordinal);
			foreach(CrewEntity crew in standardDBEntities.Crews)
			{
				// Only group crews are kept, with one crew per name.
				if(crew.IsGroup && !groupCrews.ContainsKey(crew.Name))
					groupCrews.Add(crew.Name, crew);
			}

			this.StandardDBGroupCrews = groupCrews;
		}

		/// <summary>
		/// Sets the standard database group assembly cache values from the specified
		/// <paramref name="standardDBEntities"/>.
		/// </summary>
		/// <param name="standardDBEntities">
		/// The <see cref="StandardDBEntities"/> containing the standard database entities.
		/// </param>
		private void SetStandardDBGroupAssemblies(StandardDBEntities standardDBEntities)
		{
			var groupAssemblies = new SortedDictionary<string, StandardDBAssemblyEntity>(StringComparer.Ordinal);
			foreach(StandardDBAssemblyEntity assembly in standardDBEntities.Assemblies)
			{
				// Only group assemblies are kept, with one assembly per name.
				if(assembly.IsGroup && !groupAssemblies.ContainsKey(assembly.Name))
					groupAssemblies.Add(assembly.Name, assembly);
			}

			this.groupAssemblies = groupAssemblies;
		}

		/// <summary>
		/// Throws an <see cref="ObjectDisposedException"/> if this session cache has been disposed.
		/// </summary>
		private void VerifyNotDisposed()
		{
			if(this.IsDisposed)
				throw new ObjectDisposedException(this.GetType().Name);
		}

		/// <summary>
		/// On .NET Framework, these attributes let the catch below receive corrupted-state
		/// exceptions, which would otherwise bypass it.
		/// </summary>
		[SecurityCritical]
		[HandleProcessCorruptedStateExceptions]
		private void DisposeStandardDBProxy()
		{
			if(this.standardDBProxy != null)
			{
				try
				{
					this.standardDBProxy.Dispose();
				}
				catch
				{
					// Can't seem to dispose certain proxies without getting process corrupted state exceptions on lazy load's.
				}
				// The reference is dropped even when Dispose threw, so a repeated Dispose does not
				// touch the proxy again.
				this.standardDBProxy = null;
			}
		}

		/// <summary>
		/// Sets the combined assembly ID on committed assemblies that haven't been persisted yet
		/// </summary>
		private void SetCombinedAssemblyIdForCommittedEntities()
		{
			var assemblies = new List<EstimateAssemblyEntity>();
			foreach(var committedEntities in this.takeoffSessionCommittedEntities)
			{
				// Only assemblies without a combined id (zero or less) are passed on. The service
				// is called even when the list is empty.
				if(committedEntities.Assembly != null && committedEntities.Assembly.CombinedAssemblyId <= 0)
					assemblies.Add(committedEntities.Assembly);
			}

			var estimateAssemblyService = new EstimateAssemblyService(this.EstimateConnectionInfo);
			estimateAssemblyService.SetCombinedAssemblyId(assemblies);
		}

		private IList<EstimateAssemblyEntity> GetGroupAssembliesForCommittedEntities(IServiceStrategyFactory serviceStrategyFactory)
		{
			var results = new List<EstimateAssemblyEntity>();
			var committedGroupAssemblyNames = new HashSet<string>();
			foreach(var committedEntities in this.takeoffSessionCommittedEntities)
			{
				if(committedEntities.Assembly != null)
				{
					var estimateAssemblyEntity = this.GetGroupAssembly(serviceStrategyFactory, committedEntities.Assembly.Name);
					// HashSet.Add returns false for a repeated name, so each group assembly is
					// added once even if several committed sets use it.
					if(estimateAssemblyEntity != null && committedGroupAssemblyNames.Add(estimateAssemblyEntity.Name))
						results.Add(estimateAssemblyEntity);
				}
			}
			return results;
		}
	}
}
