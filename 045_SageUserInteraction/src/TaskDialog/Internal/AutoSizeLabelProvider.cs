/*
 * Measures and paints a label's text through GDI+ with the owning label's text, font, colour and
 * bounds, so the label's height can follow its wrapped text; mouse events are ignored.
 */
using System;
using System.Drawing;

namespace Sage.UserInteraction.TaskDialog.Internal
{
   internal class AutoSizeLabelProvider : BaseLabelProvider
   {
      public AutoSizeLabelProvider(TaskDialogLabel owner) : base(owner)
      {
      }

      public override int DoCalculateRequiredHeight(Graphics g, int maxWidth)
      {
         // Null or empty text needs no height, so MeasureString is skipped.
         if (string.IsNullOrEmpty(Owner.Text))
         {
            return 0;
         }

         g.TextRenderingHint = TaskDialogDefaults.DefaultMeasureStringRenderingHint;
         // Text wraps at maxWidth and the measured height is rounded up, so 37.2 pixels gives 38.
         return
            (int)Math.Ceiling(g.MeasureString(Owner.Text, Owner.Font, maxWidth, StringFormat.GenericTypographic).Height);
      }

      public override void DoDraw(Graphics g)
      {
         Brush foreColor = new SolidBrush(Owner.ForeColor);
         g.TextRenderingHint = TaskDialogDefaults.DefaultDrawingRenderingHint;
         g.DrawString(Owner.Text, Owner.Font, foreColor, Owner.ClientRectangle,
                        StringFormat.GenericTypographic);
         foreColor.Dispose();
      }

      public override void DoMouseDown(Point p)
      {
      }

      public override void DoMouseMove(Point p)
      {
      }

      public override void DoMouseUp(Point p)
      {
         
      }
   }
}
