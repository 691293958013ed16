using DorriVia.Algorithms;
using Sage.Configuration;

namespace DorriVia.Messaging
{
  /// <summary>
  /// Provider to reset DataMessages user settings.
  /// </summary>
  public sealed class DataMessagesResetPreferences : PreferenceRestorer
  {
    /// <summary>
    /// Resets all user settings.
    /// </summary>
    public override void Reset()
    {
      // Restores every DataMessages setting to its declared default and then persists it. Without
      // Save the reset would last only for this session.
      DataMessagesSettings.Default.Reset();
      DataMessagesSettings.Default.Save();
    }

    /// <summary>
    /// Resets all DoNotAsk user settings.
    /// </summary>
    public override void ResetDoNotAsk()
    {
      // Clears only the do-not-ask preferences and leaves other DataMessages settings unchanged.
      SageDotNetSettingsHelper.ResetDoNotAskSettings(DataMessagesSettings.Default, true);
    }
  }
}
