/*
 * Keeps an in-memory cache of bridge preferences in front of the bridge data service. Reads check
 * the cache first, then load from the store and cache any non-null result. Writes update the cache
 * and then persist. The cache key is only the preference key, so the first value loaded for a key
 * is served for any bridge id or user id until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Infrastructure;

namespace renlaVio.Bridge.Core.Services
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IBridgePreferenceService))]
    public class BridgePreferenceService : IBridgePreferenceService
    {
        private readonly Dictionary<String, BridgePreference> _bridgePreferenceCollection;
        private readonly IBridgeDataService _bridgeDataService;

        public BridgePreferenceService()
        {
            // The data service is taken from the service locator when the object is built, so it
            // must already be registered.
            _bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            _bridgePreferenceCollection = new Dictionary<string, BridgePreference>();
        }

        /// <summary>
        /// Clears all reference.
        /// </summary>
        public void Clear()
        {
            _bridgePreferenceCollection.Clear();
        }

        public BridgePreference GetValue(String bridgeId, String key, String userId)
        {
            BridgePreference bridgePreference;
            // A cache hit ignores bridgeId and userId completely.
            if (_bridgePreferenceCollection.ContainsKey(key))
            {
                bridgePreference = _bridgePreferenceCollection[key];
            }
            else
            {
                bridgePreference = _bridgeDataService.GetBridgePreference(bridgeId, key, userId);
                // Null results are not cached, so a missing key goes to the store on every call.
                if (bridgePreference != null)
                {
                    _bridgePreferenceCollection.Add(key, bridgePreference);
                }
            }
            // Only for the common bridge id "-1" does a miss trigger migration of old common
            // preferences, followed by one retry.
            if (bridgePreference == null && String.Equals(bridgeId, "-1", StringComparison.CurrentCultureIgnoreCase))
            {
                MigrateCommonBridgeReferences();
                bridgePreference = _bridgeDataService.GetBridgePreference(bridgeId, key, userId);
                if (bridgePreference != null)
                {
                    _bridgePreferenceCollection.Add(key, bridgePreference);
                }
            }
            return bridgePreference;
        }

        /// <summary>
        /// Reassigns every old common preference to bridge "-1" and saves it; this runs on each
        /// "-1" miss.
        /// </summary>
        private void MigrateCommonBridgeReferences()
        {
            var commmonBrdgPrefs = _bridgeDataService.GetOldCommonBridgePreferences();
            foreach (var bridgePreference in commmonBrdgPrefs)
            {
                bridgePreference.BridgeId = "-1";
                _bridgeDataService.SaveBridgePreference(bridgePreference);
            }
        }

        public void SetValue(BridgePreference bridgePreference)
        {
            if (_bridgePreferenceCollection.ContainsKey(bridgePreference.PreferenceKey))
            {
                _bridgePreferenceCollection[bridgePreference.PreferenceKey] = bridgePreference;
            }
            else
            {
                _bridgePreferenceCollection.Add(bridgePreference.PreferenceKey, bridgePreference);
            }
            // The cache is updated before the save, so if the save throws, the cache still holds
            // the unsaved value.
            _bridgeDataService.SaveBridgePreference(bridgePreference);
        }
    }
}
