namespace renlaVio.Bridge.DorriVia.SQL
{
    using System;
    using System.Linq.Expressions;


    /// <summary>
    /// The grid control field.
    /// </summary>
    public class GridControlField : ModelBase
    {
        #region Variables

        /// <summary>
        /// The _value.
        /// </summary>
        private string _value;

        /// <summary>
        /// The _name.
        /// </summary>
        private string _name;

        /// <summary>
        /// The _index.
        /// </summary>
        private int _index;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
                // Raises change notice so bound grid cells refresh when the column name changes.
                RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value
        {
            get
            {
                return this._value;
            }

            set
            {
                this._value = value;
                // Every set raises the notice, even when the new value equals the old one.
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        public int Index
        {
            get
            {
                return this._index;
            }

            set
            {
                this._index = value;
                // Column position of this field within its record.
                RaisePropertyChanged(() => Index);
            }
        }

        #endregion
    }
}
