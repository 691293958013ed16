/*
 * Provides typed get and save helpers for preferences of the bridge currently set in
 * BridgeContext. Each saver serializes a settings object to text with RStringWriter and stores it
 * through SetValue under a fixed key. Each getter loads the text through GetValue and rebuilds the
 * object with RStringReader. The assignment-view and item-detail getters fall back to a default
 * object when the value is missing, empty or unreadable. The take-off source getter returns null
 * when nothing is stored.
 */
using System;
using renlaVio.Bridge.Core.Model;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Services
{
    public static class BridgePreferenceServiceExtensions
    {
        public static AssignmentViewSetting GetAssignmentViewSettings(this IBridgePreferenceService bridgePreferenceService, String currentUserId)
        {
            var assignmentViewSetting = new AssignmentViewSetting();
            // Requires BridgeContext.Instance.Bridge to be set; "AVw" must match the key used in
            // SaveAssignmentViewSettings.
            var bridgePrefence = bridgePreferenceService.GetValue(BridgeContext.Instance.Bridge.BridgeId, "AVw", currentUserId);
            if (bridgePrefence != null && !string.IsNullOrEmpty(bridgePrefence.PreferenceValue))
            {
                try
                {
                    var data = bridgePrefence.PreferenceValue;
                    RStringReader strReader = new RStringReader(ref data);
                    assignmentViewSetting.StreamIn(strReader);
                }
                catch
                {
                    // A fresh instance is returned so that a half-read object from a failed
                    // StreamIn is never handed out.
                    return new AssignmentViewSetting();
                }
            }
            return assignmentViewSetting;
        }

        public static ItemDetailPref GetItemDetailPref(this IBridgePreferenceService bridgePreferenceService, String currentUserId)
        {
            // "ItmPrf-{0}" is used literally and never formatted, so the saver must use the same
            // literal text.
            var bridgePreference = bridgePreferenceService.GetValue(BridgeContext.Instance.Bridge.BridgeId, "ItmPrf-{0}", currentUserId);
            var itemViewSetting = new ItemDetailPref();
            if (bridgePreference != null && !string.IsNullOrEmpty(bridgePreference.PreferenceValue))
            {
                try
                {
                    var data = bridgePreference.PreferenceValue;
                    RStringReader strReader = new RStringReader(ref data);
                    itemViewSetting.StreamIn(strReader);
                }
                catch
                {
                    return new ItemDetailPref();
                }
            }

            return itemViewSetting;
        }

        public static BridgrenlaVioProject GetTkoSourceForAutoAssignment(this IBridgePreferenceService bridgePreferenceService, String currentUserId)
        {
            var bridgePreference = bridgePreferenceService.GetValue(BridgeContext.Instance.Bridge.BridgeId, "TkoSrc", currentUserId);
            // Null means no source is stored; callers must handle it.
            BridgrenlaVioProject takeOffSystem = null;
            if (bridgePreference != null && !string.IsNullOrEmpty(bridgePreference.PreferenceValue))
            {
                // There is no catch here, so a malformed stored value makes StreamIn throw to the
                // caller.
                takeOffSystem = new BridgrenlaVioProject(false);
                var data = bridgePreference.PreferenceValue;
                RStringReader strReader = new RStringReader(ref data);
                takeOffSystem.StreamIn(strReader);

            }
            return takeOffSystem;
        }

        public static void SaveAssignmentViewSettings(this IBridgePreferenceService bridgePreferenceService, String currentUserId, AssignmentViewSetting assignmentViewSetting)
        {
            var preference = new RStringWriter();
            assignmentViewSetting.StreamOut(preference);
            var data = preference.GetText();
            // The whole settings object replaces any earlier value stored under "AVw" for this
            // bridge.
            var bridgePrefence = new BridgePreference() { BridgeId = BridgeContext.Instance.Bridge.BridgeId, PreferenceKey = "AVw", PreferenceValue = data, UserId = currentUserId };
            bridgePreferenceService.SetValue(bridgePrefence);
        }

        public static void SaveItemDetailPref(this IBridgePreferenceService bridgePreferenceService, String currentUserId, ItemDetailPref value)
        {
            var preference = new RStringWriter();
            value.StreamOut(preference);
            var data = preference.GetText();
            var bridgePrefence = new BridgePreference { BridgeId = BridgeContext.Instance.Bridge.BridgeId, PreferenceKey = "ItmPrf-{0}", PreferenceValue = data, UserId = currentUserId };
            bridgePreferenceService.SetValue(bridgePrefence);
        }

        public static void SaveTkoSourceForAutoAssignment(this IBridgePreferenceService bridgePreferenceService, String currentUserId, BridgrenlaVioProject takeOffSystem)
        {
            var preference = new RStringWriter();
            takeOffSystem.StreamOut(preference);
            var data = preference.GetText();
            // This key must stay equal to the one read in GetTkoSourceForAutoAssignment.
            var bridgePrefence = new BridgePreference { BridgeId = BridgeContext.Instance.Bridge.BridgeId, PreferenceKey = "TkoSrc", PreferenceValue = data, UserId = currentUserId };
            bridgePreferenceService.SetValue(bridgePrefence);
        }
    }
}
