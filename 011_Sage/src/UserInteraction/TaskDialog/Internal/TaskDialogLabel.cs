/*
 * Label control that hands text layout, drawing and mouse handling to a BaseLabelProvider and can
 * fade its rendering in or out. Paint has the provider draw into an off-screen bitmap, then copies
 * it to the screen, applying an alpha color matrix while the fade timer runs. Nothing is drawn and
 * mouse input is ignored until SetupConfig supplies a provider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    internal class TaskDialogLabel : UserControl
    {
        private static readonly Font RegularFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        
        private BaseLabelProvider labelProvider;

        private string text = string.Empty;

        private IContainer components;

        private Timer timer1;

        /// <summary>
        /// Current opacity from 0 to 255 during a fade, and -1 when no fade is running.
        /// </summary>
        private int fadeValue = -1;

        /// <summary>
        /// Direction of the fade, +1 in and -1 out; each tick moves fadeValue by 8 times this.
        /// </summary>
        private int fadeOffset = 1;

        public TaskDialogLabel()
        {
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        [Browsable(true)]
        [Localizable(true)]
        [Bindable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (System.Drawing.Design.UITypeEditor))]
        public override string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;

                // The provider may resize the control for the new text before the synchronous
                // repaint.
                labelProvider?.ReCalculateSize();

                Invalidate();
                Update();
            }
        }

        public void StopFade()
        {
            timer1.Stop();
            Invalidate();
            Update();
        }

        public void StartFade(FadeOption fadeOption)
        {
            // Cancels any fade in progress so the new one starts from its own end value.
            StopFade();

            Console.WriteLine(@"Starting to fade " + Text);

            if (fadeOption == FadeOption.FadeOut)
            {
                fadeValue = 255;
                fadeOffset = -1;
            }
            else
            {
                fadeValue = 0;
                fadeOffset = 1;
            }

            timer1.Start();
        }

        internal void SetupConfig(TaskDialogSetup setup, BaseLabelProvider provider)
        {
            labelProvider = provider;
            labelProvider.Setup = setup;
        }

        protected bool IsFading()
        {
            return timer1.Enabled;
        }

        private void TaskDialogLabel_Load(object sender, EventArgs e)
        {
            // Applies the shared static font once the control loads.
            Font = RegularFont;
            Invalidate();
            Update();
        }

        private void TaskDialogLabel_Paint(object sender, PaintEventArgs e)
        {
            if (labelProvider != null)
            {
                // A new bitmap sized to the control is built on every paint and disposed at the
                // end.
                var doubleBuffer = new Bitmap(Width, Height);
                var graph = Graphics.FromImage(doubleBuffer);

                labelProvider.DoDraw(graph);
                if (IsFading())
                {
                    var attr = new ImageAttributes();
                    // Alpha is fadeValue over 255: a value of 255 draws fully opaque, 0 fully
                    // transparent.
                    var colorMatrix = new ColorMatrix { Matrix33 = 0.003921569f * fadeValue };

                    attr.SetColorMatrix(colorMatrix);
                    e.Graphics.DrawImage(doubleBuffer, ClientRectangle, 0, 0, doubleBuffer.Width, doubleBuffer.Height,
                        GraphicsUnit.Pixel, attr);
                }
                else
                {
                    e.Graphics.DrawImage(doubleBuffer, 0, 0, doubleBuffer.Width, doubleBuffer.Height);
                }
                graph.Dispose();
                doubleBuffer.Dispose();
            }
        }

        private void TaskDialogLabel_MouseMove(object sender, MouseEventArgs e)
        {
            labelProvider?.DoMouseMove(e.Location);
        }

        private void TaskDialogLabel_MouseDown(object sender, MouseEventArgs e)
        {
            labelProvider?.DoMouseDown(e.Location);
        }

        private void TaskDialogLabel_MouseUp(object sender, MouseEventArgs e)
        {
            labelProvider?.DoMouseUp(e.Location);
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            fadeValue = fadeValue + (8*fadeOffset);
            // Example fading out: 255, 247, and so on, reaching -1 after 32 ticks and stopping;
            // fading in runs from 0 up to 256. Once the timer stops, IsFading is false and Paint
            // draws the bitmap without the color matrix.
            if (fadeValue <= 0 || fadeValue >= 255)
            {
                timer1.Enabled = false;
                fadeValue = -1;
            }
            Invalidate();
            Update();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 15;
            this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // TaskDialogLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TaskDialogLabel";
            this.Size = new System.Drawing.Size(58, 15);
            this.Load += new System.EventHandler(this.TaskDialogLabel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TaskDialogLabel_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TaskDialogLabel_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaskDialogLabel_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TaskDialogLabel_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
