/*
 * Fills a task dialog form with its content area, an optional command area and an optional
 * footnote, then grows the form's client size by what each part reports it needs. The form is
 * widened first. Each part is then added to the form's Controls, given the setup, and asked for
 * its size against the form. The order content, commands, footnote decides how the heights stack.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.UserInteraction.TaskDialog.Internal
{
   internal static class ComponentBuilder
   {
      /// <summary>
      /// Adds the content, command and footnote components to the owner and
      /// resizes the owner so that they fit.
      /// </summary>
      /// <param name="setup">The dialog setup.</param>
      /// <param name="owner">The control that receives the components.</param>
      internal static void BuildAndLayoutComponents(TaskDialogSetup setup, Control owner)
      {
         // Widening comes first so the parts added below measure against the final width.
         owner.Width += CalculateAddedWidth(setup);

         AddContentComponent(setup, owner);

         AddCommandAreaComponent(setup, owner);

         AddFootnoteComponent(setup, owner);
      }

      private static void AddFootnoteComponent(TaskDialogSetup setup, Control owner)
      {
         if (setup.ShouldShowFooter())
         {
            AddToOwnerSetupSize(new FootnoteAreaCtrl
            {
               Dock = DockStyle.Bottom
            },setup, owner, 0);
            
         }
      }

      private static void AddContentComponent(TaskDialogSetup setup, Control owner)
      {
         // The negative offset cancels the current client height, so after this call the height is
         // just what the content needs: 120 high with a 200 need gives 120 + 200 - 120 = 200.
         AddToOwnerSetupSize(new ContentAreaCtrl
         {
            Dock = DockStyle.Fill
         }, setup, owner,
                             -owner.ClientSize.Height);
      }

      private static void AddCommandAreaComponent(TaskDialogSetup setup, Control owner)
      {
         if (setup.ShouldShowButtonsCtrl())
         {
            AddToOwnerSetupSize(new CommandAreaCtrl
            {
               Dock = DockStyle.Bottom
            }, setup, owner, 0);
         }
      }

      private static void AddToOwnerSetupSize(ITaskDlgComponent component, TaskDialogSetup setup, Control owner, int heightOffset)
      {
         if (component != null)
         {
            // The component is parented to the owner before Setup runs and before it reports its
            // size.
            owner.Controls.Add((Control)component);
            component.Setup(setup);

            int width, height;

            component.SetupSizeRequirement(owner, out width, out height);

            // The reported width and height are added to the current client size rather than
            // replacing it, so each later part stacks on the earlier ones.
            owner.ClientSize = new Size(owner.ClientSize.Width + width,
                                          owner.ClientSize.Height + height + heightOffset);
         }
      }

      /// <summary>
      /// Extra width depends on which optional parts show: footer only adds 16, details only 23,
      /// footer and details 50. All three add 85 plus 25 per button after the first, so three
      /// buttons give 135. Every other mix adds 0.
      /// </summary>
      private static int CalculateAddedWidth(TaskDialogSetup setup)
      {
         var shouldShowFooter = setup.ShouldShowFooter();
         var shouldShowDetails = setup.ShouldShowDetails();
         var shouldShowOtherCommands = setup.ShouldShowCommandLinks();

         if (!shouldShowFooter && !shouldShowDetails && !shouldShowOtherCommands)
         {
            return 0;
         }

         if (!shouldShowFooter && !shouldShowDetails && shouldShowOtherCommands)
         {
            return 0;
         }

         if (shouldShowFooter && !shouldShowDetails && !shouldShowOtherCommands)
         {
            return 16;
         }

         if (shouldShowDetails && !shouldShowOtherCommands && !shouldShowFooter)
         {
            return 23;
         }

         if (shouldShowFooter && shouldShowDetails && !shouldShowOtherCommands)
         {
            return 50;
         }

         if (shouldShowFooter && shouldShowDetails && shouldShowOtherCommands)
         {
            return 85 + 25 * (setup.Buttons.Count - 1);
         }
         return 0;
      }
   }
}
