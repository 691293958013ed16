namespace Sage.Wpf; 

using System.Windows;

/// <summary>
/// Exposes a static version of Show via an interface for dependency injection purposes
/// </summary>
public interface IMessageBoxService {
	/// <summary>
	/// Displays a message box that has a message, title bar caption, button, and icon, and that accepts a default message box result and returns a result.
	/// </summary>
	/// <param name="messageBoxText">A System.String that specifies the text to display.</param>
	/// <param name="caption">A System.String that specifies the title bar caption to display.</param>
	/// <param name="button">A System.Windows.MessageBoxButton value that specifies
	/// which button or buttons to display.</param>
	/// <param name="image">A System.Windows.MessageBoxImage value that specifies the
	/// icon to display.</param>
	/// <returns>A System.Windows.MessageBoxResult value that specifies which message box
	/// button is clicked by the user.</returns>
	MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage image);
}
