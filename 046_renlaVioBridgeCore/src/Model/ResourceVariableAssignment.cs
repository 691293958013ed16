/*
 * Bindable mapping from a source variable name to a target one, with flags for appending the
 * assembly description and for mapping to a secondary measurement, plus a colour and an order.
 * Every settable property except Order stores its value and calls OnPropertyChanged. There is no
 * validation.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ResourceVariableAssignment : ModelBase
    {
        private string _color;
        private string _fromVariableName;
        private string _toVariableName;
        private bool _appendAssemblyDescription;
        private bool _mappedToSecondaryMeasurement;

        public bool AppendAssemblyDescription
        {
            get => _appendAssemblyDescription;
            set
            {
                _appendAssemblyDescription = value;
                OnPropertyChanged(nameof(AppendAssemblyDescription));
            }
        }

        /// <summary>
        /// FromVariableDisplayName is computed from this value, so the setter announces both names;
        /// without the second call, a bound display name would go stale.
        /// </summary>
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

        public bool MappedToSecondaryMeasurement
        {
            get => _mappedToSecondaryMeasurement;
            set
            {
                _mappedToSecondaryMeasurement = value;
                OnPropertyChanged(nameof(MappedToSecondaryMeasurement));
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
        /// Case-sensitive exact match: "#Description#" maps to "Trace ID/Desc", "Description" to
        /// "Measurement Description", and any other value, null included, passes through unchanged.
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
    }
}
