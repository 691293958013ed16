/*
 * Declares a contract for a cancellable progress display owned by a WPF Window, taking a maximum,
 * integer progress values, status text and an indeterminate mode.
 */
using renlaVio.Bridge.Infrastructure;
using System;
using System.Windows;

namespace renlaVio.Bridge.Core
{
    public interface IProgressManager
    {
        bool CanCancel { get; set; }

        event EventHandler OnCancelRequeted;

        void SetMaximumProgress(double value);
        void SetOwner(Window owner);
        void BeginWaiting();
        void ReportProgress(int value);
        void ReportStatus(string text);
        void EndWaiting();
        void SetIndeterminateProgress();
    }
}
