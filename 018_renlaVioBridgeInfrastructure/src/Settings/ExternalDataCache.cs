using System.ComponentModel.Composition;
using CommonServiceLocator;

namespace renlaVio.Bridge.Infrastructure.Settings
{
    /// <summary>
    /// Shared creation policy means every import from the container gets the same cache instance.
    /// </summary>
    [Export(typeof(ICache)), PartCreationPolicy(CreationPolicy.Shared)]
    public class ExternalDataCache : ICache
    {
        private readonly IBridgeSettings _bridgeSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataCache"/> class.
        /// </summary>
        public ExternalDataCache()
        {
            // The settings are resolved once at construction, so the service locator must be set
            // up before this part is first created.
            _bridgeSettings = ServiceLocator.Current.GetInstance<IBridgeSettings>();
        }
        #region ICache Interface member

        /// <summary>
        /// Saves data into cache. 
        /// </summary>
        /// <param name="key">unique identifier to save the cached data</param>
        /// <param name="value">the content to be saved into cache</param>
        public void Save(string key, string value)
        {
            // Entries are stored through the user settings object, so a key here names the same
            // entry as the same key saved there directly.
            _bridgeSettings.User.Save(key, value);
        }

        /// <summary>
        /// return the cached value with specified key
        /// </summary>
        /// <param name="key">unique identifier of the cached data</param>
        /// <returns>return the cached content</returns>
        public string Get(string key)
        {
            return _bridgeSettings.User.Get(key);
        }

        #endregion
    }
}
