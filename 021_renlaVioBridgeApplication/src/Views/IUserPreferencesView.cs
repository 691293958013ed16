using System.Waf.Applications;

namespace renlaVio.Bridge.Application.Views
{
    /// <summary>
    /// Dialog for editing user preferences.
    /// </summary>
    public interface IUserPreferencesView : IModalView
    {
        /// <summary>
        /// Enables the asynchronous preference.
        /// </summary>
        void EnableAsyncPreference();

        /// <summary>
        /// Disables the asynchronous preference.
        /// </summary>
        void DisableAsyncPreference();

        /// <summary>
        /// Sets the assembly option visiblity state
        /// </summary>
        /// <param name="value"></param>
        void SetAssemblyOptionVisibilityState(bool value);

        /// <summary>
        /// Refreshes the controls for secondary measurements once the settings change.
        /// </summary>
        void UpdateSecondaryMeasurementConfigControls();
    }
}
