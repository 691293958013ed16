/*
 * Holds a named catalog with notes that assignment histories refer to by id, and reads and writes
 * its three fields through the RStream keyword schema. Name and Notes raise change notifications,
 * and the non-empty Name rule runs through SelfValidate only while IsValidationEnabled is set.
 */
using renlaVio.Bridge.Common;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;
using FluentValidation;
using System.ComponentModel;
using System.Linq;

namespace renlaVio.Bridge.Core.Model
{
    public class AssignmentHistoryCatalog : ModelBase, IRStreamable, IDataErrorInfo
    {
        #region Constants
        /// <summary>
        /// A const is copied into referencing assemblies at compile time, so changing this value
        /// needs those assemblies rebuilt.
        /// </summary>
        public const string DEFAULT_CATALOG_ID = "f08a8e4f-eb82-48a5-a8e8-ffa6def3007a";
        #endregion

        #region Keyword Ids

        /// <summary>
        /// Numbering must match the ids the catalog keyword array assigns, since StreamIn and
        /// StreamOut switch on them.
        /// </summary>
        private enum Keywords
        {
            Id = 0,
            Name = 1,
            Notes = 2
        }

        #endregion

        #region Private Members
        private bool _isValidationEnabled;

        private string _name;
        private string _notes;

        #endregion

        #region IRStreamable Members

        /// <summary>
        /// Reads the object's data from the stream
        /// </summary>
        /// <param name="reader">RStream reader</param>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // Only the current keyword array is consulted, so an unknown name gets an id no
                // case matches and is ignored; Name and Notes raise notifications while being
                // read, since nothing turns them off here.
                int iKey = reader.GetPropertyId(ModelSchema.AssignmentHistoryCatalogKeywordArray);
                switch (iKey)
                {
                    case (int)Keywords.Id:
                        Id = reader.ReadString();
                        break;
                    case (int)Keywords.Name:
                        Name = reader.ReadString();
                        break;
                    case (int)Keywords.Notes:
                        Notes = reader.ReadString();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the object's data to the stream
        /// </summary>
        /// <param name="writer">RStream writer</param>
        public void StreamOut(RStrmOut writer)
        {
            // Writes each field once, in the order of the schema array.
            foreach (RKwd rKeyword in ModelSchema.AssignmentHistoryCatalogKeywordArray.RKwdCollection)
            {
                string keyword = rKeyword.Name;
                int keywordId = rKeyword.Id;

                switch (keywordId)
                {
                    case (int)Keywords.Id:
                        writer.WriteString(keyword, Id);
                        break;
                    case (int)Keywords.Name:
                        writer.WriteString(keyword, Name);
                        break;
                    case (int)Keywords.Notes:
                        writer.WriteString(keyword, Notes);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Plain property: setting the id raises no change notification.
        /// </summary>
        public string Id { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                OnPropertyChanged("Notes");
            }
        }

        public bool IsValidationEnabled
        {
            get { return _isValidationEnabled; }
            set
            {
                // Raises changes for Name and Notes rather than for itself, so listeners re-read
                // both fields once validation is switched on or off.
                _isValidationEnabled = value;
                OnPropertyChanged("Name");
                OnPropertyChanged("Notes");
            }
        }

        public override FluentValidation.Results.ValidationResult SelfValidate()
        {
            // Stays null while validation is disabled, so callers must handle a null result.
            FluentValidation.Results.ValidationResult validationResult = null;
            if (IsValidationEnabled)
            {
                validationResult = ValidationHelper.Validate<AssignmentHistoryCatalogValidator, AssignmentHistoryCatalog>(this);
            }

            return validationResult;
        }

        #endregion Public Members

    }

    public class AssignmentHistoryCatalogValidator : AbstractValidator<AssignmentHistoryCatalog>
    {
        public AssignmentHistoryCatalogValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only names with the W003 resource
            // message; Id and Notes have no rules.
            RuleFor(catalog => catalog.Name)
                .NotEmpty()
                .WithMessage(Common.Properties.Messages.W003);
        }
    }
}
