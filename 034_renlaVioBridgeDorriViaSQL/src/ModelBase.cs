namespace renlaVio.Bridge.DorriVia.SQL
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;

    using FluentValidation.Results;
    using renlaVio.Bridge.Core;

    /// <summary>
    /// Base for bindable models: raises change notices and reports validation errors from
    /// SelfValidate.
    /// </summary>
    public abstract class ModelBase : INotifyPropertyChanged
    {
        #region Public Events

        /// <summary>
        /// The property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets a value indicating whether is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Validation runs on every read; a null result counts as valid.
                var result = SelfValidate();
                return result == null || result.IsValid;
            }
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public string Error
        {
            get
            {
                var result = SelfValidate();

                // Validates again rather than reusing an earlier result, so the text always
                // matches current values.
                return ValidationHelper.GetError(result);
            }
        }

        #endregion  

        #region Public Indexers

        /// <summary>
        /// The this.
        /// </summary>
        /// <param name="columnName">
        /// The column name.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public string this[string columnName]
        {
            get
            {
                // Per-column lookup used by data-error binding; a null result means no error for
                // any column.
                var result = SelfValidate();

                if (result == null)
                {
                    return string.Empty;
                }

                // Names are matched ignoring case; only the first failure for a column is
                // returned.
                var failure = result.Errors.FirstOrDefault(x => string.Compare(x.PropertyName, columnName, StringComparison.OrdinalIgnoreCase) == 0);

                if (failure == null)
                {
                    return string.Empty;
                }

                return failure.ErrorMessage;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The self validate.
        /// </summary>
        /// <returns>
        /// The FluentValidation.Results.ValidationResult.
        /// </returns>
        public virtual ValidationResult SelfValidate()
        {
            // Default returns an empty, valid result; subclasses override to add rules.
            return new ValidationResult();
        }
        /// <summary>
        /// The extract property name.
        /// </summary>
        /// <param name="propertyExpression">
        /// The property expression.
        /// </param>
        /// <typeparam name="T">
        /// The property name
        /// </typeparam>
        /// <returns>
        /// The System.String.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The expression is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The expression is not a member expression.
        /// The expression is not a property expression.
        /// The property belongs to a different type.
        /// The property expression is a static property
        /// </exception>
        protected string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                // The name passed is the parameter name.
                throw new ArgumentNullException(@"propertyExpression");
            }

            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException(@"The expression is not a member access expression.", @"propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException(@"The member access expression does not access a property.", @"propertyExpression");
            }

            // Rejects properties of unrelated types so notices name only members of this object.
            if (!property.DeclaringType.IsAssignableFrom(this.GetType()))
            {
                throw new ArgumentException(@"The referenced property belongs to a different type.", @"propertyExpression");
            }

            // Passing true also finds a non-public getter.
            var getMethod = property.GetGetMethod(true);
            if (getMethod == null)
            {
                throw new ArgumentException(@"The referenced property does not have a get method.", @"propertyExpression");
            }

            if (getMethod.IsStatic)
            {
                throw new ArgumentException(@"The referenced property is a static property.", @"propertyExpression");
            }

            // Returns only the member name, so "() => Name" raises a notice for "Name".
            return memberExpression.Member.Name;
        }

        /// <summary>
        /// The on property changed.
        /// </summary>
        /// <param name="propertyName">
        /// The property name.
        /// </param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The raise property changed.
        /// </summary>
        /// <param name="propertyExpression">
        /// The property expression.
        /// </param>
        /// <typeparam name="T">
        /// The property type
        /// </typeparam>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            string propertyName = this.ExtractPropertyName(propertyExpression);
            this.OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
