using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Core.Services;
using renlaVio.Bridge.DimensionTraceUtility.Views;
using Microsoft.Office.Interop.Outlook;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Waf.Applications;
using System.Waf.Applications.Services;

namespace renlaVio.Bridge.DimensionTraceUtility.ViewModels
{
    /// <summary>
    /// Non-shared creation gives each import its own instance, so the values read in the
    /// constructor belong to that instance alone.
    /// </summary>
    [Export(typeof(AboutViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AboutViewModel : ViewModelBase<IAboutView>
    {
        private string _productVersion;
        private string _productName;
        private string _license;
        private string _copyright;
        private readonly IMessageService _messageService;
        private readonly Infrastructure.Logging.ILogger _logger;

        [ImportingConstructor]
        public AboutViewModel(IAboutView view)
            : base(view)
        {
            _messageService = ServiceLocatorHelper.Instance.MessageService;
            _logger = ServiceLocatorHelper.Instance.Logger;
            // The values come from the entry executable's version resource, not from the assembly
            // that holds this class.
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            ProductVersion = fileVersionInfo.FileVersion;
            Copyright = fileVersionInfo.LegalCopyright;
            ProductName = fileVersionInfo.ProductName;
        }

        public string ProductVersion
        {
            get { return _productVersion; }
            set
            {
                _productVersion = value;
                RaisePropertyChanged(() => ProductVersion);
            }
        }

        internal void SendErrorLogs()
        {
            // The same folder is opened in the shell later if the mail item cannot be created.
            var folderPath = Path.Combine(Path.GetTempPath(), "renlaVioUtilityLog");
            var tempFolder = new DirectoryInfo(folderPath);
            if (!tempFolder.Exists)
            {
                _messageService.ShowError("There are no log files found", "Error");
                return;
            }
            // Ascending order puts the oldest files first: with files created in the order a to e,
            // the loop below copies a, b and c.
            var files = tempFolder.GetFiles().OrderBy(p => p.CreationTime);

            // This case covers a folder that exists but is empty, and it shows the same message as
            // a missing folder.
            if (files.Count() == 0)
            {
                _messageService.ShowError("There are no log files found", "Error");
                return;
            }

            // The mails directory under the helper's user application folder holds both the
            // per-send folders and their zips.
            var helper = new CommonApplicationDataFolderHelper("renlaVio", "raldaVo");
            var tempMails = Path.Combine(helper.UserApplicationFolderPath, "mails");
            if (!Directory.Exists(tempMails))
            {
                Directory.CreateDirectory(tempMails);
            }
            var tempMailPath = Path.Combine(helper.UserApplicationFolderPath, "mails");
            if (!Directory.Exists(tempMailPath))
            {
                Directory.CreateDirectory(tempMailPath);
            }
            // The stamp has two-digit year, month, day, 24-hour hour, minutes and seconds, followed
            // by a unique suffix, so each send gets its own folder and zip path.
            var folderName = string.Format("{0}_{1}", DateTime.Now.ToString("yyMMddHHmmss"), Guid.NewGuid().ToString("N"));
            var zipedLogFolder = Path.Combine(tempMailPath, folderName);
            if (!Directory.Exists(zipedLogFolder))
            {
                Directory.CreateDirectory(zipedLogFolder);
            }
            // If fewer than three files exist, all of them are copied.
            int noOfFilestoPick = 3;
            int fileCount = 0;
            foreach (FileInfo f in files)
            {
                if (fileCount >= noOfFilestoPick)
                {
                    break;
                }
                // File.Copy without overwrite throws if the target exists, so the copies rely on
                // the per-send folder being new.
                File.Copy(f.FullName, Path.Combine(zipedLogFolder, f.Name));
                fileCount++;
            }
            var zipPath = Path.Combine(tempMailPath, string.Format("{0}.zip", folderName));
            // The zip is written beside the folder in mails rather than inside the folder being
            // zipped, and the copied files are left on disk.
            ZipFile.CreateFromDirectory(zipedLogFolder, zipPath);

            try
            {
                // Any failure here or in a later mail step, such as the class not being
                // registered, falls through to the catch block.
                var outlookAppType = Marshal.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));
                var outlookApp = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(outlookAppType);

                var oMsg = (Microsoft.Office.Interop.Outlook._MailItem)((dynamic)outlookApp).CreateItem(OlItemType.olMailItem);
                oMsg.BodyFormat = OlBodyFormat.olFormatPlain;
                oMsg.Subject = "Dimension Trace Utility Log Files";
                // olByValue attaches a copy of the zip file to the message.
                oMsg.Attachments.Add(zipPath, OlAttachmentType.olByValue);
                // Display(false) shows the mail non-modally with no recipient set, so the method
                // returns without waiting for the user to send.
                oMsg.Display(false);
            }
            catch (System.Exception el)
            {
                _logger.LogError(el);
                // The log folder is opened, not the zip, so the user can attach files by hand.
                Process.Start(new ProcessStartInfo { FileName = folderPath, UseShellExecute = true, Verb = "open" });
                try
                {
                    // This call has its own try so that a failed mailto launch still reaches the
                    // error message below.
                    Process.Start("mailto:?subject=Dimension Trace Utility Files&body=");
                }
                catch (System.Exception e)
                {
                    _logger.LogError(e);
                }
                _messageService.ShowError("An error occured when starting outlook.", "Error");
            }
        }

        public string ProductName
        {
            get { return _productName; }
            set
            {
                _productName = value;
                RaisePropertyChanged(() => ProductName);
            }
        }

        public string License
        {
            get { return _license; }
            set
            {
                _license = value;
                RaisePropertyChanged(() => License);
            }
        }

        public string Copyright
        {
            get { return _copyright; }
            set
            {
                _copyright = value;
                RaisePropertyChanged(() => Copyright);
            }
        }
    }
}
