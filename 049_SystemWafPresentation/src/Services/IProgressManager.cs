using System;

namespace System.Waf.Presentation.Services
{
    /// <summary>
    /// A delayed, optionally cancellable busy indicator (implemented by 012's MessageService and ProgressManagerEx).
    /// BeginWaiting shows it after deferInterval milliseconds; OnCancelRequested is raised when the user presses the
    /// cancel button.
    /// </summary>
    public interface IProgressManager
    {
        event EventHandler OnCancelRequested;

        int ProgressValue { get; }

        void BeginWaiting(bool indeterminateProgress, bool canCancel, string text, int deferInterval = 1000, string cancelText = "Stop");
        void ReportProgress(int value);
        void ReportStatus(string text);
        void SetIndeterminateProgress();
        void SetMaximumProgress(double value);
        void EndWaiting();
    }
}
