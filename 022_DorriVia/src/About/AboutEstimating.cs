/*
 * Passes the product, customer and subscription details unchanged to
 * AboutDialogHelper.ShowAboutDialog, which displays the about dialog.
 */
using Sage.Wpf;

namespace DorriVia.About
{
	public static class AboutEstimating
	{
		public static void InvokeShowHelpAbout(
			string product,
			string customerName,
			string customerRegistration,
			bool isSubscription,
			string expirationDate)
		{
			AboutDialogHelper.ShowAboutDialog(product, customerName, customerRegistration, isSubscription, expirationDate);
		}
	}
}
