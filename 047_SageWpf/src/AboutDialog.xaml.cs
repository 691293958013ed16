using System;
using System.Globalization;
using System.Text;

namespace Sage.Wpf
	{
	/// <summary>
	/// Interaction logic for AboutDialog.xaml
	/// </summary>
	public sealed partial class AboutDialog 
		{
		#region Construction

		public AboutDialog( string product, string customerName, string customerRegistration, bool isSubscription, string expirationDate )
			{
			// This creates infoTextBlock, so it must run before the text is assigned at the end.
			InitializeComponent();

			// Get the application display name.
			string version = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}.{3}", Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Major,
				Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Minor, Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Build, Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Revision.ToString("D3", System.Globalization.CultureInfo.CurrentCulture));

			DateTime buildDate = Sage.Configuration.BuildEnvironmentInfo.StampedBuildDate;
			string productName = Strings.ProductName;

			try
				{
				if (System.Windows.Application.Current?.MainWindow != null)
					{
					productName = System.Windows.Application.Current.MainWindow.Title;
					}
				}
			catch (Exception)
				{
				// Just catch every exception and fallback on Strings.Product
				productName = Strings.ProductName;
				}

			var info = new StringBuilder();
			info.AppendLine("Product: " + productName + " " + product);
			info.AppendLine("Version: " + version);
			info.AppendLine("© " + buildDate.Year.ToString(CultureInfo.CurrentCulture) + " " + Strings.CompanyName + " " + Strings.AllRightsReserved );
			info.AppendLine();

			if (isSubscription)
				{
				info.AppendLine("License expiration date: " + expirationDate);
				}
		
			// The licensee line appears only when both name and registration are non-empty.
			if (!string.IsNullOrEmpty(customerName) && !string.IsNullOrEmpty(customerRegistration))
				{
				info.AppendLine("Licensed to: " + customerName + ", " + customerRegistration);
				info.AppendLine();
				}
			
			info.AppendLine(Strings.CopyrightNotice);

			infoTextBlock.Text = info.ToString();
			}
		#endregion
    	}
	}
