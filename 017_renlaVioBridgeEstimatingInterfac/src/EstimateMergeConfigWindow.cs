/*
 * Abstract WPF user control for merge settings, which subclasses validate through IsValid and turn
 * into an IMergeConfig through GetConfig; Cancel does nothing by default.
 */
using System;
using System.Windows.Controls;
using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    public abstract class EstimateMergeConfigWindow : UserControl, IRStreamable
    {
        public abstract bool IsValid(out string error);

        public abstract IMergeConfig GetConfig();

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
