#pragma warning disable CA1031 // Modify 'XXX' to catch a more specific exception or rethrow the exception.

[assembly: System.CLSCompliant(isCompliant: false)]

namespace DorriVia.AboutBox
{
	using System;
	using System.Globalization;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for AboutDialog.xaml
	/// </summary>
	public sealed partial class AboutDialog : Window
	{
		public AboutDialog(string product, string customerName, string customerRegistration, bool isSubscription, string expirationDate)
		{
			// Must run first, because it creates the infoTextBlock that the last line fills.
			InitializeComponent();

			// Compute version and copyright date from build information
			string version = string.Format(
				Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Major.ToString(CultureInfo.CurrentCulture) + "." +
				Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Minor.ToString(CultureInfo.CurrentCulture) + "." +
				Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Build.ToString(CultureInfo.CurrentCulture) + "." +
				Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Revision.ToString("D3", CultureInfo.CurrentCulture));

			DateTime buildDate = Sage.Configuration.BuildEnvironmentInfo.StampedBuildDate;

			string generalProductName = DorriVia.AboutBox.Resources.Strings.ProductName;
			string productName = generalProductName;

			// Reading MainWindow can throw, for example when called off the UI thread, so any
			// failure keeps the general resource name.
			try
			{
				if (Application.Current?.MainWindow != null)
				{
					productName = Application.Current.MainWindow.Title;
				}
			}
			catch (Exception)
			{
				productName = generalProductName;
			}

			StringBuilder copyrightText = new StringBuilder();
			copyrightText.AppendLine("Product: " + productName + " " + product);
			copyrightText.AppendLine("Version: " + version);
			copyrightText.AppendLine("© " + buildDate.Year.ToString(CultureInfo.CurrentCulture) + " " + DorriVia.AboutBox.Resources.Strings.CompanyName + " " + DorriVia.AboutBox.Resources.Strings.AllRightsReserved);
			copyrightText.AppendLine();

			// Get expiration date if specified
			if (isSubscription)
			{
				// The value is appended unchecked, so a null or empty date gives a bare label.
				copyrightText.AppendLine("License expiration date: " + expirationDate);
			}

			// Get customer name if specified
			if (!string.IsNullOrEmpty(customerName) && !string.IsNullOrEmpty(customerRegistration))
			{
				copyrightText.AppendLine("Licensed to: " + customerName + ", " + customerRegistration);
				copyrightText.AppendLine();
			}

			copyrightText.AppendLine(DorriVia.AboutBox.Resources.Strings.CopyrightNotice);

			infoTextBlock.Text = copyrightText.ToString();
		}
	}
}
