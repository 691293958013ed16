using System;
using System.Globalization;
using System.Windows.Forms;
using Sage.UserInteraction.TaskDialog;

namespace Sage.Messaging
{
    /// <summary>
    /// Simple C# API for common help associated dialogs.
    /// </summary>
    public static class HelpFileTaskDialog {
        #region No Help File

        /// <summary>
        /// This method displays a TaskDialog indicating a missing help file.
        /// </summary>
        public static void ShowNoHelp ()
        {
            // Passes a null owner, so the dialog is built without a parent window; BuildSetup
            // decides what that means for placement and modality.
            ShowNoHelp (null);
        }//ShowNoHelp

        /// <summary>
        /// This method displays a TaskDialog indicating a missing help file
        /// owned by the specified IWin32Window.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        public static void ShowNoHelp (IWin32Window parent)
        {
            // The setup is built first and every text, button and icon below overwrites its
            // fields, so later assignments win over anything BuildSetup sets.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup (parent);

            setup.WindowTitleText = HelpFileStrings.NoHelpWinTaskDlg;
            setup.MainInstructionText = HelpFileStrings.NoHelpWinTaskDialog_MainInstruction;
            setup.ContentText = HelpFileStrings.NoHelpWinTaskDlg_Content;
            // Close is the only button, so the dialog reports nothing back and the method returns
            // void.
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;

            // Show blocks until the user closes the dialog; the result is ignored because Close is
            // the only choice.
            TaskDialogIndirect.Show (setup);
        }//ShowNoHelp
        #endregion No Help File

        #region Help File Missing
        /// <summary>
        /// This method displays a TaskDialog indicating a missing help file.
        /// </summary>
        /// <param name="fullPathHelpFile">The path to the file that could not be found</param>
        public static void ShowHelpMissing (string fullPathHelpFile)
        {
            // Forwards with a null owner; the path is passed through unchanged, so a null path
            // reaches String.Format and prints as empty text.
            ShowHelpMissing (null, fullPathHelpFile);	
        }//ShowHelpMissing

        /// <summary>
        /// This method displays a TaskDialog indicating a missing help file
        /// owned by the specified IWin32Window.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        /// <param name="fullPathHelpFile">The path to the file that could not be found</param>
        public static void ShowHelpMissing (IWin32Window parent, string fullPathHelpFile)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup (parent);

            setup.WindowTitleText = HelpFileStrings.HelpMissingWinTaskDlg;
            // Both the instruction and the content use the path as argument {0}, so each resource
            // string must hold at most one placeholder or Format throws FormatException.
            setup.MainInstructionText = String.Format (CultureInfo.InvariantCulture, 
                                                       HelpFileStrings.HelpMissingWinTaskDialog_MainInstruction, 
                                                       fullPathHelpFile);
            // Invariant culture is used here because the only argument is a string, so culture
            // changes nothing in the output.
            setup.ContentText = String.Format (CultureInfo.InvariantCulture, 
                                               HelpFileStrings.HelpMissingWinTaskDlg_Content, 
                                               fullPathHelpFile);
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;

            TaskDialogIndirect.Show (setup);
        }//ShowHelpMissing
        #endregion Help File Missing

        #region Help File Open Failed

        /// <summary>
        /// This method displays a TaskDialog indicating a failure to open 
        /// a help file at the specified topic.
        /// </summary>
        /// <param name="fullPathHelpFile">The path to the file that could not be found</param>
        /// <param name="topic">
        /// The object reference of the topic that could not be opened;
        /// may be null
        /// </param>
        public static void ShowHelpFailed (string fullPathHelpFile, object topic)
        {
            // Forwards with a null owner; a null topic picks the no-topic wording further on.
            ShowHelpFailed (null, fullPathHelpFile, topic);	
        }//ShowHelpFailed

        /// <summary>
        /// This method displays a TaskDialog indicating a failure to open 
        /// a help file at the specified topic owned by the specified IWin32Window.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        /// <param name="fullPathHelpFile">The path to the file that could not be found</param>
        /// <param name="topic">
        /// The object reference of the topic that could not be opened;
        /// may be null
        /// </param>
        public static void ShowHelpFailed (IWin32Window parent, 
                                           string fullPathHelpFile,
                                           object topic)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup (parent);

            setup.WindowTitleText = HelpFileStrings.HelpFailedTaskDialog;
            // Two resource strings exist because the topic form expects two placeholders, path
            // then topic, while the no-topic form takes only the path.
            if (topic != null) {
                // topic.ToString() is called only inside this branch, where topic is known to be
                // non-null.
                setup.MainInstructionText = String.Format (CultureInfo.InvariantCulture, 
                                                           HelpFileStrings.HelpFailedTaskDialog_MainInstruction, 
                                                           fullPathHelpFile,
                                                           topic.ToString());
            } else {
                setup.MainInstructionText = String.Format (CultureInfo.InvariantCulture, 
                                                           HelpFileStrings.HelpFailedTaskDialogNoTopic_MainInstruction, 
                                                           fullPathHelpFile);
            }//end if the topic was null
            // The content line is the same in both branches and names only the file, not the
            // topic.
            setup.ContentText = String.Format (CultureInfo.InvariantCulture, 
                                               HelpFileStrings.HelpFailedTaskDialog_Content, 
                                               fullPathHelpFile);
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;

            TaskDialogIndirect.Show (setup);
        }//ShowHelpFailed
        #endregion Help File Open Failed

        #region HTML File Missing
        /// <summary>
        /// This method displays a TaskDialog indicating a missing HTML file.
        /// </summary>
        /// <param name="url">
        /// The fully qualified URL of the file that could not be found.
        /// </param>
        public static void ShowHtmlFileMissing (Uri url)
        {
            // Forwards with a null owner; unlike ShowWebBrowserFailed, this path does not reject a
            // null URL.
            ShowHtmlFileMissing (null, url);	
        }//ShowHtmlFileMissing

        /// <summary>
        /// This method displays a TaskDialog indicating a missing HTML file
        /// owned by the specified IWin32Window.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        /// <param name="url">
        /// The fully qualified URL of the file that could not be found.
        /// </param>
        public static void ShowHtmlFileMissing (IWin32Window parent, Uri url)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup (parent);

            setup.WindowTitleText = HelpFileStrings.HTMLFileMissingTaskDialog;
            // The Uri goes to String.Format as an object, so it is formatted with Uri.ToString();
            // a null Uri prints as empty text and does not throw.
            setup.MainInstructionText = String.Format (CultureInfo.InvariantCulture,
                                                       HelpFileStrings.HTMLFileMissingTaskDialog_MainInstruction,
                                                       url);
            setup.ContentText = HelpFileStrings.HTMLFileMissingTaskDialog_Content;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;

            TaskDialogIndirect.Show (setup);
        }//ShowHtmlFileMissing
        #endregion HTML File Missing

        #region HTML File Failed
        /// <summary>
        /// This method displays a TaskDialog indicating a web browser failure.
        /// </summary>
        /// <param name="uri">The URI of the Web Browser Help File</param>
        public static void ShowWebBrowserFailed (Uri uri)
        {
            ShowWebBrowserFailed (null, uri);	
        }//ShowWebBrowserFailed

        /// <summary>
        /// This method displays a TaskDialog indicating a web browser failure
        /// owned by the specified IWin32Window.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        /// <param name="uri">The URI of the Web Browser Help File</param>
        public static void ShowWebBrowserFailed (IWin32Window parent, Uri uri)
        {
            // This check is needed because uri.AbsoluteUri is read below and would throw
            // NullReferenceException on null.
            if (uri == null) {
                throw new ArgumentNullException ("uri");
            }

            TaskDialogSetup setup = TaskDialogHelper.BuildSetup (parent);

            setup.WindowTitleText = HelpFileStrings.HTMLFileFailedTaskDialog;
            // AbsoluteUri throws InvalidOperationException for a relative Uri, so callers must
            // pass an absolute one.
            setup.MainInstructionText = String.Format (CultureInfo.InvariantCulture,
                                                       HelpFileStrings.HTMLFileFailedTaskDialog_MainInstruction,
                                                       uri.AbsoluteUri);
            setup.ContentText = HelpFileStrings.HTMLFileFailedTaskDialog_Content;
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;

            TaskDialogIndirect.Show (setup);
        }//ShowWebBrowserFailed
        #endregion HTML File Failed

        #region Show TaskDialog indicating url is not a valid web page
        /// <summary>
        /// This method displays a TaskDialog indicating a cannot display the local 
        /// help because the specified URL is not a valid web page.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        /// <param name="message">The message to display</param>
        public static void ShowWebpageUriFailed (IWin32Window parent, string message)
        {
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup (parent);

            setup.WindowTitleText = HelpFileStrings.WebpageUriFailedTaskDialog;
            setup.MainInstructionText = HelpFileStrings.WebpageUriFailedTaskDialog_MainInstruction;
            // This is the only formatted text in the class that uses CurrentCulture; with a string
            // argument the result is the same under either culture.
            setup.ContentText = string.Format (CultureInfo.CurrentCulture,
                                                HelpFileStrings.WebpageUriFailedTaskDialog_Content,
                                                message);
            setup.CommonButtons = TaskDialogCommonButtons.Close;
            setup.MainIcon = TaskDialogIcon.Warning;

            TaskDialogIndirect.Show (setup);
        }//ShowWebpageUriFailed
        #endregion Show TaskDialog indicating url is not a valid web page

        #region Show Prompt To Install Local Help Files
        /// <summary>
        /// This method displays a TaskDialog prompting to Install the local help files.
        /// owned by the specified IWin32Window.
        /// </summary>
        /// <param name="parent">The IWin32Window that owns the TaskDialog</param>
        /// <returns>True that the user wants to install local help files; False otherwise</returns>
        public static bool ShowInstallLocalHelp(IWin32Window parent)
        {
            // This dialog returns the user's answer, unlike the Close-only dialogs above.
            TaskDialogSetup setup = TaskDialogHelper.BuildSetup(parent);

            setup.WindowTitleText = HelpFileStrings.WebpageInstallLocalHelpTaskDialog;
            setup.MainInstructionText = HelpFileStrings.WebpageInstallLocalHelpTaskDialog_MainInstruction;
            setup.ContentText = HelpFileStrings.WebpageInstallLocalHelpTaskDialog_Content;
            // Yes and Cancel are the only buttons; closing the window by other means also comes
            // back as something other than IDYES.
            setup.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.Cancel;
            setup.MainIcon = TaskDialogIcon.Question;

            // Only IDYES gives true; Cancel, Escape or closing the window all give false.
            return TaskDialogIndirect.Show(setup) == TaskDialogResult.IDYES;
        }//ShowInstallLocalHelp
        #endregion Show Prompt To Install Local Help Files
    }//end class HelpFileTaskDialog
}//end namespace Sage.Messaging
