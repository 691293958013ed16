namespace Sage.Wpf
    {
    /// <summary>
    /// Provides helper classes and methods for displaying the "About" dialog.
    /// </summary>
    public static class AboutDialogHelper
        {
        /// <summary>
        /// Displays the "About..." dialog with the specified parameters.
        /// </summary>
        /// <param name="product">The product descriptor to display.</param>
        /// <param name="customerName">The customer's name to display.</param>
        /// <param name="customerRegistration">The customer's registration code to display.</param>
        /// <param name="isSubscription">Whether the license is based on a subscription or not.</param>
        /// <param name="expirationDate">The expiration date for the subscription-based license.</param>
        public static void ShowAboutDialog(string product, string customerName, string customerRegistration, bool isSubscription, string expirationDate)
            {
            // Arguments pass through unchanged. Formatting and the empty checks happen in
            // AboutDialog.
            var window = new AboutDialog(product, customerName, customerRegistration, isSubscription, expirationDate);
            // ShowDialog is modal and returns only after the dialog closes. Its result is ignored.
            window.ShowDialog();
            }
        }
    }
