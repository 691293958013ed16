/*
 * Builds and shows the job-cost task dialogs. Each method takes a fresh setup from
 * TaskDialogHelper.BuildSetup for the given parent window, fills its texts from JobCostStrings and
 * shows it with TaskDialogIndirect.Show. The interface-exception and job-number-not-found dialogs
 * also read a stored "do not ask" flag in DataMessagesSettings.Default. When suppression is
 * allowed and that flag is set, they skip the dialog. Otherwise, after showing it, they write the
 * checkbox state back and save it. The overloads without a system name pass String.Empty, so the
 * content becomes the bare message.
 */
using System;
using System.Globalization;
using Sage.Messaging;
using Sage.UserInteraction.TaskDialog;
using DorriVia.JobCost;

namespace DorriVia.Messaging
{
  internal static class JobCostTaskDialog
  {
    #region JobCostInterfaceException

    /// <summary>
    /// Passes an empty system name, so the other overload uses the message as the content instead
    /// of the formatted template.
    /// </summary>
    public static void ShowJobCostInterfaceException(string message, bool supportsDoNotAsk, IntPtr parent)
    {
      ShowJobCostInterfaceException(String.Empty, message, supportsDoNotAsk, parent);
    }

    public static void ShowJobCostInterfaceException(string jobCostSystem, string message, bool supportsDoNotAsk, IntPtr parent)
    {
      // The dialog is skipped only when the caller allows suppression and the stored flag is true.
      // A caller passing false always sees it, whatever is stored.
      if (supportsDoNotAsk && DataMessagesSettings.Default.DoNotAskJobCostInterfaceExceptionTaskDialog)
      {
        return;
      }

      // Each call starts from its own setup object, so nothing set for one dialog carries over to
      // the next.
      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      setup.CommonButtons = TaskDialogCommonButtons.OK;
      if (supportsDoNotAsk)
      {
        // The checkbox appears only when suppression is allowed. Its checked state is read back
        // from the same setup after Show returns.
        setup.VerificationText = TaskDialogSetup.DoNotAskMeAgainText;
      }
      if (String.IsNullOrEmpty(jobCostSystem))
      {
        setup.ContentText = message;
      }
      else
      {
        // The system name and the message go to the template as its first and second format
        // arguments, in that order.
        setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostInterfaceExceptionTaskDlg_Content, jobCostSystem, message);
      }
      setup.ExpandedInformationText = JobCostStrings.JobCostInterfaceExceptionTaskDlg_ExpandedInfo;
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.ShieldBlue;
      setup.MainInstructionText = JobCostStrings.JobCostInterfaceExceptionTaskDlg_MainInstruction;
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostInterfaceExceptionTaskDlg;

      TaskDialogIndirect.Show(setup);

      if (supportsDoNotAsk)
      {
        // Overwrites the flag with the checkbox state, then saves. Without Save, the change would
        // stay only in the in-memory settings object and would not reach the file named by
        // DataMessagesSettingsCustomProvider.
        DataMessagesSettings.Default.DoNotAskJobCostInterfaceExceptionTaskDialog = setup.IsVerificationChecked;
        DataMessagesSettings.Default.Save();
      }
    }

    #endregion JobCostInterfaceException

    #region JobCostInterfaceNotSetup

    /// <summary>
    /// Returns true only in query mode, when the result of Show equals the first command link's id
    /// (100). Plain mode always returns false.
    /// </summary>
    public static bool ShowJobCostInterfaceNotSetup(bool queryConfigureJobCost, IntPtr parent)
    {
      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      setup.CommonButtons = TaskDialogCommonButtons.OK;
      setup.ContentText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg_Content;
      setup.ExpandedInformationText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg_ExpandedInfo;
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.Shield;
      setup.MainInstructionText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg_MainInstruction;
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg;

      // Query mode swaps the content text, switches to command links and removes the OK button.
      // This leaves the two custom buttons as the listed choices.
      if (queryConfigureJobCost)
      {
        setup.ContentText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg_Content_Query;
        setup.Flags = TaskDialogFlags.UseCommandLinks;
        setup.CommonButtons = TaskDialogCommonButtons.None;
        TaskDialogButton customButton1 = default(TaskDialogButton);
        customButton1.ButtonId = 100;
        customButton1.ButtonText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg_CommandLinkButton1;
        TaskDialogButton customButton2 = default(TaskDialogButton);
        customButton2.ButtonId = 101;
        customButton2.ButtonText = JobCostStrings.JobCostInterfaceNotSetupTaskDlg_CommandLinkButton2;
        setup.Buttons.Add(customButton1);
        setup.Buttons.Add(customButton2);
        // The result of Show is cast to int and compared with 100. Any other result, including 101
        // for the second link, gives false.
        return (int)TaskDialogIndirect.Show(setup) == customButton1.ButtonId;
      }
      else
      {
        // In plain mode the dialog is informational only, so its result is ignored.
        TaskDialogIndirect.Show(setup);
        return false;
      }
    }

    #endregion JobCostInterfaceNotSetup

    #region JobCostLogOnCanceled

    /// <summary>
    /// Shows a fixed-text dialog with no parameters other than the owner window and no return
    /// value.
    /// </summary>
    public static void ShowJobCostLogOnCanceled(IntPtr parent)
    {
      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      setup.CommonButtons = TaskDialogCommonButtons.OK;
      setup.ContentText = JobCostStrings.JobCostLogonCanceledTaskDlg_Content;
      setup.ExpandedInformationText = JobCostStrings.JobCostLogonCanceledTaskDlg_ExpandedInfo;
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.Shield;
      setup.MainInstructionText = JobCostStrings.JobCostLogonCanceledTaskDlg_MainInstruction;
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostLogonCanceledTaskDlg;

      TaskDialogIndirect.Show(setup);
    }

    #endregion JobCostLogOnCanceled

    #region JobCostValidationError

    public static void ShowJobCostValidationError(string jobCostSystem, string value, ValidationInfo info, IntPtr parent)
    {
      // Rejects a null info before any dialog state is built, because info.State and info.Message
      // are read below.
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }

      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      setup.CommonButtons = TaskDialogCommonButtons.OK;
      if (String.IsNullOrEmpty(jobCostSystem))
      {
        // An empty or null system name is replaced with the "unknown" text, so every template
        // below receives a real name.
        jobCostSystem = JobCostStrings.JobCostSystemUnknown;
      }
      // Each state picks its own template, but all pass value, system name and info.Message in the
      // same order. For any other state, ContentText is not assigned in this method.
      if (info.State == ValidationState.InvalidFormat)
      {
        setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostValidationErrorTaskDlg_Content_InvalidFormat, value, jobCostSystem, info.Message);
      }
      else if (info.State == ValidationState.NotFound)
      {
        setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostValidationErrorTaskDlg_Content_NotFound, value, jobCostSystem, info.Message);
      }
      else if (info.State == ValidationState.ValidationError)
      {
        setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostValidationErrorTaskDlg_Content_ValidationError, value, jobCostSystem, info.Message);
      }
      setup.ExpandedInformationText = JobCostStrings.JobCostValidationErrorTaskDlg_ExpandedInfo;
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.ShieldBlue;
      setup.MainInstructionText = JobCostStrings.JobCostValidationErrorTaskDlg_MainInstruction;
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostValidationErrorTaskDlg;

      TaskDialogIndirect.Show(setup);
    }

    #endregion JobCostValidationError

    #region JobCostLogOnException

    public static void ShowJobCostLogOnException(string jobCostSystem, string message, IntPtr parent)
    {
      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      if (String.IsNullOrEmpty(jobCostSystem))
      {
        jobCostSystem = JobCostStrings.JobCostSystemUnknown;
      }
      // Blanks the details toggle and verification texts explicitly. No expanded information is
      // set for this dialog.
      setup.CollapsedControlText = String.Empty;
      setup.CommonButtons = TaskDialogCommonButtons.OK;
      setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostExtensionLogonExceptionTaskDlg_Content, jobCostSystem, message);
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.ShieldBlue;
      setup.MainInstructionText = JobCostStrings.JobCostExtensionLogonExceptionTaskDlg_MainInstruction;
      setup.VerificationText = String.Empty;
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostExtensionLogonExceptionTaskDlg;

      TaskDialogIndirect.Show(setup);
    }

    #endregion JobCostLogOnException

    #region JobCostExportException

    public static void ShowJobCostExportException(ConnectionInfo connectionInfo, string jobCostSystem, string message, IntPtr parent)
    {
      // Rejects a null connection before building the dialog, because it is rendered into the
      // content below.
      if (connectionInfo == null)
      {
        throw new ArgumentNullException("connectionInfo");
      }

      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      if (String.IsNullOrEmpty(jobCostSystem))
      {
        jobCostSystem = JobCostStrings.JobCostSystemUnknown;
      }
      setup.CollapsedControlText = String.Empty;
      setup.CommonButtons = TaskDialogCommonButtons.OK;
      // The rendered connection string is the first format argument, followed by the system name
      // and the message.
      string connectionInfoDisplay = ConnectionInfoRenderer.BuildDisplayString(connectionInfo);
      setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostExtensionExportExceptionTaskDlg_Content, connectionInfoDisplay, jobCostSystem, message);
      setup.ExpandedControlText = String.Empty;
      setup.ExpandedInformationText = String.Empty;
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.ShieldBlue;
      setup.MainInstructionText = JobCostStrings.JobCostExtensionExportExceptionTaskDlg_MainInstruction;
      setup.VerificationText = String.Empty;
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostExtensionExportExceptionTaskDlg;

      TaskDialogIndirect.Show(setup);
    }

    #endregion JobCostExportException

    #region JobCostJobNumberNotFound

    /// <summary>
    /// Same empty-system forwarding as the interface-exception overload, but returns the Yes/No
    /// answer.
    /// </summary>
    public static bool ShowJobCostJobNumberNotFound(string message, bool supportsDoNotAsk, IntPtr parent)
    {
      return ShowJobCostJobNumberNotFound(String.Empty, message, supportsDoNotAsk, parent);
    }

    public static bool ShowJobCostJobNumberNotFound(string jobCostSystem, string message, bool supportsDoNotAsk, IntPtr parent)
    {
      // A suppressed dialog returns true, the same as a Yes answer. For example, with the stored
      // flag true and supportsDoNotAsk true, the method returns true with no UI. With
      // supportsDoNotAsk false, the dialog is shown.
      if (supportsDoNotAsk && DataMessagesSettings.Default.DoNotAskJobCostJobNumberNotFoundTaskDialog)
      {
        return true;
      }

      TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

      setup.CollapsedControlText = TaskDialogSetup.ShowDetailsText;
      setup.ExpandedControlText = TaskDialogSetup.HideDetailsText;
      // Yes and No replace OK here, because the caller acts on the answer.
      setup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
      if (supportsDoNotAsk)
      {
        setup.VerificationText = TaskDialogSetup.DoNotAskMeAgainText;
      }
      if (String.IsNullOrEmpty(jobCostSystem))
      {
        setup.ContentText = message;
      }
      else
      {
        setup.ContentText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostJobNumberNotFoundTaskDlg_Content, jobCostSystem, message);
      }
      // Unlike the validation and logon dialogs, an empty system name is not replaced here. The
      // expanded info and main instruction therefore receive an empty string as their argument.
      setup.ExpandedInformationText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostJobNumberNotFoundTaskDlg_ExpandedInfo, jobCostSystem);
      setup.Flags = TaskDialogFlags.None;
      setup.FooterIcon = TaskDialogIcon.None;
      setup.MainIcon = TaskDialogIcon.Shield;
      setup.MainInstructionText = String.Format(CultureInfo.CurrentCulture, JobCostStrings.JobCostJobNumberNotFoundTaskDlg_MainInstruction, jobCostSystem);
      setup.Width = 0;
      setup.WindowTitleText = JobCostStrings.JobCostJobNumberNotFoundTaskDlg;

      TaskDialogResult result = TaskDialogIndirect.Show(setup);

      if (supportsDoNotAsk)
      {
        // The checkbox state is stored whichever button was pressed. If the box is ticked and No
        // is chosen, later suppressible calls return true without asking.
        DataMessagesSettings.Default.DoNotAskJobCostJobNumberNotFoundTaskDialog = setup.IsVerificationChecked;
        DataMessagesSettings.Default.Save();
      }
      // Only IDYES counts as true; No or any other result gives false.
      return result == TaskDialogResult.IDYES;
    }

    #endregion JobCostJobNumberNotFound
  }
}
