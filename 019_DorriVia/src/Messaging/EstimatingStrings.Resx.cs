using System;
using System.Windows.Forms;
using Sage.UserInteraction.TaskDialog;
using System.Globalization;

namespace DorriVia.Messaging
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class EstimatingStrings
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EstimatingStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DorriVia.Messaging.EstimatingStrings", typeof(EstimatingStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CloseEstimatingTaskDialog
        {
            get
            {
                return ResourceManager.GetString("CloseEstimatingTaskDialog", resourceCulture);
            }
        }
        internal static string CloseEstimatingTaskDialog_Content
        {
            get
            {
                return ResourceManager.GetString("CloseEstimatingTaskDialog_Content", resourceCulture);
            }
        }

        internal static string CloseEstimatingTaskDialog_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("CloseEstimatingTaskDialog_MainInstruction", resourceCulture);
            }
        }

        internal static string CloseEstimatingTaskDialogCommandLinkButton
        {
            get
            {
                return ResourceManager.GetString("CloseEstimatingTaskDialogCommandLinkButton", resourceCulture);
            }
        }

        internal static string ForceCloseEstimatingTaskDlg
        {
            get
            {
                return ResourceManager.GetString("ForceCloseEstimatingTaskDlg", resourceCulture);
            }
        }
        internal static string ForceCloseEstimatingTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("ForceCloseEstimatingTaskDlg_Content", resourceCulture);
            }
        }

        internal static string ForceCloseEstimatingTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("ForceCloseEstimatingTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string GroupPhaseCheck
        {
            get
            {
                return ResourceManager.GetString("GroupPhaseCheck", resourceCulture);
            }
        }

        internal static string ItemCheck
        {
            get
            {
                return ResourceManager.GetString("ItemCheck", resourceCulture);
            }
        }

        internal static string PhaseCheck
        {
            get
            {
                return ResourceManager.GetString("PhaseCheck", resourceCulture);
            }
        }

        internal static string RecalcRequiredTaskDlg
        {
            get
            {
                return ResourceManager.GetString("RecalcRequiredTaskDlg", resourceCulture);
            }
        }
        internal static string RecalcRequiredTaskDlg_CommandLinkButton1
        {
            get
            {
                return ResourceManager.GetString("RecalcRequiredTaskDlg_CommandLinkButton1", resourceCulture);
            }
        }
        internal static string RecalcRequiredTaskDlg_CommandLinkButton2
        {
            get
            {
                return ResourceManager.GetString("RecalcRequiredTaskDlg_CommandLinkButton2", resourceCulture);
            }
        }

        internal static string RecalcRequiredTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("RecalcRequiredTaskDlg_Content", resourceCulture);
            }
        }

        internal static string RecalcRequiredTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("RecalcRequiredTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string RecalcRequiredTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("RecalcRequiredTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string ShowNoDatabaseOpenTaskDlg
        {
            get
            {
                return ResourceManager.GetString("ShowNoDatabaseOpenTaskDlg", resourceCulture);
            }
        }

        internal static string ShowNoDatabaseOpenTaskDlg_CommandLinkButton1
        {
            get
            {
                return ResourceManager.GetString("ShowNoDatabaseOpenTaskDlg_CommandLinkButton1", resourceCulture);
            }
        }

        internal static string ShowNoDatabaseOpenTaskDlg_CommandLinkButton2
        {
            get
            {
                return ResourceManager.GetString("ShowNoDatabaseOpenTaskDlg_CommandLinkButton2", resourceCulture);
            }
        }

        internal static string ShowNoDatabaseOpenTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("ShowNoDatabaseOpenTaskDlg_Content", resourceCulture);
            }
        }

        internal static string ShowNoDatabaseOpenTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("ShowNoDatabaseOpenTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string ShowNoDatabaseOpenTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("ShowNoDatabaseOpenTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string TotalDiscrepenciesEx
        {
            get
            {
                return ResourceManager.GetString("TotalDiscrepenciesEx", resourceCulture);
            }
        }

        internal static string TotalDiscrepenciesEx_Content
        {
            get
            {
                return ResourceManager.GetString("TotalDiscrepenciesEx_Content", resourceCulture);
            }
        }

        internal static string TotalDiscrepenciesEx_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("TotalDiscrepenciesEx_MainInstruction", resourceCulture);
            }
        }

        internal static string TotalDiscrepenciesTaskDlg
        {
            get
            {
                return ResourceManager.GetString("TotalDiscrepenciesTaskDlg", resourceCulture);
            }
        }

        internal static string TotalDiscrepenciesTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("TotalDiscrepenciesTaskDlg_Content", resourceCulture);
            }
        }

        internal static string TotalDiscrepenciesTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("TotalDiscrepenciesTaskDlg_MainInstruction", resourceCulture);
            }
        }

        internal static string WbsOverflowTaskDlg
        {
            get
            {
                return ResourceManager.GetString("WbsOverflowTaskDlg", resourceCulture);
            }
        }

        internal static string WbsOverflowTaskDlg_CommandLinkButton1
        {
            get
            {
                return ResourceManager.GetString("WbsOverflowTaskDlg_CommandLinkButton1", resourceCulture);
            }
        }

        internal static string WbsOverflowTaskDlg_CommandLinkButton2
        {
            get
            {
                return ResourceManager.GetString("WbsOverflowTaskDlg_CommandLinkButton2", resourceCulture);
            }
        }

        internal static string WbsOverflowTaskDlg_Content
        {
            get
            {
                return ResourceManager.GetString("WbsOverflowTaskDlg_Content", resourceCulture);
            }
        }

        internal static string WbsOverflowTaskDlg_ExpandedInfo
        {
            get
            {
                return ResourceManager.GetString("WbsOverflowTaskDlg_ExpandedInfo", resourceCulture);
            }
        }

        internal static string WbsOverflowTaskDlg_MainInstruction
        {
            get
            {
                return ResourceManager.GetString("WbsOverflowTaskDlg_MainInstruction", resourceCulture);
            }
        }
    }

    /// <summary>
    /// EstimatingTaskDialog
    /// </summary>
    internal static class EstimatingTaskDialog
    {
        #region Methods

        public static TaskDialogResult ShowRecalcRequired(string estimateName, IntPtr parent)
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = 0;
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, EstimatingStrings.RecalcRequiredTaskDlg_Content, estimateName);
            setup.ExpandedInformationText = EstimatingStrings.RecalcRequiredTaskDlg_ExpandedInfo;
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = EstimatingStrings.RecalcRequiredTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = EstimatingStrings.RecalcRequiredTaskDlg;

            TaskDialogButton button1 = new TaskDialogButton();
            button1.ButtonId = 100;
            button1.ButtonText = EstimatingStrings.RecalcRequiredTaskDlg_CommandLinkButton1;

            TaskDialogButton button2 = new TaskDialogButton();
            button2.ButtonId = 200;
            button2.ButtonText = EstimatingStrings.RecalcRequiredTaskDlg_CommandLinkButton2;

            setup.Buttons.Add(button1);
            setup.Buttons.Add(button2);

            int id = (int)TaskDialogIndirect.Show(setup);

            if (id == 200)
                return TaskDialogResult.IDNO;
            else
                return TaskDialogResult.IDYES;
        }

        public static TaskDialogResult ShowWbsOverflow(string estimateName, string wbsCodes, IntPtr parent)
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = 0;
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, EstimatingStrings.WbsOverflowTaskDlg_Content, estimateName, wbsCodes);
            setup.ExpandedInformationText = EstimatingStrings.WbsOverflowTaskDlg_ExpandedInfo;
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = EstimatingStrings.WbsOverflowTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = EstimatingStrings.WbsOverflowTaskDlg;

            TaskDialogButton button1 = new TaskDialogButton();
            button1.ButtonId = 100;
            button1.ButtonText = EstimatingStrings.WbsOverflowTaskDlg_CommandLinkButton1;

            TaskDialogButton button2 = new TaskDialogButton();
            button2.ButtonId = 200;
            button2.ButtonText = EstimatingStrings.WbsOverflowTaskDlg_CommandLinkButton2;

            setup.Buttons.Add(button1);
            setup.Buttons.Add(button2);

            int id = (int)TaskDialogIndirect.Show(setup);

            if (id == 200)
                return TaskDialogResult.IDNO;
            else
                return TaskDialogResult.IDYES;
        }

        public static void ShowTotalDiscrepancies(string estimateName, string discrepancyList, IntPtr parent)
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.ContentText = string.Format(CultureInfo.CurrentCulture, EstimatingStrings.TotalDiscrepenciesTaskDlg_Content, estimateName, discrepancyList);
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = EstimatingStrings.TotalDiscrepenciesTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = EstimatingStrings.TotalDiscrepenciesTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        public static void ShowTotalDiscrepancies2(string itemCheck, out bool performRecalc, IntPtr parent)
        {
            performRecalc = false;

            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine(EstimatingStrings.TotalDiscrepenciesEx_Content);
            builder.AppendLine();

            if (!String.IsNullOrEmpty(itemCheck))
            {
                builder.AppendLine(EstimatingStrings.ItemCheck);
                builder.AppendLine(itemCheck);
            }

            setup.ContentText = builder.ToString();
            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = EstimatingStrings.TotalDiscrepenciesEx_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = EstimatingStrings.TotalDiscrepenciesEx;

            TaskDialogIndirect.Show(setup);
        }

        public static TaskDialogResult ShowNoDatabaseOpen(IntPtr parent)
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.CommonButtons = 0;

            TaskDialogButton button1 = new TaskDialogButton();
            button1.ButtonId = 500;
            button1.ButtonText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_CommandLinkButton1;

            TaskDialogButton button2 = new TaskDialogButton();
            button2.ButtonId = 501;
            button2.ButtonText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_CommandLinkButton2;

            setup.Buttons.Add(button1);
            setup.Buttons.Add(button2);

            setup.ContentText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_Content;
            setup.ExpandedInformationText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_ExpandedInfo;
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Information;
            setup.MainInstructionText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg;

            int id = (int)TaskDialogIndirect.Show(setup);

            if (id == button1.ButtonId)
                return TaskDialogResult.IDYES;
            else
                return TaskDialogResult.IDNO;
        }
        
        public static void ShowForceCloseEstimating()
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(IntPtr.Zero);

            setup.CommonButtons = TaskDialogCommonButtons.OK;
            setup.ContentText = EstimatingStrings.ForceCloseEstimatingTaskDlg_Content;
            setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
            setup.Flags = TaskDialogFlags.None;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Stop;
            setup.MainInstructionText = EstimatingStrings.ForceCloseEstimatingTaskDlg_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 0;
            setup.WindowTitleText = EstimatingStrings.ForceCloseEstimatingTaskDlg;

            TaskDialogIndirect.Show(setup);
        }

        public static bool ShowCloseEstimating(IntPtr parent)
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            return OnShowCloseEstimating(setup);
        }

        public static bool ShowCloseEstimating(IWin32Window parent)
        {
            TaskDialogSetup setup = Sage.Messaging.TaskDialogHelper.BuildSetup(parent);

            return OnShowCloseEstimating(setup);
        }

        private static bool OnShowCloseEstimating(TaskDialogSetup setup)
        {
            setup.CommonButtons = 0;
            setup.ContentText = EstimatingStrings.CloseEstimatingTaskDialog_Content;
            setup.Flags = TaskDialogFlags.UseCommandLinks;
            setup.FooterIcon = TaskDialogIcon.None;
            setup.MainIcon = TaskDialogIcon.Warning;
            setup.MainInstructionText = EstimatingStrings.CloseEstimatingTaskDialog_MainInstruction;
            setup.VerificationText = string.Empty;
            setup.Width = 250;
            setup.WindowTitleText = EstimatingStrings.CloseEstimatingTaskDialog;

            TaskDialogButton button1 = new TaskDialogButton();
            button1.ButtonId = 100;
            button1.ButtonText = EstimatingStrings.CloseEstimatingTaskDialogCommandLinkButton;

            TaskDialogButton button2 = new TaskDialogButton();
            button2.ButtonId = 101;
            button2.ButtonText = DataMessagesStrings.ExitWindowCommandLinkButton;

            setup.Buttons.Add(button1);
            setup.Buttons.Add(button2);

            int id = (int)TaskDialogIndirect.Show(setup);

            return (id == button1.ButtonId);
        }

        #endregion
    }
}
