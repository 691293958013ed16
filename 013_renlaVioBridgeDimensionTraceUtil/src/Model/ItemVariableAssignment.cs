/*
 * Holds one mapping from a source variable name to a target variable name, with a colour, an order
 * and an append flag. It raises change notifications for binding and is marked for data-contract
 * serialization. SelfValidate decides whether the pair is acceptable. A duplicate fails on both
 * fields, an empty or fully filled pair passes, and a half-filled pair fails on its empty side.
 */
using renlaVio.Bridge.Core.Model;
using FluentValidation.Results;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    /// <summary>
    /// Under the data contract, only members marked DataMember are serialized. IsDuplicate, Error
    /// and FromVariableDisplayName are therefore not persisted.
    /// </summary>
    [DataContract]
    public class ItemVariableAssignment : ModelBase, IDataErrorInfo
    {
        #region Public Properties

        [DataMember]
        public bool AppendAssemblyDescription { get; set; }

        private string _fromVariableName;
        [DataMember]
        public string FromVariableName
        {
            get { return _fromVariableName; }

            set
            {
                _fromVariableName = value;
                OnPropertyChanged("FromVariableName");
                // Also raises a change for FromVariableDisplayName, because that property is
                // computed from this one and has no setter of its own to raise it.
                OnPropertyChanged("FromVariableDisplayName");
            }

        }

        private string _toVariableName;
        [DataMember]
        public string ToVariableName
        {
            get
            {
                return _toVariableName;
            }

            set
            {
                _toVariableName = value;
                OnPropertyChanged("ToVariableName");
            }
        }

        private string _color;
        [DataMember]
        public string Color
        {
            get
            {
                return _color;
            }

            set
            {
                _color = value;
                OnPropertyChanged("Color");
            }
        }

        public string FromVariableDisplayName
        {
            get
            {
                // Uses exact, case-sensitive matches: "#Description#" shows as "Trace ID/Desc" and
                // "Description" as "Measurement Description". Any other value, including null, is
                // returned unchanged.
                if (!string.IsNullOrEmpty(FromVariableName) && FromVariableName.Equals("#Description#"))
                {
                    return "Trace ID/Desc";
                }
                else if (!string.IsNullOrEmpty(FromVariableName) && FromVariableName.Equals("Description"))
                {
                    return "Measurement Description";
                }
                else
                {
                    return this.FromVariableName;
                }
            }
        }

        [DataMember]
        public int Order { get; set; }
        /// <summary>
        /// Always returns an empty string, so there is never an object-level error and only
        /// per-field results from SelfValidate apply.
        /// </summary>
        public override string Error
        {
            get
            {
                return string.Empty;
            }
        }
        #endregion Public Properties

        /// <summary>
        /// Plain auto-property with no change notification. It is set from outside this class, and
        /// SelfValidate reads it first.
        /// </summary>
        public bool IsDuplicate { get; set; }

        #region Override Methods

        /// <summary>
        /// Sfelf validate the input field
        /// </summary>
        /// <returns>Validated results</returns>
        public override ValidationResult SelfValidate()
        {
            List<ValidationFailure> validationFailures = new List<ValidationFailure>();
            // The duplicate check runs before anything else and returns failures on both fields
            // together, whether or not the names are filled in.
            if (this.IsDuplicate)
            {
                validationFailures.Add(new ValidationFailure("FromVariableName", "The resource variable is already mapped"));
                validationFailures.Add(new ValidationFailure("ToVariableName", "The resource variable is already mapped"));
                return new ValidationResult(validationFailures);
            }
            // Both names empty counts as valid, so a blank row raises no error.
            if (string.IsNullOrEmpty(this.FromVariableName) && string.IsNullOrEmpty(this.ToVariableName))
            {
                return new ValidationResult();
            }

            if (!string.IsNullOrEmpty(this.FromVariableName) && !string.IsNullOrEmpty(this.ToVariableName))
            {
                return new ValidationResult();
            }
            else
            {
                // At this point exactly one name is empty. For example, From "Length" with an
                // empty To yields a single failure on ToVariableName.
                if (string.IsNullOrEmpty(this.FromVariableName))
                {
                    validationFailures.Add(new ValidationFailure("FromVariableName", "Please enter a value"));
                }

                if (string.IsNullOrEmpty(this.ToVariableName))
                {
                    validationFailures.Add(new ValidationFailure("ToVariableName", "Please enter a value"));
                }
                return new ValidationResult(validationFailures);
            }

        }

        #endregion override methods

    }
}
