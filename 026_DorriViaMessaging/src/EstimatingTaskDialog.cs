/*
 * Shows modal task dialogs about estimating situations and turns the user's choice into a simple
 * answer. Each public method gets a base setup from TaskDialogHelper.BuildSetup for the given
 * owner, fills in localized text, icons, flags and sometimes custom command-link buttons, then
 * calls TaskDialogIndirect.Show. Where a choice matters, the returned integer is compared with the
 * ButtonId of one custom button. Every call builds its own setup, so no state is kept between
 * dialogs.
 */
using Sage.UserInteraction.TaskDialog;
using System;
using System.Globalization;
using System.Text;

namespace DorriVia.Messaging
{
	public static class EstimatingTaskDialog
	{
		/// <summary>
		/// Asks whether to go on when a recalculation is required. Only the second command link (id
		/// 200) maps to No; any other return value, the first link included, maps to Yes.
		/// </summary>
		public static TaskDialogResult ShowRecalcRequired(string estimateName, IntPtr parent)
		{
			var setup = TaskDialogHelper.BuildSetup(parent);

			setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
			setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			setup.CommonButtons = TaskDialogCommonButtons.None;
			// The estimate name is put into the localized content template with current-culture
			// formatting, so a template and argument count that don't match will make
			// string.Format throw before any dialog appears.
			setup.ContentText = string.Format(CultureInfo.CurrentCulture, EstimatingStrings.RecalcRequiredTaskDlg_Content, estimateName);
			setup.ExpandedInformationText = EstimatingStrings.RecalcRequiredTaskDlg_ExpandedInfo;
			setup.Flags = TaskDialogFlags.UseCommandLinks;
			setup.FooterIcon = TaskDialogIcon.None;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.MainInstructionText = EstimatingStrings.RecalcRequiredTaskDlg_MainInstruction;
			setup.VerificationText = string.Empty;
			setup.Width = 0;
			setup.WindowTitleText = EstimatingStrings.RecalcRequiredTaskDlg;

			var okButton = new TaskDialogButton();
			// The ids 100 and 200 exist only so the return value can be told apart at the end of
			// the method; they must stay distinct from each other.
			okButton.ButtonId = 100;
			okButton.ButtonText = EstimatingStrings.RecalcRequiredTaskDlg_CommandLinkButton1;
			var cancelButton = new TaskDialogButton();
			cancelButton.ButtonId = 200;
			cancelButton.ButtonText = EstimatingStrings.RecalcRequiredTaskDlg_CommandLinkButton2;

			setup.Buttons.Add(okButton);
			setup.Buttons.Add(cancelButton);

			// Show's result is cast to int so it can be compared directly with the custom ButtonId
			// values.
			var result = (int)TaskDialogIndirect.Show(setup);
			return result == cancelButton.ButtonId ? TaskDialogResult.No : TaskDialogResult.Yes;
		}

		/// <summary>
		/// Works like ShowRecalcRequired, but the content template also takes the WBS code text as
		/// a second argument, and again only id 200 gives No.
		/// </summary>
		public static TaskDialogResult ShowWbsOverflow(string estimateName, string wbsCodes, IntPtr parent)
		{
			var setup = TaskDialogHelper.BuildSetup(parent);

			setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
			setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			setup.CommonButtons = TaskDialogCommonButtons.None;
			setup.ContentText = string.Format(CultureInfo.CurrentCulture, EstimatingStrings.WbsOverflowTaskDlg_Content, estimateName, wbsCodes);
			setup.ExpandedInformationText = EstimatingStrings.WbsOverflowTaskDlg_ExpandedInfo;
			setup.Flags = TaskDialogFlags.UseCommandLinks;
			setup.FooterIcon = TaskDialogIcon.None;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.MainInstructionText = EstimatingStrings.WbsOverflowTaskDlg_MainInstruction;
			setup.VerificationText = string.Empty;
			setup.Width = 0;
			setup.WindowTitleText = EstimatingStrings.WbsOverflowTaskDlg;

			var okButton = new TaskDialogButton();
			okButton.ButtonId = 100;
			okButton.ButtonText = EstimatingStrings.WbsOverflowTaskDlg_CommandLinkButton1;
			var cancelButton = new TaskDialogButton();
			cancelButton.ButtonId = 200;
			cancelButton.ButtonText = EstimatingStrings.WbsOverflowTaskDlg_CommandLinkButton2;

			setup.Buttons.Add(okButton);
			setup.Buttons.Add(cancelButton);

			var result = (int)TaskDialogIndirect.Show(setup);
			return result == cancelButton.ButtonId ? TaskDialogResult.No : TaskDialogResult.Yes;
		}

		/// <summary>
		/// Only informs the user: there is a single OK common button and Show's result is ignored.
		/// </summary>
		public static void ShowTotalDiscrepancies(string estimateName, string discrepancyList, IntPtr parent)
		{
			var setup = TaskDialogHelper.BuildSetup(parent);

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

		/// <summary>
		/// Shows a discrepancy warning whose body is built here, not formatted from a template.
		/// </summary>
		public static void ShowTotalDiscrepancies2(string itemCheck, out bool performRecalc, IntPtr parent)
		{
			// An out parameter must be assigned on every path, so it is set first; the method
			// leaves it false.
			performRecalc = false;

			var setup = TaskDialogHelper.BuildSetup(parent);

			// Content is the fixed text, a blank line, then, only when itemCheck has text, a
			// heading line and itemCheck itself. With null or empty itemCheck the body is just the
			// fixed text followed by a blank line.
			var builder = new StringBuilder();
			builder.AppendLine(EstimatingStrings.TotalDiscrepenciesEx_Content);
			builder.AppendLine();
			if (string.IsNullOrEmpty(itemCheck) == false)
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

		/// <summary>
		/// Offers two command links when no database is open. The mapping is the reverse of the
		/// estimate dialogs: only the first link (id 500) gives Yes, and any other return gives No.
		/// </summary>
		public static TaskDialogResult ShowNoDatabaseOpen(IntPtr parent)
		{
			var setup = TaskDialogHelper.BuildSetup(parent);
			setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
			setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			setup.CommonButtons = TaskDialogCommonButtons.None;
			var okButton = new TaskDialogButton();
			okButton.ButtonId = 500;
			okButton.ButtonText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_CommandLinkButton1;
			var cancelButton = new TaskDialogButton();
			cancelButton.ButtonId = 501;
			cancelButton.ButtonText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_CommandLinkButton2;
			setup.Buttons.Add(okButton);
			setup.Buttons.Add(cancelButton);
			setup.ContentText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_Content;
			setup.ExpandedInformationText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_ExpandedInfo;
			setup.Flags = TaskDialogFlags.UseCommandLinks;
			setup.FooterIcon = TaskDialogIcon.None;
			setup.MainIcon = TaskDialogIcon.Information;
			setup.MainInstructionText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg_MainInstruction;
			setup.VerificationText = string.Empty;
			setup.Width = 0;
			setup.WindowTitleText = EstimatingStrings.ShowNoDatabaseOpenTaskDlg;

			var result = (int)TaskDialogIndirect.Show(setup);
			return result == okButton.ButtonId ? TaskDialogResult.Yes : TaskDialogResult.No;
		}

		/// <summary>
		/// Has no owner window because IntPtr.Zero is passed, shows the error icon and offers only
		/// OK; nothing is returned.
		/// </summary>
		public static void ShowForceCloseEstimating()
		{
			var setup = TaskDialogHelper.BuildSetup(IntPtr.Zero);
			setup.CommonButtons = TaskDialogCommonButtons.OK;
			setup.ContentText = EstimatingStrings.ForceCloseEstimatingTaskDlg_Content;
			setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
			setup.Flags = TaskDialogFlags.None;
			setup.FooterIcon = TaskDialogIcon.None;
			setup.MainIcon = TaskDialogIcon.Error;
			setup.MainInstructionText = EstimatingStrings.ForceCloseEstimatingTaskDlg_MainInstruction;
			setup.VerificationText = string.Empty;
			setup.Width = 0;
			setup.WindowTitleText = EstimatingStrings.ForceCloseEstimatingTaskDlg;

			TaskDialogIndirect.Show(setup);
		}

		/// <summary>
		/// The two overloads differ only in how the owner is given, a raw handle or an
		/// IWin32Window; both hand the setup to the shared builder below.
		/// </summary>
		public static bool ShowCloseEstimating(IntPtr parent)
		{
			var setup = TaskDialogHelper.BuildSetup(parent);
			return OnShowCloseEstimating(setup);
		}

		public static bool ShowCloseEstimating(System.Windows.Forms.IWin32Window parent)
		{
			var setup = TaskDialogHelper.BuildSetup(parent);
			return OnShowCloseEstimating(setup);
		}

		/// <summary>
		/// Returns true only when the first link (id 100) is chosen. Unlike the other dialogs, this
		/// one sets a fixed width of 250 and takes the second link's text from the general Strings
		/// resources.
		/// </summary>
		private static bool OnShowCloseEstimating(TaskDialogSetup setup)
		{
			setup.CommonButtons = TaskDialogCommonButtons.None;
			setup.ContentText = EstimatingStrings.CloseEstimatingTaskDialog_Content;
			setup.Flags = TaskDialogFlags.UseCommandLinks;
			setup.FooterIcon = TaskDialogIcon.None;
			setup.MainIcon = TaskDialogIcon.Warning;
			setup.MainInstructionText = EstimatingStrings.CloseEstimatingTaskDialog_MainInstruction;
			setup.VerificationText = string.Empty;
			setup.Width = 250;
			setup.WindowTitleText = EstimatingStrings.CloseEstimatingTaskDialog;

			var okButton = new TaskDialogButton();
			okButton.ButtonId = 100;
			okButton.ButtonText = EstimatingStrings.CloseEstimatingTaskDialogCommandLinkButton;
			var cancelButton = new TaskDialogButton();
			cancelButton.ButtonId = 101;
			cancelButton.ButtonText = Strings.ExitWindowCommandLinkButton;

			setup.Buttons.Add(okButton);
			setup.Buttons.Add(cancelButton);

			var result = (int)TaskDialogIndirect.Show(setup);
			return result == okButton.ButtonId;
		}
	}
}
