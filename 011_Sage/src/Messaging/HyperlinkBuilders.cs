using System.Globalization;
using DorriVia;
using Sage.UserInteraction.TaskDialog;
using Sage.WebHelp;

namespace Sage.Messaging {
    /// <summary>
    /// A collection of static helper methods for building commonly used hyper links.
    /// </summary>
    public static class HyperlinkBuilders {
        /// <summary>
        /// Stands in for an empty topic so the footer format always gets a non-empty {0}; the click
        /// then passes this text to WebHelpInvoker like any other topic.
        /// </summary>
        private const string DummyUrl = "DUMMY";

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will launch the specified resource.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        /// <param name="topicUrl">
        /// An optional string representing the webpage to be loaded when clicked.
        /// Defaults to a dummy URL.
        /// </param>
        public static void BuildHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            // A null setup is ignored instead of throwing, so callers can pass an optional setup
            // without checking it.
            if (setup == null)
            {
                return;
            }

            // Without this flag the task dialog draws anchor markup in the footer as plain text
            // and no click callback is raised.
            setup.Flags |= TaskDialogFlags.EnableHyperlinks;
            // The handler is added on every call, so building twice on the same setup subscribes
            // it twice and one click opens help twice.
            setup.CallbackEvent += EstimateEditForMoreHelpHyperLink_CallbackEvent;

            // An empty or null topic would leave the link target blank, so the dummy value is used
            // instead.
            if (string.IsNullOrEmpty(topicUrl))
                topicUrl = HyperlinkBuilders.DummyUrl;

            // Strings.ForMoreInfoFooterLink is expected to wrap {0} in the link markup whose
            // target comes back as CallbackData on click.
            setup.FooterText = string.Format(
                CultureInfo.InvariantCulture,
                Strings.ForMoreInfoFooterLink,
                topicUrl);
        }//end BuildHyperlink()

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will lauch the DorriVia Help file to the Troubleshooting
        /// a SQL Server Connection Error topic.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        public static void BuildSqlServerErrorHyperlink(TaskDialogSetup setup)
        {
            // Fixed topic id for SQL Server connection errors; it is passed through to the help
            // invoker as written.
            HyperlinkBuilders.BuildHyperlink(setup, "hidd_Error_SQLServerError");
        }//end BuildSqlServerErrorHyperlink

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will launch the DorriVia Help file to the Locking
        /// and Unlocking Estimates topic.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        public static void BuildLockUnlockHyperlink(TaskDialogSetup setup)
        {
            HyperlinkBuilders.BuildHyperlink(setup, "LockingAndUnlockingEstimates");
        }//end BuildLockUnlockHyperlink

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will launch the DorriVia Help file to the License
        /// Management topic.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        public static void BuildLicenseMgrHyperlink(TaskDialogSetup setup)
        {
            // Passes a null topic, which BuildHyperlink replaces with the dummy URL.
            HyperlinkBuilders.BuildLicenseMgrHyperlink(setup, null);
        }//end BuildLicenseMgrHyperlink

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will lauch the specified topic in the Estimating Help file.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        /// <param name="topicUrl">The name of the topic to display</param>
        public static void BuildLicenseMgrHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            if (setup == null) {
                return;
            }

            // The flag and footer set here are set again by BuildHyperlink below, which also
            // replaces a null or empty topic with the dummy URL, so its footer is the one shown.
            setup.Flags |= TaskDialogFlags.EnableHyperlinks;
            setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);
            HyperlinkBuilders.BuildHyperlink(setup, topicUrl);
        }//end BuildLicenseMgrHyperlink


        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will launch the specified topic in the Estimating
        /// Help file to 'File Access Errors'.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        public static void BuildFileAccessHyperlink(TaskDialogSetup setup)
        {
            HyperlinkBuilders.BuildFileAccessHyperlink(setup, null);
        }//end BuildFileAccessHyperlink

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will lauch the specified topic in the Estimating
        /// Help file to 'File Access Errors'.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        /// <param name="topicUrl">The name of the topic to display</param>
        public static void BuildFileAccessHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            if (setup == null)
            {
                return;
            }

            setup.Flags |= TaskDialogFlags.EnableHyperlinks;
            // This footer is overwritten by the BuildHyperlink call on the next line.
            setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);
            HyperlinkBuilders.BuildHyperlink(setup, topicUrl);
        }//end BuildFileAccessHyperlink

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will launch the specified topic in the Estimating
        /// Help file to 'UAC Changes in Windows Vista'.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        public static void BuildForMoreInfoUserAccountControlHyperlink(TaskDialogSetup setup)
        {
            // Passes a null topic; BuildHyperlink then uses the dummy URL as the link target.
            BuildForMoreInfoUserAccountControlHyperlink(setup, null);
        }//end BuildForMoreInfoUserAccountControlHyperlink

        /// <summary>
        /// This method builds a hypertext link in the footer of the specified TaskDialog
        /// that, when clicked, will launch the specified topic in the Estimating
        /// Help file to 'UAC Changes in Windows Vista'.
        /// </summary>
        /// <param name="setup">The TaskDialogSetup to modify</param>
        /// <param name="topicUrl">The name of the topic to display</param>
        public static void BuildForMoreInfoUserAccountControlHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            if (setup == null)
            {
                return;
            }

            setup.Flags |= TaskDialogFlags.EnableHyperlinks;
            // This footer is overwritten by the BuildHyperlink call on the next line.
            setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);
            HyperlinkBuilders.BuildHyperlink(setup, topicUrl);
        }//end BuildForMoreInfoUserAccountControlHyperlink

        /// <summary>
        /// Returning true marks the hyperlink notification as handled; every other notification
        /// returns false so the dialog goes on as usual.
        /// </summary>
        private static bool EstimateEditForMoreHelpHyperLink_CallbackEvent(
            object sender, TaskDialogEventArgs e) {
            // The sender type check keeps callbacks from other sources from opening help.
            if ((sender is TaskDialogSetup) &&
                e.Action == CallbackAction.HyperLinkClicked) {
                // Starts empty so a missing or non-string CallbackData still gives WebHelpInvoker
                // a non-null value for the plain null case.
                string hyperLink = string.Empty;
                if (e.CallbackData != null) {
                    // The as cast yields null if CallbackData is not a string, and that null is
                    // passed on to InvokeWebHelp.
                    hyperLink = e.CallbackData as string;
                }
                WebHelpInvoker.InvokeWebHelp(hyperLink);
                return true;
            }

            return false;
        }//end EstimateEditForMoreHelpHyperLink_CallbackEvent()
    }//end class HyperlinkBuilders
}//end namespace Sage.Messaging
