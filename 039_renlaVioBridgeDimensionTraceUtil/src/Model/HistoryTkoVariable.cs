/*
 * Bindable state for one history takeoff variable as shown in a view: its name and display name,
 * colours, required and visibility flags, and details of any mapping to a secondary measurement.
 * It has no streaming or validation logic. Properties that drive the display, like Color,
 * IsRequired and visibility, raise OnPropertyChanged. The plain auto-properties do not, so a view
 * sees their new values only when it reads them again. VariableDisplayName turns two reserved
 * variable names into friendly labels.
 */
using System;
using System.ComponentModel;
using System.Windows;
using renlaVio.Domain;
using System.Windows.Media;
using renlaVio.Bridge.Core;
using CommonServiceLocator;
using FluentValidation;
using FluentValidation.Results;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// History variable...
    /// </summary>
    public class HistoryTkoVariable : ModelBase
    {
        #region Properties

        /// <summary>
        /// _tkoVariableUsed backs TkoVariableVisible, despite its name.
        /// </summary>
        private string _color;
        private bool _tkoVariableUsed;
        private string _itemVariableMappingColor;
        private bool _isRequired;
        private bool _displayVariableStatus;
        private bool _disableRequiredField;

        #endregion

        /// <summary>
        /// Variables start visible. Every other flag starts false.
        /// </summary>
        public HistoryTkoVariable() 
        {
            TkoVariableVisible = true;
        }

        #region Public Properties

        /// <summary>
        /// Plain auto-properties without change notification.
        /// </summary>
        public bool Hide { get; set; }

        public bool IsFromGenericTrace { get; set; }

        public bool IsDataType1 { get; set; }

        public string VariableName { get; set; }

        public bool AppendAssemblyDescription { get; set; }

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

        public string ItemVariableMappingColor
        {
            get
            {
                return _itemVariableMappingColor;
            }
            set
            {
                _itemVariableMappingColor = value;
                OnPropertyChanged("ItemVariableMappingColor");
            }
        }

        /// <summary>
        /// Maps the reserved names "#Description#" and "Description" to their labels by exact,
        /// case-sensitive match. Any other name, including null or empty, is returned unchanged.
        /// For example, "Area" stays "Area", and "description" is not translated.
        /// </summary>
        public string VariableDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(VariableName))
                {
                    if (VariableName.Equals("#Description#"))
                    {
                        return "Trace ID/Desc";
                    }
                    else if (VariableName.Equals("Description"))
                    {
                        return "Measurement Description";
                    }
                    else
                    {
                        return VariableName;
                    }
                }

                return VariableName;
            }
        }

        public int Order { get; set; }

        public bool AllowOverrideDefaultValue { get; set; }

        public bool DisableRequiredField
        {
            get
            {
                return _disableRequiredField;
            }
            set
            {
                _disableRequiredField = value;
                OnPropertyChanged("DisableRequiredField");
            }
        }

        public bool IsRequired
        {
            get
            {
                return _isRequired;
            }
            set
            {
                _isRequired = value;
                OnPropertyChanged("IsRequired");
            }
        }

        /// <summary>
        /// Notifies under the name TkoVariableVisible while storing into _tkoVariableUsed.
        /// </summary>
        public bool TkoVariableVisible
        {
            get
            {
                return _tkoVariableUsed;
            }
            set
            {
                _tkoVariableUsed = value;
                OnPropertyChanged("TkoVariableVisible");
            }
        }

        public bool DisplayVariableStatus
        {
            get
            {
                return _displayVariableStatus;
            }
            set
            {
                _displayVariableStatus = value;
                OnPropertyChanged("DisplayVariableStatus");
            }
        }

        /// <summary>
        /// Plain, non-notifying values describing a mapping to a secondary measurement.
        /// </summary>
        public string SecondaryMeasurementDescription { get; set; }

        public bool MappedToSecondaryMeasurement { get; set; }

        public string SecondaryTraceItemId { get; set; }

        public string MappedToSecondaryMeasurementFromVariableName { get; set; }

        public string MappedToSecondaryMeasurementToVariableName { get; set; }

        #endregion
    }
}
