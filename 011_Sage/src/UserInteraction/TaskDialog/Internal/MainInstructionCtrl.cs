/*
 * Draws the main instruction heading of the task dialog: an optional large icon at a fixed spot,
 * then the instruction text, over a solid or horizontally graded background. Setup stores the
 * dialog setup, picks the icon and color scheme, then sets the control height by measuring the
 * text at the width left between the margins. The Paint handler repeats that width calculation so
 * the drawn text wraps the same way it was measured, and centers the text vertically. Before Setup
 * is called, the placeholder text is shown and no background fill is painted.
 */
#region Using Directives

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Sage.UserInteraction.TaskDialog.Resources;

#endregion

namespace Sage.UserInteraction.TaskDialog.Internal
{
    /// <summary>
    /// Custom control for rendering subheading main instruction crm form
    /// </summary>
    internal class MainInstructionCtrl : UserControl
    {
        #region Private Fields

        private static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        private static readonly Color DefaultColor = Color.FromArgb(0, 51, 153);
        private static readonly Point IconLoc = new Point(8, 6);
        private const string DefaultMainInstruction = "<Main Instruction Goes Here>";
        private const int MainInstructionMinHeight = 42;
        /// <summary>
        /// Null until Setup runs; the height, paint and margin code all treat null as "no setup
        /// yet".
        /// </summary>
        private TaskDialogSetup taskDialogSetup;
        private Image image;
        /// <summary>
        /// backColor1 is the single fill color when isGradient is false, and the left end of the
        /// gradient when it is true.
        /// </summary>
        private Color backColor1 = Color.White;
        private Color backColor2 = Color.White;
        private Color foreColor;
        #endregion

        #region Constructor

        /// <summary>
        /// Main instruction constructor
        /// </summary>
        public MainInstructionCtrl()
        {
            InitializeComponent();
            // Starting text color; SetupIcon replaces it only for the five colored security icons.
            this.foreColor = DefaultColor;
        }

        #endregion // Constructor

        #region Public Method

        /// <summary>
        /// Setup from the given TaskDialogSetup
        /// </summary>
        /// <param name="setup">Task dialog setup</param>
        public void Setup(TaskDialogSetup setup)
        {
            // Stored first because both following steps read it.
            taskDialogSetup = setup;

            SetupIcon();
            SetupHeight();
        }
        #endregion // Public Method

        #region Private Method

        private void SetupIcon()
        {
            // A custom icon takes precedence and returns before the switch, so the colors stay at
            // the white solid background and the default text color.
            if (taskDialogSetup.GetCustomMainIcon() != null)
            {
                this.image = taskDialogSetup.GetCustomMainIcon();
                return;
            }

            // GetLargeIcon returns null for icons it does not map, such as None, and Paint then
            // skips the image. All shield and security variants share one shield image, so only
            // the colors below tell them apart.
            this.image = ImageHelper.GetLargeIcon(taskDialogSetup.MainIcon);
            // Only these five icons switch to white or black text on a gradient; every other icon
            // keeps the defaults.
            switch (taskDialogSetup.MainIcon)
            {
                case TaskDialogIcon.ShieldBlue:
                    {
                        this.foreColor = Color.White;
                        this.backColor1 = Color.FromArgb(4, 80, 130);
                        this.backColor2 = Color.FromArgb(28, 120, 133);
                        this.isGradient = true;
                        break;
                    }
                case TaskDialogIcon.ShieldGray:
                    {
                        this.foreColor = Color.White;
                        this.backColor1 = Color.FromArgb(157, 143, 133);
                        this.backColor2 = Color.FromArgb(164, 152, 144);
                        this.isGradient = true;
                        break;
                    }
                case TaskDialogIcon.SecurityError:
                    {
                        this.foreColor = Color.White;
                        this.backColor1 = Color.FromArgb(172, 1, 0);
                        this.backColor2 = Color.FromArgb(227, 1, 0);
                        this.isGradient = true;
                        break;
                    }
                case TaskDialogIcon.SecuritySuccess:
                    {
                        this.foreColor = Color.White;
                        this.backColor1 = Color.FromArgb(21, 118, 21);
                        this.backColor2 = Color.FromArgb(57, 150, 63);
                        this.isGradient = true;
                        break;
                    }
                case TaskDialogIcon.SecurityWarning:
                    {
                        this.foreColor = Color.Black;
                        this.backColor1 = Color.FromArgb(242, 177, 0);
                        this.backColor2 = Color.FromArgb(253, 205, 72);
                        this.isGradient = true;
                        break;
                    }
                default:
                    {
                        //Do Nothing
                        break;
                    }
            }

        }

        private void SetupHeight()
        {
            Graphics g = this.CreateGraphics();
            string mainInstruction = DefaultMainInstruction;
            if (taskDialogSetup != null)
            {
                mainInstruction = taskDialogSetup.MainInstructionText;
            }

            g.TextRenderingHint = TaskDialogDefaults.DefaultMeasureStringRenderingHint;
            float width = GetMaxWidth();
            // The measured height is truncated, not rounded up, so up to just under one pixel of
            // text height is dropped before padding is added.
            int height = (int)g.MeasureString(mainInstruction, DefaultFont, (int)width, StringFormat.GenericTypographic).Height;
            g.Dispose();

            // Example: a measured height of 15 becomes 31, which is then raised to the 42 minimum;
            // a measured height of 40 becomes 56 and is kept.
            height += 16;  // make room for at least 8 pixels for top and bottom

            if (height < MainInstructionMinHeight)
            {
                height = MainInstructionMinHeight;
            }

            this.Height = height;
        }

        /// <summary>
        /// Worked numbers: with a 400-pixel client width and an icon, the width is 400 - 48 - 8 =
        /// 344; without an icon it is 400 - 15 - 8 = 377.
        /// </summary>
        private float GetMaxWidth()
        {
            float width = this.ClientSize.Width
                - TaskDialogDefaults.GetLeftMargin(taskDialogSetup)
                - TaskDialogDefaults.GetRightMargin();
            return width;
        }

        #endregion

        private void MainInstructionCtrl_Paint(object sender, PaintEventArgs e)
        {
            SetBackColor(e.Graphics);

            // Draw Image
            if (this.image != null)
            {
                RectangleF rf = new RectangleF(IconLoc, this.image.Size);
                e.Graphics.DrawImage(this.image, rf);
            }

            // Draw Main Instruction Text
            string mainInstruction = DefaultMainInstruction;
            if (taskDialogSetup != null)
            {
                mainInstruction = taskDialogSetup.MainInstructionText;
            }

            Brush textBrush = new SolidBrush(this.foreColor);
            e.Graphics.TextRenderingHint = TaskDialogDefaults.DefaultDrawingRenderingHint;

            float width = GetMaxWidth();
            // Measured again at paint time with the same font and width, so the text is centered
            // using its current wrapped height.
            SizeF sf = e.Graphics.MeasureString(mainInstruction, DefaultFont, (int)width, StringFormat.GenericTypographic);

            float left = TaskDialogDefaults.GetLeftMargin(taskDialogSetup);
            // Vertical centering: for a client height of 42 and a text height of 15, top = 21 -
            // 7.5 = 13.5.
            float top = this.ClientSize.Height / 2f - sf.Height / 2f;
            // The width matches the measuring width so the wrapping agrees with SetupHeight; the
            // height is the full client height, so the rectangle does not cut off text that starts
            // below the top.
            RectangleF textRF = new RectangleF(left, top, width, this.ClientSize.Height);

            e.Graphics.DrawString(mainInstruction, DefaultFont, textBrush, textRF, StringFormat.GenericTypographic);
            textBrush.Dispose();
        }

        private void SetBackColor(Graphics g)
        {
            // With no setup, nothing is filled and the control's own background shows through.
            if (taskDialogSetup == null)
            {
                return;
            }

            if (this.isGradient)
            {
                // Horizontal mode runs from backColor1 on the left to backColor2 on the right
                // across the whole client area.
                LinearGradientBrush brush = new LinearGradientBrush(this.ClientRectangle, this.backColor1, this.backColor2, LinearGradientMode.Horizontal);
                g.FillRectangle(brush, this.ClientRectangle);
                brush.Dispose();
            }
            else
            {
                g.Clear(this.backColor1);
            }
        }

        #region Designer Generated Code

        /// <summary>
        /// Set to true only by the security icon cases in SetupIcon; otherwise the solid fill is
        /// used.
        /// </summary>
        private bool isGradient;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components owned by the designer container are released here; the static font
            // is shared by every instance and is not disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MainInstructionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MainInstructionCtrl";
            this.Size = new System.Drawing.Size(400, 43);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainInstructionCtrl_Paint);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
