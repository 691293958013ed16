using System.Windows;

namespace Sage.Wpf
{
    /// <summary>
    /// Helpers for view models that need to talk to the user.
    /// </summary>
    public static class ViewModelUtilities
    {
        /// <summary>
        /// Shows a message box modal to the window holding <paramref name="dependencyObject"/>;
        /// without one (or when it is in no window) the application's main window is the owner.
        /// </summary>
        public static MessageBoxResult ShowParentedMessageBox(DependencyObject dependencyObject, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            Window owner = dependencyObject == null ? null : Window.GetWindow(dependencyObject);
            if (owner == null && Application.Current != null)
            {
                owner = Application.Current.MainWindow;
            }

            return owner == null
                ? MessageBox.Show(messageBoxText, caption, button, image)
                : MessageBox.Show(owner, messageBoxText, caption, button, image);
        }
    }
}
