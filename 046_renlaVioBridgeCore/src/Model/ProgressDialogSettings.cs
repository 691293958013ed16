/*
 * Holds three display switches for a progress dialog, taken either from defaults or all given at
 * once.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class ProgressDialogSettings
    {
        /// <summary>
        /// By default the dialog shows a bar without a known percentage and has no sub label or
        /// cancel button.
        /// </summary>
        public ProgressDialogSettings()
        {
            ShowSubLabel = false;
            ShowCancelButton = false;
            ShowProgressBarIndeterminate = true;
        }
        public ProgressDialogSettings(bool showSubLabel, bool showCancelButton, bool showProgressBarIndeterminate)
        {
            ShowSubLabel = showSubLabel;
            ShowCancelButton = showCancelButton;
            ShowProgressBarIndeterminate = showProgressBarIndeterminate;
        }
        public bool ShowSubLabel { get; set; }
        public bool ShowCancelButton { get; set; }
        public bool ShowProgressBarIndeterminate { get; set; }
    }
}
