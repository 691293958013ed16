/*
 * Base for view models shown in the main region, adding an active flag with a change event and a
 * way to ask the hosting view to close.
 */
using System;
using System.Waf.Applications;

namespace renlaVio.Bridge.Application.ViewModels
{
    public abstract class MainRegionViewModelBase<TViewModel> : ViewModelBase<TViewModel>, IActiveAware, IClosable
        where TViewModel : System.Waf.Applications.IView
    {
        private bool _isActive;

        /// <summary>
        /// Both events start with an empty handler, so raising them without subscribers does
        /// nothing.
        /// </summary>
        public event EventHandler CloseViewRequested = delegate { };

        public event EventHandler IsActiveChanged = delegate { };

        /// <summary>
        /// IsActiveChanged fires on every set, even when the value does not change.
        /// </summary>
        public bool IsActive { get { return _isActive; } set { _isActive = value; IsActiveChanged(this, EventArgs.Empty); } }

        protected MainRegionViewModelBase(TViewModel view) : base(view)
        {
        }

        protected void OnCloseViewRequested()
        {
            if (CloseViewRequested != null)
            {
                CloseViewRequested(this, EventArgs.Empty);
            }
        }

        public virtual bool CanClose() { return true; }

        public virtual void Close(bool isCancelled = true) { }
    }
}
