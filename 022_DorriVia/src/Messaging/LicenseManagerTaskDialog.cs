/*
 * Builds and shows the license manager task dialogs, with every text read from
 * LicenseManagerStrings. Some public methods fill a TaskDialogSetup themselves; the others go
 * through ShowGenericLicenseMgr, then ShowTaskDialogByResource, then ShowTaskDialog, and each step
 * fills empty texts with the generic license manager strings. Most dialogs get a help footer from
 * HyperlinkBuilders.BuildLicenseMgrHyperlink, which turns on hyperlinks, sets the footer and adds
 * a click callback that opens web help with the link's data. The only shared state is the two
 * topic constants, and the dialogs that return something map TaskDialogResult to a return value.
 */
namespace DorriVia.Messaging
{
    using System;
    using System.Globalization;
    using DorriVia.Messaging.LicenseAndActivation;
    using Sage.UserInteraction.TaskDialog;

    /// <summary>
    /// Static factory class for creating the different task dialog styles for the estimate
    /// license manager messages.
    /// </summary>
    public static class LicenseManagerTaskDialog
    {
        /// <summary>
        /// These help topic paths go to BuildLicenseMgrHyperlink as topicUrl, and it formats them
        /// into the dialog footer link.
        /// </summary>
        private const string NetworkErrorTopicUrl = "Content/licenseinstaller/a_network_error_occurred.htm";
        private const string AboutLicenseManagementTopicUrl = "Content/licenseinstaller/about_license_management.htm";

        /// <summary>
        /// Show the activation failed retry dialog.
        /// </summary>
        /// <param name="errorMessage">Error message to display on the dialog.</param>
        /// <param name="allowDemo">Whether it is allowed to demo or not. If true, we show a Demo option.</param>
        /// <returns>The selected activation dialog option.</returns>
        public static ActivationDialogOption ShowRetryDemoOption(string errorMessage, bool allowDemo)
        {
            // The result is checked against this id before IDRETRY, so the id must not equal any
            // common button result, or that button would read as Demo.
            const int DemoCommandLinkId = 4096;

            TaskDialogSetup setup = new TaskDialogSetup
            {
                MainInstructionText = LicenseManagerStrings.ActivationRetryTaskDlg_MainInstruction,
                ContentText = string.IsNullOrEmpty(errorMessage) ? LicenseManagerStrings.ActivationRetryTaskDlg_Content : errorMessage,
                ExpandedInformationText = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation,
                CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                ExpandedControlText = TaskDialogSetup.HideDetailsText,
                CommonButtons = TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.Retry
            };

            // The button is built even when it isn't added, because its id is still used in the
            // result check. Without allowDemo the dialog can't return that id, so Demo can't be
            // chosen.
            TaskDialogButton button = new TaskDialogButton
            {
                ButtonId = DemoCommandLinkId,
                ButtonText = LicenseManagerStrings.DemoButton
            };

            if (allowDemo)
            {
                setup.Buttons.Add(button);
            }

            setup.MainIcon = TaskDialogIcon.Warning;
            // BuildLicenseMgrHyperlink adds EnableHyperlinks with a bitwise OR, so earlier flags
            // stay set, but it overwrites FooterText.
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, AboutLicenseManagementTopicUrl);
            setup.WindowTitleText = LicenseManagerStrings.ActivationRetryTaskDlg;

            // Demo is checked first, then Retry. Cancel and any other result, such as closing the
            // window, map to Cancel.
            TaskDialogResult result = TaskDialogIndirect.Show(setup);
            if (result == (TaskDialogResult)button.ButtonId)
            {
                return ActivationDialogOption.Demo;
            }

            if (result == TaskDialogResult.IDRETRY)
            {
                return ActivationDialogOption.Retry;
            }

            return ActivationDialogOption.Cancel;
        }

        /// <summary>
        /// Only OK and a Stop icon; this dialog has no help hyperlink.
        /// </summary>
        public static void ShowComputerNameChanged()
        {
            TaskDialogSetup setup = new TaskDialogSetup 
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
        }

        /// <summary>
        /// daysLeft is formatted into the main instruction with the invariant culture. The empty
        /// strings for expanded text and topic are replaced later: ShowTaskDialog puts in the
        /// generic details, and BuildHyperlink puts the DUMMY placeholder into the footer link.
        /// </summary>
        public static void ShowDemoPeriodValid(int daysLeft)
        {
            ShowTaskDialog(
                LicenseManagerStrings.DemoModeTaskDlg,
                string.Format(CultureInfo.InvariantCulture, LicenseManagerStrings.DemoModeTaskDlg_MainInstruction, daysLeft),
                LicenseManagerStrings.DemoModeTaskDlg_Content,
                string.Empty,
                string.Empty,
                TaskDialogIcon.Warning);
        }

        /// <summary>
        /// Defaults the icon to Stop.
        /// </summary>
        public static void ShowLicenseMgrErrorMsg(string errorMsg)
        {
            ShowLicenseMgrErrorMsg(errorMsg, TaskDialogIcon.Stop);
        }

        /// <summary>
        /// Defaults the topic to an empty string.
        /// </summary>
        public static void ShowLicenseMgrErrorMsg(string errorMsg, TaskDialogIcon icon)
        {
            ShowLicenseMgrErrorMsg(errorMsg, icon, string.Empty);
        }

        /// <summary>
        /// errorMsg is formatted with the current culture into the error content template, and the
        /// dialog links to AboutLicenseManagementTopicUrl.
        /// </summary>
        public static void ShowLicenseMgrErrorMsg(string errorMsg, TaskDialogIcon icon, string topicUrl)
        {
            string title = LicenseManagerStrings.LicenseManagerErrorTaskDlg;
            string mainInstruction = LicenseManagerStrings.LicenseManagerErrorTaskDlg_MainInstruction;
            string content = string.Format(CultureInfo.CurrentCulture, LicenseManagerStrings.LicenseManagerErrorTaskDlg_Content, errorMsg);
            string expandedInformation = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;
            ShowTaskDialog(title, mainInstruction, content, expandedInformation, AboutLicenseManagementTopicUrl, icon);
        }

        public static void ShowLicenseExpired()
        {
            // The resource names are looked up at runtime by string, so they need no generated
            // property. Any missing part falls back in ShowTaskDialogByResource.
            ShowGenericLicenseMgr("LicenseExpiredTaskDlg", string.Empty);
        }

        /// <summary>
        /// Returns true only when the user picks the first command link (id 100). Any other result,
        /// including closing the dialog, returns false.
        /// </summary>
        public static bool ShowNoLicenseAvailableForApplication(string applicationName)
        {
            string title = LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg;
            string mainInstruction = LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_MainInstructionAlt;

            // With a null or empty name the Alt instruction is used as it is. Otherwise the name
            // is formatted into the main instruction template.
            if (!string.IsNullOrEmpty(applicationName))
            {
                mainInstruction = string.Format(CultureInfo.CurrentCulture, LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_MainInstruction, applicationName);
            }

            TaskDialogSetup setup = new TaskDialogSetup
            {
                WindowTitleText = title,
                MainInstructionText = mainInstruction,
                ContentText = LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_Content,
                ExpandedInformationText = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation,
                CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                ExpandedControlText = TaskDialogSetup.HideDetailsText,
                MainIcon = TaskDialogIcon.Stop,
                Flags = TaskDialogFlags.UseCommandLinks
            };
            // This call must come after the initializer, which assigns Flags outright. The OR here
            // then keeps UseCommandLinks and adds EnableHyperlinks.
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, AboutLicenseManagementTopicUrl);

            // Ids 100 and 101 are custom results; only 100 is compared at the return.
            TaskDialogButton buttonExit = new TaskDialogButton()
            {
                ButtonId = 100,
                ButtonText = LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton1,
            };
            TaskDialogButton buttonEstimatingStandAlone = new TaskDialogButton()
            {
                ButtonId = 101,
                ButtonText = LicenseManagerStrings.NoLicenseAvailableForApplicationTaskDlg_CommandLinkButton2,
            };            

            setup.Buttons.Add(buttonExit);
            setup.Buttons.Add(buttonEstimatingStandAlone);

            TaskDialogResult result = TaskDialogIndirect.Show(setup);

            return (int)result == buttonExit.ButtonId;
        }

        public static void ShowNetworkErrorFindServer()
        {
            // Links to the network error topic rather than the general licensing topic.
            ShowGenericLicenseMgr("NetworkErrorFindServerTaskDlg", NetworkErrorTopicUrl);
        }

        public static void ShowLicenseServerNotFound()
        {
            ShowGenericLicenseMgr("LicenseServerNotFoundTaskDlg", AboutLicenseManagementTopicUrl);
        }

        public static void ShowAllLicensesInUse()
        {
            // Passes no topic, so ShowTaskDialogByResource uses AboutLicenseManagementTopicUrl.
            ShowGenericLicenseMgr("AllLicensesInUseTaskDlg");
        }

        public static void ShowDemoPeriodExpired()
        {
            // The expand/collapse texts are empty and no hyperlink is built, so this dialog has no
            // details section and no help link.
            TaskDialogSetup setup = new TaskDialogSetup 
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
        }

        /// <summary>
        /// Uses an empty topic, which later becomes the license management topic.
        /// </summary>
        private static void ShowGenericLicenseMgr(string resourceBase)
        {
            ShowGenericLicenseMgr(resourceBase, string.Empty);
        }

        private static void ShowGenericLicenseMgr(string resourceBase, string topicUrl)
        {
            // Every resource-based dialog uses the Stop icon.
            ShowTaskDialogByResource(resourceBase, topicUrl, TaskDialogIcon.Stop);
        }

        /// <summary>
        /// Show a task dialog loading the second three parameters from resx file
        /// using the resourceBase string.
        /// 
        /// resource base + "_MainInstruction"
        /// resource base + "_Content"
        /// resource base + "_ExpandedInformation".
        /// 
        /// for example:
        /// ShowTaskDialogByResource("Foo")
        /// 
        /// This will attempt to load a resource called Foo. This resource should be of type string. If that fails, the default will be shown.
        /// foo_MainInstruction
        /// foo_Content
        /// foo_expandedInformation
        /// </summary>
        /// <param name="resourceBase">the string base of the resource.</param>
        /// <param name="topicUrl">Web help URL for further help.</param>
        /// <param name="icon">The dialog icon.</param>
        private static void ShowTaskDialogByResource(string resourceBase, string topicUrl, TaskDialogIcon icon)
        {
            // GetString is called without a culture, so the ResourceManager uses the current UI
            // culture, not the Culture override used by the generated properties. The keys are
            // built from the base, so "Foo" reads "Foo", "Foo_MainInstruction" and so on. The
            // window title gets no fallback.
            string windowTitle = LicenseManagerStrings.ResourceManager.GetString(resourceBase);
            string mainInstruction = LicenseManagerStrings.ResourceManager.GetString(string.Format(CultureInfo.CurrentCulture, "{0}_MainInstruction", resourceBase));
            string content = LicenseManagerStrings.ResourceManager.GetString(string.Format(CultureInfo.CurrentCulture, "{0}_Content", resourceBase));
            string expandedInformation = LicenseManagerStrings.ResourceManager.GetString(string.Format(CultureInfo.CurrentCulture, "{0}_ExpandedInformation", resourceBase));

            // The fallback for the instruction is the generic dialog title string. If that is
            // empty too, ShowTaskDialog falls back to the generic main instruction.
            if (string.IsNullOrEmpty(mainInstruction))
            {
                mainInstruction = LicenseManagerStrings.LicenseManagerGenericTaskDlg;
            }

            if (string.IsNullOrEmpty(content))
            {
                content = LicenseManagerStrings.LicenseManagerGenericTaskDlg_Content;
            }

            if (string.IsNullOrEmpty(expandedInformation))
            {
                expandedInformation = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;
            }

            // An empty topic becomes the license management topic, so these dialogs never carry
            // the DUMMY link.
            if (string.IsNullOrEmpty(topicUrl))
            {
                topicUrl = AboutLicenseManagementTopicUrl;
            }

            ShowTaskDialog(windowTitle, mainInstruction, content, expandedInformation, topicUrl, icon);
        }

        /// <summary>
        /// The fallbacks are repeated here because some callers, such as ShowDemoPeriodValid, call
        /// this method directly with empty strings.
        /// </summary>
        private static void ShowTaskDialog(string windowTitle, string mainInstruction, string content, string expandedInformation, string topicUrl, TaskDialogIcon icon)
        {
            if (string.IsNullOrEmpty(mainInstruction))
            {
                mainInstruction = LicenseManagerStrings.LicenseManagerGenericTaskDlg_MainInstruction;
            }

            if (string.IsNullOrEmpty(content))
            {
                content = LicenseManagerStrings.LicenseManagerGenericTaskDlg_Content;
            }

            if (string.IsNullOrEmpty(expandedInformation))
            {
                expandedInformation = LicenseManagerStrings.LicenseManagerGenericTaskDlg_ExpandedInformation;
            }

            TaskDialogSetup setup = new TaskDialogSetup
            {
                WindowTitleText = windowTitle,
                MainInstructionText = mainInstruction,
                ContentText = content,
                ExpandedInformationText = expandedInformation,
                MainIcon = icon
            };

            // Empty expanded text has already been replaced above, so the expand/collapse labels
            // are left out only when the generic expanded text is itself empty.
            if (!string.IsNullOrEmpty(expandedInformation))
            {
                setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
                setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            }

            // The footer link is set last, after all texts, and the dialog is then shown without
            // returning its result.
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, topicUrl);
            TaskDialogIndirect.Show(setup);
        }
    }
}
