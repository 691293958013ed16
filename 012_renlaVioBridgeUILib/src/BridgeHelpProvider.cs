/*
 * Defines an F1-bound routed command for every FrameworkElement and, when it runs, opens a help
 * PDF through the shell. The static constructor registers a class-level command binding, so the
 * handler applies to all FrameworkElement instances once this class has been touched, for example
 * when XAML reads BridgeHelpCommand or KeywordProperty. CanExecute always reports true. Executed
 * picks a guide from the namespace of the main window's type.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace renlaVio.Bridge.UILib
{
    public static class BridgeHelpProvider
    {
        /// <summary>
        /// Owner type FrameworkElement and the F1 gesture let the key route from whichever element
        /// has focus.
        /// </summary>
        public static RoutedCommand BridgeHelpCommand = new RoutedCommand("BridgeHelpCommand", typeof(FrameworkElement),
            new InputGestureCollection { new KeyGesture(Key.F1) });

        public static readonly DependencyProperty KeywordProperty =
            DependencyProperty.RegisterAttached(
                "Keyword",
                typeof(string),
                typeof(BridgeHelpProvider));

        static BridgeHelpProvider()
        {
            CommandManager.RegisterClassCommandBinding(
                typeof(FrameworkElement),
                new CommandBinding(BridgeHelpCommand, Executed, CanExecute));
        }

        public static string GetKeyword(DependencyObject d)
        {
            return (string)d.GetValue(KeywordProperty);
        }

        public static void SetKeyword(DependencyObject d, string value)
        {
            d.SetValue(KeywordProperty, value);
        }

        private static void CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        private static void Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Only a main window whose type lies in that namespace gets the utility guide; any
            // other namespace gets the general user guide.
            if (Application.Current.MainWindow.GetType().Namespace == "renlaVio.Bridge.DimensionTraceUtility")
            {
                Process.Start("http://help.example/wp-content/uploads/DimensionTraceUtility.pdf");
            }
            else
            {
                Process.Start("http://help.example/wp-content/uploads/BridgeUserGuide.pdf");
            }
        }
    }
}
