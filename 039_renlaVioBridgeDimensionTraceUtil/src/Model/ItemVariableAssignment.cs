/*
 * Models one row that maps a "from" variable name to a "to" variable name, with display flags and
 * a colour. It takes part in IDataErrorInfo validation through ModelBase. SelfValidate decides
 * which fields are in error: a row flagged as duplicate fails on both names, and a half-filled row
 * fails on its empty side. A fully blank or fully filled row passes. FromVariableDisplayName turns
 * reserved names into labels and is refreshed whenever FromVariableName changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using renlaVio.Bridge.Core.Model;
using FluentValidation.Results;
using CommonServiceLocator;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ItemVariableAssignment : ModelBase, IDataErrorInfo
    {
        #region Properties

        private string _color;
        private string _fromVariableName;
        private string _toVariableName;
        private bool _appendedVariableValue;
        private bool _displayVariousField;

        #endregion

        #region Public Property

        public bool AppendAssemblyDescription { get; set; }

        public string FromVariableName
        {
            get
            {
                return _fromVariableName;
            }
            set
            {
                _fromVariableName = value;
                // FromVariableDisplayName is derived from this value, so it is notified here too,
                // or a bound label would keep the old text.
                OnPropertyChanged("FromVariableName");
                OnPropertyChanged("FromVariableDisplayName");
            }
        }

        public bool AppendVariableValue
        {
            get
            {
                return _appendedVariableValue;
            }
            set
            {
                _appendedVariableValue = value;
                OnPropertyChanged("AppendVariableValue");
            }
        }

        public bool DisplayVariousField
        {
            get
            {
                return _displayVariousField;
            }
            set
            {
                _displayVariousField = value;
                OnPropertyChanged("DisplayVariousField");
            }
        }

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

        /// <summary>
        /// Same mapping as elsewhere: "#Description#" becomes "Trace ID/Desc" and "Description"
        /// becomes "Measurement Description". Any other name, null or empty, is returned as is.
        /// </summary>
        public string FromVariableDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(FromVariableName))
                {
                    if ( FromVariableName.Equals("#Description#"))
                    {
                        return "Trace ID/Desc";
                    }
                    else if ( FromVariableName.Equals("Description"))
                    {
                        return "Measurement Description";
                    }
                    else
                    {
                        return FromVariableName;
                    }
                }

                return FromVariableName;
            }
        }

        public int Order { get; set; }

        /// <summary>
        /// The object-level error text is always empty. Per-field errors come from SelfValidate.
        /// </summary>
        public override string Error
        {
            get { return string.Empty; }
        }

        public bool IsDuplicate { get; set; }

        /// <summary>
        /// IsDuplicate is checked first, so a duplicate row fails even when both names are empty.
        /// For example, From "Area" with To null gives one failure on ToVariableName, while From
        /// and To both empty give no failures.
        /// </summary>
        public override ValidationResult SelfValidate()
        {
            var result = new List<ValidationFailure>();

            if (IsDuplicate)
            {
                // The same message is attached to both fields so both are marked in the view.
                result.Add(new ValidationFailure("FromVariableName", "The resource variable is already mapped"));
                result.Add(new ValidationFailure("ToVariableName", "The resource variable is already mapped"));

                return new ValidationResult(result);
            }

            // A blank row counts as valid, so unused rows do not block the form.
            if (string.IsNullOrEmpty(FromVariableName) && string.IsNullOrEmpty(ToVariableName))
            {
                return new ValidationResult();
            }

            if (!string.IsNullOrEmpty(FromVariableName) && !string.IsNullOrEmpty(ToVariableName))
            {
                return new ValidationResult();
            }

            if (string.IsNullOrEmpty(FromVariableName))
            {
                result.Add(new ValidationFailure("FromVariableName", "Please enter a value"));
            }

            if (string.IsNullOrEmpty(ToVariableName))
            {
                result.Add(new ValidationFailure("ToVariableName", "Please enter a value"));
            }

            return new ValidationResult(result);

        }

        #endregion
    }
}
