using System;
using Sage.Diagnostics;
using Sage.UserInteraction.TaskDialog;
using Sage.WebHelp;
using DorriVia.Diagnostics;
using DorriVia.Messaging.Exception;

namespace Sage.Messaging
{
    /// <summary>
    /// Task dialog for handing unhandled exceptions.
    /// </summary>
    public static class UnhandledExceptionTaskDialog
    {
        /// <summary>
        /// Shows the unhandled exception.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="detailedErrorMessage">The detailed error message.</param>
        /// <param name="shutdownOption">The shutdown option.</param>
        /// <returns>true if requested to shutdown the application.</returns>
        public static bool ShowUnhandledException(
                string applicationName,
                string errorMessage,
                string detailedErrorMessage,
                ApplicationShutdownOption shutdownOption)
        {
            // Passes no parent window and an empty help topic, so the footer uses the default URL.
            return ShowUnhandledException(applicationName, errorMessage, detailedErrorMessage, shutdownOption, IntPtr.Zero, string.Empty);
        }

        /// <summary>
        /// Shows the unhandled exception.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="detailedErrorMessage">The detailed error message.</param>
        /// <param name="shutdownOption">The shutdown option.</param>
        /// <param name="parent">The parent window of the task dialog.</param>
        /// <returns>true if requested to shutdown the application.</returns>
        public static bool ShowUnhandledException(
                string applicationName,
                string errorMessage,
                string detailedErrorMessage,
                ApplicationShutdownOption shutdownOption,
                IntPtr parent)
        {
            // Passes an empty help topic, so the footer uses the default URL.
            return ShowUnhandledException(applicationName, errorMessage, detailedErrorMessage, shutdownOption, parent, string.Empty);
        }

        /// <summary>
        /// Shows the unhandled exception.
        /// </summary>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="detailedErrorMessage">The detailed error message.</param>
        /// <param name="shutdownOption">The shutdown option.</param>
        /// <param name="parent">The parent window of the task dialog.</param>
        /// <param name="helpTopic">The help topic.</param>
        /// <returns>true if requested to shutdown the application.</returns>
        public static bool ShowUnhandledException(
                string applicationName,
                string errorMessage,
                string detailedErrorMessage,
                ApplicationShutdownOption shutdownOption,
                IntPtr parent,
                string helpTopic)
        {
            var setupTaskDialog = TaskDialogHelper.BuildSetup(parent);

            setupTaskDialog.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setupTaskDialog.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setupTaskDialog.CommonButtons = TaskDialogCommonButtons.Close;

            // A null or empty application name is replaced so that the content and contact texts
            // never show a blank name.
            if (string.IsNullOrEmpty(applicationName))
            {
                applicationName = ExceptionStrings.UnknownApplicationName;
            }

            // With no help topic, the footer link falls back to the default URL, which the
            // callback later turns back into an empty topic.
            var footerLink = string.IsNullOrEmpty(helpTopic) ? TaskDialogHelper.DefaultUrl : helpTopic;

            // Setup the unhandled exception message ContentText
            var content = new System.Text.StringBuilder();
            // Only ForcedShutdown gets the text saying the program will close; every other option
            // uses the text saying no shutdown is required.
            if (shutdownOption == ApplicationShutdownOption.ForcedShutdown)
            {
                content.Append(string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        ExceptionStrings.UnhandledExceptionTaskDlg_Content,
                        applicationName));
            }
            else
            {
                content.Append(string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        ExceptionStrings.UnhandledExceptionTaskDlg_Content_NoApplicationShutdownRequired,
                        applicationName));
            }

            content.Append(" ");
            content.Append(ExceptionStrings.UnhandledExceptionTaskDlg_Content_ReferInfo);

            // The two blank lines separate the reference text from the contact advice, and the
            // trailing pair below adds space before the close question or the expanded area.
            content.AppendLine();
            content.AppendLine();
            content.Append(string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    ExceptionStrings.SeriousErrorContactInfoMsg,
                    applicationName));
            content.AppendLine();
            content.AppendLine();

            // Setup attributes
            setupTaskDialog.ContentText = content.ToString();
            // The close options depend on the shutdown option and must be added after ContentText,
            // which they append to, and before the dialog is shown, because ConvertShutdownResult
            // maps the pressed button using the same shutdown option.
            TaskDialogHelper.AddApplicationCloseOptions(setupTaskDialog, shutdownOption);
            // Hyperlinks must be enabled for the footer link to be clickable and to raise the
            // HyperLinkClicked callback.
            setupTaskDialog.Flags |= TaskDialogFlags.EnableHyperlinks;
            setupTaskDialog.FooterIcon = TaskDialogIcon.None;
            setupTaskDialog.MainIcon = TaskDialogIcon.Stop;
            setupTaskDialog.MainInstructionText = ExceptionStrings.UnhandledExceptionTaskDlg_MainInstruction;
            setupTaskDialog.WindowTitleText = ExceptionStrings.UnhandledExceptionTaskDlg;

            TaskDialogHelper.AddErrorInfoToExpandedArea(setupTaskDialog, errorMessage, detailedErrorMessage);

            setupTaskDialog.VerificationText = string.Empty;
            setupTaskDialog.Width = 250;
            setupTaskDialog.FooterText = string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    DorriVia.Strings.ForMoreInfoFooterLink,
                    footerLink);

            // The handler is attached before Show, since link clicks only arrive while the dialog
            // is open.
            setupTaskDialog.CallbackEvent += SetupCallbackEvent;

            var directResult = Sage.UserInteraction.TaskDialog.TaskDialogIndirect.Show(setupTaskDialog, TaskDialogEmulationMode.OperatingSystem);
            // The raw dialog result is turned into true only when it means the application should
            // shut down.
            return TaskDialogHelper.ConvertShutdownResult(shutdownOption, directResult);
        }

        /// <summary>
        /// Facilitates the Callback event hookup from the caller.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event.</param>
        /// <returns>A boolean indicating whether the form was closed.</returns>
        private static bool SetupCallbackEvent(object sender, TaskDialogEventArgs e)
        {
            // Only hyperlink clicks coming from a TaskDialogSetup sender are handled; every other
            // notification falls through and returns false, which leaves the dialog open.
            if ((e.Action == CallbackAction.HyperLinkClicked) && (sender is TaskDialogSetup))
            {
                var linkedData = string.Empty;
                if (e.CallbackData != null)
                {
                    // The "as" cast yields null when the callback data is not a string, and
                    // IsNullOrEmpty below treats that case like an empty link.
                    linkedData = e.CallbackData as string;
                }

                // A link equal to the default URL is passed on as an empty string, so the help
                // invoker gets no topic for the default link and only a real topic string for any
                // other link.
                if ((!string.IsNullOrEmpty(linkedData)) &&
                        (string.Compare(linkedData, TaskDialogHelper.DefaultUrl, true, System.Globalization.CultureInfo.CurrentCulture) == 0))
                {
                    linkedData = string.Empty;
                }

                WebHelpInvoker.InvokeWebHelp(linkedData);
                return true;
            }

            return false; // False means the form is not closed.
        }
    }
}
