/*
 * Holds one takeoff variable's values for the grid. The plain auto-properties raise no change
 * notification, so a bound view does not see later changes to them. The four properties with
 * backing fields raise PropertyChanged through ModelBase on every set. Clone builds a new object
 * from the plain properties only.
 */
namespace renlaVio.Bridge.Core.Model
{
    /// <summary>
    /// One measured variable of a takeoff object as shown in the takeoff grid.
    /// </summary>
    public class TakeoffVariableDto : ModelBase, ICloneable<TakeoffVariableDto>
    {
        /// <summary>
        /// Backing fields of the only notifying properties; set them through the properties, or
        /// bindings will miss the change.
        /// </summary>
        private bool _isModified;
        private string _mapIndicationColor;
        private bool _isMappedToAnyItemVariable;
        private bool _isDroppedInCurrentAssignment;

        public int Index { get; set; }
        public int TkoRefId { get; set; }
        public string VariableName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Quantity and its display text are separate strings and nothing here keeps them in step,
        /// so whoever sets one must set the other.
        /// </summary>
        public string Quantity { get; set; }
        public string QuantityDisplayString { get; set; }
        public string UnitOfMeasurement { get; set; }
        public string DefaultQuantityVariableName { get; set; }
        public bool Hidden { get; set; }

        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                // The event is raised even when the new value equals the old one.
                _isModified = value;
                OnPropertyChanged("IsModified");
            }
        }

        public string MapIndicationColor
        {
            get { return _mapIndicationColor; }
            set
            {
                _mapIndicationColor = value;
                OnPropertyChanged("MapIndicationColor");
            }
        }

        public bool IsMappedToAnyItemVariable
        {
            get { return _isMappedToAnyItemVariable; }
            set
            {
                _isMappedToAnyItemVariable = value;
                OnPropertyChanged("IsMappedToAnyItemVariable");
            }
        }

        public bool IsDroppedInCurrentAssignment
        {
            get { return _isDroppedInCurrentAssignment; }
            set
            {
                _isDroppedInCurrentAssignment = value;
                OnPropertyChanged("IsDroppedInCurrentAssignment");
            }
        }

        /// <summary>
        /// Copies the measured values; display state (colour, drop and mapping flags) starts clear.
        /// </summary>
        public TakeoffVariableDto Clone()
        {
            // A property added to the class must also be added to this initializer, or clones
            // silently lose it.
            return new TakeoffVariableDto
            {
                Index = Index,
                TkoRefId = TkoRefId,
                VariableName = VariableName,
                Description = Description,
                Quantity = Quantity,
                QuantityDisplayString = QuantityDisplayString,
                UnitOfMeasurement = UnitOfMeasurement,
                DefaultQuantityVariableName = DefaultQuantityVariableName,
                Hidden = Hidden
            };
        }
    }
}
