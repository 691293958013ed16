/*
 * Editable mapping from a source variable name to a target variable name, with flags for appending
 * values or the assembly description and for which measurement it maps to. Validation is reported
 * through SelfValidate rather than Error, which is always empty. FromVariableDisplayName is
 * derived from FromVariableName, so the FromVariableName setter also raises a notification for it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FluentValidation.Results;

namespace renlaVio.Bridge.Core.Model
{
    public class ItemVariableAssignment : ModelBase, IDataErrorInfo
    {
        private string _color;
        private string _fromVariableName;
        private string _toVariableName;
        private bool _appendedVariableValue;

        public bool AppendAssemblyDescription { get; set; }

        public string FromVariableName
        {
            get => _fromVariableName;
            set
            {
                _fromVariableName = value;
                OnPropertyChanged(nameof(FromVariableName));
                OnPropertyChanged(nameof(FromVariableDisplayName));
            }
        }

        public string ToVariableName
        {
            get => _toVariableName;
            set
            {
                _toVariableName = value;
                OnPropertyChanged(nameof(ToVariableName));
            }
        }

        public bool AppendVariableValue
        {
            get => _appendedVariableValue;
            set
            {
                _appendedVariableValue = value;
                OnPropertyChanged(nameof(AppendVariableValue));
            }
        }

        public string Color
        {
            get => _color;
            set
            {
                _color = value;
                OnPropertyChanged(nameof(Color));
            }
        }

        /// <summary>
        /// Exact, case-sensitive match: "#Description#" becomes "Trace ID/Desc", "Description"
        /// becomes "Measurement Description", and any other value, null included, is returned as
        /// is.
        /// </summary>
        public string FromVariableDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(FromVariableName) && FromVariableName.Equals("#Description#"))
                {
                    return "Trace ID/Desc";
                }

                return !string.IsNullOrEmpty(FromVariableName) && FromVariableName.Equals("Description")
                    ? "Measurement Description"
                    : FromVariableName;
            }
        }

        public int Order { get; set; }

        public override string Error => string.Empty;

        /// <summary>
        /// IsDuplicate, like the other auto-properties here, raises no notification; it only
        /// affects the result the next time SelfValidate runs.
        /// </summary>
        public bool IsDuplicate { get; set; }

        public bool MappedToPrimaryMeasurement { get; set; }

        public bool MappedToSecondaryMeasurement { get; set; }

        public string TakeoffObjectType { get; set; }

        /// <summary>
        /// Rules in order: a duplicate fails on both names whatever their values; both empty or
        /// both filled is valid; otherwise only the empty side fails. For example, FromVariableName
        /// "Length" with ToVariableName "" gives one failure, on ToVariableName.
        /// </summary>
        public override ValidationResult SelfValidate()
        {
            List<ValidationFailure> validationFailureCollection = new List<ValidationFailure>();
            if (IsDuplicate)
            {
                validationFailureCollection.Add(new ValidationFailure(nameof(FromVariableName),
                    "The resource variable is already mapped"));
                validationFailureCollection.Add(new ValidationFailure(nameof(ToVariableName),
                    "The resource variable is already mapped"));
                return new ValidationResult(validationFailureCollection);
            }

            if (string.IsNullOrEmpty(FromVariableName) && string.IsNullOrEmpty(ToVariableName))
            {
                return new ValidationResult();
            }

            if (!string.IsNullOrEmpty(FromVariableName) && !string.IsNullOrEmpty(ToVariableName))
            {
                return new ValidationResult();
            }

            // The both-empty case has already returned, so exactly one of these two checks adds a
            // failure.
            if (string.IsNullOrEmpty(FromVariableName))
            {
                validationFailureCollection.Add(new ValidationFailure(nameof(FromVariableName),
                    "Please enter a value"));
            }

            if (string.IsNullOrEmpty(ToVariableName))
            {
                validationFailureCollection.Add(new ValidationFailure(nameof(ToVariableName), "Please enter a value"));
            }

            return new ValidationResult(validationFailureCollection);
        }
    }
}
