/*
 * Opens a modal view either through Show or through ShowDialogEx. It optionally sets the view's
 * DataContext to a view model first and hooks a callback to the view's Closed event; a null
 * callback skips the subscription.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;

namespace System.Waf.Presentation.Services
{
    [Export(typeof(IModalDialogService))]
    public class ModalDialogService : IModalDialogService
    {
        public void Show(IModalView view, Action onClosed)
        {
            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed();
            }

            view.Show();
        }

        public void Show<TDialogViewModel>(IModalView view, TDialogViewModel viewModel, Action<TDialogViewModel> onClosed)
        {
            // The view model is assigned before the view is shown, and the same instance is handed
            // to onClosed when the view closes.
            view.DataContext = viewModel;

            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed(viewModel);
            }
            view.Show();
        }

        public void ShowDialog(IModalView view, Action onClosed)
        {
            if (onClosed != null)
            {
                // The callback is subscribed before ShowDialogEx is called, so it is in place
                // before the view can close.
                view.Closed += (sender, e) => onClosed();
            }

            view.ShowDialogEx();
        }

        public void ShowDialog<TDialogViewModel>(IModalView view, TDialogViewModel viewModel, Action<TDialogViewModel> onClosed)
        {
            view.DataContext = viewModel;

            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed(viewModel);
            }

            view.ShowDialogEx();
        }
    }
}
