/*
 * Base for bindable models: it owns the PropertyChanged event, a switch that mutes it, and
 * validation exposed through IDataErrorInfo-style members. IsValid, Error and the string indexer
 * each call SelfValidate afresh on every read. Derived classes therefore supply their rules by
 * overriding that one method, and a null result means nothing to report. RaisePropertyChanged
 * turns a property lambda into its name, checked by ExtractPropertyName, and then raises the event
 * through OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using FluentValidation.Results;

namespace renlaVio.Bridge.Core.Model
{
    public abstract class ModelBase : INotifyPropertyChanged
    {
        protected ModelBase()
        {
            // Notifications start on; setting NotifyOnPropertyChange to false silences both
            // OnPropertyChanged and RaisePropertyChanged.
            NotifyOnPropertyChange = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets flag to indicate whether to raise OnPropertyChanged events for this model object.
        /// </summary>
        public bool NotifyOnPropertyChange { get; set; }
        
        public virtual bool IsValid
        {
            get
            {
                var validationResult = SelfValidate();
                // A null result, meaning no validation ran, counts as valid, just as a result with
                // no errors does.
                return validationResult == null || validationResult.IsValid;
            }
        }
        
        public virtual string Error
        {
            get { return ValidationHelper.GetError(SelfValidate()); }
        }
        
        public string this[string columnName]
        {
            get
            {
                var validationResult = SelfValidate();

                if (validationResult == null)
                {
                    return string.Empty;
                }

                // Matches the property name ignoring case and returns only the first message for
                // it, so a property failing two rules shows just the first.
                var firstItem = validationResult.Errors.FirstOrDefault(x => string.Compare(x.PropertyName, columnName, StringComparison.OrdinalIgnoreCase) == 0);

                if (firstItem == null)
                {
                    return string.Empty;
                }
                
                return firstItem.ErrorMessage;
            }
        }
        
        public void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            if (NotifyOnPropertyChange)
            {
                var propertyName = ExtractPropertyName(propertyExpression);
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// The default result has an empty error list, so a model that does not override this is
        /// always valid.
        /// </summary>
        public virtual ValidationResult SelfValidate()
        {
            return new ValidationResult();
        }

        #region Protected Methods

        protected string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            var memberExpression = propertyExpression.Body as MemberExpression;

            if (memberExpression == null)
            {
                throw new ArgumentException("The expression is not a member access expression.", "propertyExpression");
            }

            var property = memberExpression.Member as PropertyInfo;

            if (property == null)
            {
                throw new ArgumentException("The member access expression does not access a property.", "propertyExpression");
            }

            // The property must be declared on this object's type or one of its bases; a lambda
            // over another model's property is rejected.
            if (!property.DeclaringType.IsAssignableFrom(GetType()))
            {
                throw new ArgumentException("The referenced property belongs to a different type.", "propertyExpression");
            }

            // Passing true also finds a non-public getter, so a property with a private get still
            // passes.
            var getMethod = property.GetGetMethod(true);

            if (getMethod == null)
            {
                throw new ArgumentException("The referenced property does not have a get method.", "propertyExpression");
            }

            if (getMethod.IsStatic)
            {
                throw new ArgumentException("The referenced property is a static property.", "propertyExpression");
            }

            return memberExpression.Member.Name;
        }
        
        protected void OnPropertyChanged(string propertyName)
        {
            if (NotifyOnPropertyChange)
            {
                // The delegate is copied first so a handler removed on another thread, between the
                // null check and the call, cannot cause a null invocation.
                var propertyChanged = PropertyChanged;

                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
