using System;

namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
    /// The <see cref="TakeoffVariable"/> provides the display and/or calculation
    /// results based on a name.
    /// </summary>
	public sealed class TakeoffVariable
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffVariable"/> class.
        /// </summary>
        /// <param name="name">(Calculation) Variable name</param>
        /// <param name="quantity">Results of the calculation performed against a drawing model.</param>
        /// <param name="description">Formatted result for display.</param>
        /// <param name="unitOfMeasurement">Mathematical calcuation unit of measurement.</param>
        public TakeoffVariable(string name, string quantity, string description, string unitOfMeasurement = "")
		{
            // UnitOfMeasurement defaults to an empty string, not null.
            Name = name;
            Quantity = quantity;
            Description = description;
            UnitOfMeasurement = unitOfMeasurement;
		}

        /// <summary>
        /// Gets the calculated result index within the variable string.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// 	Gets the calcution variable name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 	Gets the variable display description. Sample: length
        /// </summary>
        public string Description
        {
            get;
            set;
		}

        /// <summary>
        /// 	Gets the variable calculated results.
        /// </summary>
        public string Quantity
        {
            get;
            set;
		}

        private string _displayString;

        /// <summary>
        /// 	Gets/Sets formated calcution variable name and result.
        /// </summary>
        public string DisplayString
        {
            get
            {
                // Falls back to Quantity when no display string has been set, or when it was set
                // to null or empty. Setting it to "" therefore cannot hide the quantity.
                if (String.IsNullOrEmpty(_displayString))
                {
                    return Quantity;
                }
                return _displayString;
            }
            set
            {
                _displayString = value;
            }
        }

        /// <summary>
        /// 	Gets the Unit Of Measurement for the variable results. Sample: cm
        /// </summary>
        public string UnitOfMeasurement
        {
            get;
            set;
		}
	}
}
