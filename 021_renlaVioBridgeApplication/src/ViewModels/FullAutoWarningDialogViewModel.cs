using System.ComponentModel.Composition;
using System.Waf.Applications;
using renlaVio.Bridge.Application.Views;

namespace renlaVio.Bridge.Application.ViewModels
{
    /// <summary>
    /// The user's answer to the full automatic warning: go on truncating (Yes), go on without
    /// truncating (No), or stop to change the settings (Change).
    /// </summary>
    public enum FullAutoWarningResult
    {
        Yes,
        No,
        Change
    }

    /// <summary>
    /// Warning shown before a fully automatic submission. The answer is read from the view after
    /// the dialog has closed: OK goes on with the truncation choice made in the dialog, Cancel
    /// stops the submission.
    /// </summary>
    [Export(typeof(FullAutoWarningDialogViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class FullAutoWarningDialogViewModel : ViewModelBase<IFullAutoWarningDialog>
    {
        [ImportingConstructor]
        public FullAutoWarningDialogViewModel(IFullAutoWarningDialog view) : base(view)
        {
        }

        public bool IsActionPerformed => ViewCore.DialogResult == true;

        public bool TruncateAllowed => ViewCore.Truncate;

        public FullAutoWarningResult Result =>
            !IsActionPerformed ? FullAutoWarningResult.Change : TruncateAllowed ? FullAutoWarningResult.Yes : FullAutoWarningResult.No;
    }
}
