namespace Sage.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;




    /// <summary>
    /// Provides a mechanism for raising property notifications in a <see cref="Model"/>.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Cached property names, filled on the first call to GetProperties().
        /// </summary>
        private IList<string> m_propertyNames;

        private int m_index;

        /// <summary>
        /// Occurs when the model's state has changed.
        /// </summary>
        public event EventHandler<ModelStateChangedEventArgs> ModelStateChanged;

        /// <summary>
        /// Occurs when a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get
            {
                return m_index;
            }

            set
            {
                // OnIndexChanged runs only on a real change and never while Clear is in progress.
                // No PropertyChanged is raised for Index.
                int old = m_index;
                m_index = value;

                if (!IsClearing && (old != value))
                {
                    OnIndexChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the model should throw an exception if a
        /// property change event is fired with an invalid property name.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether property change notification is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if property change notification is enabled; otherwise, <c>false</c>.
        /// </value>
        protected bool IsPropertyNotificationEnabled
        {
            // A single flag, not a counter: one EnablePropertyNotification undoes any number of
            // suspends.
            get;
            private set;
        } = true;

        /// <summary>
        /// Gets the current state of the model.
        /// </summary>
        /// <value>The current state of the model.</value>
        public ModelState CurrentState
        {
            get;
            protected set;
        }

        /// <summary>
        /// Gets a value indicating whether the model can be saved.
        /// </summary>
        /// <value>
        /// <c>true</c> if the model can be saved; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsSaveable
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is refreshing.
        /// </summary>
        protected bool IsRefreshing
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clearing.
        /// </summary>
        protected bool IsClearing
        {
            get;
            set;
        }

        /// <summary>
        /// Raises all property changed events.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="model"/> is <see langword="null"/>.</exception>
        public static void RaiseAllPropertiesChanged(BaseModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            model.FireAllPropertiesChanged();
        }

        /// <summary>
        /// Raises all property changed events.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="value"/> is <see langword="null"/>.</exception>
        public static void RaiseAllPropertiesChanged(INotifyPropertyChanged value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Only fields declared on the runtime type itself are searched. A private event field
            // inherited from a base class, such as BaseModel's own, is not found, and then nothing
            // is raised. This path does not consult IsPropertyNotificationEnabled.
            MulticastDelegate multicastDelegate = value.GetType().GetField("PropertyChanged", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(value) as MulticastDelegate;
            if (multicastDelegate != null)
            {
                IList<string> properties = GetProperties(value);
                // Handlers are served one at a time: every property name goes to the first handler
                // before the next is called. MethodInfo.Invoke wraps a handler's exception in
                // TargetInvocationException, which ends the loop.
                foreach (Delegate del in multicastDelegate.GetInvocationList())
                {
                    foreach (string propertyName in properties)
                    {
                        del.Method.Invoke(del.Target, new object[] { value, new PropertyChangedEventArgs(propertyName) });
                    }
                }
            }
        }

        /// <summary>
        /// Gets all of the properties for the specified <paramref name="value"/>, including public and private properties.
        /// </summary>
        /// <param name="value">The value to get the properties of.</param>
        /// <returns>An <see cref="IList{T}"/> of the property names.</returns>
        /// <exception cref="ArgumentNullException">When <paramref name="value"/> is <see langword="null"/>.</exception>
        public static IList<string> GetProperties(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            List<string> properties = new List<string>();
            // Non-public and indexer properties are included, so an indexer appears under its
            // name, such as "Item".
            foreach (PropertyInfo propertyInfo in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic))
            {
                properties.Add(propertyInfo.Name);
            }

            return properties;
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            // IsRefreshing is true only while OnRefresh runs, and it is set back to false only
            // when OnRefresh returns without throwing.
            IsRefreshing = true;
            OnRefresh();
            IsRefreshing = false;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // IsClearing is set first, so Index changes made by OnClear skip OnIndexChanged.
            IsClearing = true;

            // With notification suspended, ResetModelState and OnClear raise neither
            // ModelStateChanged nor PropertyChanged.
            SuspendPropertyNotification();

            try
            {
                ResetModelState();

                OnClear();
            }
            finally
            {
                // The finally block restores notification and the flag even if OnClear throws. No
                // event is raised afterwards for the cleared values.
                EnablePropertyNotification();

                IsClearing = false;
            }
        }

        /// <summary>
        /// Resets the model state.
        /// </summary>
        public void ResetModelState()
        {
            // The state is set before OnResetModelState, so the override sees NoChanges.
            SetModelState(ModelState.NoChanges);
            OnResetModelState();
        }

        /// <summary>
        /// Sets the state of the model.
        /// </summary>
        /// <param name="state">The state.</param>
        public void SetModelState(ModelState state)
        {
            ModelState oldState = CurrentState;
            // The state is stored even while notification is suspended; only the event is skipped,
            // and it is not raised later.
            CurrentState = state;

            if ((oldState != state) && IsPropertyNotificationEnabled && (ModelStateChanged != null))
            {
                ModelStateChanged(this, new ModelStateChangedEventArgs(oldState, state));
            }
        }

        /// <summary>
        /// Gets the properties for this instance, including public and private properties.
        /// </summary>
        /// <returns>An <see cref="IList{T}"/> of the property names.</returns>
        public IList<string> GetProperties()
        {
            // Computed once per instance. Later calls return the same list object, so changing it
            // changes the cache.
            if (m_propertyNames == null)
            {
                m_propertyNames = GetProperties(this);
            }

            return m_propertyNames;
        }

        /// <summary>
        /// Called when this instance is refreshed.
        /// </summary>
        protected virtual void OnRefresh()
        {
        }

        /// <summary>
        /// Called when the line's index changes.
        /// </summary>
        protected virtual void OnIndexChanged()
        {
        }

        /// <summary>
        /// Performs property clean up on this instance.
        /// </summary>
        protected virtual void OnClear()
        {
            Tag = null;
        }

        /// <summary>
        /// Called when the model state is reset.
        /// </summary>
        protected virtual void OnResetModelState()
        {
        }

        /// <summary>
        /// Checks the property changed to see if the value is indeed different.
        /// </summary>
        /// <typeparam name="T"><c>Type</c> of the value given.</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        /// <returns>
        /// A value indicating if it has changed.
        /// </returns>
        protected bool CheckPropertyChanged<T>(string propertyName, ref T oldValue, ref T newValue)
        {
            return CheckPropertyChanged(propertyName, ref oldValue, ref newValue, IsPropertyNotificationEnabled);
        }

        /// <summary>
        /// Checks the property changed to see if the value is indeed different.
        /// </summary>
        /// <typeparam name="T"><c>Type</c> of the value given.</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="firePropertyChangedEvent">Whether to fire the property changed event. When <see langword="true"/>, the propertyName will need to match the name of the property declared in the model.</param>
        /// <remarks>
        /// The property specified by propertyType needs to match the name of the actual property name since it is used to fire the PropertyChanged event.
        /// </remarks>
        /// <returns>
        /// A value indicating if it has changed.
        /// </returns>
        protected bool CheckPropertyChanged<T>(string propertyName, ref T oldValue, ref T newValue, bool firePropertyChangedEvent)
        {
            // Examples: null to null is no change; null to "a" and "a" to null are changes; 5 to
            // 5, compared with Equals, is no change. Equals is reached only with a non-null
            // oldValue.
            if ((oldValue == null) && (newValue == null))
            {
                return false;
            }

            if (((oldValue == null) && (newValue != null)) || !oldValue.Equals(newValue))
            {
                // The field is updated before the event, so handlers that read the property see
                // the new value. newValue itself is never changed.
                oldValue = newValue;
                // Passing true does not force an event, because FirePropertyChanged still drops it
                // while notification is suspended.
                if (firePropertyChangedEvent)
                {
                    FirePropertyChanged(propertyName);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Suspends the property notification.
        /// </summary>
        protected void SuspendPropertyNotification()
        {
            IsPropertyNotificationEnabled = false;
        }

        /// <summary>
        /// Enables the line notification.
        /// </summary>
        protected void EnablePropertyNotification()
        {
            IsPropertyNotificationEnabled = true;
        }

        /// <summary>
        /// Fires the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <remarks>
        /// The name of the property needs to match the actual name of the property name since it is used to fire the PropertyChanged event.
        /// </remarks>
        protected void FirePropertyChanged(string propertyName)
        {
            // OnPropertyChanged runs before external handlers, and neither runs while notification
            // is suspended.
            if (IsPropertyNotificationEnabled)
            {
                OnPropertyChanged(propertyName);
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Called when property notification is fired.
        /// </summary> 
        /// <param name="propertyName">Name of the property that was changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// Fires the property changed event for all of this instances properties.
        /// </summary>
        protected void FireAllPropertiesChanged()
        {
            // With no subscribers nothing is done, so OnPropertyChanged is not called for any
            // property either.
            if (PropertyChanged == null || !IsPropertyNotificationEnabled)
            {
                return;
            }

            IList<string> properties = GetProperties();
            foreach (string propertyName in properties)
            {
                FirePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Verifies that the property name exists on this instance.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <remarks>
        /// The name of the property needs to match the actual name of the property name since it is used to fire the PropertyChanged event.
        /// </remarks>
        [Conditional("DEBUG"), DebuggerStepThrough]
        protected void VerifyPropertyName(string propertyName)
        {
            // Fills the cache so m_propertyNames is not null below. Because of the Conditional
            // attribute, calls and their arguments are dropped from builds without DEBUG defined.
            GetProperties();
            if (!m_propertyNames.Contains(propertyName))
            {
                string message = "Invalid property name: " + propertyName;
                // Without ThrowOnInvalidPropertyName an unknown name is ignored.
                if (ThrowOnInvalidPropertyName)
                {
                    throw new ArgumentException(message);
                }
            }
        }
    }
}
