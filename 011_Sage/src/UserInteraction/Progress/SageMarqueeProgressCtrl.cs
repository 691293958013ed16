/*
 * Draws a spinner of twelve spokes around the centre of the control in ForeColor: one spoke is
 * fully opaque, the TransitionSegment spokes before it in ring order fade out, and the rest stay
 * faint. A WinForms timer moves the lit spoke one step per tick and invalidates, so OnPaint works
 * out every alpha from position alone. The timer runs only while the control is both enabled and
 * visible, and the two change handlers keep it in step through UpdateTimer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sage.UserInteraction.Progress
{
    /// <summary>
    /// A round marquee: a ring of segments in which a lit segment travels around while the
    /// control is enabled, with TransitionSegment fading segments behind it. It advances one
    /// segment every AutoIncrementFrequency milliseconds.
    /// </summary>
    public class SageMarqueeProgressCtrl : UserControl
    {
        private const int SegmentCount = 12;
        private readonly Timer timer = new Timer();
        private int position;

        public SageMarqueeProgressCtrl()
        {
            // Double buffering avoids flicker at each tick, and ResizeRedraw repaints the whole
            // ring on resize, since its geometry depends on the client size.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            this.timer.Tick += (sender, e) =>
            {
                // Wraps to 0 after 11, so position always indexes a spoke; Invalidate only queues
                // a repaint.
                this.position = (this.position + 1) % SegmentCount;
                this.Invalidate();
            };
            this.AutoIncrementFrequency = 100D;
            this.TransitionSegment = 2;
        }

        /// <summary>
        /// Milliseconds between two steps.
        /// </summary>
        public double AutoIncrementFrequency
        {
            get { return this.timer.Interval; }
            // Timer.Interval takes whole milliseconds above zero, so the value is truncated and
            // clamped, e.g. 0.5 becomes 0 and then 1.
            set { this.timer.Interval = Math.Max(1, (int)value); }
        }

        /// <summary>
        /// How many segments behind the lit one are drawn fading.
        /// </summary>
        public int TransitionSegment { get; set; }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.UpdateTimer();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            this.UpdateTimer();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The ring fits the smaller client dimension, so it stays round in a non-square
            // control.
            float radius = Math.Min(this.ClientSize.Width, this.ClientSize.Height) / 2f;
            PointF centre = new PointF(this.ClientSize.Width / 2f, this.ClientSize.Height / 2f);
            for (int i = 0; i < SegmentCount; i++)
            {
                // How many steps spoke i trails the lit one; adding SegmentCount keeps the left
                // side non-negative, e.g. position 1 and i 11 give (1 - 11 + 12) % 12 = 2.
                int behind = (this.position - i + SegmentCount) % SegmentCount;
                // With TransitionSegment 2 the trailing spokes get 255 - 160/3 = 202 and 255 -
                // 320/3 = 149, all others 40.
                int alpha = behind == 0 ? 255 : behind <= this.TransitionSegment ? 255 - (behind * 160 / (this.TransitionSegment + 1)) : 40;
                double angle = 2 * Math.PI * i / SegmentCount;
                using (var pen = new Pen(Color.FromArgb(alpha, this.ForeColor), Math.Max(2f, radius / 5f)))
                {
                    pen.StartCap = pen.EndCap = LineCap.Round;
                    // Each spoke runs radially from 45% to 85% of the radius.
                    e.Graphics.DrawLine(pen,
                        centre.X + (float)(Math.Cos(angle) * radius * 0.45), centre.Y + (float)(Math.Sin(angle) * radius * 0.45),
                        centre.X + (float)(Math.Cos(angle) * radius * 0.85), centre.Y + (float)(Math.Sin(angle) * radius * 0.85));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }

            base.Dispose(disposing);
        }

        private void UpdateTimer()
        {
            this.timer.Enabled = this.Enabled && this.Visible;
        }
    }
}
