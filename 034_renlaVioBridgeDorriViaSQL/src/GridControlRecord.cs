namespace renlaVio.Bridge.DorriVia.SQL
{
    using System.Collections.ObjectModel;
    using System.Linq.Expressions;


    /// <summary>
    /// The grid control record.
    /// </summary>
    public class GridControlRecord : ModelBase
    {
        #region Variables

        /// <summary>
        /// The _fields.
        /// </summary>
        private ObservableCollection<GridControlField> _fields;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GridControlRecord"/> class.
        /// </summary>
        public GridControlRecord()
        {
            // Starts with an empty list so bindings never meet a null Fields.
            this.Fields = new ObservableCollection<GridControlField>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fields.
        /// </summary>
        public ObservableCollection<GridControlField> Fields
        {
            get
            {
                return _fields;
            }

            set
            {
                _fields = value;
                // Replacing the whole collection raises a notice; adding or removing items relies
                // on the collection's own events.
                RaisePropertyChanged(() => Fields);
            }
        }
        #endregion
    }
}
