namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using CommonServiceLocator;

    /// <summary>
    /// Class MefServiceLocatorAdapter.
    /// </summary>
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        #region Fields

        /// <summary>
        /// The composition container
        /// </summary>
        private readonly CompositionContainer _compositionContainer;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MefServiceLocatorAdapter"/> class.
        /// </summary>
        /// <param name="compositionContainer">The composition container.</param>
        public MefServiceLocatorAdapter(CompositionContainer compositionContainer)
        {
            this._compositionContainer = compositionContainer;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves all the instances of the given service type
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>Collection of resolved services.</returns>
        protected override IEnumerable<object> DoGetAllInstances(System.Type serviceType)
        {
            var instances = new List<object>();
            var exports = this._compositionContainer.GetExports(serviceType, null, null);
            // Reading Value on each export creates its instance, and the list is filled at once,
            // so every matching export is instantiated here.
            instances.AddRange(exports.Select(export => export.Value));
            return instances;
        }

        /// <summary>
        /// When implemented by inheriting classes, this method will do the actual work of resolving
        /// the requested service instance.
        /// </summary>
        /// <param name="serviceType">Type of instance requested.</param>
        /// <param name="key">Name of registered service you want. May be null.</param>
        /// <returns>The requested service instance.</returns>
        protected override object DoGetInstance(System.Type serviceType, string key)
        {
            var exports = this._compositionContainer.GetExports(serviceType, null, key);
            // An array is reused as is, which avoids enumerating the exports a second time.
            var exportsArray = exports as Lazy<object, object>[] ?? exports.ToArray();

            if (exportsArray.Any())
            {
                // When several exports match, only the first is returned. The key is passed as the
                // contract name.
                return exportsArray.FirstOrDefault().Value;
            }

            // With no matching export this throws ActivationException, the failure type that
            // ServiceLocator callers expect.
            throw new ActivationException(this.FormatActivationExceptionMessage(new CompositionException("Export not found"), serviceType, key));
        }

        #endregion
    }
}
