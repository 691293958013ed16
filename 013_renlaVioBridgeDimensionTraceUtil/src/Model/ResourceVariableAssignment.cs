/*
 * Represents one source-to-target variable mapping for binding. Each settable property except
 * Order raises a change notification when assigned. Unlike ItemVariableAssignment, it carries no
 * data-contract attributes and no SelfValidate override. FromVariableDisplayName turns two
 * reserved source names into friendlier labels.
 */
using System.ComponentModel;
using renlaVio.Bridge.Core.Model;
using FluentValidation.Results;
using Newtonsoft.Json;

namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    public class ResourceVariableAssignment : ModelBase
    {
        #region Members

        private string _color;

        private string _fromVariableName;

        private string _toVariableName;

        private bool _appendAssemblyDescription;

        private bool _displayVariousField;

        #endregion Members

        #region Public Properties

        public bool DisplayVariousField
        {
            get { return _displayVariousField; }
            set
            {
                _displayVariousField = value;
                OnPropertyChanged("DisplayVariousField");
            }
        }

        public bool AppendAssemblyDescription
        {
            get
            {
                return _appendAssemblyDescription;
            }

            set
            {
                _appendAssemblyDescription = value;
                OnPropertyChanged("AppendAssemblyDescription");
            }
        }


        public string FromVariableName
        {
            get
            {
                return _fromVariableName;
            }

            set
            {
                _fromVariableName = value;
                OnPropertyChanged("FromVariableName");
                // Also notifies FromVariableDisplayName, because that label is derived from this
                // field and has no setter to raise its own change.
                OnPropertyChanged("FromVariableDisplayName");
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

        public string FromVariableDisplayName
        {
            get
            {
                // Uses exact, case-sensitive matches: "#Description#" becomes "Trace ID/Desc" and
                // "Description" becomes "Measurement Description". Null, empty and every other
                // value are returned unchanged.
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


        /// <summary>
        /// Order is a plain auto-property, so it raises no change notification when it changes,
        /// unlike the other settable properties.
        /// </summary>
        public int Order { get; set; }

        #endregion Public Properties


    }
}
