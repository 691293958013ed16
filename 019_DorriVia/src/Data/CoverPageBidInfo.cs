using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    /// <summary>
    /// Information associated with a particular bid posted to the cover page of the estimate.
    /// </summary>
    public sealed class CoverPageBidInfo : IDataErrorInfo, INotifyPropertyChanged
    {
        private double bidAmount;
        /// <summary>
        /// Never null: the setter stores null as an empty string.
        /// </summary>
        private string bidderName = string.Empty;

        /// <summary>
        /// The maximum amount of bidder name information allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumBidNameLength = 25;

        /// <summary>
        /// The maximum bid amount allowed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const double MaximumBidAmount = 99999999999999d;

        public event PropertyChangedEventHandler PropertyChanged;

        internal CoverPageBidInfo()
        {
        }

        /// <summary>
        /// Information about who the bid is from.
        /// </summary>
        public string BidderName
        {
            get { return this.bidderName; }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }

                // The value is always stored, but the event is raised only when it differs. Null
                // and an existing empty name count as equal.
                var changed = bidderName != value;
                bidderName = value;
                OnPropertyChanged(changed, "BidderName");
            }
        }

        /// <summary>
        /// The amount of the bid.
        /// </summary>
        public double BidAmount
        {
            get { return this.bidAmount; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN again raises no
                // event.
                bool changed = !this.bidAmount.Equals(value);
                this.bidAmount = value;
                OnPropertyChanged(changed, "BidAmount");
            }
        }

        /// <summary>
        /// Error message for current object.
        /// </summary>
        public string Error
        {
            get
            {
                var errors = TryValidatePropertyPrivate();
                if (errors != null && errors.Count > 0)
                {
                    return errors[0].ErrorMessage;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Error message for a given property.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (string.IsNullOrEmpty(columnName))
                {
                    return string.Empty;
                }
                var errors = TryValidatePropertyPrivate(columnName);
                if (errors != null && errors.Count > 0)
                {
                    return errors[0].ErrorMessage;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Determines whether this instance validates without any errors.
        /// </summary>
        /// <returns><see langword="true" />, if this instance validates without any errors, otherwise <see langword="false" />.</returns>
        public bool TryValidate(ICollection<ValidationResult> validationResults)
        {
            if (validationResults == null)
            {
                throw new System.ArgumentNullException(nameof(validationResults));
            }
            // Only results added by this call count, so existing entries in the caller's
            // collection do not make it return false.
            var errorCount = validationResults.Count;
            TryValidateProperty(null, validationResults);
            return (validationResults.Count - errorCount) == 0;
        }

        /// <summary>
        /// Validates this instance and throws a <see cref="ValidationException" /> if it is invalid.
        /// </summary>
        public void Validate()
        {
            var validationResults = TryValidatePropertyPrivate();
            if (validationResults != null && validationResults.Count > 0)
            {
                // Only the first failure is carried by the exception.
                throw new ValidationException(validationResults[0], null, this);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // The name is checked against MaximumBidNameLength and the amount against
            // BidAmountValidator. A null property name checks both.
            StringValidator.TryValidatePropertyLength(
                propertyName, nameof(this.BidderName), MaximumBidNameLength, BidderName, results);

            BidAmountValidator.TryValidateProperty(
                propertyName, nameof(this.BidAmount), BidAmount, results);
        }

        private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName = null)
        {
            var results = new List<ValidationResult>();
            TryValidateProperty(propertyName, results);
            return results;
        }

        private void OnPropertyChanged(bool raiseEvent, string propertyName)
        {
            // Callers pass whether the value changed, so assigning an equal value raises nothing.
            if (!raiseEvent)
            {
                return;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
