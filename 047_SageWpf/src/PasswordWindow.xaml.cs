/*
 * Modal prompt that collects a password. OK or Return copies the box's text into Password and
 * closes with a true dialog result, but only when that text is non-empty. The stop command closes
 * without setting a result, and the box takes keyboard focus once the window loads.
 */
using System.Windows;
using System.Windows.Input;

namespace Sage.Wpf
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PasswordWindow"/> class.
        /// </summary>
        public PasswordWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; private set; }

        #endregion

        #region Event Handlers

        private void CommandBindingStop_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Password is assigned before the check, so an empty entry is still stored even though
            // the window stays open.
            Password = PasswordTextBox.Password;
            if (!string.IsNullOrEmpty(Password))
            {
                this.DialogResult = true;
                Close();
            }
        }

        private void PasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Pressing Return reuses the OK logic; the handler ignores both arguments, so
                // passing null is harmless.
                BtnOK_Click(null, null);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PasswordTextBox.Focus();
        }

        #endregion
    }
}
