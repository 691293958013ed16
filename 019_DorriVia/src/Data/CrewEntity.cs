using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Algorithms;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;
using StringValidator = DorriVia.Data.Validation.StringValidator;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents a crew entity.
	/// </summary>
	[EntityCollectionType(typeof(CrewEntityCollection))]
	public sealed class CrewEntity : Entity, IEquatable<CrewEntity>
	{
		#region Constants
		#region Public

		/// <summary>
		/// The maximum supported length for the <see cref="Description"/> property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumDescriptionLength = 70;

		/// <summary>
		/// The maximum supported length for the <see cref="Name"/> property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 20;

		#endregion
		#endregion

		#region Static Methods
		internal static bool ShouldReadWithDetails(EntityReadOptions readOptions)
		{
			// Only an explicit request in the read options for "Details" enables the eager read.
			// Null options never do.
			return readOptions != null && readOptions.ShouldReadWith(typeof(CrewEntity), typeof(CrewDetailEntityCollection), "Details");
		}

		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CrewEntity"/> class.
		/// </summary>
		public CrewEntity()
			: this(new CrewValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CrewEntity"/> class.
		/// </summary>
		/// <param name="name">The name of the crew.</param>
		public CrewEntity(string name) : this()
		{
			// The name passes through FormatName in the setter, so the stored name can differ from
			// the argument.
			Name = name;
		}

		internal CrewEntity(CrewValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the name of the crew.
		/// </summary>
		/// <value><para>The name of the crew.</para></value>
		[Key]
		public string Name
		{
			get { return CurrentValues.Name; }
			set
			{
				// Formatting comes before SetPropertyValue, so change tracking compares the
				// formatted name.
				value = FormatName(value);
				SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
			}
		}

		/// <summary>
		/// Gets or sets the description of the crew.
		/// </summary>
		/// <value><para>The description of the crew.</para></value>
		public string Description
		{
			get { return CurrentValues.Description; }
			set { SetPropertyValue("Description", ref CurrentValues.Description, value, OriginalValues.Description); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not this entity represents a group of crews.
		/// </summary>
		/// <value><para>A value indicating whether or not this entity represents a group of crews.</para></value>
		public bool IsGroup
		{
			get { return CurrentValues.IsGroup; }
			set { SetPropertyValue("IsGroup", ref CurrentValues.IsGroup, value, OriginalValues.IsGroup); }
		}

		/// <summary>
		/// Gets or sets the crew note.
		/// </summary>
		/// <value><para>The crew note.</para></value>
		public string Note
		{
			get { return CurrentValues.Note; }
			set { SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note); }
		}

		/// <summary>
		/// Gets a collection of all details in the crew.
		/// </summary>
		/// <value><para>A collection of all details in the crew.</para></value>
		public CrewDetailEntityCollection Details
		{
			get
			{
				// A lazy read uses its own read cache and a service factory that is disposed once
				// the details are read.
				if (IsDetailsReadPending)
				{
					var readCache = new EntityReadCacheSet(ConnectionInfo, ReadOptions);
					using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
					{
						ReadDetails(serviceStrategyFactory, readCache);
					}
				}

				// The result is never null. An unsaved crew, or one with lazy reading off, gets an
				// empty collection.
				EnsureDetailsExist();

				return details;
			}
			internal set
			{
				details = value;
				if (details != null)
				{
					// Assigning a collection makes this crew its parent.
					details.ParentEntity = this;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether a value is pending from a read operation for the "Details" property.
		/// </summary>
		/// <value><para>A value indicating whether a value is pending from a read operation for the "Details" property.</para></value>
		public bool IsDetailsReadPending
		{
			// Only a written crew (Id above zero) can have stored details to read.
			get { return Id > 0 && details == null && IsLazyReadingEnabled; }
		}

		#endregion
		#region Internal Properties
		#endregion
		#region Entity Overrides

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.StandardDBAndEstimate; } }

		/// <summary>
		/// The name counts as modified only in the Modified state and only when it differs from the
		/// original snapshot.
		/// </summary>
		internal bool IsNameModified { get { return EntityStateNoUpdate == EntityState.Modified && CurrentValues.Name != OriginalValues.Name; } }

		internal int Id { get { return CurrentValues.Id; } set { CurrentValues.Id = value; } }

		internal CrewValues CurrentValues { get; private set; }

		internal CrewValues OriginalValues { get { OriginalValues = originalValues ?? CurrentValues.ShallowCopy(); return originalValues; } private set { originalValues = value; } }

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if (originalValues == null)
				{
					return true;
				}
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		#endregion
		#region Value Properties
		#endregion
		#region Public Properties

		/// <summary>
		/// Gets a value indicating whether or not the entity has been written to the database.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten { get { return Id > 0; } }

		#endregion

		#region Private Properties and Backing Fields

		private CrewDetailEntityCollection details;
		private CrewValues originalValues;

		#endregion

		#region Public Methods

		/// <summary>
		/// Formats the specified crew name for use as a valid crew name.
		/// </summary>
		/// <param name="crewName">The crew name to format.</param>
		/// <returns>The formatted crew name.</returns>
		public static string FormatName(string crewName)
		{
			var formatValue = ValueFormatter.FormatUserTextToDBText(crewName, MaximumNameLength, ValueFormatSkipNonDigitMode.SkipFirstDecimal);
			return formatValue;
		}

		#region IEquatable<CrewEntity>

		/// <inheritdoc/>
		public bool Equals(CrewEntity other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return IsCompatibleConnectionInfo(other.ConnectionInfo)
				&& Id == other.Id && Id > 0;
		}

		#endregion

		/// <inheritdoc/>
		public override bool Equals(object obj)
		{
			var crew = obj as CrewEntity;

			return crew != null && Equals(crew);
		}

		/// <inheritdoc/>
		public override int GetHashCode()
		{
			return ComputeHashCode(Id);
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			return "<" + GetType().Name + "> Name='" + Name + "', IsGroup=" + IsGroup;
		}

		/// <summary>
		/// Marks the entity for pending delete until the underlying structure is deleted by a call to <see cref="Estimate.Save"/>.
		/// </summary>
		public override void Delete()
		{
			SetDeletePending();
		}

		#endregion

		#region Internal Methods

		internal static int GetKey(CrewEntity entity)
		{
			// Null, deleted and delete-pending crews give key 0, so details attached to them store
			// no parent id.
			if (entity != null && !entity.IsEntityStateDeletedOrDeletePending)
			{
				return entity.Id;
			}

			return 0;
		}

		internal double CalculateResourceCount(CostCategory category)
		{
			var detailsCollection = Details;
			if (detailsCollection == null)
			{
				return 0.0;
			}

			// Details without a resource are skipped. With no matching details the sum is 0.
			return detailsCollection.Where(detail =>
				(detail.CrewResource != null) && detail.CrewResource.Category == category).Sum(detail => detail.Quantity);
		}

		/// <summary>
		/// Adds quantity times hourly rate for every rate-table row whose resource name matches a
		/// detail in the table's category. Matching is by name, so duplicate rows each add. For
		/// example, quantity 2 at a converted rate of 30 per hour adds 60. With basePriceOnly set,
		/// only rows with BenefitNumber 0 count. A null rate table gives 0.
		/// </summary>
		internal double CalculateHourlyCrewPrice(RateTableEntity rateTable, double hoursPerDay, double hoursPerWeek,
			double hoursPerMonth, bool basePriceOnly)
		{
			double cost = 0;

			if (Details == null || rateTable == null)
			{
				return cost;
			}

			foreach (CrewDetailEntity crewDetail in Details.Where(crewDetail =>
				crewDetail.CrewResource != null && crewDetail.CrewResource.Category == rateTable.Category))
			{
				foreach (RateTableDetailEntity rateTableDetail in rateTable.Details.Where(rateTableDetail =>
					rateTableDetail.CrewResource != null))
				{
					if (rateTableDetail.CrewResource.Name == crewDetail.CrewResource.Name)
					{
						if (basePriceOnly == false 
							|| rateTableDetail.BenefitNumber == 0)
						{
							cost += crewDetail.Quantity *
								CrewMath.ConvertToPricePerHour(rateTableDetail.Rate, rateTableDetail.Unit, 
								hoursPerDay, hoursPerWeek, hoursPerMonth);
						}				
					}
				}
			}
			return cost;
		}

		internal CrewRateTableValidationResult TryValidateRateTable(CostCategory category, RateTableEntity rateTable)
		{
			if (rateTable == null)
			{
				// A missing rate table is reported only when the crew has resources in the
				// category, so a crew without such resources returns an empty result.
				bool hasResources = Details.Any(detail =>
					(detail.CrewResource != null) && detail.CrewResource.Category == category);
				return new CrewRateTableValidationResult { MissingRateTable = hasResources };
			}

			// A category mismatch returns at once, without checking any detail.
			if (rateTable.Category != category)
			{
				return new CrewRateTableValidationResult { MismatchedCategory = true };
			}

			var result = new CrewRateTableValidationResult();

			// Each detail is checked against the first row with the same resource name only. A
			// zero rate is still counted as found, so a detail can appear in ZeroRateTableRates
			// but never in MissingRateTableResources as well.
			foreach (CrewDetailEntity crewDetail in Details.Where(crewDetail =>
				(crewDetail.CrewResource != null) && crewDetail.CrewResource.Category == rateTable.Category))
			{
				bool found = false;

				foreach (RateTableDetailEntity rateTableDetail in rateTable.Details.Where(rateTableDetail =>
					(rateTableDetail.CrewResource != null)))
				{
					if (rateTableDetail.CrewResource.Name == crewDetail.CrewResource.Name)
					{
						if (EstMath.IsZero(rateTableDetail.Rate))
						{
							var zeroValueInfo = new CrewRateTableValidationZeroRateTableRateInfo { CrewDetail = crewDetail, RateTableDetail = rateTableDetail };
							result.ZeroRateTableRates.Add(zeroValueInfo);
						}

						found = true;
						break;
					}
				}
				if (!found)
				{
					result.MissingRateTableResources.Add(crewDetail);
				}
			}
			return result;
		}

		#region Entity Method Overrides

		internal override Entity DeepCopy(IDictionary<Type, IDictionary<Entity, Entity>> map)
		{
			// Create a raw entity
			var entity = CreateDeepCopy<CrewEntity>(map);

			// Copy properties
			entity.CurrentValues = CurrentValues.ShallowCopy();
			// Like the detail copy, originals come from the source's current values, with Id 0
			// against the pseudo id set below.
			entity.OriginalValues = CurrentValues.ShallowCopy();
			entity.OriginalValues.Id = 0;

			// Set invalid value for id so that any attempts will be written as an insert statement will not have the same id as the source entity
			entity.SetInvalidIdentity();

			// Copy and resolve related entities
			entity.Details = Details.DeepCopy(map);

			return entity;
		}

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// The field is visited, not the property, so visiting never triggers a lazy read of
			// details.
			visitor.VisitEntities(details);
		}

		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(object rollbackData)
		{
			Id = (int)rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// The collection held before the read is kept so the helper below gets both the
			// previous and the newly read details.
			var detailsCopy = details;

			if (readCache != null && IsDetailsReadPending && ShouldReadWithDetails(readOptions))
			{
				ReadDetails(serviceStrategyFactory, readCache);
			}

			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, detailsCopy, details, readCaches);

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion
		#region Entity Property Overrides
		#endregion
		#region Entity OnEvent Method Overrides

		internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
		{
			base.OnBeforeInsertOrUpdate(context);

			if (EntityStateNoUpdate == EntityState.Unchanged)
			{
				// Servers can add/return extra records that were not returned from client GETs. We don't want to 
				// iterate over the returned records when enumerating entities. Simulate "child collection unchanged" so that 
				// we don't do unnecessary DELETEs on POST for records that didn't exist.

				EnsureDetailsExist();
			}
		}

		#endregion
		#region Entity Event Method Overrides

		/// <summary>
		/// Called when the entity state has changed from one state to another.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnEntityStateChanged()
		{
			base.OnEntityStateChanged();
			// The field is passed, so a state change never triggers a lazy read of details.
			this.SetDeletedAndClearIfNeeded(details);
		}

		#endregion
		#region Entity Validate Method Overrides

		/// <summary>
		/// Validates the specified entity property value.
		/// </summary>
		/// <param name="propertyName">The property to validate.</param>
		/// <param name="results">The validation results.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Name is required, non-empty and at most MaximumNameLength. Description may be empty
			// but is limited to MaximumDescriptionLength.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, Name, results);
			StringValidator.TryValidatePropertyLength(propertyName, "Description", MaximumDescriptionLength, Description, results);
		}

		#endregion

		#endregion

		#region Private Methods

		#region Entity Read/Save Methods

		private void ReadDetails(IServiceStrategyFactory serviceStrategyFactory, EntityReadCacheSet readCache)
		{
			var strategy = serviceStrategyFactory.CreateCrewServiceStrategy(ConnectionInfo, ReadOptions, readCache);
			// Reads by this crew's Id. The setter then makes this crew the parent of the returned
			// collection.
			Details = strategy.ReadCrewDetails(Id);
		}

		#endregion
		#region Entity Property Helper Methods
		#endregion
		#region Child Entity Helper Methods

		private void EnsureDetailsExist()
		{
			if (details == null)
			{
				// Create and set empty child collection on the parent entity
				Details = new CrewDetailEntityCollection {ParentEntity = this};
			}
		}

		#endregion

		#endregion
	}
}
