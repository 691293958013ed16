/*
 * Shows modal views, first closing any DevExpress splash so it cannot sit over the new view. The
 * generic overloads set the view model as DataContext and hand it back to the callback when the
 * view closes.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using DevExpress.Xpf.Core;

namespace renlaVio.Bridge.UILib
{
    [Export(typeof(IModalDialogService))]
    public class ModalDialogService: IModalDialogService
    {
        /// <summary>
        /// Runs before every show; an open busy indicator is closed outright and is not reopened
        /// when the view closes.
        /// </summary>
        private void OnWindowOpening()
        {
            if (DXSplashScreen.IsActive)
            {
                //make sure the splash screen is closed before the window is opened
                DXSplashScreen.Close();
            }
        }

        /// <summary>
        /// The callback is attached before the view is shown, so it is already in place when the
        /// view closes; a null callback is ignored.
        /// </summary>
        public void Show(IModalView view, Action onClosed)
        {
            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed();
            }
            OnWindowOpening();
            view.Show();
        }

        public void Show<TDialogViewModel>(IModalView view, TDialogViewModel viewModel, Action<TDialogViewModel> onClosed)
        {
            view.DataContext = viewModel;
            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed(viewModel);
            }
            OnWindowOpening();
            view.Show();
        }

        /// <summary>
        /// Same flow as Show, but it uses ShowDialogEx to display the view.
        /// </summary>
        public void ShowDialog(IModalView view, Action onClosed)
        {
            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed();
            }
            OnWindowOpening();
            view.ShowDialogEx();
        }

        public void ShowDialog<TDialogViewModel>(IModalView view, TDialogViewModel viewModel, Action<TDialogViewModel> onClosed)
        {
            view.DataContext = viewModel;
            if (onClosed != null)
            {
                view.Closed += (sender, e) => onClosed(viewModel);
            }
            OnWindowOpening();
            view.ShowDialogEx();
        }
    }
}
