/*
 * Builds notification-server URLs and asks that server whether a software update or an
 * announcement is waiting, and packs recent log files into a zip attached to a new mail. The
 * request parameters come from the entry assembly's file version, the license site id, the
 * database connection settings and the dates the user last saw the newsletter and the notification
 * window. IsSoftwareUpdateAvailable and IsNotificationAvailable both go through
 * SubmitNotificationQueryRequest, which hands the URL to the server communication helper and
 * passes back its return code and response text. GetNotificationUrl builds the same parameters for
 * the display page instead of the query page. SendErrorLog copies the newest temp logs into a
 * time-stamped folder, zips that folder and opens a mail with the zip attached, or falls back to
 * the shell when creating the mail throws.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Waf.Applications.Services;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Infrastructure;
using renlaVio.Bridge.Infrastructure.Logging;
using renlaVio.Bridge.Infrastructure.Settings;
using Microsoft.Office.Interop.Outlook;
using CommonServiceLocator;

namespace renlaVio.Bridge.Core.Services
{
    /// <summary>
    /// Exported as INotificationService with a shared creation policy, so every importer from the
    /// same container gets one instance.
    /// </summary>
    [Export(typeof(INotificationService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class NotificationService : INotificationService
    {
        #region Fields
        private readonly ILogger _logger;

        private readonly IBridgeSettings _bridgeSettings;

        private readonly SbLicenseManager _licenseManager;

        private readonly IRenlaVioServerCommunicationHelper _serverAgent;

        private readonly IMessageService _messageService;
        #endregion

        #region Const

        private const string ServerUrl = "http://updates.example/Bridge/";
        #endregion

        #region Constructor
        /// <summary>
        /// The importing constructor takes no parameters and pulls every collaborator from
        /// ServiceLocatorHelper and ServiceLocator, so both must be set up before the container
        /// creates this part.
        /// </summary>
        [ImportingConstructor]
        public NotificationService()
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _licenseManager = ServiceLocatorHelper.Instance.LicenseManager;
            _bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;
            _serverAgent = ServiceLocator.Current.GetInstance<IRenlaVioServerCommunicationHelper>();
            _logger = ServiceLocatorHelper.Instance.Logger;
        }
        #endregion

        /// <summary>
        /// Returns the display-page URL with the same parameters that
        /// SubmitNotificationQueryRequest sends, but without the Skip flag.
        /// </summary>
        public string GetNotificationUrl()
        {
            var assemblyVs = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            // Each of the four version parts is padded to at least two digits and then
            // concatenated, so file major 3, file minor 2, product build 5 and product private 17
            // give "03020517".
            var version = string.Format("{0}{1}{2}{3}",
                assemblyVs.FileMajorPart.ToString("D2"),
                assemblyVs.FileMinorPart.ToString("D2"),
                assemblyVs.ProductBuildPart.ToString("D2"),
                assemblyVs.ProductPrivatePart.ToString("D2"));
            var computerId = _licenseManager.SiteId;
            // The Server parameter is 1 when the connection info reports ServerUsed, otherwise 0.
            var server = _bridgeSettings.GetDbConnectionInfo(true).ServerUsed ? 1 : 0;
            // "000000" stands for never displayed; a recorded date is written as six digits, as
            // month, day and two-digit year.
            var newsDate = "000000";
            if (_bridgeSettings.User.NewsLetterDisplayedOn.HasValue)
            {
                newsDate = _bridgeSettings.User.NewsLetterDisplayedOn.Value.ToString("MMddyy");
            }
            var notificationDate = "000000";
            if (_bridgeSettings.User.NotificationWindowDisplayedOn.HasValue)
            {
                notificationDate = _bridgeSettings.User.NotificationWindowDisplayedOn.Value.ToString("MMddyy");
            }

            var request = string.Format("NotifyDisplay.php?ComputerID={0}&Version={1}&LastNews={2}&LastNotify={3}&Server={4}",
                computerId, version, newsDate, notificationDate, server);
            return ServerUrl + request;
        }

        /// <summary>
        /// Queries with forceUpdate set, so the request carries Skip=V. The result is true only
        /// when the return code is 1 and the response starts with NOTIFY in any case and contains
        /// "vers" anywhere, also in any case.
        /// </summary>
        public bool IsSoftwareUpdateAvailable()
        {

            string response;
            var returnCode = SubmitNotificationQueryRequest(out response, true);

            if (returnCode == 1)
            {
                // Each check stops at the first false, so a null or empty response never reaches
                // StartsWith.
                var isValidMessage = !string.IsNullOrEmpty(response) && response.StartsWith("NOTIFY", StringComparison.InvariantCultureIgnoreCase) &&
                                     response.Length >= 6;

                if (isValidMessage)
                {
                    if (response.ToLowerInvariant().Contains("vers"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Queries without Skip=V, and also accepts "announcement" in the response. Here the NOTIFY
        /// prefix is compared case-sensitively, so a response such as "notify vers" returns true
        /// from IsSoftwareUpdateAvailable but false from this method.
        /// </summary>
        public bool IsNotificationAvailable()
        {

            string response;
            var returnCode = SubmitNotificationQueryRequest(out response);

            if (returnCode == 1)
            {
                var isValidMessage = !string.IsNullOrEmpty(response) && response.StartsWith("NOTIFY") && response.Length >= 6;

                if (isValidMessage)
                {
                    if (response.ToLowerInvariant().Contains("vers") || response.ToLowerInvariant().Contains("announcement"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Method to submit the query to the server to see if there is a new user message
        /// </summary>
        /// <param name="response">[out] The message from the server</param>
        /// <returns>0 = No message - 1 = Message</returns>
        private int SubmitNotificationQueryRequest(out string response, bool forceUpdate = false)
        {
            // Build the query to the server, passing the sever, the date of the last displayed
            // news and last displayed notification window
            var assemblyVs = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            // These values are built in the same way as in GetNotificationUrl; only the target
            // page and the optional Skip parameter differ.
            var version = string.Format("{0}{1}{2}{3}",
                assemblyVs.FileMajorPart.ToString("D2"),
                assemblyVs.FileMinorPart.ToString("D2"),
                assemblyVs.ProductBuildPart.ToString("D2"),
                assemblyVs.ProductPrivatePart.ToString("D2"));
            var computerId = _licenseManager.SiteId;
            var server = _bridgeSettings.GetDbConnectionInfo(true).ServerUsed ? 1 : 0;
            var newsDate = "000000";
            if (_bridgeSettings.User.NewsLetterDisplayedOn.HasValue)
            {
                newsDate = _bridgeSettings.User.NewsLetterDisplayedOn.Value.ToString("MMddyy");
            }
            var notificationDate = "000000";
            if (_bridgeSettings.User.NotificationWindowDisplayedOn.HasValue)
            {
                notificationDate = _bridgeSettings.User.NotificationWindowDisplayedOn.Value.ToString("MMddyy");
            }

            var request = string.Format("NotifyQuery.php?ComputerID={0}&Version={1}&LastNews={2}&LastNotify={3}&Server={4}",
                                        computerId, version, newsDate, notificationDate, server);
            if (forceUpdate)
            {
                // Appended only for the update check in IsSoftwareUpdateAvailable.
                request += "&Skip=V";
            }
            var url = ServerUrl + request;

            // Call the server (Dont retry, we will ping on on the next start)
            return _serverAgent.CallNotificationServer(url, out response);
        }

        /// <summary>
        /// Method to send the error log to devTeam
        /// </summary>
        public void SendErrorLog()
        {
            // Logs are read from this folder under the user's temp path. When the folder is
            // missing or holds no files, an error is shown and nothing is created.
            string tempPath = Path.Combine(Path.GetTempPath(), "raldaVoLog");
            var dir = new DirectoryInfo(tempPath);
            if (!dir.Exists)
            {
                _messageService.ShowError("There are no log files found", "Error");
                return;
            }

            // get all the tmp log files, newest first
            var files = dir.GetFiles().OrderByDescending(p => p.CreationTime);
            if (files.Count() == 0)
            {
                _messageService.ShowError("There are no log files found", "Error");
                return;
            }

            // The "mails" folder under the common application data folder holds each time-stamped
            // copy folder and its zip.
            CommonApplicationDataFolderHelper commonDataFolderFolder = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");
            // Copy all the files to a temporery folder to keep the name consistans
            var dataBridgePath = Path.Combine(commonDataFolderFolder.AppDataFolderPath, "mails");
            if (!Directory.Exists(dataBridgePath))
            {
                Directory.CreateDirectory(dataBridgePath);
            }
            var finalAttchmentPath = Path.Combine(commonDataFolderFolder.AppDataFolderPath, "mails");
            if (!Directory.Exists(finalAttchmentPath))
            {
                Directory.CreateDirectory(finalAttchmentPath);
            }

            // Generate a time based name for the inner attachment folder
            var mailFolder = string.Format("{0}", DateTime.Now.ToString("yyMMddHHmmss"));

            var curDirPath = Path.Combine(finalAttchmentPath, mailFolder);
            if (!Directory.Exists(curDirPath))
            {
                Directory.CreateDirectory(curDirPath);
            }

            // we copy only last 3 log files
            int toalCopyFiles = 3;
            int totalCopied = 0;
            foreach (var fileInfo in files)
            {
                // Copying stops after three files; when there are fewer, all of them are copied.
                if (totalCopied >= toalCopyFiles)
                    break;

                File.Copy(fileInfo.FullName, Path.Combine(curDirPath, fileInfo.Name));
                totalCopied++;
            }

            // The zip is written into "mails" next to the folder it is made from, not inside it,
            // so the archive never lands in the directory being zipped.
            var zipPath = Path.Combine(finalAttchmentPath, string.Format("{0}.zip", mailFolder));

            // start zip the file
            ZipFile.CreateFromDirectory(curDirPath, zipPath);


            // construct the mail
            try
            {
                //Create Microsoft Outlook Application Object
                var oApp = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));

                //Create MailItem
                MailItem email = oApp.CreateItem(OlItemType.olMailItem);


                //Format the email body
                email.BodyFormat = OlBodyFormat.olFormatPlain;
                // The mail gets only a subject and the attachment; the recipient is left empty for
                // the user to fill in.
                email.Subject = "BRIDGE Log Files";

                //Attach the file:
                email.Attachments.Add(zipPath, OlAttachmentType.olByValue, Type.Missing, Type.Missing);

                //Call the client (in this case, Outlook) to display the email for the user to approve sending
                email.Display(false);
            }
            catch (System.Exception sendEx)
            {
                // If any step of building or showing the mail throws, the exception is logged and
                // the shell opens the temp log folder itself, not the zip. It then tries a mailto
                // link with only a subject; a failure there is only logged. The error message is
                // shown in both cases.
                _logger.LogError(sendEx);
                // try to open default title program
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = tempPath;
                psi.UseShellExecute = true;
                psi.Verb = "open";
                Process.Start(psi);
                try
                {
                    Process.Start(string.Format("mailto:?subject=BRIDGE Log Files&body="));
                }
                catch (System.Exception exp)
                {
                    _logger.LogError(exp);
                }
                
                // show message to user
                _messageService.ShowError("An error occured when starting outlook.", "Error");
            }
        }
    }
}
