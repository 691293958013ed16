/*
 * Holds a list of export error messages for a WPF window, lets the user save them to a text file,
 * and tells the window when to close. The constructor copies the supplied lines into an observable
 * collection that the view binds to. The OK command raises CloseViewEvent, which the window
 * answers by closing itself. The export command opens a save dialog and writes every line to the
 * chosen file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Sage.JobCostIntegration.MVVMInfrastructure.Commands;
using Sage.JobCostIntegration.MVVMInfrastructure.ViewModels;
using Sage.JobCostIntegration.Resources;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// This class serves as the ViewModel for the ExportErrorsWindow class.
    /// </summary>
    public class ExportErrorsWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates a new instance of the ExportErrorsWindowViewModel class.
        /// </summary>
        public ExportErrorsWindowViewModel(IEnumerable<string> errorTextLines)
        {
            // Set the properties
            ErrorTextLines = new ObservableCollection<string>(errorTextLines);
        }

        #region public members

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExportErrorsWindowViewModel"]/CloseViewEvent/*'/>
        public event MVVMInfrastructure.Events.CloseViewEventHandler CloseViewEvent;

        #region Properties

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExportErrorsWindowViewModel"]/ErrorTextLines/*'/>
        public ObservableCollection<string> ErrorTextLines
        {
            get => errorTextLines;
            // The setter is private, so only this class replaces the list. Raising PropertyChanged
            // here makes bound views rebind when the collection instance itself changes, which the
            // collection's own notifications do not cover.
            private set
            {
                errorTextLines = value;
                RaisePropertyChanged(nameof(ErrorTextLines));
            }
        }

        #endregion //Properties

        #region Commands

        /// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExportErrorsWindowViewModel"]/ExportToFileCommand/*'/>
		public RelayCommand ExportToFileCommand =>
            exportToFileCommand ??
            (exportToFileCommand = new RelayCommand(param => ExportToFile(),
                                               param => true)); // ALWAYS able to export

		/// <include file="Documentation/MVVMInfrastructure/ViewModels.xml" path='docs/members[@name="ExportErrorsWindowViewModel"]/OKCommand/*'/>
		public RelayCommand OKCommand => okCommand ?? (okCommand = new RelayCommand(param =>
				 {
					// Raises CloseViewEvent with DialogResult true; if no handler is attached,
					// nothing happens and the window stays open.
					CloseViewEvent?.Invoke(this, new MVVMInfrastructure.Events.CloseViewEventHandlerArgs() { DialogResult = true });
				 }, param => true));

		#endregion //Commands

        #endregion //public members

        #region private members

        /// <summary>
        /// These are backing fields. Each command is created on first access of its property and
        /// then reused, so every binding gets the same instance.
        /// </summary>
        private ObservableCollection<string> errorTextLines;
        private RelayCommand exportToFileCommand;
        private RelayCommand okCommand;

		/// <summary>
		/// Exports to file.
		/// </summary>
		private void ExportToFile()
        {
	        // The dialog asks before overwriting an existing file and opens in the user's personal
	        // documents folder; the using block disposes it once the dialog returns.
	        using (SaveFileDialog saveFileDialog = new SaveFileDialog
	                                               {
		                                               CreatePrompt = false,
		                                               OverwritePrompt = true,
		                                               DefaultExt = Strings.DefaultReportFileExtension,
		                                               Filter = Strings.SelectReportFileFilter,
		                                               InitialDirectory =
			                                               Environment.GetFolderPath(Environment.SpecialFolder.Personal),
		                                               Title = Strings.SelectReportFileTitle,
		                                               FileName = Strings.DefaultReportFilename
	                                               })
	        {
		        // The file is written only when the user confirmed with OK and a non-blank name
		        // came back; cancelling changes nothing.
		        if (saveFileDialog.ShowDialog() == DialogResult.OK &&
		            !string.IsNullOrWhiteSpace(saveFileDialog.FileName))
		        {
			        string textFileName = saveFileDialog.FileName;
			        try
			        {
				        using (StreamWriter textFile = File.CreateText(textFileName))
				        {
					        // isFirst puts the dashed rule between entries, never before the
					        // first. Three errors give error, rule, error, rule, error; an empty
					        // list gives an empty file.
					        bool isFirst = true;
					        foreach (string errorText in ErrorTextLines)
					        {
						        if (isFirst == false)
						        {
							        textFile.WriteLine(
								        "----------------------------------------------------------------------------------------------------------");
						        }

						        textFile.WriteLine(errorText);

						        isFirst = false;
					        }
				        }
			        }
			        catch (Exception ex)
			        {
				        // Any failure while creating or writing the file is shown in a message box
				        // with the file name and the exception message, instead of being thrown to
				        // the command caller.
				        MessageBox.Show(string.Format(CultureInfo.CurrentCulture,
					        Strings.CouldNotCreateReportErrorFormat, textFileName, ex.Message));
			        }
		        }
	        }
        }

        #endregion //private members
    }
}
