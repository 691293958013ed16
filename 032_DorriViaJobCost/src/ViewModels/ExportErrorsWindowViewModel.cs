/*
 * Backs a window that lists error messages, lets the user save them to a text file, and asks its
 * view to close. The constructor copies the lines into an observable collection, and the two
 * commands are created on first access and are always enabled. Saving goes through a Windows Forms
 * save dialog and writes every line with a dashed rule between entries. A failure is shown in a
 * message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Sage.Wpf;

using Strings = DorriVia.JobCost.Resources.Strings;

namespace DorriVia.JobCost.ViewModels
{
    public sealed class ExportErrorsWindowViewModel : INotifyPropertyChanged
    {
        #region private fields
        private ObservableCollection<string> errorTextLines;
        private RelayCommand exportToFileCommand;
        private RelayCommand okCommand;
        #endregion

        #region events
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CloseViewEvent;
        #endregion

        #region public properties

        /// <summary>
        /// Gets the error text lines.
        /// </summary>
        /// <value>
        /// The error text lines.
        /// </value>
        public ObservableCollection<string> ErrorTextLines
        {
            get => errorTextLines;
            // Only the constructor sets the list, so this notification fires before any view can
            // have subscribed.
            private set
            {
                errorTextLines = value;
                this.RaisePropertyChanged("ErrorTextLines");
            }
        }

        /// <summary>
        /// Gets the export to file command.  Click to export given text lines to a file.
        /// </summary>
        /// <value>
        /// The export to file command.
        /// </value>
        public RelayCommand ExportToFileCommand => 
            exportToFileCommand ?? (exportToFileCommand = new RelayCommand(o =>
            {
                // The command instance is created on the first get and reused afterwards. The
                // command parameter is ignored.
                ExportToFile();
            }, o => true));


        /// <summary>
        /// Gets the ok command.  Click to close the view.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public RelayCommand OKCommand => 
            okCommand ?? (okCommand = new RelayCommand(o =>
            {
                // The view model closes nothing itself. With no subscriber to CloseViewEvent, the
                // command has no effect.
                CloseViewEvent?.Invoke(this, EventArgs.Empty);
            }, o => true));

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportErrorsWindowViewModel"/> class.
        /// </summary>
        /// <param name="errorTextLines">The error text lines.</param>
        public ExportErrorsWindowViewModel(IEnumerable<string> errorTextLines)
        {
            // The lines are copied, so later changes to the source sequence are not shown. A null
            // sequence throws from the collection constructor.
            this.ErrorTextLines = new ObservableCollection<string>(errorTextLines);
        }

        #region private methods

        private void ExportToFile()
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.CreatePrompt = false;
                // The user is asked before an existing file is replaced. No prompt appears for a
                // new file.
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.DefaultExt = Strings.DefaultReportFileExtension;
                saveFileDialog.Filter = Strings.SelectReportFileFilter;
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog.Title = Strings.SelectReportFileTitle;
                saveFileDialog.FileName = Strings.DefaultReportFilename;
                // Cancelling, or a blank file name, returns without writing anything.
                if((saveFileDialog.ShowDialog() == DialogResult.OK) &&
                   !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
                {
                    string path = saveFileDialog.FileName;
                    try
                    {
                        // File.CreateText creates the file or truncates an existing one and writes
                        // UTF-8. Disposing the writer flushes the text.
                        using (var swTextFile = File.CreateText(path))
                        {
                            bool firstLine = true;
                            foreach (var line in this.ErrorTextLines)
                            {
                                // The rule goes only between entries, so three lines give two
                                // dashed rules. An empty list gives an empty file.
                                if (!firstLine)
                                {
                                    swTextFile.WriteLine("----------------------------------------------------------------------------------------------------------");
                                }

                                swTextFile.WriteLine(line);
                                firstLine = false;
                            }
                        }
                    }
                    catch (Exception exceptionFromCreateText)
                    {
                        // Any exception from creating or writing the file is shown with the path
                        // and its message instead of propagating.
                        MessageBox.Show(string.Format
                            (CultureInfo.CurrentCulture, Strings.CouldNotCreateReportErrorFormat, path, exceptionFromCreateText.Message));
                    }
                }
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
