namespace DorriVia.Messaging
{
    using System.Globalization;
    using System.Text;
    using Sage.UserInteraction.TaskDialog;
    using Sage.Messaging;
    using Sage.WebHelp;

    /// <summary>
    /// Task dialog that is used to display an sql error.
    /// </summary>
    internal static class SqlErrorTaskDialog
    {
        #region public members

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, TaskDialogIcon icon, System.IntPtr parent)
        {
            // Every overload ends in the twelve-argument version. This one passes an empty
            // detailed message. The chain then fills in no forced shutdown, the Error category,
            // native code 0, visible error info and an empty title.
            ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, string.Empty, icon, parent);
        }

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="isForcedShutdown">True if the application will be shutdown after displaying the dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, TaskDialogIcon icon, bool isForcedShutdown, System.IntPtr parent)
        {
            // Same as above, but the caller's forced-shutdown flag is kept instead of being
            // defaulted to false.
            ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, string.Empty, icon, isForcedShutdown, parent);
        }

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="detailedErrorMessage">An additional error message, which is more detailed</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, string detailedErrorMessage, TaskDialogIcon icon, System.IntPtr parent)
        {
            // False here means the shutdown notice is never appended for callers of this overload.
            ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, detailedErrorMessage, icon, false, parent);
        }

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="detailedErrorMessage">An additional error message, which is more detailed</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="isForcedShutdown">True if the application will be shut down after displaying the dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, string detailedErrorMessage, TaskDialogIcon icon, bool isForcedShutdown, System.IntPtr parent)
        {
            // Category Error gives the generic SQL error title. A native code of 0 makes the full
            // version leave out the native error code line.
            ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, detailedErrorMessage, icon, SqlErrorCategory.Error, 0, isForcedShutdown, parent);
        }

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="detailedErrorMessage">An additional error message, which is more detailed</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="category">Related to what category of error(eg opening a database) did this error occur in. 
        /// Default must be set to Error when parent implementation is not required or irrelevant</param>
        /// <param name="nativeErrorCode">The sql exception's native error code.</param>
        /// <param name="isForcedShutdown">True if the application will be shut down after displaying the dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, string detailedErrorMessage, TaskDialogIcon icon, SqlErrorCategory category, int nativeErrorCode, bool isForcedShutdown, System.IntPtr parent)
        {
            // False keeps the native code, server and database lines in the content.
            ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, detailedErrorMessage, icon, category, nativeErrorCode, isForcedShutdown, parent, false);
        }

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="detailedErrorMessage">An additional error message, which is formatted to be more detailed</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="category">Related to what category of error (eg opening a database) did this error occur in. 
        /// Default must be set to Error when parent implementation is not required or irrelevant</param>
        /// <param name="nativeErrorCode">The sql exception's native error code</param>
        /// <param name="isForcedShutdown">True if the application will be shut down after displaying the dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        /// <param name="hideErrorInfo">True if the native error code, server, and database should not be displayed</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, string detailedErrorMessage, TaskDialogIcon icon, SqlErrorCategory category, int nativeErrorCode, bool isForcedShutdown, System.IntPtr parent, bool hideErrorInfo)
        {
            // An empty title makes the window title come from the category instead of the caller.
            ShowSqlError(connectionInfo, mainInstruction, content, errorMessage, detailedErrorMessage, icon, category, nativeErrorCode, isForcedShutdown, parent, hideErrorInfo, string.Empty);
        }

        /// <summary>
        /// Displays a task dialog box that contains the details from a SQL error message.
        /// </summary>
        /// <param name="connectionInfo">Connection info for the application that produced the error</param>
        /// <param name="mainInstruction">A short error description formatted for the end user</param>
        /// <param name="content">Additional error detail information formatted for the end user</param>
        /// <param name="errorMessage">The error message from the SQL exception</param>
        /// <param name="detailedErrorMessage">An additional error message, which is formatted to be more detailed</param>
        /// <param name="icon">The icon to display on the task dialog</param>
        /// <param name="category">Related to what category of error (eg opening a database) did this error occur in. 
        /// Default must be set to Error when parent implementation is not required or irrelevant</param>
        /// <param name="nativeErrorCode">The sql exception's native error code</param>
        /// <param name="isForcedShutdown">True if the application will be shut down after displaying the dialog</param>
        /// <param name="parent">Parent window handle for task dialog</param>
        /// <param name="hideErrorInfo">True if the native error code, server, and database should not be displayed</param>
        /// <param name="title">The title of the window each window can have its own custom title specified,
        /// use this and callers with empty track to keep window title specific to sage error title</param>
        public static void ShowSqlError(ConnectionInfo connectionInfo, string mainInstruction, string content, string errorMessage, string detailedErrorMessage, TaskDialogIcon icon, SqlErrorCategory category, int nativeErrorCode, bool isForcedShutdown, System.IntPtr parent, bool hideErrorInfo, string title)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            // Read once so that the footer link and the click handler use the same address.
            string defaultHelpUrl = TaskDialogHelper.DefaultUrl;

            StringBuilder contentBuilder = new StringBuilder();
            contentBuilder.Append(content);
            // When hidden, the content is shown exactly as passed, apart from any shutdown notice
            // added below.
            if (!hideErrorInfo)
            {
                // Two line breaks leave a blank line between the user content and the error
                // details.
                contentBuilder.AppendLine();
                contentBuilder.AppendLine();
                // Zero means no native code was supplied, so the line is left out rather than
                // showing "0".
                if (nativeErrorCode != 0)
                {
                    contentBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0}: ", SqlErrorStrings.SqlNativeErrorCode));
                    contentBuilder.AppendLine(nativeErrorCode.ToString(CultureInfo.CurrentCulture));
                }

                contentBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0}: ", DataSourceStrings.Server));
                // Three cases: connectionInfo null shows the "unknown server" text; a non-null
                // connectionInfo with no instance gives an empty name after the label; otherwise
                // the instance name.
                InstanceConnectionInfo instanceConnectionInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionInfo);
                var serverName = instanceConnectionInfo != null ? instanceConnectionInfo.Name : string.Empty;
                contentBuilder.AppendLine(connectionInfo == null ? DataSourceStrings.UnknownServer : serverName);

                contentBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0}: ", DataSourceStrings.Database));
                // Same rule for the database: the unknown text only when connectionInfo itself is
                // null, an empty name when no database info is found.
                DBConnectionInfo dbConnectionInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo);
                var databaseName = dbConnectionInfo != null ? dbConnectionInfo.Name : string.Empty;
                contentBuilder.AppendLine(connectionInfo == null ? DataSourceStrings.UnknownDatabase : databaseName);
            }

            // The shutdown notice always comes last, after the error details or straight after the
            // content when they are hidden.
            if (isForcedShutdown)
            {
                contentBuilder.AppendLine();
                contentBuilder.AppendLine();
                contentBuilder.Append(SqlErrorStrings.ForceShutdownMainContentAppendMsg);
            }

            setup.ContentText = contentBuilder.ToString();
            // Without this flag the footer link would not be clickable and Setup_CallbackEvent
            // would never see a HyperlinkClick.
            setup.Flags = setup.Flags | TaskDialogFlags.EnableHyperlinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = icon;
            setup.MainInstructionText = mainInstruction;

            // set the window title based on the error that is displayed.
            if (string.IsNullOrEmpty(title))
            {
                if (category == SqlErrorCategory.OpenDatabase)
                {
                    setup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
                }
                else if (category == SqlErrorCategory.OpenEstimate)
                {
                    setup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
                }
                else if (category == SqlErrorCategory.Error)
                {
                    setup.WindowTitleText = SqlErrorStrings.SqlErrorTitle;
                }
                else if (category == SqlErrorCategory.Warning)
                {
                    setup.WindowTitleText = SqlErrorStrings.SqlWarningTitle;
                }
                else if (category == SqlErrorCategory.UnhandledException)
                {
                    setup.WindowTitleText = SqlErrorStrings.SqlUnhandledExceptionTitle;
                }
            }
            else
            {
                setup.WindowTitleText = title;
            }

            // The error messages go in the expanded area, which opens and closes with the show and
            // hide details texts set above.
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, errorMessage, detailedErrorMessage);

            setup.VerificationText = string.Empty;
            setup.Width = 0;
            // The footer format string gets the default help address as its {0} argument.
            setup.FooterText = string.Format(CultureInfo.CurrentCulture, SqlErrorStrings.ForMoreInfoFooterLink, defaultHelpUrl);
            // The handler is static, so it holds no state from this call and works only from the
            // event data.
            setup.CallbackEvent += new TaskDialogCallback(Setup_CallbackEvent);

            TaskDialogIndirect.Show(setup, TaskDialogEmulationMode.Emulate);
        }

        #endregion public members

        #region private members

        /// <summary>
        /// Handles events triggered by the task dialog box
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">The event arguments of the event</param>
        /// <returns>Returns true when the event was handled, else false.</returns>
        private static bool Setup_CallbackEvent(object sender, TaskDialogEventArgs e)
        {
            // Only hyperlink clicks raised by a TaskDialogSetup are handled; every other action is
            // reported as not handled.
            if (e.Action == CallbackAction.HyperLinkClicked && sender is TaskDialogSetup)
            {
                // Process hyperlink clicks.
                string url = string.Empty;
                if (e.CallbackData != null)
                {
                    url = e.CallbackData as string;
                }

                // A click on the default help address, matched case-insensitively, is passed on as
                // an empty string instead of the address itself.
                if (!string.IsNullOrEmpty(url) && string.Compare(url, TaskDialogHelper.DefaultUrl, true, CultureInfo.CurrentCulture) == 0)
                {
                    url = string.Empty;
                }

                WebHelpInvoker.InvokeWebHelp(url);

                // True marks the click as handled once the help request has been made.
                return true;
            }

            return false;
        }

        #endregion private members
    }
}
