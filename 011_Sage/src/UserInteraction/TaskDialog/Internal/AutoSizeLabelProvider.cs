#region Using Directives

using System;
using System.Drawing;

#endregion

namespace Sage.UserInteraction.TaskDialog.Internal
{
    /// <summary>
    /// Draws the owner's text as one plain block. It has no link handling, so all three mouse
    /// handlers do nothing.
    /// </summary>
    internal class AutoSizeLabelProvider : BaseLabelProvider
    {
        //	+++++++++++++++++++++ PUBLIC SECTION +++++++++++++++++++++

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoSizeLabelProvider"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public AutoSizeLabelProvider(TaskDialogLabel owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Calculates the height that the label requires to fit all text content.
        /// </summary>
        /// <param name="g">The graphic object of the TaskDialogLabel for which to calculate text height</param>
        /// <param name="maxWidth">The max width available for the calculation</param>
        /// <returns>
        /// Minimum label height required to fit all text content.
        /// </returns>
        public override int DoCalculateRequiredHeight(Graphics g, int maxWidth)
        {
            // Null or empty text needs no height. The caller only ever grows the label, so
            // returning 0 keeps the label's current height.
            if (string.IsNullOrEmpty(Owner.Text))
            {
                return 0;
            }

            g.TextRenderingHint = TaskDialogDefaults.DefaultMeasureStringRenderingHint;
            // Uses the same GenericTypographic format as DoDraw so the measured wrapping matches
            // the drawn one. Rounding up keeps a partial last row, e.g. 15.2 becomes 16.
            return (int)Math.Ceiling(g.MeasureString(Owner.Text, Owner.Font, maxWidth, StringFormat.GenericTypographic).Height);
        }

        /// <summary>
        /// Does the draw.
        /// </summary>
        /// <param name="g">The g.</param>
        public override void DoDraw(Graphics g)
        {
            Brush textBrush = new SolidBrush(Owner.ForeColor);
            g.TextRenderingHint = TaskDialogDefaults.DefaultDrawingRenderingHint;
            g.DrawString(Owner.Text, Owner.Font, textBrush, Owner.ClientRectangle, StringFormat.GenericTypographic);
            textBrush.Dispose();
        }

        /// <summary>
        /// Does the mouse down.
        /// </summary>
        /// <param name="p">The p.</param>
        public override void DoMouseDown(Point p)
        {
        }

        /// <summary>
        /// Does the mouse move.
        /// </summary>
        /// <param name="p">The p.</param>
        public override void DoMouseMove(Point p)
        {
        }

        /// <summary>
        /// Does the mouse up.
        /// </summary>
        /// <param name="p">The p.</param>
        public override void DoMouseUp(Point p)
        {
        }
    }
}
