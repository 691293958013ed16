/*
 * Opens help topics and product webpages in the default browser. A help URI is built from the
 * server, language, the build's major_minor version, the topic and an analytics query. Setting
 * EST_USE_HELP_STAGING_SERVER to TRUE (any case) or 1 switches to the staging server. With no
 * network, or when uselocalhelp.txt exists in the roaming preferences folder, the URI points to a
 * local copy instead, unzipped from the bundled archive on first use if the user agrees. Webpage
 * URIs come from EstimatingWebpageHelper, and a failed lookup is shown in a dialog with no browser
 * opened.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using Sage.Configuration;
using DorriVia.Messaging;
using DorriVia.Messaging.Help;
using Sage.IO;
using Sage.WebHelp;
using Sage;
using Sage.UserInteraction.Progress.ComCallableWrappers;

namespace DorriVia.WebHelp
{
    public static class EstimatingWebHelp
    {
        public static void InvokeUsingHelp()
        {
            //method stub for direct invoke of Using Estimating Help Guide topic
            InvokeHelpByTopicUri("hid_help_using");
        }
        public static void InvokeHelpByTopicId(int topicId)
        {
            // Invariant culture keeps the digits unlocalized, so topic 1234 becomes cshid=1234.
            WebHelpInvoker.InvokeWebBrowser(BuildHelpUri(topicId.ToString(CultureInfo.InvariantCulture)));
        }

        public static void InvokeHelpByTopicUri(string topic)
        {
            WebHelpInvoker.InvokeWebBrowser(BuildHelpUri(topic));
        }

        public static void InvokeEstimatingWebpage(EstimatingWebpage webpage)
        {
            // Stays null if the lookup throws or finds no entry, and then nothing is opened.
            Uri uri = null;

            try
            {
                if (webpage == EstimatingWebpage.ReleaseNotes)
                {
                    // Release notes are built from the version rather than read from the webpage
                    // list; build 12.3 gives a 12_3SQL path segment.
                    uri = new Uri($"{WebHelpProjects.EstimatingWebHelpDocsServer}/{BuildEnvironmentInfo.StampedBuildVersion.Major.ToString(CultureInfo.InvariantCulture)}_{BuildEnvironmentInfo.StampedBuildVersion.Minor.ToString(CultureInfo.InvariantCulture)}SQL{WebHelpProjects.EstimatingWebHelpCoreReleaseNotesPath}?{WebHelpProjects.EstimatingWebHelpAnalytics}");
                }
                else
                {
                    uri = EstimatingWebpageHelper.GetUri(webpage);
                }
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                HelpFileTaskDialog.ShowWebpageUriFailed(null, ex.Message);
            }
            if (uri != null)
            {
                WebHelpInvoker.InvokeWebBrowser(uri);
            }
        }
        public static void InvokeEstimatingWebpage(EstimatingWebpage webpage, string data)
        {
            // Empty data falls back to the plain overload, which keeps the release-notes special
            // case.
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
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                HelpFileTaskDialog.ShowWebpageUriFailed(null, ex.Message);
            }
            if (uri != null)
            {
                // The data goes in after company= as given; it is not escaped here.
                var relativeUri = new Uri("?fname=&lname=&company=" + data, UriKind.Relative);
                // A relative reference that is only a query keeps the base path and replaces its
                // query.
                uri = new Uri(uri, relativeUri);
                WebHelpInvoker.InvokeWebBrowser(uri);
            }
        }
        private static Uri BuildHelpUri(string topic)
        {
            var environment = WebHelpProjects.EstimatingWebHelpProductionServer;
            var stagingSetting = Environment.GetEnvironmentVariable("EST_USE_HELP_STAGING_SERVER");
            // Any other value, or an unset variable, keeps the production server.
            if (0 == string.Compare(stagingSetting, "TRUE", StringComparison.OrdinalIgnoreCase) || stagingSetting == "1")
            {
                environment = WebHelpProjects.EstimatingWebHelpStagingServer;
            }
            var language = WebHelpProjects.EstimatingWebHelpLanguageEnglish;
            var product = WebHelpProjects.EstimatingWebHelpAnalytics;
            // Build 12.3 with topic hid_help_using gives
            // {server}/{language}/12_3/index.htm#cshid=hid_help_using?{analytics}.
            var result = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}_{3}/index.htm#cshid={4}?{5}", environment, language, BuildEnvironmentInfo.StampedBuildVersion.Major.ToString(CultureInfo.InvariantCulture), BuildEnvironmentInfo.StampedBuildVersion.Minor.ToString(CultureInfo.InvariantCulture), topic, product);

            //if (offline mode) adapt result to be relative to local folder
            if (!NetworkInterface.GetIsNetworkAvailable() || File.Exists(Path.Combine(LibraryManager.UserPreferencesRoamingDirectory, "uselocalhelp.txt")))
            {
                // The local layout is Help/<major>_<minor> under the application data folder, for
                // example Help/12_3.
                var helpRootFolder = Path.Combine(LibraryManager.DorriViaApplicationDataDirectory, "Help");
                PathUtils.AddTrailingSeparator(ref helpRootFolder);
                var helpFolder = string.Format(CultureInfo.InvariantCulture, "{0}{1}_{2}", helpRootFolder, BuildEnvironmentInfo.StampedBuildVersion.Major.ToString(CultureInfo.InvariantCulture), BuildEnvironmentInfo.StampedBuildVersion.Minor.ToString(CultureInfo.InvariantCulture));

                if (!Directory.Exists(helpFolder))
                {
                    // GetDirectoryName strips the version folder, so the archive is unzipped into
                    // the Help root.
                    UnZipHelpFiles(Path.GetDirectoryName(helpFolder));
                }

                // Without the trailing separator, index.htm would not be joined onto the folder in
                // the URI.
                PathUtils.AddTrailingSeparator(ref helpFolder);
                var helpFolderUri = new Uri(helpFolder);
                // AbsoluteUri gives an escaped file URI; the local form carries no analytics
                // query.
                result = string.Format(CultureInfo.InvariantCulture, "{0}index.htm#cshid={1}", helpFolderUri.AbsoluteUri, topic);
            }
            return new Uri(result);
        }
        private static void UnZipHelpFiles(string targetPath)
        {
            var helpFileToExtract = Path.Combine(LibraryManager.ProductBinariesDirectory, "Help\\Help.zip");
            // A missing archive or a refused prompt returns quietly, and the caller still builds
            // the local URI.
            if (!File.Exists(helpFileToExtract)) { return; }

            if (!HelpFileTaskDialog.ShowInstallLocalHelp(null))
            {
                return;
            }

            // The using block disposes the marquee even if unzipping throws and CloseProgress is
            // skipped.
            using (ISageMarqueeProgress marquee = new SageMarqueeProgress())
            {
                marquee.ShowProgress(HelpFileStrings.InstallHelp_Title, HelpFileStrings.InstallHelp_Text, 0);
                UnzipHelper.UnzipToDirectory(helpFileToExtract, targetPath);
                marquee.CloseProgress();
            }
            return;
        }

    }
}
