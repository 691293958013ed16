/*
 * Builds help and webpage addresses and passes them to WebHelpInvoker.InvokeWebBrowser. Topic help
 * goes through BuildHelpUri, which formats an online address from the server, language, build
 * major and minor version and topic. It switches to a local file address under the application
 * data Help folder when no network is available or a marker file exists, unpacking the bundled zip
 * first if the versioned folder is missing. Webpages get their address from
 * EstimatingWebpageHelper, except release notes, which are formatted here. If building the address
 * fails, a dialog is shown and no browser opens.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using Sage.Configuration;
using Sage.IO;
using Sage.Messaging;
using Sage.UserInteraction.Progress.ComCallableWrappers;

#endregion

namespace Sage.WebHelp
{
  [SuppressMessage("Microsoft.Maintainability", "CA1062:Validatearguments")]

  public static class EstimatingWebHelp
  {
    public static void InvokeUsingHelp()
    {
      InvokeHelpByTopicUri("hid_help_using");
    }
    public static void InvokeHelpByTopicId(int topicId)
    {
      // The invariant culture keeps the topic number as plain digits, so 1234 becomes "1234" on
      // any locale.
      Uri uri = BuildHelpUri(topicId.ToString(CultureInfo.InvariantCulture));
      WebHelpInvoker.InvokeWebBrowser(uri);
    }

    public static void InvokeHelpByTopicUri(string topic)
    {
      Uri uri = BuildHelpUri(topic);
      WebHelpInvoker.InvokeWebBrowser(uri);
    }

    public static void InvokeEstimatingWebpage(EstimatingWebpage webpage)
    {
      Uri uri = null;
      try
      {
        // Handle special case outside of routine that knows about webpage types
        if (EstimatingWebpage.ReleaseNotes == webpage)
        {
          // For build 18.1 this gives "{docs server}/18_1SQL{release notes path}?{analytics}".
          string requestUri = string.Format(CultureInfo.InvariantCulture, "{0}/{1}_{2}SQL{3}?{4}",
            WebHelpProjects.EstimatingWebHelpDocsServer,
            Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Major.ToString(CultureInfo.InvariantCulture),
            Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Minor.ToString(CultureInfo.InvariantCulture),
            WebHelpProjects.EstimatingWebHelpCoreReleaseNotesPath,
            WebHelpProjects.EstimatingWebHelpAnalytics);
          uri = new Uri(requestUri);
        }
        else
        {
          uri = EstimatingWebpageHelper.GetUri(webpage);
        }
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        // The address stays null, so the check below skips opening the browser.
        HelpFileTaskDialog.ShowWebpageUriFailed(null, e.Message);
      }

      if (uri != null)
      {
        WebHelpInvoker.InvokeWebBrowser(uri);
      }
    }

    public static void InvokeEstimatingWebpage(EstimatingWebpage webpage, string data)
    {
      // Null or empty data falls back to the one-argument overload, which also handles release
      // notes; with data, every page, release notes included, goes through
      // EstimatingWebpageHelper.
      if (string.IsNullOrEmpty(data))
      {
        InvokeEstimatingWebpage(webpage);
        return;
      }

      Uri uri = null;
      try
      {
        uri = EstimatingWebpageHelper.GetUri(webpage);
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        HelpFileTaskDialog.ShowWebpageUriFailed(null, e.Message);
      }

      if (uri != null)
      {
        // Use relative URI to allow for input params
        Uri uriRelative = new Uri("?fname=&lname=&company=" + data, UriKind.Relative);
        uri = new Uri(uri, uriRelative);
        WebHelpInvoker.InvokeWebBrowser(uri);
      }
    }

    private static Uri BuildHelpUri(string topic)
    {
      string webHelpServer = WebHelpProjects.EstimatingWebHelpProductionServer;
      // Staging is used only when the variable is "TRUE" in any case or exactly "1"; an unset
      // variable returns null and keeps production.
      string useHelpStagingServer = Environment.GetEnvironmentVariable("EST_USE_HELP_STAGING_SERVER");
      if ((string.Compare(useHelpStagingServer, "TRUE", StringComparison.OrdinalIgnoreCase) == 0) ||
        (useHelpStagingServer == "1"))
      {
        webHelpServer = WebHelpProjects.EstimatingWebHelpStagingServer;
      }

      string webHelpLanguage = WebHelpProjects.EstimatingWebHelpLanguageEnglish;
      string webHelpAnalytics = WebHelpProjects.EstimatingWebHelpAnalytics;
      // For build 18.1 and topic "hid_help_using" this gives
      // "{server}/{language}/18_1/index.htm#cshid=hid_help_using?{analytics}".
      string requestUri = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}_{3}/index.htm#cshid={4}?{5}",
        webHelpServer, webHelpLanguage,
        Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Major.ToString(CultureInfo.InvariantCulture),
        Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Minor.ToString(CultureInfo.InvariantCulture),
        topic, webHelpAnalytics);

      // we really want to check that we can open the first url, that's harder so all we do is check whether we have connectivity
      // This check is not valid in a Terminal Services scenario
      // A uselocalhelp.txt file in the user preferences folder will force local help
      if (!NetworkInterface.GetIsNetworkAvailable() ||
          File.Exists(Path.Combine(LibraryManager.UserPreferencesRoamingDirectory, "uselocalhelp.txt")))
      {
        string helpFullPath = Path.Combine(LibraryManager.DorriViaApplicationDataDirectory, "Help");
        PathUtils.AddTrailingSeparator(ref helpFullPath);
        string updatedHelpPath = string.Format(CultureInfo.InvariantCulture, "{0}{1}_{2}", helpFullPath,
          Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Major.
          ToString(CultureInfo.InvariantCulture),
          Sage.Configuration.BuildEnvironmentInfo.StampedBuildVersion.Minor.
          ToString(CultureInfo.InvariantCulture));
        if (!Directory.Exists(updatedHelpPath))
        {
          // The parent of the versioned folder, the Help folder itself, is passed as the unzip
          // target; if the zip is missing or the user declines, the folder stays absent and the
          // address below still points at it.
          UnZipHelpFiles(Path.GetDirectoryName(updatedHelpPath));
        }

        // Without the trailing separator "index.htm" would be joined onto the version folder name
        // instead of placed inside it; the local address carries no analytics query.
        PathUtils.AddTrailingSeparator(ref updatedHelpPath);
        Uri target = new Uri(updatedHelpPath);
        requestUri = string.Format(CultureInfo.InvariantCulture, "{0}index.htm#cshid={1}", target.AbsoluteUri, topic);
      }
      return (new Uri(requestUri));
    }

    private static void UnZipHelpFiles(string targetPath)
    {
      const string helpFilePath = @"Help\Help.zip";
      string helpZipFile = Path.Combine(LibraryManager.ProductBinariesDirectory, helpFilePath);

      // With no bundled archive the user is not prompted and nothing is extracted.
      if (!File.Exists(helpZipFile))
        return;
      if (HelpFileTaskDialog.ShowInstallLocalHelp(null))
      {
        using (ISageMarqueeProgress progress = new SageMarqueeProgress())
        {
          // The unzip runs on this thread while the marquee shows; if it throws, CloseProgress is
          // skipped but the using block still disposes the progress window.
          progress.ShowProgress(HelpFileStrings.InstallHelp_Title, HelpFileStrings.InstallHelp_Text, 0);
          UnzipHelper.UnzipToDirectory(helpZipFile, targetPath);
          progress.CloseProgress();
        }
      }
    }
  }
}
