/*
 * Shows a task dialog either through the native TaskDialogIndirect call or through the WinForms
 * emulation in WinTaskDialog. A launcher is built from a TaskDialogSetup or from a raw
 * TaskDialogConfig, and converts whichever it holds into the other form when the chosen path needs
 * it. Before showing, when expanded information is present, default toggle captions are filled in
 * and hint lines are appended, at most once per launcher. A static flag records a missing native
 * entry point so later launches in the process go straight to the emulation. After the dialog
 * closes, the verification check state is written back to the setup or config.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using Sage.Diagnostics;
    using Sage.PInvoke;
    using Sage.Platform.EventLogging;

    internal partial class TaskDialogLauncher
    {
        /// <summary>
        /// Shared by all launchers; set once the native entry point proves missing and never
        /// cleared here.
        /// </summary>
        private static bool failedEntryPoint;
        private readonly TaskDialogSetup setup;
        private TaskDialogConfig config;
        /// <summary>
        /// Per launcher, not per object: only the first config or setup to be formatted gets the
        /// extra text. If a native attempt falls back to the emulation, the setup is left as it
        /// was.
        /// </summary>
        private bool hasFormattedAnyObject;

        public TaskDialogLauncher(TaskDialogSetup setup)
        {
            ArgumentValidator.ValidateNonNullReference(setup, "setup", "TaskDialogLauncher");
            this.setup = setup;

            // Only this constructor validates; the config-based one leaves setup null, which
            // selects the config paths below.
            this.setup.CheckSetup();
        }

        public TaskDialogLauncher(TaskDialogConfig config)
        {
            this.config = config;
        }

        public TaskDialogResult ShowNativeTaskDlg()
        {
            // Checked first so that once the entry point is known to be missing, no further native
            // call is tried.
            if (failedEntryPoint)
            {
                return this.ShowEmulatedTaskDlg();
            }

            if (this.setup == null)
            {
                TaskDialogResult result = this.ShowNativeTaskDlg(this.config, out bool verificationFlagChecked);
                if (verificationFlagChecked)
                {
                    // The dialog's verification result is written back into the stored config by
                    // setting or clearing its flag.
                    this.config.dwFlags |= TaskDialogFlags.VerificationFlagChecked;
                }
                else
                {
                    this.config.dwFlags &= ~TaskDialogFlags.VerificationFlagChecked;
                }

                return result;
            }
            else
            {
                // Each call builds a fresh config from the setup; both IsVerificationChecked and
                // the setup's flag receive the result.
                TaskDialogResult result = this.ShowNativeTaskDlg(this.Convert(this.setup), out bool verificationFlagChecked);
                this.setup.IsVerificationChecked = verificationFlagChecked;
                this.setup.SetFlagValue(TaskDialogFlags.VerificationFlagChecked, verificationFlagChecked);
                return result;
            }
        }

        public TaskDialogResult ShowEmulatedTaskDlg()
        {
            if (this.setup == null)
            {
                // The emulation only works on a TaskDialogSetup, so a config-only launcher
                // converts its config first.
                return this.ShowEmulatedTaskDlg(this.Convert(this.config));
            }
            else
            {
                return this.ShowEmulatedTaskDlg(this.setup);
            }
        }

        /// <summary>
        /// Taken by ref so the edits reach the caller's copy of the struct.
        /// </summary>
        private void FormatContentAndExpandedInfo(ref TaskDialogConfig config)
        {
            if (!this.hasFormattedAnyObject)
            {
                if (!string.IsNullOrEmpty(config.pszExpandedInformation))
                {
                    if (string.IsNullOrEmpty(config.pszCollapsedControlText))
                    {
                        config.pszCollapsedControlText = TaskDialogSetup.ShowDetailsText;
                    }

                    if (string.IsNullOrEmpty(config.pszExpandedControlText))
                    {
                        config.pszExpandedControlText = TaskDialogSetup.HideDetailsText;
                    }

                    if (!string.IsNullOrEmpty(config.pszContent))
                    {
                        // Trailing whitespace is trimmed before two line breaks, so "Saved.  "
                        // becomes "Saved.", a blank line, then the hint.
                        StringBuilder contentText = new StringBuilder(config.pszContent.TrimEnd());
                        contentText.AppendLine();
                        contentText.AppendLine();
                        contentText.Append(Sage.UserInteraction.TaskDialog.Resources.Strings.ShowDetailsInfo);
                        config.pszContent = contentText.ToString();
                    }

                    StringBuilder expandedInformation = new StringBuilder(config.pszExpandedInformation.TrimEnd());
                    expandedInformation.AppendLine();
                    expandedInformation.AppendLine();
                    expandedInformation.Append(Sage.UserInteraction.TaskDialog.Resources.Strings.ControlCMsg);
                    config.pszExpandedInformation = expandedInformation.ToString();
                }

                this.hasFormattedAnyObject = true;
            }
        }

        /// <summary>
        /// The setup object is changed in place, so the added text stays on it after the dialog
        /// closes.
        /// </summary>
        private void FormatContentAndExpandedInfo(TaskDialogSetup setup)
        {
            if (!this.hasFormattedAnyObject)
            {
                if (!string.IsNullOrEmpty(setup.ExpandedInformationText))
                {
                    if (string.IsNullOrEmpty(setup.CollapsedControlText))
                    {
                        setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
                    }

                    if (string.IsNullOrEmpty(setup.ExpandedControlText))
                    {
                        setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
                    }

                    if (!string.IsNullOrEmpty(setup.ContentText))
                    {
                        StringBuilder contentText = new StringBuilder(setup.ContentText.TrimEnd());
                        contentText.AppendLine();
                        contentText.AppendLine();
                        contentText.Append(Sage.UserInteraction.TaskDialog.Resources.Strings.ShowDetailsInfo);
                        setup.ContentText = contentText.ToString();
                    }

                    StringBuilder expandedInformation = new StringBuilder(setup.ExpandedInformationText.TrimEnd());
                    expandedInformation.AppendLine();
                    expandedInformation.AppendLine();
                    expandedInformation.Append(Sage.UserInteraction.TaskDialog.Resources.Strings.ControlCMsg);
                    setup.ExpandedInformationText = expandedInformation.ToString();
                }

                this.hasFormattedAnyObject = true;
            }
        }

        private TaskDialogResult ShowNativeTaskDlg(TaskDialogConfig config, out bool verificationFlagChecked)
        {
            // config is a by-value parameter, so formatting changes only this local copy, never
            // this.config.
            this.FormatContentAndExpandedInfo(ref config);

            verificationFlagChecked = false;
            int result = 0;

            try
            {
                // The native call returns an HRESULT; result receives the pressed button's id and
                // verificationFlagChecked the state of the check box.
                uint hr = PInvoke.TaskDialogIndirect(ref config, out result, out int pnButton, out verificationFlagChecked);
                HResult hresult = new HResult((int)hr);
                // On a failed HRESULT, result stays 0 and is returned as TaskDialogResult 0.
                if (!hresult.IsSucceeded)
                {
                    string errorText = hresult.GetDescription();
                    if (string.IsNullOrEmpty(errorText))
                    {
                        pnButton = hresult.Value;
                        errorText = pnButton.ToString(CultureInfo.CurrentCulture);
                    }
                }
            }
            catch (EntryPointNotFoundException)
            {
                // Setting the static flag before retrying makes this and every later launch use
                // the emulation.
                failedEntryPoint = true;
                result = (int)this.ShowEmulatedTaskDlg();
            }
            catch (Exception ex)
            {
                // Any other exception is logged under "Presentation Layer" and the method returns
                // result 0.
                EventLogger.WriteMessage(
                    "Presentation Layer",
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Sage.UserInteraction.TaskDialog.Resources.Strings.LaunchTaskDialogExceptionMsg,
                        ex.Message),
                    EventLogMessageType.Error);
            }

            return (TaskDialogResult)result;
        }

        private TaskDialogResult ShowEmulatedTaskDlg(TaskDialogSetup setup)
        {
            this.FormatContentAndExpandedInfo(setup);
            WinTaskDialog dialog = new WinTaskDialog(setup);
            if (setup.ParentWindow == null)
            {
                // Without a parent window the form is shown modally with no explicit owner.
                dialog.ShowDialog();
            }
            else
            {
                dialog.ShowDialog(setup.ParentWindow);
            }

            // A closed modal form is only hidden: disposing it unhooks its controls from DetailsHandler.
            dialog.Dispose();
            // The emulated form records the outcome on the setup, so the result is read from it
            // after the form closes.
            return setup.GetTaskDialogResult();
        }

        /// <summary>
        /// Unsafe because button structures are copied into unmanaged memory through a raw byte
        /// pointer.
        /// </summary>
        private unsafe TaskDialogConfig Convert(TaskDialogSetup setup)
        {
            TaskDialogConfig config = new TaskDialogConfig();
            config.cbSize = (uint)Marshal.SizeOf(typeof(TaskDialogConfig));
            config.hwndParent = setup.Owner;
            config.dwFlags = setup.Flags;
            config.pszContent = setup.ContentText;
            config.pszWindowTitle = setup.WindowTitleText;
            config.pszMainInstruction = setup.MainInstructionText;
            config.pszVerificationText = setup.VerificationText;
            config.pszExpandedInformation = setup.ExpandedInformationText;
            config.pszExpandedControlText = setup.ExpandedControlText;
            config.pszCollapsedControlText = setup.CollapsedControlText;
            config.pszFooter = setup.FooterText;
            config.dwCommonButtons = setup.CommonButtons;
            config.MainIcon = (IntPtr)(int)setup.MainIcon;
            config.FooterIcon = (IntPtr)(int)setup.FooterIcon;

            if (setup.MainIcon == TaskDialogIcon.Question)
            {
                // A Question icon is swapped for the bundled bitmap, which then goes through the
                // custom icon path below.
                setup.SetCustomMainIcon(Sage.UserInteraction.TaskDialog.Resources.Images.Question);
            }

            if (setup.FooterIcon == TaskDialogIcon.Question)
            {
                setup.SetCustomFooterIcon(Sage.UserInteraction.TaskDialog.Resources.Images.Question);
            }

            if (setup.GetCustomMainIcon() != null)
            {
                // Custom icons switch the flags to handle mode and pass an HICON made from the
                // bitmap instead of a stock icon id.
                config.dwFlags |= TaskDialogFlags.UseHIconMain;
                config.MainIcon = ((Bitmap)setup.GetCustomMainIcon()).GetHicon();
            }

            if (setup.GetCustomFooterIcon() != null)
            {
                config.dwFlags |= TaskDialogFlags.UseHIconFooter;
                config.FooterIcon = ((Bitmap)setup.GetCustomFooterIcon()).GetHicon();
            }

            config.dwCommonButtons = setup.CommonButtons;

            int buttonSize = Marshal.SizeOf(typeof(TaskDialogButton));
            if (setup.Buttons != null)
            {
                // One block holds all buttons; element i is written at byte offset i * buttonSize,
                // so the third button starts at 2 * buttonSize.
                config.pButtons = Marshal.AllocHGlobal(buttonSize * setup.Buttons.Count);
                for (int i = 0; i < setup.Buttons.Count; i++)
                {
                    byte* targetHandle = (byte*)config.pButtons.ToPointer();
                    Marshal.StructureToPtr(setup.Buttons[i], new IntPtr(targetHandle + (buttonSize * i)), false);
                    // Counts the elements written, ending equal to Buttons.Count.
                    config.cButtons++;
                }

                config.nDefaultButton = setup.DefaultButton;
            }

            if (setup.RadioButtons != null)
            {
                // Radio buttons reuse the TaskDialogButton size, and each one is written at the
                // same offsets.
                config.pRadioButtons = Marshal.AllocHGlobal(buttonSize * setup.RadioButtons.Count);
                for (int i = 0; i < setup.RadioButtons.Count; i++)
                {
                    byte* targetHandle = (byte*)config.pRadioButtons.ToPointer();
                    Marshal.StructureToPtr(setup.RadioButtons[i], new IntPtr(targetHandle + (buttonSize * i)), false);
                    config.cRadioButtons++;
                }

                config.nDefaultRadioButton = setup.DefaultRadioButton;
            }

            // Binds the native callback to this launcher so native notifications reach
            // NativeCallback.
            config.pfCallback = new TaskDialogCallbackNative(this.NativeCallback);
            config.cxWidth = (uint)setup.Width;

            return config;
        }

        /// <summary>
        /// Turns native notifications into setup callbacks: a hyperlink passes the Unicode string
        /// at lParam, while button, timer and radio notifications pass wParam as an int. Other
        /// messages and config-only launchers forward nothing, and the return is 0 in every case.
        /// </summary>
        private int NativeCallback(IntPtr hwnd, uint msg, UIntPtr wParam, IntPtr lParam, IntPtr refData)
        {
            CallbackAction action = (CallbackAction)msg;

            switch (action)
            {
                case CallbackAction.HyperLinkClicked:
                    if (this.setup != null)
                    {
                        this.setup.FireCallback(action, Marshal.PtrToStringUni(lParam));
                    }

                    break;

                case CallbackAction.CommonButtonClicked:
                case CallbackAction.Timer:
                case CallbackAction.RadioButtonClicked:
                    if (this.setup != null)
                    {
                        this.setup.FireCallback(action, (int)(uint)wParam);
                    }

                    break;

                default:
                    break;
            }

            return 0;
        }
    }
}
