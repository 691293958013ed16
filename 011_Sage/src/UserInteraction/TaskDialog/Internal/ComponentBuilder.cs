#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Sage.UserInteraction.TaskDialog.Internal
{
    /// <summary>
    /// Adds the dialog's areas to the owner and grows the owner's client size to fit each one.
    /// </summary>
    internal static class ComponentBuilder
    {
        /// <summary>
        /// Builds the and layout components.
        /// </summary>
        /// <param name="setup">The task dialog setup.</param>
        /// <param name="owner">The task dialog.</param>
        internal static void BuildAndLayoutComponents(TaskDialogSetup setup, Control owner)
        {
            // The width is adjusted before any component is added, so every component is set up
            // inside the widened owner.
            owner.Width += CalculateAddedWidth(setup);
            // The content area must come first. Its offset removes the owner's starting client
            // height, which still holds only the default at this point.
            AddContentComponent(setup, owner);
            AddCommandAreaComponent(setup, owner);
            AddFootnoteComponent(setup, owner);
        }

        /// <summary>
        /// Calculates the height of the footnote zone, add it to setup.
        /// </summary>
        /// <param name="setup">The setup.</param>
        /// <param name="owner">The owner.</param>
        private static void AddFootnoteComponent(TaskDialogSetup setup, Control owner)
        {
            if (setup.ShouldShowFooter())
            {

                FootnoteAreaCtrl ctrl = new FootnoteAreaCtrl
                {
                    Dock = DockStyle.Bottom

                };

                AddToOwnerSetupSize(ctrl, setup, owner, 0);
            }
        }

        /// <summary>
        /// Calculates the height of the content zone, add it to setup.
        /// </summary>
        /// <param name="setup">The task dialog setup.</param>
        /// <param name="owner">The task dialog.</param>
        private static void AddContentComponent(TaskDialogSetup setup, Control owner)
        {
            ContentAreaCtrl ctrl = new ContentAreaCtrl
            {
                Dock = DockStyle.Fill
            };

            //  We must use the negative client size height,
            //  because that is the default height, so we want
            //  to remove it first.
            AddToOwnerSetupSize(ctrl, setup, owner, -owner.ClientSize.Height);
        }

        /// <summary>
        /// Calculates the height of the command zone, add it to setup.
        /// </summary>
        /// <param name="setup">The task dialog setup.</param>
        /// <param name="owner">The task dialog.</param>
        private static void AddCommandAreaComponent(TaskDialogSetup setup, Control owner)
        {
            if (setup.ShouldShowButtonsCtrl())
            {
                CommandAreaCtrl ctrl = new CommandAreaCtrl
                {
                    Dock = DockStyle.Bottom
                };

                AddToOwnerSetupSize(ctrl, setup, owner, 0);
            }
        }

        /// <summary>
        /// Adds to owner setup size.  If the component is defined (not null), then it will:
        ///     1.  Add this component to the Controls members
        ///     2.  Let the Component handle the setup
        ///     3.  Calcuate the component requirement on width and height
        ///     4.  Add to owner's width and height
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="setup">The task dialog setup.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="heightOffset">The height offset.</param>
        private static void AddToOwnerSetupSize(ITaskDlgComponent component, TaskDialogSetup setup, Control owner, int heightOffset)
        {
            // If it's null, then we have nothing to do with it
            if (component != null)
            {
                // The component is parented to the owner before Setup and SetupSizeRequirement
                // run.
                owner.Controls.Add((Control)component);
                component.Setup(setup);
                int width;
                int height;
                component.SetupSizeRequirement(owner, out width, out height);

                // Requirements add up on both axes: each component adds its width and height to
                // the current client size.
                owner.ClientSize = new Size(owner.ClientSize.Width + width, owner.ClientSize.Height + height + heightOffset);
            }
        }

        /// <summary>
        /// Based on footer text, expanded information text and down-level tab buttons, we will calculate
        /// how much we need to adjust width.
        /// </summary>
        /// <param name="setup">The task dialog setup.</param>
        /// <returns>Width to be adjusted</returns>
        private static int CalculateAddedWidth(TaskDialogSetup setup)
        {
            // Combinations not listed, such as a footer with command links but no details, add no
            // width.
            bool hasFooter = setup.ShouldShowFooter();
            bool hasExpand = setup.ShouldShowDetails();
            bool hasCommandLinks = setup.ShouldShowCommandLinks();

            if (!hasFooter && !hasExpand && !hasCommandLinks)
            {
                return 0;
            }
            else if (!hasFooter && !hasExpand && hasCommandLinks)  // c
            {
                return 0;
            }
            else if (hasFooter && !hasExpand && !hasCommandLinks) // f
            {
                return 16;
            }
            else if (hasExpand && !hasCommandLinks && !hasFooter) // e
            {
                return 23;
            }
            else if (hasFooter && hasExpand && !hasCommandLinks) // f & e
            {
                return 50;
            }
            else if (hasFooter && hasExpand && hasCommandLinks) // f & e & c
            {
                // 12 * 7 + 1 = 85, plus 25 for each button after the first. Three buttons give
                // 135, and zero buttons give 60.
                int result = 12 * 7 + 1;

                result += 25 * (setup.Buttons.Count - 1);

                return result;
            }

            return 0;
        }
    }
}
