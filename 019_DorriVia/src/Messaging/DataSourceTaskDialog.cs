using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sage;
using Sage.Diagnostics;
using DorriVia.Diagnostics;
using DorriVia.Data;
using Sage.Messaging;
using Sage.Platform.EventLogging;
using Sage.UserInteraction.TaskDialog;

namespace DorriVia.Messaging
{
    /// <summary>
    /// Static class with no fields of its own. Each method that shows a task dialog builds its own
    /// setup object, so calls share no dialog state and can be made in any order. The only state
    /// that outlives a call is the do-not-ask flags in DataMessagesSettings.Default.
    /// </summary>
    internal static class DataSourceTaskDialog
    {
        /// <summary>
        /// Offers three command links and maps them to standard results: the first link returns
        /// IDRETRY, the second returns IDNO, and the third or any other outcome returns IDCANCEL. A
        /// null failedConnection is allowed; in that case the main instruction names the
        /// NoStandardDatabase placeholder instead of a rendered connection.
        /// </summary>
        public static TaskDialogResult ShowAssociatedDatabaseNotFound(ConnectionInfo failedConnection, IntPtr parent)
        {
            // BuildSetup ties the dialog to the parent window handle. Every assignment below
            // customises that one setup object, which is then passed to Show.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            // No common buttons are requested, so the three custom buttons added below are the
            // only choices the dialog offers.
            setup.CommonButtons = 0;
            // TaskDialogButton behaves as a value type here: its default is filled in field by
            // field. Each later assignment to button1, button2 or button3 therefore copies the
            // struct, and resetting and reusing the local variable leaves the earlier copies
            // unchanged.
            TaskDialogButton button = default(TaskDialogButton);
            // The IDs 500, 501 and 502 identify the buttons in the raw result. The mapping at the
            // end compares against them, so they must stay distinct from each other.
            button.ButtonId = 500;
            button.ButtonText = DataSourceStrings.DatabaseAssociationTaskDlg_CommandLinkButton1;
            TaskDialogButton button1 = button;
            button = default(TaskDialogButton);
            button.ButtonId = 501;
            button.ButtonText = DataSourceStrings.DatabaseAssociationTaskDlg_CommandLinkButton2;
            TaskDialogButton button2 = button;
            button = default(TaskDialogButton);
            button.ButtonId = 502;
            button.ButtonText = DataSourceStrings.DatabaseAssociationTaskDlg_CommandLinkButton3;
            TaskDialogButton button3 = button;
            // The buttons are added first to third. The result mapping below depends only on their
            // IDs, not on this order.
            setup.Buttons.Add(button1);
            setup.Buttons.Add(button2);
            setup.Buttons.Add(button3);
            setup.ContentText = DataSourceStrings.DatabaseAssociationTaskDlg_Content;
            setup.ExpandedInformationText = DataSourceStrings.DatabaseAssociationTaskDlg_ExpandedInfo;
            // UseCommandLinks shows the custom buttons as command links rather than as ordinary
            // push buttons.
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            // The format string receives one argument. For a null connection it is the
            // NoStandardDatabase text; otherwise it is the rendered display string of the
            // connection that failed.
            setup.MainInstructionText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.DatabaseAssociationTaskDlg_MainInstruction,
                failedConnection == null ? DataSourceStrings.NoStandardDatabase : ConnectionInfoRenderer.BuildDisplayString(failedConnection));
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.DatabaseAssociationTaskDlg;

            // Show returns the ID of the chosen button cast to TaskDialogResult, which is why the
            // tests below cast each ButtonId before comparing.
            TaskDialogResult result = TaskDialogIndirect.Show(setup);

            // Example: pressing the second link returns (TaskDialogResult)501. That fails this
            // test, matches the next one, and the method returns IDNO, so callers only ever see
            // standard result codes.
            if (result == (TaskDialogResult)button1.ButtonId)
            {
                return TaskDialogResult.IDRETRY;
            }
            else if (result == (TaskDialogResult)button2.ButtonId)
            {
                return TaskDialogResult.IDNO;
            }

            // Reached for the third link (502) and for any result that matches neither of the
            // first two IDs.
            return TaskDialogResult.IDCANCEL;
        }

        /// <summary>
        /// Reports that a connection could not be opened. It throws ArgumentNullException for a
        /// null connection, then chooses the wording by connection kind: an estimate, a database
        /// that has a name, or otherwise a server. The optional message goes into the expanded
        /// details ahead of a fixed explanation. The result is discarded because OK is the only
        /// button.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static void ShowOpenDBNotAvailable(ConnectionInfo connection, 
                                                  string message, 
                                                  IntPtr parent)
        {
            // Verify the parameters
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            // Accumulates the expanded details: first the trimmed error message, if any, then the
            // fixed connection-failure explanation.
            StringBuilder builder = new StringBuilder();
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            // Resolved for every branch, though only the middle test reads it. If it comes back
            // null, or its Name is empty, a non-estimate connection falls through to the server
            // wording.
            DBConnectionInfo dbConnection = ConnectionInfoNavigator.GetDBConnectionInfo(connection);
            string connectDisplayString = ConnectionInfoRenderer.BuildDisplayString(connection);

            // The estimate test comes first, so an estimate connection always gets the estimate
            // wording, even when it would also resolve to a named database.
            if (connection is EstimateConnectionInfo)
            {
                // Content and instruction both take the type word lowered with the current
                // culture. Content also takes the connection display string as a second argument;
                // the instruction takes only the type word.
                setup.ContentText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    DataSourceStrings.OpenDBNotAvailableTaskDlg_Content, 
                    DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture), 
                    connectDisplayString);
                setup.MainInstructionText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    DataSourceStrings.OpenDBNotAvailableTaskDlg_MainInstruction, 
                    DataSourceStrings.Estimate.ToLower(
                        System.Globalization.CultureInfo.CurrentCulture));
                setup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
            }
            else if (dbConnection != null && !String.IsNullOrEmpty(dbConnection.Name))
            {
                setup.ContentText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBNotAvailableTaskDlg_Content,
                    DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                    connectDisplayString);
                setup.MainInstructionText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBNotAvailableTaskDlg_MainInstruction,
                    DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture));
                setup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
            }
            else
            {
                // Fallback for every other connection: no estimate, and no named database behind
                // it. It uses the same format strings with the lowered server word and the
                // server-failed title.
                setup.ContentText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBNotAvailableTaskDlg_Content,
                    DataSourceStrings.Server.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                    connectDisplayString);
                setup.MainInstructionText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBNotAvailableTaskDlg_MainInstruction,
                    DataSourceStrings.Server.ToLower(System.Globalization.CultureInfo.CurrentCulture));
                setup.WindowTitleText = DataSourceStrings.OpenServerFailedTitle;
            }

            // Assigning 0 replaces whatever flags the setup held before, so neither command links
            // nor hyperlinks are enabled here.
            setup.Flags = 0;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            // Build the detailed message, if needed, for the TaskDialog.
            if (!String.IsNullOrEmpty(message))
            {
                // The message is trimmed by TaskDialogHelper before use. The first AppendLine ends
                // the message line and the second adds a blank line. Example: message "Login
                // failed" gives "Login failed", a line break, an empty line, and then the fixed
                // explanation.
                string errorMessage = TaskDialogHelper.TrimErrorMessage(message);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // Appended whether or not a message was given, so the expanded details are never
            // empty. With a null or empty message they hold only this explanation.
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();

            // The result is ignored; the dialog only informs.
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Yes/No confirmation before an address book database is deleted. It throws on a null
        /// connectionInfo and returns true only when Show reports IDYES; No, closing the dialog or
        /// any other result gives false.
        /// </summary>
        public static bool ShowDeleteAddressBookDatabaseTaskDialog(ConnectionInfo connectionInfo,
                                                                   IntPtr parent)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            // The two common-button flags are combined with a bitwise OR so that both buttons
            // appear.
            setup.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
            // The rendered connection is the only format argument of the content text.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.DeleteAddressBookTaskDlg_Content,
                ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            setup.ExpandedInformationText = DataSourceStrings.DeleteAddressBookTaskDlg_ExpandedInfo;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.DeleteAddressBookTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.DeleteAddressBookTaskDlg;

            // Anything other than IDYES, including closing the dialog, counts as a refusal.
            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }

        /// <summary>
        /// The same Yes/No confirmation as for an address book, worded for deleting an estimate
        /// database. It throws on null and returns true only for IDYES.
        /// </summary>
        public static bool ShowDeleteEstimateDBTaskDialog(ConnectionInfo connectionInfo, 
                                                          IntPtr parent)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            // Yes and No are the only buttons; the bool result below depends on Yes alone.
            setup.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.DeleteEstimateDBTaskDlg_Content,
                ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            setup.ExpandedInformationText = DataSourceStrings.DeleteEstimateDBTaskDlg_ExpandedInfo;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.DeleteEstimateDBTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.DeleteEstimateDBTaskDlg;

            // True only when the user chose Yes.
            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }

        /// <summary>
        /// Confirms deleting a single estimate. permanentlyDeleteEstimate chooses between the
        /// permanent set and the soft set of four strings: content, expanded info, main instruction
        /// and window title. Everything else is shared. It throws on a null connectionInfo and
        /// returns true only for IDYES.
        /// </summary>
        public static bool ShowDeleteEstimateTaskDialog(ConnectionInfo connectionInfo, 
                                                        IntPtr parent, 
                                                        bool permanentlyDeleteEstimate)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;

            // The same flag is tested four times, once per text. Because every test reads the same
            // parameter, all four strings always come from the same set and the wording never
            // mixes.
            if (permanentlyDeleteEstimate)
            {
                // Permanent-deletion content, formatted with the rendered connection.
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.PermanentlyDeleteEstimateTaskDlg_Content,
                    ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            }
            else
            {
                // Soft-deletion content with the same single argument.
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.SoftDeleteEstimateTaskDlg_Content,
                    ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            }

            // Expanded details follow the same flag as the content above.
            if (permanentlyDeleteEstimate)
            {
                setup.ExpandedInformationText = DataSourceStrings.PermanentlyDeleteEstimateTaskDlg_ExpandedInfo;
            }
            else
            {
                setup.ExpandedInformationText = DataSourceStrings.SoftDeleteEstimateTaskDlg_ExpandedInfo;
            }

            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;

            // Main instruction follows the same flag.
            if (permanentlyDeleteEstimate)
            {
                setup.MainInstructionText = DataSourceStrings.PermanentlyDeleteEstimateTaskDlg_MainInstruction;
            }
            else
            {
                setup.MainInstructionText = DataSourceStrings.SoftDeleteEstimateTaskDlg_MainInstruction;
            }

            setup.VerificationText = string.Empty;
            setup.Width = 0;

            // Window title follows the same flag.
            if (permanentlyDeleteEstimate)
            {
                setup.WindowTitleText = DataSourceStrings.PermanentlyDeleteEstimateTaskDlg;
            }
            else
            {
                setup.WindowTitleText = DataSourceStrings.SoftDeleteEstimateTaskDlg;
            }

            // Returns true only for IDYES.
            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }

        /// <summary>
        /// Confirms deleting estimate audit data. Unlike its siblings it accepts a null
        /// connectionInfo: null selects the plural "Audits" strings for the content, main
        /// instruction and window title, while a connection selects the singular strings and puts
        /// the rendered connection in the content. It returns true only for IDYES.
        /// </summary>
        public static bool ShowDeleteEstimateAuditTaskDialog(EstimateConnectionInfo connectionInfo,
                                                             IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
            // Only the singular content takes an argument; the plural content is used as it
            // stands.
            if (connectionInfo != null)
            {
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.DeleteEstimateAuditTaskDlg_Content,
                    ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            }
            else
            {
                setup.ContentText = DataSourceStrings.DeleteEstimateAuditsTaskDlg_Content;
            }
                
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            // Same null test as the content, so instruction and content always agree in number.
            setup.MainInstructionText = (connectionInfo != null) ?
                DataSourceStrings.DeleteEstimateAuditTaskDlg_MainInstruction :
                DataSourceStrings.DeleteEstimateAuditsTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            // The title follows the same rule, which completes the singular or plural set.
            setup.WindowTitleText = connectionInfo != null ?
                DataSourceStrings.DeleteEstimateAuditTaskDlg :
                DataSourceStrings.DeleteEstimateAuditsTaskDlg;

            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }

        /// <summary>
        /// Confirms deleting several estimates without naming them. permanentlyDeleteEstimate
        /// chooses between the permanent and soft strings for content, expanded info and title; the
        /// main instruction is the same for both. It returns true only for IDYES.
        /// </summary>
        public static bool ShowDeleteEstimatesTaskDialog(IntPtr parent, 
                                                         bool permanentlyDeleteEstimate)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
            // No connection is formatted in; the content is used exactly as stored.
            if (permanentlyDeleteEstimate)
            {
                setup.ContentText = DataSourceStrings.PermanentlyDeleteEstimatesTaskDlg_Content;
            }
            else
            {
                setup.ContentText = DataSourceStrings.SoftDeleteEstimatesTaskDlg_Content;
            }
            if (permanentlyDeleteEstimate)
            {
                setup.ExpandedInformationText = DataSourceStrings.PermanentlyDeleteEstimatesTaskDlg_ExpandedInfo;
            }
            else
            {
                setup.ExpandedInformationText = DataSourceStrings.SoftDeleteEstimatesTaskDlg_ExpandedInfo;
            }
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            // The only text this method does not switch on the flag.
            setup.MainInstructionText = DataSourceStrings.DeleteEstimatesTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            if (permanentlyDeleteEstimate)
            {
                setup.WindowTitleText = DataSourceStrings.PermanentlyDeleteEstimatesTaskDlg;
            }
            else
            {
                setup.WindowTitleText = DataSourceStrings.SoftDeleteEstimatesTaskDlg;
            }

            // Returns true only when the user chose Yes.
            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }

        /// <summary>
        /// Confirms deleting a standard database. It first asks GetCheckedOutDatabaseInfo whether a
        /// checked-out copy exists and, if so, uses wording that names both databases. Because that
        /// helper throws ArgumentException for any connection that is not a
        /// StandardDBConnectionInfo, only standard database connections get as far as the dialog.
        /// </summary>
        public static bool ShowDeleteStandardDatabaseTaskDialog(ConnectionInfo connectionInfo, 
                                                                IntPtr parent)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Yes;
            // This may query the database. Failures are logged inside the helper and come back as
            // null, which selects the plain wording in the else branch.
            StandardDBConnectionInfo checkedOutDbInfo = GetCheckedOutDatabaseInfo(connectionInfo);
            // A non-null result means a checked-out copy was found; all four texts then come from
            // the checked-out set.
            if (checkedOutDbInfo != null)
            {
                setup.WindowTitleText = DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg;
                // Two arguments: first the database being deleted, then the checked-out copy built
                // by the helper.
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg_Content,
                    ConnectionInfoRenderer.BuildDisplayString(connectionInfo),
                    ConnectionInfoRenderer.BuildDisplayString(checkedOutDbInfo));
                setup.ExpandedInformationText = DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg_ExpandedInfo;
                setup.MainInstructionText = DataSourceStrings.DeleteCheckedOutStandardDatabaseTaskDlg_MainInstruction;
            }
            else
            {
                // Plain wording, with the rendered connection as the only argument.
                setup.WindowTitleText = DataSourceStrings.DeleteStandardDatabaseTaskDlg;
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture, 
                    DataSourceStrings.DeleteStandardDatabaseTaskDlg_Content, 
                    ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
                setup.ExpandedInformationText = DataSourceStrings.DeleteStandardDatabaseTaskDlg_ExpandedInfo;
                setup.MainInstructionText = DataSourceStrings.DeleteStandardDatabaseTaskDlg_MainInstruction;
            }
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            // Returns true only for IDYES.
            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }

        /// <summary>
        /// Returns a connection info for the checked-out copy of a standard database, or null. A
        /// copy is reported only when the checkout record has an id other than Guid.Empty and a
        /// database of the recorded name exists on the same instance. Any exception while reading
        /// is logged and turned into null, so callers can branch on null alone.
        /// </summary>
        public static StandardDBConnectionInfo GetCheckedOutDatabaseInfo(ConnectionInfo connectionInfo)
        {
            // The as-cast yields null both for a null argument and for any other connection type,
            // so both cases throw ArgumentException here. That happens before the try block, so
            // this exception is neither caught nor logged.
            StandardDBConnectionInfo standardDbInfo = connectionInfo as StandardDBConnectionInfo;
            if (standardDbInfo == null)
            {
                throw new ArgumentException(DataMessagesStrings.NotStandardDatabaseConnectionInfo, "connectionInfo");
            }

            try
            {
                // Reads the checkout record through a StandardDBService built on the given
                // connection.
                StandardDBCheckoutInfo checkoutInfo = new StandardDBService(standardDbInfo).ReadCheckoutInfo();
                // Both conditions must hold. Because of &&, the existence check on the instance
                // runs only when the id differs from Guid.Empty, which saves that query otherwise.
                if (checkoutInfo.CheckedOutDBGlobalDataSourceId != Guid.Empty &&
                    new DBService(standardDbInfo.InstanceConnectionInfo).DBExists(checkoutInfo.CheckedOutDBName))
                {
                    // Builds a new connection info on the same instance, with only Name set to the
                    // checked-out database name. Nothing else is copied from the original
                    // connection.
                    return new StandardDBConnectionInfo(standardDbInfo.InstanceConnectionInfo)
                    {
                        Name = checkoutInfo.CheckedOutDBName
                    };
                }
            }
            catch (System.Exception exception)
            {
                // Any exception from reading the record or from the existence check is written to
                // the event log with this method's name as source and Error as type, then
                // swallowed. The caller receives the same null as when no copy exists.
                EventLogger.WriteMessage("DataSourceTaskDialog.GetCheckedOutDatabaseInfo",
                                         exception.Message,
                                         EventLogMessageType.Error);
            }

            // Reached when either condition is false or after an exception has been logged.
            return null;
        }

        /// <summary>
        /// Show the message indicating that the checked-out database is in use.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static void ShowDatabaseOpenInDatabaseEditorTaskDialog(DBConnectionInfo connectionInfo)
        {
            // Verify the paramters
            if (connectionInfo == null)
            {
                // Only a null argument is rejected here; the display string below is built from
                // the argument as given.
                throw new ArgumentNullException("connectionInfo");
            }

            // Show the message
            string connectDisplayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            // Uses a MessageBox instead of a task dialog. No parent handle is passed and the
            // options value is 0, so no MessageBoxOptions are applied. The rendered connection is
            // the only format argument.
            MessageBox.Show(String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                          DataSourceStrings.CheckedOutDatabaseInUseContent,
                                          connectDisplayString),
                            DataSourceStrings.CheckedOutDatabaseInUseTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation,
                            MessageBoxDefaultButton.Button1,
                            0);
        }

        /// <summary>
        /// Tells the user that a data source was deleted, and offers a checkbox to stop showing
        /// this message. It throws on a null connectionInfo, returns at once when the stored flag
        /// is set, and otherwise shows the dialog and saves the checkbox state.
        /// </summary>
        public static void ShowDeleteDataSourceSuccessfulTaskDialog(ConnectionInfo connectionInfo, 
                                                                    IntPtr parent)
        {
            // Verify the parameters
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            // Check to see if the user has checked the "Do not ask me again" checkbox...
            if (DataMessagesSettings.Default.DoNotAskDeleteDataSourceSuccessfulTaskDialog)
            {
                // User has checked "Do not ask me again", so no need to show this dialog,
                // just return gracefully.
                return;
            }

            // Built only after the flag check, so a suppressed call creates no dialog at all.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;

            // The database name is taken from the resolved database connection, or is an empty
            // string when none resolves.
            DBConnectionInfo dbConnectionInfo = ConnectionInfoNavigator.GetDBConnectionInfo(connectionInfo);
            string databaseName = (dbConnectionInfo != null) ? dbConnectionInfo.Name : string.Empty;
            // An estimate connection overrides that name with the estimate's own Name. Example: an
            // estimate called "Bid" on a database called "Db1" is reported as "Bid".
            EstimateConnectionInfo ecInfo = connectionInfo as EstimateConnectionInfo;
            if (ecInfo != null)
            {
                databaseName = ecInfo.Name;
            }
        
            // The server name comes from the resolved instance, or is empty when none resolves.
            InstanceConnectionInfo instanceConnectionInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(connectionInfo);
            string serverName = (instanceConnectionInfo != null) ? instanceConnectionInfo.Name : string.Empty;
            // Two arguments, in order: the database or estimate name, then the server name.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.DeleteDataSourceSuccessfulTaskDialog_Content,
                databaseName,
                serverName);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Information;
            setup.MainInstructionText = DataSourceStrings.DeleteDataSourceSuccessfulTaskDialog_MainInstruction;
            // A non-empty verification text makes the dialog show a checkbox, and its state is
            // read after Show returns.
            setup.VerificationText = TaskDialogSetup.DoNotShowMeAgainText;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.DeleteDataSourceSuccessfulTaskDialog;
            TaskDialogIndirect.Show(setup);

            // Written on every display. Leaving the box unchecked writes false, so the message
            // keeps appearing until the user checks it once.
            DataMessagesSettings.Default.DoNotAskDeleteDataSourceSuccessfulTaskDialog =
                setup.IsVerificationChecked;
            // Saving persists the flag, so later calls that read it skip the dialog.
            DataMessagesSettings.Default.Save();
        }

        /// <summary>
        /// Reports that the data source to delete could not be found. A null connection is allowed
        /// and is shown as the NoDataSource text.
        /// </summary>
        public static void ShowDeleteDataSourceNotFound(ConnectionInfo failedConnectionInfo, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            string connectionDisplayString = (failedConnectionInfo != null) ?
                ConnectionInfoRenderer.BuildDisplayString(failedConnectionInfo) :
                DataSourceStrings.NoDataSource;
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.DeleteDataSourceNotFoundTaskDlg_Content,
                connectionDisplayString);
            // UseCommandLinks is set even though no custom buttons are added; OK is the only
            // button.
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.DeleteDataSourceNotFoundTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.DeleteDataSourceNotFoundTaskDlg;
            // The result is ignored.
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports a failed database activation. A null dbConnection is shown as the
        /// NoStandardDatabase text. activationError chooses a matching pair of main instruction and
        /// content text. The optional message goes into the expanded details through its own format
        /// string.
        /// </summary>
        public static void ShowDBActivationFailed(ConnectionInfo dbConnection,
                                                  DBActivationError activationError,
                                                  string message,
                                                  IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.OK;

            string connectionInfoDisplayString = (dbConnection != null) ?
                ConnectionInfoRenderer.BuildDisplayString(dbConnection) :
                DataSourceStrings.NoStandardDatabase;
            // Each case assigns a main instruction and a content text from the same error name.
            // Both contents are formatted with the one display string computed above.
            switch (activationError)
            {
                case DBActivationError.CommunicationFailure:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_CommunicationFailure;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_CommunicationFailure,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.DBNotActivated:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_DBNotActivated;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_DBNotActivated,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.InvalidActivationCode:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidActivationCode;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidActivationCode,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.InvalidChecksum:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_DBInvalidChecksum;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_DBInvalidChecksum,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.InvalidDBActivationInfo:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidDBActivationInfo;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidDBActivationInfo,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.InvalidGlobalDataSourceId:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidGlobalDataSourceId;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidGlobalDataSourceId,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.InvalidRegistrationName:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_InvalidRegistrationName;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_InvalidRegistrationName,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.Unauthorized:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_Unauthorized;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_Unauthorized,
                        connectionInfoDisplayString);
                    break;
                case DBActivationError.UnsupportedVersion:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_UnsupportedVersion;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_UnsupportedVersion,
                        connectionInfoDisplayString);
                    break;
                // Any value not listed above shows the same texts as DBNotActivated.
                default:
                    setup.MainInstructionText = DataSourceStrings.ShowDBActivationFailedTaskDlg_MainInstruction_DBNotActivated;
                    setup.ContentText = string.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.ShowDBActivationFailedTaskDlg_Content_DBNotActivated,
                        connectionInfoDisplayString);
                    break;
            }

            // Only a non-empty message is formatted into the expanded area. Otherwise
            // ExpandedInformationText is left as the setup already had it, even though expand and
            // collapse labels were assigned above.
            if (!string.IsNullOrEmpty(message))
            {
                setup.ExpandedInformationText = String.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    DataSourceStrings.ShowDBActivationFailedTaskDlg_ExpandedInfo,
                    message);
            }
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            // The window title is the same for every activation error; only the instruction and
            // content vary.
            setup.WindowTitleText = DataSourceStrings.ShowDBActivationFailedTaskDlg;
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that lock information for an estimate could not be read. It throws on a null
        /// connectionInfo. The message is passed untrimmed as the second format argument, and a
        /// null message formats as an empty string.
        /// </summary>
        public static void ShowRetrieveEstimateLockInfoFailed(EstimateConnectionInfo connectionInfo,
                                                              string message,
                                                              IntPtr parent)
        {
            // Verify the parameters
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            // Arguments in order: the rendered connection, then the raw message.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.RetrieveLockInfoFailedTaskDialog_Content,
                connectionDisplayString,
                message);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.MainInstructionText = DataSourceStrings.RetrieveLockInfoFailedTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.RetrieveLockInfoFailedTaskDialog;
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reads the current lock state of the estimate from its database and shows it through
        /// ShowEstimateInUse, with supportsDoNotAsk set to false so the dialog cannot be
        /// suppressed. If reading or showing fails with an exception that ExceptionHelper classes
        /// as catchable, the failure dialog with the exception message is shown instead. It throws
        /// on a null connectionInfo.
        /// </summary>
        public static void ShowEstimateInUseVerifyLock(EstimateConnectionInfo connectionInfo, IntPtr parent)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            try
            {
                // Check to see if we can retrieve the Lock Info
                EstimateDBService service = new EstimateDBService(connectionInfo.DBConnectionInfo);
                // The estimate is read by its Identity through a service on its own database
                // connection. The fresh EstimateInfo decides what ShowEstimateInUse displays,
                // including the message box shown when the estimate is no longer locked.
                EstimateInfo estimateInfo = service.ReadEstimateInfoInternal(connectionInfo.Identity);

                // Show the Task Dialog with the Lock Info
                ShowEstimateInUse(estimateInfo, connectionInfo, false, parent);
            }
            catch (System.Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                // The call to ShowEstimateInUse is also inside the try, so its exceptions land
                // here too. Exceptions that fail the IsCatchableExceptionType filter are not
                // caught and propagate to the caller.
                ShowRetrieveEstimateLockInfoFailed(connectionInfo, exception.Message, parent);
            }
        }

        /// <summary>
        /// Show the task dialog with information about an estimate that is locked.
        /// </summary>
        public static void ShowEstimateInUse(EstimateInfo estimateInfo,
                                             EstimateConnectionInfo connectionInfo,
                                             bool supportsDoNotAsk,
                                             IntPtr parent)
        {
            // Verify the parameters
            if (estimateInfo == null)
            {
                // Only estimateInfo is checked. connectionInfo may be null and is passed unchanged
                // to GetDetailedMessage below.
                throw new ArgumentNullException("estimateInfo");
            }

            // Check to see if the user has checked the "Do not ask me again" checkbox...
            if (supportsDoNotAsk && DataMessagesSettings.Default.DoNotAskEstimateInUseTaskDialog)
            {
                // User has checked "Do not ask me again", so no need to show this dialog,
                // just return gracefully.
                return;
            }

            // An unlocked estimate gets a MessageBox instead of the task dialog, and the method
            // returns before the flag is saved. The display name comes from
            // estimateInfo.ConnectionInfo, not from the connectionInfo parameter.
            if (estimateInfo.LockState == EstimateLockState.Unlocked)
            {
                string connectDisplayString = 
                    ConnectionInfoRenderer.BuildDisplayString(estimateInfo.ConnectionInfo);
                MessageBox.Show(String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.EstimateNoLongerInUseMsg,
                                              connectDisplayString),
                                DataSourceStrings.EstimateNoLongerInUseTitle, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Warning, 
                                MessageBoxDefaultButton.Button1,
                                0);
                return;
            }

            // From here on the estimate is known to be locked.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.OK;

            // Build the Task Dialog from the Lock Info
            setup.ContentText = estimateInfo.GetDetailedMessage(connectionInfo);
            // The content text comes from GetDetailedMessage on the lock info; the expanded text
            // is a fixed string.
            setup.ExpandedInformationText = DataSourceStrings.EstimateInUseTaskDialog_ExpandedInfo;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            // Called after Flags is assigned None, so any changes the hyperlink builder makes to
            // the setup are not overwritten.
            HyperlinkBuilders.BuildLockUnlockHyperlink(setup);
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.EstimateInUseTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            // VerificationText was emptied just above, so the checkbox appears only when the
            // caller passes supportsDoNotAsk.
            if (supportsDoNotAsk)
            {
                setup.VerificationText = TaskDialogSetup.DoNotAskMeAgainText;
            }
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.EstimateInUseTaskDialog;

            TaskDialogIndirect.Show(setup);

            // The setting is written and saved only when the checkbox was offered. Calls with
            // supportsDoNotAsk false never change it.
            if (supportsDoNotAsk)
            {
                DataMessagesSettings.Default.DoNotAskEstimateInUseTaskDialog = setup.IsVerificationChecked;
                DataMessagesSettings.Default.Save();
            }
        }

        /// <summary>
        /// Reports several locked estimates at once. It throws on a null list. When none of them is
        /// locked, it shows a message box instead, and the task dialog lists only the estimates
        /// that are still locked.
        /// </summary>
        public static void ShowMultipleEstimatesInUse(IList<EstimateInfo> estimatesInfo,
                                                      IntPtr parent)
        {
            // Verify the parameters
            if (estimatesInfo == null)
            {
                throw new ArgumentNullException("estimatesInfo");
            }

            // All returns true for an empty list, so an empty list also gets the no-longer-in-use
            // message box rather than a task dialog with nothing to list.
            if (estimatesInfo.All(estimateInfo => estimateInfo.LockState == EstimateLockState.Unlocked))
            {
                // The message has no format arguments; String.Format is called with the format
                // string alone.
                MessageBox.Show(String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.MultipleEstimatesNoLongerInUseMsg),
                                DataSourceStrings.MultipleEstimatesNoLongerInUseTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1,
                                0);
                return;
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.OK;

            // Unlocked estimates are dropped before rendering. Example: three estimates with one
            // unlocked give a range string built from the other two connections.
            string displayString = ConnectionInfoRenderer.BuildRangeDisplayString(ExtractLockedConnectionInfo(estimatesInfo));
            StringBuilder builder = new StringBuilder();
            // AppendLine ends the intro line and the next two AppendLine calls add two empty
            // lines, so the list starts after a gap of two blank lines.
            builder.AppendLine(DataSourceStrings.MultipleEstimatesInUseTaskDialog_Content);
            builder.AppendLine();
            builder.AppendLine();
            builder.Append(displayString);
            setup.ContentText = builder.ToString();
            // Overrides the HideDetailsText label assigned above: the expanded-state label becomes
            // empty while the collapsed-state label keeps ShowDetailsText.
            setup.ExpandedControlText = string.Empty;
            setup.ExpandedInformationText = DataSourceStrings.EstimateInUseTaskDialog_ExpandedInfo;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            // As in the single-estimate dialog, this runs after Flags is assigned, so its changes
            // to the setup survive.
            HyperlinkBuilders.BuildLockUnlockHyperlink(setup);
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.MultipleEstimatesInUseTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.MultipleEstimatesInUseTaskDialog;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that an estimate no longer exists. It throws on a null connectionInfo and shows
        /// the rendered connection in the content and a fixed explanation in the expanded details.
        /// </summary>
        public static void ShowEstimateDoesNotExist(ConnectionInfo connectionInfo,
                                                    IntPtr parent)
        {
            // Verify the parameters
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }
            
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;

            string displayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            // The display string is the only format argument.
            setup.ContentText = String.Format(System.Globalization.CultureInfo.CurrentCulture,
                                              DataSourceStrings.EstimateDoesNotExistTaskDlg_Content,
                                              displayString);
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.ExpandedInformationText = DataSourceStrings.EstimateDoesNotExistTaskDlg_ExpandedInfo;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            // Stop icon, as with the other failures to open.
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.MainInstructionText = DataSourceStrings.EstimateDoesNotExistTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.EstimateDoesNotExistTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that the server behind a connection is unreachable. The wording is chosen with
        /// as-casts in this order: estimate, then database, then anything else treated as a server.
        /// Each branch builds a label of the form: lowered type word, a space, then the name in
        /// single quotes. The optional message and a fixed explanation go into the expanded
        /// details, and a hyperlink is added.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static void ShowOpenDBServerNotAvailable(ConnectionInfo connection,
                                                        string message,
                                                        IntPtr parent)
        {
            // Verify the parameters
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            // The main instruction is the same for every connection kind; only content and title
            // vary.
            setup.MainInstructionText = DataSourceStrings.OpenDBServerNotAvailableTaskDialog_MainInstruction;

            StringBuilder builder = new StringBuilder();

            EstimateConnectionInfo estimateConnection = connection as EstimateConnectionInfo;
            if (estimateConnection != null)
            {
                // An estimate with an empty or null Name is shown as UnknownEstimate.
                string estimateName = !String.IsNullOrEmpty(estimateConnection.Name) ? estimateConnection.Name : DataSourceStrings.UnknownEstimate;
                // The fixed label pattern is formatted with the invariant culture, while the type
                // word is lowered with the current culture. Example: a lowered type word T and the
                // name North give "T 'North'".
                string estimateNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                     "{0} '{1}'",
                                                     DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                     estimateName);


                // The content receives two arguments: the quoted label, then the bare name.
                setup.ContentText = String.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBServerNotAvailableTaskDialog_Content,
                    estimateNameLabel,
                    estimateName);
                setup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
            }
            else
            {
                DBConnectionInfo dbConnection = connection as DBConnectionInfo;
                if (dbConnection != null)
                {
                    // In the database branch the name comes from the InstanceConnectionInfo of the
                    // database, that is, the instance name, and it is used both in the label and
                    // as the bare second argument.
                    string databaseName = dbConnection.InstanceConnectionInfo.Name;
                    string databaseNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                             "{0} '{1}'",
                                                             DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                             databaseName);

                    setup.ContentText = String.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.OpenDBServerNotAvailableTaskDialog_Content,
                        databaseNameLabel,
                        databaseName);
                    setup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
                }
                else
                {
                    // A connection that is neither an estimate nor a database ends up here. Its
                    // name is used only when it is an InstanceConnectionInfo with a non-empty
                    // Name; in every other case it is UnknownServer.
                    InstanceConnectionInfo instanceConnection = connection as InstanceConnectionInfo;
                    string serverName = (instanceConnection != null) && !String.IsNullOrEmpty(instanceConnection.Name) ? 
                        instanceConnection.Name : 
                        DataSourceStrings.UnknownServer;
                    string serverNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                         "{0} '{1}'",
                                                         DataSourceStrings.Server.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                         serverName);

                    setup.ContentText = String.Format(
                        CultureInfo.CurrentCulture,
                        DataSourceStrings.OpenDBServerNotAvailableTaskDialog_Content,
                        serverNameLabel,
                        serverName);
                    setup.WindowTitleText = DataSourceStrings.OpenServerFailedTitle;
                }
            }

            // Build the detailed message, if needed, for the TaskDialog.
            if (!String.IsNullOrEmpty(message))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(message);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // Appended after the optional message, so the expanded details always hold the fixed
            // explanation.
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            // Added after Flags is assigned None, so any flag changes the hyperlink builder makes
            // are kept.
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that a database or estimate cannot be opened because it is not supported. It
        /// throws on a null connection. The content takes only the quoted label, and unlike
        /// ShowOpenDBNotAvailable no fixed explanation is appended, so the expanded details contain
        /// only the trimmed message.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static void ShowOpenDBNotSupported(ConnectionInfo connection,
                                                  string message,
                                                  IntPtr parent)
        {
            // Verify the parameters
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.OpenDBNotSupportedTaskDialog_MainInstruction;

            StringBuilder builder = new StringBuilder();
            EstimateConnectionInfo estimateConnection = connection as EstimateConnectionInfo;
            if (estimateConnection != null)
            {
                // An unnamed estimate falls back to UnknownEstimate.
                string estimateName = !String.IsNullOrEmpty(estimateConnection.Name) ? 
                    estimateConnection.Name :
                    DataSourceStrings.UnknownEstimate;
                string estimateNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                         "{0} '{1}'",
                                                         DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                         estimateName);


                setup.ContentText = String.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBNotSupportedTaskDialog_Content,
                    estimateNameLabel);
                setup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
            }
            else
            {
                // Any connection that is not an estimate is resolved to its database connection.
                // An empty name is shown as UnknownDatabase.
                DBConnectionInfo dbConnection = ConnectionInfoNavigator.GetDBConnectionInfo(connection);
                string databaseName = !String.IsNullOrEmpty(dbConnection.Name) ?
                    dbConnection.Name :
                    DataSourceStrings.UnknownDatabase;
                // The same invariant "{0} '{1}'" label as above, here with the lowered database
                // word.
                string databaseNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                         "{0} '{1}'",
                                                         DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                         databaseName);

                setup.ContentText = String.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBNotSupportedTaskDialog_Content,
                    databaseNameLabel);
                setup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
            }

            // Build the detailed message, if needed, for the TaskDialog.
            if (!String.IsNullOrEmpty(message))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(message);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // With a null or empty message the builder is still empty, so this assigns an empty
            // string.
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Same structure as ShowOpenDBNotSupported, using the upgrade-required strings: estimate
        /// or database label in the content, and only the trimmed message in the expanded details.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static void ShowOpenDBUpgradeRequired(ConnectionInfo connection,
                                                     string message,
                                                     IntPtr parent)
        {
            // Verify the parameters
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.OpenDBUpgradeRequiredTaskDialog_MainInstruction;

            StringBuilder builder = new StringBuilder();
            EstimateConnectionInfo estimateConnection = connection as EstimateConnectionInfo;
            if (estimateConnection != null)
            {
                // An unnamed estimate falls back to UnknownEstimate.
                string estimateName = !String.IsNullOrEmpty(estimateConnection.Name) ? 
                    estimateConnection.Name :
                    DataSourceStrings.UnknownEstimate;
                string estimateNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                         "{0} '{1}'",
                                                         DataSourceStrings.Estimate.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                         estimateName);


                setup.ContentText = String.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBUpgradeRequiredTaskDialog_Content,
                    estimateNameLabel);
                setup.WindowTitleText = DataSourceStrings.OpenEstimateFailedTitle;
            }
            else
            {
                // A non-estimate connection is resolved to its database connection, and an empty
                // name becomes UnknownDatabase.
                DBConnectionInfo dbConnection = ConnectionInfoNavigator.GetDBConnectionInfo(connection);
                string databaseName = !String.IsNullOrEmpty(dbConnection.Name) ? 
                    dbConnection.Name :
                    DataSourceStrings.UnknownDatabase;
                string databaseNameLabel = String.Format(CultureInfo.InvariantCulture,
                                                         "{0} '{1}'",
                                                         DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture),
                                                         databaseName);

                setup.ContentText = String.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.OpenDBUpgradeRequiredTaskDialog_Content,
                    databaseNameLabel);
                setup.WindowTitleText = DataSourceStrings.OpenDatabaseFailedTitle;
            }

            // Build the detailed message, if needed, for the TaskDialog.
            if (!String.IsNullOrEmpty(message))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(message);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // Empty when no message was given, because no fixed text is appended in this method.
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports an offline server given only its name. A null or empty name is replaced by
        /// UnknownServer; the reassignment affects only the local parameter. The trimmed message,
        /// if any, precedes the fixed explanation in the expanded details.
        /// </summary>
        public static void ShowServerOffline(string serverName, string detailedErrorMessage, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            StringBuilder builder = new StringBuilder();

            if (string.IsNullOrEmpty(serverName))
            {
                serverName = DataSourceStrings.UnknownServer;
            }

            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                // The message is trimmed and then followed by a line break and a blank line before
                // the fixed text.
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            setup.WindowTitleText = DataSourceStrings.ServerOfflineTaskDialog;
            setup.MainInstructionText = DataSourceStrings.ServerOfflineTaskDialog_MainInstruction;
            // The server name, or its fallback, is the only format argument.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.ServerOfflineTaskDialog_Content,
                serverName);
            // Always appended, so the expanded details are never empty.
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            // The hyperlink is added last, after Flags is assigned None.
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports an unsupported server given only its name. No fallback is applied: a null
        /// serverName formats as an empty string. The content uses the invalid-server-operation
        /// string, and the expanded details end with the database-not-supported explanation.
        /// </summary>
        public static void ShowServerNotSupported(string serverName, string detailedErrorMessage, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.ServerNotSupportedTaskDialog_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.ServerNotSupportedTaskDialog;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // The content string comes from the InvalidServerOperation set rather than a
            // ServerNotSupported set.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.InvalidServerOperationTaskDialog_Content_Invalid,
                serverName);
            // The fixed explanation is appended after any trimmed message.
            builder.Append(DataSourceStrings.DBNotSupportedTaskDialog_ExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that a database is not supported. It throws on a null connectionInfo, puts the
        /// rendered connection in the content, and fills the expanded details with the trimmed
        /// message, if any, followed by the fixed not-supported explanation.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static void ShowDBNotSupported(ConnectionInfo connectionInfo, 
                                              string detailedErrorMessage, 
                                              IntPtr parent)
        {
            // Verify the parameters
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            StringBuilder builder = new StringBuilder();
                        
            // Build the detailed message, if needed, for the TaskDialog.
            if (!String.IsNullOrEmpty(detailedErrorMessage))
            {
                // The message is trimmed, then separated from the fixed text by a line break and a
                // blank line.
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            string connectDisplayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            setup.ContentText = String.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.DBNotSupportedTaskDialog_Content,
                connectDisplayString);

            // Appended even without a message, so the expanded area always has content.
            builder.Append(DataSourceStrings.DBNotSupportedTaskDialog_ExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.MainInstructionText = DataSourceStrings.DBNotSupportedTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = DataSourceStrings.DBNotSupportedTaskDialog;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Asks the user to let another application close a data source. It throws on a null
        /// connectionInfo. shutdownOption and closeAllOpenDataSources choose the title and content,
        /// TaskDialogHelper adds the close options and error details, and the dialog runs in
        /// emulated mode. ConvertShutdownResult turns the raw result into the returned bool.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "ConnectionInfoRenderer will takeover this functionality in the very near future.")]
        public static bool ShowForceShutdownDataSource(ConnectionInfo connectionInfo,
                                                       string applicationName,
                                                       ApplicationShutdownOption shutdownOption,
                                                       bool closeAllOpenDataSources,
                                                       string errorMessage,
                                                       string detailedErrorMessage,
                                                       IntPtr parent)
        {
            // Verify the parameters
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            // This is the default title. The forced-shutdown branch below replaces it.
            setup.WindowTitleText = DataSourceStrings.ForceShutdownDataSourceTaskDlg;
            // A null or empty application name is shown as UnknownApplicationName in every content
            // variant.
            if (string.IsNullOrEmpty(applicationName))
            {
                applicationName = DataSourceStrings.UnknownApplicationName;
            }
            StringBuilder builder = new StringBuilder();
            // Each branch formats two arguments: this display string, then the application name.
            string connectionDisplayString = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            // The ForcedShutdown option takes priority over closeAllOpenDataSources, and it also
            // changes the window title.
            if (shutdownOption == ApplicationShutdownOption.ForcedShutdown)
            {
                // Forced shutdown changes the title as well as the content.
                setup.WindowTitleText = DataSourceStrings.ForceShutdownApplicationTaskDlg;
                builder.Append(string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.ForceShutdownDataSourceTaskDlg_Content,
                    connectionDisplayString,
                    applicationName));
            }
            else if (closeAllOpenDataSources)
            {
                // closeAllOpenDataSources is read only when the shutdown is not forced. Example:
                // (ForcedShutdown, true) gives the forced text, (any other option, true) gives
                // CloseDataSource, and (any other option, false) gives AllDataSourcesClosed.
                builder.Append(string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.ForceShutdownDataSourceTaskDlg_Content_CloseDataSource,
                    connectionDisplayString,
                    applicationName));
            }
            else
            {
                builder.Append(string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.ForceShutdownDataSourceTaskDlg_Content_AllDataSourcesClosed,
                    connectionDisplayString,
                    applicationName));
            }
            // The same condition is tested again to append a space and an extra message, so forced
            // content reads: base text, a space, then ForceShutdownMainContentAppendMsg.
            if (shutdownOption == ApplicationShutdownOption.ForcedShutdown)
            {
                builder.Append(" ");
                builder.Append(DataSourceStrings.ForceShutdownMainContentAppendMsg);
            }
            setup.ContentText = builder.ToString();

            // The close options are added only after the content is final. The two labels are then
            // cleared, which replaces the ShowDetails and HideDetails labels assigned near the
            // top.
            TaskDialogHelper.AddApplicationCloseOptions(setup, shutdownOption);
            setup.CollapsedControlText = string.Empty;
            setup.ExpandedControlText = string.Empty;
            // Both the short error message and the detailed one are handed to the helper, which
            // fills the expanded area.
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, errorMessage, detailedErrorMessage);

            // The OR keeps whatever flags the setup already holds and adds hyperlink support,
            // instead of replacing them as the other methods do with None.
            setup.Flags |= TaskDialogFlags.EnableHyperlinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.MainInstructionText = DataSourceStrings.ForceShutdownDataSourceTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            // A fixed width of 250, where most dialogs here leave Width at 0.
            setup.Width = 250;

            // The only call in this class that passes an emulation mode to Show.
            TaskDialogResult result = TaskDialogIndirect.Show(setup, TaskDialogEmulationMode.Emulate);

            // The raw result is not compared here; the helper interprets it together with the same
            // shutdownOption used to build the buttons.
            return TaskDialogHelper.ConvertShutdownResult(shutdownOption, result);
        }

        /// <summary>
        /// Warns that an estimate is open elsewhere and offers two command links. It throws on a
        /// null connectionInfo and returns true only for the first link (ID 100).
        /// </summary>
        public static bool ShowEstimateOpenedInEstimatingTaskDialog(ConnectionInfo connectionInfo,
                                                                    IntPtr parent)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            // No common buttons are requested, so the two command links added below are the only
            // choices.
            setup.CommonButtons = 0;
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_Content,
                ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 250;
            setup.WindowTitleText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog;

            // The IDs 100 and 101 are compared against the raw result, so they must differ from
            // each other.
            TaskDialogButton continueButton = default(TaskDialogButton);
            continueButton.ButtonId = 100;
            continueButton.ButtonText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_CommandLinkButton1;
            TaskDialogButton cancelButton = default(TaskDialogButton);
            cancelButton.ButtonId = 101;
            cancelButton.ButtonText = DataSourceStrings.EstimateOpenedInEstimatingTaskDialog_CommandLinkButton2;
            setup.Buttons.Add(continueButton);
            setup.Buttons.Add(cancelButton);

            // The second link, closing the dialog or any other result all return false.
            return TaskDialogIndirect.Show(setup) == (TaskDialogResult)continueButton.ButtonId;
        }

        /// <summary>
        /// The plural form of the dialog above: no connection is named, and it uses the same two
        /// link IDs and the same rule that only ID 100 returns true.
        /// </summary>
        public static bool ShowMultipleEstimatesOpenedInEstimatingTaskDialog(IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = 0;
            setup.ContentText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_Content;
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 250;
            setup.WindowTitleText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog;

            TaskDialogButton continueButton = default(TaskDialogButton);
            continueButton.ButtonId = 100;
            continueButton.ButtonText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_CommandLinkButton1;
            TaskDialogButton cancelButton = default(TaskDialogButton);
            cancelButton.ButtonId = 101;
            cancelButton.ButtonText = DataSourceStrings.MultipleEstimatesOpenedInEstimatingTaskDialog_CommandLinkButton2;
            setup.Buttons.Add(continueButton);
            setup.Buttons.Add(cancelButton);

            // True only for the continue link.
            return TaskDialogIndirect.Show(setup) == (TaskDialogResult)continueButton.ButtonId;
        }

        /// <summary>
        /// Convenience overload that forwards to the four-argument form with the Stop icon.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowCatalogDBReadFailed(ConnectionInfo connectionInfo, 
                                                   string detailedErrorMessage, 
                                                   IntPtr parent)
        {
            ShowCatalogDBReadFailed(connectionInfo, detailedErrorMessage, TaskDialogIcon.Stop, parent);
        }

        /// <summary>
        /// Reports a failed catalog read with an icon chosen by the caller. A null connectionInfo
        /// is shown as the NoDatabase text. The trimmed message, if any, is followed by the fixed
        /// connection-failure explanation in the expanded details, and a hyperlink is added.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowCatalogDBReadFailed(ConnectionInfo connectionInfo,
                                                   string detailedErrorMessage,
                                                   TaskDialogIcon mainIcon,
                                                   IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.CatalogDBReadFailedTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.CatalogDBReadFailedTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                // The message is trimmed and followed by a line break and a blank line.
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // The rendered connection, or NoDatabase, is the only argument.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.CatalogDBReadFailedTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            // The only dialog in this class whose main icon comes from the caller.
            setup.MainIcon = mainIcon;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Same layout as the catalog read failure, with authorization wording and the
        /// SecurityError icon. A null connectionInfo becomes NoDatabase.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowCatalogDBReadNotAuthorized(ConnectionInfo connectionInfo,
                                                          string detailedErrorMessage,
                                                          IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.CatalogDBReadNotAuthorizedTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.CatalogDBReadNotAuthorizedTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.CatalogDBReadNotAuthorizedTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            // The fixed connection-failure explanation always follows any trimmed message.
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.SecurityError;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports an unavailable catalog. There is no message parameter, so the expanded details
        /// are only the fixed explanation. A null connectionInfo becomes NoDatabase.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowCatalogDBNotAvailable(ConnectionInfo connectionInfo, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.CatalogDBNotAvailableTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.CatalogDBNotAvailableTaskDlg;
            StringBuilder builder = new StringBuilder();

            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.CatalogDBNotAvailableTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            // This is the only text ever appended to the builder in this method.
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports a failed catalog save with the same layout as the read failure: placeholder for
        /// a null connection, trimmed message, then the fixed explanation and a hyperlink.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowCatalogDBSaveFailed(ConnectionInfo connectionInfo,
                                                   string detailedErrorMessage,
                                                   IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.CatalogDBSaveFailedTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.CatalogDBSaveFailedTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.CatalogDBSaveFailedTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            // The fixed explanation is appended whether or not a message was given.
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that the user may not edit the catalog. It uses the Shield icon, shows
        /// NoDatabase for a null connection, and adds no fixed explanation and no hyperlink.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowCatalogDBEditNotAuthorized(ConnectionInfo connectionInfo,
                                                          string detailedErrorMessage,
                                                          IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.CatalogDBEditNotAuthorizedTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.CatalogDBEditNotAuthorizedTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.CatalogDBEditNotAuthorizedTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            // Empty when no message was given, since nothing else is appended.
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports a failed read of authorization data. The layout is the same as the catalog read
        /// failure, but with a fixed width of 300.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowAuthorizationManagerReadFailed(ConnectionInfo connectionInfo,
                                                              string detailedErrorMessage,
                                                              IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.AuthorizationManagerReadFailedTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.AuthorizationManagerReadFailedTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.AuthorizationManagerReadFailedTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            builder.Append(DataSourceStrings.ServerOrDatabaseConnectionFailureExpandedInfo);
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.VerificationText = string.Empty;
            // The widest fixed width in this class; most dialogs leave Width at 0.
            setup.Width = 300;
            HyperlinkBuilders.BuildSqlServerErrorHyperlink(setup);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that the named task is not permitted. A null and an empty task both throw
        /// ArgumentNullException, because the test is IsNullOrEmpty. Width is not assigned, so it
        /// stays as BuildSetup left it.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowTaskNotAuthorized(string task, IntPtr parent)
        {
            // Verify the parameters
            if (string.IsNullOrEmpty(task))
            {
                throw new ArgumentNullException("task");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.TaskNotAuthorizedTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.TaskNotAuthorizedTaskDlg;

            // The task string is the only format argument.
            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.TaskNotAuthorizedTaskDlg_Content,
                task);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.SecurityError;
            setup.VerificationText = string.Empty;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports missing SQL permissions. A null connection becomes NoDatabase, and the expanded
        /// details contain only the trimmed message, with no fixed explanation.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowSqlPermissionsError(ConnectionInfo connectionInfo,
                                                   string detailedErrorMessage,
                                                   IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.SqlPermissionsErrorTaskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.SqlPermissionsErrorTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            setup.ContentText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.SqlPermissionsErrorTaskDlg_Content,
                connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            // An empty string when no message was given.
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.SecurityError;
            setup.VerificationText = string.Empty;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that editing is not permitted. An estimate connection gets estimate wording; any
        /// other connection, including null, gets database wording. The expanded details hold only
        /// the trimmed message.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowEditNotAuthorized(
            ConnectionInfo connectionInfo,
            string detailedErrorMessage,
            IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            // The is-test is false for null, so a null connection is treated as a database.
            string contextString = connectionInfo is EstimateConnectionInfo ? DataSourceStrings.Estimate : DataSourceStrings.Database;
            // The main instruction takes the context word lowered with the current culture.
            setup.MainInstructionText = string.Format(
                CultureInfo.CurrentCulture,
                DataSourceStrings.EditNotAuthorizedTaskDlg_MainInstruction,
                contextString.ToLower(CultureInfo.CurrentCulture));
            setup.WindowTitleText = DataSourceStrings.EditNotAuthorizedTaskDlg;

            StringBuilder builder = new StringBuilder();
            // Build the detailed message, if needed, for the TaskDialog.
            if (!string.IsNullOrEmpty(detailedErrorMessage))
            {
                string errorMessage = TaskDialogHelper.TrimErrorMessage(detailedErrorMessage);
                builder.Append(errorMessage);
                builder.AppendLine();
                builder.AppendLine();
            }

            // The estimate content takes only the display string. The database content takes the
            // display string, or NoDatabase for null, followed by the lowered context word.
            if (connectionInfo is EstimateConnectionInfo)
            {
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.EstimateEditNotAuthorizedTaskDlg_Content,
                    ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            }
            else
            {
                setup.ContentText = string.Format(
                    CultureInfo.CurrentCulture,
                    DataSourceStrings.EditNotAuthorizedTaskDlg_Content,
                    connectionInfo == null ? DataSourceStrings.NoDatabase : ConnectionInfoRenderer.BuildDisplayString(connectionInfo),
                    contextString.ToLower(CultureInfo.CurrentCulture));
            }
            setup.ExpandedInformationText = builder.ToString();
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.SecurityError;
            setup.VerificationText = string.Empty;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Fixed-text warning that a checked-out standard database cannot be edited. It takes no
        /// connection and no message, and the content is used as stored.
        /// </summary>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "This StringBuilder will not be parsed.")]
        public static void ShowStandardDBCheckedOutCannotBeEdited(IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.MainInstructionText = DataSourceStrings.StandardDBCheckedOutCannotBeEditedTskDlg_MainInstruction;
            setup.WindowTitleText = DataSourceStrings.StandardDBCheckedOutCannotBeEditedTaskDlg;

            setup.ContentText = DataSourceStrings.StandardDBCheckedOutCannotBeEditedTaskDlg_Content;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.VerificationText = string.Empty;

            TaskDialogIndirect.Show(setup);
        }

        #region Utilities

        /// <summary>
        /// Maps a database kind to its lowered display word. AddressBook, Estimate, Standard,
        /// ReportDesign and ExternalReport each get their own string; Standard maps to the generic
        /// database word.
        /// </summary>
        internal static string GetDatabaseTypeString(EstimatingDBKind databaseType)
        {
            // Returned for any kind not matched below. Unlike the matched words, it is not
            // lowered.
            string dbTypeString = DataSourceStrings.UnknownDatabaseType;
            if (databaseType == EstimatingDBKind.AddressBook)
            {
                dbTypeString = DataSourceStrings.AddressBook.ToLower(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
            else if (databaseType == EstimatingDBKind.Estimate)
            {
                dbTypeString = DataSourceStrings.Estimate.ToLower(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
            else if (databaseType == EstimatingDBKind.Standard)
            {
                dbTypeString = DataSourceStrings.Database.ToLower(System.Globalization.CultureInfo.CurrentCulture);
            }
            else if (databaseType == EstimatingDBKind.ReportDesign)
            {
                dbTypeString = DataSourceStrings.ReportDesignDatabaseTypeName.ToLower(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
            else if (databaseType == EstimatingDBKind.ExternalReport)
            {
                dbTypeString = DataSourceStrings.ExternalReportDatabaseTypeName.ToLower(
                    System.Globalization.CultureInfo.CurrentCulture);
            }
            return dbTypeString;
        }

        /// <summary>
        /// Returns the connection info of the estimates that are locked.
        /// </summary>
        /// <param name="estimatesInfo">The estimates to derive the connection info from.  Cannot be null.</param>
        /// <returns>Returns an enumerable containing the locked connection info.</returns>
        /// <exception cref="ArgumentNullException">Thrown when estimatesInfo is null.</exception>
        private static IEnumerable<ConnectionInfo> ExtractLockedConnectionInfo(IEnumerable<EstimateInfo> estimatesInfo)
        {
            // Verify the parameters
            if (estimatesInfo == null)
            {
                throw new ArgumentNullException("estimatesInfo");
            }

            // Keeps every estimate whose LockState is not Unlocked, takes its ConnectionInfo, and
            // casts each item to ConnectionInfo so that the sequence has the element type the
            // renderer expects. ToList runs the filter once during this call, so later changes to
            // the input list do not affect the result.
            return estimatesInfo
                .Where(estimateInfo => estimateInfo.LockState != EstimateLockState.Unlocked)
                .Select(estimateInfo => estimateInfo.ConnectionInfo)
                .Cast<ConnectionInfo>()
                .ToList();
        }

        #endregion
    }
}
