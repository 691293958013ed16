/*
 * Turns a TaskDialogConfig, the raw structure built for the system dialog, into a TaskDialogSetup
 * for the emulated form. Plain fields are copied one to one; the icon fields are read either as
 * handles or as TaskDialogIcon numbers depending on the flags just copied, and the button arrays
 * are read from unmanaged memory entry by entry.
 */
namespace Sage.UserInteraction.TaskDialog.Internal
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Sage.UserInteraction.InteropServices;

    internal partial class TaskDialogLauncher
    {
        /// <summary>
        /// Builds the setup the emulated form shows from a raw config: the owner window, texts,
        /// flags, buttons, icons (an HICON when the UseHIcon flags say so) and width. The native
        /// callback of the config has no counterpart in the setup and is not carried over.
        /// </summary>
        private TaskDialogSetup Convert(TaskDialogConfig config)
        {
            // A zero parent handle means no owner, so ParentWindow stays null and Owner reports
            // IntPtr.Zero.
            TaskDialogSetup setup = config.hwndParent == IntPtr.Zero
                ? new TaskDialogSetup()
                : new TaskDialogSetup(new Win32Window(config.hwndParent));
            setup.Flags = config.dwFlags;
            setup.CommonButtons = config.dwCommonButtons;
            setup.WindowTitleText = config.pszWindowTitle;
            setup.MainInstructionText = config.pszMainInstruction;
            setup.ContentText = config.pszContent;
            setup.VerificationText = config.pszVerificationText;
            setup.ExpandedInformationText = config.pszExpandedInformation;
            setup.ExpandedControlText = config.pszExpandedControlText;
            setup.CollapsedControlText = config.pszCollapsedControlText;
            setup.FooterText = config.pszFooter;
            setup.Width = (int)config.cxWidth;
            setup.DefaultButton = config.nDefaultButton;
            setup.DefaultRadioButton = config.nDefaultRadioButton;

            // Flags must already be set, since GetFlagValue reads setup.Flags.
            if (setup.GetFlagValue(TaskDialogFlags.UseHIconMain))
            {
                // With the flag set the field holds an HICON, converted to a bitmap; otherwise the
                // same pointer-sized field carries a TaskDialogIcon number.
                setup.SetCustomMainIcon(Icon.FromHandle(config.MainIcon).ToBitmap());
            }
            else
            {
                setup.MainIcon = (TaskDialogIcon)config.MainIcon.ToInt32();
            }

            if (setup.GetFlagValue(TaskDialogFlags.UseHIconFooter))
            {
                setup.SetCustomFooterIcon(Icon.FromHandle(config.FooterIcon).ToBitmap());
            }
            else
            {
                setup.FooterIcon = (TaskDialogIcon)config.FooterIcon.ToInt32();
            }

            // Entry i starts at the array pointer plus i times the marshalled size; each
            // PtrToStructure copies the button text into a managed string, and a count of zero
            // reads nothing.
            int buttonSize = Marshal.SizeOf(typeof(TaskDialogButton));
            for (int i = 0; i < config.cButtons; i++)
            {
                setup.Buttons.Add((TaskDialogButton)Marshal.PtrToStructure(config.pButtons + (buttonSize * i), typeof(TaskDialogButton)));
            }

            for (int i = 0; i < config.cRadioButtons; i++)
            {
                // Radio buttons use the same layout and size as push buttons.
                setup.RadioButtons.Add((TaskDialogButton)Marshal.PtrToStructure(config.pRadioButtons + (buttonSize * i), typeof(TaskDialogButton)));
            }

            return setup;
        }
    }
}
