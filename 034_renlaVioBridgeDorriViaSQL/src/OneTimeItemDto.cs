namespace renlaVio.Bridge.DorriVia.SQL
{
    using System.ComponentModel;
    using System.Linq.Expressions;

    using FluentValidation.Results;

    using global::DorriVia.Data;
    using renlaVio.Bridge.EstimatingInterface;
    using renlaVio.Bridge.Core;

    /// <summary>
    /// Entry form data for a one-off item; rules apply only while IsValidationEnabled is true.
    /// </summary>
    public class OneTimeItemDto : ModelBase, IDataErrorInfo
    {
        #region Variables

        /// <summary>
        /// The _unit.
        /// </summary>
        private EstDropDownItem _unit;

        /// <summary>
        /// The _is labor.
        /// </summary>
        private bool _isLabor;

        /// <summary>
        /// The _is material.
        /// </summary>
        private bool _isMaterial;

        /// <summary>
        /// The _is subcontract.
        /// </summary>
        private bool _isSubcontract;

        /// <summary>
        /// The _is equipment.
        /// </summary>
        private bool _isEquipment;

        /// <summary>
        /// The _is other.
        /// </summary>
        private bool _isOther;

        /// <summary>
        /// Defines the _isValidationEnabled
        /// </summary>
        private bool _isValidationEnabled;

        /// <summary>
        /// The _phase.
        /// </summary>
        private string _phase;

        /// <summary>
        /// The _description.
        /// </summary>
        private string _description;

        /// <summary>
        /// The _quantity.
        /// </summary>
        private double _quantity;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the phase.
        /// </summary>
        public string Phase
        {
            get
            {
                return this._phase;
            }

            set
            {
                this._phase = value;
                RaisePropertyChanged(() => Phase);
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return this._description;
            }

            set
            {
                this._description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        public double Quantity
        {
            get
            {
                return this._quantity;
            }

            set
            {
                _quantity = value;
                RaisePropertyChanged(() => Quantity);
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public EstDropDownItem Unit
        {
            get
            {
                return this._unit;
            }

            set
            {
                this._unit = value;
                RaisePropertyChanged(() => Unit);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is labor.
        /// </summary>
        public bool IsLabor
        {
            get
            {
                return this._isLabor;
            }

            set
            {
                this._isLabor = value;
                RaisePropertyChanged(() => IsLabor);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is material.
        /// </summary>
        public bool IsMaterial
        {
            get
            {
                return this._isMaterial;
            }

            set
            {
                this._isMaterial = value;
                RaisePropertyChanged(() => IsMaterial);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is subcontract.
        /// </summary>
        public bool IsSubcontract
        {
            get
            {
                return this._isSubcontract;
            }

            set
            {
                this._isSubcontract = value;
                RaisePropertyChanged(() => IsSubcontract);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is equipment.
        /// </summary>
        public bool IsEquipment
        {
            get
            {
                return this._isEquipment;
            }

            set
            {
                this._isEquipment = value;
                RaisePropertyChanged(() => IsEquipment);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is other.
        /// </summary>
        public bool IsOther
        {
            get
            {
                return this._isOther;
            }

            set
            {
                this._isOther = value;
                RaisePropertyChanged(() => IsOther);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is validation enabled.
        /// </summary>
        public bool IsValidationEnabled
        {
            get
            {
                return this._isValidationEnabled;
            }

            set
            {
                this._isValidationEnabled = value;
                // Turning validation on or off re-raises the validated properties so bound error
                // displays refresh.
                RaisePropertyChanged(() => Description);
                RaisePropertyChanged(() => Unit);
                RaisePropertyChanged(() => Phase);
            }
        }

        /// <summary>
        /// Set only inside this assembly.
        /// </summary>
        public string GroupPhase
        {
            get;
            internal set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// The self validate.
        /// </summary>
        /// <returns>
        /// The FluentValidation.Results.ValidationResult.
        /// </returns>
        public override ValidationResult SelfValidate()
        {
            ValidationResult result = null;
            // While validation is off the result is null, which ModelBase treats as valid with no
            // errors.
            if (this.IsValidationEnabled)
            {
                // Rules come from OneTimeItemValidator.
                result = ValidationHelper.Validate<OneTimeItemValidator, OneTimeItemDto>(this);
            }

            return result;
        }
        #endregion
    }
}
