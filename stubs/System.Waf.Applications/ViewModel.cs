// Stand-in for WAF's System.Waf.Applications.ViewModel / ViewModelBase<TView> (the product's WAF fork): a view model that becomes its view's DataContext (on a dispatcher thread, after its creator has run).
namespace System.Waf.Applications
{
    public abstract class ViewModel : DataModel
    {
        private readonly IView _view;

        protected ViewModel(IView view)
        {
            _view = view ?? throw new ArgumentNullException(nameof(view));
            // On a thread with a dispatcher (the WPF program) the view is bound once the derived
            // constructors and the code that created the view model (controllers handing over
            // commands and views) have run; elsewhere at once.
            var dispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
            if (dispatcher == null)
                _view.DataContext = this;
            else
                dispatcher.BeginInvoke(new Action(() => _view.DataContext = this));
        }

        public IView View => _view;
    }

    public abstract class ViewModelBase<TView> : ViewModel where TView : IView
    {
        protected ViewModelBase(TView view) : base(view)
        {
            ViewCore = view;
        }

        protected TView ViewCore { get; }
    }
}
