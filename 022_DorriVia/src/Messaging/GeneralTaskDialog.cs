/*
 * Builds and shows the general error, permission and notice task dialogs. Each method fills a
 * TaskDialogSetup with localized texts, mostly from GeneralStrings, and formats any placeholders
 * with the invariant culture before handing the setup to TaskDialogIndirect.Show. Methods that
 * take an EstSettingsKey first turn it into a display name through
 * BasePreferencesHelper.GetNameFromDataRegistryKey. ShowLaunchApplicationFailed alone starts from
 * TaskDialogHelper.BuildSetup with a parent handle and adds no hyperlink. Every other method
 * builds a new setup and attaches a help hyperlink through HyperlinkBuilders before showing. The
 * class keeps no fields, so the methods depend on no call order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Sage.Configuration;
using DorriVia.Preferences;
using DorriVia.Common;
using DorriVia.Configuration;
using Sage.UserInteraction.TaskDialog;
using DorriVia.Messaging.General;

namespace DorriVia.Messaging
{
    public static class GeneralTaskDialog
    {
        /// <summary>
        /// Shows a stop-icon dialog whose main instruction has the display name resolved from
        /// keyValue as its only format argument. Close is set as the common button.
        /// </summary>
        public static void ShowBadExeReinstall(EstSettingsKey keyValue)
        {
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			BadExeReinstallTaskDlg_WindowTitle,
                                            MainInstructionText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					BadExeReinstallTaskDlg_MainInstruction,
                                            				BasePreferencesHelper.
                                            					GetNameFromDataRegistryKey(keyValue)),
                                            ContentText =
                                            	GeneralStrings.
                                            	BadExeReinstallTaskDlg_Content,
                                            MainIcon = TaskDialogIcon.Stop,
                                            CommonButtons = TaskDialogCommonButtons.Close
                                        };
            // The hyperlink is added after all texts are set and before Show, so it becomes part
            // of the setup that is displayed. This call passes no help-topic path.
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup);
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// typeLibName fills the main instruction's placeholder. No CommonButtons value is set, so
        /// the dialog keeps whatever buttons a new TaskDialogSetup starts with.
        /// </summary>
        public static void ShowTypeLibRegistrationFailed(string typeLibName)
        {
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			TypeLibRegistrationFailedTaskDlg_WindowTitle,
                                            MainInstructionText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					TypeLibRegistrationFailedTaskDlg_MainInstruction,
                                            				typeLibName),
                                            ContentText =
                                            	GeneralStrings.
                                            	TypeLibRegistrationFailedTaskDlg_Content,
                                            MainIcon = TaskDialogIcon.Stop
                                        };
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup);
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Unlike the type-library dialog, the main instruction here is a fixed string and
        /// componentName is formatted into the content text instead.
        /// </summary>
        public static void ShowCreateComponentFailed(string componentName)
        {
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			CreateComponentFailedTaskDlg_WindowTitle,
                                            MainInstructionText =
                                            	GeneralStrings.
                                            	CreateComponentFailedTaskDlg_MainInstruction,
                                            ContentText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					CreateComponentFailedTaskDlg_Content,
                                            				componentName),
                                            MainIcon = TaskDialogIcon.Stop
                                        };
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup);
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Resolves the display name once and uses it in two places. The name is the only argument
        /// of the main instruction and the first argument of the content, and errorMessage is the
        /// content's second argument. For example, name "Main" and message "Access denied" give
        /// Format(content, "Main", "Access denied"). The setup is filled by plain assignments
        /// rather than an initializer, with the same effect.
        /// </summary>
        public static void ShowRegionalSettingsFailed(EstSettingsKey keyValue, string errorMessage)
        {
            TaskDialogSetup setup = new TaskDialogSetup();
            string name = BasePreferencesHelper.GetNameFromDataRegistryKey(keyValue);

            setup.WindowTitleText = GeneralStrings.RegionalSettingsTaskDlg_WindowTitle;
            setup.MainInstructionText = string.Format(CultureInfo.InvariantCulture, GeneralStrings.RegionalSettingsTaskDlg_MainInstruction, name);
            setup.ContentText = string.Format(CultureInfo.InvariantCulture, GeneralStrings.RegionalSettingsTaskDlg_Content, name, errorMessage);
            setup.MainIcon = TaskDialogIcon.Stop;
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup);
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Main instruction arguments go in the order taskName then name, so the resource's {0}
        /// receives the task and {1} the resolved name. The content gets only the name, and the
        /// expanded information gets only the task. The Show/Hide details captions label the toggle
        /// for that expanded text. The shield icon is used instead of the stop icon.
        /// </summary>
        public static void ShowRequiresElevation(EstSettingsKey keyValue, string taskName)
        {
            string name = BasePreferencesHelper.GetNameFromDataRegistryKey(keyValue);
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			RequiresElevationTaskDlg_WindowTitle,
                                            MainInstructionText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresElevationTaskDlg_MainInstruction,
                                            				taskName, name),
                                            ContentText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresElevationTaskDlg_Content,
                                            				name),
                                            ExpandedInformationText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresElevationTaskDlg_ExpandedInformation,
                                            				taskName),
                                            CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                                            ExpandedControlText = TaskDialogSetup.HideDetailsText,
                                            MainIcon = TaskDialogIcon.Shield
                                        };
            // Passes an explicit help-topic path, unlike the single-argument calls in the error
            // dialogs above.
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup, @"UAC_Common_Topics\Elevating_Permissions.htm");
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Same layout, argument order and help topic as ShowRequiresElevation, but the title,
        /// instruction, content and details all come from the RequiresAdmin resources.
        /// </summary>
        public static void ShowRequiresAdminRights(EstSettingsKey keyValue, string taskName)
        {
            string name = BasePreferencesHelper.GetNameFromDataRegistryKey(keyValue);
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			RequiresAdminTaskDlg_WindowTitle,
                                            MainInstructionText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresAdminTaskDlg_MainInstruction,
                                            				taskName, name),
                                            ContentText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresAdminTaskDlg_Content,
                                            				name),
                                            ExpandedInformationText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresAdminTaskDlg_ExpandedInformation,
                                            				taskName),
                                            CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                                            ExpandedControlText = TaskDialogSetup.HideDetailsText,
                                            MainIcon = TaskDialogIcon.Shield
                                        };
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup, @"UAC_Common_Topics\Elevating_Permissions.htm");
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// Used when no settings key is at hand. The main instruction is formatted with taskName
        /// only, and the content is a fixed text. The initializer sets the admin-rights title and
        /// admin expanded details as the starting values.
        /// </summary>
        public static void ShowRequiresAdminOrElevationGeneral(string taskName)
        {
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			RequiresAdminTaskDlg_WindowTitle,
                                            ExpandedInformationText =
                                            	string.Format(CultureInfo.InvariantCulture,
                                            				GeneralStrings.
                                            					RequiresAdminTaskDlg_ExpandedInformation,
                                            				taskName),
                                            CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                                            ExpandedControlText = TaskDialogSetup.HideDetailsText,
                                            MainInstructionText =
                                            	string.
                                            		Format(
                                            		CultureInfo.InvariantCulture,
                                            		GeneralStrings.
                                            			RequiresAdminOrElevationGeneralTaskDlg_MainInstruction,
                                            		taskName),
                                            ContentText =
                                            	GeneralStrings.
                                            	RequiresAdminOrElevationGeneralTaskDlg_Content,
                                            MainIcon = TaskDialogIcon.Shield
                                        };
            // When WindowsVersionHelper.IsWindowsVista returns true, the title and expanded
            // details are replaced with the elevation versions. The instruction, content, captions
            // and icon stay as set above. This branch has to come after the initializer because it
            // overwrites two of its properties.
            if (WindowsVersionHelper.IsWindowsVista())
            {
                setup.WindowTitleText =
                	GeneralStrings.RequiresElevationTaskDlg_WindowTitle;
                setup.ExpandedInformationText =
                	string.Format(CultureInfo.InvariantCulture,
                				GeneralStrings.
                					RequiresElevationTaskDlg_ExpandedInformation,
                				taskName);
            }
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup, @"UAC_Common_Topics\Elevating_Permissions.htm");
            TaskDialogIndirect.Show(setup);
        }

        public static void ShowLaunchApplicationFailed(string applicationName, string path, string message, int parent)
        {
            // parent is cast to IntPtr and given to TaskDialogHelper.BuildSetup. The returned
            // setup is then filled in place rather than replaced.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup((System.IntPtr)parent);

            setup.WindowTitleText = GeneralStrings.LaunchApplicationFailedTaskDialog;
            setup.MainInstructionText = GeneralStrings.LaunchApplicationFailedTaskDialog_MainInstruction;
            // applicationName is the content's first argument and path its second.
            setup.ContentText = string.Format(CultureInfo.InvariantCulture, GeneralStrings.LaunchApplicationFailedTaskDialog_Content, applicationName, path);
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Stop;
            // Width is fixed at 300 for this dialog only; no other method here sets a width.
            setup.Width = 300;
            // The expanded text and its two toggle captions are set only when message has text.
            // For null or an empty string, those three properties keep the values BuildSetup
            // returned.
            if (string.IsNullOrEmpty(message) == false)
            {
                setup.ExpandedInformationText = message;
                setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
                setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            }
            TaskDialogIndirect.Show(setup);
        }

        public static void ShowMissingRegistryKeysOrValues(string[] missingRegistryKeys)
        {
            // A null or zero-length array returns before any setup is built, so no dialog appears.
            if (missingRegistryKeys == null || missingRegistryKeys.Length == 0)
            {
                return;
            }
            // All texts are fixed. The expanded details come from Strings.SSV_ExpandedInformation
            // rather than GeneralStrings.
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			MissingRegistryKeyTaskDlg_WindowTitle,
                                            MainInstructionText =
                                            	GeneralStrings.
                                            	MissingRegistryKeyTaskDlg_MainInstruction,
                                            ContentText =
                                            	GeneralStrings.
                                            	MissingRegistryKeyTaskDlg_Content,
                                            ExpandedInformationText =
                                            	Strings.SSV_ExpandedInformation,
                                            CollapsedControlText = TaskDialogSetup.ShowDetailsText,
                                            ExpandedControlText = TaskDialogSetup.HideDetailsText,
                                            MainIcon = TaskDialogIcon.Stop
                                        };
            // Points the hyperlink at the registry help topic instead of the elevation topic used
            // by the permission dialogs.
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup, @"Estimating_UAC_Messages/Registry.htm");
            TaskDialogIndirect.Show(setup);
        }

        /// <summary>
        /// A fixed-text information dialog with Close as the common button; it takes no arguments,
        /// so nothing is formatted.
        /// </summary>
        public static void ShowFavoritesUpdated()
        {
            TaskDialogSetup setup = new TaskDialogSetup
                                        {
                                        		WindowTitleText =
                                        			GeneralStrings.
                                        			FavoritesUpdatedTaskDlg,
                                            MainInstructionText =
                                            	GeneralStrings.
                                            	FavoritesUpdatedTaskDlg_MainInstruction,
                                            ContentText =
                                            	GeneralStrings.
                                            	FavoritesUpdatedTaskDlg_Content,
                                            CommonButtons = TaskDialogCommonButtons.Close,
                                            MainIcon =
                                            	TaskDialogIcon.
                                            		Information
                                        };
            HyperlinkBuilders.BuildForMoreInfoUserAccountControlHyperlink(setup);
            TaskDialogIndirect.Show(setup);
        }
    }
}
