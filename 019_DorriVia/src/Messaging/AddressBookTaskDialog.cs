/*
 * Shows Windows task dialogs for address book problems: a company missing from the address book,
 * an address book that is missing, not specified or unreachable, and failed refresh or sort-as
 * updates. Every method follows the same path. TaskDialogHelper.BuildSetup creates a setup tied to
 * the parent window handle. The method then fills in localized texts from AddressBookStrings,
 * icons, buttons and flags, and TaskDialogIndirect.Show displays the dialog. Address book
 * connection details are rendered by ConnectionInfoRenderer, with a fixed no-address-book text
 * used for a null connection. Two methods return a bool built from the chosen button id, and one
 * of them also reads and writes a persisted do-not-ask setting.
 */
using System;
using System.Globalization;
using Sage.Messaging;
using Sage.UserInteraction.TaskDialog;

namespace DorriVia.Messaging
{
    /// <summary>
    /// Stateless holder of the dialog methods. Each call builds and shows a fresh setup, so nothing
    /// carries over between calls except the saved do-not-ask setting.
    /// </summary>
    internal static class AddressBookTaskDialog
    {
        /// <summary>
        /// Tells the user a company could not be found in the address book. A null or empty name
        /// switches to the alternate content format. In both cases a blank line and the sort-as
        /// update note are appended, and fixed details sit in a collapsible expanded area.
        /// </summary>
        public static void ShowCompanyNotFound(string companyName, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            // Captions for the toggle that expands or collapses the ExpandedInformationText
            // assigned below.
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            if (string.IsNullOrEmpty(companyName))
            {
                setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.SubCompanyNotFoundTaskDlg_AltContent , companyName);
            }
            else
            {
                setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.SubCompanyNotFoundTaskDlg_Content , companyName);
            }
            // The two newlines put one blank line between the formatted content and the appended
            // sort-as note.
            setup.ContentText += Environment.NewLine;
            setup.ContentText += Environment.NewLine;
            setup.ContentText += AddressBookStrings.CompanyNotFoundSortAsUpdate;


            setup.ExpandedInformationText = AddressBookStrings.SubCompanyNotFoundTaskDlg_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.SubCompanyNotFoundTaskDlg_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.SubCompanyNotFoundTaskDlg;

            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.VerificationText = string.Empty;
            // Width 0 is passed as-is. ShowAddressBookConnectionFailed is the only method here
            // that sets a nonzero width (250).
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that the address book could not be found. A null connectionInfo shows the
        /// NoAddressBook text instead of a rendered connection description. No expanded area or
        /// toggle captions are configured.
        /// </summary>
        public static void ShowAddressBookNotFound(ConnectionInfo connectionInfo, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.AddressBookNotFoundTaskDlg_Content,
                connectionInfo == null ? AddressBookStrings.NoAddressBook : ConnectionInfoRenderer.BuildDisplayString(connectionInfo));
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.MainInstructionText = AddressBookStrings.AddressBookNotFoundTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.AddressBookNotFoundTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports that no address book has been specified. The content is a fixed string with no
        /// formatting arguments.
        /// </summary>
        public static void ShowAddressBookNotSpecified(IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.ContentText = AddressBookStrings.AddressBookNotSpecifiedTaskDlg_Content;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.MainInstructionText = AddressBookStrings.AddressBookNotSpecifiedTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.AddressBookNotSpecifiedTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports a failed connection to the address book. The Warning icon is shared only with
        /// ShowSortAsUpdateFailure, and the other dialogs here use the shield icon.
        /// </summary>
        public static void ShowAddressBookConnectionFailed(ConnectionInfo connectionInfo, string message, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            // The fallback must be applied before the message is used. The same message feeds both
            // content argument 1 and the expanded error area, so neither shows an empty detail.
            if (string.IsNullOrEmpty(message))
            {
                message = AddressBookStrings.NoDetailedMessage;
            }

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.AddressBookConnectionFailedTaskDlg_Content,
                connectionInfo == null ? AddressBookStrings.NoAddressBook : ConnectionInfoRenderer.BuildDisplayString(connectionInfo), message);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = AddressBookStrings.AddressBookConnectionFailedTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 250;
            setup.WindowTitleText = AddressBookStrings.AddressBookConnectionFailedTaskDlg;

            // Places the message, which may already be defaulted, into the expanded details. The
            // empty third argument is passed through unchanged.
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, message, string.Empty);

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Reports a failed address book refresh. Unlike ShowAddressBookConnectionFailed, the
        /// message is not defaulted, so a null message formats as an empty string in argument 1.
        /// The expanded area holds only the fixed ExpandedInfo text, not the message.
        /// </summary>
        public static void ShowAddressBookRefreshFailure(ConnectionInfo connectionInfo, string message, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.Flags = TaskDialogFlags.None;

            // Starts as the no-address-book text and is replaced by the rendered description only
            // when a connection is given.
            string connectionInfoStr = AddressBookStrings.NoAddressBook;
            if (connectionInfo != null)
            {
                connectionInfoStr = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
            }
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.ShowAddressBookRefreshFailure_Content,
                connectionInfoStr, message);
            setup.ExpandedInformationText = AddressBookStrings.ShowAddressBookRefreshFailure_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.ShowAddressBookRefreshFailure_MainInstruction;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.WindowTitleText = AddressBookStrings.ShowAddressBookRefreshFailure;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Shown when the sort-as names of an estimate or standard database could not be updated
        /// from the address book.
        /// </summary>
        public static void ShowSortAsUpdateFailure(ConnectionInfo addressBookConnectionInfo, ConnectionInfo targetConnectionInfo, string message, IntPtr parent)
        {
            // Content argument 0 is the address book description, or NoAddressBook when null.
            // Argument 1 is the target database connection, which is handed straight to the
            // renderer.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.ShowSortAsFailureTaskDlg_Content,
                addressBookConnectionInfo == null ? AddressBookStrings.NoAddressBook : ConnectionInfoRenderer.BuildDisplayString(addressBookConnectionInfo),
                ConnectionInfoRenderer.BuildDisplayString(targetConnectionInfo));
            // The fixed expanded text is assigned first. The helper then receives the message,
            // with NoDetailedMessage substituted inline when the message is null or empty.
            setup.ExpandedInformationText = AddressBookStrings.ShowSortAsFailureTaskDlg_ExpandedInfo;
            TaskDialogHelper.AddErrorInfoToExpandedArea(setup, string.IsNullOrEmpty(message) ? AddressBookStrings.NoDetailedMessage : message, string.Empty);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = AddressBookStrings.ShowSortAsFailureTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.ShowSortAsFailureTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Asks whether to continue although the company is missing from the address book, using
        /// two command links and no common buttons. Returns true only when the result equals the
        /// first button's id, 100. Choosing exit (101) or any other result gives false.
        /// </summary>
        public static bool ShowCompanyNotFoundAndReplace(string companyName, EstimatingDBKind databaseType, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            setup.CommonButtons = TaskDialogCommonButtons.None;
            string databaseTypeString = DataSourceTaskDialog.GetDatabaseTypeString(databaseType);
            // With no company name, the alternate format takes only the database type string as
            // argument 0. Otherwise the name is argument 0 and the type is argument 1.
            if (string.IsNullOrEmpty(companyName))
            {
                setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_AltContent, databaseTypeString);
            }
            else
            {
                setup.ContentText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_Content, companyName, databaseTypeString);
            }
            setup.ContentText += Environment.NewLine;
            setup.ContentText += Environment.NewLine;
            setup.ContentText += AddressBookStrings.CompanyNotFoundSortAsUpdate;
            setup.ExpandedInformationText = AddressBookStrings.SubCompanyNotFoundTaskDlg_ExpandedInfo;
            setup.MainInstructionText = AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg;

            // UseCommandLinks makes the custom buttons added below appear as command links.
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.VerificationText = string.Empty;
            setup.Width = 0;

            // Ids 100 and 101 are the values the Show result is compared against, so they must
            // stay distinct.
            TaskDialogButton savePlus = new TaskDialogButton
            {
                ButtonId = 100,
                ButtonText = AddressBookStrings.CompanyNotFoundAndReplaceTaskDlg_CommandLinkButton1
            };
            TaskDialogButton exit = new TaskDialogButton
            {
                ButtonId = 101,
                ButtonText = AddressBookStrings.ExitWindowCommandLinkButton
            };
            setup.Buttons.Add(savePlus);
            setup.Buttons.Add(exit);

            // Show returns a TaskDialogResult, and casting it to int allows a direct comparison
            // with the button id.
            return ((int)TaskDialogIndirect.Show(setup) == savePlus.ButtonId);
        }

        /// <summary>
        /// Connection-failure variant that takes only a message. The message appears solely in the
        /// expanded area through the ExpandedInfo format, and it defaults to
        /// DataMessagesStrings.NoErrorInfoAvailable. The content text is fixed. VerificationText is
        /// not assigned, so it keeps whatever BuildSetup produced.
        /// </summary>
        public static void ShowAddressBookConnectionFailureTaskDialog(string message, IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            setup.CommonButtons = TaskDialogCommonButtons.OK;

            if (string.IsNullOrEmpty(message))
            {
                message = DataMessagesStrings.NoErrorInfoAvailable;
            }

            setup.ContentText = AddressBookStrings.AddressBookConnectionFailureTaskDialog_Content;
            setup.ExpandedInformationText = string.Format(CultureInfo.CurrentCulture, AddressBookStrings.AddressBookConnectionFailureTaskDialog_ExpandedInfo, message);
            
            setup.MainInstructionText = AddressBookStrings.AddressBookConnectionFailureTaskDialog_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.AddressBookConnectionFailureTaskDialog;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Overload without a message that shows the database-not-found texts. Both the content and
        /// the expanded info are fixed strings with no formatting.
        /// </summary>
        public static void ShowAddressBookConnectionFailureTaskDialog(IntPtr parent)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            setup.CommonButtons = TaskDialogCommonButtons.OK;

            setup.ContentText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog_Content;
            setup.ExpandedInformationText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog_ExpandedInfo;

            setup.MainInstructionText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog_MainInstruction;
            setup.WindowTitleText = AddressBookStrings.AddressBookDatabaseNotFoundTaskDialog;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.Width = 0;

            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Tells the user the address book information was not found and optionally offers to keep
        /// or remove it. It honors a persisted do-not-ask choice. Returns true only when the result
        /// equals 100, the keep button.
        /// </summary>
        public static bool ShowAddressBookInfoNotFoundTaskDialog(bool canRemoveABInfo, IntPtr parent)
        {
            // If the user ticked do-not-ask earlier, nothing is shown and false is returned. That
            // is the same value as choosing remove, so callers cannot tell the two apart.
            if (DataMessagesSettings.Default.DoNotAskAddressBookInfoNotFoundTaskDialog)
            {
                return false;
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;

            // When canRemoveABInfo is false, no buttons are added below. The dialog then has
            // neither common nor custom buttons, and the flags stay None.
            setup.CommonButtons = TaskDialogCommonButtons.None;

            setup.ContentText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_Content;
            setup.Flags = TaskDialogFlags.None;
            if (canRemoveABInfo)
            {
                setup.ContentText += Environment.NewLine;
                setup.ContentText += Environment.NewLine;
                setup.ContentText += AddressBookStrings.AddressBookInfoNotFoundTaskDialog_Content_Remove;
                // if we can remove the AB info then show command link version
                setup.Flags = TaskDialogFlags.UseCommandLinks;

                TaskDialogButton keepButton = new TaskDialogButton();
                // Id 100 marks keep, the only result that makes this method return true. Remove
                // uses 101.
                keepButton.ButtonId = 100;
                keepButton.ButtonText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_CommandLinkButton1;
                TaskDialogButton removeButton = new TaskDialogButton();
                removeButton.ButtonId = 101;
                removeButton.ButtonText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_CommandLinkButton2;

                setup.Buttons.Add(keepButton);
                setup.Buttons.Add(removeButton);
            }                
            setup.ExpandedInformationText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_ExpandedInfo;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Shield;
            setup.MainInstructionText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog_MainInstruction;
            // Shows the do-not-ask checkbox, whose state is read back after the dialog closes.
            setup.VerificationText = TaskDialogSetup.DoNotAskMeAgainText;
            setup.Width = 0;
            setup.WindowTitleText = AddressBookStrings.AddressBookInfoNotFoundTaskDialog;

            // Compares as TaskDialogResult rather than int, with the same effect as the cast in
            // ShowCompanyNotFoundAndReplace.
            bool result = (TaskDialogIndirect.Show(setup) == (TaskDialogResult)100);

            // The checkbox state is saved on every showing, whichever button was chosen. For
            // example, the user ticks the box and picks remove: false is returned, the setting
            // becomes true and is saved, and later calls return false at once without showing a
            // dialog.
            DataMessagesSettings.Default.DoNotAskAddressBookInfoNotFoundTaskDialog = setup.IsVerificationChecked;
            DataMessagesSettings.Default.Save();
            return result;
        }
    }
}
