using System.Collections.Generic;

namespace renlaVio.Bridge.TakeoffInterface
{
    /// <summary>
    /// Represents a takeoff object in the takeoff application.
    /// </summary>
	public sealed class TakeoffObject
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="TakeoffObject"/> class.
        /// </summary>
        /// <param name="id">The takeoff identifier</param>
        /// <param name="projectId">The takeoff project id</param>
        /// <param name="projectName">Thje takeoff project name</param>
        /// <param name="typeId">The takeoff type id</param>
        /// <param name="description">The takeoff type description</param>
		public TakeoffObject(string id, string projectId, string projectName, string typeId, string description)
		{
            // A new object starts valid, with an empty ErrorInfo. The variable collection and the
            // quantity defaults stay unset.
            TypeId = typeId;
            Id = id;
            ProjectId = projectId;
            ProjectName = projectName;
            Description = description;
            IsValid = true;
            ErrorInfo = string.Empty;
        }

		/// <summary>
		/// Gets an unique identifier.
		/// </summary>
		public string Id
		{
			get;
			set;
		}

        /// <summary>
        /// Gets an unique identifier of the takeoff project to which the takeoff
        /// identifier belongs
        /// </summary>
        public string ProjectId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the takeoff project to which the unique
        /// identifier belongs to
        /// </summary>
        public string ProjectName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets an unqiue identifier to the type definition of which 
        /// the takeoff id is created
        /// </summary>
        public string TypeId
        {
            get;
            set;
        }

        /// <summary>
        /// Description of the takeoff object
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// The description of the object that is defined in the takeoff
        /// </summary>
        public string OriginalDescription
        {
            get;
            set;
        }

        /// <summary>
        /// The description string that defines the items in the design
        /// that are mapped to this takeoff object
        /// </summary>
        public string DrawingDescription
        {
            get;
            set;
        }

        /// <summary>
        /// A collection of <see cref="TakeoffVariable"/> associated to this takeoff id.
        /// </summary>
        public ICollection<TakeoffVariable> TakeoffVariableCollection
        {
            // May be null, because the constructor does not set it.
            get;
            set;
        }


        /// <summary>
        /// A flag to indicates if this instance is in a valid state.
        /// </summary>
        /// <seealso cref="ErrorInfo"/>
        public bool IsValid
        {
            // When this is false, ErrorInfo holds the reason.
            get;
            set;
        }

        /// <summary>
        /// Gets the error info if this instance is in an invalid
        /// state.
        /// </summary>
        /// <seealso cref="ErrorInfo"/>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// The default quantity unit.
        /// </summary>
        public string DefaultUnit { get; set; }

        public string DefaultQuantityVariableName { get; set; }

        /// <summary>
        /// The internal quantity index 
        /// </summary>
        public int DefaultQuantityIndex { get; set; }

        /// <summary>
        /// Defaults to 0 when it is not set.
        /// </summary>
        public double DefaultQuantityValue { get; set; }
        
        public string CreatedBy { get; set; }
	}
}
