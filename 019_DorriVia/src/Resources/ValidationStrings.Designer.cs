namespace DorriVia.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ValidationStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal ValidationStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DorriVia.Resources.ValidationStrings", typeof(ValidationStrings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>The conversion factor can have at most {0} decimal places.</summary>
        internal static string CategoryConversionFactorTooManyDecimalsMsg {
            get { return ResourceManager.GetString("CategoryConversionFactorTooManyDecimalsMsg", resourceCulture); }
        }
        /// <summary>The price must be between {0} and {1}.</summary>
        internal static string CategoryPriceOutOfRangeMsg {
            get { return ResourceManager.GetString("CategoryPriceOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>The price can have at most {0} decimal places.</summary>
        internal static string CategoryPriceTooManyDecimalsMsg {
            get { return ResourceManager.GetString("CategoryPriceTooManyDecimalsMsg", resourceCulture); }
        }
        /// <summary>The rounding factor must be between {0} and {1}.</summary>
        internal static string CategoryRoundFactorOutOfRangeMsg {
            get { return ResourceManager.GetString("CategoryRoundFactorOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>The rounding factor can have at most {0} decimal places.</summary>
        internal static string CategoryRoundFactorTooManyDecimalsMsg {
            get { return ResourceManager.GetString("CategoryRoundFactorTooManyDecimalsMsg", resourceCulture); }
        }
        /// <summary>Item {0} is longer than {1} characters.</summary>
        internal static string CollectionItemExceededMaximumLengthMsg {
            get { return ResourceManager.GetString("CollectionItemExceededMaximumLengthMsg", resourceCulture); }
        }
        /// <summary>The estimate connection information is not valid.</summary>
        internal static string EstimateConnectionInfoInvalidMsg {
            get { return ResourceManager.GetString("EstimateConnectionInfoInvalidMsg", resourceCulture); }
        }
        /// <summary>An item that belongs to an assembly cannot be deleted on its own.</summary>
        internal static string EstimateItemAssemblyDeleteInvalidMsg {
            get { return ResourceManager.GetString("EstimateItemAssemblyDeleteInvalidMsg", resourceCulture); }
        }
        /// <summary>Hours per day cannot exceed hours per month.</summary>
        internal static string HrsPerDayExceedsHoursPerMonthMsg {
            get { return ResourceManager.GetString("HrsPerDayExceedsHoursPerMonthMsg", resourceCulture); }
        }
        /// <summary>Hours per day cannot exceed hours per week.</summary>
        internal static string HrsPerDayExceedsHoursPerWeekMsg {
            get { return ResourceManager.GetString("HrsPerDayExceedsHoursPerWeekMsg", resourceCulture); }
        }
        /// <summary>Hours per day cannot exceed {0}.</summary>
        internal static string HrsPerDayTooLargeMsg {
            get { return ResourceManager.GetString("HrsPerDayTooLargeMsg", resourceCulture); }
        }
        /// <summary>Hours per week cannot exceed hours per month.</summary>
        internal static string HrsPerWeekExceedsHoursPerMonthMsg {
            get { return ResourceManager.GetString("HrsPerWeekExceedsHoursPerMonthMsg", resourceCulture); }
        }
        /// <summary>Hours per week cannot exceed {0}.</summary>
        internal static string HrsPerWeekTooLargeMsg {
            get { return ResourceManager.GetString("HrsPerWeekTooLargeMsg", resourceCulture); }
        }
        /// <summary>The value cannot be an empty identifier.</summary>
        internal static string InvalidEmptyGuid {
            get { return ResourceManager.GetString("InvalidEmptyGuid", resourceCulture); }
        }
        /// <summary>The entity {0} is not valid.</summary>
        internal static string InvalidEntityExceptionMsg {
            get { return ResourceManager.GetString("InvalidEntityExceptionMsg", resourceCulture); }
        }
        /// <summary>The entity has no parent.</summary>
        internal static string InvalidEntityNoParent {
            get { return ResourceManager.GetString("InvalidEntityNoParent", resourceCulture); }
        }
        /// <summary>The group phase is not valid.</summary>
        internal static string InvalidGroupPhase {
            get { return ResourceManager.GetString("InvalidGroupPhase", resourceCulture); }
        }
        /// <summary>Hours per day must be greater than zero.</summary>
        internal static string InvalidHoursPerDay {
            get { return ResourceManager.GetString("InvalidHoursPerDay", resourceCulture); }
        }
        /// <summary>Hours per month must be greater than zero.</summary>
        internal static string InvalidHoursPerMonth {
            get { return ResourceManager.GetString("InvalidHoursPerMonth", resourceCulture); }
        }
        /// <summary>Hours per week must be greater than zero.</summary>
        internal static string InvalidHoursPerWeek {
            get { return ResourceManager.GetString("InvalidHoursPerWeek", resourceCulture); }
        }
        /// <summary>The name {0} is reserved.</summary>
        internal static string InvalidNamedNoteName {
            get { return ResourceManager.GetString("InvalidNamedNoteName", resourceCulture); }
        }
        /// <summary>The value must be greater than or equal to {0}.</summary>
        internal static string InvalidNotGreaterThanOrEqual {
            get { return ResourceManager.GetString("InvalidNotGreaterThanOrEqual", resourceCulture); }
        }
        /// <summary>The category must be labor or equipment.</summary>
        internal static string InvalidNotLaborOrEquipment {
            get { return ResourceManager.GetString("InvalidNotLaborOrEquipment", resourceCulture); }
        }
        /// <summary>The value cannot be null.</summary>
        internal static string InvalidNull {
            get { return ResourceManager.GetString("InvalidNull", resourceCulture); }
        }
        /// <summary>The collection cannot contain a null item.</summary>
        internal static string InvalidNullItem {
            get { return ResourceManager.GetString("InvalidNullItem", resourceCulture); }
        }
        /// <summary>The value cannot be null or empty.</summary>
        internal static string InvalidNullOrEmpty {
            get { return ResourceManager.GetString("InvalidNullOrEmpty", resourceCulture); }
        }
        /// <summary>The phone number is not valid.</summary>
        internal static string InvalidPhoneNumberValue {
            get { return ResourceManager.GetString("InvalidPhoneNumberValue", resourceCulture); }
        }
        /// <summary>The rate table must be a {0} rate table.</summary>
        internal static string InvalidRateTableNullOrNotCategory {
            get { return ResourceManager.GetString("InvalidRateTableNullOrNotCategory", resourceCulture); }
        }
        /// <summary>The value must be between {0} and {1}.</summary>
        internal static string InvalidValueOutOfRange {
            get { return ResourceManager.GetString("InvalidValueOutOfRange", resourceCulture); }
        }
        /// <summary>At least one cost category is required.</summary>
        internal static string ItemCategoryRequiredMsg {
            get { return ResourceManager.GetString("ItemCategoryRequiredMsg", resourceCulture); }
        }
        /// <summary>The value cannot be longer than {0} characters.</summary>
        internal static string MaxLengthExceededMsg {
            get { return ResourceManager.GetString("MaxLengthExceededMsg", resourceCulture); }
        }
        /// <summary>The variable type is not valid.</summary>
        internal static string ModelVariableTypeOutOfRangeMsg {
            get { return ResourceManager.GetString("ModelVariableTypeOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>More than one WBS value is assigned to WBS {0}.</summary>
        internal static string MultipleWbsValuesForWbsIndex {
            get { return ResourceManager.GetString("MultipleWbsValuesForWbsIndex", resourceCulture); }
        }
        /// <summary>The sequence {0} is out of range.</summary>
        internal static string SequenceOutOfRangeMsg {
            get { return ResourceManager.GetString("SequenceOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>The sort sequence number {0} is out of range.</summary>
        internal static string UserDefinedSortSequenceNumberOutOfRangeMsg {
            get { return ResourceManager.GetString("UserDefinedSortSequenceNumberOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>The sort sequence {0} must be {1} characters long.</summary>
        internal static string UserDefinedSortSequenceValueLengthOutOfRangeMsg {
            get { return ResourceManager.GetString("UserDefinedSortSequenceValueLengthOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>The sort sequence {0} is not valid.</summary>
        internal static string UserDefinedSortSequenceValueOutOfRangeMsg {
            get { return ResourceManager.GetString("UserDefinedSortSequenceValueOutOfRangeMsg", resourceCulture); }
        }
        /// <summary>The value must be exactly {0} characters long.</summary>
        internal static string FixedLengthRequiredMsg {
            get { return ResourceManager.GetString("FixedLengthRequiredMsg", resourceCulture); }
        }
    }
}
