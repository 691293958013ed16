/*
 * Abstract WPF user control for backup settings, which subclasses validate through IsValid; Cancel
 * does nothing by default.
 */
using System;
using System.Windows.Controls;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    public abstract class EstimateBackupConfigWindow : UserControl, IRStreamable
    {
        public abstract bool IsValid(out string error);

        public virtual void Cancel()
        {
        }

        /// <summary>
        /// Both stream methods throw NotImplementedException unless a subclass overrides them.
        /// </summary>
        public virtual void StreamIn(RStrmIn reader)
        {
            throw new NotImplementedException();
        }

        public virtual void StreamOut(RStrmOut writer)
        {
            throw new NotImplementedException();
        }
    }
}
