// Stand-in for the product's WAF fork's System.Waf.Applications.Services.IModalDialogService (implemented by 049's and 012's ModalDialogService).
namespace System.Waf.Applications.Services
{
    public interface IModalDialogService
    {
        void Show(IModalView view, Action onClosed);
        void Show<TDialogViewModel>(IModalView view, TDialogViewModel viewModel, Action<TDialogViewModel> onClosed);
        void ShowDialog(IModalView view, Action onClosed);
        void ShowDialog<TDialogViewModel>(IModalView view, TDialogViewModel viewModel, Action<TDialogViewModel> onClosed);
    }
}
