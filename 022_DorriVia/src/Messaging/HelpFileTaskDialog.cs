/*
 * Shows Windows task dialogs that tell the user help content could not be shown: no help
 * available, a missing help file, a help call that failed, a missing or failed web page, or
 * whether to install local help. Each overload without a parent passes null as the owner to the
 * overload that takes one, which builds its setup through TaskDialogHelper.BuildSetup. Every
 * dialog here uses the warning icon and a single Close button, except ShowInstallLocalHelp, which
 * asks a Yes/Cancel question and returns the answer.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Sage.UserInteraction.TaskDialog;

namespace DorriVia.Messaging
{
	public static class HelpFileTaskDialog
	{
		public static void ShowNoHelp()
		{
			ShowNoHelp(null);
		}

		public static void ShowNoHelp(IWin32Window parent)
		{
			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.NoHelpWinTaskDlg;

			setup.MainInstructionText =
				Help.HelpFileStrings.NoHelpWinTaskDialog_MainInstruction;

			setup.ContentText =
				Help.HelpFileStrings.NoHelpWinTaskDlg_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowHelpMissing(string fullPathHelpFile)
		{
			ShowHelpMissing(null, fullPathHelpFile);
		}

		public static void ShowHelpMissing(IWin32Window parent, string fullPathHelpFile)
		{
			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.HelpMissingWinTaskDlg;

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				Help.HelpFileStrings.HelpMissingWinTaskDialog_MainInstruction,
				fullPathHelpFile);

			setup.ContentText = string.Format(
				CultureInfo.InvariantCulture,
				Help.HelpFileStrings.HelpMissingWinTaskDlg_Content,
				fullPathHelpFile);

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowHelpFailed(string fullPathHelpFile, object topic)
		{
			ShowHelpFailed(null, fullPathHelpFile, topic);
		}

		public static void ShowHelpFailed(
			IWin32Window parent,
			string fullPathHelpFile,
			object topic)
		{
			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.HelpFailedTaskDialog;

			// A topic switches to the instruction text that also names the topic, using
			// topic.ToString(). Without a topic, the text names only the help file.
			if (topic != null)
			{
				setup.MainInstructionText = string.Format(
					CultureInfo.InvariantCulture,
					Help.HelpFileStrings.HelpFailedTaskDialog_MainInstruction,
					fullPathHelpFile,
					topic.ToString());
			}
			else
			{
				setup.MainInstructionText = string.Format(
					CultureInfo.InvariantCulture,
					Help.HelpFileStrings.HelpFailedTaskDialogNoTopic_MainInstruction,
					fullPathHelpFile);
			}

			setup.ContentText = string.Format(
				CultureInfo.InvariantCulture,
				Help.HelpFileStrings.HelpFailedTaskDialog_Content,
				fullPathHelpFile);

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;

			TaskDialogIndirect.Show(setup);
		}

		/// <summary>
		/// The Uri is formatted directly into the message. Unlike ShowWebBrowserFailed, this method
		/// does not check it for null.
		/// </summary>
		public static void ShowHtmlFileMissing(Uri url)
		{
			ShowHtmlFileMissing(null, url);
		}

		public static void ShowHtmlFileMissing(IWin32Window parent, Uri url)
		{
			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.HTMLFileMissingTaskDialog;

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				Help.HelpFileStrings.HTMLFileMissingTaskDialog_MainInstruction,
				url);

			setup.ContentText =
				Help.HelpFileStrings.HTMLFileMissingTaskDialog_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowWebBrowserFailed(Uri uri)
		{
			ShowWebBrowserFailed(null, uri);
		}

		public static void ShowWebBrowserFailed(IWin32Window parent, Uri uri)
		{
			// The null check is required because the message reads uri.AbsoluteUri, which would
			// fail on a null reference.
			if (null == uri)
				throw new ArgumentNullException("uri");

			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.HTMLFileFailedTaskDialog;

			setup.MainInstructionText = string.Format(
				CultureInfo.InvariantCulture,
				Help.HelpFileStrings.HTMLFileFailedTaskDialog_MainInstruction,
				uri.AbsoluteUri);

			setup.ContentText =
				Help.HelpFileStrings.HTMLFileFailedTaskDialog_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;

			TaskDialogIndirect.Show(setup);
		}

		public static void ShowWebpageUriFailed(IWin32Window parent, string message)
		{
			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.WebpageUriFailedTaskDialog;

			setup.MainInstructionText =
				Help.HelpFileStrings.WebpageUriFailedTaskDialog_MainInstruction;

			// This message is formatted with the current culture, while the other messages in this
			// class use the invariant culture.
			setup.ContentText = string.Format(
				CultureInfo.CurrentCulture,
				Help.HelpFileStrings.WebpageUriFailedTaskDialog_Content,
				message);

			setup.CommonButtons = TaskDialogCommonButtons.Close;
			setup.MainIcon = TaskDialogIcon.Warning;

			TaskDialogIndirect.Show(setup);
		}

		public static bool ShowInstallLocalHelp(IWin32Window parent)
		{
			TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

			setup.WindowTitleText =
				Help.HelpFileStrings.WebpageInstallLocalHelpTaskDialog;

			setup.MainInstructionText =
				Help.HelpFileStrings.WebpageInstallLocalHelpTaskDialog_MainInstruction;

			setup.ContentText =
				Help.HelpFileStrings.WebpageInstallLocalHelpTaskDialog_Content;

			setup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.Cancel;
			setup.MainIcon = TaskDialogIcon.Question;

			// Returns true only when the user picks Yes; Cancel or closing the dialog returns
			// false.
			return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
		}
	}
}
