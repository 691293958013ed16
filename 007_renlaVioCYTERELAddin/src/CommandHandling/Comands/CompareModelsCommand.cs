/*
 * Replaces the current Navisworks document with another model file and carries the add-in's
 * takeoff data across. Execute guides the user through three dialogs in turn: an instruction form,
 * a file picker opened in the current file's folder, and a yes/no confirmation. Only when all
 * three are accepted does SubstituteModel export the bridge context's data, save the current file,
 * and open the chosen one through the automation API. If the chosen file passes the takeoff and
 * version checks, the data is imported and saved under the original path, the original file is
 * kept under a timestamped name, and the chosen file is deleted. If it fails, the original file is
 * reopened.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Automation;
using renlaVio.CYTEREL.Addin.Forms;
using renlaVio.CYTEREL.Addin.IPC;
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.CYTEREL.Addin.Utils;
using renlaVio.Shared.Utils;
using System;
using System.IO;
using System.Windows.Forms;

namespace renlaVio.CYTEREL.Addin.CommandHandling.Comands
{
    class CompareModelsCommand : IControlCommand
    {
        private bool isEnabled;
        private bool isChecked;

        public CompareModelsCommand()
        {
            this.isChecked = false;
        }

        public event Action<object> CommandExecuting;
        public event Action<object> CommandExecuted;
        public event Action<object> EnabledChanged;
        public event Action<object> CheckedChanged;

        public bool IsEnabled
        {
            get
            {
                // Unlike the panel commands, this does not need the panel to be visible. It does
                // need the current document name to be in a saved file format, and it is
                // recomputed on each read.
                this.isEnabled = FilePathHelper.IsSavedFileFormat(ControlCommandHelper.CurrentNWDocFileName) && ControlCommandHelper.IsTakeoffSetup && BridgeProjectContext.Instance.NotSetVersionOrMatch() && BridgeProjectContext.Instance.NotDuplicatedObjects;
                return isEnabled;
            }
            set
            {
                if (this.EnabledChanged != null)
                {
                    EnabledChanged(this.TargetObject);
                }
                this.isEnabled = value;
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
                if (this.CheckedChanged != null)
                {
                    CheckedChanged(this.TargetObject);
                }
            }
        }

        public bool Execute()
        {
            var mainWindow = Autodesk.Navisworks.Api.Application.Gui.MainWindow;
            // Captured before any dialog opens, because this path is where the merged result is
            // saved once the chosen file has replaced the open document.
            var oldFileName = ControlCommandHelper.CurrentNWDocFileName;
            var directory = Path.GetDirectoryName(oldFileName);


            var handler = this.TargetObject as BridgeProjectContext;
            if (this.CommandExecuting != null)
            {
                this.CommandExecuting(handler);
            }

            var messageFrm = new CompareModelsInfoMessage(Resources.CompareModelsHeader, Resources.CompareModelsInstructions);
            if (messageFrm.ShowDialog(mainWindow) == DialogResult.OK)
            {
                OpenFileDialog openFileDlg = new OpenFileDialog
                {
                    InitialDirectory = directory,
                    Filter = Resources.FileFilter
                };

                // Cancelling any of the three dialogs skips the substitution, but both command
                // events still fire and Execute returns true.
                if (openFileDlg.ShowDialog(mainWindow) == DialogResult.OK)
                {
                    var message = string.Format(Resources.CompareModelsMsg, Path.GetFileName(oldFileName), Path.GetFileName(openFileDlg.FileName));

					if (DialogResult.Yes == MessageBox.Show(mainWindow, message, Resources.CompareModelsHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        SubstituteModel(oldFileName, directory, openFileDlg);
                    }
                }
            }

            if (this.CommandExecuted != null)
            {
                this.CommandExecuted(handler);
            }

            return true;
        }

        public object TargetObject => BridgeProjectContext.Instance;

        public string DisplayName => Resources.CompareModels;

        private void SubstituteModel(string oldName, string directory, OpenFileDialog openFileDlg)
        {
            var mainWindow = Autodesk.Navisworks.Api.Application.Gui.MainWindow;
            var handler = this.TargetObject as BridgeProjectContext;
            using (var nwAppAutomation = NavisworksApplication.GetRunningInstance())
            {
                // Exported before anything else is opened, while the original document is still
                // the active one.
                TransferData sourceData = handler.ExportData();

                // If the user declines to clear a read-only flag, SaveCurrentFile returns false
                // and nothing is opened, renamed or deleted.
                if (SaveCurrentFile(oldName))
                {
                    nwAppAutomation.OpenFile(openFileDlg.FileName);

                    if (ControlCommandHelper.IsTakeoffSetup && handler.NotSetVersionOrMatch())
                    {
                        // The rename must come before the save below: it frees the original path,
                        // so the chosen model with the imported data can be written there without
                        // overwriting the old file's contents.
                        RenameOldFile(oldName, directory);
                        handler.ImportData(sourceData);
						Autodesk.Navisworks.Api.Application.ActiveDocument.SaveFile(oldName);
                        // The chosen file is deleted only after its content has been saved under
                        // the original name, which leaves one copy at the original path.
                        File.Delete(openFileDlg.FileName);
                    }
                    else
                    {
                        // Picks the reason to show: a version mismatch when the takeoff setup
                        // exists, otherwise a missing takeoff setup in the chosen file.
                        String exceptionMsg = ControlCommandHelper.IsTakeoffSetup ? Resources.VersionMismatchMsg : string.Format(Resources.TakeoffSetupExceptionMsg, Path.GetFileName(openFileDlg.FileName));
                        String errMsg = string.Format(Resources.CompareModelFailedMsg, Path.GetFileName(oldName));

                        MessageBox.Show(mainWindow, $"{exceptionMsg} {errMsg}", Resources.NavisworksHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Reopening the original path brings back the starting document; if it had
                        // unsaved changes, they were saved just before.
                        nwAppAutomation.OpenFile(oldName);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the archive name from the original name, two spaces, a timestamp and the original
        /// extension, in the same folder; for example site.nwf becomes site, two spaces, the stamp,
        /// then .nwf. File.Move throws if that name already exists.
        /// </summary>
        private void RenameOldFile(string oldName, string directory)
        {
            var extension = Path.GetExtension(oldName);
            string simpleName = Path.GetFileNameWithoutExtension(oldName);

            var dateTimeStr = FormatStrUtility.DateTimeToFormatString(DateTime.Now);

            var newSimpleName = simpleName + "  " + dateTimeStr + extension;

            string newName = Path.Combine(directory, newSimpleName);
            File.Move(oldName, newName);
        }

        private bool SaveCurrentFile(string fileName)
        {
            var fileInfo = new FileInfo(fileName);

            // The save is attempted only when the document is modified; a read-only file needs consent first.
            // Otherwise the file is left unsaved and the method returns true.
            if (Autodesk.Navisworks.Api.Application.ActiveDocument.IsModified)
            {
                if (fileInfo.IsReadOnly)
                {
                    if (MessageBox.Show(string.Format(Resources.FileIsReadOnlyMsg, Path.GetFileName(fileName)), Resources.NavisworksHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return false;
                    }
                    // Clears the read-only attribute on disk so that SaveFile can overwrite the
                    // file.
                    fileInfo.IsReadOnly = false;
                }
                Autodesk.Navisworks.Api.Application.ActiveDocument.SaveFile(fileName);
            }
            return true;
        }
    }
}
