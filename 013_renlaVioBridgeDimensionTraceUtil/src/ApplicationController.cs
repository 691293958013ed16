namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using CommonServiceLocator;

    /// <summary>
    /// Creates the shell view model, whose view (ShellView) becomes the main window.
    /// </summary>
    [Export(typeof(IApplicationController))]
    internal class ApplicationController : IApplicationController
    {
        public void Run(object args)
        {
            var shellViewModel = ServiceLocator.Current.GetInstance<ShellViewModel>();
            var shellView = (Window)shellViewModel.View;
            Application.Current.MainWindow = shellView;
            shellView.Show();
        }
    }
}
