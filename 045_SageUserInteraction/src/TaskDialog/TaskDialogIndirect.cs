namespace Sage.UserInteraction.TaskDialog
{
    using System;
    using System.Windows.Forms;
    using Sage.UserInteraction.TaskDialog.Internal;
    using Sage.Configuration;

	/// <summary>
    /// Static class with convenience functions to launch Task Dialogs.
    ///</summary>
    public static class TaskDialogIndirect
	{
	    public static TaskDialogResult Show(string mainInstruction)
	    {
	        // The cast to IWin32Window is needed because a bare null would make the call ambiguous
	        // between the (string, string) and (IWin32Window, string) overloads.
	        return Show((IWin32Window)null, mainInstruction);
	    }

        /// <summary>
        ///Show a simple task dialog with the OK button.
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<returns>TaskDialogResult.IDOK</returns>
	    public static TaskDialogResult Show(IWin32Window owner, string mainInstruction)
	    {
	        return Show(owner, mainInstruction, null);
	    }

        ///<summary>
        ///Show a simple task dialog with the OK button and a specific title .
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<param name="windowTitle">window title</param>
        ///<returns>TaskDialogResult.IDOK</returns>
	    public static TaskDialogResult Show(string mainInstruction, string windowTitle)
	    {
	        // Null here resolves to the owner parameter, so the dialog is shown without a parent
	        // window.
	        return Show(null, mainInstruction, windowTitle);
	    }
                
        ///<summary>
        ///Show a simple task dialog with the OK button and a specific title .
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<param name="windowTitle">window title</param>
        ///<returns>TaskDialogResult.IDOK</returns>
	    public static TaskDialogResult Show(IWin32Window owner, string mainInstruction, string windowTitle)
	    {
	        // OK is the only button added, so the result of these simple overloads is expected to
	        // be IDOK.
	        return Show(owner, mainInstruction, windowTitle, TaskDialogCommonButtons.OK);
		}

        ///<summary>
        ///Show a simple task dialog with a specific title and button.
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<param name="windowTitle">window title</param>
        ///<param name="button">TaskDialogCommonButtons</param>
        ///<returns>TaskDialogResult</returns>
	    public static TaskDialogResult Show(string mainInstruction, string windowTitle, TaskDialogCommonButtons button)
	    {
	        return Show(null, mainInstruction, windowTitle, button);
	    }

        ///<summary>
        ///Show a simple task dialog with a specific title and button.
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<param name="windowTitle">window title</param>
        ///<param name="button">TaskDialogCommonButtons</param>
        ///<returns>TaskDialogResult</returns>
	    public static TaskDialogResult Show(IWin32Window owner, string mainInstruction, string windowTitle, TaskDialogCommonButtons button)
	    {
	        // Without an explicit icon the dialog shows no main icon.
	        return Show(owner, mainInstruction, windowTitle, button, TaskDialogIcon.None);

		}

        ///<summary>
        ///Show a simple task dialog with a specific title and button.
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<param name="windowTitle">window title</param>
        ///<param name="button">TaskDialogCommonButtons</param>
        ///<param name="mainIcon">TaskDialogIcon</param>
        ///<returns>TaskDialogResult</returns>
		public static TaskDialogResult Show(string mainInstruction,string windowTitle, TaskDialogCommonButtons button, TaskDialogIcon mainIcon)
	    {
	        return Show(null, mainInstruction, windowTitle, button, mainIcon);
	    }

        ///<summary>
        ///Show a simple task dialog with a specific title and button.
        ///</summary>
        ///<param name="mainInstruction">mainInstrucion text</param>
        ///<param name="windowTitle">window title</param>
        ///<param name="button">TaskDialogCommonButtons</param>
        ///<param name="mainIcon">TaskDialogIcon</param>
        ///<returns>TaskDialogResult</returns>
		public static TaskDialogResult Show(IWin32Window owner, string mainInstruction,string windowTitle, TaskDialogCommonButtons button, TaskDialogIcon mainIcon)
	    {
	        // No footer text and no footer icon are passed, so the result has only the main icon.
	        return Show(owner, mainInstruction, windowTitle, button, mainIcon, null, TaskDialogIcon.None);
	    }
        /// <summary>
        /// Show advanced task dialog.
        /// </summary>
        /// <param name="mainInstruction">mainInstrucion text.</param>
        /// <param name="windowTitle">window title.</param>
        /// <param name="button">TaskDialogCommonButtons.</param>
        /// <param name="mainIcon">TaskDialogIcon.</param>
        /// <param name="footerIcon">TaskDialogIcon for footer</param>
        /// <param name="footer">footer text.</param>
        /// <returns>TaskDialogResult.</returns>
		public static TaskDialogResult Show(string mainInstruction,string windowTitle, TaskDialogCommonButtons button, TaskDialogIcon mainIcon,TaskDialogIcon footerIcon, string footer)
        {
            // The footer and footerIcon arguments arrive in the opposite order from the overload
            // called here, so they are swapped on purpose to match its signature.
            return Show(null, mainInstruction, windowTitle, button, mainIcon, footer, footerIcon);
        }
        /// <summary>
        /// Show advanced task dialog.
        /// </summary>
        /// <param name="mainInstruction">mainInstrucion text.</param>
        /// <param name="windowTitle">window title.</param>
        /// <param name="button">TaskDialogCommonButtons.</param>
        /// <param name="mainIcon">TaskDialogIcon.</param>
        /// <param name="footerIcon">TaskDialogIcon for footer</param>
        /// <param name="footer">footer text.</param>
        /// <returns>TaskDialogResult.</returns>
		public static TaskDialogResult Show(IWin32Window owner, string mainInstruction,string windowTitle, TaskDialogCommonButtons button, TaskDialogIcon mainIcon,string footer,TaskDialogIcon footerIcon)
		{
	        // This is the overload that every simpler Show variant above ends in; each one fills
	        // the missing arguments with null, OK or TaskDialogIcon.None before getting here.
	        TaskDialogSetup taskDialogSetup = new TaskDialogSetup(owner);
            taskDialogSetup.MainInstructionText = mainInstruction;
            taskDialogSetup.CommonButtons = button;
            taskDialogSetup.MainIcon = mainIcon;
			taskDialogSetup.FooterText = footer;
			taskDialogSetup.FooterIcon = footerIcon;
            taskDialogSetup.WindowTitleText = windowTitle;
			return Show(taskDialogSetup);
		}
        /// <summary>
        /// Display a confirm dialog.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="instructions">The main instructions.</param>
        /// <param name="content">The content text.</param>
        /// <param name="expandedInfo">The expanded info.</param>
        /// <remarks>Displays a TaskDialog with Yes and No buttons.</remarks>
        public static bool Confirm(string title, string instructions, string content, string expandedInfo)
        {
            // Confirm always builds an unowned setup, so the dialog has no parent window; use Show
            // with a TaskDialogSetup built with an owner when one is needed.
            TaskDialogSetup taskDialogSetup = new TaskDialogSetup();
            // The expander captions are set together with ExpandedInformationText so the details
            // section has labels for both its collapsed and expanded states.
            taskDialogSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            taskDialogSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            taskDialogSetup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
            taskDialogSetup.ContentText = content;
            taskDialogSetup.ExpandedInformationText = expandedInfo;
            taskDialogSetup.Flags = TaskDialogFlags.None;
            taskDialogSetup.FooterIcon = TaskDialogIcon.None;
            // Confirm and Alert share the same warning icon and layout; they differ only in
            // buttons and in whether the answer is returned.
            taskDialogSetup.MainIcon = TaskDialogIcon.Warning;
            taskDialogSetup.MainInstructionText = instructions;
            taskDialogSetup.VerificationText = string.Empty;
            taskDialogSetup.Width = 0;
            taskDialogSetup.WindowTitleText = title;
            // Only an explicit Yes counts as confirmation; No, closing the window or any other
            // result returns false.
            return Show(taskDialogSetup) == TaskDialogResult.IDYES;
        }

		/// <summary>
		/// Display a alert dialog.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="instructions">The main instructions.</param>
		/// <param name="content">The content text.</param>
		/// <param name="expandedInfo">The expanded info.</param>
		public static void Alert(string title, string instructions, string content, string expandedInfo)
		{
			Alert(null, title, instructions, content, expandedInfo);
		}

		/// <summary>
		/// Display a alert dialog.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="instructions">The main instructions.</param>
		/// <param name="content">The content text.</param>
		/// <param name="expandedInfo">The expanded info.</param>
		public static void Alert(IWin32Window owner, string title, string instructions, string content, string expandedInfo)
        {
			// A null owner takes the parameterless TaskDialogSetup constructor instead of passing
			// null to the owner overload, so both Alert overloads build the same unowned setup
			// when no window is given.
			var taskDialogSetup = owner == null ? new TaskDialogSetup() : new TaskDialogSetup(owner);
			taskDialogSetup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            taskDialogSetup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            taskDialogSetup.CommonButtons       = TaskDialogCommonButtons.OK;
            taskDialogSetup.ContentText         = content;
            taskDialogSetup.ExpandedInformationText = expandedInfo;
            taskDialogSetup.Flags               = TaskDialogFlags.None;
            taskDialogSetup.FooterIcon          = TaskDialogIcon.None;
            taskDialogSetup.MainIcon            = TaskDialogIcon.Warning;
            taskDialogSetup.MainInstructionText = instructions;
            // An empty verification text is set so no checkbox is requested.
            taskDialogSetup.VerificationText    = string.Empty;
            // Zero width leaves the dialog size to the dialog itself rather than fixing it.
            taskDialogSetup.Width               = 0;
            taskDialogSetup.WindowTitleText     = title;
            // The result is discarded because the dialog offers only OK, so the call serves purely
            // to block until the user dismisses it.
            Show(taskDialogSetup);
        }
        
		/// <summary>
        /// Show Task dialog by using Task dialog config data.
        /// </summary>
        /// <param name="config">Task dialog config.</param>
        /// <returns>Task dialog result.</returns>
        public static TaskDialogResult Show(TaskDialogConfig config)
        {
            // The OperatingSystem mode still switches to emulation on systems older than Vista;
            // see handleLaunch.
            return Show(config, TaskDialogEmulationMode.OperatingSystem);
        }

        /// <summary>
        /// Show Task dialog by using Task dialog config data.
        /// </summary>
        /// <param name="config">Task dialog config.</param>
        /// <param name="emulationMode">Emulation mode.</param>
        /// <returns>Task dialog result.</returns>
        public static TaskDialogResult Show(TaskDialogConfig config, TaskDialogEmulationMode emulationMode)
        {
            // Config and setup inputs are both wrapped in a TaskDialogLauncher so they share one
            // path for choosing between native and emulated display.
            return handleLaunch(new TaskDialogLauncher(config), emulationMode);
        }

		/// <summary>
		/// Show Task dialog by using Task dialog config data.
		/// </summary>
		/// <param name="setup">Task dialog config.</param>
		/// <returns>Task dialog result.</returns>
		public static TaskDialogResult Show(TaskDialogSetup setup)
		{
            // Same default as the config overload: native where the system allows it, emulated
            // otherwise.
            return Show(setup, TaskDialogEmulationMode.OperatingSystem);
        }

		/// <summary>
		/// Show Task dialog by using Task dialog config data.
		/// </summary>
		/// <param name="setup">Task dialog config.</param>
        /// <param name="emulationMode">Emulation mode.</param>
		/// <returns>Task dialog result.</returns>
		public static TaskDialogResult Show(TaskDialogSetup setup, TaskDialogEmulationMode emulationMode)
        {
            return handleLaunch(new TaskDialogLauncher(setup), emulationMode);
        }

        private static TaskDialogResult handleLaunch(TaskDialogLauncher launcher, TaskDialogEmulationMode emulationMode)
        {
            // Emulation is used when the system is older than Vista or the caller asks for it; on
            // Vista or later with OperatingSystem mode the native dialog is shown. The version
            // check comes first, so OperatingSystem mode still falls back to the emulated dialog
            // on older systems rather than failing.
            var forceEmulation = !WindowsVersionHelper.IsWindowsVistaOrGreater() || emulationMode == TaskDialogEmulationMode.Emulate;
            return forceEmulation ? launcher.ShowEmulatedTaskDlg() : launcher.ShowNativeTaskDlg();                
        }

    }
}
