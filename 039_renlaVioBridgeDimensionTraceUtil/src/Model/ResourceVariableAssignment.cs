/*
 * Models one mapping from a measurement variable to a resource variable, with colour, display
 * flags and a secondary-measurement flag, all notifying through ModelBase. Derived properties give
 * labels for both names and tell whether the source is one of four fixed dimension names. Setters
 * raise change notification for the derived properties that depend on them, so bound views refresh
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class ResourceVariableAssignment : ModelBase
    {
        #region Properties

        private string _color;
        private string _fromVariableName;
        private string _toVariableName;
        private bool _appendAssemblyDescription;
        private bool _displayVariousField;
        private bool _mappedToSecondaryMeasurement;

        /// <summary>
        /// Fixed source names that count as default dimensions. It is shared by all instances and
        /// matched case-sensitively by List.Contains.
        /// </summary>
        private static List<string> defaultDimensionVariable = new List<string>(){
            "Area",
            "Length",
            "Perimeter",
            "Count"
        }; 

        #endregion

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
                // Both derived properties read FromVariableName, so they are notified along with
                // it.
                OnPropertyChanged("FromVariableName");
                OnPropertyChanged("FromVariableDisplayName");
                OnPropertyChanged("MappedToDefaultDimensionVariable");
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
                OnPropertyChanged("ToVariableDisplayName");
            }
        }

        /// <summary>
        /// The "to" side has its own reserved names: "#Description#" becomes "Assembly SSheet Desc"
        /// and "#Notes#" becomes "Notes". Unlike FromVariableDisplayName, a null or empty name
        /// gives an empty string here, not null.
        /// </summary>
        public string ToVariableDisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(_toVariableName))
                {
                    return string.Empty;
                }

                if (_toVariableName.ToString().Equals("#Description#"))
                {
                    return "Assembly SSheet Desc";
                }
                else if (_toVariableName.ToString().Equals("#Notes#"))
                {
                    return "Notes";
                }
                else
                {
                    return _toVariableName;
                }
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
        /// "#Description#" becomes "Trace ID/Desc" and "Description" becomes "Measurement
        /// Description". Other values, including null, pass through unchanged.
        /// </summary>
        public string FromVariableDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(FromVariableName))
                {
                    if (FromVariableName.Equals("#Description#"))
                    {
                        return "Trace ID/Desc";
                    }
                    else if (FromVariableName.Equals("Description"))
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

        #region Define the default dimension for 2.6 TT

        /// <summary>
        /// True only for an exact match such as "Area" or "Count". "area", "Volume", null or empty
        /// give false.
        /// </summary>
        public bool MappedToDefaultDimensionVariable
        {
            get
            {
                if (!string.IsNullOrEmpty(FromVariableName) && defaultDimensionVariable.Contains(FromVariableName))
                {
                    return true;
                }

                return false;
            }
        }


        #endregion

        public bool MappedToSecondaryMeasurement
        {
            get
            {
                return _mappedToSecondaryMeasurement;
            }
            set
            {
                _mappedToSecondaryMeasurement = value;
                OnPropertyChanged("MappedToSecondaryMeasurement");
                // MappedToDefaultDimensionVariable is notified here as well, so views bound to it
                // read it again when this flag changes.
                OnPropertyChanged("MappedToDefaultDimensionVariable");
            }
        }
    }
}
