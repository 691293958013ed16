/*
 * Turns a BackgroundWorker completion event into a result that sets at most one of Cancelled,
 * Error or Result.
 */
using System;
using System.ComponentModel;

namespace renlaVio.Bridge.Common
{
    public class ProgressDialogResult
    {
        public ProgressDialogResult(RunWorkerCompletedEventArgs e)
        {
            // Checked before Result because reading e.Result throws after a cancelled or failed
            // run.
            if (e.Cancelled)
            {
                Cancelled = true;
                return;
            }

            if (e.Error != null)
            {
                Error = e.Error;
                return;
            }

            Result = e.Result;
        }

        public object Result { get; private set; }
        public bool Cancelled { get; private set; }
        public Exception Error { get; private set; }

        public bool OperationFailed => Error != null;
    }
}
