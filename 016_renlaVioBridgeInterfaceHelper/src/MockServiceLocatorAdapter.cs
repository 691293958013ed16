using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using System.ComponentModel.Composition.Hosting;
namespace renlaVio.Bridge.InterfaceHelper
{
    /// <summary>
    /// Adapts the MEF composition container to the Common Service Locator, so code that resolves
    /// services through ServiceLocator gets MEF exports.
    /// </summary>
    public class MockServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer _compositionContainer;

        /// <summary>
        /// Initializes a new instance of the <see cref="MockServiceLocatorAdapter"/> class.
        /// </summary>
        /// <param name="compositionContainer">The composition container.</param>
        public MockServiceLocatorAdapter(CompositionContainer compositionContainer)
        {
            _compositionContainer = compositionContainer;
        }

        /// <summary>
        /// Does the get all instances.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>An instance of the requested service.</returns>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            
            //Get MEF instance here
            List<object> instances = new List<object>();


            //get exported types
            var typeCatExports = _compositionContainer.GetExports(serviceType, null, null);
            // Reading Value on each export creates or fetches the instance now, so every match is
            // materialized before returning.
            instances.AddRange(typeCatExports.Select(export => export.Value)); 
            return instances;
        }

        /// <summary>
        /// Does the get instance with the specified key.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <param name="key">The key of the service.</param>
        /// <returns></returns>
        protected override object DoGetInstance(Type serviceType, string key)
        {
            //get exported types
            var exports = _compositionContainer.GetExports(serviceType, null, key);
            // Reuses the array when GetExports already returned one, so the sequence is enumerated
            // once before Any and FirstOrDefault.
            var enumerable = exports as Lazy<object, object>[] ?? exports.ToArray();
            // Returns null rather than throwing when nothing is exported for the type and key;
            // with several matches, only the first is used.
            return enumerable.Any() ? enumerable.FirstOrDefault().Value : null;
        }
    }

}
