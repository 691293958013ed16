/*
 * Bindable description of a variable tied to a takeoff object type. It has two colour strings that
 * raise change notifications and a display name derived from VariableName.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class HistoryTkoVariable : ModelBase
    {
        private string _color;
        private string _itemVariableMappingColor;

        public string TakeoffObjectType { get; set; }

        public bool IsPrimary { get; set; }

        public string VariableName { get; set; }

        public bool AppendAssemblyDescription { get; set; }

        public string Color
        {
            get => _color;
            set
            {
                _color = value;
                OnPropertyChanged(nameof(Color));
            }
        }

        public string ItemVariableMappingColor
        {
            get => _itemVariableMappingColor;
            set
            {
                _itemVariableMappingColor = value;
                OnPropertyChanged(nameof(ItemVariableMappingColor));
            }
        }

        /// <summary>
        /// Comparison is exact and case-sensitive: "#Description#" shows as "Trace ID/Desc",
        /// "Description" as "Measurement Description", and anything else, such as "description" or
        /// null, is returned unchanged. VariableName raises no notification for this derived value
        /// when it changes.
        /// </summary>
        public string VariableDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(VariableName) && VariableName.Equals("#Description#"))
                {
                    return "Trace ID/Desc";
                }

                return !string.IsNullOrEmpty(VariableName) && VariableName.Equals("Description")
                    ? "Measurement Description"
                    : VariableName;
            }
        }

        public int Order { get; set; }
    }
}
