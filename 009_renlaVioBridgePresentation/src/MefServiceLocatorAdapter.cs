using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition;
using System.Linq;
using renlaVio.Bridge.Common.Properties;
using CommonServiceLocator;

namespace renlaVio.Bridge.Presentation
{
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        readonly CompositionContainer _compositionContainer;

        public MefServiceLocatorAdapter(CompositionContainer compositionContainer)
        {
            _compositionContainer = compositionContainer;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var instances = new List<object>();

            // Each Value call creates or fetches the part when it is read, so one part that fails
            // will make the whole call throw.
            var exports = _compositionContainer.GetExports(serviceType, null, null);

            instances.AddRange(exports.Select(export => export.Value));

            return instances;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            IEnumerable<Lazy<object>> availableInstances = null;

            try
            {
                // Plugin assemblies are only reflected over at this point, so a broken plugin
                // shows up here rather than when the bootstrapper runs.
                availableInstances = _compositionContainer.GetExports(serviceType, null, key);
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                //Catch this cuz plugin's failure to load isn't catched in other parts, causes a blank screen
                //We are using Environment.Exit(2); here because, throwing another exception is futile, cuz it 
                //is getting caught by System.Waf framework, causing a blank screen
                //Another option is to drop the use of System.Waf framework. right now, i am inclined to continue with it.

                var defaultErrTxt = "One or more plugins failed to load. This may be incompatible with the CURRENT Bridge version. Bridge will exit.";
                var errTxt = defaultErrTxt;
                if (ex.LoaderExceptions != null && ex.LoaderExceptions.Any())
                {
                    //Is this failure due to Estimating Engine failure?
                    if (ex.LoaderExceptions.Any(a => a.Message.Contains("TakeoffInterface")))
                    {
                        errTxt = Messages.E086;
                    }

                    errTxt = errTxt + "\n\n" + ex.LoaderExceptions.First().Message;
                }
                else
                {
                    errTxt += ex.Message;
                }

                // Closes the splash screen first, otherwise the message box could end up hidden
                // behind it.
                if (DevExpress.Xpf.Core.DXSplashScreen.IsActive)
                {
                    DevExpress.Xpf.Core.DXSplashScreen.Close();
                }

                System.Windows.MessageBox.Show(errTxt, "Load Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                // Exits with code 2 straight away, because an exception thrown from here would be
                // swallowed and leave a blank window.
                Environment.Exit(2);
            }

            var instances = availableInstances as Lazy<object>[] ?? availableInstances.ToArray();
            // When several exports match, only the first one is returned; when none match, an
            // ActivationException is thrown.
            if (instances.Any())
                return instances.FirstOrDefault().Value;

            throw new ActivationException(FormatActivationExceptionMessage(new CompositionException("Export not found"), serviceType, key));
        }
    }
}
