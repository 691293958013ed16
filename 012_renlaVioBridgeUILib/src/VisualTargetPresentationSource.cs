using System.Windows;
using System.Windows.Media;

namespace renlaVio.Bridge.UILib
{
    /// <summary>
    /// A PresentationSource derived class for hosting foreign Visuals.
    /// </summary>
    public class VisualTargetPresentationSource : PresentationSource
    {
        #region Private Fields

        /// <summary>
        /// This is the composition target handed to WPF. It draws its root visual into the
        /// HostVisual passed to the constructor.
        /// </summary>
        private VisualTarget _visualTarget;

        private bool _isDisposed;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the VisualTargetPresentationSource class.
        /// </summary>
        /// <param name = "hostVisual">
        /// A HostVisual to use as our root visual.
        /// </param>
        public VisualTargetPresentationSource(HostVisual hostVisual)
        {

            _visualTarget = new VisualTarget(hostVisual);

            // This registers the source with PresentationSource. Dispose calls RemoveSource to
            // undo it.
            AddSource();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The size of our root visual.
        /// </summary>
        public Size DesiredSize { get; private set; }

        /// <summary>
        /// Gets our root visual.
        /// </summary>
        public override Visual RootVisual
        {
            get { return _visualTarget.RootVisual; }
            set
            {
                // Keep the old root, because RootChanged needs both the old and the new root.
                Visual oldRoot = _visualTarget.RootVisual;

                // Set the root visual of the VisualTarget.  This visual will
                // now be used to visually compose the scene.
                _visualTarget.RootVisual = value;

                // Tell the PresentationSource that the root visual has
                // changed.  This kicks off a bunch of stuff like the
                // Loaded event.
                RootChanged(oldRoot, value);

                // Kickoff layout...
                UIElement rootElement = value as UIElement;

                if (rootElement != null)
                {
                    // Nothing above this root limits its size, so measure with no limit to get its
                    // natural size. Then arrange it at the origin at that size.
                    rootElement.Measure(
                        new Size(double.PositiveInfinity, double.PositiveInfinity));
                    rootElement.Arrange(new Rect(rootElement.DesiredSize));
                    DesiredSize = rootElement.DesiredSize;
                }
                else
                {
                    // A null root, or a Visual that is not a UIElement, gets no layout and counts
                    // as zero size.
                    DesiredSize = new Size(0, 0);
                }
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Returns a VisualTarget.
        /// </summary>
        protected override CompositionTarget GetCompositionTargetCore()
        {
            return _visualTarget;
        }

        #endregion Protected Methods

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether this instance is disposed.
        /// </summary>
        /// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
        public override bool IsDisposed
        {
            // This only becomes true through Dispose.
            get { return _isDisposed; }
        }

        #endregion Public Properties

        #region Internal Methods

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        internal void Dispose()
        {
            // Unregister from PresentationSource before marking this instance disposed.
            RemoveSource();
            _isDisposed = true;
        }

        #endregion Internal Methods
    }
}
