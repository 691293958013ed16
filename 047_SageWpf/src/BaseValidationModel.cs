namespace Sage.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;




    /// <summary>
    /// Base model class for validation.
    /// </summary>
    public abstract class BaseValidationModel : BaseModel, IDataErrorInfo
    {
        /// <summary>
        /// Maps a property name to its message. A key may hold null or empty, meaning the name is
        /// registered without an error; the checks below treat such entries as no error.
        /// </summary>
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();



        /// <summary>
        /// Gets a collection of properties in this instance that contain errors during validation.
        /// </summary>
        /// <value>A collection of properties in the instance that contain errors during validation.</value>
        public IList<string> PropertiesInError
        {
            get
            {
                // A snapshot of every registered key, including those with empty messages; editing
                // the list does not touch the model.
                return new List<string>(errors.Keys);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="BaseValidationModel"/> has validation errors.
        /// </summary>
        public bool HasValidationErrors
        {
            get
            {
                if (errors.Count == 0)
                {
                    return false;
                }

                foreach (string key in errors.Keys)
                {
                    if (!string.IsNullOrEmpty(errors[key]))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        /// <returns>
        /// An error message indicating what is wrong with this object. The default is an empty string ("").
        /// </returns>
        public string Error
        {
            get
            {
                string result = string.Empty;
                // Returns the first non-empty message in the dictionary's enumeration order, which
                // is not defined, or empty when there is none.
                foreach (string key in errors.Keys)
                {
                    string error = errors[key];
                    if (!string.IsNullOrEmpty(error))
                    {
                        result = error;
                        break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public virtual string this[string propertyName]
        {
            get
            {
                string result;
                // Unregistered names give null; WPF treats null and empty alike as no error. A
                // null propertyName makes TryGetValue throw ArgumentNullException.
                if (!errors.TryGetValue(propertyName, out result))
                {
                    return null;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="BaseValidationModel"/> contains the validation error for the specified <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property to check for a validation error.</param>
        /// <returns><see langword="true"/> if the <paramref name="propertyName"/> exists and has a validation error.; otherwise, <see langword="false"/>.</returns>
        public bool HasValidationError(string propertyName)
        {
            string value;
            if (errors.TryGetValue(propertyName, out value))
            {
                return !string.IsNullOrEmpty(value);
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Copies the validation errors.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="propertyNames">The property names.</param>
        public void CopyValidationErrors(IDataErrorInfo model, IList<string> propertyNames)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            if (propertyNames == null)
            {
                throw new ArgumentNullException("propertyNames");
            }

            // Every listed name becomes a key and raises PropertyChanged, even when the source
            // reports no error for it.
            foreach (string propertyName in propertyNames)
            {
                string error = model[propertyName];
                RegisterValidationError(propertyName, error);
            }
        }

        /// <summary>
        /// Registers the validation error.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="errorMessage">The error message.</param>
        public void RegisterValidationError(string propertyName, string errorMessage)
        {
            // An existing entry is overwritten. A null or empty message registers the name without
            // an error.
            if (errors.ContainsKey(propertyName))
            {
                errors[propertyName] = errorMessage;
            }
            else
            {
                errors.Add(propertyName, errorMessage);
            }

            // The notification makes bindings that validate through IDataErrorInfo query the
            // indexer again. While notification is suspended, the error is stored but not shown
            // until the next change.
            FirePropertyChanged(propertyName);
        }

        /// <summary>
        /// Clears the validation error for the supplied property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void ClearValidationError(string propertyName)
        {
            // No event is raised by default, so a bound control can keep showing the old error
            // until the property next changes.
            ClearValidationError(propertyName, false);
        }

        /// <summary>
        /// Clears the validation error for the supplied property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="firePropertyChangedEvent">Whether to fire the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.</param>
        public void ClearValidationError(string propertyName, bool firePropertyChangedEvent)
        {
            if (errors.ContainsKey(propertyName))
            {
                errors.Remove(propertyName);
                if (firePropertyChangedEvent)
                {
                    FirePropertyChanged(propertyName);
                }
            }
        }

        /// <summary>
        /// Clears the validation errors for the supplied properties.
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        public void ClearValidationErrors(IList<string> propertyNames)
        {
            ClearValidationErrors(propertyNames, false);
        }

        /// <summary>
        /// Clears the validation errors for the supplied properties.
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        /// <param name="firePropertyChangedEvent">Whether to fire the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.</param>
        public void ClearValidationErrors(IList<string> propertyNames, bool firePropertyChangedEvent)
        {
            if (propertyNames == null)
            {
                throw new ArgumentNullException("propertyNames");
            }

            foreach (string propertyName in propertyNames)
            {
                ClearValidationError(propertyName, firePropertyChangedEvent);
            }
        }

        /// <summary>
        /// Clears all validation errors.
        /// </summary>
        public void ClearAllValidationErrors()
        {
            ClearAllValidationErrors(false);
        }

        /// <summary>
        /// Clears all validation errors.
        /// </summary>
        /// <param name="firePropertyChangedEvent">Whether to fire the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.</param>
        public void ClearAllValidationErrors(bool firePropertyChangedEvent)
        {
            // Events fire before the dictionary is cleared, so a handler reading the indexer still
            // sees the old message. A handler that registers or clears an error during this loop
            // changes the dictionary under enumeration, which throws InvalidOperationException.
            foreach (string propertyName in errors.Keys)
            {
                if (firePropertyChangedEvent)
                {
                    FirePropertyChanged(propertyName);
                }
            }

            errors.Clear();
        }

        /// <summary>
        /// Returns the validation error for the propertyName.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>A string containing the validation error for the specified property.</returns>
        public string GetValidationErrorString(string propertyName)
        {
            return this[propertyName];
        }

        /// <summary>
        /// Returns a string.
        /// </summary>
        /// <returns>A string containing all validation errors.</returns>
        public string GetValidationErrorString()
        {
            return Error;
        }

        /// <summary>
        /// Performs property clean up on this instance.
        /// </summary>
        protected override void OnClear()
        {
            base.OnClear();

            // This runs inside Clear with notification suspended, so no events would be raised
            // either way.
            ClearAllValidationErrors();
        }
    }
}
