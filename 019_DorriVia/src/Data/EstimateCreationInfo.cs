namespace DorriVia.Data
{
	using Sage;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using DorriVia.Data.Validation;
	using DorriVia.Resources;
	using Sage.Preferences;

	/// <summary>
	/// Encapsulates information used to create an estimate.
	/// </summary>
	public sealed class EstimateCreationInfo : IDataErrorInfo
	{
		/// <summary>
		/// Read once when the type is initialized, so later preference changes are not seen by this
		/// value.
		/// </summary>
		internal static int PEWindowsPhaseSuffix
		{
			get;
		} = EstimatingPreferences.Default.PhaseSuffix;

		/// <summary>
		/// Maximum estimate name length
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumEstimateNameLength = 100;

		private Guid branchId;
		private string estimateName = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="EstimateCreationInfo"/> class.
		/// </summary>
		public EstimateCreationInfo()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EstimateCreationInfo"/> class,
		/// specifying the estimate and project name.
		/// </summary>
		/// <param name="estimateAndProjectName">The estimate and project name.</param>
		public EstimateCreationInfo(string estimateAndProjectName)
		{
			// A null name is stored as empty for the estimate, so validation reports it as empty.
			this.EstimateName = estimateAndProjectName;
			this.ProjectInfo.Name = estimateAndProjectName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EstimateCreationInfo"/> class,
		/// importing defaults from the specified standard DB connection.
		/// </summary>
		/// <param name="estimateAndProjectName">Name of the project.</param>
		/// <param name="standardDBConnectionInfo">The standard DB connection information.</param>
		public EstimateCreationInfo(string estimateAndProjectName, StandardDBConnectionInfo standardDBConnectionInfo)
			: this(estimateAndProjectName)
		{
			// With no connection info the built-in defaults are kept.
			if (standardDBConnectionInfo != null)
			{
				// The caller's connection info is copied, so normalizing it here never changes the
				// caller's object.
				StandardDBConnectionInfo normalized =
					standardDBConnectionInfo.DeepCopy();
				normalized.InstanceConnectionInfo.Normalize(true);
				this.CopyFromStandardDB(normalized);
			}
		}

		/// <summary>
		/// Gets the build info entity.
		/// </summary>
		public BuildInfoEntity BuildInfo
		{
			get;
			set;
		} = new BuildInfoEntity() { GlobalDataSourceId = Guid.NewGuid() };

		/// <summary>
		/// Gets the cover page info entity.
		/// </summary>
		public CoverPageInfoEntity CoverPageInfo
		{
			get;
			set;
		} = new CoverPageInfoEntity();

		/// <summary>
		/// Gets the crew info entity.
		/// </summary>
		public CrewInfoEntity CrewInfo
		{
			get;
			set;
		} = new CrewInfoEntity();

		/// <summary>
		/// Gets the general settings info entity.
		/// </summary>
		public GeneralSettingsInfoEntity GeneralSettingsInfo
		{
			get;
			set;
		} = CreateGeneralSettingsInfoEntity();

		/// <summary>
		/// Gets the project info entity.
		/// </summary>
		public ProjectInfoEntity ProjectInfo
		{
			get;
			set;
		} = new ProjectInfoEntity();

		/// <summary>
		/// Gets the totals info entity.
		/// </summary>
		public TotalsInfoEntity TotalsInfo
		{
			get;
			set;
		} = new TotalsInfoEntity();

		/// <summary>
		/// Gets the user field names entity.
		/// </summary>
		public UserFieldNamesEntity UserFieldNames
		{
			get;
			set;
		} = new UserFieldNamesEntity();

		/// <summary>
		/// Gets the alternate status collection.
		/// </summary>
		/// <value>The alternates collection.</value>
		public AlternateStatusEntityCollection AlternateStatuses
		{
			get;
			private set;
		} = new AlternateStatusEntityCollection();

		/// <summary>
		/// Gets the unit collection.
		/// </summary>
		/// <value>The unit collection.</value>
		public UnitEntityCollection Units
		{
			get;
			private set;
		} = UnitEntity.DefaultEntities;

		/// <summary>
		/// Gets the WBS definition collection.
		/// </summary>
		/// <value>The WBS definition collection.</value>
		public WbsDefinitionEntityCollection WbsDefinitions
		{
			get;
			private set;
		} = CreateDefaultWbsDefinitions();

		/// <summary>
		/// Gets the spreadsheet sequence collection.
		/// </summary>
		public SpreadsheetSequenceEntityCollection SpreadsheetSequences
		{
			get;
			private set;
		} = SpreadsheetSequenceEntity.CreateDefaultEntities();

		/// <summary>
		/// Gets the formatted field collection.
		/// </summary>
		internal FormattedFieldEntityCollection FormattedFields
		{
			get;
			private set;
		} = new FormattedFieldEntityCollection();

		/// <summary>
		/// Gets or sets the next item sequence number.
		/// </summary>
		internal int NextItemSequenceNumber
		{
			get;
			set;
		} = 1;

		/// <summary>
		/// Gets the first validation error message for this object.
		/// </summary>
		public string Error
		{
			get
			{
				var validationResults = this.TryValidatePropertyPrivate(null);
				if ((validationResults != null) && (validationResults.Count > 0))
				{
					return validationResults[0].ErrorMessage;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the name of the estimate.
		/// </summary>
		/// <value>The name of the estimate.</value>
		public string EstimateName
		{
			get
			{
				return this.estimateName;
			}
			set
			{
				// Storing empty instead of null lets validation and callers treat the name as a
				// non-null string.
				this.estimateName = value ?? string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to lock the estimate
		/// after it is created.
		/// </summary>
		public bool LockOnCreate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the visibility of the estimate.
		/// </summary>
		public EstimateVisibility Visibility
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to skip
		/// automatically associating the estimate with External Report Configurations.
		/// </summary>
		public bool SkipAutoAddToExternalReportConfigurations
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the phase suffix.
		/// </summary>
		/// <value>The phase suffix.</value>
		public int PhaseSuffix
		{
			get
			{
				// Settings are recreated on demand because SetNonEssentialEntitiesNull leaves them
				// null.
				if (this.GeneralSettingsInfo == null)
				{
					this.GeneralSettingsInfo = CreateGeneralSettingsInfoEntity();
				}
				return this.GeneralSettingsInfo.PhaseSuffix;
			}
			set
			{
				if (this.GeneralSettingsInfo == null)
				{
					this.GeneralSettingsInfo = CreateGeneralSettingsInfoEntity();
				}
				this.GeneralSettingsInfo.PhaseSuffix = value;
			}
		}

		/// <summary>
		/// Gets or sets the standard DB link.
		/// </summary>
		public StandardDBLinkEntity StandardDBLink
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the branch.
		/// </summary>
		/// <value>The branch.</value>
		public BranchEntity Branch
		{
			get;
			set;
		}

		internal Guid BranchId
		{
			get
			{
				// A set Branch always overrides an assigned id and overwrites the stored field;
				// the setter value is returned only while Branch is null.
				if (this.Branch != null)
				{
					this.branchId = BranchEntity.GetKey(this.Branch);
				}
				return this.branchId;
			}
			set
			{
				this.branchId = value;
			}
		}

		/// <summary>
		/// Gets the first validation error message for the specified property.
		/// </summary>
		/// <param name="columnName">The name of the property.</param>
		public string this[string columnName]
		{
			get
			{
				// A null or empty property name yields no error here, whereas Error validates the
				// whole object.
				if (string.IsNullOrEmpty(columnName))
				{
					return string.Empty;
				}
				var results = this.TryValidatePropertyPrivate(columnName);
				if ((results != null) && (results.Count > 0))
				{
					return results[0].ErrorMessage;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Tries to validate.
		/// </summary>
		/// <param name="validationResults">The validation results.</param>
		/// <returns><see langword="true"/> if the object is valid; otherwise <see langword="false"/></returns>
		public bool TryValidate(ICollection<ValidationResult> validationResults)
		{
			if (validationResults == null)
			{
				throw new ArgumentNullException("validationResults");
			}
			// Only results added by this call count, so entries already in the caller's collection
			// do not make the object invalid.
			int oldCount = validationResults.Count;
			this.TryValidateProperty(null, validationResults);
			return (validationResults.Count - oldCount) == 0;
		}

		/// <summary>
		/// Validates this instance.
		/// </summary>
		public void Validate()
		{
			var results = this.TryValidatePropertyPrivate(null);
			if ((results == null) || (results.Count == 0))
			{
				return;
			}
			// Only the first failure is reported in the exception.
			throw new ValidationException(results[0], null, this);
		}

		internal IList<Entity> GetEntities(IServiceStrategyFactory serviceStrategyFactory)
		{
			if (this.GeneralSettingsInfo != null
				&& this.GeneralSettingsInfo.LastUsedSpreadsheetSequence == null
				&& this.SpreadsheetSequences != null
				&& this.SpreadsheetSequences.Count > 0)
			{
				// With no last-used sequence, the one with the lowest DisplayOrder is taken; on
				// ties First returns the earliest in collection order, so orders 3, 1, 1 pick the
				// second item.
				int minOrder = this.SpreadsheetSequences.Min(e => e.DisplayOrder);
				this.GeneralSettingsInfo.LastUsedSpreadsheetSequence = this.SpreadsheetSequences.First(e => e.DisplayOrder == minOrder);
			}
			// If we copied our info from a StandardDB, update the object we
			// are keeping in our KeepList with the reference copy we found in the
			// standard db. This prevents deletion of items referenced by this
			// object.
			if (this.GeneralSettingsInfo?.LastUsedSpreadsheetSequence != null)
			{
				var sequence = this.SpreadsheetSequences?
					.FirstOrDefault(e => e.Equals(this.GeneralSettingsInfo?.LastUsedSpreadsheetSequence));
				if (sequence != null)
				{
					this.GeneralSettingsInfo.LastUsedSpreadsheetSequence = sequence;
				}
			}
			// The extra 10 covers the eight single entities and the info entity added below, with
			// one slot spare; 2 alternates, 3 WBS definitions and 5 units give 20 before sequences
			// and formatted fields.
			int capacity = this.AlternateStatuses.Count + this.WbsDefinitions.Count + this.Units.Count + 10;
			if (this.SpreadsheetSequences != null)
			{
				capacity += this.SpreadsheetSequences.Count;
			}
			if (this.FormattedFields != null)
			{
				capacity += this.FormattedFields.Count;
			}
			var results = new List<Entity>(capacity);
			results.AddRange(this.AlternateStatuses);

			// We can't copy WBS Value entries because they are keyed off our
			// internal detail IDs.  Since our detail IDs are probably not
			// valid in another data store, the WBS Values can't be valid either.
			foreach (var wbsDefinitionEntity in this.WbsDefinitions)
			{
				// This clears the Values of the definitions this object holds, so they stay
				// cleared after the call.
				wbsDefinitionEntity.Values.Clear();
			}

			results.AddRange(this.WbsDefinitions);
			if (this.SpreadsheetSequences != null)
			{
				results.AddRange(this.SpreadsheetSequences);
			}
			if (this.FormattedFields != null)
			{
				results.AddRange(this.FormattedFields);
			}
			results.Add(this.BuildInfo);
			results.Add(this.CoverPageInfo);
			results.Add(this.CrewInfo);
			results.Add(this.GeneralSettingsInfo);
			results.Add(this.ProjectInfo);
			results.Add(this.TotalsInfo);
			results.Add(this.UserFieldNames);
			results.Add(this.StandardDBLink);

			// Units are inserted ahead of every other entity, so they come first in the written
			// list.
			results.InsertRange(0, this.Units);

			var infoEntity = new EstimateInfoEntity(this.EstimateName)
			{
				NextItemSequenceNumber = this.NextItemSequenceNumber,
				Visibility = this.Visibility,
				BranchId = this.BranchId,
			};

			// The EstimateInfoEntity should always be last...
			results.Add(infoEntity);

			Entity.PrepareForWriteInNewDataStore(serviceStrategyFactory, results);
			return results;
		}

		/// <summary>
		/// BuildInfo, StandardDBLink, the name and the flags are kept. The collections with private
		/// setters are cleared in place, and the rest are set to null.
		/// </summary>
		internal void SetNonEssentialEntitiesNull()
		{
			this.CoverPageInfo = null;
			this.ProjectInfo = null;
			this.TotalsInfo = null;
			this.AlternateStatuses.Clear();
			this.WbsDefinitions.Clear();
			this.Units.Clear();
			this.CrewInfo = null;
			this.GeneralSettingsInfo = null;
			this.UserFieldNames = null;
			this.SpreadsheetSequences = null;
			this.FormattedFields = null;
		}

		private static GeneralSettingsInfoEntity CreateGeneralSettingsInfoEntity()
		{
			return new GeneralSettingsInfoEntity()
			{
				PhaseSuffix = PEWindowsPhaseSuffix
			};
		}

		private static WbsDefinitionEntityCollection CreateDefaultWbsDefinitions()
		{
			var results = WbsDefinitionEntity.DefaultEntities;
			// This relies on the default WBS definitions having at least one element.
			results[0].Description = Strings.DefaultWbs01Description;
			results[0].FormattedWbsValueLength = 20;
			return results;
		}

		private static StandardDBLinkEntity CreateActiveStandardDBLink(
			IStandardDBServiceStrategy standardDBStrategy, StandardDBConnectionInfo standardDBConnectionInfo)
		{
			var buildInfo = standardDBStrategy.ReadBuildInfo();
			return new StandardDBLinkEntity()
			{
				StandardDBId = buildInfo.GlobalDataSourceId,
				StandardDBConnectionInfo = standardDBConnectionInfo,
				IsActive = true
			};
		}

		private static CrewInfoEntity ReadCrewInfo(IStandardDBServiceStrategy standardDBStrategy, ICrewServiceStrategy crewStrategy)
		{
			var result = standardDBStrategy.ReadCrewInfo();
			// Only a missing rate table is filled, and only from a category holding exactly one
			// table.
			if (result.EquipmentRateTable == null)
			{
				result.EquipmentRateTable = ReadSingleRateTable(crewStrategy, CostCategory.Equipment);
			}
			if (result.LaborRateTable == null)
			{
				result.LaborRateTable = ReadSingleRateTable(crewStrategy, CostCategory.Labor);
			}
			return result;
		}

		private static RateTableEntity ReadSingleRateTable(ICrewServiceStrategy crewStrategy, CostCategory category)
		{
			var tableCollection = crewStrategy.ReadRateTables(category);
			// Zero tables or several tables both leave the rate table null rather than picking
			// one.
			if (tableCollection.Count != 1)
			{
				return null;
			}
			return tableCollection[0];
		}

		private void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "EstimateName",
				MaximumEstimateNameLength, this.EstimateName, results);
		}

		private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName)
		{
			var results = new List<ValidationResult>();
			this.TryValidateProperty(propertyName, results);
			return results;
		}

		private void CopyFromStandardDB(StandardDBConnectionInfo standardDBConnectionInfo)
		{
			// Every strategy below shares this cache set and these options, so entities read by
			// one are seen by the others.
			var readOptions = new EntityReadOptions() { ReadWithAll = true };
			var cacheSet = new EntityReadCacheSet(standardDBConnectionInfo, readOptions);

			using (var serviceStrategyFactory = standardDBConnectionInfo.CreateServiceStrategyFactory())
			{
				var alternateStrategy = serviceStrategyFactory.CreateAlternateServiceStrategy(
					standardDBConnectionInfo, readOptions, cacheSet);
				this.AlternateStatuses = alternateStrategy.ReadAlternateStatuses();

				var wbsStrategy = serviceStrategyFactory.CreateWbsServiceStrategy(
					standardDBConnectionInfo, readOptions, cacheSet);
				this.WbsDefinitions = wbsStrategy.ReadWbsDefinitions();

				var standardDBStrategy = serviceStrategyFactory.CreateStandardDBServiceStrategy(
					standardDBConnectionInfo, readOptions, cacheSet);
				this.UserFieldNames = standardDBStrategy.ReadUserFieldNames();
				this.FormattedFields = standardDBStrategy.ReadFormattedFields();
				this.StandardDBLink = CreateActiveStandardDBLink(standardDBStrategy, standardDBConnectionInfo);

				var crewStrategy = serviceStrategyFactory.CreateCrewServiceStrategy(standardDBConnectionInfo,
					readOptions, cacheSet);
				this.CrewInfo = ReadCrewInfo(standardDBStrategy, crewStrategy);

				this.GeneralSettingsInfo = standardDBStrategy.ReadGeneralSettingsInfo();
				// The new estimate starts with no default totals template and a single currency,
				// whatever the standard DB holds.
				this.GeneralSettingsInfo.DefaultTotalsTemplateId = 0;
				this.GeneralSettingsInfo.IsMulticurrencyEnabled = false;
				this.GeneralSettingsInfo.BaseCurrency = string.Empty;

				this.SpreadsheetSequences = standardDBStrategy.ReadSpreadsheetSequences();
				// An empty standard DB list falls back to the defaults, which also keeps the Min
				// call below from throwing on an empty sequence.
				if (this.SpreadsheetSequences.Count == 0)
				{
					this.SpreadsheetSequences = SpreadsheetSequenceEntity.CreateDefaultEntities();
				}
				if (this.GeneralSettingsInfo.LastUsedSpreadsheetSequence == null)
				{
					int minOrder = this.SpreadsheetSequences.Min(e => e.DisplayOrder);
					this.GeneralSettingsInfo.LastUsedSpreadsheetSequence = 
						this.SpreadsheetSequences.First(e => e.DisplayOrder == minOrder);
				}
				else
				{
					// This becomes null when no sequence has the stored Id; GetEntities then picks
					// the lowest DisplayOrder again.
					this.GeneralSettingsInfo.LastUsedSpreadsheetSequence =
						this.SpreadsheetSequences.FirstOrDefault(
						e => e.Id == this.GeneralSettingsInfo.LastUsedSpreadsheetSequenceId);
				}
				// This must run inside the using block, because it is handed the factory that is
				// disposed at the end of the block.
				this.MergeStandardDBUnits(cacheSet.UnitByNameCache.GetAllEntities(serviceStrategyFactory));
			}
		}

		private void MergeStandardDBUnits(IEnumerable<UnitEntity> standardDBUnits)
		{
			// The set is seeded with the standard DB units first, and HashSet.Add keeps the
			// element already present, so a standard DB unit wins over a local unit with the same
			// name. Names match ordinally and case-sensitively, and the merged order follows the
			// set's enumeration, not either source.
			var mergedUnits = new HashSet<UnitEntity>(standardDBUnits, new UnitNameEqualityComparer());

			foreach (var unit in this.Units)
			{
				mergedUnits.Add(unit);
			}
			this.Units = new UnitEntityCollection();
			this.Units.AddRange(mergedUnits);
		}

		private sealed class UnitNameEqualityComparer : IEqualityComparer<UnitEntity>
		{
			public bool Equals(UnitEntity x, UnitEntity y)
			{
				if (x == null)
				{
					throw new ArgumentNullException("x");
				}
				if (y == null)
				{
					throw new ArgumentNullException("y");
				}
				return x.Name == y.Name;
			}

			public int GetHashCode(UnitEntity obj)
			{
				if (obj == null)
				{
					throw new ArgumentNullException("obj");
				}
				// An ordinal hash keeps this consistent with the ordinal == comparison in Equals.
				return StringHelper.GetOrdinalHashCode(obj.Name);
			}
		}
	}
}
