namespace DorriVia.Messaging
{
    using System;
    using System.Globalization;
    using DorriVia.WebHelp;
    using Sage.WebHelp;
    using Sage.UserInteraction.TaskDialog;

    /// <summary>
    /// A collection of helper functions that build links in the task dialog control that prompt the user for more 
    /// information using the app help file system.
    /// 
    /// FXCop told us to make sure that externally callable static methods be placed within static classes.
    /// </summary>
    public static class HyperlinkBuilders
    {
        /// <summary>
        /// Placeholder footer link target used when no topic is given; the click handler passes it
        /// to the web help invoker like any other topic string.
        /// </summary>
        private const string DummyUrl = "DUMMY";

        /// <summary>
        /// Build the hyperlink specific to the SQL Server error.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        public static void BuildSqlServerErrorHyperlink(TaskDialogSetup setup)
        {
            BuildHyperlink(setup, "hidd_Error_SQLServerError");
        }

        /// <summary>
        /// Build the hyperlink specific to the lock/unlock feature.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        public static void BuildLockUnlockHyperlink(TaskDialogSetup setup)
        {
            BuildHyperlink(setup, "LockingAndUnlockingEstimates");
        }
        
        /// <summary>
        /// Build the hyperlink specific to the license manager.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        public static void BuildLicenseMgrHyperlink(TaskDialogSetup setup)
        {
            // A null topic makes the footer link point at the placeholder target.
            BuildLicenseMgrHyperlink(setup, null);
        }

        /// <summary>
        /// Build the hyperlink specific to the license manager.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        /// <param name="topicUrl">Specific topic to show the user.</param>
        public static void BuildLicenseMgrHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            if (null != setup)
            {
                // Set the task dialog to allow hyperlinks.
                setup.Flags |= TaskDialogFlags.EnableHyperlinks;

                // Set the footer to the web help:The hyperlink.
                setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);

                BuildHyperlink(setup, topicUrl);
            }
        }

        /// <summary>
        /// Build the hyperlink specific to a file access error message.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        public static void BuildFileAccessHyperlink(TaskDialogSetup setup)
        {
            BuildFileAccessHyperlink(setup, null);
        }

        /// <summary>
        /// Build the hyperlink specific to a file access error message.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        /// <param name="topicUrl">Specific topic url to show the help for.</param>
        public static void BuildFileAccessHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            if (null != setup)
            {
                // Set the task dialog to allow hyperlinks.
                setup.Flags |= TaskDialogFlags.EnableHyperlinks;

                // Set the footer to the web help:The hyperlink.
                setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);

                BuildHyperlink(setup, topicUrl);
            }
        }

        /// <summary>
        /// Build the hyperlink specific to a user account control error message.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        public static void BuildForMoreInfoUserAccountControlHyperlink(TaskDialogSetup setup)
        {
            BuildForMoreInfoUserAccountControlHyperlink(setup, null);
        }

        /// <summary>
        /// Build the hyperlink specific to a user account control error message.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        /// <param name="topicUrl">Specific topic url to show the help for.</param>
        public static void BuildForMoreInfoUserAccountControlHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            if (null != setup)
            {
                // Set the task dialog to allow hyperlinks.
                setup.Flags |= TaskDialogFlags.EnableHyperlinks;

                // Set the footer to the web help:The hyperlink.
                setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);

                BuildHyperlink(setup, topicUrl);
            }
        }

        /// <summary>
        /// Build the generic hyperlink.
        /// </summary>
        /// <param name="setup">Setup of the task dialog.</param>
        /// <param name="topicUrl">Specific topic url to show the help for.</param>
        public static void BuildHyperlink(TaskDialogSetup setup, string topicUrl)
        {
            // A null setup is silently ignored so callers can pass the result of a builder without
            // checking it.
            if (setup != null)
            {
                // Set the task dialog to allow hyperlinks.
                setup.Flags |= TaskDialogFlags.EnableHyperlinks;

                // Add the callback.
                setup.CallbackEvent += EstimateEditForMoreHelpHyperLink_CallbackEvent;

                // If no url is passed in, post a dummy url to replace with later.
                if (string.IsNullOrEmpty(topicUrl))
                {
                    // An empty or null topic becomes the placeholder, so the footer never contains
                    // a link with an empty target.
                    topicUrl = DummyUrl;
                }

                // Set the footer to the web help:The hyperlink.
                setup.FooterText = string.Format(CultureInfo.InvariantCulture, Strings.ForMoreInfoFooterLink, topicUrl);
            }
        }

        /// <summary>
        /// Handles every callback from dialogs built here; only a hyperlink click is consumed, so
        /// all other notifications return false and keep their default handling.
        /// </summary>
        private static bool EstimateEditForMoreHelpHyperLink_CallbackEvent(object sender, TaskDialogEventArgs e)
        {
            if ((sender is TaskDialogSetup) && (e.Action == CallbackAction.HyperLinkClicked))
            {
                string topicUrl = string.Empty;
                // The link target arrives as the callback data; when it is null or not a string
                // the topic stays empty or becomes null before reaching the web help invoker.
                if (null != e.CallbackData)
                {
                    topicUrl = e.CallbackData as string;
                }

                WebHelpInvoker.InvokeWebHelp(topicUrl);
                // Returning true marks the click as handled by this callback.
                return true;
            }

            return false;
        }
    }
}
