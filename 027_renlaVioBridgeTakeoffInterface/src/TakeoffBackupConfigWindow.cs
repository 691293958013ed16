/*
 * Abstract base control for an engine's backup settings page, with optional cancel and stream
 * members.
 */
using System.Windows.Controls;

using renlaVio.Domain;

namespace renlaVio.Bridge.TakeoffInterface
{
    public abstract class TakeoffBackupConfigWindow : UserControl, IRStreamable
    {
        public abstract bool IsValid(out string error);

        public virtual void Cancel()
        {

        }

        #region IRStreamable
        /// <summary>
        /// Streaming throws NotImplementedException unless a derived window overrides both methods.
        /// </summary>
        public virtual void StreamIn(RStrmIn reader)
        {
            throw new System.NotImplementedException();
        }

        public virtual void StreamOut(RStrmOut writer)
        {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
