using System;

namespace DorriVia.Database
{
    /// <summary>
    /// Reports the state of a database upgrade: what happened, a message, and how many of the
    /// upgrade's statements have run.
    /// </summary>
    public sealed class UpgradeProgressChangedEventArgs : EventArgs
    {
        public UpgradeProgressChangedEventArgs(UpgradeChangeKind kind, string message, ulong completedSteps, ulong totalSteps)
        {
            Kind = kind;
            Message = message;
            CompletedSteps = completedSteps;
            TotalSteps = totalSteps;
        }

        public UpgradeChangeKind Kind { get; }

        public string Message { get; }

        public ulong CompletedSteps { get; }

        public ulong TotalSteps { get; }
    }
}
