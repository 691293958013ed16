using System;
using System.Collections.Generic;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.DimensionTraceUtility.Core.SageInterface;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    /// <summary>
    /// Defines Properties and Behaviors of a DimensionExtension.
    /// </summary>
    public class DimensionExtension : ModelBase
    {
        /// <summary>
        /// The description variable.
        /// </summary>
        private string _description;

        /// <summary>
        /// The unit of measure variable.
        /// </summary>
        private string _uom;

        /// <summary>
        /// Boolean variable assoiated with HelpExt property.
        /// </summary>
        private bool _helpExt;

        /// <summary>
        /// The help link variable.
        /// </summary>
        private string _helpLink;

        /// <summary>
        /// The calculate by group variable.
        /// </summary>
        private bool _calcByGrp;

        /// <summary>
        /// Initializes a new instance of the <see cref="DimensionExtension"/> class.
        /// </summary>
        public DimensionExtension()
        {
            // The collection starts empty rather than null, so callers can add to it without a
            // check. Only HelpExt, HelpLink, CalcByGrp, Description and Uom raise PropertyChanged.
            // Assigning ID, SequenceId or a new ExtensionVariableCollection does not notify
            // bindings, so bound views keep showing the old values.
            ExtensionVariableCollection = new List<ExtensionVariable>();
        }

        /// <summary>
        /// Gets or sets Unique idenfication number of the extension.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [help].
        /// </summary>
        /// <value>
        /// <c>true</c> if [help]; otherwise, <c>false</c>.
        /// </value>
        public bool HelpExt
        {
            get
            {
                return _helpExt;
            }

            set
            {
                // The notification name passed here must match the property name exactly, or bound
                // controls will not refresh.
                _helpExt = value;
                OnPropertyChanged("HelpExt");
            }
        }

        /// <summary>
        /// Gets or sets the help link.
        /// </summary>
        /// <value>
        /// The help link.
        /// </value>
        public string HelpLink
        {
            get
            {
                return _helpLink;
            }

            set
            {
                _helpLink = value;
                OnPropertyChanged("HelpLink");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [calculate by group].
        /// </summary>
        /// <value>
        /// <c>true</c> if [calculate by group]; otherwise, <c>false</c>.
        /// </value>
        public bool CalcByGrp
        {
            get
            {
                return _calcByGrp;
            }

            set
            {
                _calcByGrp = value;
                OnPropertyChanged("CalcByGrp");
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>
        /// The unit of measure.
        /// </value>
        public string Uom
        {
            get
            {
                return _uom;
            }

            set
            {
                _uom = value;
                OnPropertyChanged("Uom");
            }
        }

        /// <summary>
        /// Gets or sets the extension variable collection.
        /// </summary>
        /// <value>
        /// The extension variable collection.
        /// </value>
        public List<ExtensionVariable> ExtensionVariableCollection { get; set; }

        /// <summary>
        /// Gets or sets the sequence identifier.
        /// </summary>
        /// <value>
        /// The sequence identifier.
        /// </value>
        public string SequenceId { get; set; }
    }
}
