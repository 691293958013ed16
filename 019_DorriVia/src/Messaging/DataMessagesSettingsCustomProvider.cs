using Sage.Configuration;

namespace DorriVia.Messaging
{
  /// <summary>
  /// Encapsulates custom logic to load and save user preferences.
  /// </summary>
  public class DataMessagesSettingsCustomProvider : SageDotNetSettingsProvider
  {
    /// <summary>
    /// Gets the user settings file name.
    /// </summary>
    public override string FileName
    {
      get
      {
        // Settings are stored in a per-module user file built from the "DataMessages" key,
        // separate from other settings files.
        return SageDotNetSettingsProvider.FormatFileName("DataMessages");
      }
    }
  }
}
