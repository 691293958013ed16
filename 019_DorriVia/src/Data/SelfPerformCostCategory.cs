#region Imports

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;

#endregion

namespace DorriVia.Data
{
	/// <summary>
	/// Represents internal state of a self perform cost category.
	/// </summary>
	internal sealed class SelfPerformCostCategory : IDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging
	{
		/// <summary>
		/// Internal value for the unit of the category.
		/// </summary>
		private UnitEntity unit;

		/// <summary>
		/// Internal value for the currency conversion of the category.
		/// </summary>
		private CurrencyConversionEntity currencyConversion;

		/// <summary>
		/// Internal value for the original values of the category.
		/// </summary>
		private SelfPerformCategoryValues originalValues;

		/// <summary>
		/// Instantiates a new instance of the SelfPerformCostCategory class instance.
		/// </summary>
		/// <param name="parentEntity">The entity this category is part of.</param>
		/// <param name="currentValues">The current values for this category.</param>
		/// <param name="categoryLetter">The letter corresponding to the category.</param>
		internal SelfPerformCostCategory(SelfPerformEntity parentEntity, SelfPerformCategoryValues currentValues, char categoryLetter) {
			ParentEntity = parentEntity;
			CurrentValues = currentValues;
			CategoryLetter = categoryLetter;
		}

		/// <summary>
		/// Occurs before a property value is changed.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Occurs after a property value has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#region Public Properties

		/// <summary>
		/// The error message to be set for the set value.
		/// </summary>
		public string Error {
			get {
				// Only the first error message is surfaced; further results are dropped.
				IList<ValidationResult> validationResults = TryValidateProperty(null);
				if (validationResults != null && validationResults.Count > 0) {
					return validationResults[0].ErrorMessage;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Determines if this category is applicable.
		/// </summary>
		/// <value>True if applicable, false otherwise.</value>
		public bool IsApplicable {
			get {
				// Applicability is not stored in this category's values. It is one letter's flag
				// inside the parent's shared SelfPerformCategories string, so all sibling
				// categories read the same field.
				return ItemEntity.IsCategoryApplicable(CategoryLetter, ParentEntity.CurrentValues.SelfPerformCategories);
			}
			internal set {
				string newAppliesTo = ItemEntity.SetCategoryApplicable(CategoryLetter, value, ParentEntity.CurrentValues.SelfPerformCategories);
				// Rewrites the whole shared string and compares it with the parent's original
				// string, so toggling one letter marks the parent's field as changed.
				SetPropertyValue("IsApplicable", ref ParentEntity.CurrentValues.SelfPerformCategories, newAppliesTo, ParentEntity.OriginalValues.SelfPerformCategories);
			}
		}

		/// <summary>
		/// The conversion operator for this category.
		/// </summary>
		public ConversionOperator ConversionOperator {
			// Converted from the legacy MultDiv value on every read. There is no setter, so it
			// changes only through CurrentValues.
			get { return ConversionOperatorConverter.ConvertFromLegacy(CurrentValues.MultDiv); }
		}

		/// <summary>
		/// The unit of this category.
		/// </summary>
		public UnitEntity Unit {
			get {
				// Whatever CheckEntityDeleted returns replaces the cached entity before the
				// pending check, so it decides whether a lazy read follows.
				unit = unit.CheckEntityDeleted();
				if (IsUnitReadPending) {
					// Builds a new UnitService on every lazy read. Assigning through the setter
					// also writes the key back and raises change notifications.
					var service = new UnitService(ParentEntity.ConnectionInfo);
					Unit = service.ReadUnit(CurrentValues.Unit);
				}
				return unit;
			}
			internal set {
				// The original key is passed as a function so that OriginalValues, whose getter
				// can trigger a snapshot on the parent, is touched only when the setter needs it.
				SetPropertyValue("Unit", ref unit, value, ref CurrentValues.Unit, () => OriginalValues.Unit, UnitEntity.GetNameKey(value));
			}
		}

		/// <summary>
		/// True if Unit is null and reading of that entity is pending. Read operations are pending if all of the following conditions are met:
		/// Unit is null, name is not null, and current LazyReadingEnabled property of ParentEntity is true.
		/// False otherwise.
		/// </summary>
		public bool IsUnitReadPending {
			get {
				// An empty name means no unit, so no read is attempted. Reading UnitName here can
				// also sync CurrentValues.Unit from a loaded entity.
				return !string.IsNullOrEmpty(UnitName) && unit == null && ParentEntity.IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// The currency conversion of this category.
		/// </summary>
		internal CurrencyConversionEntity CurrencyConversion {
			get {
				currencyConversion = currencyConversion.CheckEntityDeleted();
				if (IsCurrencyConversionReadPending) {
					var service = new EstimateItemService(ParentEntity.ConnectionInfo);
					// Uses EstimateItemService, not UnitService, with the stored currency
					// abbreviation as the lookup key.
					CurrencyConversion = service.ReadCurrencyConversion(CurrentValues.CurrencyAbbrev);
				}
				return currencyConversion;
			}
			set {
				SetPropertyValue("CurrencyConversion", ref currencyConversion, value, ref CurrentValues.CurrencyAbbrev, () => OriginalValues.CurrencyAbbrev, CurrencyConversionEntity.GetKey(value));
			}
		}

		/// <summary>
		/// True if CurrencyConversion is null and reading of that entity is pending. Read operations are pending if all of the following conditions are met:
		/// CurrencyConversion is null, name is not null, and current LazyReadingEnabled property of ParentEntity is true.
		/// False otherwise.
		/// </summary>
		internal bool IsCurrencyConversionReadPending {
			get {
				return !string.IsNullOrEmpty(CurrencyConversionName) && currencyConversion == null && ParentEntity.IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// The entity this category is a part of.
		/// </summary>
		internal SelfPerformEntity ParentEntity { get; }

		/// <summary>
		/// The current set of values for this entity.
		/// </summary>
		internal SelfPerformCategoryValues CurrentValues { get; set; }

		/// <summary>
		/// The original set of values for this entity.
		/// </summary>
		internal SelfPerformCategoryValues OriginalValues {
			get {
				// Null means no snapshot has been taken. The parent copies every current value to
				// its original values, and this getter then returns whatever that copy left in the
				// field.
				if (originalValues == null) {
					// Ensure the original values are kept up to date:
					ParentEntity.CopyCurrentValuesToOriginalValues();
				}
				return originalValues;
			}
			set {
				originalValues = value;
			}
		}

		/// <summary>
		/// The name of the unit for this category.
		/// </summary>
		internal string UnitName {
			get {
				if (unit != null) {
					// This getter has a side effect: a loaded entity's key overwrites the stored
					// name, so the entity wins over a stale key.
					CurrentValues.Unit = UnitEntity.GetNameKey(unit);
				}
				return CurrentValues.Unit;
			}
			// Null is stored as empty so that the IsNullOrEmpty checks treat both the same.
			set { CurrentValues.Unit = value ?? string.Empty; }
		}

		/// <summary>
		/// The name of the currency conversion for this category.
		/// </summary>
		internal string CurrencyConversionName {
			get {
				if (currencyConversion != null) {
					CurrentValues.CurrencyAbbrev = CurrencyConversionEntity.GetKey(currencyConversion);
				}
				return CurrentValues.CurrencyAbbrev;
			}
			set { CurrentValues.CurrencyAbbrev = value ?? string.Empty; }
		}

		/// <summary>
		/// The letter corresponding to the category.
		/// </summary>
		internal char CategoryLetter { get; }

		#endregion

		#region IDataErrorInfo Members

		/// <summary>
		/// Gets the error message for the property with the given name.
		/// </summary>
		/// <param name="columnName">The name of the column to validate.</param>
		/// <returns>Returns the error message for the property. The default is an empty string ("").</returns>
		public string this[string columnName] {
			get {
				// An empty column name returns no error without validating, whereas Error passes
				// null to validate the whole category.
				if (string.IsNullOrEmpty(columnName)) {
					return string.Empty;
				}
				IList<ValidationResult> validationResults = TryValidateProperty(columnName);
				if (validationResults != null && validationResults.Count > 0) {
					return validationResults[0].ErrorMessage;
				}
				return string.Empty;
			}
		}

		#endregion

		/// <summary>
		/// Returns true if this instance is valid, and any validation errors will be placed in the supplied validationResults collection.
		/// </summary>
		/// <param name="validationResults">Supplies a collection to accept validation errors.</param>
		/// <exception cref="ArgumentNullException">The validation results parameter is null.</exception>
		/// <returns>True if the instance is valid, and the validationResults collection will not contain any values with error messages to register.</returns>
		public bool TryValidate(ICollection<ValidationResult> validationResults) {
			if (validationResults == null) {
				throw new System.ArgumentNullException(nameof(validationResults));
			}
			// Only errors added by this call count. Entries already in the caller's collection are
			// kept and ignored, so with 2 existing entries and none added the result is true.
			int initialErrorCount = validationResults.Count;
			TryValidateProperty(null, validationResults);
			return (validationResults.Count - initialErrorCount) == 0;
		}

		/// <summary>
		/// Throws a ValidationException containing the first error message any time this instance is invalid.
		/// </summary>
		public void Validate() {
			IList<ValidationResult> validationResults = TryValidateProperty(null);
			// The private overload always returns a new list, so Count is safe without a null
			// check here.
			if (validationResults.Count == 0) {
				return;
			}
			// Throw if we didn't return early, throw the first validation error
			throw new ValidationException(validationResults[0], null, this);
		}

		/// <summary>
		/// Validates the specified property, or the whole category, and adds any validation errors to the supplied collection.
		/// </summary>
		/// <param name="propertyName">The name of the property to validate, or null to validate all properties.</param>
		/// <param name="results">Receives any errors detected with this property or category.</param>
		internal void TryValidateProperty(string propertyName, ICollection<ValidationResult> results) {
		}

		internal void SerializeToCurrentValues() {
			// Reassigning each loaded entity through its own setter pushes its key into
			// CurrentValues. Null entities are skipped, so keys that were never resolved stay as
			// read.
			unit.ExecuteIfNotNull(() => Unit = unit);
			currencyConversion.ExecuteIfNotNull(() => CurrencyConversion = currencyConversion);
		}

		internal void VisitRelatedEntities(EntityVisitor visitor) {
			// The visitor may replace either entity; replacements go through the setters so keys
			// and notifications stay consistent.
			visitor.VisitEntity(unit, e => Unit = e);
			visitor.VisitEntity(currencyConversion, e => CurrencyConversion = e);
		}

		internal void ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, EntityReadOptions readOptions, EntityReadCacheSet readCache) {
			// Without a cache nothing is read eagerly here; the lazy getters can still read later.
			if (readCache == null) return;
			// Reads only when the entity is still pending and the read options ask for it, and
			// resolves through the shared cache rather than a new service.
			if (IsUnitReadPending && ShouldReadWithUnit(readOptions)) {
				Unit = readCache.UnitByNameCache.Resolve(serviceStrategyFactory, UnitName);
			}
			if (IsCurrencyConversionReadPending && ShouldReadWithCurrencyConversion(readOptions)) {
				CurrencyConversion = readCache.CurrencyConversionCache.Resolve(serviceStrategyFactory, CurrencyConversionName);
			}
		}

		internal bool SetPropertyValue<T>(string propertyName, ref T currentValue, T newValue, T originalValue) where T : struct {
			return ParentEntity.SetPropertyValue(PropertyChanging, PropertyChanged, this, propertyName, ref currentValue, newValue, originalValue);
		}

		internal bool SetPropertyValue(string propertyName, ref string currentValue, string newValue, string originalValue) {
			return ParentEntity.SetPropertyValue(PropertyChanging, PropertyChanged, this, propertyName, ref currentValue, newValue, originalValue);
		}

		internal bool SetPropertyValue<TEntity>(string propertyName, ref TEntity currentEntity, TEntity newEntity, ref string currentKey, System.Func<string> getOriginalKeyFunction, string newKey)
			where TEntity : Entity {
			// A null key is normalized to empty, matching how the name setters store null.
			return ParentEntity.SetPropertyValue(PropertyChanging, PropertyChanged, this, propertyName, ref currentEntity, newEntity, ref currentKey, getOriginalKeyFunction, newKey ?? string.Empty, string.Empty);
		}

		private IList<ValidationResult> TryValidateProperty(string propertyName) {
			var validationResults = new List<ValidationResult>();
			TryValidateProperty(propertyName, validationResults);
			return validationResults;
		}

		#region Read Options

		internal static bool ShouldReadWithCurrencyConversion(EntityReadOptions readOptions) {
			// Null options mean the related entity is never read eagerly.
			return readOptions != null && readOptions.ShouldReadWith(typeof(SelfPerformCostCategory), typeof(CurrencyConversionEntity), nameof(CurrencyConversion));
		}

		internal static bool ShouldReadWithUnit(EntityReadOptions readOptions) {
			return readOptions != null && readOptions.ShouldReadWith(typeof(SelfPerformCostCategory), typeof(UnitEntity), nameof(Unit));
		}

		#endregion

	}
}
