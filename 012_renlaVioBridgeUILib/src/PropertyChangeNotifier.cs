using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;

namespace renlaVio.Bridge.UILib
{

    /// <summary>
    ///     Provides simple and efficient property change notifications on arbitrary
    ///     <see cref="DependencyProperty"/> objects.
    /// </summary>
    /// <seealso cref="DependencyObject"/>
    public sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Held weakly. PropertySource returns null once the watched object has been collected.
        /// </summary>
        private WeakReference _propertySource;

        #endregion

        #region Ctor

        /// <summary>
        ///  Initializes an instance of the <see cref="PropertyChangeNotifier"/> class.
        /// </summary>
        /// <param name="propertySource">
        ///  The dependency property object which exposes the property that is to
        ///  be monitored.
        /// </param>
        /// <param name="path">
        ///  The name of the property to be monitored.
        /// </param>
        public PropertyChangeNotifier(DependencyObject propertySource, string path) : this(propertySource, new PropertyPath(path))
        {
        }

        /// <summary>
        ///  Initializes an instance of the <see cref="PropertyChangeNotifier"/> class.
        /// </summary>
        /// <param name="propertySource">
        ///  The dependency property object which exposes the property that is to
        ///  be monitored.
        /// </param>
        /// <param name="property">
        ///  The dependency property to be monitored.
        /// </param>
        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property) : this(propertySource, new PropertyPath(property))
        {
        }

        /// <summary>
        ///  Initializes an instance of the <see cref="PropertyChangeNotifier"/> class.
        /// </summary>
        /// <param name="propertySource">
        ///  The dependency property object which exposes the property that is to
        ///  be monitored.
        /// </param>
        /// <param name="property">
        ///  The name of the property to be monitored.
        /// </param>
        public PropertyChangeNotifier(DependencyObject propertySource, PropertyPath property)
        {
            // Both the source and the path are required, and a null for either throws.
            if (propertySource == null)
            {
                throw new ArgumentNullException("propertySource");
            }
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }

            this._propertySource = new WeakReference(propertySource);

            // Use WeakReference to avoid memory leaks

            Binding binding = new Binding();
            // OneWay binding from the watched property into Value. Every source change arrives
            // through Value's changed callback, which raises ValueChanged. A string path such as
            // "Width" is resolved against propertySource.
            binding.Path = property;
            binding.Mode = BindingMode.OneWay;
            binding.Source = propertySource;
            // Any value passed across while the binding is set arrives before a handler can be
            // attached. Subscribers therefore only hear of later changes.
            BindingOperations.SetBinding(this, PropertyChangeNotifier.ValueProperty, binding);
        }

        #endregion

        #region Protected Properties

        /// <summary>
        ///  The dependency object on which the property being watched resides.
        /// </summary>
        public DependencyObject PropertySource
        {
            get
            {
                // Wrap in a try catch in case the WeakReference is invalid.
                try
                {
                    // Target can still become null after IsAlive is checked; "as" then yields
                    // null. Any exception is written to debug output, and null is returned.
                    return this._propertySource == null || !this._propertySource.IsAlive ? null : this._propertySource.Target as DependencyObject;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                    return null;
                }
            }
        }

        #endregion

        #region Value Dependency Property

        /// <summary>
        ///  Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value",
                typeof(object),
                typeof(PropertyChangeNotifier),
                new FrameworkPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnPropertyChanged)));

        /// <summary>
        /// WPF skips this callback when the new value equals the old one, so ValueChanged fires
        /// only on a real change. Handlers receive EventArgs.Empty and must read Value to get the
        /// new value.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyChangeNotifier notifier = (PropertyChangeNotifier)d;


            if (notifier.ValueChanged != null)
            {
                notifier.ValueChanged(notifier, EventArgs.Empty);
            }
        }

        /// <summary>
        ///  Returns/sets the value of the property
        /// </summary>
        [Description("Returns / sets the value of the property")]
        [Category("“Behavior")]
        [Bindable(true)]
        public object Value
        {
            get
            {
                return GetValue(ValueProperty);
            }
            // Setting Value locally replaces the OneWay binding. After that, changes to the source
            // are no longer reported.
            set
            {
                SetValue(ValueProperty, value);
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        ///  Identifies the value changed event, which is raised when the value of
        ///  the monitored dependency property changes.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region Public Methods

        /// <summary>
        ///  Disposes of the PropertyChangeNotifier.
        /// </summary>
        public void Dispose()
        {
            // After Dispose, source changes no longer raise ValueChanged. Handlers already
            // attached stay attached.
            BindingOperations.ClearBinding(this, PropertyChangeNotifier.ValueProperty);
        }

        #endregion
    }

}
