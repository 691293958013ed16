// Stand-in for WAF's System.Waf.Applications.ViewModel / ViewModelBase<TView> (the product's WAF fork): a view model that becomes its view's DataContext.
namespace System.Waf.Applications
{
    public abstract class ViewModel : DataModel
    {
        private readonly IView _view;

        protected ViewModel(IView view)
        {
            _view = view ?? throw new ArgumentNullException(nameof(view));
            _view.DataContext = this;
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
