using System.Windows;

namespace Sage.Wpf
{
    /// <summary>
    /// An implementation of <see cref="IMessageBoxService"/> that can parent message boxes to a <see cref="DependencyObject"/>.
    /// </summary>
    public sealed class MessageBoxService : IMessageBoxService
    {
        #region Fields
        /// <summary>
        /// Null means message boxes are parented to the application's main window rather than to
        /// the window holding this object.
        /// </summary>
        private readonly DependencyObject dependencyObject;
        #endregion Fields

        public MessageBoxService()
            : this(null)
        {
        }

        /// <summary>
        /// Creates a <see cref="MessageBoxService"/> instance that is used to interact with a user with modality optionally dependent on the <paramref name="dependencyObject"/>.
        /// </summary>
        /// <param name="dependencyObject">If provided this is used to determine the window to which any message boxes would be modal, otherwise the application's main window is used.</param>
        public MessageBoxService(DependencyObject dependencyObject)
        {
            this.dependencyObject = dependencyObject;
        }

        /// <inheritdoc/>
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            if (dependencyObject != null)
            {
                // Both branches make the same call; a null dependencyObject is passed through
                // unchanged.
                return ViewModelUtilities.ShowParentedMessageBox(dependencyObject, messageBoxText, caption, button, image);
            }
            else
            {
                return ViewModelUtilities.ShowParentedMessageBox(null, messageBoxText, caption, button, image);
            }
        }
    }
}
