/*
 * A bindable license record where each settable field raises a change notification through
 * ModelBase. Validation runs only while IsValidationEnabled is true. SelfValidate is the one hook
 * that the inherited Error, IsValid and column indexer call, so turning the flag on or off changes
 * what those members report without touching any field.
 */
using System;
using System.ComponentModel;
using renlaVio.Bridge.Core.Validation;
using FluentValidation.Results;

namespace renlaVio.Bridge.Core.Model
{
    public class LicenseInfoDto : ModelBase, IDataErrorInfo
    {
        private string _password;
        private string _computerId;
        private string _userName;
        private string _activationCode;
        private DateTime? _maintainanceExpirationDate;
        private string _productEmulated;
        private string _product;
        private bool _isValidationEnabled;

        public bool IsUnistalled { get; set; }
        
        public bool IsAddCommand { get; set; }
        
        public bool IsConcurrent { get; set; }
        
        public string Product
        {
            get { return _product; }
            set
            {
                _product = value;
                OnPropertyChanged("Product");
            }
        }
        
        public string ProductEmulated
        {
            get { return _productEmulated; }
            set
            {
                _productEmulated = value;
                OnPropertyChanged("ProductEmulated");
            }
        }
        
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }
        
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }
        
        public string ComputerId
        {
            get { return _computerId; }
            set
            {
                _computerId = value;
                OnPropertyChanged("ComputerId");
            }
        }
        
        public string ActivationCode
        {
            get { return _activationCode; }
            set
            {
                _activationCode = value;
                OnPropertyChanged("ActivationCode");
            }
        }
        
        /// <summary>
        /// Nullable, so a license can carry no maintenance end date at all.
        /// </summary>
        public DateTime? MaintainanceExpirationDate
        {
            get { return _maintainanceExpirationDate; }
            set
            {
                _maintainanceExpirationDate = value;
                OnPropertyChanged("MaintainanceExpirationDate");
            }
        }

        /// <summary>
        /// Setting this raises change notifications for Password and UserName, so bindings on those
        /// two fields query the indexer again and show or clear their validation messages at once.
        /// </summary>
        public bool IsValidationEnabled
        {
            get { return _isValidationEnabled; }
            set
            {
                _isValidationEnabled = value;
                OnPropertyChanged("Password");
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Returns null while validation is disabled; ModelBase's IsValid reads null as valid and
        /// its indexer reads it as no message. Otherwise this instance is run through
        /// LicenseInfoValidator via ValidationHelper.
        /// </summary>
        public override ValidationResult SelfValidate()
        {
            ValidationResult validationResult = null;
                if (IsValidationEnabled)
                {
                    validationResult = ValidationHelper.Validate<LicenseInfoValidator, LicenseInfoDto>(this);
                }
            
            return validationResult;
        }
    }
}
