/*
 * Holds the fixed text rendering hints and margins shared by the task dialog's measuring and
 * drawing code.
 */
using System.Drawing.Text;

namespace Sage.UserInteraction.TaskDialog.Internal
{
   internal static class TaskDialogDefaults
   {
      internal static TextRenderingHint DefaultDrawingRenderingHint
      {
         get { return TextRenderingHint.SingleBitPerPixelGridFit; }
      }

      internal static TextRenderingHint DefaultMeasureStringRenderingHint
      {
         get { return TextRenderingHint.AntiAlias; }
      }

      /// <summary>
      /// The left margin is 48 when a stock or custom main icon is set, otherwise 15, including for
      /// a null setup.
      /// </summary>
      internal static int GetLeftMargin(TaskDialogSetup setup)
      {
         if (setup != null)
         {
            if ((setup.MainIcon != 0) || (setup.GetCustomMainIcon() != null))
            {
               return 48;
            }
         }
         return 15;
      }

      internal static int GetRightMargin()
      {
         return 8;
      }
   }
}
