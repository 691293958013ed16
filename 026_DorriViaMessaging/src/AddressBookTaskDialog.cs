/*
 * Shows warning and error task dialogs about address book, connection and company lookup problems.
 * Each method gets a TaskDialogSetup from TaskDialogHelper.BuildSetup(parent), fills it with
 * AddressBookStrings text, icons, buttons and a width, then hands it to TaskDialogIndirect.Show.
 * Most methods only inform the user and return nothing. ShowCompanyNotFoundAndReplace and
 * ShowAddressBookInfoNotFoundTaskDialog add custom command-link buttons with ids 100 and 101, and
 * report true only when the dialog result equals 100. ShowAddressBookInfoNotFoundTaskDialog also
 * reads and saves a user setting, so a checked "do not ask" box suppresses later calls.
 */
using System;
using System.Globalization;
using DorriVia;
using DorriVia.Messaging.Properties;
using Sage.UserInteraction.TaskDialog;

namespace DorriVia.Messaging
{
    /// <summary>
    /// Task dialogs for various events related to the Address Book.
    /// </summary>
    public static class AddressBookTaskDialog
    {
        /// <summary>
        /// Builds and shows the company not found task dialog.
        /// </summary>
        /// <param name="companyName">The name of the company.</param>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowCompanyNotFound(string companyName, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            // The expander captions matter only because ExpandedInformationText is filled further
            // down; the dialogs that set no expanded text skip these two lines.
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Ok;

            // A null or empty name selects the AltContent resource instead. It is still formatted
            // with companyName as the argument, and a null argument formats as an empty string, so
            // no exception occurs.
            if (String.IsNullOrEmpty(companyName))
            {
                setup.ContentText = String.Format(CultureInfo.CurrentCulture, AddressBookStrings.SubCompanyNotFoundTaskDlg_AltContent, companyName);
            }
            else
            {
                setup.ContentText = String.Format(CultureInfo.CurrentCulture, AddressBookStrings.SubCompanyNotFoundTaskDlg_Content, companyName);
            }

            // The two newlines leave a blank line between the formatted content and the
            // sort-as-update hint. They must follow the branch above, because += appends to
            // whichever content text was chosen there.
            setup.ContentText += Environment.NewLine;
            setup.ContentText += Environment.NewLine;
            setup.ContentText += AddressBookStrings.CompanyNotFoundSortAsUpdate;
            setup.ExpandedInformationText = AddressBookStrings.SubCompanyNotFoundTaskDlg_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.SubCompanyNotFoundTaskDlg_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.SubCompanyNotFoundTaskDlg;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.VerificationText = String.Empty;
            // Width 0 is used in most of these dialogs; only ShowAddressBookConnectionFailed sets
            // an explicit width.
            setup.Width = 0;

            // The result is ignored because the dialog offers only the OK button and no choice to
            // report.
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the address book not found task dialog.
        /// </summary>
        /// <param name="connectionInfo">The connection informationof the address book.</param>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowAddressBookNotFound(ConnectionInfo connectionInfo, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.Ok;
            // A null connectionInfo is rendered as the NoAddressBook text, so
            // ConnectionInfoRenderer.BuildDisplayString is only called with a non-null value. The
            // chosen string is the single format argument.
            setup.ContentText = String.Format(
                CultureInfo.CurrentCulture,
                AddressBookStrings.AddressBookNotFoundTaskDlg_Content,
                connectionInfo == null ? AddressBookStrings.NoAddressBook : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = AddressBookStrings.AddressBookNotFoundTaskDlg_MainInstruction;
            setup.VerificationText = String.Empty;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.AddressBookNotFoundTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the address book not specified task dialog.
        /// </summary>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowAddressBookNotSpecified(IntPtr parent)
        {
            // There is no expanded information here, so the details expander captions are not set.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CommonButtons = TaskDialogCommonButtons.Ok;
            setup.ContentText = AddressBookStrings.AddressBookNotSpecifiedTaskDlg_Content;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = AddressBookStrings.AddressBookNotSpecifiedTaskDlg_MainInstruction;
            setup.VerificationText = String.Empty;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.AddressBookNotSpecifiedTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the address book connection failed task dialog.
        /// </summary>
        /// <param name="connectionInfo">The connection informationof the address book.</param>
        /// <param name="message">The failure message.</param>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowAddressBookConnectionFailed(ConnectionInfo connectionInfo, string message, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            // An empty or null message is replaced before use. The same value then feeds both the
            // content format and the expanded error area, so neither shows a blank.
            if (String.IsNullOrEmpty(message))
            {
                message = AddressBookStrings.NoDetailedMessage;
            }

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Ok;
            // Two format arguments are passed in order: the connection display string (or
            // NoAddressBook when null), then the possibly defaulted message.
            setup.ContentText = String.Format(
                CultureInfo.CurrentCulture,
                AddressBookStrings.AddressBookConnectionFailedTaskDlg_Content,
                connectionInfo == null ? AddressBookStrings.NoAddressBook : ConnectionInfoRenderer.BuildDisplayString(connectionInfo),
                message);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            // This is the only dialog in this class that uses the Error icon; every other one uses
            // Warning.
            setup.MainIcon = TaskDialogIcon.Error;
            setup.MainInstructionText = AddressBookStrings.AddressBookConnectionFailedTaskDlg_MainInstruction;
            setup.VerificationText = String.Empty;
            // A fixed width of 250 is set here, while the other dialogs leave Width at 0.
            setup.Width = 250;
            setup.WindowTitleText = AddressBookStrings.AddressBookConnectionFailedTaskDlg;
            // This runs after the message defaulting, so the expanded area receives
            // NoDetailedMessage rather than an empty message. An empty string is passed as the
            // second argument.
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, message, String.Empty);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the address book refresh task dialog.
        /// </summary>
        /// <param name="connectionInfo">The connection informationof the address book.</param>
        /// <param name="message">The failure message.</param>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowAddressBookRefreshFailure(ConnectionInfo connectionInfo, string message, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Ok;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.Flags = TaskDialogFlags.None;

            // The display string starts as the NoAddressBook text and is replaced only when
            // connectionInfo is non-null. Unlike ShowAddressBookConnectionFailed, the message is
            // not defaulted, so a null message formats as an empty string.
            string connectionInfoTest = AddressBookStrings.NoAddressBook;
            if (connectionInfo != null)
            {
                connectionInfoTest = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            }

            setup.ContentText = String.Format(CultureInfo.CurrentCulture, AddressBookStrings.ShowAddressBookRefreshFailure_Content, connectionInfoTest, message);
            setup.ExpandedInformationText = AddressBookStrings.ShowAddressBookRefreshFailure_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.ShowAddressBookRefreshFailure_MainInstruction;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.WindowTitleText = AddressBookStrings.ShowAddressBookRefreshFailure;
            setup.VerificationText = String.Empty;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the company not found and replace task dialog.
        /// </summary>
        /// <param name="companyName">The name of the company.</param>
        /// <param name="databaseType">The database type.</param>
        /// <param name="parent">The handle to the parent window.</param>
        /// <returns><see langword="true" /> if the user has elected to retry the sort as update. Otherwise, <see langword="false" />.</returns>
        public static bool ShowCompanyNotFoundAndReplace(string companyName, EstimatingDBKind databaseType, IntPtr parent)
        {
            // The buttons are limited to the two custom command links added below, so no common
            // buttons are set.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.None;

            // The database type text is computed once and used by both content branches.
            string databaseTypeString = DataSourceTaskDialog.GetDatabaseTypeString(databaseType);

            // With no company name, only the database type string is formatted into the AltContent
            // resource. Otherwise the name and the type are passed in that order.
            if (String.IsNullOrEmpty(companyName))
            {
                setup.ContentText = String.Format(CultureInfo.CurrentCulture, AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_AltContent, databaseTypeString);
            }
            else
            {
                setup.ContentText = String.Format(CultureInfo.CurrentCulture, AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_Content, companyName, databaseTypeString);
            }

            setup.ContentText += Environment.NewLine;
            setup.ContentText += Environment.NewLine;
            setup.ContentText += AddressBookStrings.CompanyNotFoundSortAsUpdate;
            setup.ExpandedInformationText = AddressBookStrings.SubCompanyNotFoundTaskDlg_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg;
            // UseCommandLinks makes the custom buttons in setup.Buttons appear as command links
            // rather than plain push buttons.
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.VerificationText = String.Empty;
            setup.Width = 0;

            // Ids 100 and 101 are custom button ids. The return value depends only on whether the
            // dialog result equals button1's id.
            TaskDialogButton button1 = new TaskDialogButton()
            {
                ButtonId = 100,
                ButtonText = AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_CommandLinkButton1
            };

            TaskDialogButton button2 = new TaskDialogButton()
            {
                ButtonId = 101,
                ButtonText = AddressBookStrings.ExitWindowCommandLinkButton
            };

            setup.Buttons.Add(button1);
            setup.Buttons.Add(button2);

            TaskDialogResult result = TaskDialogIndirect.Show(setup);
            // The result is cast to int and compared with 100. For example, choosing the exit link
            // (101) gives false. Any other way of closing the dialog also yields a value other
            // than 100, so the method returns false.
            return (int)result == button1.ButtonId;
        }

        /// <summary>
        /// Builds and shows the address book connection failure task dialog.
        /// </summary>
        /// <param name="message">The failure message.</param>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowAddressBookConnectionFailureTaskDialog(string message, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Ok;

            // The fallback text here comes from Strings.NoErrorInfoAvailable, not from the
            // AddressBookStrings resource used in ShowAddressBookConnectionFailed.
            if (String.IsNullOrEmpty(message))
            {
                message = Strings.NoErrorInfoAvailable;
            }

            setup.ContentText = AddressBookStrings.AddressBookConnectionFailureTaskDialog_Content;
            // The failure message appears only in the expanded details, formatted into the
            // ExpandedInfo resource. The visible content stays a fixed resource string.
            setup.ExpandedInformationText = String.Format(CultureInfo.CurrentCulture, AddressBookStrings.AddressBookConnectionFailureTaskDialog_ExpandedInfo, message);
            setup.MainInstructionText = AddressBookStrings.AddressBookConnectionFailureTaskDialog_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.AddressBookConnectionFailureTaskDialog;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the address book database not found task dialog.
        /// </summary>
        /// <param name="parent">The handle to the parent window.</param>
        public static void ShowAddressBookConnectionFailureTaskDialog(IntPtr parent)
        {
            // This parameterless overload shares its name with the message overload, but it fills
            // the dialog with the AddressBookDatabaseNotFound resources and includes no caller
            // message. VerificationText is not assigned, so it keeps whatever BuildSetup provides.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Ok;
            setup.ContentText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog_Content;
            setup.ExpandedInformationText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Builds and shows the address book info not found task dialog.
        /// </summary>
        /// <param name="canRemoveABInfo">Flag indicating whether or not the remove AB info button should be added.</param>
        /// <param name="parent">The handle to the parent window.</param>
        /// <returns><see langword="true" /> if the user has elected to remove the address book info. Otherwise, <see langword="false" />.</returns>
        public static bool ShowAddressBookInfoNotFoundTaskDialog(bool canRemoveABInfo, IntPtr parent)
        {
            // Once the user has checked "do not ask me again", the method returns false
            // immediately. No dialog is shown and the setting is not written again.
            if (Settings.Default.DoNotAskAddressBookInfoNotFoundTaskDialog ==  true)
            {
                return false;
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.None;
            setup.ContentText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_Content;
            setup.Flags = TaskDialogFlags.None;

            // When canRemoveABInfo is false, no custom buttons are added and Flags stays None.
            // Because no button with id 100 exists, the comparison below cannot pick the remove
            // action.
            if (canRemoveABInfo)
            {
                setup.ContentText += Environment.NewLine;
                setup.ContentText += Environment.NewLine;
                setup.ContentText += AddressBookStrings.AddressBookInfoNotFoundTaskDialog_Content_Remove;
                setup.Flags = TaskDialogFlags.UseCommandLinks;

                // The remove button uses id 100, which is the value checked after Show returns.
                // Choosing the second button (101) makes the method return false.
                TaskDialogButton removeButton = new TaskDialogButton()
                {
                    ButtonId = 100,
                    ButtonText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_CommandLinkButton1
                };

                TaskDialogButton telUserButton = new TaskDialogButton()
                {
                    ButtonId = 101,
                    ButtonText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_CommandLinkButton2
                };

                setup.Buttons.Add(removeButton);
                setup.Buttons.Add(telUserButton);
            }

            setup.ExpandedInformationText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_ExpandedInfo;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_MainInstruction;
            // Setting VerificationText adds the "do not ask me again" checkbox. Its state is read
            // from setup.IsVerificationChecked after the dialog closes.
            setup.VerificationText = TaskDialogSetup.DoNotAskMeAgainText;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog;

            TaskDialogResult result = TaskDialogIndirect.Show(setup);
            // The custom id 100 is cast to TaskDialogResult so it can be compared directly with
            // the value Show returned.
            bool userSelectedRemoveButton = result == (TaskDialogResult)100;

            // The checkbox state is saved whichever button was chosen. For example, checking the
            // box and picking remove returns true and suppresses all later calls; leaving it
            // unchecked writes false. Save() persists the value beyond this session.
            Settings.Default.DoNotAskAddressBookInfoNotFoundTaskDialog = setup.IsVerificationChecked;
            Settings.Default.Save();

            return userSelectedRemoveButton;
        }
    }
}
