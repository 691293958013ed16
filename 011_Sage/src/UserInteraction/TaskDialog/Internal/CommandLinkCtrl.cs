/*
 * Draws and drives one clickable command-link button for the task dialog. Painting draws a
 * background and rounded border into an offscreen bitmap and copies it to the screen, at fading
 * opacity while the leave-fade timer runs. It then draws the optional command-link image and the
 * wrapped button text on top. Mouse handlers set hover and press flags and repaint. A left release
 * inside the control makes it the selection shared by all instances, fires the setup's button
 * callback with the button id and sets the parent form's result to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using Sage.UserInteraction.TaskDialog.Resources;
using Timer = System.Windows.Forms.Timer;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    internal class CommandLinkCtrl : UserControl
    {
        #region Constants
        /// <summary>
        /// Upper bound on the link width in pixels; EstimateSize wraps the text so the link fits
        /// within it.
        /// </summary>
        private const Int32 MmaxWidth = 496;
        /// <summary>
        /// Top offset of the text. Together with a further 9 pixels it is also the vertical padding
        /// that EstimateSize adds and DrawTextOverlay subtracts.
        /// </summary>
        private const Int32 MyLocText = 9;
        /// <summary>
        /// Top offset of the command-link image.
        /// </summary>
        private const Int32 MyLocImage = 6;
        #endregion

        #region Readonly
        /// <summary>
        /// Colour of the dotted rectangle on the selected link. DrawBorder picks among the border
        /// colours below: pressed first, then selected, then plain hover.
        /// </summary>
        private static readonly Color DotsColor = Color.FromArgb(240, 240, 240);
        private static readonly Color StandardBorderColor = Color.FromArgb(165, 165, 165);
        private static readonly Color SelectedBorderColor = Color.FromArgb(108, 225, 255);
        private static readonly Color MouseDownBorderColor = Color.FromArgb(173, 173, 173);

        private static readonly ImageAttributes ImageAttr = new ImageAttributes();
        private static readonly ColorMatrix ColorMatrix = new ColorMatrix();
        private static readonly Color[] GradientColor = new Color[14];
        private static readonly Color[] GradientMouseDownColor = new Color[14];
        #endregion

        #region Static
        /// <summary>
        /// Fills the two 14-entry gray ramps. GradientColor steps down by 2 from 255 to 229, and
        /// GradientMouseDownColor steps down by 1 from 255 to 242.
        /// </summary>
        static CommandLinkCtrl()
        {
            var start1 = 255;
            var start2 = 255;
            for (var i = 0; i < 14; i++)
            {
                GradientColor[i] =
                    Color.FromArgb(start1, start1, start1);
                GradientMouseDownColor[i] =
                    Color.FromArgb(start2, start2, start2);
                start1 -= 2;
                start2--;
            }

            ImageAttr.SetColorMatrix(ColorMatrix);
        }

        /// <summary>
        /// Shared by every instance, so at most one link counts as selected at a time. IsSelected
        /// compares against it, and both MouseUp and the Checked setter overwrite it.
        /// </summary>
        private static CommandLinkCtrl currentSelection;
        #endregion

        #region Fields
        private readonly TaskDialogSetup taskDialogSetup;
        /// <summary>
        /// Current alpha of the leave fade, counting down from 255 toward 0; it is -1 when no fade
        /// is running.
        /// </summary>
        private Int32 fadeValue = -1;
        private Boolean isMouseEnter;
        private Boolean mchecked;
        private Boolean isMouseDown;
        private TaskDialogButton mbutton;
        #endregion

        #region IContainer Components
        private IContainer components;
        private System.Windows.Forms.Timer timer1;
        #endregion

        #region ctor

        /// <summary>
        /// Stores the setup and button that supply the text, flags and callbacks. The paint styles
        /// route all drawing through the Paint handler and double-buffer it.
        /// </summary>
        public CommandLinkCtrl(TaskDialogSetup setup, TaskDialogButton button)
        {
            taskDialogSetup = setup;
            mbutton = button;

            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        #endregion

        #region Properties
        public static Int32 MaxWidth
        {
            get { return MmaxWidth; }
        }

        /// <summary>
        /// Any assignment, true or false, makes this control the shared selection. Invalidate
        /// followed by Update repaints at once rather than waiting for the next idle paint.
        /// </summary>
        public Boolean Checked
        {
            get { return mchecked; }
            set
            {
                mchecked = value;
                currentSelection = this;
                Invalidate();
                Update();
            }
        }

        #endregion

        #region Public
        /// <summary>
        /// Measures the button text wrapped to the space left after the image area, then adds that
        /// area back. For example, with a 20-pixel image locText is 58 and the text wraps at 438.
        /// Text measuring 300 by 18 then yields 358 wide and 18 + 9 + 9 = 36 high. The width is
        /// capped at MmaxWidth.
        /// </summary>
        public Size EstimateSize()
        {
            using (var gr = CreateGraphics())
            {
                var locText = 8 + Images.CommandLink.Width + 30;
                var usable = MmaxWidth - locText;

                var sizeText = gr.MeasureString(mbutton.ButtonText, Font, usable);

                var width = Convert.ToInt32(sizeText.Width) + locText;
                if (width > MmaxWidth)
                {
                    width = MmaxWidth;
                }

                var height = Convert.ToInt32(sizeText.Height) + MyLocText + 9;

                var usableSize = new Size(width, height);
                return usableSize;
            }
        }

        /// <summary>
        /// Halts any running fade and repaints synchronously, so the next paint draws the bitmap at
        /// full opacity.
        /// </summary>
        internal void StopFade()
        {
            timer1.Stop();
            Invalidate();
            Update();
        }

        /// <summary>
        /// The timer's Enabled flag is the only fading state; Timer1_Tick clears it when the fade
        /// ends.
        /// </summary>
        private Boolean IsFading()
        {
            return timer1.Enabled;
        }

        private Boolean IsSelected()
        {
            return currentSelection == this;
        }
        #endregion

        #region Event Handlers
        private void CommandLinkCtrl_Paint(Object sender, PaintEventArgs e)
        {
            DrawImage(e.Graphics);
        }

        /// <summary>
        /// Background and border go into a bitmap first so that, while fading, they can be drawn
        /// with a colour matrix whose alpha factor is fadeValue / 255 (0.003921569 is 1/255). At
        /// 255 the bitmap is opaque; at 127 it is about half. The text is drawn afterwards straight
        /// onto the target, so it never fades.
        /// </summary>
        private void DrawImage(Graphics g)
        {
            var image = new Bitmap(Width, Height);
            var grImg = Graphics.FromImage(image);

            var rect = new Rectangle(0, 0, Width - 1, Height - 1);

            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            DrawBackground(grImg, rect);
            DrawBorder(grImg, rect);

            if (IsFading())
            {
                var opacity = new ImageAttributes();
                var matrix = new ColorMatrix
                             {
                                 Matrix33 = 0.003921569F * fadeValue
                             };
                opacity.SetColorMatrix(matrix);
                g.DrawImage(image, ClientRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, opacity);
            }
            else
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
            }

            grImg.Dispose();
            image.Dispose();

            DrawTextOverlay(g);
        }

        /// <summary>
        /// Draws a border only when the link is selected or hovered. Pressed beats selected, which
        /// beats the standard hover colour.
        /// </summary>
        private void DrawBorder(Graphics g, Rectangle rect)
        {
            if (IsSelected() || isMouseEnter)
            {
                var bordercolor = StandardBorderColor;
                if (isMouseDown)
                {
                    bordercolor = MouseDownBorderColor;
                }
                else if (IsSelected())
                {
                    bordercolor = SelectedBorderColor;
                }
                var pen = new Pen(bordercolor);

                var rectF = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
                var gp = GetRoundedRect(rectF, 3);
                g.DrawPath(pen, gp);

                pen.Dispose();
            }
        }

        /// <summary>
        /// Builds a rectangle path with rounded corners. Each corner arc uses a radius-by-radius
        /// box, so radius acts as the arc's diameter. A radius of zero or less gives a plain
        /// rectangle, and one of at least half the shorter side gives a capsule.
        /// </summary>
        private GraphicsPath GetRoundedRect(RectangleF baseRect, Single radius)
        {
            if (radius <= 0.0F)
            {
                var mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            if (radius >= Math.Min(baseRect.Width, baseRect.Height) / 2.0)
            {
                return GetCapsule(baseRect);
            }

            var path = new GraphicsPath();
            path.StartFigure();
            path.AddArc(baseRect.X, baseRect.Y, radius, radius, 180, 90);
            path.AddArc(baseRect.X + baseRect.Width - radius, baseRect.Y, radius, radius, 270, 90);
            path.AddArc(baseRect.X + baseRect.Width - radius, baseRect.Y + baseRect.Height - radius, radius, radius, 0, 90);
            path.AddArc(baseRect.X, baseRect.Y + baseRect.Height - radius, radius, radius, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Builds a stadium shape from two half circles whose diameter is the shorter side, placed
        /// at both ends of the longer side and joined when the figure closes. A square, or any
        /// exception while adding arcs, yields an ellipse instead.
        /// </summary>
        private GraphicsPath GetCapsule(RectangleF baseRect)
        {
            Single diameter;
            RectangleF arc;
            var path = new GraphicsPath();

            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    diameter = baseRect.Height;

                    var sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);

                    path.AddArc(arc, 90, 180);

                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    diameter = baseRect.Width;

                    var sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);

                    path.AddArc(arc, 180, 180);

                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    path.AddEllipse(baseRect);
                }
            }
            catch
            {
                path.AddEllipse(baseRect);
            }
            finally
            {
                path.CloseFigure();
            }

            return path;
        }

        /// <summary>
        /// A selected link gets a dotted rectangle inset 2 pixels. Otherwise a hovered or fading
        /// link gets a vertical white-to-light-gray gradient inset 1 pixel. Selection wins, so a
        /// selected link never shows the gradient.
        /// </summary>
        private void DrawBackground(Graphics g, Rectangle rect)
        {
            if (IsSelected())
            {
                rect = new Rectangle(2, 2, rect.Width - 4, rect.Height - 4);
                var pen = new Pen(DotsColor)
                          {
                              DashStyle = DashStyle.Dot
                          };
                g.DrawRectangle(pen, rect);
                pen.Dispose();
            }
            else if (isMouseEnter || IsFading())
            {
                rect = new Rectangle(1, 1, rect.Width - 1, rect.Height - 1);
                var brush = new LinearGradientBrush(rect, Color.White, Color.FromArgb(240, 240, 240), LinearGradientMode.Vertical);
                g.FillRectangle(brush, rect);
                brush.Dispose();
            }
        }

        /// <summary>
        /// Text is dark blue, switching to plain blue on hover. With the UseCommandLinks flag set,
        /// the image is drawn at (8, 6) and the text moves right by the image width plus 8. The
        /// text box keeps 10 pixels free on the right and the same vertical padding that
        /// EstimateSize added.
        /// </summary>
        private void DrawTextOverlay(Graphics g)
        {
            var color = Color.FromArgb(0, 0, 140);
            if (isMouseEnter)
            {
                color = Color.Blue;
            }

            var olTextLoc = new Point(8, MyLocText);
            if (taskDialogSetup.GetFlagValue(TaskDialogFlags.UseCommandLinks))
            {
                var olImageLoc = new Point(8, MyLocImage);
                g.DrawImage(Images.CommandLink, olImageLoc);

                olTextLoc.Offset(Images.CommandLink.Width + 8, 0);
            }

            var brush = new SolidBrush(color);

            var rect = new RectangleF(olTextLoc.X, olTextLoc.Y, Width - olTextLoc.X - 10, Height - MyLocText - 9);
            g.DrawString(mbutton.ButtonText, Font, brush, rect);

            brush.Dispose();
        }

        /// <summary>
        /// Pressing only changes the border colour; the click itself is handled on release.
        /// </summary>
        private void CommandLinkCtrl_MouseDown(Object sender, MouseEventArgs e)
        {
            isMouseDown = true;
            Invalidate();
            Update();
        }

        /// <summary>
        /// A release of another button, or one outside the control, only repaints to clear the
        /// pressed border. Otherwise the link takes the shared selection and repaints the previous
        /// holder so its selection visuals disappear. It then fires the button callback with the
        /// button id and sets the parent form's result to OK.
        /// </summary>
        private void CommandLinkCtrl_MouseUp(Object sender, MouseEventArgs e)
        {
            isMouseDown = false;
            if (e.Button != MouseButtons.Left || !ClientRectangle.Contains(e.Location))
            {
                Invalidate();
                Update();
                return;
            }
            var previousSelection = currentSelection;
            currentSelection = this;
            if (previousSelection != null)
            {
                previousSelection.Invalidate();
                previousSelection.Update();
            }

            taskDialogSetup.FireCallback(CallbackAction.CommonButtonClicked, mbutton.ButtonId);

            if (this.ParentForm != null)
            {
                this.ParentForm.DialogResult = DialogResult.OK;
            }
        }

        private void CommandLinkCtrl_MouseEnter(Object sender, EventArgs e)
        {
            isMouseEnter = true;
            Invalidate();
            Update();
        }

        /// <summary>
        /// Leaving starts a fade-out of the hover background instead of clearing it at once.
        /// </summary>
        private void CommandLinkCtrl_MouseLeave(Object sender, EventArgs e)
        {
            isMouseEnter = false;
            Fade();
        }

        /// <summary>
        /// Restarts from full opacity even if an earlier fade was still running.
        /// </summary>
        private void Fade()
        {
            StopFade();
            
            Console.WriteLine("Starting to fade " + mbutton.ButtonText);
            
            fadeValue = 255;
            timer1.Start();
        }

        /// <summary>
        /// Each 40 ms tick lowers alpha by 8: 255, 247, … 7, then -1 on the 32nd tick, about 1.3
        /// seconds in. At that point the timer stops and fadeValue returns to its idle -1.
        /// </summary>
        private void Timer1_Tick(Object sender, EventArgs e)
        {
            fadeValue -= 8;
            if (fadeValue <= 0)
            {
                timer1.Enabled = false;
                fadeValue = -1;
            }

            Invalidate();
            Update();
        }
        #endregion

        /// <summary>
        /// Disposes the container, which owns the fade timer.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Wires the 40 ms fade timer and the mouse and paint handlers. The default size is 200 by
        /// 41 until the container resizes the link.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 40;
            this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // CommandLinkCtrl
            // 
            this.Size = new Size(200, 41);
            this.AutoScaleDimensions = new SizeF(8F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "CommandLinkCtrl";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommandLinkCtrl_MouseDown);
            this.MouseEnter += new System.EventHandler(this.CommandLinkCtrl_MouseEnter);
            this.Paint += new PaintEventHandler(CommandLinkCtrl_Paint);
            this.MouseLeave += new System.EventHandler(this.CommandLinkCtrl_MouseLeave);
            this.MouseUp += new MouseEventHandler(CommandLinkCtrl_MouseUp);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
