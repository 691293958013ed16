/*
 * Holds a database name and checks it through DBNameValidator, reporting problems three ways: the
 * IDataErrorInfo members for binding, TryValidate for collecting results, and Validate for
 * throwing. Every path goes through TryValidateProperty, which hands the validator a property-name
 * filter, the fixed name "DBName" and the current value. The Error property, the indexer and
 * Validate each surface only the first result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
    public sealed class EstimateDBCreationInfo : IDataErrorInfo
    {
        #region Constants

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumDBNameLength = 123;

        #endregion

        #region Fields

        private string databaseName = string.Empty;

        #endregion

        #region Constructors

        public EstimateDBCreationInfo() { }
        public EstimateDBCreationInfo(string databaseName) { DBName = databaseName; }

        #endregion

        #region IDataErrorInfo Members

        public string Error
        {
            get
            {
                var validationResults = TryValidatePropertyPrivate(null);

                if (validationResults != null && validationResults.Count > 0)
                    return validationResults[0].ErrorMessage;
                else
                    return string.Empty;
            }
        }
        
        public string DBName
        {
            get { return databaseName; }
            // Null is stored as empty, so the getter never returns null; assigning null and then
            // reading gives an empty string.
            set { databaseName = value ?? string.Empty; }
        }

        public string this[string columnName]
        {
            get
            {
                // A null or empty column name returns empty without calling the validator.
                if (string.IsNullOrEmpty(columnName))
                    return string.Empty;
                
                var validationResults = TryValidatePropertyPrivate(columnName);

                if (validationResults != null && validationResults.Count > 0)
                    return validationResults[0].ErrorMessage;
                else
                    return string.Empty;
            }
        }

        #endregion

        public bool TryValidate(ICollection<ValidationResult> validationResults)
        {
            if (validationResults == null)
                throw new ArgumentNullException("validationResults");

            // Results are appended to the caller's collection, so success is judged by how much
            // the count changes: starting at 2 and ending at 3 is a change of 1, which returns
            // false.
            int startingResultsCount = validationResults.Count;

            TryValidateProperty(null, validationResults);

            return (validationResults.Count - startingResultsCount) == 0;
        }

        public void Validate()
        {
            var validationResults = TryValidatePropertyPrivate(null);
            if (validationResults == null || validationResults.Count == 0) return;

            // Only the first result is thrown, with no validation attribute attached.
            throw new ValidationException(validationResults[0], /*validationAttribute*/ null, this);
        }

        #region Property Validation Methods

        private void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            DBNameValidator.TryValidateProperty(propertyName, "DBName", this.DBName, results);
        }

        private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName)
        {
            // A fresh list for each call keeps results from piling up across repeated Error or
            // indexer reads.
            var results = new List<ValidationResult>();
            TryValidateProperty(propertyName, results);
            return results;
        }

        #endregion
    }
}
