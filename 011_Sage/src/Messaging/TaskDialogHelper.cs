using System;
using System.Text;
using Sage.Diagnostics;
using Sage.UserInteraction.InteropServices;
using Sage.UserInteraction.TaskDialog;
using DorriVia.Diagnostics;

namespace Sage.Messaging
{
    /// <summary>
    /// This helper class centralizes some known properties for behaving when using a Vista-style TaskDialog
    /// and also provides shortcuts for the more common operations you would use a MessageBox for.
    /// </summary>
    public static class TaskDialogHelper
    {
        #region Public Methods

        /// <summary>
        /// Handles creating a TaskDialogSetup class using the specified parent window handle.
        /// </summary>
        /// <param name="parent">The parent window.</param>
        /// <returns>A TaskDialogSetup class setup for use with a specific window handle.</returns>
        public static TaskDialogSetup BuildSetup(IntPtr parent)
        {
            // A zero handle means no owner window, so the dialog is built without a parent rather
            // than wrapping a null handle.
            return parent == IntPtr.Zero ? new TaskDialogSetup() : new TaskDialogSetup(new Win32Window(parent));
        }

        #endregion

        /// <summary>
        /// Handles creating a TaskDialogSetup class using the specified parent window.
        /// </summary>
        /// <param name="window">The parent window.</param>
        /// <returns>A TaskDialogSetup class setup for use with a specific window.</returns>
        public static TaskDialogSetup BuildSetup(System.Windows.Forms.IWin32Window window)
        {
            // A null window gives an unowned dialog, matching the zero-handle case of the other
            // overload.
            return window == null ? new TaskDialogSetup() : new TaskDialogSetup(window);
        }

        /// <summary>
        /// Trims the error message for easier display.
        /// </summary>
        /// <param name="errorMessage">An error message.</param>
        /// <returns>A trimmed string.</returns>
        public static string TrimErrorMessage(string errorMessage)
        {
            // Messages longer than 1000 characters are cut to 1000 and get "..." added, so the
            // result is at most 1003 characters.
            return TrimErrorMessage(errorMessage, 1000);
        }

        /// <summary>
        /// Trims the error message for easier display.
        /// </summary>
        /// <param name="errorMessage">An error message.</param>
        /// <param name="maxLength">Max length of the error message.</param>
        /// <returns>A trimmed string.</returns>
        public static string TrimErrorMessage(string errorMessage, int maxLength)
        {
            StringBuilder builder = new StringBuilder();
            if (!String.IsNullOrEmpty(errorMessage))
            {
                // Trailing whitespace is removed before the length check, so trailing blanks never
                // count toward the limit or cause a cut.
                errorMessage = errorMessage.TrimEnd();

                if (errorMessage.Length > maxLength)
                {
                    // Copies the first maxLength characters only. A negative maxLength makes this
                    // append throw, and zero leaves just "...".
                    builder.Append(errorMessage, 0, maxLength);
                    builder.Append("...");
                }
                else
                {
                    builder.Append(errorMessage);
                }
            }
            // Null or empty input gives an empty string, never null.
            return builder.ToString();
        }

        /// <summary>
        /// Adds the error information to the expanded information area.
        /// </summary>
        /// <param name="setup">The setup.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="detailedErrorMessage">The detailed error message.</param>
        public static void AddErrorInfoToExpandedArea(TaskDialogSetup setup, string errorMessage, string detailedErrorMessage)
        {
            // Nothing changes when there is no setup or when both messages are empty, so existing
            // expanded text is kept as it is.
            if (setup != null &&
                (!String.IsNullOrEmpty(errorMessage) || !String.IsNullOrEmpty(detailedErrorMessage)))
            {
                StringBuilder expanded = new StringBuilder();
                // New error text is appended after any expanded text already on the setup, not put
                // in its place.
                expanded.Append(setup.ExpandedInformationText);

                // Convert any detailed information for display.
                //
                if (!String.IsNullOrEmpty(errorMessage))
                {
                    // A blank line is added only when earlier text exists, so the area never
                    // starts with empty lines.
                    if (expanded.Length > 0)
                    {
                        expanded.AppendLine();
                        expanded.AppendLine();
                    }
                    expanded.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, DorriVia.Strings.ErrorMsg, errorMessage));
                }

                if (!String.IsNullOrEmpty(detailedErrorMessage))
                {
                    // This length check also sees the plain error message added just above, so the
                    // two sections get a blank line between them.
                    if (expanded.Length > 0)
                    {
                        expanded.AppendLine();
                        expanded.AppendLine();
                    }
                    expanded.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, DorriVia.Strings.DetailedErrorMsg, detailedErrorMessage));
                }

                // The combined text, including any earlier expanded text, is cut to the default
                // 1000 characters, so long details can lose their end.
                string text = TrimErrorMessage(expanded.ToString());
                setup.ExpandedInformationText = text;
            }
        }

        /// <summary>
        /// Constant for specifying an application close option of ShutdownApplication.
        /// </summary>
        private static int ShutdownApplicationButtonId
        {
            // Button ids from 100 to 200 are kept for the close choices. This id means "close the
            // application" and the next one, 101, means keep running.
            get { return 100; }
        }

        /// <summary>
        /// Gets the default URL.
        /// </summary>
        /// <value>The default URL.</value>
        /// <remarks>
        /// The default URL should always be used by developers, since customers, if they have not created their own specific URL
        /// should always start up with the default page.
        /// </remarks>
        public static string DefaultUrl
        {
            get { return "DUMMY"; }
        }

        /// <summary>
        /// Helper method to add application close options to the specified settings.
        /// </summary>
        /// <param name="setup">The task dialog setup.</param>
        /// <param name="shutdownOption">The type of shutdown option to use</param>
        public static void AddApplicationCloseOptions(TaskDialogSetup setup, ApplicationShutdownOption shutdownOption)
        {
            if (setup == null)
            {
                throw new ArgumentNullException("setup");
            }

            //**********************************************
            // Extended options are only available if you have:
            // 1) Disabled <Common Buttons>
            // 2) Marked the <CommandLinks> for Enabled="True"
            // 3) Use a new <Button> item for each choice, with
            //    values between 100-200 (reserved)
            //**********************************************
            //
            if (shutdownOption == ApplicationShutdownOption.OptionalShutdown)
            {
                // Prepare the options.
                //
                setup.ContentText += Environment.NewLine;
                // Two newlines put a blank line between the existing content and the close
                // question.
                setup.ContentText += Environment.NewLine;
                setup.ContentText += DorriVia.Strings.CloseApplicationOptionMsg;
                // Common buttons are switched off and command links switched on, because the
                // custom close buttons only show this way.
                setup.CommonButtons = TaskDialogCommonButtons.None;
                setup.Flags |= TaskDialogFlags.EnableHyperlinks;
                setup.Flags |= TaskDialogFlags.UseCommandLinks;
                // The first command link carries the shutdown id, which ConvertShutdownResult
                // checks for.
                setup.Buttons.Add(new TaskDialogButton(ShutdownApplicationButtonId, DorriVia.Strings.CloseApplication_CommandLinkButton1));
                // The second command link uses id 101. Any result other than 100 counts as not
                // closing.
                setup.Buttons.Add(new TaskDialogButton(ShutdownApplicationButtonId + 1, DorriVia.Strings.CloseApplication_CommandLinkButton2));
            }
        }

        /// <summary>
        /// Determine if the shutdown should be executed based on the <paramref name="shutdownOption"/> and any other setting.
        /// </summary>
        /// <param name="shutdownOption">The type of shutdown option that was used</param>
        /// <param name="result">The task dialog result</param>
        /// <returns><c>true</c> if we should shutdown the application</returns>
        public static bool ConvertShutdownResult(ApplicationShutdownOption shutdownOption, TaskDialogResult result)
        {
            // For optional shutdown, only a click on the first command link (id 100) closes the
            // program. Closing the dialog any other way does not.
            if (shutdownOption == ApplicationShutdownOption.OptionalShutdown)
            {
                return ((int)result == ShutdownApplicationButtonId) ? true : false;
            }
            else if (shutdownOption == ApplicationShutdownOption.ForcedShutdown)
            {
                // Forced shutdown closes the program whatever the user chose.
                return true;
            }
            // Any other option never closes the program.
            return false;
        }
    }
}
