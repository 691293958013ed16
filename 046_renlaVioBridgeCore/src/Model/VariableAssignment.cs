/*
 * Holds one variable assignment for a UI. It pairs a target variable and its value with an
 * optional source takeoff variable, given by takeoff number and name, and adds display, error and
 * mapping flags. A few properties raise change notifications through ModelBase's
 * OnPropertyChanged, while the rest are plain auto-properties. StreamIn reads keyword/value pairs,
 * matching each keyword against the current keyword array and then an older one. StreamOut writes
 * values in the order of the current keyword array. Keywords without a case go to the virtual
 * DefaultStreamIn and DefaultStreamOut hooks.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Domain;
using static renlaVio.Domain.RVar;
using System;

namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// Implements IRStreamable through StreamIn and StreamOut, so an instance can be read back from
    /// what it wrote.
    /// </summary>
    public class VariableAssignment : ModelBase, IRStreamable
    {
        private string _newValue;

        private string _fromVariableName;

        private string _toVariableName;

        private string _variableValue;

        private bool _isOverridden;

        private bool _isResourceVariableValid;

        private string _errorMessage;

        private string _fromOverrideValue;

        private string _toOverrideValue;

        private string _help;

        private string _unitOfMeasurement;

        private int _index;

        private Justification _textAlignment;

        private string _foreground;

        private bool _reEvaluateLink;

        private string _fromVariableValue;

        private bool _isModified;

        private bool _isMappedMeasurementRemoved;

        private string _mapIndicationColor;

        private bool _isNew;

        private bool _hasError;

        private string _fontWeight;

        public VariableAssignment()
        {
            // A FromTakeoffNumber of -2 marks "no takeoff source", so a new assignment is neither
            // a manual entry nor mapped.
            this.FromTakeoffNumber = -2;
            this.FieldType = ResourceVariableFieldType.Text;
            // A fresh assignment counts as valid until some caller marks it otherwise.
            this.IsResourceVariableValid = true;
            this._textAlignment = Justification.Left;
        }

        /// <summary>
        /// Runs the default constructor first, so FromTakeoffNumber stays -2 and the assignment
        /// starts unmapped.
        /// </summary>
        public VariableAssignment(string toVariableName, string variableValue)
            : this()
        {
            this.ToVariableName = toVariableName;
            this.VariableValue = variableValue;
        }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Always the inverse of IsReadOnly; it has no setter of its own.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return !this.IsReadOnly;
            }
        }

        public bool IsManualEntry
        {
            get
            {
                // With -2 there is no source at all, which is not treated as manual entry.
                if (this.FromTakeoffNumber == -2)
                {
                    return false;
                }
                // Examples: -1 gives true; 5 with an empty FromVariableName gives true; 5 with
                // "Length" gives false, which is a mapped value.
                return this.FromTakeoffNumber == -1 || string.IsNullOrEmpty(this.FromVariableName);
            }
        }

        public bool IsRemoved { get; set; }

        public bool AffectsDisplayOrder { get; set; }

        public string Help { get; set; }

        public int Index { get; set; }

        public string Id { get; set; }

        public string UnitOfMeasurement { get; set; }

        public int FromTakeoffNumber { get; set; }

        public string FromVariableName { get; set; }

        public string FromVariableValue { get; set; }

        public string ToVariableName { get; set; }

        public string VariableValue { get; set; }

        public bool DefaultValueExists { get; set; }

        public bool CacheValueApplied { get; set; }

        public bool IsOverridden { get; set; }

        public string ActualFromValue { get; set; }

        public bool IsResourceVariableValid { get; set; }

        public string ErrorMessage { get; set; }

        public string ToOverrideValue { get; set; }

        public string NewValue { get; set; }

        public ResourceVariableFieldType FieldType { get; set; }

        public Justification TextAlignment { get; set; }

        public string FontWeight { get; set; }

        public string DisplayFormatString { get; set; }

        public VarType Type { get; set; }

        public string Foreground { get; set; }

        public string ActualForeground { get; set; }

        public bool IsModified { get; set; }

        /// <summary>
        /// Notifies on every set, even when the value is unchanged.
        /// </summary>
        public bool ReEvaluateLink
        {
            get { return this._reEvaluateLink; }
            set
            {
                this._reEvaluateLink = value;
                OnPropertyChanged("ReEvaluateLink");
            }
        }

        public bool IsNew
        {
            get { return this._isNew; }
            set
            {
                this._isNew = value;
                OnPropertyChanged("IsNew");
            }
        }

        public bool HasError
        {
            get { return this._hasError; }
            set
            {
                this._hasError = value;
                OnPropertyChanged("HasError");
            }
        }

        public string MapIndicationColor
        {
            get { return this._mapIndicationColor; }
            set
            {
                this._mapIndicationColor = value;
                OnPropertyChanged("MapIndicationColor");
            }
        }

        public bool IsMappedMeasurementRemoved
        {
            get { return this._isMappedMeasurementRemoved; }
            set
            {
                this._isMappedMeasurementRemoved = value;
                OnPropertyChanged("IsMappedMeasurementRemoved");
            }
        }

        /// <summary>
        /// A takeoff source is set (not -2) and the value is not a manual entry.
        /// </summary>
        public bool IsMappedToTakeoffVariable
        {
            // Example: FromTakeoffNumber 5 with FromVariableName "Area" gives true; -1 gives false
            // because that is manual entry; -2 gives false.
            get { return this.FromTakeoffNumber != -2 && !this.IsManualEntry; }
        }

        public bool HasErrorInMappedValue
        {
            // An error only counts here when the value comes from a takeoff variable; errors on
            // manual or unmapped entries give false.
            get { return this.HasError && this.IsMappedToTakeoffVariable; }
        }

        public bool MappedToPrimaryMeasurement { get; set; }

        public bool MappedToSecondaryMeasurement { get; set; }

        public bool DisplaySecondaryMeasurementMappingIndicator { get; set; }

        public string MappedToTakeoffVariableText { get; set; }

        public bool MissingTkoVariable { get; set; }

        public string TakeoffObjectType { get; set; }

        public bool IsDroppedInCurrentAssignment { get; set; }

        public bool IsQuantityZero { get; set; }

        public bool Hidden { get; set; }

        public string ToVariableDisplayName { get; set; }

        public string VariableDisplayValue { get; set; }

        public bool AppendVariableValue { get; set; }

        public string AppendVariableValueFormat { get; set; }

        public string AppendedVariableValue { get; set; }

        public bool ModifiedInEstimate { get; set; }

        public string CurrentVariableValueInBridgeDatabase { get; set; }

        public bool ItemSubstituted { get; set; }

        public bool IsTruncateRuleOverriden { get; set; }

        public bool RestrictCaching { get; set; }

        public bool DisableMapping { get; set; }

        public string ErrorCode { get; set; }

        public LineType LineType { get; set; }

        public DateTime MappingUpdatedTimeStamp { get; set; }

        private SortedObservableCollection<ComboboxItem> _comboboxItemCollection;

        public SortedObservableCollection<ComboboxItem> ComboboxItemCollection
        {
            // Creates an empty collection on first read, so the getter never returns null, even
            // after null was assigned through the setter.
            get { return this._comboboxItemCollection ?? (this._comboboxItemCollection = new SortedObservableCollection<ComboboxItem>()); }
            set { this._comboboxItemCollection = value; }
        }

        /// <summary>Set when a modified measurement value has been applied to this variable.</summary>
        public bool ModifiedMeasurementValueApplied { get; set; }

        /// <summary>Drops the error state left by a failed update.</summary>
        public void ClearError()
        {
            // Resetting HasError also makes HasErrorInMappedValue false and raises the HasError
            // change notification.
            HasError = false;
            ErrorMessage = null;
            ErrorCode = null;
        }

        /// <summary>True when this variable takes its value from the given takeoff variable.</summary>
        public bool MappedToTakeoffVariable(TakeoffVariableDto takeoffVariable)
        {
            // Matches on three things: the mapped state, the takeoff number against TkoRefId, and
            // a case-sensitive name compare. If the assignment is not mapped, the check stops
            // early and takeoffVariable is never read.
            return IsMappedToTakeoffVariable && FromTakeoffNumber == takeoffVariable.TkoRefId &&
                   string.Equals(FromVariableName, takeoffVariable.VariableName, StringComparison.Ordinal);
        }

        public void SetMappingUpdatedTimestamp()
        {
            // Stamps local time, not UTC.
            this.MappingUpdatedTimeStamp = DateTime.Now;
        }

        /// <summary>
        /// The shown value: the display value when one is set, else the value put through the
        /// append format, else the value itself.
        /// </summary>
        public string GetVariableDisplayValue()
        {
            // Only null falls through, so an empty VariableDisplayValue is returned as is.
            if (this.VariableDisplayValue != null)
            {
                return this.VariableDisplayValue;
            }
            // Example: the format "{0} ft" with the value "12" gives "12 ft". A null or empty
            // format returns VariableValue unchanged.
            return string.IsNullOrEmpty(this.AppendVariableValueFormat) ? this.VariableValue : string.Format(this.AppendVariableValueFormat, this.VariableValue);
        }
        /// <summary>
        /// Reads every remaining keyword until MoveNext returns false. Properties whose keywords
        /// are absent keep the values set by the constructor.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Looks the keyword up in the current schema first.
                int id = reader.GetPropertyId(ModelSchema.VariableAssignmentKeywordArray);
                // Falls back to the older keyword array, so data written with the old keywords
                // still maps to the same property ids. If both lookups fail, -1 reaches the
                // default branch.
                if (id == -1) id = reader.GetPropertyId(ModelSchema.VariableAssignmentKeywordArrayOld);
                switch (id)
                {
                    case (int)VariableAssignmentPropertyId.FromTakeoffNumberId: this.FromTakeoffNumber = reader.ReadInteger(); break;
                    case (int)VariableAssignmentPropertyId.FromVariableNameId: this.FromVariableName = reader.ReadString(); break;
                    case (int)VariableAssignmentPropertyId.ToVariableNameId: this.ToVariableName = reader.ReadString(); break;
                    case (int)VariableAssignmentPropertyId.VariableValueId: this.VariableValue = reader.ReadString(); break;
                    case (int)VariableAssignmentPropertyId.ActualFromValueId: this.ActualFromValue = reader.ReadString(); break;
                    case (int)VariableAssignmentPropertyId.ToOverrideValueId: this.ToOverrideValue = reader.ReadString(); break;
                    case (int)VariableAssignmentPropertyId.DefaultValueExistsId: this.DefaultValueExists = reader.ReadBoolean(); break;
                    // The value is read but not stored, so CacheValueApplied keeps whatever value
                    // it already had.
                    case (int)VariableAssignmentPropertyId.CacheValueAppliedId: reader.ReadBoolean(); break;
                    // Unknown ids, including -1, go to the hook, which the base class ignores.
                    default: DefaultStreamIn(id, reader); break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Output always uses the current keyword array, so data read under old keywords is
            // written back under the current names. It follows the array's order, not the order
            // read.
            foreach (RKwd keyword in ModelSchema.VariableAssignmentKeywordArray.RKwdCollection)
            {
                string itemKeyword = keyword.Name;
                // CacheValueApplied has no case here, so if its keyword is in the array it goes to
                // DefaultStreamOut.
                switch (keyword.Id)
                {
                    case (int)VariableAssignmentPropertyId.FromTakeoffNumberId: writer.WriteInteger(itemKeyword, this.FromTakeoffNumber); break;
                    case (int)VariableAssignmentPropertyId.FromVariableNameId: writer.WriteString(itemKeyword, this.FromVariableName); break;
                    case (int)VariableAssignmentPropertyId.ToVariableNameId: writer.WriteString(itemKeyword, this.ToVariableName); break;
                    case (int)VariableAssignmentPropertyId.VariableValueId: writer.WriteString(itemKeyword, this.VariableValue); break;
                    // This slot is filled from the ActualFromValue property that StreamIn fills.
                    case (int)VariableAssignmentPropertyId.ActualFromValueId: writer.WriteString(itemKeyword, this.ActualFromValue); break;
                    case (int)VariableAssignmentPropertyId.ToOverrideValueId: writer.WriteString(itemKeyword, this.ToOverrideValue); break;
                    case (int)VariableAssignmentPropertyId.DefaultValueExistsId: writer.WriteBoolean(itemKeyword, this.DefaultValueExists); break;
                    // Ids without a case are handed to the overridable hook, which may write
                    // derived-class properties.
                    default: DefaultStreamOut(keyword, writer); break;
                }
            }
        }

        /// <summary>
        /// Keywords this class does not store itself; derived assignments read their own here.
        /// </summary>
        public virtual void DefaultStreamIn(int propertyId, RStrmIn reader)
        {
        }

        /// <summary>
        /// The base writes nothing, so any keyword without a case is left out of the output unless
        /// a subclass overrides this.
        /// </summary>
        public virtual void DefaultStreamOut(RKwd property, RStrmOut writer)
        {
        }
    }
}
