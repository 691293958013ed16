/*
 * Makes the program single-instance by hosting the WPF App inside the Visual Basic application
 * framework. The first launch runs App, and later launches only restore and activate the first
 * instance's main window.
 */
using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;

namespace renlaVio.Bridge.CatalogConverter
{
    internal class SingleInstanceApplicationWrapper : WindowsFormsApplicationBase
    {
        private App _application;

        public SingleInstanceApplicationWrapper()
        {
            IsSingleInstance = true;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            var wrapper = new SingleInstanceApplicationWrapper();
            wrapper.Run(args);
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            base.OnStartup(eventArgs);

            _application = new App();
            // Run blocks until the WPF application exits; returning false then ends the
            // framework's startup without starting a loop of its own.
            _application.Run();

            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);

            // Runs in the first instance when another launch is attempted; a minimized window is
            // restored before it is activated.
            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.Activate();
        }
    }
}
