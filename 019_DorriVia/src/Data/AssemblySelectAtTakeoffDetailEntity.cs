using DorriVia.Data.EntityValues;


namespace DorriVia.Data
{
    /// <summary>
    /// Represents the detail of an assembly used to replace the assembly with an item from the database
    /// when at takeoff. 
    /// </summary>
    [EntityCollectionType(typeof(AssemblyDetailEntityCollection))]
    public abstract class AssemblySelectAtTakeoffDetailEntity : AssemblyDetailEntity
    {
        /// <summary>
        /// Stored in DetailType to mark select-at-takeoff details. It must differ from the item
        /// detail kind, which is 0.
        /// </summary>
        internal const int DetailKind = 2;


        /// <summary>
        /// A new detail starts from fresh values in the AddPending state.
        /// </summary>
        internal AssemblySelectAtTakeoffDetailEntity()
            : this(new AssemblyDetailValues(), EntityState.AddPending)
        { }

        internal AssemblySelectAtTakeoffDetailEntity(AssemblyDetailValues values, EntityState entityState)
            : base(values, entityState)
        {
            // This overwrites any DetailType in the passed values, so the stored kind always
            // matches this class.
            this.CurrentValues.DetailType = DetailKind;
        }

        /// <summary>
        /// Gets the item code of the default selection to use when an instance of this assembly is spread in at
        /// takeoff.
        /// </summary>
        public string DefaultItemCode
        {
            get
            {
                // Shares the base item-code storage that item details expose as ItemCode.
                return this.ItemCodeInternal;
            }
        }
            
            
        /// <summary>
        /// Gets the phase of the default selection to use when an instance of this assembly is spread in at takeoff.
        /// </summary>
        public PhaseEntity DefaultPhase
        {
            get
            {
                // Shares the base phase storage that item details expose as Phase.
                return this.PhaseInternal;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the <see cref="DefaultPhase"/> property hasn't been read yet but will be
        /// read if demanded.
        /// </summary>
        public bool IsDefaultPhaseReadPending
        {
            get
            {
                return this.IsPhaseReadPendingInternal;
            }
        }


        /// <summary>
        /// Gets the detail it the description to display when requesting at takeoff of this assembly that the
        /// operator select an item to use in its place for estimating.
        /// </summary>
        public string SelectAtTakeoffDescription
        {
            get
            {
                return this.SelectAtTakeoffDescriptionInternal;
            }
        }


        /// <summary>
        /// Gets the unit of measurement to display next to the <see cref="SelectAtTakeoffDescription"/>.
        /// </summary>
        public UnitEntity SelectAtTakeoffUnit
        {
            get
            {
                // Stored separately from the assembly's own Unit.
                return this.SelectAtTakeoffUnitInternal;
            }
        }


        /// <summary>
        /// Gets a value indicating whether the <see cref="SelectAtTakeoffUnit"/> property hasn't been read yet but will
        /// be read if demanded.
        /// </summary>
        public bool IsSelectAtTakeoffUnitReadPending
        {
            get
            {
                return this.IsSelectAtTakeoffUnitReadPendingInternal;
            }
        }


        internal override int Kind
        {
            get
            {
                return DetailKind;
            }
        }


        internal static bool ShouldReadWithDefaultPhase(EntityReadOptions readOptions)
        {
            // The option is registered under "DefaultPhase", the public property name, and not
            // under "Phase".
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblySelectAtTakeoffDetailEntity), typeof(PhaseEntity), "DefaultPhase");
        }


        internal static bool ShouldReadWithSelectAtTakeoffUnit(EntityReadOptions readOptions)
        {
            return readOptions != null && readOptions.ShouldReadWith(typeof(AssemblySelectAtTakeoffDetailEntity), typeof(UnitEntity), "SelectAtTakeoffUnit");
        }
    }
}
