using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Model
{
    /// <summary>
    /// A takeoff variable row in the history mapping. VariableName, AppendAssemblyDescription,
    /// Order and AllowOverrideDefaultValue raise no change notices. The other settable properties
    /// do.
    /// </summary>
    public class HistoryTkoVariable : ModelBase
    {
        #region Private Fields

        private string _color;
        private bool _tkoVariableUsed;
        private string _itemVariableMappingColor;
        private bool _isRequired;
        private bool _displayVariableStatus;
        private bool _disableRequiredField;

        #endregion Private Fields
        public HistoryTkoVariable()
        {
            // New instances start visible.
            this.TkoVariableVisible = true;
        }

        /// <summary>
        /// Gets or sets the variable name.
        /// </summary>
        public string VariableName { get; set; }

        /// <summary>
        /// Gets or sets whether the assembly description should be appended to item description
        /// </summary>
        public bool AppendAssemblyDescription { get; set; }

        /// <summary>
        /// Gets or sets the html colour that represents the colour chip backgound on the 
        /// tko variable grid.
        /// </summary>
        public string Color
        {
            get { return _color; }
            set
            {
                _color = value;
                OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Gets or sets the html colour that represents the colour chip backgound on the
        /// new variable assignment grid.
        /// </summary>
        public string ItemVariableMappingColor
        {
            get { return _itemVariableMappingColor; }
            set
            {
                _itemVariableMappingColor = value;
                OnPropertyChanged("ItemVariableMappingColor");
            }

        }


        /// <summary>
        /// Gets the variable name to display.
        /// </summary>
        public string VariableDisplayName
        {
            // VariableName raises no change notice, so this derived name does not refresh in a
            // bound view if the name changes after binding.
            get
            {
                if (!string.IsNullOrEmpty(VariableName) && VariableName.Equals("#Description#"))
                {
                    return "Trace ID/Desc";
                }
                else if (!string.IsNullOrEmpty(VariableName) && VariableName.Equals("Description"))
                {
                    return "Measurement Description";
                }
                else
                {
                    return this.VariableName;
                }
            }
        }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets whether the default value may be overridden.
        /// </summary>
        public bool AllowOverrideDefaultValue { get; set; }

        /// <summary>
        /// Gets or sets a value whether or not the the user is allowed to edit the required field
        /// </summary>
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

        /// <summary>
        /// Gets or sets the required status of the Variable
        /// </summary>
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
        /// Gets or sets whether the variable is used or not.
        /// </summary>       
        public bool TkoVariableVisible
        {
            // The field _tkoVariableUsed is the only storage behind TkoVariableVisible.
            get { return _tkoVariableUsed; }
            set
            {
                _tkoVariableUsed = value;
                OnPropertyChanged("TkoVariableVisible");
            }
        }

        public bool DisplayVariableStatus
        {
            get { return _displayVariableStatus; }
            set
            {
                _displayVariableStatus = value;
                OnPropertyChanged("DisplayVariableStatus");
            }
        }



    }
}
