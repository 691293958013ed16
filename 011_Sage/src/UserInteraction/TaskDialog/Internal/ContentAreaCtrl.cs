/*
 * Lays out the task dialog body below the main instruction, stacking from top to bottom: content
 * text, expandable details, a progress bar, radio buttons and command links. Setup stores the
 * setup and runs LayoutControls. Each layout step creates its controls on first use, places them
 * at a shared running point and advances that point. The control registers with the static details
 * handler and relays out whenever the expanded area finishes showing or hiding. It reports extra
 * height and width to the owner through SetupSizeRequirement and forwards link, radio and timer
 * events to the setup's callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Sage.UserInteraction.TaskDialog.Internal
{
    internal class ContentAreaCtrl : UserControl, ITaskDlgComponent
    {
        #region Constants
        /// <summary>
        /// Gap after most sections; the content text uses the larger VerticalContentSpace instead.
        /// </summary>
        private const Int32 VerticalStandardSpace = 10;
        private const Int32 VerticalContentSpace = 16;

        /// <summary>
        /// Range of the continuous progress bar, which wraps back to its minimum after reaching the
        /// maximum.
        /// </summary>
        private const Int32 ProgressMinValue = 0;
        private const Int32 ProgressMaxValue = 100;
        #endregion

        #region Fields
        private TaskDialogSetup taskDialogSetup;

        private TaskDialogLabel contentLabel;
        private TaskDialogLabel expandedInfoLabel;
        private ProgressBar progressBar;

        /// <summary>
        /// -1 means not yet computed, in which case SetupSizeRequirement reports 0.
        /// </summary>
        private Int32 heightValue = -1;
        private Int32 widthValue = -1;
        /// <summary>
        /// Left margin from TaskDialogDefaults. It is set at the start of each layout, before any
        /// width is derived from it.
        /// </summary>
        private Int32 xLocOffset;
        private readonly List<RadioButton> radioButtons = new List<RadioButton>();
        private readonly List<CommandLinkCtrl> commandLinks = new List<CommandLinkCtrl>();

        #endregion

        #region IContainer Components
        private IContainer components;
        private Timer ProgressbarTimer;
        private MainInstructionCtrl mainInstructionCtrl1;
        #endregion

        #region ctor
        /// <summary>
        /// Subscribes to the static details handler, so Dispose must unsubscribe. Otherwise the
        /// static events would keep this control reachable and keep calling into it.
        /// </summary>
        public ContentAreaCtrl()
        {
            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);

            TaskDialogSetup.DetailsHandler.RegisterContent(this);
            TaskDialogSetup.DetailsHandler.ShowHideStarted += TaskDialogDetailsFormHandler_ShowHideStarted;
            TaskDialogSetup.DetailsHandler.ShowHideCompleted += TaskDialogDetailsFormHandler_ShowHideCompleted;
        }
        #endregion

        #region ITaskDlgComponent Members
        public void Setup(TaskDialogSetup setup)
        {
            taskDialogSetup = setup;

            LayoutControls();
        }

        /// <summary>
        /// Reports the stack height and any width shortfall found by SetupCommandLinks. Either
        /// value is reported as 0 while it is still -1.
        /// </summary>
        public void SetupSizeRequirement(Control owner, out Int32 addedWidth, out Int32 addedHeight)
        {
            addedWidth = 0;
            addedHeight = 0;

            if (heightValue != -1)
            {
                addedHeight = heightValue;
            }

            if (widthValue != -1)
            {
                addedWidth = widthValue;
            }
        }

        public void DumpSize()
        {
        }

        #endregion

        #region Internal
        /// <summary>
        /// heightValue is the stack height from the first layout. When the details are not hiding,
        /// the details label plus one standard gap is added on top.
        /// </summary>
        internal Int32 GetContentHeight(ExpandedInfoState state)
        {
            if (state == ExpandedInfoState.Hiding)
                return heightValue;

            return heightValue + expandedInfoLabel.Height + VerticalStandardSpace;
        }

        #endregion

        #region Layout

        /// <summary>
        /// Does nothing until Setup supplies a setup. The main instruction is set up first because
        /// the stack starts 10 pixels below its bottom. Each step uses and moves loc only when its
        /// section is shown, so hidden sections take no space. heightValue is set on the first run
        /// only; later relayouts move controls without changing it.
        /// </summary>
        private void LayoutControls()
        {
            if (taskDialogSetup == null)
                return;

            mainInstructionCtrl1.Setup(taskDialogSetup);

            xLocOffset = TaskDialogDefaults.GetLeftMargin(taskDialogSetup);
            var loc = new Point(xLocOffset, mainInstructionCtrl1.Bottom + VerticalStandardSpace);
			
            SetupContent(ref loc);
            SetupExpandedInfo(ref loc);
            SetupProgressBar(ref loc);
            SetupRadioButtons(ref loc);
            SetupCommandLinks(ref loc);

            if (heightValue == -1)
            {
                heightValue = loc.Y;
            }
        }

        /// <summary>
        /// The label is built once; later layouts only move it. With the EnableHyperlinks flag it
        /// gets the HTML provider, otherwise the auto-size provider. Its width comes from
        /// GetUsableWidth and is set before the text is assigned.
        /// </summary>
        private void SetupContent(ref Point pLoc)
        {
            if (!taskDialogSetup.ShouldShowContent())
                return;

            if (contentLabel == null)
            {
                contentLabel = new TaskDialogLabel
                               {
                                   Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                               };

                SetLabelSize(contentLabel);

                Controls.Add(contentLabel);

                if (taskDialogSetup.GetFlagValue(TaskDialogFlags.EnableHyperlinks))
                {
                    contentLabel.SetupConfig(taskDialogSetup, new HTMLLabelProvider(contentLabel));
                }
                else
                {
                    contentLabel.SetupConfig(taskDialogSetup, new AutoSizeLabelProvider(contentLabel));
                }
                contentLabel.Text = taskDialogSetup.ContentText;
            }

            contentLabel.Location = new Point(pLoc.X, pLoc.Y);
            // Content is followed by the wider 16-pixel gap.
            pLoc.Offset(0, contentLabel.Height + VerticalContentSpace);
        }

        /// <summary>
        /// The details label is created once but takes space only while the handler's state is
        /// Showing. Otherwise it is hidden and loc stays put, so the sections below move up.
        /// </summary>
        private void SetupExpandedInfo(ref Point pLoc)
        {
            if (!taskDialogSetup.ShouldShowDetails())
                return;

            if (expandedInfoLabel == null)
            {
                expandedInfoLabel = new TaskDialogLabel
                                    {
                                        Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                                    };

                SetLabelSize(expandedInfoLabel);

                Controls.Add(expandedInfoLabel);

                expandedInfoLabel.SetupConfig(taskDialogSetup, new AutoSizeLabelProvider(expandedInfoLabel));
                expandedInfoLabel.Text = taskDialogSetup.ExpandedInformationText;
                expandedInfoLabel.Location = pLoc;
            }

            if (TaskDialogSetup.DetailsHandler.CurrentExpandedInfoState == ExpandedInfoState.Showing)
            {
                expandedInfoLabel.Location = pLoc;
                pLoc.Offset(0, expandedInfoLabel.Height + VerticalStandardSpace);

                expandedInfoLabel.Visible = true;
            }
            else
            {
                expandedInfoLabel.Visible = false;
            }
        }

        /// <summary>
        /// Marquee mode only animates. Continuous mode runs from 0 to 100 in steps of 1, driven by
        /// the 50 ms timer started here, so one sweep takes about 5 seconds.
        /// </summary>
        private void SetupProgressBar(ref Point pLoc)
        {
            if (!taskDialogSetup.ShouldShowProgressbar())
                return;

            if (progressBar == null)
            {
                progressBar = new ProgressBar
                              {
                                  Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                                  MarqueeAnimationSpeed = 25,
                                  Height = 15,
                              };

                Controls.Add(progressBar);

                if (taskDialogSetup.GetFlagValue(TaskDialogFlags.ShowMarqueeProgressBar))
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Step = 1;
                    progressBar.Value = 0;
                    progressBar.Minimum = ProgressMinValue;
                    progressBar.Maximum = ProgressMaxValue;
                    ProgressbarTimer.Start();
                }
            }

            // The bar's width is refreshed on every layout, unlike the labels' widths.
            SetProgressSize();

            progressBar.Location = pLoc;
            pLoc.Offset(0, progressBar.Height + VerticalStandardSpace);
        }

        /// <summary>
        /// Buttons are built once from the setup and tagged with their ids for the click callback.
        /// The one matching DefaultRadioButton is checked. If none matched and NoDefaultRadioButton
        /// is not set, the first one is checked. Each button is stacked by its own height, with one
        /// standard gap after the group.
        /// </summary>
        private void SetupRadioButtons(ref Point pLoc)
        {
            if (!taskDialogSetup.ShouldShowRadioButtons())
                return;

            if (radioButtons.Count == 0)
            {
                foreach (var rb in taskDialogSetup.RadioButtons)
                {
                    var rdb = new RadioButton
                              {
                                  Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                                  Text = rb.ButtonText,
                                  Tag = rb.ButtonId
                              };

                    rdb.Click += RadioButton_Click;

                    Controls.Add(rdb);
                    radioButtons.Add(rdb);

                    if (rb.ButtonId == taskDialogSetup.DefaultRadioButton)
                    {
                        rdb.Checked = true;
                    }
                }

                if (!taskDialogSetup.GetFlagValue(TaskDialogFlags.NoDefaultRadioButton)
                    && radioButtons.Count > 0 && !radioButtons.Exists(r => r.Checked))
                {
                    radioButtons[0].Checked = true;
                }
            }

            foreach (var rdb in radioButtons)
            {
                rdb.Location = pLoc;
                pLoc.Offset(0, rdb.Height);
            }

            pLoc.Offset(0, VerticalStandardSpace);
        }

        /// <summary>
        /// Links are built once, each sized from EstimateSize. Only estimates wider than a link's
        /// current width compete for maxWidth; if none does, all links take the usable width. The
        /// link matching DefaultButton becomes the shared selection.
        /// </summary>
        private void SetupCommandLinks(ref Point pLoc)
        {
            if (!taskDialogSetup.ShouldShowCommandLinks())
                return;

            if (commandLinks.Count == 0)
            {
                var maxWidth = 0;

                foreach (var button in taskDialogSetup.Buttons)
                {
                    var cl = new CommandLinkCtrl(taskDialogSetup, button);
                    var sz = cl.EstimateSize();
                    if (sz.Width > cl.Size.Width && sz.Width > maxWidth)
                    {
                        maxWidth = sz.Width;
                    }

                    cl.Height = sz.Height;

                    Controls.Add(cl);
                    cl.Click += CommandLink_Click;
                    commandLinks.Add(cl);

                    if (button.ButtonId == taskDialogSetup.DefaultButton)
                    {
                        cl.Checked = true;
                    }
                }

                if (maxWidth == 0)
                {
                    maxWidth = GetUsableWidth();
                }

                foreach (var cl in commandLinks)
                {
                    cl.Width = maxWidth;
                }

                // Any overflow past the client width becomes extra width requested from the owner.
                // For example, with a 400-pixel client, a 40-pixel margin and maxWidth 380,
                // chromeSpace is 430, btnSpace is -30 and widthValue is 30.
                var chromeSpace = maxWidth + xLocOffset + VerticalStandardSpace;
                var btnSpace = ClientRectangle.Width - chromeSpace;
                
                if (btnSpace < 0)
                {
                    widthValue = Math.Abs(btnSpace);
                }
            }

            foreach (var cl in commandLinks)
            {
                cl.Location = pLoc;
                pLoc.Offset(0, cl.Height);
            }

            pLoc.Offset(0, VerticalStandardSpace);
        }

        private void SetLabelSize(TaskDialogLabel label)
        {
            var cWidth = GetUsableWidth();
            label.Size = new Size(cWidth, label.Height);
        }

        private void SetProgressSize()
        {
            var cWidth = GetUsableWidth();
            progressBar.Size = new Size(cWidth, progressBar.Height);
        }

        /// <summary>
        /// Client width minus the left margin and a right gap of 10; for example, 400 - 40 - 10 =
        /// 350.
        /// </summary>
        private Int32 GetUsableWidth()
        {
            return ClientSize.Width - xLocOffset - VerticalStandardSpace;
        }
        #endregion

        #region Event Handlers
        private void CommandLink_Click(Object sender, EventArgs e)
        {
            ClickHandler(sender);
        }

        private void RadioButton_Click(Object sender, EventArgs e)
        {
            ClickHandler(sender);
        }

        /// <summary>
        /// Both kinds of click fire the setup's callback with the sender's Tag, choosing the action
        /// from the control's type.
        /// </summary>
        private void ClickHandler(Object sender)
        {
            if (sender is CommandLinkCtrl)
            {
                taskDialogSetup.FireCallback(CallbackAction.CommonButtonClicked, ((Control) sender).Tag);
            }
            else if (sender is RadioButton)
            {
                taskDialogSetup.FireCallback(CallbackAction.RadioButtonClicked, ((Control) sender).Tag);
            }
        }

        /// <summary>
        /// Hides the details label while the show or hide runs.
        /// </summary>
        private void TaskDialogDetailsFormHandler_ShowHideStarted(Object sender, ShowHideEventArgs e)
        {
            if (expandedInfoLabel != null)
            {
                expandedInfoLabel.Visible = false;
            }
        }

        /// <summary>
        /// Fades the details in when they become visible, then relays out so the sections below
        /// move down to make room or up to close the gap.
        /// </summary>
        private void TaskDialogDetailsFormHandler_ShowHideCompleted(Object sender, ShowHideEventArgs e)
        {
            if (e.CurrentState == ExpandedInfoState.Showing)
            {
                expandedInfoLabel?.StartFade(FadeOption.FadeIn);
            }

            LayoutControls();
        }

        /// <summary>
        /// Steps the bar, reports the new value through the Timer callback and wraps to 0 at 100.
        /// The callback therefore sees 1 through 100 repeatedly.
        /// </summary>
        private void ProgressbarTimer_Tick(Object sender, EventArgs e)
        {
            progressBar.PerformStep();

            taskDialogSetup.FireCallback(CallbackAction.Timer, progressBar.Value);

            if (progressBar.Value == ProgressMaxValue)
            {
                progressBar.Value = 0;
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Unsubscribes from the static handler before disposing the container that owns the
        /// progress timer.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                TaskDialogSetup.DetailsHandler.ShowHideStarted -= TaskDialogDetailsFormHandler_ShowHideStarted;
                TaskDialogSetup.DetailsHandler.ShowHideCompleted -= TaskDialogDetailsFormHandler_ShowHideCompleted;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The main instruction is docked to the top, which is why LayoutControls measures from its
        /// bottom. The progress timer ticks every 50 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ProgressbarTimer = new System.Windows.Forms.Timer(this.components);
            this.mainInstructionCtrl1 = new Sage.UserInteraction.TaskDialog.Internal.MainInstructionCtrl();
            this.SuspendLayout();
            // 
            // ProgressbarTimer
            // 
            this.ProgressbarTimer.Interval = 50;
            this.ProgressbarTimer.Tick += new System.EventHandler(this.ProgressbarTimer_Tick);
            // 
            // mainInstructionCtrl1
            // 
            this.mainInstructionCtrl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainInstructionCtrl1.Location = new System.Drawing.Point(0, 0);
            this.mainInstructionCtrl1.Name = "mainInstructionCtrl1";
            this.mainInstructionCtrl1.Size = new System.Drawing.Size(400, 42);
            this.mainInstructionCtrl1.TabIndex = 0;
            // 
            // ContentAreaCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.mainInstructionCtrl1);
            this.Name = "ContentAreaCtrl";
            this.Size = new System.Drawing.Size(400, 266);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
