using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    /// <summary>
    /// Base class for drawing text inside a TaskDialogLabel.  Child classes of this base
    /// class know how to property show text.  For example, HTMLLabelProvider knows how
    /// to parse and show <a href>HTML</a> text.
    /// </summary>
    internal abstract class BaseLabelProvider
    {
        /// <summary>
        /// Calculates the height that the label requires to fit all text content.
        /// </summary>
        /// <param name="g">The graphic object of the TaskDialogLabel for which to calculate text height</param>
        /// <param name="maxWidth">The max width available for the calculation</param>
        /// <returns>Minimum label height required to fit all text content.</returns>
        public abstract int DoCalculateRequiredHeight(Graphics g, int maxWidth);

        /// <summary>
        /// Recalculate this label size.  Noted that, even without this fudging,
        /// label do have initial creation size defined in TaskDialogLabel.
        /// </summary>
        public void ReCalculateSize()
        {
            // Measures against the owner's current client width.
            Graphics g = Owner.CreateGraphics();
            int maxWidth = Owner.ClientSize.Width;
            int height = DoCalculateRequiredHeight(g, maxWidth);
            // Height only ever grows here. A result of 0 (empty text) or anything below the
            // current height leaves the label as it is.
            if (height > Owner.Height)
            {
                Owner.Height = height;
            }
        }

        /// <summary>
        /// Does the draw.
        /// </summary>
        /// <param name="g">The g.</param>
        public abstract void DoDraw(Graphics g);

        /// <summary>
        /// Does the mouse move.
        /// </summary>
        /// <param name="p">The p.</param>
        public abstract void DoMouseMove(Point p);

        /// <summary>
        /// Does the mouse down.
        /// </summary>
        /// <param name="p">The p.</param>
        public abstract void DoMouseDown(Point p);

        /// <summary>
        /// Does the mouse up.
        /// </summary>
        /// <param name="p">The p.</param>
        public abstract void DoMouseUp(Point p);

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLabelProvider"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        protected BaseLabelProvider(TaskDialogLabel owner)
        {
            if (owner == null)
            {
                // The public path requires an owner. The parameterless constructor leaves Owner
                // null, so a subclass using it must set Owner before any Do* call.
                throw new ArgumentNullException();
            }

            Owner = owner;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseLabelProvider"/> class.
        /// </summary>
        protected BaseLabelProvider()
        {
        }

        //  == PROTECTED SECTION ==

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        protected TaskDialogLabel Owner { get; set; }

        //  == PUBLIC SECTION ==

        /// <summary>
        /// Gets or sets the setup.
        /// </summary>
        /// <value>
        /// The setup.
        /// </value>
        public TaskDialogSetup Setup { get; set; }
    }
}
