namespace DorriVia.Messaging
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;
    using DorriVia.Diagnostics;
    using Sage.UserInteraction.InteropServices;
    using Sage.UserInteraction.TaskDialog;

    /// <summary>
    /// Helper class for using the task dialog control.
    /// </summary>
    public static class TaskDialogHelper
    {
        /// <summary>
        /// Gets default dummy url.
        /// </summary>
        public static string DefaultUrl
        {
            // Same placeholder text the hyperlink builders put in the footer when no topic is
            // given.
            get { return "DUMMY"; }
        }

        /// <summary>
        /// Gets the command link button id value, which initiates an application close.
        /// </summary>
        private static int ShutdownApplicationButtonId
        {
            // The first command link added for an optional shutdown; the second uses the next id,
            // 101.
            get { return 100; }
        }

        /// <summary>
        /// This function will build a build and return a task dialog setup object.
        /// </summary>
        /// <param name="parent">Parent window handle.</param>
        /// <returns>the built object...</returns>
        public static TaskDialogSetup BuildSetup(System.IntPtr parent)
        {
            // return a basic setup if no parent is passed in.
            if (parent == System.IntPtr.Zero)
            {
                // A zero handle gives a dialog with no owner window instead of wrapping an invalid
                // handle.
                return new TaskDialogSetup();
            }

            return new TaskDialogSetup(new Win32Window(parent));
        }

        /// <summary>
        /// This function will build a build and return a task dialog setup object.
        /// </summary>
        /// <param name="window">Parent window.</param>
        /// <returns>the built object...</returns>
        public static TaskDialogSetup BuildSetup(IWin32Window window)
        {
            // return a basic setup if no window is passed in.
            if (window == null)
            {
                return new TaskDialogSetup();
            }

            return new TaskDialogSetup(window);
        }

        /// <summary>
        /// Use to shorten the error message string so it 
        /// fits good into the expanded area when it is
        /// displayed to the end user as a task dialog.
        /// </summary>
        /// <param name="errorMessage">the message to summarize.</param>
        /// <returns>the trimmed error message.</returns>
        public static string TrimErrorMessage(string errorMessage)
        {
            // Default limit of 1000 characters before the text is cut.
            return TrimErrorMessage(errorMessage, 1000);
        }

        /// <summary>
        /// Use to shorten the error message string so it 
        /// fits good into the expanded area when it is
        /// displayed to the end user as a task dialog.
        /// </summary>
        /// <param name="errorMessage">the message to summarize.</param>
        /// <param name="maxLength">the max length to show a full message before trimming it off.</param>
        /// <returns>the trimmed error message.</returns>
        public static string TrimErrorMessage(string errorMessage, int maxLength)
        {
            StringBuilder trimmedMessage = new StringBuilder();

            // A null or empty message gives an empty string, never null.
            if (!String.IsNullOrEmpty(errorMessage))
            {
                // trim off the ending...
                errorMessage = errorMessage.TrimEnd();

                // trim it off...
                if (errorMessage.Length > maxLength)
                {
                    // trim it off...
                    trimmedMessage.Append(errorMessage, 0, maxLength);
                    // The ellipsis is added after the cut, so the result can be up to maxLength
                    // plus 3; with the default, a 1500 character message becomes 1003 characters.
                    trimmedMessage.Append("...");
                }
                else
                {
                    trimmedMessage.Append(errorMessage);
                }
            }

            return trimmedMessage.ToString();
        }

        /// <summary>
        /// Use to append the error messages to the task dialog expanded area. 
        /// This area is generally hidden unless the user shows it.
        /// </summary>
        /// <param name="setup">the setup object to update.</param>
        /// <param name="errorMessage">the general error message.</param>
        /// <param name="detailedErrorMessage">the detailed error message.</param>
        public static void AddErrorInfoToExpandedArea(TaskDialogSetup setup, string errorMessage, string detailedErrorMessage)
        {
            if (setup != null)
            {
                // Nothing changes, not even trimming, when both messages are empty.
                if (!String.IsNullOrEmpty(errorMessage) || !String.IsNullOrEmpty(detailedErrorMessage))
                {
                    // store the expanded information...
                    StringBuilder expandedInfo = new StringBuilder();
                    // Existing expanded text is kept and the errors are appended after it,
                    // separated by a blank line.
                    expandedInfo.Append(setup.ExpandedInformationText);

                    if (!String.IsNullOrEmpty(errorMessage))
                    {
                        if (expandedInfo.Length > 0)
                        {
                            expandedInfo.AppendLine();
                            expandedInfo.AppendLine();
                        }

                        expandedInfo.Append(String.Format(CultureInfo.InvariantCulture, Strings.ErrorMsg, errorMessage));
                    }

                    if (!String.IsNullOrEmpty(detailedErrorMessage))
                    {
                        if (expandedInfo.Length > 0)
                        {
                            expandedInfo.AppendLine();
                            expandedInfo.AppendLine();
                        }

                        expandedInfo.Append(String.Format(CultureInfo.InvariantCulture, Strings.DetailedErrorMsg, detailedErrorMessage));
                    }

                    // make sure its not too long...
                    string trimmedMessage = TrimErrorMessage(expandedInfo.ToString());

                    // save out the expanded...
                    setup.ExpandedInformationText = trimmedMessage;
                }
            }
        }

        /// <summary>
        /// Add the command link buttons, for application close, to the supplied dialog setup object.
        /// </summary>
        /// <param name="setup">Task dialog setup object.</param>
        /// <param name="shutdownOption">The application shutdown required application shutdown option.</param>
        public static void AddApplicationCloseOptions(TaskDialogSetup setup, ApplicationShutdownOption shutdownOption)
        {
            // Verify setup object is valid.
            if (setup == null)
            {
                throw new ArgumentNullException("setup");
            }

            // Only the optional case changes the dialog; with forced or no shutdown the caller's
            // buttons and text stay as they are.
            if (shutdownOption == ApplicationShutdownOption.OptionalShutdown)
            {
                setup.ContentText += Environment.NewLine;
                setup.ContentText += Environment.NewLine;
                setup.ContentText += Strings.CloseApplicationOptionMsg;

                // Common buttons are removed so the only possible answers are the two command
                // links, which ConvertShutdownResult relies on.
                setup.CommonButtons = TaskDialogCommonButtons.None;
                setup.Flags |= TaskDialogFlags.EnableHyperlinks;
                setup.Flags |= TaskDialogFlags.UseCommandLinks;

                // The first link must use ShutdownApplicationButtonId, since ConvertShutdownResult
                // treats only that id as a choice to close.
                setup.Buttons.Add(new TaskDialogButton(ShutdownApplicationButtonId, Strings.CloseApplication_CommandLinkButton1));
                setup.Buttons.Add(new TaskDialogButton(ShutdownApplicationButtonId + 1, Strings.CloseApplication_CommandLinkButton2));
            }
        }

        /// <summary>
        /// Convert the shutdown option and shutdown result into a application shutdown acknowledgement.
        /// </summary>
        /// <param name="shutdownOption">The application shutdown option.</param>
        /// <param name="result">The user acknowledgement result.</param>
        /// <returns>True if the user selected to shut the application down, otherwise false.</returns>
        public static bool ConvertShutdownResult(ApplicationShutdownOption shutdownOption, TaskDialogResult result)
        {
            // Must match the options given to AddApplicationCloseOptions for the same dialog, or
            // the result is judged against the wrong buttons.
            if (shutdownOption == ApplicationShutdownOption.OptionalShutdown)
            {
                return (int)result == ShutdownApplicationButtonId;
            }
            else if (shutdownOption == ApplicationShutdownOption.ForcedShutdown)
            {
                // A forced shutdown reports true whatever the user clicked.
                return true;
            }
            else
            {
                return false;
            }
        }        
    }
}
