using System;
using System.Globalization;
using Sage.UserInteraction.TaskDialog;
using DorriVia.Messaging;

namespace Sage.Messaging {

    /// <summary>
    /// Common Dialogs Displayed By the License Manager.
    /// </summary>
    public static class LicenseManagerTaskDialog {
        /// <summary>
        /// Relative help path used for the network-error dialog; it is passed through as the footer
        /// link target.
        /// </summary>
        private const string NetworkErrorTopicUrl = "Content/licenseinstaller/a_network_error_occurred.htm";
        /// <summary>
        /// Default help topic; ShowTaskDialogByResource falls back to it whenever no topic URL is
        /// given.
        /// </summary>
        private const string AboutLicenseManagementTopicUrl = "Content/licenseinstaller/about_license_management.htm";

        /// <summary>
        /// If the specified error message is not empty, this method
        /// displays it, otherwise it tells the user there was failure to authenticate.
        /// In either case the user will decide what action to take.
        /// </summary>
        /// <param name="errorMessage">
        /// Specifies the error message to display; optional.
        /// </param>
        /// <param name="allowDemo">Whether Demo mode is allowed</param>
        /// <returns>The option chosen by the user</returns>
        public static ActivationDialogOption ShowRetryDemoOption(string errorMessage, bool allowDemo)
        {
            // Built with new instead of TaskDialogHelper.BuildSetup, so these license dialogs get
            // no owner window.
            TaskDialogSetup setup = new TaskDialogSetup();
            setup.MainInstructionText = LicenseManagerStrings.ActivationRetryTaskDlg_MainInstruction;
            // A non-empty caller message replaces the standard retry text, which names the Demo,
            // Retry and Cancel choices.
            setup.ContentText = string.IsNullOrEmpty(errorMessage) ? LicenseManagerStrings.ActivationRetryTaskDlg_Content : errorMessage;
            setup.ExpandedInformationText = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;
            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.Retry;

            TaskDialogButton demoButton = new TaskDialogButton();
            // Custom id 4096 is kept well away from the standard result values such as IDRETRY and
            // IDCANCEL, so the Demo check below cannot match a common button.
            demoButton.ButtonId = 4096;
            demoButton.ButtonText = LicenseManagerStrings.DemoButton;
            // When demo is not allowed the button is still built but never added, so 4096 cannot
            // come back and Demo is never returned.
            if (allowDemo)
            {
                setup.Buttons.Add(demoButton);
            }

            setup.MainIcon = TaskDialogIcon.Warning;
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, LicenseManagerTaskDialog.AboutLicenseManagementTopicUrl);
            setup.WindowTitleText = LicenseManagerStrings.ActivationRetryTaskDlg;

            // Show blocks until the user picks a button; any result other than Demo or Retry,
            // including closing the window, counts as Cancel.
            TaskDialogResult result = TaskDialogIndirect.Show(setup);

            if ((int)result == demoButton.ButtonId)
            {
                return ActivationDialogOption.Demo;
            }
            else if (result == TaskDialogResult.IDRETRY)
            {
                return ActivationDialogOption.Retry;
            }
            else
            {
                return ActivationDialogOption.Cancel;
            }
        }

        /// <summary>
        /// This method shows the ComputerNameChanged TaskDialog.
        /// </summary>
        public static void ShowComputerNameChanged()
        {
            var setup = new TaskDialogSetup()
            {
                MainInstructionText = LicenseManagerStrings.ComputerNameChangedTaskDlg_MainInstruction,
                ContentText = LicenseManagerStrings.ComputerNameChangedTaskDlg_Content,
                ExpandedInformationText = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation,
                CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                ExpandedControlText = TaskDialogSetup.HideDetailsText,
                CommonButtons = TaskDialogCommonButtons.OK,
                WindowTitleText = LicenseManagerStrings.ComputerNameChangedTaskDlg,
                MainIcon = TaskDialogIcon.Stop
            };

            TaskDialogIndirect.Show(setup);
        }//end ShowComputerNameChanged()

        /// <summary>
        /// This method Shows the DemoPeriodValid TaskDialog.
        /// </summary>
        /// <param name="daysLeft">Number of days left in the demo period.</param>
        public static void ShowDemoPeriodValid(int daysLeft)
        {
            // Invariant culture formats daysLeft as plain digits; with 5 days the instruction
            // reads as a 5-day trial left. Empty expanded info and topic are later replaced by the
            // generic details text in ShowTaskDialog, but the empty topic still goes to the footer
            // builder, which swaps in the dummy URL.
            ShowTaskDialog(
                LicenseManagerStrings.DemoModeTaskDlg,
                string.Format(CultureInfo.InvariantCulture, LicenseManagerStrings.DemoModeTaskDlg_MainInstruction, daysLeft),
                LicenseManagerStrings.DemoModeTaskDlg_Content,
                string.Empty,
                string.Empty,
                TaskDialogIcon.Warning);
        }//end ShowDemoPeriodValid()

        /// <summary>
        /// This method shows an error message received from the license server.
        /// </summary>
        /// <param name="errorMsg">The returned error message.</param>
        public static void ShowLicenseMgrErrorMsg(string errorMsg)
        {
            LicenseManagerTaskDialog.ShowLicenseMgrErrorMsg(errorMsg, TaskDialogIcon.Stop);
        }//end ShowLicenseMgrErrorMsg()

        /// <summary>
        /// This method shows an error message received from the license server.
        /// </summary>
        /// <param name="errorMsg">The returned error message.</param>
        /// <param name="icon">The icon to use for the taskdialog.</param>
        public static void ShowLicenseMgrErrorMsg(string errorMsg, TaskDialogIcon icon)
        {
            LicenseManagerTaskDialog.ShowLicenseMgrErrorMsg(errorMsg, icon, string.Empty);
        }//end ShowLicenseMgrErrorMsg()

        /// <summary>
        /// This method shows an error message received from the license server.
        /// </summary>
        /// <param name="errorMsg">The returned error message.</param>
        /// <param name="icon">The icon to use for the taskdialog.</param>
        /// <param name="topicUrl">Specifies an optional URL for the application page; pass an empty string if not applicable</param>
        public static void ShowLicenseMgrErrorMsg(string errorMsg, TaskDialogIcon icon, string topicUrl)
        {
            string windowTitle = LicenseManagerStrings.LicenseManagerErrorTaskDlg;
            string mainInstruction = LicenseManagerStrings.LicenseManagerErrorTaskDlg_MainInstruction;
            // The server's message fills {0} of the content resource; a null message shows as
            // empty text.
            string content = string.Format(CultureInfo.CurrentCulture, LicenseManagerStrings.LicenseManagerErrorTaskDlg_Content, errorMsg);
            string expandedInformation = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;

            // The topicUrl parameter is not passed on; the footer always links to the license
            // management topic.
            LicenseManagerTaskDialog.ShowTaskDialog(windowTitle, mainInstruction, content, expandedInformation, LicenseManagerTaskDialog.AboutLicenseManagementTopicUrl, icon);
        }//end ShowLicenseMgrErrorMsg()

        /// <summary>
        /// This method shows the LicenseExpired TaskDialog.
        /// </summary>
        public static void ShowLicenseExpired()
        {
            // Passing an empty topic makes ShowTaskDialogByResource fall back to the license
            // management topic.
            ShowGenericLicenseMgr("LicenseExpiredTaskDlg", string.Empty);
        }//end ShowLicenseExpired()

        /// <summary>
        /// This method shows the NoLicenseAvailableForApplication TaskDialog
        /// </summary>
        /// <param name="applicationName">The application's generic name</param>
        /// <returns>true if the "Provide optional network path" button was pressed;
        /// false otherwise</returns>
        public static bool ShowNoLicenseAvailableForApplication(string applicationName)
        {
            //show task dialog indicating that no license is available for this app...
            string windowTitle =
                LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg;

            // The alternate wording has no placeholder, so it stands whenever no application name
            // is given.
            string mainInstruction =
                LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_MainInstructionAlt;
            if (!String.IsNullOrEmpty(applicationName))
            {
                mainInstruction =
                    String.Format(CultureInfo.CurrentCulture,
                    LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_MainInstruction,
                    applicationName);
            }//end if the application name is not empty

            string content =
                LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_Content;

            string expandedInformation =
                LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;

            // This holds a topic URL rather than footer wording; BuildLicenseMgrHyperlink turns it
            // into the footer link.
            string footerText =
                LicenseManagerTaskDialog.AboutLicenseManagementTopicUrl;

            TaskDialogIcon icon = TaskDialogIcon.Stop;

            TaskDialogSetup setup = new TaskDialogSetup()
            {
                WindowTitleText = windowTitle,
                MainInstructionText = mainInstruction,
                ContentText = content,
                ExpandedInformationText = expandedInformation,
                CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                ExpandedControlText = TaskDialogSetup.HideDetailsText,
                MainIcon = icon,
                Flags = TaskDialogFlags.UseCommandLinks
            };

            // set the link to help
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, footerText);

            //show command link buttons...
            TaskDialogButton provideOptionalNetworkPathButton = new TaskDialogButton();
            // Ids 100 and 101 are custom results; only 100 counts as the caller asking to provide
            // a network path.
            provideOptionalNetworkPathButton.ButtonId = 100;
            provideOptionalNetworkPathButton.ButtonText =
                LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton1;

            TaskDialogButton continueSearchingButton = new TaskDialogButton();
            continueSearchingButton.ButtonId = 101;
            continueSearchingButton.ButtonText =
                LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton2;

            setup.Buttons.Add(provideOptionalNetworkPathButton);
            setup.Buttons.Add(continueSearchingButton);

            TaskDialogResult result = TaskDialogIndirect.Show(setup);

            // Continue searching, closing the window, or any other result all return false.
            return result == (TaskDialogResult)provideOptionalNetworkPathButton.ButtonId;
        }//end ShowNoLicenseAvailableForApplication()

        /// <summary>
        /// This method shows the NetworkErrorFindServer TaskDialog.
        /// </summary>
        public static void ShowNetworkErrorFindServer()
        {
            // Only the network-error dialog passes its own topic; the others fall back to the
            // license management topic.
            ShowGenericLicenseMgr("NetworkErrorFindServerTaskDlg", LicenseManagerTaskDialog.NetworkErrorTopicUrl);
        }//end ShowNetworkErrorFindServer()

        /// <summary>
        /// This method shows the LicenseServerNotFound TaskDialog.
        /// </summary>
        public static void ShowLicenseServerNotFound()
        {
            ShowGenericLicenseMgr("LicenseServerNotFoundTaskDlg", LicenseManagerTaskDialog.AboutLicenseManagementTopicUrl);
        }//end ShowLicenseServerNotFound()

        /// <summary>
        /// This method Shows the AllLicensesInUse TaskDialog.
        /// </summary>
        public static void ShowAllLicensesInUse()
        {
            // Resolves AllLicensesInUseTaskDlg and its _MainInstruction, _Content and
            // _ExpandedInformation entries, falling back to the generic texts for any that are
            // missing.
            ShowGenericLicenseMgr("AllLicensesInUseTaskDlg");
        }//end ShowAllLicensesInUse()

        /// <summary>
        /// This method Shows the DemoPeriodExpired TaskDialog.
        /// </summary>
        public static void ShowDemoPeriodExpired()
        {
            // Empty expanded text and control labels are given here, so this dialog has no details
            // section and no footer link.
            TaskDialogSetup setup = new TaskDialogSetup()
            {
                MainInstructionText = LicenseManagerStrings.DemoPeriodExpiredTaskDlg_MainInstruction,
                ContentText = LicenseManagerStrings.DemoPeriodExpiredTaskDlg_Content,
                ExpandedInformationText = string.Empty,
                CollapsedControlText = string.Empty,
                ExpandedControlText = string.Empty,
                CommonButtons = TaskDialogCommonButtons.OK,
                WindowTitleText = LicenseManagerStrings.DemoPeriodExpiredTaskDlg,
                MainIcon = TaskDialogIcon.Warning
            };

            TaskDialogIndirect.Show(setup);
        }//end ShowDemoPeriodExpired()

        #region Surrogates for Existing TaskDialogHelper Methods
        /// <summary>
        /// This method Shows the GenericLicenseMgr TaskDialog.
        /// </summary>
        /// <param name="resourceBase">
        /// The starting string for the resource name for various parts of the dialog.
        /// </param>
        private static void ShowGenericLicenseMgr(string resourceBase)
        {
            ShowGenericLicenseMgr(resourceBase, string.Empty);
        }//end ShowGenericLicenseMgr(resourceBase)

        /// <summary>
        /// This method Shows the GenericLicenseMgr TaskDialog.
        /// </summary>
        /// <param name="resourceBase">
        /// The starting string for the resource name for various parts of the dialog.
        /// </param>
        /// <param name="topicUrl">
        /// Specifies an optional URL for the application page; pass an empty string if not applicable
        /// </param>
        private static void ShowGenericLicenseMgr(string resourceBase, string topicUrl)
        {
            ShowTaskDialogByResource(resourceBase, topicUrl, TaskDialogIcon.Stop);
        }//end ShowGenericLicenseMgr(resourceBase)

        /// <summary>
        /// This method shows a TaskDialog based on the resource name.
        /// </summary>
        /// <param name="resourceBase">
        /// The starting string for the resource name for various parts of the dialog.
        /// </param>
        /// <param name="topicUrl">
        /// Specifies an optional URL for the application page; pass an empty string if not applicable
        /// </param>
        /// <param name="icon">The icon for the dialog.</param>
        private static void ShowTaskDialogByResource(string resourceBase, string topicUrl, TaskDialogIcon icon)
        {
            // GetString returns null for a missing name; the title is not replaced, so a missing
            // base resource leaves the window title null.
            string windowTitle = LicenseManagerStrings.ResourceManager.GetString(resourceBase);

            // Part names are built as base plus suffix; for example, LicenseExpiredTaskDlg gives
            // LicenseExpiredTaskDlg_MainInstruction.
            string mainInstruction = LicenseManagerStrings.ResourceManager.GetString(
                string.Format(CultureInfo.CurrentCulture, "{0}_MainInstruction", resourceBase));
            string content = LicenseManagerStrings.ResourceManager.GetString(
                string.Format(CultureInfo.CurrentCulture, "{0}_Content", resourceBase));
            string expandedInformation = LicenseManagerStrings.ResourceManager.GetString(
                string.Format(CultureInfo.CurrentCulture, "{0}_ExpandedInformation", resourceBase));

            if (string.IsNullOrEmpty(mainInstruction))
            {
                // This fallback uses the generic title string, not the generic main instruction
                // that ShowTaskDialog would supply, so the generic title shows as the instruction.
                mainInstruction = LicenseManagerStrings.LicenseManagerGenericTaskDlg;
            }//end if the main instruction not specified for the given resource

            if (string.IsNullOrEmpty(content))
            {
                content = LicenseManagerStrings.LicenseManagerGenericTaskDlg_Content;
            }//end if the content not specified for the given resource

            if (string.IsNullOrEmpty(expandedInformation))
            {
                expandedInformation = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;
            }//end if the expanded info not specified for the given resource

            // Any empty topic falls back here, so every dialog built by resource has a real help
            // link.
            if (string.IsNullOrEmpty(topicUrl))
            {
                topicUrl = LicenseManagerTaskDialog.AboutLicenseManagementTopicUrl;
            }//end if no topic URL was specified

            ShowTaskDialog(windowTitle, mainInstruction, content, expandedInformation, topicUrl, icon);
        }//end ShowTaskDialogByResource(resourceBase)

        /// <summary>
        /// This method shows a TaskDialog with the passed in string title, content, and expanded info values.
        /// </summary>
        /// <param name="windowTitle">The title of the TaskDialog.</param>
        /// <param name="mainInstruction">The mainInstruction text.</param>
        /// <param name="content">The content text.</param>
        /// <param name="expandedInformation">The expanded info text.</param>
        /// <param name="topicUrl">Specifies an optional URL for the application page; pass an empty string if not applicable</param>
        /// <param name="icon">Specifies the icon for the dialog.</param>
        private static void ShowTaskDialog(
            string windowTitle,
            string mainInstruction,
            string content,
            string expandedInformation,
            string topicUrl,
            TaskDialogIcon icon)
        {
            // These fallbacks repeat the checks in ShowTaskDialogByResource because
            // ShowDemoPeriodValid and ShowLicenseMgrErrorMsg call this method directly.
            if (String.IsNullOrEmpty(mainInstruction)) {
                mainInstruction = LicenseManagerStrings.LicenseManagerGenericTaskDlg_MainInstruction;
            }//end if the mainInstructionText is empty

            if (String.IsNullOrEmpty(content)) {
                content = LicenseManagerStrings.LicenseManagerGenericTaskDlg_Content;
            }//end if the contentText is empty

            if (String.IsNullOrEmpty(expandedInformation)) {
                expandedInformation = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;
            }//end if the expanded info text is empty

            TaskDialogSetup setup = new TaskDialogSetup() {
                WindowTitleText = windowTitle,
                MainInstructionText = mainInstruction,
                ContentText = content,
                ExpandedInformationText = expandedInformation,
                MainIcon = icon
            };

            // The generic fallback above is non-empty, so in practice the show and hide labels are
            // always set.
            if (!String.IsNullOrEmpty(expandedInformation)) {
                setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
                setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            }//end if the expandedInformation is not empty

            // An empty topicUrl reaches BuildHyperlink, which replaces it with the dummy URL.
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, topicUrl);
            TaskDialogIndirect.Show(setup);
        }//end ShowTaskDialog(windowTitle, mainInstruction, content, expandedInformation)
        #endregion
    }//end class LicenseManagerTaskDialog
}//end namespace Sage.Messaging
